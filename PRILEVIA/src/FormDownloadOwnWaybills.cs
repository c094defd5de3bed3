/*
 * This form downloads the user's own waybills from the revenue service SOAP endpoint, filters them
 * and shows them in a tree grid. On Receive it hands the chosen waybill IDs and the service login
 * back to its caller. On load it restores the login and every filter choice from settings kept per
 * application user and per database. On close it writes back only the filter values that changed
 * since load. The download button checks the service login and compares the organisation's tax
 * code with the database owner. It then turns the filter controls into service parameters and
 * splits creation or transport-start ranges into 72-hour windows, merging every reply into one
 * DataTable through XElementToDataTable.
 */
namespace PRILEVIA
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Xml.Linq;
    using GalmeBex;

    public partial class FormDownloadOwnWaybills : Form
    {
        /// <summary>
        /// Receives the RS_Waybill_ID values that SetColorsForExistingWaybills finds in
        /// OA_Transactions; FindInDataTable then looks up each downloaded waybill ID in this table.
        /// </summary>
        private DataTable ExistsingWaybill = new DataTable();
        /// <summary>
        /// Helper for scalar queries, table fills, row lookups and text-to-number or text-to-bool
        /// conversions against the active database.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// The open accounting database: its name and user ID shape every settings key, and its
        /// connections run the owner-code and existing-waybill queries.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Collects every waybill row returned by all service calls of one download; it is set to
        /// null before each download so XElementToDataTable builds a fresh table with fresh
        /// columns.
        /// </summary>
        public DataTable WaybillDataTable;
        /// <summary>
        /// The table actually bound to the grid: either a full copy of WaybillDataTable or the
        /// subset whose END_ADDRESS matches the end-place filter.
        /// </summary>
        public DataTable FilteredWaybillDataTable;
        /// <summary>
        /// Caption table for the grid columns, created and filled on the first XElementToDataTable
        /// call and kept by this field for later downloads of the same form instance.
        /// </summary>
        private DataTable FieldDescriptions;
        /// <summary>
        /// One SOAP client serves the form's whole lifetime and is used for the login check, the
        /// tax-code lookup and every get_waybills call.
        /// </summary>
        PRILEVIA.RevenueServiceReference.WayBillsSoapClient Client =
            new PRILEVIA.RevenueServiceReference.WayBillsSoapClient();
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// After Receive this holds the ID of the last selected row as an int, while SelectedIDs
        /// holds all selected IDs joined with commas.
        /// </summary>
        public int SelectedID;
        public string SelectedIDs = "";
        /// <summary>
        /// Copied from the text boxes on Receive so the caller can reuse the same service login for
        /// later service calls.
        /// </summary>
        public string ServiceUserName = "";
        public string Password = "";

        private int GridInitialHeight;
        private string ServiceKeyName;

        /// <summary>
        /// Prefix "&lt;form name&gt;/&lt;database name&gt;" that scopes each filter setting to this
        /// form and database; it is set in the constructor.
        /// </summary>
        private string KeyName = "";
        /// <summary>
        /// Scratch buffer for the password bytes written to or read from the binary setting.
        /// </summary>
        private byte[] barray;
        private string SectionName = "RevenueService";
        /// <summary>
        /// Appended to every settings key so the stored values stay apart per application user and
        /// per database.
        /// </summary>
        private string SettingsSuffix;
        /// <summary>
        /// Service user name and password captured when a download starts; all calls of that
        /// download use these copies, not the live text boxes.
        /// </summary>
        string su = "";
        string sp = "";

        /// <summary>
        /// Filled through out parameters by chek_service_user; User_Un_Id is then passed to
        /// get_tin_from_un_id to learn the organisation's tax code.
        /// </summary>
        private int User_S_Id;
        private int User_Un_Id;
        private int user_id;
        private int ServiceUserID;

        // ფორმის აქტივირება
        bool FormAlreadyActivated = false;

        /// <summary>
        /// Holds the latest get_waybills reply; each reply is merged into WaybillDataTable at once,
        /// so only one window's XML is held at a time.
        /// </summary>
        XElement LocalXML;

        // filter
        decimal PTextAmount;

        private bool SavePassword;

        /// <summary>
        /// The P-prefixed fields hold the values actually sent to get_waybills. They are rebuilt
        /// from the filter controls at every download, and a filter that is not in use keeps its
        /// empty text or wide-date sentinel.
        /// </summary>
        private string PCheckWBType = "";
        private string PTextByer_tin = "";
        private string PCheckStat = "";
        private string PCheckCarNumb = "";
        private DateTime PDTPickerStartDateFrom;
        private DateTime PDTPickerStartDateTo;
        private DateTime PDTPickerDelivDateFrom;
        private DateTime PDTPickerDelivDateTo;
        private DateTime PDTPickerCreateDateFrom;
        private DateTime PDTPickerCreateDateTo;
        private DateTime PDTPickerCloseDateFrom;
        private DateTime PDTPickerCloseDateTo;
        private string PTextDriverTIN = "";
        private string PTextWayBillNumber = "";
        private string PTextComment = "";
        private string PTextTransportationEndPlace = "";

        /// <summary>
        /// Sent as the service-user list argument of every get_waybills call; nothing in this form
        /// assigns it, so it stays an empty string.
        /// </summary>
        private string PUsersID = "";

        private string GridHeader = "";
        private string RecordLine = "";
        private string CollAlignment = "";
        private string CollWidth = "";

        /// <summary>
        /// Snapshot of each filter control, taken in GetFilterValues right after the control is
        /// loaded; SaveFilterValues compares the live control with its snapshot and writes only
        /// values that differ.
        /// </summary>
        private bool CheckWBType_Checked;
        private bool CheckWBTypeInternal_Checked;
        private bool CheckWBTypeWithTransport_Checked;
        private bool CheckWBTypeWithoutTransport_Checked;
        private bool CheckWBTypeDistribution_Checked;
        private bool CheckWBTypeReturn_Checked;
        private bool CheckWBTypeSubWB_Checked;
        private bool CheckByer_tin_Checked;
        private string TextByer_tin_Text;
        private bool CheckStat_Checked;
        private bool CheckStatSaved_Checked;
        private bool CheckStatActive_Checked;
        private bool CheckStatClosed_Checked;
        private bool CheckStatDeleted_Checked;
        private bool CheckCarNumb_Checked;
        private string TextCarNumb_Text;
        private bool CheckStart_Checked;
        private DateTime DTPickerStartDateFrom_Value;
        private DateTime DTPickerStartDateTo_Value;
        private bool CheckDelivery_Checked;
        private DateTime DTPickerDelivDateFrom_Value;
        private DateTime DTPickerDelivDateTo_Value;
        private bool CheckCreate_Checked;
        private DateTime DTPickerCreateDateFrom_Value;
        private DateTime DTPickerCreateDateTo_Value;
        private bool CheckClose_Checked;
        private DateTime DTPickerCloseDateFrom_Value;
        private DateTime DTPickerCloseDateTo_Value;
        private bool CheckDriver_Checked;
        private string TextDriverTIN_Text;
        private bool CheckAmount_Checked;
        private string TextAmount_Text;
        private bool CheckWayBillNumber_Checked;
        private string TextWayBillNumber_Text;
        private bool CheckComment_Checked;
        private string TextComment_Text;
        private bool CheckTransportationEndPlace_Checked;
        private string TextTransportationEndPlace_Text;

        private bool CheckConfirmed_Checked;
        private bool CheckNotConfirmed_Checked;
        private bool CheckFilter_Checked;
        /// <summary>
        /// Settings storage, message boxes and form-layout persistence all go through this helper,
        /// always together with MyORIS_Interface.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();


        public FormDownloadOwnWaybills(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
        {
            // The designer controls must exist before the grid and keys below can be touched.
            InitializeComponent();

            GridInitialHeight = dataTreeGridView1.Height;

            this.ActiveDatabase = ActiveDatabase;
            this.MyORIS_Interface = pORIS_Interface;

            // With a form named F and a database named Acc, KeyName becomes "F/Acc" and
            // ServiceKeyName becomes "RevenueService/Acc".
            KeyName = this.Name + "/" + ActiveDatabase.DatabaseName;
            ServiceKeyName = SectionName + "/" + ActiveDatabase.DatabaseName;

            // For application user 7 and database Acc the suffix is "/7/DB_Acc", so the
            // creation-date box is stored under "F/Acc/CheckCreate.Checked/7/DB_Acc".
            SettingsSuffix = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            // Print, find and export are switched on before any data is bound; the download
            // handler turns on style, quick search and sort once rows arrive.
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
        }

        /// <summary>
        /// Writes the filter state back to the settings store when the form closes. The user name,
        /// the save-password flag and the password bytes are written every time. Each filter
        /// control is written only when it differs from the snapshot GetFilterValues took, so
        /// untouched values cause no settings write. Dates go through FormatedDate without the
        /// time, so GetFilterValues can parse them back with Convert.ToDateTime.
        /// </summary>
        private void SaveFilterValues()
        {
            MyVELVETRO_Tools.SetSetting(this.SectionName, "UserName" + this.SettingsSuffix, textBoxServiceUserName.Text, this.MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(this.SectionName, "SavePasswordChecked" + this.SettingsSuffix, CheckSavePassword.Checked.ToString(), this.MyORIS_Interface);

            // When save-password is unticked the stored password is overwritten with zero bytes,
            // so unticking the box and closing the form clears the saved password.
            barray = System.Text.Encoding.UTF8.GetBytes(CheckSavePassword.Checked ? textBoxPassword.Text : "");
            MyVELVETRO_Tools.SetSettingBinary(this.SectionName, "Password" + this.SettingsSuffix, barray, this.MyORIS_Interface);

            // Example: if CheckWBType loaded as false and the user ticked it, "True" is written;
            // if the user ticked it and then unticked it again, nothing is written.
            if (CheckWBType_Checked != CheckWBType.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBType.Checked" + SettingsSuffix, CheckWBType.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeInternal_Checked != CheckWBTypeInternal.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeInternal.Checked" + SettingsSuffix, CheckWBTypeInternal.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeWithTransport_Checked != CheckWBTypeWithTransport.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeWithTransport.Checked" + SettingsSuffix, CheckWBTypeWithTransport.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeWithoutTransport_Checked != CheckWBTypeWithoutTransport.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeWithoutTransport.Checked" + SettingsSuffix, CheckWBTypeWithoutTransport.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeDistribution_Checked != CheckWBTypeDistribution.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeDistribution.Checked" + SettingsSuffix, CheckWBTypeDistribution.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeReturn_Checked != CheckWBTypeReturn.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeReturn.Checked" + SettingsSuffix, CheckWBTypeReturn.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckWBTypeSubWB_Checked != CheckWBTypeSubWB.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWBTypeSubWB.Checked" + SettingsSuffix, CheckWBTypeSubWB.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckByer_tin_Checked != CheckByer_tin.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckByer_tin.Checked" + SettingsSuffix, CheckByer_tin.Checked.ToString(), MyORIS_Interface);
            }
            // Text boxes are compared by exact text, so adding and then removing a space leaves
            // nothing to write, while a changed letter case is written.
            if (TextByer_tin_Text != TextByer_tin.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextByer_tin.Text" + SettingsSuffix, TextByer_tin.Text, MyORIS_Interface);
            }
            if (CheckStat_Checked != CheckStat.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStat.Checked" + SettingsSuffix, CheckStat.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckStatSaved_Checked != CheckStatSaved.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStatSaved.Checked" + SettingsSuffix, CheckStatSaved.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckStatActive_Checked != CheckStatActive.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStatActive.Checked" + SettingsSuffix, CheckStatActive.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckStatClosed_Checked != CheckStatClosed.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStatClosed.Checked" + SettingsSuffix, CheckStatClosed.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckStatDeleted_Checked != CheckStatDeleted.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStatDeleted.Checked" + SettingsSuffix, CheckStatDeleted.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckCarNumb_Checked != CheckCarNumb.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckCarNumb.Checked" + SettingsSuffix, CheckCarNumb.Checked.ToString(), MyORIS_Interface);
            }
            if (TextCarNumb_Text != TextCarNumb.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextCarNumb.Text" + SettingsSuffix, TextCarNumb.Text, MyORIS_Interface);
            }
            if (CheckStart_Checked != CheckStart.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckStart.Checked" + SettingsSuffix, CheckStart.Checked.ToString(), MyORIS_Interface);
            }
            // DateTime comparison includes the time of day, so a picker value that keeps the same
            // day but carries a different time still triggers a write of the date-only string.
            if (DTPickerStartDateFrom_Value != DTPickerStartDateFrom.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerStartDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerStartDateFrom.Value), MyORIS_Interface);
            }
            if (DTPickerStartDateTo_Value != DTPickerStartDateTo.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerStartDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerStartDateTo.Value), MyORIS_Interface);
            }
            if (CheckDelivery_Checked != CheckDelivery.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckDelivery.Checked" + SettingsSuffix, CheckDelivery.Checked.ToString(), MyORIS_Interface);
            }
            if (DTPickerDelivDateFrom_Value != DTPickerDelivDateFrom.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerDelivDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerDelivDateFrom.Value), MyORIS_Interface);
            }
            if (DTPickerDelivDateTo_Value != DTPickerDelivDateTo.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerDelivDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerDelivDateTo.Value), MyORIS_Interface);
            }
            if (CheckCreate_Checked != CheckCreate.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckCreate.Checked" + SettingsSuffix, CheckCreate.Checked.ToString(), MyORIS_Interface);
            }
            if (DTPickerCreateDateFrom_Value != DTPickerCreateDateFrom.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerCreateDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerCreateDateFrom.Value), MyORIS_Interface);
            }
            if (DTPickerCreateDateTo_Value != DTPickerCreateDateTo.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerCreateDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerCreateDateTo.Value), MyORIS_Interface);
            }
            if (CheckClose_Checked != CheckClose.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckClose.Checked" + SettingsSuffix, CheckClose.Checked.ToString(), MyORIS_Interface);
            }
            if (DTPickerCloseDateFrom_Value != DTPickerCloseDateFrom.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerCloseDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerCloseDateFrom.Value), MyORIS_Interface);
            }
            if (DTPickerCloseDateTo_Value != DTPickerCloseDateTo.Value)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerCloseDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerCloseDateTo.Value), MyORIS_Interface);
            }
            if (CheckDriver_Checked != CheckDriver.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckDriver.Checked" + SettingsSuffix, CheckDriver.Checked.ToString(), MyORIS_Interface);
            }
            if (TextDriverTIN_Text != TextDriverTIN.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextDriverTIN.Text" + SettingsSuffix, TextDriverTIN.Text, MyORIS_Interface);
            }
            if (CheckAmount_Checked != CheckAmount.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckAmount.Checked" + SettingsSuffix, CheckAmount.Checked.ToString(), MyORIS_Interface);
            }
            if (TextAmount_Text != TextAmount.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextAmount.Text" + SettingsSuffix, TextAmount.Text, MyORIS_Interface);
            }
            if (CheckWayBillNumber_Checked != CheckWayBillNumber.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckWayBillNumber.Checked" + SettingsSuffix, CheckWayBillNumber.Checked.ToString(), MyORIS_Interface);
            }
            if (TextWayBillNumber_Text != TextWayBillNumber.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextWayBillNumber.Text" + SettingsSuffix, TextWayBillNumber.Text, MyORIS_Interface);
            }
            if (CheckComment_Checked != CheckComment.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckComment.Checked" + SettingsSuffix, CheckComment.Checked.ToString(), MyORIS_Interface);
            }
            if (TextComment_Text != TextComment.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextComment.Text" + SettingsSuffix, TextComment.Text, MyORIS_Interface);
            }
            if (CheckTransportationEndPlace_Checked != CheckTransportationEndPlace.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckTransportationEndPlace.Checked" + SettingsSuffix, CheckTransportationEndPlace.Checked.ToString(), MyORIS_Interface);
            }
            if (TextTransportationEndPlace_Text != TextTransportationEndPlace.Text)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextTransportationEndPlace.Text" + SettingsSuffix, TextTransportationEndPlace.Text, MyORIS_Interface);
            }
            if (CheckConfirmed_Checked != CheckConfirmed.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckConfirmed.Checked" + SettingsSuffix, CheckConfirmed.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckNotConfirmed_Checked != CheckNotConfirmed.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckNotConfirmed.Checked" + SettingsSuffix, CheckNotConfirmed.Checked.ToString(), MyORIS_Interface);
            }
            if (CheckFilter_Checked != CheckFilter.Checked)
            {
                MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckFilter.Checked" + SettingsSuffix, CheckFilter.Checked.ToString(), MyORIS_Interface);
            }
        }

        /// <summary>
        /// Builds a year-month-day string and adds hour:minute:second only when SaveTime is true.
        /// Each part passes the number's own digits to string.Format as the format, and the "00"
        /// argument has no placeholder to fill, so the parts are not zero padded: year Y, month 3,
        /// day 5 give "Y-3-5". GetFilterValues reads this text back through Convert.ToDateTime.
        /// </summary>
        private string FormatedDate(System.DateTime Ddate, bool SaveTime = false)
        {
            return 
                Ddate.Year.ToString() + "-" + 
                string.Format(Ddate.Month.ToString(), "00") + "-" + 
                string.Format(Ddate.Day.ToString(), "00") +
                (SaveTime
                    ? " " + string.Format(Ddate.Hour.ToString(), "00") + ":" +
                      string.Format(Ddate.Minute.ToString(), "00") + ":" +
                      string.Format(Ddate.Second.ToString(), "00")
                    : "");
        }

        /// <summary>
        /// Shows the filter frame only while CheckFilter is ticked, then re-stacks the controls
        /// below it through SetControls; CheckFilter_CheckedChanged does the same work.
        /// </summary>
        private void ShowFilter()
        {
            Frame1.Visible = CheckFilter.Checked;
            SetControls();
        }

        /// <summary>
        /// Restores the login and the filter state when the form loads. Controls are first reset to
        /// fixed defaults: all boxes off, start and creation ranges from three days ago to today,
        /// and the other ranges today. Those picker values then become the fallback passed to
        /// GetSetting for each date, so a key that was never saved keeps its default. After each
        /// control is loaded, its value is copied into the matching snapshot field for
        /// SaveFilterValues.
        /// </summary>
        private void GetFilterValues()
        {
            CheckWBType.Checked = false;
            CheckWBTypeInternal.Checked = false;
            CheckWBTypeWithTransport.Checked = false;
            CheckWBTypeWithoutTransport.Checked = false;
            CheckWBTypeDistribution.Checked = false;
            CheckWBTypeReturn.Checked = false;
            CheckWBTypeSubWB.Checked = false;
            CheckByer_tin.Checked = false;
            TextByer_tin.Text = "";
            CheckStat.Checked = false;
            CheckStatSaved.Checked = false;
            CheckStatActive.Checked = false;
            CheckStatClosed.Checked = false;
            CheckStatDeleted.Checked = false;
            CheckCarNumb.Checked = false;
            TextCarNumb.Text = "";
            CheckDelivery.Checked = false;
            CheckCreate.Checked = false;
            CheckClose.Checked = false;
            CheckDriver.Checked = false;
            CheckAmount.Checked = false;
            CheckWayBillNumber.Checked = false;
            CheckComment.Checked = false;
            CheckTransportationEndPlace.Checked = false;
            CheckConfirmed.Checked = false;
            CheckNotConfirmed.Checked = false;

            // Today is midnight of the current day; for a current day D the start and creation
            // pickers get D-3 to D, and the delivery and close pickers get D to D.
            DateTime Today = System.DateTime.Now.Date;
            DTPickerStartDateFrom.Value = Today.AddDays(-3);
            DTPickerStartDateTo.Value = Today;
            DTPickerDelivDateFrom.Value = Today;
            DTPickerDelivDateTo.Value = Today;
            DTPickerCreateDateFrom.Value = Today.AddDays(-3);
            DTPickerCreateDateTo.Value = Today;
            DTPickerCloseDateFrom.Value = Today;
            DTPickerCloseDateTo.Value = Today;
            TextDriverTIN.Text = "";
            TextAmount.Text = "";
            TextWayBillNumber.Text = "";
            TextComment.Text = "";
            TextTransportationEndPlace.Text = "";

            // Set true here and replaced by the stored value at the end of the method, whose
            // default is also true, so a first-time user sees the filter frame.
            CheckFilter.Checked = true;

            // The user name is restored per user and database, not per form, because its key skips
            // KeyName.
            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(this.SectionName, "UserName" + this.SettingsSuffix, "", this.MyORIS_Interface, true);
            // The stored text is converted by GetBooleanValue, and the "false" default means no
            // password is restored until the user has once chosen to save it.
            CheckSavePassword.Checked =  MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, "SavePasswordChecked" + SettingsSuffix, "false", MyORIS_Interface, true));

            if (CheckSavePassword.Checked)
            {
                // The binary setting may come back null, for example when nothing was ever stored;
                // the password box is then left empty.
                barray = MyVELVETRO_Tools.GetSettingBinary(this.SectionName, "Password" + this.SettingsSuffix, this.MyORIS_Interface);
                if (barray != null)
                {
                    textBoxPassword.Text = System.Text.Encoding.UTF8.GetString(barray);
                }
                else
                {
                    textBoxPassword.Text = "";
                }
            }
            else
            {
                textBoxPassword.Text = "";
            }

            // Setting Checked raises CheckedChanged, which calls HideUnhideFilteFields; that
            // returns at once during load because the Activated event has not yet set
            // FormAlreadyActivated.
            CheckWBType.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBType.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBType_Checked = CheckWBType.Checked;
            
            CheckWBTypeInternal.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeInternal.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeInternal_Checked = CheckWBTypeInternal.Checked;
            
            CheckWBTypeWithTransport.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeWithTransport.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeWithTransport_Checked = CheckWBTypeWithTransport.Checked;
            
            CheckWBTypeWithoutTransport.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeWithoutTransport.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeWithoutTransport_Checked = CheckWBTypeWithoutTransport.Checked;
            
            CheckWBTypeDistribution.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeDistribution.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeDistribution_Checked = CheckWBTypeDistribution.Checked;
            
            CheckWBTypeReturn.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeReturn.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeReturn_Checked = CheckWBTypeReturn.Checked;
            
            CheckWBTypeSubWB.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWBTypeSubWB.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWBTypeSubWB_Checked = CheckWBTypeSubWB.Checked;

            CheckByer_tin.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckByer_tin.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckByer_tin_Checked = CheckByer_tin.Checked;

            TextByer_tin.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextByer_tin.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextByer_tin_Text = TextByer_tin.Text;

            CheckStat.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStat.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStat_Checked = CheckStat.Checked;

            CheckStatSaved.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStatSaved.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStatSaved_Checked = CheckStatSaved.Checked;
            
            CheckStatActive.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStatActive.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStatActive_Checked = CheckStatActive.Checked;
            
            CheckStatClosed.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStatClosed.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStatClosed_Checked = CheckStatClosed.Checked;
            
            CheckStatDeleted.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStatDeleted.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStatDeleted_Checked = CheckStatDeleted.Checked;

            CheckCarNumb.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckCarNumb.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckCarNumb_Checked = CheckCarNumb.Checked;

            TextCarNumb.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextCarNumb.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextCarNumb_Text = TextCarNumb.Text;

            CheckStart.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckStart.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckStart_Checked = CheckStart.Checked;
            
            // Assigning a picker raises its ValueChanged handler, which can drag the paired
            // picker. Say the saved From is later than today's default To: To is first pushed up
            // to From, then To is assigned its own saved value, and if that is earlier From is
            // pulled down to it. Loading From before To therefore lets the saved To decide the
            // final pair.
            DTPickerStartDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerStartDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerStartDateFrom.Value), MyORIS_Interface, true));
            DTPickerStartDateFrom_Value = DTPickerStartDateFrom.Value;
            
            DTPickerStartDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerStartDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerStartDateTo.Value), MyORIS_Interface, true));
            DTPickerStartDateTo_Value = DTPickerStartDateTo.Value;

            CheckDelivery.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckDelivery.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckDelivery_Checked = CheckDelivery.Checked;

            DTPickerDelivDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerDelivDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerDelivDateFrom.Value), MyORIS_Interface, true));
            DTPickerDelivDateFrom_Value = DTPickerDelivDateFrom.Value;
            
            DTPickerDelivDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerDelivDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerDelivDateTo.Value), MyORIS_Interface, true));
            DTPickerDelivDateTo_Value = DTPickerDelivDateTo.Value;

            // The creation-date filter defaults to ticked, so a first-time user already meets the
            // download rule that needs a creation date, a start date or a waybill number.
            CheckCreate.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckCreate.Checked" + SettingsSuffix, "true", MyORIS_Interface, true));
            CheckCreate_Checked = CheckCreate.Checked;
            
            DTPickerCreateDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerCreateDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerCreateDateFrom.Value), MyORIS_Interface, true));
            DTPickerCreateDateFrom_Value = DTPickerCreateDateFrom.Value;
            
            DTPickerCreateDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerCreateDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerCreateDateTo.Value), MyORIS_Interface, true));
            DTPickerCreateDateTo_Value = DTPickerCreateDateTo.Value;

            CheckClose.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckClose.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckClose_Checked = CheckClose.Checked;

            DTPickerCloseDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerCloseDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerCloseDateFrom.Value), MyORIS_Interface, true));
            DTPickerCloseDateFrom_Value = DTPickerCloseDateFrom.Value;
            
            DTPickerCloseDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/DTPickerCloseDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerCloseDateTo.Value), MyORIS_Interface, true));
            DTPickerCloseDateTo_Value = DTPickerCloseDateTo.Value;

            CheckDriver.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckDriver.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckDriver_Checked = CheckDriver.Checked;

            TextDriverTIN.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextDriverTIN.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextDriverTIN_Text = TextDriverTIN.Text;

            CheckAmount.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckAmount.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckAmount_Checked = CheckAmount.Checked;

            TextAmount.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextAmount.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextAmount_Text = TextAmount.Text;

            CheckWayBillNumber.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckWayBillNumber.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckWayBillNumber_Checked = CheckWayBillNumber.Checked;

            TextWayBillNumber.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextWayBillNumber.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextWayBillNumber.Text = TextWayBillNumber.Text;

            CheckComment.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckComment.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckComment_Checked = CheckComment.Checked;

            TextComment.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextComment.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextComment_Text = TextComment.Text;

            CheckTransportationEndPlace.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckTransportationEndPlace.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckTransportationEndPlace_Checked = CheckTransportationEndPlace.Checked;

            TextTransportationEndPlace.Text = MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/TextTransportationEndPlace.Text" + SettingsSuffix, "", MyORIS_Interface, true);
            TextTransportationEndPlace_Text = TextTransportationEndPlace.Text;

            CheckConfirmed.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckConfirmed.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckConfirmed_Checked = CheckConfirmed.Checked;

            CheckNotConfirmed.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckNotConfirmed.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckNotConfirmed_Checked = CheckNotConfirmed.Checked;
            
            // Loaded last so the frame's visibility matches the stored choice; SetControls is not
            // called here, so the stacking is only redone when CheckFilter raises CheckedChanged.
            CheckFilter.Checked = MyORIS_Tools.GetBooleanValue( MyVELVETRO_Tools.GetSetting(
                SectionName, KeyName + "/CheckFilter.Checked" + SettingsSuffix, "true", MyORIS_Interface, true));
            CheckFilter_Checked = CheckFilter.Checked;
        }

        /// <summary>
        /// Shows each filter's input controls only while its check box is ticked; the type and
        /// status boxes reveal their sub-boxes, and each date box reveals its two pickers with
        /// their labels. It does nothing until the Activated event has set FormAlreadyActivated, so
        /// the many Checked changes made during GetFilterValues cannot toggle visibility before the
        /// form is shown.
        /// </summary>
        public void HideUnhideFilteFields()
        {
            if (!FormAlreadyActivated) return;

            CheckWBTypeInternal.Visible = CheckWBType.Checked;
            CheckWBTypeWithTransport.Visible = CheckWBType.Checked;
            CheckWBTypeWithoutTransport.Visible = CheckWBType.Checked;
            CheckWBTypeDistribution.Visible = CheckWBType.Checked;
            CheckWBTypeReturn.Visible = CheckWBType.Checked;
            CheckWBTypeSubWB.Visible = CheckWBType.Checked;

            TextByer_tin.Visible = CheckByer_tin.Checked;

            CheckStatSaved.Visible = CheckStat.Checked;
            CheckStatActive.Visible = CheckStat.Checked;
            CheckStatClosed.Visible = CheckStat.Checked;
            CheckStatDeleted.Visible = CheckStat.Checked;

            TextCarNumb.Visible = CheckCarNumb.Checked;

            DTPickerStartDateFrom.Visible = CheckStart.Checked;
            DTPickerStartDateTo.Visible = CheckStart.Checked;
            LabelStartFrom.Visible = CheckStart.Checked;
            labelStartDateTo.Visible = CheckStart.Checked;

            DTPickerDelivDateFrom.Visible = CheckDelivery.Checked;
            DTPickerDelivDateTo.Visible = CheckDelivery.Checked;
            LabelDeliveryFrom.Visible = CheckDelivery.Checked;
            labelDelivDateTo.Visible = CheckDelivery.Checked;

            DTPickerCreateDateFrom.Visible = CheckCreate.Checked;
            DTPickerCreateDateTo.Visible = CheckCreate.Checked;
            LabelCreateFrom.Visible = CheckCreate.Checked;
            labelCreateDateTo.Visible = CheckCreate.Checked;

            DTPickerCloseDateFrom.Visible = CheckClose.Checked;
            DTPickerCloseDateTo.Visible = CheckClose.Checked;
            LabelCloseFrom.Visible = CheckClose.Checked;
            labelCloseDateTo.Visible = CheckClose.Checked;

            TextDriverTIN.Visible = CheckDriver.Checked;
            TextAmount.Visible = CheckAmount.Checked;
            TextWayBillNumber.Visible = CheckWayBillNumber.Checked;
            TextComment.Visible = CheckComment.Checked;
            TextTransportationEndPlace.Visible = CheckTransportationEndPlace.Checked;
        }

        /// <summary>
        /// Each filter check box's CheckedChanged handler only re-runs HideUnhideFilteFields, so
        /// adding a new filter box means wiring its handler the same way.
        /// </summary>
        private void CheckWBType_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckByer_tin_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckStat_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckCarNumb_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckCreate_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckStart_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckDelivery_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckClose_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckDriver_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckAmount_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckWayBillNumber_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckComment_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckConfirmed_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }



        /// <summary>
        /// Close raises FormClosing, which saves the grid style, the filter values and the window
        /// options before the form goes away.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stretches ToDate to 23:59:59 of its own day so the last picked day is covered in full;
        /// FromDate is left as passed. The first assignment is replaced by the second, so only the
        /// end-of-day value remains. Example: From D 00:00 and To D+2 00:00 become D 00:00 to D+2
        /// 23:59:59.
        /// </summary>
        public void SetCorrectPeriod(ref DateTime FromDate, ref DateTime ToDate)
        {
            ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 0, 0, 0);
            ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);
        }

        /// <summary>
        /// სტრინგის კონვერტირება დეციმალურ შიფრად მიმდინარე კულტურასთან მიმართებაში
        /// </summary>
        /// <param name="Number_"></param>
        /// <param name="DecimalValue"></param>
        /// <returns></returns>
        public bool ConvertToDecimal(string Number_, out decimal DecimalValue)        
        {
            string DecimalSeparator = "";
            bool Result = false;
            // DecimalValue starts at 0 and keeps whatever TryParse leaves in it, which is 0 when
            // parsing fails.
            DecimalValue = 0;
            
            // Formats 1.2 in the current culture and takes its second character as the decimal
            // separator, so a comma culture yields ",". When that separator is not a dot, dots in
            // the input are replaced by it, so "12.5" parses as twelve and a half in both dot and
            // comma cultures.
            DecimalSeparator = (1.2).ToString().Substring(1, 1);

            if (DecimalSeparator == ".")
            {
                Result = decimal.TryParse(Number_, out DecimalValue);
            }
            else
            {
                Result = decimal.TryParse(Number_.Replace(".", DecimalSeparator), out DecimalValue);
            }

            return Result;
        }
        
        /// <summary>
        /// Marks the form as shown and applies the filter visibility once; each later activation
        /// applies it again from the current check boxes.
        /// </summary>
        private void FormDownloadWaybill_Activated(object sender, EventArgs e)
        {
            FormAlreadyActivated = true;
            HideUnhideFilteFields();
        }

        /// <summary>
        /// Runs a whole download: it checks the input, verifies the service login and organisation,
        /// builds the service parameters, fetches waybills in one or many get_waybills calls and
        /// binds the merged result to the grid. At most one fetch path runs: by waybill number when
        /// that box is ticked with text, by creation date only, by start date only, or by both
        /// dates as nested windows. Any service error shows a message and stops without showing the
        /// rows fetched so far.
        /// </summary>
        private void buttonDownloadWaybills_Click(object sender, EventArgs e)
        {
            decimal DecimalValue;
            // GetTimeOffsetInHours returns 0, so each AddHours(OffsetInHours) below leaves its
            // date bound unchanged.
            double OffsetInHours = GetTimeOffsetInHours();

            // A blank user name or password stops before any network call and puts the focus on
            // the field that needs filling.
            if (textBoxServiceUserName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "მიუთითეთ სერვისის მომხმარებლის სახელი !",
                    "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                textBoxServiceUserName.Focus();
                return;
            }
            if (textBoxPassword.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "მიუთითეთ პაროლი !",
                    "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                textBoxPassword.Focus();
                return;
            }

            // The fetch paths below are keyed only on the creation date, the start date or the
            // waybill number, so at least one of these three must be ticked.
            if (!CheckCreate.Checked && !CheckStart.Checked && !CheckWayBillNumber.Checked)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "უნდა იყოს მითითებული ან შექმნის თარიღი ან ტრანსპორტირების დაწყების თარიღი ან ზედნადების ნომერი !",
                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            // The wait cursor stays until an error branch or FinishDownload resets it.
            Cursor.Current = Cursors.WaitCursor;

            user_id = 0;
            ServiceUserID = 0;

            // The login is captured once here, so editing the text boxes while a download runs
            // does not change the calls of that download.
            su = textBoxServiceUserName.Text;
            sp = textBoxPassword.Text;
            User_Un_Id = 0; User_S_Id = 0;

            // USER check 
            try
            {
                // chek_service_user returns false for a wrong login and fills both user IDs
                // through its out parameters; false ends the download with a wrong-login message.
                if (!Client.chek_service_user(su, sp, out User_Un_Id, out User_S_Id))
                {
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "არასწორი მომხმარებლის სახელი და/ან პაროლი !",
                            "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            catch (Exception Ex)
            {
                Cursor.Current = Cursors.Default;

                // Exceptions are sorted by their message text: a timeout and an exceeded
                // message-size quota each get their own message, and any other error shows its raw
                // message.
                if (Ex.Message.Contains("timed out"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !",
                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
                else if (Ex.Message.Contains("message size quota"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",
                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + Ex.Message,
                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            string RSUserIdentityCode = "";
            string RSUserOrgName = "";
            // Returns the tax code of the organisation that owns the service user and gives its
            // name through the out parameter; both are checked against the database owner next.
            RSUserIdentityCode = Client.get_tin_from_un_id(su, sp, User_Un_Id, out RSUserOrgName);

            // CheckIdentCode returns OK on a match. On a mismatch the user's answer decides: Yes
            // has no case below and so carries on, Cancel abandons the download and No closes the
            // whole form.
            var CheckResult = CheckIdentCode(RSUserIdentityCode, RSUserOrgName);
            switch (CheckResult)
            {
                case DialogResult.OK:
                    break;
                case DialogResult.Cancel:
                    return;
                case DialogResult.No:
                    this.Close();
                    return;
            }

            // The organisation name from the service is shown, so the user sees which
            // organisation's waybills are being listed.
            textBoxOrganization.Text = RSUserOrgName;

            #region "Filter"

            // filter
            PCheckWBType = "";
            // Every service parameter starts at its no-filter value: empty text, dates from
            // 1900-01-01 00:00:00 to 2099-01-01 23:59:59, and an amount of -1. Only the filters
            // ticked below replace these values.
            PTextByer_tin = "";
            PCheckStat = "";
            PCheckCarNumb = "";
            PDTPickerStartDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
            PDTPickerStartDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
            PDTPickerDelivDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
            PDTPickerDelivDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
            PDTPickerCreateDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
            PDTPickerCreateDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
            PDTPickerCloseDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
            PDTPickerCloseDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
            PTextDriverTIN = "";
            PTextAmount = -1;
            PTextWayBillNumber = "";
            PTextComment = "";
            PTextTransportationEndPlace = "";

            // Chosen types are sent as a comma-wrapped list of codes; ticking Internal and Return
            // gives ",1,5,". With the type filter off, or on with no sub-box ticked, all six codes
            // ",1,2,3,4,5,6," are sent.
            if (CheckWBType.Checked)
            {
                if (CheckWBTypeInternal.Checked || CheckWBTypeWithTransport.Checked || CheckWBTypeWithoutTransport.Checked ||
                    CheckWBTypeDistribution.Checked || CheckWBTypeReturn.Checked || CheckWBTypeSubWB.Checked)
                {
                    PCheckWBType = ",";
                    if (CheckWBTypeInternal.Checked)
                    {
                        PCheckWBType = PCheckWBType + "1,";
                    }
                    if (CheckWBTypeWithTransport.Checked)
                    {
                        PCheckWBType = PCheckWBType + "2,";
                    }
                    if (CheckWBTypeWithoutTransport.Checked)
                    {
                        PCheckWBType = PCheckWBType + "3,";
                    }
                    if (CheckWBTypeDistribution.Checked)
                    {
                        PCheckWBType = PCheckWBType + "4,";
                    }
                    if (CheckWBTypeReturn.Checked)
                    {
                        PCheckWBType = PCheckWBType + "5,";
                    }
                    if (CheckWBTypeSubWB.Checked)
                    {
                        PCheckWBType = PCheckWBType + "6,";
                    }
                }
                else
                {
                    PCheckWBType = ",1,2,3,4,5,6,";
                }
            }
            else
            {
                PCheckWBType = ",1,2,3,4,5,6,";
            }

            if (CheckByer_tin.Checked)
            {
                PTextByer_tin = TextByer_tin.Text;
            }

            // The status list is built the same way from the codes -2, 0, 1 and 2; ticking Deleted
            // and Active gives ",-2,1,". When no status is chosen the list ",0,1,2,-1,-2," is
            // sent, which also holds -1, a code that has no check box.
            if (CheckStat.Checked)
            {
                if (CheckStatDeleted.Checked || CheckStatSaved.Checked || CheckStatActive.Checked || CheckStatClosed.Checked)
                {
                    PCheckStat = ",";
                    if (CheckStatDeleted.Checked)
                    {
                        PCheckStat = PCheckStat + "-2,";
                    }
                    if (CheckStatSaved.Checked)
                    {
                        PCheckStat = PCheckStat + "0,";
                    }
                    if (CheckStatActive.Checked)
                    {
                        PCheckStat = PCheckStat + "1,";
                    }
                    if (CheckStatClosed.Checked)
                    {
                        PCheckStat = PCheckStat + "2,";
                    }
                }
                else
                {
                    PCheckStat = ",0,1,2,-1,-2,";
                }
            }
            else
            {
                PCheckStat = ",0,1,2,-1,-2,";
            }

            if (CheckCarNumb.Checked)
            {
                PCheckCarNumb = TextCarNumb.Text;
            }

            // Each ticked date filter takes its two pickers and has its end stretched to 23:59:59
            // by SetCorrectPeriod; an unticked one keeps the 1900–2099 sentinel range.
            if (CheckStart.Checked)
            {
                PDTPickerStartDateFrom = DTPickerStartDateFrom.Value;
                PDTPickerStartDateTo = DTPickerStartDateTo.Value;
                SetCorrectPeriod(ref PDTPickerStartDateFrom, ref PDTPickerStartDateTo);
            }
            if (CheckDelivery.Checked)
            {
                PDTPickerDelivDateFrom = DTPickerDelivDateFrom.Value;
                PDTPickerDelivDateTo = DTPickerDelivDateTo.Value;
                SetCorrectPeriod(ref PDTPickerDelivDateFrom, ref PDTPickerDelivDateTo);
            }
            if (CheckCreate.Checked)
            {
                PDTPickerCreateDateFrom = DTPickerCreateDateFrom.Value;
                PDTPickerCreateDateTo = DTPickerCreateDateTo.Value;
                SetCorrectPeriod(ref PDTPickerCreateDateFrom, ref PDTPickerCreateDateTo);
            }
            if (CheckClose.Checked)
            {
                PDTPickerCloseDateFrom = DTPickerCloseDateFrom.Value;
                PDTPickerCloseDateTo = DTPickerCloseDateTo.Value;
                SetCorrectPeriod(ref PDTPickerCloseDateFrom, ref PDTPickerCloseDateTo);
            }
            if (CheckDriver.Checked)
            {
                PTextDriverTIN = TextDriverTIN.Text;
            }
            // An amount that fails to parse leaves PTextAmount at -1, the same as no amount
            // filter, and no message is shown.
            if (CheckAmount.Checked)
            {
                if (ConvertToDecimal(TextAmount.Text, out DecimalValue))
                {
                    PTextAmount = DecimalValue;
                }
            }
            if (CheckWayBillNumber.Checked)
            {
                // The number is trimmed, so a box holding only spaces counts as empty and does not
                // select the by-number path below.
                PTextWayBillNumber = TextWayBillNumber.Text.Trim();
            }
            if (CheckComment.Checked)
            {
                PTextComment = TextComment.Text;
            }
            if (CheckTransportationEndPlace.Checked)
            {
                PTextTransportationEndPlace = TextTransportationEndPlace.Text;
            }

            #endregion

            // hide
            if (dataTreeGridView1.Visible)
            {
                // The previous result and its Receive and details buttons are hidden before
                // fetching, so a failed download never leaves old rows selectable.
                dataTreeGridView1.Visible = false;
                buttonReceive.Visible = false;
                buttonInDetails.Visible = false;
                SetControls();
            }

            if (WaybillDataTable != null)
            {
                // Dropping the old table makes XElementToDataTable start a new one, so rows from
                // an earlier download are not mixed into this one.
                WaybillDataTable = null;
            }

            // დავასრულოთ ჯერჯერობით მხოლოდ იმ შემთხვევაში როცა ზედნადების ნომერი მოცემულია
            if (CheckWayBillNumber.Checked && PTextWayBillNumber != "")
            {
                // Lookup by number sends the wide 1900–2099 range for both the start and the
                // creation slots, so only the number and the other ticked filters narrow the
                // result; the start and creation pickers are ignored on this path.
                try
                {
                    LocalXML = Client.get_waybills(su, sp,
                        PCheckWBType, PTextByer_tin,
                        PCheckStat, PCheckCarNumb,
                        new DateTime(1900, 1, 1, 0, 0, 0).AddHours(OffsetInHours), new DateTime(2099, 1, 1, 23, 59, 59).AddHours(OffsetInHours),
                        new DateTime(1900, 1, 1, 0, 0, 0).AddHours(OffsetInHours), new DateTime(2099, 1, 1, 23, 59, 59).AddHours(OffsetInHours),
                        PTextDriverTIN, PDTPickerDelivDateFrom.AddHours(OffsetInHours), PDTPickerDelivDateTo.AddHours(OffsetInHours),
                        PTextAmount, PTextWayBillNumber,
                        PDTPickerCloseDateFrom.AddHours(OffsetInHours), PDTPickerCloseDateTo.AddHours(OffsetInHours),
                        PUsersID, PTextComment);

                    // A reply with no WAYBILL element means nothing matched. The message says
                    // nothing was found, and the grid stays hidden because no progress bar was
                    // shown on this path.
                    if (LocalXML.Descendants("WAYBILL").Count() == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ინფორმაცია არ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !",
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // A single call fills WaybillDataTable here; the shared tail below then
                        // flags, filters and binds it the same way as for the windowed paths.
                        XElementToDataTable(LocalXML, ref WaybillDataTable, ref FieldDescriptions);
                    }
                }
                catch (Exception Ex)
                {
                    Cursor.Current = Cursors.Default;

                    // Every branch of this handler ends the download; the cursor was already reset
                    // above.
                    if (Ex.Message.Contains("timed out"))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !",
                            "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    else if (Ex.Message.Contains("message size quota"))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",
                            "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + Ex.Message,
                            "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    return;
                }
            }
            // --ამასთან, აუცილებელია აღინიშნოს შექმნის თარიღი

            // ზედნადების ნომერი არ არის მითითებული
            // შექმნის თარიღი
            else if (CheckCreate.Checked && !CheckStart.Checked)
            {
                // Creation-date path: the creation range is walked in 72-hour windows, one service
                // call per window, starting from the From picker.
                DateTime StartDate = PDTPickerCreateDateFrom;

                progressBar1.Visible = true;
                SetControls();

                // Progress is counted in days. For a range from D 00:00 to D+7 23:59:59 the span
                // is about 7.99999 days, Convert.ToInt32 rounds it to 8, and Maximum becomes 9.
                progressBar1.Maximum = Convert.ToInt32((PDTPickerCreateDateTo - PDTPickerCreateDateFrom).TotalDays) + 1;

                while (true)
                {
                    // Each window covers 72 hours from StartDate and is cut at the range end. For
                    // the D to D+7 range the windows are D to D+3, D+3 to D+6 and D+6 to D+7
                    // 23:59:59, so three calls are made, and each window begins at the instant the
                    // previous one ended.
                    DateTime EndDate = StartDate.AddHours(72);
                    if (EndDate > PDTPickerCreateDateTo) 
                    {
                        EndDate = PDTPickerCreateDateTo;
                    }

                    // In the D to D+7 example the bar takes the values 3, 6 and 8, all within the
                    // Maximum of 9.
                    progressBar1.Value = Convert.ToInt32((EndDate - PDTPickerCreateDateFrom).TotalDays);

                    try
                    {
                        // The creation window goes in the creation slot, and the start slot gets
                        // the wide sentinel range, so the start pickers do not narrow this path.
                        LocalXML = Client.get_waybills(su, sp,
                            PCheckWBType, PTextByer_tin,
                            PCheckStat, PCheckCarNumb,
                            new DateTime(1900, 1, 1, 0, 0, 0).AddHours(OffsetInHours), new DateTime(2099, 1, 1, 23, 59, 59).AddHours(OffsetInHours),
                            StartDate.AddHours(OffsetInHours), EndDate.AddHours(OffsetInHours),
                            PTextDriverTIN, PDTPickerDelivDateFrom.AddHours(OffsetInHours), PDTPickerDelivDateTo.AddHours(OffsetInHours),
                            PTextAmount, PTextWayBillNumber,
                            PDTPickerCloseDateFrom.AddHours(OffsetInHours), PDTPickerCloseDateTo.AddHours(OffsetInHours),
                            PUsersID, PTextComment);
                    }
                    catch (Exception Ex)
                    {
                        // Any failure abandons the whole download. FinishDownload hides the bar
                        // and restores the cursor, and rows already merged stay in
                        // WaybillDataTable without being shown.
                        Cursor.Current = Cursors.Default;

                        if (Ex.Message.Contains("message size quota"))
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურიდან ინფორმაციის ჩამოტვირთვის დროს მოხდა შეცდომა:\n" + Ex.Message,
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }

                        FinishDownload();
                        return;
                    }
                    // Each window's reply is appended to the same WaybillDataTable, and any
                    // element names that are new to it become extra columns.
                    XElementToDataTable(LocalXML, ref WaybillDataTable, ref FieldDescriptions);

                    // The loop ends once a cut window reaches the range end; otherwise the next
                    // window starts where this one ended.
                    if (EndDate >= PDTPickerCreateDateTo)
                    {
                        break;
                    }
                    else
                    {
                        StartDate = EndDate;
                    }
                } // while
            }
            // არ არის მითითებული შექმნის თარიღი
            // აღნიშნულია ტრანსპ. დაწყების თარიღი
            else if (!CheckCreate.Checked && CheckStart.Checked)
            {
                // Start-date path: same windowing as the creation path, but walking the
                // transport-start range instead.
                DateTime StartDate = PDTPickerStartDateFrom;
                progressBar1.Visible = true;
                SetControls();

                // The day count and progress values follow the start range exactly as in the
                // creation example, so eight days give a Maximum of 9.
                progressBar1.Maximum = Convert.ToInt32((PDTPickerStartDateTo - PDTPickerStartDateFrom).TotalDays) + 1;

                while (true)
                {
                    DateTime EndDate = StartDate.AddHours(72);
                    if (EndDate > PDTPickerStartDateTo)
                    {
                        EndDate = PDTPickerStartDateTo;
                    }

                    progressBar1.Value = Convert.ToInt32((EndDate - PDTPickerStartDateFrom).TotalDays);

                    try
                    {
                        // The start window goes in the start slot, and the creation slot gets the
                        // wide sentinel range.
                        LocalXML = Client.get_waybills(su, sp,
                            PCheckWBType, PTextByer_tin,
                            PCheckStat, PCheckCarNumb,
                            StartDate.AddHours(OffsetInHours), EndDate.AddHours(OffsetInHours),
                            new DateTime(1900, 1, 1, 0, 0, 0).AddHours(OffsetInHours), new DateTime(2099, 1, 1, 23, 59, 59).AddHours(OffsetInHours),
                            PTextDriverTIN, PDTPickerDelivDateFrom.AddHours(OffsetInHours), PDTPickerDelivDateTo.AddHours(OffsetInHours),
                            PTextAmount, PTextWayBillNumber,
                            PDTPickerCloseDateFrom.AddHours(OffsetInHours), PDTPickerCloseDateTo.AddHours(OffsetInHours),
                            PUsersID, PTextComment);
                    }
                    catch (Exception Ex)
                    {
                        Cursor.Current = Cursors.Default;

                        if (Ex.Message.Contains("message size quota"))
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურიდან ინფორმაციის ჩამოტვირთვის დროს მოხდა შეცდომა:\n" + Ex.Message,
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }

                        FinishDownload();
                        return;
                    }
                    XElementToDataTable(LocalXML, ref WaybillDataTable, ref FieldDescriptions);

                    if (EndDate >= PDTPickerStartDateTo)
                    {
                        break; // EXIT WHILE
                    }
                    else
                    {
                        StartDate = EndDate;
                    }
                } // while
            }
            else if (CheckCreate.Checked && CheckStart.Checked)
            {
                // Both dates ticked: every creation window is combined with every start window
                // through two nested loops.
                DateTime StartDate = PDTPickerCreateDateFrom;

                progressBar1.Visible = true;
                SetControls();

                progressBar1.Maximum = Convert.ToInt32((PDTPickerCreateDateTo - PDTPickerCreateDateFrom).TotalDays) + 1;

                // For each 72-hour creation window the inner loop walks the whole start range
                // again, so the calls multiply: an eight-day creation range and an eight-day start
                // range give 3 × 3 = 9 calls. The progress bar follows only the outer creation
                // windows.
                while (true) // create
                {
                    DateTime CreateEndDate = StartDate.AddHours(72);
                    if (CreateEndDate > PDTPickerCreateDateTo)
                    {
                        CreateEndDate = PDTPickerCreateDateTo;
                    }

                    progressBar1.Value = Convert.ToInt32((CreateEndDate - PDTPickerCreateDateFrom).TotalDays);

                    // The inner walk restarts at the start From value for every creation window.
                    DateTime StartEndDate = PDTPickerStartDateFrom;

                    while (true) // start
                    {
                        DateTime StartDateTo = StartEndDate.AddHours(72);
                        if (StartDateTo > PDTPickerStartDateTo)
                        {
                            StartDateTo = PDTPickerStartDateTo;
                        }

                        try
                        {
                            // Both windows are sent in one call: the start window in the start
                            // slot and the creation window in the creation slot.
                            LocalXML = Client.get_waybills(su, sp,
                                PCheckWBType, PTextByer_tin,
                                PCheckStat, PCheckCarNumb,
                                StartEndDate.AddHours(OffsetInHours), StartDateTo.AddHours(OffsetInHours),
                                StartDate.AddHours(OffsetInHours), CreateEndDate.AddHours(OffsetInHours),
                                PTextDriverTIN, PDTPickerDelivDateFrom.AddHours(OffsetInHours), PDTPickerDelivDateTo.AddHours(OffsetInHours),
                                PTextAmount, PTextWayBillNumber,
                                PDTPickerCloseDateFrom.AddHours(OffsetInHours), PDTPickerCloseDateTo.AddHours(OffsetInHours),
                                PUsersID, PTextComment);
                        }
                        catch (Exception Ex)
                        {
                            Cursor.Current = Cursors.Default;

                            if (Ex.Message.Contains("message size quota"))
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",
                                    "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            }
                            else
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურიდან ინფორმაციის ჩამოტვირთვის დროს მოხდა შეცდომა:\n" + Ex.Message,
                                    "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            }
                            FinishDownload();
                            return;
                        }

                        // Replies of all window pairs are merged into the same table in order, the
                        // inner start windows first within each creation window.
                        XElementToDataTable(LocalXML, ref WaybillDataTable, ref FieldDescriptions); // start

                        if (StartDateTo >= PDTPickerStartDateTo)
                        {
                            break;
                        }
                        else
                        {
                            StartEndDate = StartDateTo;
                        }
                    } // start


                    // The outer loop moves to the next creation window only after the inner loop
                    // has covered the whole start range.
                    if (CreateEndDate >= PDTPickerCreateDateTo)
                    {
                        break;
                    }
                    else
                    {
                        StartDate = CreateEndDate;
                    }
                } // create

            }

            // The table is still null when no fetch path ran, for example when only the number box
            // was ticked but left blank; nothing is shown and no message appears.
            if (WaybillDataTable != null)
            {
                // The table can hold no rows even after replies came back, for example when the
                // confirmed or not-confirmed boxes rejected every waybill.
                if (WaybillDataTable.Rows.Count > 0)
                {
                    dataTreeGridView1.EnableStyle = true;
                    dataTreeGridView1.EnableQuickSearch = true;
                    dataTreeGridView1.EnableSort = true;
                    dataTreeGridView1.EnableExport = true;

                    // Existing waybills are flagged before the copy below, so the copy carries the
                    // flag column that the grid's cell formatting reads.
                    SetColorsForExistingWaybills();

                    if (PTextTransportationEndPlace.Trim() != "")
                    {
                        try
                        {
                            // The end place is filtered here in the DataTable, not by the service.
                            // The escaped text becomes a LIKE pattern, so "50%" gives "END_ADDRESS
                            // Like '%50[%]%'". CopyToDataTable throws when no row matches, and the
                            // catch reports that as nothing found.
                            string Expression = "END_ADDRESS Like '%" + EscapeLikeValue(PTextTransportationEndPlace.Trim()) + "%'";
                            FilteredWaybillDataTable = WaybillDataTable.Select(Expression).CopyToDataTable();
                        }
                        catch (Exception)
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ინფორმაცია ვერ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !",
                                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            FinishDownload();
                            return;
                        }

                        
                    }
                    else
                    {
                        // With no end-place filter the grid gets a full copy, so WaybillDataTable
                        // itself is never bound to the grid.
                        FilteredWaybillDataTable = WaybillDataTable.Copy();
                    }

                    // The table is bound together with the caption rows from FieldDescriptions;
                    // the grid and its two buttons are then shown and the layout is recomputed.
                    dataTreeGridView1.SetDataSourse(FilteredWaybillDataTable, ActiveDatabase, FieldDescriptions, "", this.Name,
                        MyORIS_Interface, "", "", null, null, null, "");
                    dataTreeGridView1.Visible = true;
                    buttonReceive.Visible = true;
                    buttonInDetails.Visible = true;
                    SetControls();
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ინფორმაცია ვერ მოიძებნა შემოსავლების სამსახურის მონაცემთა ბაზაში !",
                                "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }

            // Every path that reaches the end passes through here, including the nothing-found
            // case, so the cursor and the progress bar are always reset.
            FinishDownload();
        }

        /// <summary>
        /// Restores the cursor, empties and hides the progress bar and re-stacks the controls; it
        /// is used both on success and when a windowed fetch fails.
        /// </summary>
        private void FinishDownload()
        {
            Cursor.Current = Cursors.Default;
            progressBar1.Value = 0;
            progressBar1.Visible = false;
            SetControls();
        }

        /// <summary>
        /// Compares the trimmed tax code returned for the service user with OwnerCode in
        /// OA_Parameters. On a match it returns OK without asking. Otherwise it reads OwnerName and
        /// shows both organisations in a Yes/No/Cancel warning, returning the user's choice for the
        /// download handler to act on.
        /// </summary>
        private DialogResult CheckIdentCode(string RSUserIdentityCode, string RSUserOrgName)
        {
            string DatabaseIdentCode = "";

            // GetValue is given both the compact-edition and the server connection of the active
            // database along with its command timeout, and returns the owner code as text.
            DatabaseIdentCode = MyORIS_Tools.GetValue("SELECT [OwnerCode] FROM [OA_Parameters]",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (RSUserIdentityCode.Trim() != DatabaseIdentCode)
            {
                string DatabaseOrgName = "";
                DatabaseOrgName = MyORIS_Tools.GetValue("SELECT [OwnerName] FROM [OA_Parameters]",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                // The warning names the service user, its organisation's code and name, and the
                // database owner's code and name, and asks whether to continue.
                return MessageBox.Show("სერვისის მომხმარებლი [" + textBoxServiceUserName.Text + "]\nეკუთვნის ორგანიზაციას [" + RSUserIdentityCode + " - " + RSUserOrgName + " ]" +
                             "\n\nსისტემის მფლობელი ორგანიზაციის მონაცემებია [" + DatabaseIdentCode + " - " + DatabaseOrgName + "]" +
                             "\n\nგავაგრძელოთ პროცესი?",
                             "ყურადღება!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }
            else
            {
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Flags downloaded waybills that OA_Transactions already references through RS_Waybill_ID.
        /// The IDs that parse as long are joined into one IN list, so rows with IDs 101, abc and
        /// 205 give "101,205", and non-numeric IDs are skipped. The bool flag column is added only
        /// when the query returns rows, and it is set true only on matching rows while the others
        /// stay DBNull.
        /// </summary>
        private void SetColorsForExistingWaybills()
        {
            // Waybill exists in JaldaDor data base

            if (ActiveDatabase == null) return;

            string WayBillIdString = "";
            foreach (DataRow row in WaybillDataTable.Rows)
            {
                long WaybillIdValue;
                if (long.TryParse(row["ID"].ToString(), out WaybillIdValue))
                {
                    WayBillIdString = WayBillIdString + (WayBillIdString == "" ? "" : ",") + WaybillIdValue.ToString();
                }
            }
            // One query checks all downloaded IDs at once instead of one query per row; the
            // matches land in ExistsingWaybill.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [RS_Waybill_ID] FROM [OA_Transactions] WHERE [RS_Waybill_ID] IN (" + WayBillIdString + ")", 
                ExistsingWaybill,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            if (ExistsingWaybill != null)
            {
                if (ExistsingWaybill.Rows.Count > 0)
                {
                    // The flag column exists only when at least one match was found;
                    // dataTreeGridView1_CellFormatting relies on this column to tint rows.
                    WaybillDataTable.Columns.Add("Waybill exists in JaldaDor data base", typeof(bool));
                    for (int I = 0; I < WaybillDataTable.Rows.Count; I++)
                    {
                        string Waybill_Id = WaybillDataTable.Rows[I]["ID"].ToString();
                        // FindInDataTable returns -1 when the ID, compared as text, is not in the
                        // RS_Waybill_ID column.
                        int Result = MyORIS_Tools.FindInDataTable(ExistsingWaybill, "RS_Waybill_ID", Waybill_Id, 0, false);
                        if (Result != -1)
                        {
                            WaybillDataTable.Rows[I]["Waybill exists in JaldaDor data base"] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges one get_waybills reply into dt, creating dt and the caption table when they are
        /// null. Columns come from the element names found under each WAYBILL and are all typed
        /// string: the first WAYBILL seeds an empty table, and later waybills add any names not yet
        /// present, so replies from different windows line up by name. One row is added for each
        /// WAYBILL that passes the confirmed and not-confirmed boxes, with the TYPE, STATUS and
        /// IS_CONFIRMED codes turned into Georgian labels.
        /// </summary>
        public void XElementToDataTable(XElement x, ref DataTable dt, ref DataTable FieldDescriptions)
		{
			//Create the data table.
            if (dt == null)
            {
                dt = new DataTable();
            }

            if (FieldDescriptions == null)
            {
                FieldDescriptions = new DataTable();
                // CreateFieldDescriptionTable defines the caption table's columns, and the rows
                // added below fill them in that column order.
                MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptions);
            }

			bool Found;
            // Caption rows are added only while the table is empty; each row pairs a column name
            // with its Georgian caption, and the boolean arguments are passed through to the
            // grid's caption handling.
            if (FieldDescriptions.Rows.Count == 0)
            {
                FieldDescriptions.Rows.Add("IS_CONFIRMED", "IS_CONFIRMED", "მდგომარეობა", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("TYPE", "TYPE", "ტიპი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("CREATE_DATE", "CREATE_DATE", "შექმნის თარიღი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("BUYER_TIN", "BUYER_TIN", "მყიდველის კოდი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("BUYER_NAME", "BUYER_NAME", "მყიდველის დასახელება", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("SELLER_TIN", "SELLER_TIN", "გამყიდველის კოდი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("SELLER_NAME", "SELLER_NAME", "გამყიდველის დასახელება", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("START_ADDRESS", "START_ADDRESS", "ტრანსპორტირების დაწყების ადგილი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("END_ADDRESS", "END_ADDRESS", "ტრანსპორტირების დასრულების ადგილი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("DRIVER_TIN", "DRIVER_TIN", "მძღოლის პირადი ნომერი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("DRIVER_NAME", "DRIVER_NAME", "მძღოლი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("TRANSPORT_COAST", "TRANSPORT_COAST", "ტრანსპორტირების ღირებულება", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("RECEPTION_INFO", "RECEPTION_INFO", "მომწოდებლის ინფორმაცია", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("RECEIVER_INFO", "RECEIVER_INFO", "მიმღების ინფორმაცია", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("RECEIVER_INFO", "RECEIVER_INFO", "მიმღების ინფორმაცია", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("DELIVERY_DATE", "DELIVERY_DATE", "ჩაბარების თარიღი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("STATUS", "STATUS", "სტატუსი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("ACTIVATE_DATE", "ACTIVATE_DATE", "გააქტიურების თარიღი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("PAR_ID", "PAR_ID", "ძირითადი ID", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("FULL_AMOUNT", "FULL_AMOUNT", "მთლიანი თანხა", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("CAR_NUMBER", "CAR_NUMBER", "მანქანის ნომერი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("WAYBILL_NUMBER", "WAYBILL_NUMBER", "ზედნადების ნომერი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("CLOSE_DATE", "CLOSE_DATE", "დასრულების თარიღი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("S_USER_ID", "S_USER_ID", "სერვისის მომხმარებლის ID", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("BEGIN_DATE", "BEGIN_DATE", "ტრანსპორტირების დაწყების თარიღი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("WAYBILL_COMMENT", "WAYBILL_COMMENT", "კომენტარი", 
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
                FieldDescriptions.Rows.Add("Waybill exists in JaldaDor data base", 
                    "Waybill exists in JaldaDor data base", "ზედნადები არსებობს ორის ბუღატერიის ბაზაში",
                    "", "", "", false, false, false, false, false, VELVETRO.ColumnEditTypeENUM.Auto);
            }

            // Fill datatable columns
            if (dt.Columns.Count == 0)
            {
                // Descendants() returns every nested element, not only direct children, so the
                // name of any nested element also becomes a column.
                foreach (var el in x.Descendants("WAYBILL"))
                {
                    foreach (var att in el.Descendants())
                    {
                        dt.Columns.Add(new DataColumn(att.Name.ToString(), typeof(string)));
                    }
                    break;
                }
            }

            // All waybills are scanned, so a field that appears only in a later waybill still gets
            // a column before any row is filled.
            foreach (var el in x.Descendants("WAYBILL"))
            {
                foreach (var att in el.Descendants())
                {
                    Found = false;
                    // A linear scan over column names; a name already present is never added
                    // twice.
                    for (int I = 0; I < dt.Columns.Count; I++)
                    {
                        if (att.Name.ToString() == dt.Columns[I].ColumnName)
                        {
                            Found = true;
                            break;
                        }
                    }
                    if (!Found)
                    {
                        dt.Columns.Add(new DataColumn(att.Name.ToString(), typeof(string)));
                    }
                }
            }

            // Fill row
            foreach (var el in x.Descendants("WAYBILL"))
            {
                // With neither box ticked every waybill is kept. With a box ticked, only waybills
                // whose IS_CONFIRMED is "1" (for Confirmed) or "0" (for Not Confirmed) are kept,
                // so a value such as "-1" is dropped whenever either box is ticked.
                Boolean FillRow = false;
                if (CheckConfirmed.Checked && (el.Descendants("IS_CONFIRMED").First().Value == "1"))
                {
                    FillRow = true;
                }
                if (CheckNotConfirmed.Checked && (el.Descendants("IS_CONFIRMED").First().Value == "0"))
                {
                    FillRow = true;
                }

                if (FillRow == true || (!CheckConfirmed.Checked && !CheckNotConfirmed.Checked))
                {
                    DataRow dr_1 = dt.NewRow();

                    // Every element under the waybill, nested ones included, writes into the
                    // column of its own name.
                    foreach (var att in el.Descendants())
                    {
                        if (att.Name.ToString() == "TYPE")
                        {
                            // TYPE codes 1 to 6 match the type codes sent to the service; an
                            // unknown code keeps its raw text.
                            switch (att.Value.ToString())
                            {
                                case "1": dr_1[att.Name.ToString()] = "შიდა გადაზიდვა"; break;
                                case "2": dr_1[att.Name.ToString()] = "მიწოდება ტრანსპორტირებით"; break;
                                case "3": dr_1[att.Name.ToString()] = "მიწოდება ტრანსპ. გარეშე"; break;
                                case "4": dr_1[att.Name.ToString()] = "დისტრიბუცია"; break;
                                case "5": dr_1[att.Name.ToString()] = "უკან დაბრუნება"; break;
                                case "6": dr_1[att.Name.ToString()] = "ქვე-ზედნადები"; break;
                                default: dr_1[att.Name.ToString()] = att.Value; break;
                            }
                        }
                        else if (att.Name.ToString() == "STATUS")
                        {
                            // Known STATUS codes become labels, while an unknown code leaves the
                            // cell DBNull instead of keeping the raw value.
                            switch (att.Value.ToString())
                            {
                                case "0": dr_1[att.Name.ToString()] = "შენახული"; break;
                                case "1": dr_1[att.Name.ToString()] = "აქტიური"; break;
                                case "2": dr_1[att.Name.ToString()] = "დასრულებული"; break;
                                case "-2": dr_1[att.Name.ToString()] = "გაუქმებული"; break;
                                case "8": dr_1[att.Name.ToString()] = "გადამზიდავი"; break;
                                default: { break; }
                            }
                        }
                        else if (att.Name.ToString() == "IS_CONFIRMED")
                        {
                            // IS_CONFIRMED codes 0, 1 and -1 become labels; any other code leaves
                            // the cell DBNull.
                            switch (att.Value.ToString())
                            {
                                case "0": dr_1[att.Name.ToString()] = "მისაღები"; break;
                                case "1": dr_1[att.Name.ToString()] = "მიღებული"; break;
                                case "-1": dr_1[att.Name.ToString()] = "უარყოფილი"; break;
                                default: { break; }
                            }
                        }
                        else
                        {
                            try
                            {
                                // A column typed Double takes the value through GetDoubleValue
                                // with 8; any other column takes the element text as is.
                                if(dt.Columns[att.Name.ToString()].DataType.Name == "Double")
                                {
                                    dr_1[att.Name.ToString()] = MyORIS_Tools.GetDoubleValue( att.Value,8);
                                }
                                else
                                {
                                    dr_1[att.Name.ToString()] = att.Value;
                                }
                            }
                            catch(Exception Ex)
                            {
                                // A failed assignment shows the error text but does not stop the
                                // loop, so the row is still added with that cell left empty.
                                this.Cursor = Cursors.Default;
                                System.Windows.Forms.MessageBox.Show("XML შეცდომა:\r\n" + Ex.Message);
                            }
                            
                        }
                    }
                    // Rows are appended after all earlier rows, so the windowed paths accumulate
                    // results across calls.
                    dt.Rows.Add(dr_1);
                }
            }
		}

        /// <summary>
        /// Saves the grid style, the changed filter values and the window options; this also runs
        /// when Receive closes the form.
        /// </summary>
        private void FormDownloadWaybill_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle();
            SaveFilterValues();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Fills the user-name list first, then restores the login and filters, then the window
        /// options.
        /// </summary>
        private void FormDownloadWaybill_Load(object sender, EventArgs e)
        {
            FillCUserCombo();
            GetFilterValues();
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Fills the user-name combo from an XML setting kept per database. The XML is read into a
        /// DataSet, and the second column of each row in its first table becomes an item. An empty
        /// setting returns before the list is cleared, so existing items stay. A parse error ends
        /// the fill without a message, leaving the list cleared or partly filled.
        /// </summary>
        private void FillCUserCombo()
        {
            // This key carries neither KeyName nor SettingsSuffix, so every application user of
            // the database shares the same service-user list.
            string SettingsTmp = MyVELVETRO_Tools.GetSetting("RevenueService", "ServiceUsers/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);

            if (SettingsTmp == "")
            {
                return;
            }

            DataSet ds = new DataSet();
            StringReader Sr = null;
            Sr = new StringReader(SettingsTmp);
            System.Xml.XmlTextReader Xr = null;
            Xr = new System.Xml.XmlTextReader(Sr);
            try
            {
                textBoxServiceUserName.Items.Clear();
                ds.ReadXml(Xr);
                for (int I = 0; I < ds.Tables[0].Rows.Count; I++)
                {
                    textBoxServiceUserName.Items.Add(ds.Tables[0].Rows[I][1].ToString());
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Same work as ShowFilter: frame visibility follows the box, then the controls are
        /// re-stacked.
        /// </summary>
        private void CheckFilter_CheckedChanged(object sender, EventArgs e)
        {
            Frame1.Visible = CheckFilter.Checked;
            SetControls();
        }

        /// <summary>
        /// Collects the selected grid rows' IDs, stores the login for the caller and closes the
        /// dialog with OK. A null index array does nothing, and an empty selection shows a message.
        /// </summary>
        private void buttonReceive_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null)
            {
                if (RowIndexes.Length > 0)
                {
                    for (int I = 0; I < RowIndexes.Length; I++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs = SelectedIDs + ",";
                        }
                        // IDs are read from SourceDataTable at the grid's selected indexes, so
                        // those indexes must address rows of the bound table. Rows with IDs 11 and
                        // 42 give SelectedIDs "11,42" and SelectedID 42.
                        SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[RowIndexes[I]]["ID"];

                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[I]]["ID"].ToString());
                    }

                    // The caller reads ServiceUserName, Password and the selected IDs after seeing
                    // DialogResult.OK.
                    ServiceUserName = textBoxServiceUserName.Text;
                    Password = textBoxPassword.Text;
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "არ არის არჩეული სტრიქონ(ებ)ი !",
                        "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void FormDownloadWaybill_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns 0, which is the offset every date bound sent to the service is shifted by.
        /// </summary>
        private double GetTimeOffsetInHours()
        {
            double ServerTimeOffset = 0;

            return ServerTimeOffset;
        }

        /// <summary>
        /// Stacks the filter frame, the download button, the progress bar and the grid downward
        /// with 5-pixel gaps, skipping hidden parts. With Frame1 at top 10 and height 200, the
        /// button goes to 215; with a 30-pixel button the bar goes to 250. The grid then fills down
        /// to 5 pixels above buttonReceive, which is not moved.
        /// </summary>
        private void SetControls()
        {
            int Top = Frame1.Top;
            if (Frame1.Visible)
            {
                Top = Top + Frame1.Height + 5;
            }
            buttonDownloadWaybills.Top = Top;
            Top = Top + buttonDownloadWaybills.Height + 5;
            if (progressBar1.Visible)
            {
                progressBar1.Top = Top;
                Top = Top + progressBar1.Height + 5;
            }
            if (dataTreeGridView1.Visible)
            {
                dataTreeGridView1.Top = Top;
                dataTreeGridView1.Height = buttonReceive.Top - Top - 5;
            }
        }

        private void DTPickerCreateDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Keeps From no later than To: moving From past To drags To along. The paired handler
            // then assigns an equal value, and because the picker's value does not change, the
            // chain stops there.
            if (DTPickerCreateDateFrom.Value >= DTPickerCreateDateTo.Value)
            {
                DTPickerCreateDateTo.Value = DTPickerCreateDateFrom.Value;
            }
        }

        private void DTPickerCreateDateTo_ValueChanged(object sender, EventArgs e)
        {
            // Moving To before From pulls From back to the same value, keeping the creation range
            // non-empty.
            if (DTPickerCreateDateTo.Value <= DTPickerCreateDateFrom.Value)
            {
                DTPickerCreateDateFrom.Value = DTPickerCreateDateTo.Value;
            }
        }




        private void DTPickerStartDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Same pairing rule for the transport-start pickers: From pushes To forward.
            if (DTPickerStartDateFrom.Value >= DTPickerStartDateTo.Value)
            {
                DTPickerStartDateTo.Value = DTPickerStartDateFrom.Value;
            }
        }

        private void DTPickerStartDateTo_ValueChanged(object sender, EventArgs e)
        {
            // To pulls From back when it moves before it.
            if (DTPickerStartDateTo.Value <= DTPickerStartDateFrom.Value)
            {
                DTPickerStartDateFrom.Value = DTPickerStartDateTo.Value;
            }
        }




        private void DTPickerDelivDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Same pairing rule for the delivery pickers.
            if (DTPickerDelivDateFrom.Value >= DTPickerDelivDateTo.Value)
            {
                DTPickerDelivDateTo.Value = DTPickerDelivDateFrom.Value;
            }
        }

        private void DTPickerDelivDateTo_ValueChanged(object sender, EventArgs e)
        {
            if (DTPickerDelivDateTo.Value <= DTPickerDelivDateFrom.Value)
            {
                DTPickerDelivDateFrom.Value = DTPickerDelivDateTo.Value;
            }
        }




        private void DTPickerCloseDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Same pairing rule for the close-date pickers.
            if (DTPickerCloseDateFrom.Value >= DTPickerCloseDateTo.Value)
            {
                DTPickerCloseDateTo.Value = DTPickerCloseDateFrom.Value;
            }
        }

        private void DTPickerCloseDateTo_ValueChanged(object sender, EventArgs e)
        {
            if (DTPickerCloseDateTo.Value <= DTPickerCloseDateFrom.Value)
            {
                DTPickerCloseDateFrom.Value = DTPickerCloseDateTo.Value;
            }
        }

        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            // Service users are managed in a modal dialog, and the combo is reloaded afterwards so
            // its list shows the stored changes.
            FormCheckServiceUsers Form1 = new FormCheckServiceUsers(ActiveDatabase, MyORIS_Interface);
            Form1.ShowDialog();
            FillCUserCombo();
        }

        /// <summary>
        /// Opens the goods of the grid's current waybill in a details form. A missing current row
        /// or ID leaves WaybillID at 0 and returns silently. The goods are downloaded through
        /// Waybill.DownloadWaybillByID with the credentials currently in the text boxes, not the
        /// copies captured for the download.
        /// </summary>
        private void buttonInDetails_Click(object sender, EventArgs e)
        {
            int WaybillID = 0;
            Waybill Wb = new Waybill();
            try
            {
                WaybillID = MyORIS_Tools.GetIntValue((dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ID"].Value).ToString());
            }
            catch (Exception){}
            
            if (WaybillID == 0) return;

            // A null DataSet ends the action silently; otherwise it is expected to carry both an
            // ErrorMessages table and a WaybillGoodsDataTable table.
            DataSet ds = Wb.DownloadWaybillByID(ActiveDatabase, MyORIS_Interface, WaybillID, textBoxServiceUserName.Text, textBoxPassword.Text);
            Wb = null;

            if (ds == null) return;

            // Only the first error's description is shown, and the details form is not opened.
            if (ds.Tables["ErrorMessages"].Rows.Count > 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", ds.Tables["ErrorMessages"].Rows[0]["ErrorDescription"].ToString(),
                    "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            string WaybillDate = "";
            string WaybillNumber = "";
            string WaybillBuyerName = "";
            try
            {
                // The header values come from the current grid row's cells; any failure here or
                // while opening the form is swallowed with no message.
                WaybillDate = Convert.ToDateTime(dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["CREATE_DATE"].Value.ToString()).ToString();
                WaybillNumber = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["WAYBILL_NUMBER"].Value.ToString();
                WaybillBuyerName = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["BUYER_NAME"].Value.ToString();

                FormWaybillDetails FWD = new FormWaybillDetails(ActiveDatabase, MyORIS_Interface, ds.Tables["WaybillGoodsDataTable"],
                    WaybillDate, WaybillNumber, WaybillBuyerName);
                FWD.ShowDialog();
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// Tints a row light green when its source row is flagged as already present in the
        /// database. The source row is found by the grid's row index. When no match was found the
        /// flag column does not exist, and the resulting exception is swallowed, so the cell keeps
        /// its default colour.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (row["Waybill exists in JaldaDor data base"].ToString() == "True")
                {
                    e.CellStyle.BackColor = System.Drawing.Color.FromArgb(215, 255, 215);
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Escapes text for a DataTable LIKE pattern: the characters ], [, % and * are wrapped in
        /// brackets and a single quote is doubled. For example, "50%" becomes "50[%]" and "O'Neil"
        /// becomes "O''Neil", so the text is matched literally inside the quoted expression.
        /// </summary>
        private string EscapeLikeValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                switch (c)
                {
                    case ']':
                    case '[':
                    case '%':
                    case '*':
                        sb.Append("[").Append(c).Append("]");
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private void CheckTransportationEndPlace_CheckedChanged(object sender, EventArgs e)
        {
            // Like the other filter boxes, this only re-applies the visibility of the filter
            // fields.
            HideUnhideFilteFields();
        }
    }
}
