/*
 * Lets the user query the tax service for VAT invoices, either the ones the organisation issued
 * (own list) or the ones it received, and returns the chosen invoice IDs and service credentials
 * to the caller. On load, the form fills the service-user combo and restores the last filter
 * values and credentials from settings keyed per form, database and user; on close it saves them
 * back. The download button checks the credentials, resolves the taxpayer code and compares it
 * with the database owner, then calls the seller or buyer query with the active filters. It can
 * also fetch waybill numbers per invoice, flag invoices already recorded in the local transactions
 * table, and narrow the list to rows with a fixed series prefix. Service calls after login reuse
 * the user_id, un_id, su and sp fields that the download step fills.
 */
using System;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using System.IO;
using System.Xml;
using System.Data;
using PRILEVIA.ntosservice;
using OA_InterfaceOptions;
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace PRILEVIA
{
    public partial class FormDownloadVATInvoices : Form
    {
        #region Public variabes

        /// <summary>
        /// Comma-separated IDs of the rows chosen in buttonReceive_Click, read by the caller after
        /// the dialog returns OK; reset to empty at the start of each selection.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Credential values copied from the form at selection time so the caller can reuse them
        /// for its own service calls.
        /// </summary>
        public string ServiceUserName = "";
        public string Password = "";
        /// <summary>
        /// Result of the last service query, reassigned on every download; the grid shows this
        /// table and later steps add columns to it.
        /// </summary>
        public DataTable VATInvoicesDataTable;
        /// <summary>
        /// Holds the ID of the last row visited in the selection loop; with several rows selected,
        /// only that one is kept here.
        /// </summary>
        public int SelectedID;
        public bool SavePassword;

        #endregion

        #region Private variables

        /// <summary>
        /// Helper for value conversion, database lookups and row search used throughout the form.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        string KeyName = "";
        string SectionName = "RevenueService";
        private DataBase ActiveDatabase;
        /// <summary>
        /// Receives the RS_VAT_ID values found locally for the current result set; the row flagging
        /// step reads it.
        /// </summary>
        DataTable ExistsingWaybill = new DataTable();
        /// <summary>
        /// Grid column captions, built on the first successful download and kept for later
        /// downloads in the same form instance.
        /// </summary>
        private DataTable FieldDescriptions;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        string ServiceKeyName;

        byte[] barray;
        /// <summary>
        /// Appended to every settings key so that own and received lists, different users and
        /// different databases keep separate saved values; for an own list, user 7 and database
        /// Main it becomes "/Own/7/DB_Main".
        /// </summary>
        string SettingsSuffix;

        /// <summary>
        /// Single service client shared by every call this form makes.
        /// </summary>
        NtosServiceSoapClient ntos = new NtosServiceSoapClient();
        /// <summary>
        /// Credentials captured when a download starts; all later queries in that download use
        /// these copies rather than the text boxes.
        /// </summary>
        string su = "";
        string sp = "";
        /// <summary>
        /// Filled by the login check and passed to every later service call, including the status
        /// change in buttonOnlyDownload_Click, so a download must succeed before that call has a
        /// valid user.
        /// </summary>
        int user_id;
        int sua;
        /// <summary>
        /// Taxpayer unit id resolved from user_id and used as the scope of the invoice queries.
        /// </summary>
        int un_id;
        string Seller_IdentCode = "";
        string Seller_Name = "";
        bool FormAlreadyActivated;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Effective filter values sent to the service; the download step resets them to wide fixed
        /// bounds and overwrites only those whose check box is ticked.
        /// </summary>
        DateTime PDTPickerSubscriptionDateFrom = new DateTime();
        DateTime PDTPickerSubscriptionDateTo = new DateTime();
        DateTime PDTPickerExecutionDateFrom = new DateTime();
        DateTime PDTPickerExecutionDateTo = new DateTime();
        string PTextVATInvoiceNumber = "";

        /// <summary>
        /// True when the form lists invoices the organisation issued (seller query); false for
        /// received invoices (buyer query).
        /// </summary>
        bool OwnList;
        /// <summary>
        /// When true, the downloaded list is reduced to rows whose series matches the fixed prefix
        /// filter, and the captions say so.
        /// </summary>
        bool OnlyAdvanced;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the open database, the interface options used for settings and messages, which
        /// list to show, and whether to keep only the prefixed series.
        /// </summary>
        public FormDownloadVATInvoices(DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, bool pOwnList, bool pOnlyAdvanced = false)
        {
            OwnList = pOwnList;
            OnlyAdvanced = pOnlyAdvanced;

            InitializeComponent();
            // Runs after InitializeComponent because it changes control captions, which only exist
            // once the designer code has created them.
            if (OnlyAdvanced)
            {
                Text = "ჩამოტვირთე ავანსის ანგარიშ-ფაქტურები";
                buttonDownloadWaybills.Text = "ჩამოტვირთე ავანსის ანგარიშ-ფაქტურები შემოსავლების სამსახურის მონაცემთა ბაზიდან";
            }

            this.ActiveDatabase = ActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // KeyName prefixes the filter setting keys with the form's Name and the database name.
            KeyName = this.Name + "/" + ActiveDatabase.DatabaseName;
            ServiceKeyName = SectionName + "/" + ActiveDatabase.DatabaseName;
            // Builds the suffix from the list kind, the user id and the database name, so
            // different users and databases do not overwrite each other's saved filters.
            SettingsSuffix = (pOwnList ? "/Own" : "") + "/" + ActiveDatabase.OA_UsersID + "/DB_" + ActiveDatabase.DatabaseName;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;

            // For the own list the receive button gets a different caption; its handler stays the
            // same.
            if (pOwnList)
            {
                buttonReceive.Text = "ჩამოტვირთე";
            }
        }

        #endregion

        #region Support messods

        /// <summary>
        /// Builds the year, month and day joined by dashes, with hours, minutes and seconds
        /// appended after a space when SaveTime is true; the text is stored in settings and read
        /// back with Convert.ToDateTime.
        /// </summary>
        private string FormatedDate(DateTime Ddate, bool SaveTime = false)
        {
            return Ddate.Year.ToString() + "-" + string.Format(Ddate.Month.ToString(), "00") + "-" + string.Format(Ddate.Day.ToString(), "00") + (!SaveTime ? "" : " " + string.Format(Ddate.Hour.ToString(), "00") + ":" + string.Format(Ddate.Minute.ToString(), "00") + ":" + string.Format(Ddate.Second.ToString(), "00"));
        }

        #endregion

        #region Form Event Handlers

        private void FormDownloadOwnVATInvoices_Load(object sender, EventArgs e) // ფორმის ჩატვირთვისას ვავსებთ ყველა საჭირო ინფორმაციას
        {
            // The combo must be filled before GetFilterValues sets the saved user name into its
            // text.
            FillCUserCombo();
            GetFilterValues(); //ადგენს მაგ ფილტრის ელემენტებს რაც უკანასკნელად იყო შენახული
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, (OA_InterfaceOptions.ORIS_Interface)MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Reads the saved service-user list as XML, loads it into a DataSet and puts the second
        /// column of every row of the first table into the user name combo.
        /// </summary>
        private void FillCUserCombo()
        {
            string XMLServiceUsers = MyVELVETRO_Tools.GetSetting(SectionName, "ServiceUsers/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface);
            // No saved list leaves the combo as designed, without clearing it.
            if (XMLServiceUsers == "")
            {
                return;
            }
            DataSet ds = new DataSet();
            StringReader theReader = null;
            theReader = new StringReader(XMLServiceUsers);
            XmlTextReader xtr = null;
            xtr = new XmlTextReader(theReader);
            try
            {
                // The combo is cleared before parsing, so if the XML fails to load, the empty
                // catch leaves it empty or holding only the rows added before the failure.
                textBoxServiceUserName.Items.Clear();
                ds.ReadXml(xtr);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    textBoxServiceUserName.Items.Add(ds.Tables[0].Rows[i][1].ToString());
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// First sets defaults, then reads each saved value using the current control value as the
        /// fallback, so a missing setting leaves the default in place.
        /// </summary>
        private void GetFilterValues() // ამოიღებს ფილტრისთვის გამოყენებულ დანარჩენ ინფორმაციას
        {
            CheckSubscriptionDate.Checked = false;
            CheckExecutionDate.Checked = false;
            CheckVATInvoiceNumber.Checked = false;
            CheckDownloadWaybillNumbers.Checked = false;
            // Both date ranges default to the three days before today through today, at midnight.
            DateTime Now = DateTime.Now.Date;
            DTPickerSubscriptionDateFrom.Value = Now.AddDays(-3);
            DTPickerSubscriptionDateTo.Value = Now;
            DTPickerExecutionDateFrom.Value = Now.AddDays(-3);
            DTPickerExecutionDateTo.Value = Now;
            TextVATInvoiceNumber.Text = "";

            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(SectionName, "UserName" + SettingsSuffix, "", MyDORVOTRO_Interface, true);

            // The password is read only when the saved flag is true; it is stored as UTF-8 bytes,
            // so a null result from the binary setting leaves the box empty.
            CheckSavePassword.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));
            if (CheckSavePassword.Checked)
            {
                barray = MyVELVETRO_Tools.GetSettingBinary(SectionName, "Password" + SettingsSuffix, MyDORVOTRO_Interface);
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

            // With no saved value, the subscription date filter defaults to ticked and the other
            // filters to unticked.
            CheckSubscriptionDate.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckSubscriptionDate.Checked" + SettingsSuffix, "true", MyDORVOTRO_Interface, true));
            CheckExecutionDate.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckExecutionDate.Checked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));
            CheckVATInvoiceNumber.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckVATInvoiceNumber.Checked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));
            CheckDownloadWaybillNumbers.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/CheckDownloadWaybillNumbers.Checked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));
            // The fallback passed here is the picker's current default formatted with
            // FormatedDate, so a first run parses that text back into the same day.
            DTPickerSubscriptionDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateFrom.Value), MyDORVOTRO_Interface, true));
            DTPickerSubscriptionDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateTo.Value), MyDORVOTRO_Interface, true));
            DTPickerExecutionDateFrom.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerExecutionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateFrom.Value), MyDORVOTRO_Interface, true));
            DTPickerExecutionDateTo.Value = Convert.ToDateTime(MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/DTPickerExecutionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateTo.Value), MyDORVOTRO_Interface, true));
            TextVATInvoiceNumber.Text = MyVELVETRO_Tools.GetSetting(SectionName, KeyName + "/TextVATInvoiceNumber.Text" + SettingsSuffix, "", MyDORVOTRO_Interface, true);

        }

        /// <summary>
        /// The first activation turns on HideUnhideFilteFields; before that, CheckedChanged events
        /// raised while loading saved values do nothing.
        /// </summary>
        private void FormDownloadOwnVATInvoices_Activated(object sender, EventArgs e)
        {
            FormAlreadyActivated = true;
            HideUnhideFilteFields();
        }

        /// <summary>
        /// Shows the date pickers, their labels and the number box only for ticked filters; the
        /// waybill-number option has no field to hide.
        /// </summary>
        public void HideUnhideFilteFields()
        {
            // Guards against the calls that happen during load, before the form is first shown.
            if (!FormAlreadyActivated)
            {
                return;
            }
            DTPickerSubscriptionDateFrom.Visible = CheckSubscriptionDate.Checked;
            DTPickerSubscriptionDateTo.Visible = CheckSubscriptionDate.Checked;
            LabelSubscriptionFrom.Visible = CheckSubscriptionDate.Checked;
            DTPickerExecutionDateFrom.Visible = CheckExecutionDate.Checked;
            DTPickerExecutionDateTo.Visible = CheckExecutionDate.Checked;
            LabelExecutionFrom.Visible = CheckExecutionDate.Checked;
            TextVATInvoiceNumber.Visible = CheckVATInvoiceNumber.Checked;
        }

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
        /// Saves the grid layout, then the filters and credentials, then the form options, so the
        /// next open of the form restores them.
        /// </summary>
        private void FormDownloadOwnVATInvoices_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.SaveGridStyle();
            SaveFilterValues();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Writes the same keys GetFilterValues reads; the values must stay in formats it can parse
        /// back (Boolean text and FormatedDate dates).
        /// </summary>
        private void SaveFilterValues()
        {
            MyVELVETRO_Tools.SetSetting(SectionName, "UserName" + SettingsSuffix, textBoxServiceUserName.Text, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, CheckSavePassword.Checked.ToString(), MyDORVOTRO_Interface);
            // When saving is not wanted, empty bytes are written, so an earlier saved password is
            // replaced.
            barray = System.Text.Encoding.UTF8.GetBytes(CheckSavePassword.Checked ? textBoxPassword.Text : "");
            MyVELVETRO_Tools.SetSettingBinary(SectionName, "Password" + SettingsSuffix, barray, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckSubscriptionDate.Checked" + SettingsSuffix, CheckSubscriptionDate.Checked.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckExecutionDate.Checked" + SettingsSuffix, CheckExecutionDate.Checked.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckVATInvoiceNumber.Checked" + SettingsSuffix, CheckVATInvoiceNumber.Checked.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/CheckDownloadWaybillNumbers.Checked" + SettingsSuffix, CheckDownloadWaybillNumbers.Checked.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateFrom.Value), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerSubscriptionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerSubscriptionDateTo.Value), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerExecutionDateFrom.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateFrom.Value), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/DTPickerExecutionDateTo.Value" + SettingsSuffix, FormatedDate(DTPickerExecutionDateTo.Value), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, KeyName + "/TextVATInvoiceNumber.Text" + SettingsSuffix, TextVATInvoiceNumber.Text, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Clears the previous result, validates input, logs in, checks the organisation, queries
        /// invoices with the active filters and then sets up the grid and action buttons.
        /// </summary>
        private void buttonDownloadWaybills_Click(object sender, EventArgs e)
        {
            // Local flag, so it starts false on every click.
            bool F_NUMBERFieldAdded = false;
            // Clears the old rows first so a failed or cancelled download does not leave stale
            // invoices in the grid.
            if (VATInvoicesDataTable != null && VATInvoicesDataTable.Rows.Count != 0)
            {
                VATInvoicesDataTable.Clear();
                dataTreeGridView1.RefreshGrid();
            }

            // User name, password and at least one filter are required; each failing check shows a
            // message and stops before any service call.
            if (textBoxServiceUserName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "მიუთითეთ სერვისის მომხმარებლის სახელი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1);
                textBoxServiceUserName.Focus();
                return;
            }

            if (textBoxPassword.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "მიუთითეთ პაროლი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1);
                textBoxPassword.Focus();
                return;
            }

            if (!CheckSubscriptionDate.Checked && !CheckExecutionDate.Checked && !CheckVATInvoiceNumber.Checked)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "უნდა იყოს მითითებული ან გამოწერის თარიღი ან ოპერაციის განხორციელების თარიღი ან ანგარიშ-ფაქტურის ნომერი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1);
                return;
            }

            // From here on the service calls use these copies, even if the text boxes change
            // during the call.
            su = textBoxServiceUserName.Text;
            sp = textBoxPassword.Text;
            // Action buttons stay hidden until a non-empty result is shown at the end.
            buttonReceive.Visible = false;
            buttonConfirmDownload.Visible = false;
            buttonInDetails.Visible = false;
            Cursor.Current = Cursors.WaitCursor;


            try
            {
                // chek validates the credentials and fills user_id by reference; false shows a
                // message about the user name, password or IP address and stops.
                if (!ntos.chek(su, sp, ref user_id, out sua))
                {
                    string item = "არასწორი სერვისის მომხმარებლის სახელი, პაროლი ან IP მისამართი !" +
                        "\n\nRS.ge-ზე შედით ორგანიზაციის მთავარი მომხმარებლის სახელით და პაროლით. გამოიძახეთ [ქვე-მომხმარებლის უფლებების მართვა]," +
                        " გააკორექტირეთ თქვენი ქვე მომხმარებელი და შეამოწმეთ: სერვისის მომხმარებელი, პაროლი და IP მისამართი." +
                        " (თქვენი IP მისამართი შეგიძლიათ ნახოთ ბმულით www.myip.com)";
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", item, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1);
                    return;
                }

                // The unit id comes from the user id, and the seller's taxpayer code and name come
                // from that unit id.
                un_id = ntos.get_un_id_from_user_id(user_id, su, sp);
                Seller_IdentCode = ntos.get_tin_from_un_id(user_id, un_id, su, sp, out Seller_Name);
                // Cancel stops the download with the form open, No closes the form, and Yes or the
                // OK returned for a matching code continues.
                DialogResult CheckDialogResult = CheckIdentCode(Seller_IdentCode, Seller_Name);
                if (CheckDialogResult == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    if (CheckDialogResult == DialogResult.No)
                    {
                        this.Close();
                        return;
                    }
                }

                // With a filter unticked its bounds stay at these wide fixed values, so that
                // filter does not narrow the query.
                PDTPickerSubscriptionDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
                PDTPickerSubscriptionDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
                PDTPickerExecutionDateFrom = new DateTime(1900, 1, 1, 0, 0, 0);
                PDTPickerExecutionDateTo = new DateTime(2099, 1, 1, 23, 59, 59);
                PTextVATInvoiceNumber = "";

                if (CheckSubscriptionDate.Checked)
                {
                    PDTPickerSubscriptionDateFrom = DTPickerSubscriptionDateFrom.Value;
                    PDTPickerSubscriptionDateTo = DTPickerSubscriptionDateTo.Value;
                    // Widens the picked range to whole days, from midnight of the first day to
                    // 23:59:59 of the last.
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

                // Passed as empty strings to both query methods.
                string dt = "";	// ამ პარამეტრების V 2.0.0.0 ვერსიაში არ განმოიყენება. წინა ვერსიასთან შესაბამისობისთვის დავტოვოთ.
                string id = "";	// ამ პარამეტრების V 2.0.0.0 ვერსიაში არ განმოიყენება. წინა ვერსიასთან შესაბამისობისთვის დავტოვოთ.
                string cd = "";	// ამ პარამეტრების V 2.0.0.0 ვერსიაში არ განმოიყენება. წინა ვერსიასთან შესაბამისობისთვის დავტოვოთ.

                string _invoices_no = "";

                // Without the number filter a single query is made; with it, each comma-separated
                // number is queried on its own and the results are merged.
                if (!CheckVATInvoiceNumber.Checked)  //თუ ანგარიშფაქტურის ნომერი არაა მონიშნული მაშინ ნომერი არცაა ცარიელი სტრიქონი და გადავცემთ და არა მასივს.
                {
                    if (OwnList)
                    {
                        // The own list uses the seller query and the received list uses the buyer
                        // query; both take the same filter arguments.
                        VATInvoicesDataTable = ntos.get_seller_invoices(user_id, un_id,
                            PDTPickerSubscriptionDateFrom,
                            PDTPickerSubscriptionDateTo,
                            PDTPickerExecutionDateFrom,
                            PDTPickerExecutionDateTo,
                            PTextVATInvoiceNumber,
                            dt, id, cd,
                            su, sp);
                    }
                    else
                    {
                        VATInvoicesDataTable = ntos.get_buyer_invoices(user_id, un_id,
                            PDTPickerSubscriptionDateFrom,
                            PDTPickerSubscriptionDateTo,
                            PDTPickerExecutionDateFrom,
                            PDTPickerExecutionDateTo,
                            PTextVATInvoiceNumber,
                            dt, id, cd,
                            su, sp);
                    }

                    // One extra service call per invoice row, so large results with this option
                    // ticked make many round trips.
                    if (CheckDownloadWaybillNumbers.Checked)
                    {
                        VATInvoicesDataTable.Columns.Add("WaybillNumber", typeof(string));

                        for (int i = 0; i < VATInvoicesDataTable.Rows.Count; i++)
                        {
                            // Each invoice's ID is converted to int and used to fetch its linked
                            // waybill rows.
                            DataTable tmpDataTable = ntos.get_ntos_invoices_inv_nos(user_id, Convert.ToInt32(VATInvoicesDataTable.Rows[i]["ID"]), su, sp);
                            string WaybillNumber = "";
                            // Joins the OVERHEAD_NO values with commas: three rows A, B and C give
                            // "A,B,C", and no rows give an empty string.
                            for (int j = 0; j < tmpDataTable.Rows.Count; j++)
                            {
                                if (WaybillNumber == "")
                                {
                                    WaybillNumber = tmpDataTable.Rows[j]["OVERHEAD_NO"].ToString();
                                }
                                else
                                {
                                    WaybillNumber = WaybillNumber + "," + tmpDataTable.Rows[j]["OVERHEAD_NO"].ToString();
                                }
                            }
                            VATInvoicesDataTable.Rows[i]["WaybillNumber"] = WaybillNumber;
                        }
                    }
                }
                else
                {
                    // Input "12,34,56" produces three queries: the first result becomes the table
                    // and the later ones are merged into it.
                    string[] tmpnumbers = PTextVATInvoiceNumber.Split(',');

                    for (int i = 0; i < tmpnumbers.Length; i++)
                    {
                        _invoices_no = tmpnumbers[i];
                        // The first piece is always queried, even when empty, so that
                        // VATInvoicesDataTable gets a table and schema to merge the later results
                        // into.
                        if (i == 0)
                        {
                            if (OwnList)
                            {
                                VATInvoicesDataTable = ntos.get_seller_invoices(user_id, un_id,
                                    PDTPickerSubscriptionDateFrom,
                                    PDTPickerSubscriptionDateTo,
                                    PDTPickerExecutionDateFrom,
                                    PDTPickerExecutionDateTo,
                                    _invoices_no,
                                    dt, id, cd,
                                    su, sp);
                            }
                            else
                            {
                                VATInvoicesDataTable = ntos.get_buyer_invoices(user_id, un_id,
                                    PDTPickerSubscriptionDateFrom,
                                    PDTPickerSubscriptionDateTo,
                                    PDTPickerExecutionDateFrom,
                                    PDTPickerExecutionDateTo,
                                    _invoices_no,
                                    dt, id, cd,
                                    su, sp);
                            }

                            // Same waybill-number join as in the single-query path, applied to the
                            // first number's result.
                            if (CheckDownloadWaybillNumbers.Checked)
                            {
                                VATInvoicesDataTable.Columns.Add("WaybillNumber", typeof(string));
                                for (int j = 0; j < VATInvoicesDataTable.Rows.Count; j++)
                                {
                                    DataTable tmpDataTable = ntos.get_ntos_invoices_inv_nos(user_id, Convert.ToInt32(VATInvoicesDataTable.Rows[j]["ID"]), su, sp);
                                    string WaybillNumber = "";
                                    for (int k = 0; k < tmpDataTable.Rows.Count; k++)
                                    {
                                        if (WaybillNumber == "")
                                        {
                                            WaybillNumber = tmpDataTable.Rows[k]["OVERHEAD_NO"].ToString();
                                        }
                                        else
                                        {
                                            WaybillNumber = WaybillNumber + "," + tmpDataTable.Rows[k]["OVERHEAD_NO"].ToString();
                                        }
                                    }
                                    VATInvoicesDataTable.Rows[j]["WaybillNumber"] = WaybillNumber;
                                }
                            }
                        }
                        else
                        {
                            // Empty pieces after the first, such as the gap in "12,,34", are
                            // skipped without a call.
                            if (_invoices_no.Trim() != "")
                            {
                                DataTable tmpDataTable;
                                if (OwnList)
                                {
                                    tmpDataTable = ntos.get_seller_invoices(user_id, un_id,
                                        PDTPickerSubscriptionDateFrom,
                                        PDTPickerSubscriptionDateTo,
                                        PDTPickerExecutionDateFrom,
                                        PDTPickerExecutionDateTo,
                                        _invoices_no,
                                        dt, id, cd,
                                        su, sp);
                                }
                                else
                                {
                                    tmpDataTable = ntos.get_buyer_invoices(user_id, un_id,
                                        PDTPickerSubscriptionDateFrom,
                                        PDTPickerSubscriptionDateTo,
                                        PDTPickerExecutionDateFrom,
                                        PDTPickerExecutionDateTo,
                                        _invoices_no,
                                        dt, id, cd,
                                        su, sp);
                                }

                                if (CheckDownloadWaybillNumbers.Checked)
                                {
                                    tmpDataTable.Columns.Add("WaybillNumber", typeof(string));
                                    for (int j = 0; j < tmpDataTable.Rows.Count; j++)
                                    {
                                        DataTable tmpTbl = ntos.get_ntos_invoices_inv_nos(user_id, Convert.ToInt32(tmpDataTable.Rows[j]["ID"]), su, sp);
                                        string WaybillNumber = "";
                                        for (int k = 0; k < tmpTbl.Rows.Count; k++)
                                        {
                                            if (WaybillNumber == "")
                                            {
                                                WaybillNumber = tmpTbl.Rows[k]["OVERHEAD_NO"].ToString();
                                            }
                                            else
                                            {
                                                WaybillNumber = WaybillNumber + "," + tmpTbl.Rows[k]["OVERHEAD_NO"].ToString();
                                            }
                                        }
                                        tmpDataTable.Rows[j]["WaybillNumber"] = WaybillNumber;
                                    }
                                }
                                // Only non-empty results are merged; MissingSchemaAction.Ignore
                                // drops any columns the first table lacks.
                                if (tmpDataTable.Rows.Count > 0)
                                {
                                    VATInvoicesDataTable.Merge(tmpDataTable, false, MissingSchemaAction.Ignore);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message; the error text is matched to choose
                // between a timeout message, a size-limit message asking for a shorter range or
                // more filters, and the raw error text.
                Cursor.Current = Cursors.Default;
                if (ex.Message.Contains("timed out"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    if (ex.Message.Contains("message size quota"))
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                              MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + ex.Message, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                              MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
            }

            // The grid setup runs only when rows came back; an empty result leaves the action
            // buttons hidden.
            if (VATInvoicesDataTable != null && VATInvoicesDataTable.Rows.Count > 0)
            {
                // Captions are built once and then kept in the field, so later downloads reuse
                // them.
                if (FieldDescriptions == null)
                {
                    FieldDescriptions = new DataTable();
                    MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptions);
                    // Each row maps a result column to its caption and marks it as not editable.
                    FieldDescriptions.Rows.Add("F_SERIES", "F_SERIES", "სერია", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("F_NUMBER", "F_NUMBER", "ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("OPERATION_DT", "OPERATION_DT", "ოპერაციის თარიღი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("REG_DT", "REG_DT", "რეგისტრაციის თარიღი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("SELLER_UN_ID", "SELLER_UN_ID", "გამყიდველის გადამხდელის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("BUYER_UN_ID", "BUYER_UN_ID", "მყიდველის გადამხდელის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("STATUS", "STATUS", "სტატუსი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("SEQ_NUM_S", "SEQ_NUM_S", "გამყიდველის დეკლარაციის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("USER_ID", "USER_ID", "ელ. დეკლარირების მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("S_USER_ID", "S_USER_ID", "სერვისის მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("K_ID", "K_ID", "კორექტირების ანგარიშ ფაქტურის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("K_TYPE", "K_TYPE", "კორექტირების ტიპი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("WAS_REF", "WAS_REF", "უარყოფილი მეორე მხარის მიერ 0-არა 1-კი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);

                    FieldDescriptions.Rows.Add("SEQ_NUM_B", "SEQ_NUM_B", "მყიდველის დეკლარაციის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("B_S_USER_ID", "B_S_USER_ID", "მყიდველის სერვისის მომხმარებლის უნიკალური ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("SA_IDENT_NO", "SA_IDENT_NO", "მყიდველის საიდენტიფიკაციო ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("ORG_NAME", "ORG_NAME", "მყიდველის დასახელება", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("NOTES", "NOTES", "მყიდველის მაღაზიის ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("TANXA", "TANXA", "თანხა", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    FieldDescriptions.Rows.Add("VAT", "VAT", "დღგ", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                }

                // The waybill caption is added only when that option produced the WaybillNumber
                // column.
                if (CheckDownloadWaybillNumbers.Checked && !F_NUMBERFieldAdded)
                {
                    FieldDescriptions.Rows.Add("WaybillNumber", "WaybillNumber", "ზედნადების ნომერი", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Disable);
                    F_NUMBERFieldAdded = true;
                }

                // Reduces the result to rows whose F_SERIES matches the LIKE pattern; the filter
                // runs after the captions are set up and before the grid is bound.
                if (OnlyAdvanced)
                {
                    if (VATInvoicesDataTable.Rows.Count > 0)
                    {
                        string TName = VATInvoicesDataTable.TableName;
                        try
                        {
                            // CopyToDataTable throws when no row matches, so the catch empties the
                            // original table instead of replacing it.
                            VATInvoicesDataTable = VATInvoicesDataTable.Select("F_SERIES LIKE 'ავ-%'").CopyToDataTable();
                        }
                        catch (Exception)
                        {
                            VATInvoicesDataTable.Clear();
                        }
                        // The saved table name is put back onto whichever table remains.
                        VATInvoicesDataTable.TableName = TName;
                    }
                }

                dataTreeGridView1.EnableStyle = true;
                dataTreeGridView1.EnableQuickSearch = true;
                dataTreeGridView1.EnableSort = true;
                // Must run before binding, because it may add the flag column that the cell
                // formatting reads.
                SetColorsForExistingVATInvoices();
                dataTreeGridView1.SetDataSourse(VATInvoicesDataTable, ActiveDatabase, FieldDescriptions, "", Name, (OA_InterfaceOptions.ORIS_Interface)MyDORVOTRO_Interface, "", "");
                dataTreeGridView1.Visible = true;
                buttonReceive.Visible = true;
                // The confirm button is offered only for received invoices.
                if (!OwnList)
                {
                    buttonConfirmDownload.Visible = true;
                }
                buttonInDetails.Visible = true;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Marks downloaded invoices whose ID already appears as RS_VAT_ID in the local
        /// transactions table, by adding a Boolean column set true for those rows.
        /// </summary>
        private void SetColorsForExistingVATInvoices()
        {
            if (ActiveDatabase == null)
            {
                return;
            }

            // IDs are converted to int and joined with commas for the IN list: rows with IDs 101
            // and 205 give "101,205".
            string VATInvoiceNdsIDs = "";
            foreach (DataRow row in VATInvoicesDataTable.Rows)
            {
                VATInvoiceNdsIDs = VATInvoiceNdsIDs + (VATInvoiceNdsIDs == "" ? "" : ",") + MyDORVOTRO_Tools.GetIntValue(row["ID"].ToString()).ToString();
            }

            // Passes both the compact and the server connection of the active database; the helper
            // receives results into ExistsingWaybill.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [RS_VAT_ID] FROM [OA_Transactions] WHERE [RS_VAT_ID] IN (" + VATInvoiceNdsIDs + ")", ExistsingWaybill
                                                              , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            // The flag column is added only when at least one match exists, so cell formatting
            // must cope with its absence.
            if (ExistsingWaybill != null && ExistsingWaybill.Rows.Count != 0)
            {
                VATInvoicesDataTable.Columns.Add("VAT Invoice exists in Dorvotro Accounting data base", typeof(bool));
                for (int i = 0; i < VATInvoicesDataTable.Rows.Count; i++)
                {
                    string FindValue = VATInvoicesDataTable.Rows[i]["ID"].ToString();
                    // FindInDataTable returns -1 when the ID is not among the local values;
                    // unmatched rows keep a null flag, which formats as not existing.
                    int RowFound1 = MyDORVOTRO_Tools.FindInDataTable(ExistsingWaybill, "RS_VAT_ID", FindValue);
                    if (RowFound1 != -1)
                    {
                        VATInvoicesDataTable.Rows[i]["VAT Invoice exists in Dorvotro Accounting data base"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Compares the taxpayer code returned by the service with the owner code stored in the
        /// database parameters and asks the user how to go on when they differ.
        /// </summary>
        private DialogResult CheckIdentCode(string RSUserIdentityCode, string RSUserOrgName)
        {
            string OwnerCode = MyDORVOTRO_Tools.GetValue("SELECT [OwnerCode] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            // Only the service value is trimmed before the comparison with the stored owner code.
            if (RSUserIdentityCode.Trim() != OwnerCode)
            {
                string OwnerName = MyDORVOTRO_Tools.GetValue("SELECT [OwnerName] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                // Shows both organisations' codes and names and returns the Yes, No or Cancel
                // choice for the caller to act on.
                return MessageBox.Show("სერვისის მომხმარებლი [" + textBoxServiceUserName.Text + "]" + "\n" + "ეკუთვნის ორგანიზაციას ["
                    + RSUserIdentityCode + " - " + RSUserOrgName + " ]" + "\n\n" + "სისტემის მფლობელი ორგანიზაციის მონაცემებია ["
                    + OwnerCode + " - " + OwnerName + "]" + "\n\n" + "გავაგრძელოთ პროცესი?", "ყურადღება!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }
            // A matching code returns OK, which the caller treats like Yes.
            return DialogResult.OK;
        }

        /// <summary>
        /// Public helper that turns any two date-times into a whole-day range: a start at 14:30
        /// becomes midnight of that day and an end at 09:00 becomes 23:59:59 of its day.
        /// </summary>
        public void SetCorrectPeriod(ref DateTime FromDate, ref DateTime ToDate)
        {
            FromDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 0, 0, 0);
            ToDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);
        }

        /// <summary>
        /// Collects the IDs of the selected grid rows, stores the credentials and closes the dialog
        /// with OK so the caller can process the selection.
        /// </summary>
        private void buttonReceive_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowsIndexes;
            // A null result does nothing; an empty array shows a message asking for a selection.
            SelectedRowsIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowsIndexes != null)
            {
                if (SelectedRowsIndexes.Length > 0)
                {
                    for (int i = 0; i < SelectedRowsIndexes.Length; i++)
                    {
                        // Builds the list with a comma before every item except the first:
                        // selected IDs 5 and 9 give "5,9".
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndexes[i]]["ID"];
                        // Overwritten on each pass, so after the loop it holds the last selected
                        // row's ID.
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndexes[i]]["ID"].ToString());
                    }
                    // These fields and DialogResult are set before Close so they are in place when
                    // the caller reads them.
                    ServiceUserName = textBoxServiceUserName.Text;
                    Password = textBoxPassword.Text;
                    SavePassword = CheckSavePassword.Checked;
                    this.DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "არ არის არჩეული სტრიქონ(ებ)ი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                                                   MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Replaces numeric STATUS values with text and tints rows already in the local database;
        /// any failure, such as a missing flag column, is caught and the cell keeps its default
        /// look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Looks up the source row at the same index as the grid row.
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch ((dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name))
                {
                    case "STATUS":
                        // Codes 0 to 8 get a text label; any other code is shown as it comes from
                        // the service.
                        switch (row["STATUS"].ToString())
                        {
                            case "0":
                                e.Value = "ახალი";
                                break;
                            case "1":
                                e.Value = "გადაგზავნილი, დასადასტურებელი";
                                break;
                            case "2":
                                e.Value = "დადასტურებული";
                                break;
                            case "3":
                                e.Value = "პირველადი ანგარიშ ფაქტურა რომელზეც გამოწერილია კორექტირებული";
                                break;
                            case "4":
                                e.Value = "ახალი კორექტირების ანგარიშ ფაქტურა";
                                break;
                            case "5":
                                e.Value = "კორექტირების ანგარიშ ფაქტურა გადაგზავნილი, დასადასტურებელი";
                                break;
                            case "6":
                                e.Value = "გაუქმებული ანგარიშ ფაქტურა";
                                break;
                            case "7":
                                e.Value = "დადასტურებული გაუქმებული ანგარიშ ფაქტურა";
                                break;
                            case "8":
                                e.Value = "დადასტურებული კორექტირების ანგარიშ ფაქტურა";
                                break;
                            default:
                                break;
                        }
                        break;
                }

                // The flag column only exists after a match in SetColorsForExistingVATInvoices,
                // and null values format as empty text, so only flagged rows turn light green.
                if (row["VAT Invoice exists in Dorvotro Accounting data base"].ToString() == "True")
                {
                    e.CellStyle.BackColor = System.Drawing.Color.FromArgb(215, 255, 215);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the service user management form modally, then reloads the combo so changes made
        /// there show up right away.
        /// </summary>
        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            FormCheckServiceUsers MyFormCheckServiceUsers = new FormCheckServiceUsers(ActiveDatabase, MyDORVOTRO_Interface);
            MyFormCheckServiceUsers.ShowDialog();
            FillCUserCombo();
        }

        /// <summary>
        /// Downloads the full data of the current row's invoice and opens it in the details form.
        /// </summary>
        private void buttonInDetails_Click(object sender, EventArgs e)
        {
            int ID = 0;
            try
            {
                // Any failure reading the current row leaves ID at 0, which the next check treats
                // as nothing to show.
                ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ID"].Value.ToString());
            }
            catch
            {
            }

            if (ID == 0)
            {
                return;
            }
            DataSet dsInvoices_inv;
            VATInvoice VATInvoiceClass = new VATInvoice();
            // Uses the credentials currently in the text boxes, not the ones captured at download
            // time.
            dsInvoices_inv = VATInvoiceClass.DownloadVATInvoiceByID(ActiveDatabase, MyDORVOTRO_Interface, ID, textBoxServiceUserName.Text, textBoxPassword.Text);
            VATInvoiceClass = null;
            if (dsInvoices_inv == null)
            {
                return;
            }

            // When the returned ErrorMessages table has rows, the first error is shown and the
            // details form is not opened.
            if (dsInvoices_inv.Tables["ErrorMessages"].Rows.Count > 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", dsInvoices_inv.Tables["ErrorMessages"].Rows[0]["ErrorDescription"].ToString(), "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Information,
                       MessageBoxDefaultButton.Button1);
                return;
            }

            string OPERATION_DT = "";
            string WaybillNoServiceUsers = "";
            string SellerName = "";
            try
            {
                OPERATION_DT = Convert.ToDateTime(dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["OPERATION_DT"].Value.ToString()).ToString();
                // The series and number are joined with a space: series "AB" and number "123" give
                // "AB 123".
                WaybillNoServiceUsers = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["F_SERIES"].Value.ToString() + " " +
                              dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["F_NUMBER"].Value.ToString();
                SellerName = dataTreeGridView1.treeGridView1.Rows[dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["ORG_NAME"].Value.ToString();

                // Passes the item lines and the linked waybill table from the downloaded set,
                // together with the row's operation date, number and organisation name.
                FormVATInvoiceDetails MyFormVATInvoiceDetails = new FormVATInvoiceDetails(ActiveDatabase, MyDORVOTRO_Interface, dsInvoices_inv.Tables["invoices_descs"], dsInvoices_inv.Tables["ntos_invoices_inv_nos"],
                                                        OPERATION_DT, WaybillNoServiceUsers, SellerName);
                MyFormVATInvoiceDetails.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the status of each selected invoice to 2 through the service, then returns the same
        /// selection through buttonReceive_Click.
        /// </summary>
        private void buttonOnlyDownload_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowsIndexes;
            SelectedRowsIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowsIndexes != null)
            {
                // A null selection skips the status calls but still reaches buttonReceive_Click.
                for (int i = 0; i < SelectedRowsIndexes.Length; i++)
                {
                    int ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndexes[i]]["ID"].ToString());
                    // Relies on user_id from the last successful download; the current text box
                    // credentials are sent with each call.
                    ntos.acsept_invoice_status(user_id, ID, 2, textBoxServiceUserName.Text, textBoxPassword.Text);
                }
            }
            // Reuses the receive logic so the confirmed rows are also returned to the caller and
            // the dialog closes.
            buttonReceive_Click(null, null);
        }

        /// <summary>
        /// Ctrl+V with text on the clipboard replaces the whole field with the clipboard text
        /// turned into a comma list, so a pasted column of numbers becomes the comma-separated
        /// filter.
        /// </summary>
        private void TextVATInvoiceNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (Clipboard.ContainsText() && e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
            {
                string ClipboardText = Clipboard.GetText();
                // Line breaks become commas, then the loop collapses runs of commas:
                // "12\r\n\r\n34" becomes "12,,34" and then "12,34".
                ClipboardText = ClipboardText.Replace("\r\n", ",");
                while (ClipboardText.Contains(",,"))
                {
                    ClipboardText = ClipboardText.Replace(",,", ",");
                }

                TextVATInvoiceNumber.Text = ClipboardText;
                // Stops the text box from also pasting the original text.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Selects the existing number list when the box gets focus, so the next typing or paste
        /// replaces it.
        /// </summary>
        private void TextVATInvoiceNumber_Enter(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(TextVATInvoiceNumber.Text))
            {
                TextVATInvoiceNumber.SelectAll();
            }
        }

        /// <summary>
        /// Does the same on a mouse click, since clicking into an already focused box does not
        /// raise Enter.
        /// </summary>
        private void TextVATInvoiceNumber_MouseClick(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(TextVATInvoiceNumber.Text))
            {
                TextVATInvoiceNumber.SelectAll();
            }
        }

        #endregion
    }
}
