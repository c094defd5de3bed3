/*
 * Signs in to a remote revenue service with a service user name and password, downloads a list of
 * special oil VAT invoices filtered by issue date, operation date or invoice number, shows it in a
 * tree grid, and hands the chosen invoices back to the parent SpecVATInvoice object. On load, the
 * service-user combo and the filter controls are filled from stored settings whose keys combine
 * the database name, the application user and the list kind; on closing they are written back
 * under the same keys. The download button runs a fixed chain of calls on ParentClass (user ID,
 * UN_ID, organization TIN and name, then the seller or buyer list), stops at the first failure and
 * shows ParentClass.ErrorMessage. Rows whose ID already appears in local transactions get an extra
 * flag column and a green background. The receive button fetches each chosen invoice and its goods
 * into VatInvoice and VatInvoiceGoods, then closes the form with DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.IO;
using System.Xml;

namespace PRILEVIA
{
    public partial class FormDownloadOilsVATInvoices : Form
    {
        /// <summary>
        /// Database whose connections serve the owner-code lookup and the existing-transactions
        /// query; its DatabaseName and OA_UsersID also go into every settings key built in the
        /// constructor.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// Result of the last list download, filled by reference by ParentClass; it is cleared at
        /// the start of each download and may gain the bool flag column from
        /// SetColorsForExistingVATInvoices.
        /// </summary>
        public DataTable VATInvoicesDataTable;
        public bool SavePassword = false;
        /// <summary>
        /// Holds the service session: every remote call below goes through it, and on failure it
        /// leaves the text that the message boxes show in ErrorMessage.
        /// </summary>
        SpecVATInvoice ParentClass;
        /// <summary>
        /// Numeric ID of the last invoice fetched in buttonReceive_Click; in the multi-row paths it
        /// is overwritten on each pass, so only the last invoice's ID remains after the loop.
        /// </summary>
        public int VATInvoiceID;
        /// <summary>
        /// Header table of the last invoice fetched by GetSpecVatInvoiceByID; passed to the details
        /// form and left for the caller after the form closes.
        /// </summary>
        public DataTable VatInvoice;       
        /// <summary>
        /// Goods lines of the same invoice as VatInvoice, filled by GetSpecVatInvoiceByIDGoods with
        /// the same ID.
        /// </summary>
        public DataTable VatInvoiceGoods;
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        VELVETRO_Tools MyVELVETRO_Tools= new VELVETRO_Tools();
        
        private DataTable FieldDescriptions;
        private ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// KeyName prefixes the per-form filter keys and SectionName is the settings section used
        /// by every read and write here; the two Seller fields receive the TIN and name reported by
        /// the service during a download.
        /// </summary>
        private string KeyName = "", SectionName = "RevenueService", Seller_IdentCode = "", Seller_Name = "";
        /// <summary>
        /// Gate for HideUnhideFilteFields: GetFilterValues sets the checkboxes during Load, which
        /// fires their CheckedChanged handlers, so visibility is applied only once the form has
        /// been activated.
        /// </summary>
        private bool FormAlreadyActivated = false;
        /// <summary>
        /// True selects the seller-side list in the download and adds "/Own" to the settings
        /// suffix, so the two list kinds keep separate saved filters and credentials.
        /// </summary>
        private bool OwnList;
        /// <summary>
        /// When true, buttonReceive_Click uses the multi-row path even though OwnList is false.
        /// </summary>
        private bool DownloadAllSelectedRowsFromNotOwnList;
        private string ServiceKeyName;
        public string ServiceUserName = "";
        public string Password = "";
        /// <summary>
        /// Built in the constructor and appended to every settings key so each list kind, user and
        /// database keeps its own values.
        /// </summary>
        private string SettingsSuffix;
        /// <summary>
        /// Scratch buffer for the password bytes moved between the text box and binary settings
        /// storage.
        /// </summary>
        private byte[] barray;
        /// <summary>
        /// Effective filter bounds sent to the service; reset to the wide default range at each
        /// download and narrowed only for checked filters.
        /// </summary>
        private DateTime PDTPickerSubscriptionDateFrom = new DateTime();
        private DateTime PDTPickerSubscriptionDateTo = new DateTime();
        private DateTime PDTPickerExecutionDateFrom = new DateTime();
        private DateTime PDTPickerExecutionDateTo = new DateTime();
        /// <summary>
        /// Invoice number sent to the service; empty when the number filter is unchecked.
        /// </summary>
        private string PTextVATInvoiceNumber = "";
        public string VATInvoiceIDs = "";
        /// <summary>
        /// Receives the RS_VAT_ID values that already exist in OA_Transactions for the downloaded
        /// IDs.
        /// </summary>
        private DataTable ExistsingWaybill = new DataTable();

        /// <summary>
        /// pORIS_Interface may be null, in which case a new interface object is created; pOwnList
        /// and the optional flag decide which list is fetched and how the receive button picks
        /// rows.
        /// </summary>
        public FormDownloadOilsVATInvoices(SpecVATInvoice pParentClass, OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, bool pOwnList, bool pDownloadAllSelectedRowsFromNotOwnList = false)
        {
            // Controls must exist before the grid options and the title are set below.
            InitializeComponent();
            VATInvoiceID=0;
            ParentClass = pParentClass;
            OwnList = pOwnList;
            DownloadAllSelectedRowsFromNotOwnList = pDownloadAllSelectedRowsFromNotOwnList;
            this.ActiveDatabase = ActiveDatabase;
            if (pORIS_Interface == null) { MyORIS_Interface = new ORIS_Interface(); } else { MyORIS_Interface = pORIS_Interface; }

            KeyName = this.Name + "/" + ActiveDatabase.DatabaseName;
            ServiceKeyName = "RevenueService" + "/" +ActiveDatabase.DatabaseName;
            // Example: own list, application user 5 and database "Main" give "/Own/5/DB_Main"; a
            // non-own list gives "/5/DB_Main".
            SettingsSuffix = (pOwnList ? "/Own" : "") + "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            // Turns on printing, find and export in the grid; style, quick search and sort are
            // turned on only after a successful download.
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            // Only the non-own list replaces the designer title.
            if (!OwnList) { this.Text = "ჩამოტვირთე საკუთარი ნავთობის სპეც ანგარიშ-ფაქტურები"; }
        }

        /// <summary>
        /// Loads the known service user names from an XML setting into the combo; an empty setting
        /// returns without touching the combo, and any parse error is swallowed after the items
        /// have been cleared.
        /// </summary>
        private void FillCUserCombo()
        {
            if (MyORIS_Interface == null) { MyORIS_Interface = new ORIS_Interface(); }
            // One setting per database name, shared by all application users and both list kinds,
            // unlike the per-user keys built from SettingsSuffix.
            string getValue = MyVELVETRO_Tools.GetSetting("RevenueService", "ServiceUsers" + "/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
            if (getValue == "") { return; }
            DataSet ds = new DataSet();
            StringReader theReader = null;
            theReader = new StringReader(getValue);
            XmlTextReader xmlReader = null;
            xmlReader = new XmlTextReader(theReader);
            try
            {
                textBoxServiceUserName.Items.Clear();
                ds.ReadXml(xmlReader);
                // Takes the second column of the first table produced by ReadXml as the user name
                // for each row.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    textBoxServiceUserName.Items.Add(ds.Tables[0].Rows[i][1].ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Puts defaults into the controls first (all filters off, the last three days up to today,
        /// empty number) because the stored-value reads below pass those current control values as
        /// their fallbacks.
        /// </summary>
        private void GetFilterValues()
        {
            CheckSubscriptionDate.Checked = false;
            CheckExecutionDate.Checked = false;
            CheckVATInvoiceNumber.Checked = false;
            // Example: if today is day 10 of a month, both From pickers start at day 7 and both To
            // pickers at day 10.
            var DtNow = DateTime.Now.Date;
            DTPickerSubscriptionDateFrom.Value = DtNow.AddDays(-3);
            DTPickerSubscriptionDateTo.Value = DtNow;
            DTPickerExecutionDateFrom.Value = DtNow.AddDays(-3);
            DTPickerExecutionDateTo.Value = DtNow;
            TextVATInvoiceNumber.Text = "";

            // User name and save-password flag are read with the per-list, per-user suffix; the
            // flag defaults to false.
            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(SectionName, "UserName" + SettingsSuffix, "", MyORIS_Interface, true);
            CheckSavePassword.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, "false", MyORIS_Interface, true));
            // The stored password is read only when the flag is set; otherwise the box is emptied,
            // even if a password is still stored.
            if (CheckSavePassword.Checked)
            {
                barray = MyVELVETRO_Tools.GetSettingBinary(SectionName, "Password" + SettingsSuffix, MyORIS_Interface);
                // The binary setting holds UTF-8 bytes written by SaveFilterValues; null means
                // nothing stored.
                if (barray != null) { textBoxPassword.Text = System.Text.Encoding.UTF8.GetString(barray); } else { textBoxPassword.Text = ""; }
            }
            else { textBoxPassword.Text = ""; }
            // With no stored value the issue-date filter starts checked while the other two start
            // unchecked, so a first run still has one filter on.
            CheckSubscriptionDate.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckSubscriptionDate.Checked" + SettingsSuffix, "true", MyORIS_Interface, true));
            CheckExecutionDate.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckExecutionDate.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            CheckVATInvoiceNumber.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckVATInvoiceNumber.Checked" + SettingsSuffix, "false", MyORIS_Interface, true));
            // The fallback is the picker's current default formatted by FormatedDate, so a missing
            // key parses back to the default; the stored text must be readable by
            // Convert.ToDateTime in the current culture.
            DTPickerSubscriptionDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateFrom.Value, false), MyORIS_Interface, true));
            DTPickerSubscriptionDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateTo.Value, false), MyORIS_Interface, true));
            DTPickerExecutionDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerExecutionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateFrom.Value, false), MyORIS_Interface, true));
            DTPickerExecutionDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerExecutionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateTo.Value, false), MyORIS_Interface, true));
            TextVATInvoiceNumber.Text = MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/TextVATInvoiceNumber.Text" + SettingsSuffix, "", MyORIS_Interface, true);                        
        }
        
        /// <summary>
        /// The combo is filled before GetFilterValues sets its text, then the saved form options
        /// are applied.
        /// </summary>
        private void FormDownloadOilsVATInvoices_Load(object sender, EventArgs e)
        {
            FillCUserCombo();
            GetFilterValues();
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Joins year, month and day with hyphens and, when SaveTime is true, appends hour, minute
        /// and second joined by colons; SaveFilterValues writes this text and GetFilterValues reads
        /// it back with Convert.ToDateTime.
        /// </summary>
        private string FormatedDate(DateTime Ddate, bool SaveTime = false)
        {
            return Ddate.Year.ToString() + "-" + String.Format(Ddate.Month.ToString(), "00") + "-" + String.Format(Ddate.Day.ToString(), "00") + (SaveTime ? " " + String.Format(Ddate.Hour.ToString(), "00") + ":" + String.Format(Ddate.Minute.ToString(), "00") + ":" + String.Format(Ddate.Second.ToString(), "00") : "");
        }


        /// <summary>
        /// Sets the gate and applies visibility on each activation, which also covers values set
        /// during Load.
        /// </summary>
        private void FormDownloadOilsVATInvoices_Activated(object sender, EventArgs e)
        {
            FormAlreadyActivated = true;
            HideUnhideFilteFields();
        }

        /// <summary>
        /// Shows each filter's input controls only while its checkbox is checked; does nothing
        /// before the first activation.
        /// </summary>
        public void HideUnhideFilteFields()
        {
            if (!FormAlreadyActivated) { return; }
            DTPickerSubscriptionDateFrom.Visible = CheckSubscriptionDate.Checked;
            DTPickerSubscriptionDateTo.Visible = CheckSubscriptionDate.Checked;
            LabelSubscriptionFrom.Visible = CheckSubscriptionDate.Checked;
            DTPickerExecutionDateFrom.Visible = CheckExecutionDate.Checked;
            DTPickerExecutionDateTo.Visible = CheckExecutionDate.Checked;
            LabelExecutionFrom.Visible = CheckExecutionDate.Checked;
            TextVATInvoiceNumber.Visible = CheckVATInvoiceNumber.Checked;
        }

        /// <summary>
        /// Runs on every close, including the close after a successful receive, so grid style,
        /// filters and form options are saved each time.
        /// </summary>
        private void FormDownloadOilsVATInvoices_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle(); SaveFilterValues();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);            
        }

        /// <summary>
        /// Writes back every key that GetFilterValues reads, with the same names and suffixes; a
        /// key added to one method has to be added to the other.
        /// </summary>
        private void SaveFilterValues()
        {
            MyVELVETRO_Tools.SetSetting(SectionName, "UserName" + SettingsSuffix, textBoxServiceUserName.Text, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, CheckSavePassword.Checked.ToString(), MyORIS_Interface);
            // When saving is off, an empty byte array overwrites any password stored earlier.
            barray = System.Text.Encoding.UTF8.GetBytes(CheckSavePassword.Checked ? textBoxPassword.Text : "");
            MyVELVETRO_Tools.SetSettingBinary(SectionName, "Password" + SettingsSuffix, barray, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckSubscriptionDate.Checked" + SettingsSuffix, CheckSubscriptionDate.Checked.ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckExecutionDate.Checked" + SettingsSuffix, CheckExecutionDate.Checked.ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckVATInvoiceNumber.Checked" + SettingsSuffix, CheckVATInvoiceNumber.Checked.ToString(), MyORIS_Interface);
            // Dates are stored without time, so the time part of a picker value is not kept.
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateFrom.Value, false), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateTo.Value, false), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerExecutionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateFrom.Value, false), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerExecutionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateTo.Value, false), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextVATInvoiceNumber.Text" + SettingsSuffix, TextVATInvoiceNumber.Text, MyORIS_Interface);
        }

        /// <summary>
        /// Each checkbox toggles only the visibility of its own inputs through the shared method.
        /// </summary>
        private void CheckSubscriptionDate_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckExecutionDate_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }

        private void CheckVATInvoiceNumber_CheckedChanged(object sender, EventArgs e)
        {
            HideUnhideFilteFields();
        }
        
        
        /// <summary>
        /// Validates the inputs, signs in, checks the organization, downloads the filtered list and
        /// shows it in the grid.
        /// </summary>
        private void buttonDownloadWaybills_Click(object sender, EventArgs e)
        {            
            // Old rows are removed first so a failed download does not leave a stale list on
            // screen.
            if (VATInvoicesDataTable != null && VATInvoicesDataTable.Rows.Count > 0) { VATInvoicesDataTable.Clear(); dataTreeGridView1.RefreshGrid(); }
            if (textBoxServiceUserName.Text.Trim() == "") { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "მიუთითეთ სერვისის მომხმარებლის სახელი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); textBoxServiceUserName.Focus(); return; }
            if (textBoxPassword.Text.Trim() == "") { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "მიუთითეთ პაროლი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); textBoxPassword.Focus(); return; }
            // At least one filter must be checked; without one the whole range from 1900 to 2099
            // would be sent.
            if (!CheckSubscriptionDate.Checked && !CheckExecutionDate.Checked && !CheckVATInvoiceNumber.Checked) { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "უნდა იყოს მითითებული ან გამოწერის თარიღი ან ოპერაციის განხორციელების თარიღი ან ანგარიშ-ფაქტურის ნომერი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); return; }
            // Receive and details stay hidden until a new non-empty list has been shown.
            buttonReceive.Visible = false; buttonInDetails.Visible = false;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The three ParentClass calls run in this order, each one using what the previous
                // one obtained, and the first failure ends the download.
                if (!ParentClass.GetUserID(textBoxServiceUserName.Text, textBoxPassword.Text))
                {
                    // An empty ErrorMessage after a failed sign-in is read as rejected credentials
                    // or IP address rather than as a connection error, so a longer hint is shown.
                    if (ParentClass.ErrorMessage != "") { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურთან დაკავშირებისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); }
                    else { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "არასწორი სერვისის მომხმარებლის სახელი, პაროლი ან IP მისამართი !\n\nRS.ge-ზე შედით ორგანიზაციის მთავარი მომხმარებლის სახელით და პაროლით. გამოიძახეთ [ქვე-მომხმარებლის უფლებების მართვა], გააკორექტირეთ თქვენი ქვე მომხმარებელი და შეამოწმეთ: სერვისის მომხმარებელი, პაროლი და IP მისამართი. (თქვენი IP მისამართი შეგიძლიათ ნახოთ ბმულით www.myip.com)", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); }
                    return;
                }
                if (!ParentClass.GetUN_IDFromUserID())
                {
                    if (ParentClass.ErrorMessage != "") { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურთან დაკავშირებისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); }
                    return;
                }

                if (!ParentClass.GetOrganizationTINAndName(out Seller_IdentCode, out Seller_Name))
                {
                    if (ParentClass.ErrorMessage != "") { MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "შემოსავლების სამსახურთან დაკავშირებისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); }
                    return;
                }

                // Cancel stops the download, OK (identical codes) and Yes continue, and No closes
                // the whole form.
                DialogResult IdentCodeResult = CheckIdentCode(Seller_IdentCode, Seller_Name);
                switch (IdentCodeResult)
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.OK:
                        break;
                    default:
                        if (IdentCodeResult == System.Windows.Forms.DialogResult.No) { this.Close(); return; }
                        break;
                }

                // Wide bounds stand for "no filter" so an unchecked date filter places no limit on
                // the query.
                DateTime DtFrom = new System.DateTime(1900, 1, 1, 0, 0, 0);
                DateTime DtTo = new System.DateTime(2099, 1, 1, 23, 59, 59);
                PDTPickerSubscriptionDateFrom = DtFrom;
                PDTPickerSubscriptionDateTo = DtTo;
                PDTPickerExecutionDateFrom = DtFrom;
                PDTPickerExecutionDateTo = DtTo;
                PTextVATInvoiceNumber = "";

                if (CheckSubscriptionDate.Checked)
                {
                    PDTPickerSubscriptionDateFrom = DTPickerSubscriptionDateFrom.Value;
                    PDTPickerSubscriptionDateTo = DTPickerSubscriptionDateTo.Value;
                    // SetCorrectPeriod moves the To value to 23:59:59 so invoices from the whole
                    // last day are included.
                    SetCorrectPeriod(ref PDTPickerSubscriptionDateFrom, ref PDTPickerSubscriptionDateTo);
                }

                if (CheckExecutionDate.Checked)
                {
                    PDTPickerExecutionDateFrom = DTPickerExecutionDateFrom.Value;
                    PDTPickerExecutionDateTo = DTPickerExecutionDateTo.Value;
                    SetCorrectPeriod(ref PDTPickerExecutionDateFrom, ref PDTPickerExecutionDateTo);
                }

                if (CheckVATInvoiceNumber.Checked)
                {
                    PTextVATInvoiceNumber = TextVATInvoiceNumber.Text;
                }
                // The own list asks for invoices where the organization is the seller, otherwise
                // for those where it is the buyer; the three trailing empty strings are passed
                // unchanged in both calls.
                if (OwnList)
                {
                    if (!ParentClass.GetSellerSpecVatInvoices(PDTPickerSubscriptionDateFrom, PDTPickerSubscriptionDateTo, PDTPickerExecutionDateFrom, PDTPickerExecutionDateTo, PTextVATInvoiceNumber, "", "", "", ref VATInvoicesDataTable))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); return;
                    }
                }
                else
                {
                    if (!ParentClass.GetBuyerSpecVatInvoices(PDTPickerSubscriptionDateFrom, PDTPickerSubscriptionDateTo, PDTPickerExecutionDateFrom, PDTPickerExecutionDateTo, PTextVATInvoiceNumber, "", "", "", ref VATInvoicesDataTable))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); return;
                    }
                }
            }
            catch (Exception InnerE)
            {
                // Exceptions are told apart by their message text: a timeout and a message-size
                // limit get their own hints, anything else shows the raw message.
                Cursor.Current = Cursors.Default;
                if (InnerE.Message.Contains("timed out"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (InnerE.Message.Contains("message size quota"))
                {
                    // The size-limit text asks the user to shorten the date range or add filters.
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else 
                { 
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + InnerE.Message, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }                
            }

            // The grid is set up only when rows came back; an empty result shows no message and
            // leaves the grid as it was.
            if (VATInvoicesDataTable != null && VATInvoicesDataTable.Rows.Count > 0)
            {
                // Field descriptions are built once per form instance and reused on later
                // downloads; each row gives the field name twice, a caption and a disabled edit
                // mode.
                if (FieldDescriptions == null)
                {
                    FieldDescriptions = new System.Data.DataTable();
                    MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptions);
                    FieldDescriptions.Rows.Add(new object[] { "F_SERIES", "F_SERIES", "სერია", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "F_NUMBER", "F_NUMBER", "ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "OPERATION_DT", "OPERATION_DT", "ოპერაციის თარიღი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "REG_DATE", "REG_DATE", "გამოწერის თარიღი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "SELLER_UN_ID", "SELLER_UN_ID", "გამყიდველის გადამხდელის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "BUYER_UN_ID", "BUYER_UN_ID", "მყიდველის გადამხდელის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "STATUS", "STATUS", "სტატუსი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });                    
                    FieldDescriptions.Rows.Add(new object[] { "SEQ_NUM_S_K", "SEQ_NUM_S_K", "გამყიდველის დეკლარაციის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "USER_ID", "USER_ID", "ელ. დეკლარირების მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "S_USER_ID", "S_USER_ID", "სერვისის მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "K_ID", "K_ID", "კორექტირების ანგარიშ ფაქტურის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "K_TYPE", "K_TYPE", "კორექტირების ტიპი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "WAS_REF", "WAS_REF", "უარყოფილი მეორე მხარის მიერ 0-არა 1-კი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "SEQ_NUM_B_K", "SEQ_NUM_B_K", "მყიდველის დეკლარაციის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "B_S_USER_ID", "B_S_USER_ID", "მყიდველის სერვისის მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "SELLER_SN", "SELLER_SN", "გამყიდველის საიდენტიფიკაციო ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "SELLER_NM", "SELLER_NM", "გამყიდველის დასახელება", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "BUYER_SN", "BUYER_SN", "მყიდველის საიდენტიფიკაციო ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                    FieldDescriptions.Rows.Add(new object[] { "BUYER_NM", "BUYER_NM", "მყიდველის დასახელება", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable });
                }

                // Style, quick search and sorting are enabled only here, once data exists.
                dataTreeGridView1.EnableStyle = true;
                dataTreeGridView1.EnableQuickSearch = true;
                dataTreeGridView1.EnableSort = true;
                // Must run before SetDataSourse so the flag column is already in the source table
                // that CellFormatting reads.
                SetColorsForExistingVATInvoices();
                dataTreeGridView1.SetDataSourse(VATInvoicesDataTable, ActiveDatabase, FieldDescriptions, "", this.Name, MyORIS_Interface, "", "");
                dataTreeGridView1.Visible = true;
                buttonReceive.Visible = true; buttonInDetails.Visible = true;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Compares the TIN reported by the service with the owner code stored in OA_Parameters
        /// and, on mismatch, asks whether to continue, showing both codes and names.
        /// </summary>
        private DialogResult CheckIdentCode(string RSUserIdentityCode, string RSUserOrgName)
        {
            string AccountingIdentCode = MyORIS_Tools.GetValue("SELECT [OwnerCode] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            // The service code is trimmed but the stored owner code is not, so spaces around the
            // stored value count as a mismatch.
            if (RSUserIdentityCode.Trim() != AccountingIdentCode)
            {
                string AccountingOwnerName = MyORIS_Tools.GetValue("SELECT [OwnerName] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                // The Yes/No/Cancel answer goes straight back to the switch in the download
                // handler.
                return MessageBox.Show("სერვისის მომხმარებლი [" + textBoxServiceUserName.Text + "]" + "\n" + "ეკუთვნის ორგანიზაციას [" + RSUserIdentityCode + " - " + RSUserOrgName + " ]" + "\n\n" + "სისტემის მფლობელი ორგანიზაციის მონაცემებია [" + AccountingIdentCode + " - " + AccountingOwnerName + "]" + "\n\n" + "გავაგრძელოთ პროცესი?", "ყურადღება!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
            }
            return System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Sets ToDate's time to 23:59:59 on the same day; FromDate is passed by reference but left
        /// unchanged.
        /// </summary>
        public void SetCorrectPeriod(ref DateTime FromDate, ref DateTime ToDate)
        {
            ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 0, 0, 0);
            ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);
        }

        /// <summary>
        /// Marks downloaded rows whose ID is already stored as RS_VAT_ID in local transactions, by
        /// adding a bool column set to true on matching rows.
        /// </summary>
        private void SetColorsForExistingVATInvoices()
        {            
            if (ActiveDatabase == null) { return; }
            string IDs = "";
            foreach (DataRow dr in VATInvoicesDataTable.Rows)
            {
                long IDValue;
                // IDs that do not parse as long are skipped; the rest are joined by commas, for
                // example rows 101 and 102 give "101,102" for the IN list.
                if (long.TryParse(dr["ID"].ToString(), out IDValue)) { IDs = IDs + (IDs == "" ? "" : ",") + IDValue.ToString(); }
            }
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [RS_VAT_ID] FROM [OA_Transactions] WHERE [RS_VAT_ID] IN (" + IDs + ")", ExistsingWaybill, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (ExistsingWaybill != null && ExistsingWaybill.Rows.Count > 0)
            {
                // The column is added only when at least one match exists; with no matches it is
                // absent, and CellFormatting's lookup of it throws inside its try.
                VATInvoicesDataTable.Columns.Add("VAT Invoice exists in JaldaDor data base", typeof(bool));
                string VATInvoiceID; int RowIndex;
                for (int i = 0; i < VATInvoicesDataTable.Rows.Count; i++)
                {
                    VATInvoiceID = VATInvoicesDataTable.Rows[i]["ID"].ToString();
                    // FindInDataTable returns -1 when the ID is not among the stored RS_VAT_ID
                    // values; other rows keep a null flag.
                    RowIndex = MyORIS_Tools.FindInDataTable(ExistsingWaybill, "RS_VAT_ID", VATInvoiceID, 0, false);
                    if (RowIndex != -1) { VATInvoicesDataTable.Rows[i]["VAT Invoice exists in JaldaDor data base"] = true; }
                }
            }
        }

        /// <summary>
        /// Opens the service-user check dialog modally and then reloads the combo from the same
        /// setting.
        /// </summary>
        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            FormCheckServiceUsers ChckSrvcUsr = new FormCheckServiceUsers(ActiveDatabase, MyORIS_Interface);
            ChckSrvcUsr.ShowDialog();
            FillCUserCombo();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fetches the chosen invoices and their goods and closes with OK; any failed fetch shows
        /// the error and returns, leaving the form open.
        /// </summary>
        private void buttonReceive_Click(object sender, EventArgs e)
        {
            string VatInvoiceID = "";
            try
            {
                // Single mode, used for the buyer list unless the constructor flag is set: only
                // the current row is fetched, and FillTables is not called here.
                if (!OwnList && !DownloadAllSelectedRowsFromNotOwnList)
                {                    
                    // The row is found through CurrentRow's index and its value in the "ID"
                    // column.
                    VatInvoiceID = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ID"].Value.ToString();
                    if (!ParentClass.GetSpecVatInvoiceByID(Convert.ToInt32(VatInvoiceID), ref VatInvoice))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    if (!ParentClass.GetSpecVatInvoiceByIDGoods(Convert.ToInt32(VatInvoiceID), ref VatInvoiceGoods))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    VATInvoiceID = Convert.ToInt32(VatInvoiceID);
                }
                else
                {
                    // Whole selected rows take priority; only when none are selected are rows with
                    // any selected cell used instead.
                    if (dataTreeGridView1.treeGridView1.SelectedRows.Count > 0)
                    {
                        for (int i = 0; i < dataTreeGridView1.treeGridView1.SelectedRows.Count; i++)
                        {
                            VatInvoiceID = dataTreeGridView1.treeGridView1.SelectedRows[i].Cells["ID"].Value.ToString();
                            // Both tables are reset before each fetch so no data from the previous
                            // invoice carries over.
                            VatInvoice = null; VatInvoiceGoods = null;
                            if (!ParentClass.GetSpecVatInvoiceByID(Convert.ToInt32(VatInvoiceID), ref VatInvoice))
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            if (!ParentClass.GetSpecVatInvoiceByIDGoods(Convert.ToInt32(VatInvoiceID), ref VatInvoiceGoods))
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            VATInvoiceID = Convert.ToInt32(VatInvoiceID);
                            // Called once per invoice, after that invoice's tables and
                            // VATInvoiceID have been set; invoices handled before a later failure
                            // stay handled.
                            ParentClass.FillTables();
                        }
                    }
                    else if (dataTreeGridView1.treeGridView1.SelectedCells.Count > 0)
                    {
                        // Walks every grid row in order and uses only those where HasSelectedCell
                        // finds a selected cell.
                        for (int i = 0; i < dataTreeGridView1.treeGridView1.Rows.Count; i++)
                        {
                            if (!HasSelectedCell(i)) { continue; }
                            VatInvoiceID = dataTreeGridView1.treeGridView1.Rows[i].Cells["ID"].Value.ToString();
                            VatInvoice = null; VatInvoiceGoods = null;
                            if (!ParentClass.GetSpecVatInvoiceByID(Convert.ToInt32(VatInvoiceID), ref VatInvoice))
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            if (!ParentClass.GetSpecVatInvoiceByIDGoods(Convert.ToInt32(VatInvoiceID), ref VatInvoiceGoods))
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            VATInvoiceID = Convert.ToInt32(VatInvoiceID);
                            ParentClass.FillTables();
                        }
                    }
                }
                // Reached only when every fetch succeeded; the caller sees OK and then the closing
                // handler saves the settings.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch { }
        }
        
        /// <summary>
        /// Returns true as soon as any cell of the given row is selected; an exception, such as a
        /// bad row index, gives false.
        /// </summary>
        private bool HasSelectedCell(int RowIndex)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < dataTreeGridView1.treeGridView1.ColumnCount; i++)
                {
                    if (dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells[i].Selected) { Result = true; break; }
                }
            }
            catch (Exception) { }
            return Result;
        }

        /// <summary>
        /// Shows status codes 0 to 8 as text and paints flagged rows light green; other status
        /// codes keep their raw value.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The source row is taken by the grid's row index, so the display order has to
                // match the source table order for the right row to be read.
                DataRow DRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                string FieldName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (FieldName)
                {
                    case "STATUS":
                        switch (DRow["STATUS"].ToString())
                        {
                            case "0": e.Value = "ახალი"; break;
                            case "1": e.Value = "გადაგზავნილი, დასადასტურებელი"; break;                            
                            case "2": e.Value = "დადასტურებული"; break;
                            case "3": e.Value = "პირველადი ანგარიშ ფაქტურა რომელზეც გამოწერილია კორექტირებული"; break;
                            case "4": e.Value = "ახალი კორექტირების ანგარიშ ფაქტურა"; break;
                            case "5": e.Value = "კორექტირების ანგარიშ ფაქტურა გადაგზავნილი, დასადასტურებელი"; break;
                            case "6": e.Value = "გაუქმებული ანგარიშ ფაქტურა"; break;
                            case "7": e.Value = "დადასტურებული გაუქმებული ანგარიშ ფაქტურა"; break;
                            case "8": e.Value = "დადასტურებული კორექტირების ანგარიშ ფაქტურა"; break;
                        }
                        break;
                }
                // The flag column holds true or null, so only matched rows compare equal to
                // "True"; when the column is missing the lookup throws and the error is swallowed.
                if (DRow["VAT Invoice exists in JaldaDor data base"].ToString() == "True")
                {
                    e.CellStyle.BackColor = System.Drawing.Color.FromArgb(215, 255, 215);
                }
            }
            catch { }
        }

        /// <summary>
        /// Fetches the current row's invoice and goods and shows them in a modal details form
        /// without closing this form.
        /// </summary>
        private void buttonInDetails_Click(object sender, EventArgs e)
        {
            string VatInvoiceID = "";
            try {
                // Same current-row lookup as the single-mode receive path; with no current row the
                // exception is swallowed.
                VatInvoiceID = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ID"].Value.ToString();
                if (!ParentClass.GetSpecVatInvoiceByID(Convert.ToInt32(VatInvoiceID), ref VatInvoice))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (!ParentClass.GetSpecVatInvoiceByIDGoods(Convert.ToInt32(VatInvoiceID), ref VatInvoiceGoods))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "ყურადღება !", "ნავთობის სპეც. ანგარიშ-ფაქტურების ჩამოტვირთვისას აღიძვრა შეცდომა: \"" + ParentClass.ErrorMessage + "\" !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                // The details form gets the same database and interface together with the two
                // freshly fetched tables.
                FormOilVATInvoiceDetails OilVATInvoiceDetails = new FormOilVATInvoiceDetails(ActiveDatabase, MyORIS_Interface, VatInvoice, VatInvoiceGoods);
                OilVATInvoiceDetails.ShowDialog();
            }
            catch { }
        }
    }
}
