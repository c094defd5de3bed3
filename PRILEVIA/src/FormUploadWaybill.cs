/*
 * Shows a dialog that checks revenue service credentials and returns the upload action the user
 * picks. On Load it fills the user list, restores the saved user name and password for this user
 * and database, and connects automatically when both are present. A connect checks the credentials
 * with the SOAP client, looks up the TIN of the service user, and compares it with the owner code
 * in the database before the upload options are shown. Load then presets the radio buttons from
 * the status and TRANS_ID passed to the constructor. Editing either credential hides the options
 * again, so upload always follows a successful check. Closing writes the settings back, whatever
 * the result.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using PRILEVIA.RevenueServiceReference;

using OA_BusinessObject;
using OA_InterfaceOptions;

using GalmeBex;
using VELVETRO;

namespace PRILEVIA
{
    /// <summary>
    /// Dialog that checks service credentials and returns the chosen upload action through the
    /// public fields below. DialogResult is set to OK only by the upload button; the caller should
    /// read Action, ServiceUserName, Password and the VAT flags only in that case.
    /// </summary>
    public class FormUploadWaybill : Form
    {
        /// <summary>
        /// One client instance serves both calls: chek_service_user in ConnectToRevenueService and
        /// get_tin_from_un_id after it.
        /// </summary>
        private WayBillsSoapClient Client = new WayBillsSoapClient();

        private DataBase ActiveDatabase;

        public string ServiceUserName = "";
        public string Password = "";

        public bool SavePassword;

        public bool UploadVATInvoiceFlag;
        public bool SendVATInvoiceToBuyerFlag;

        /// <summary>
        /// Stays "NoAction" unless upload is clicked. Otherwise it holds "Save",
        /// "SendToTransporter", "Activate" or "Close"; the finish option maps to "Close".
        /// </summary>
        public string Action = "NoAction";

        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        DORVOTRO_Interface MyDORVOTRO_Interface;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        private string KeyName = "";
        private string SectionName = "RevenueService";
        private string SettingsSuffix;

        /// <summary>
        /// Both ids are filled by chek_service_user and reset to 0 before each check. Only
        /// User_Un_Id is passed on, to get_tin_from_un_id.
        /// </summary>
        public int User_S_Id;
        public int User_Un_Id;
        /// <summary>
        /// Credentials as they were at the last connect attempt. The TIN lookup uses these rather
        /// than re-reading the text boxes.
        /// </summary>
        private string su = "";
        private string sp = "";

        /// <summary>
        /// While true, the TextChanged and CheckedChanged handlers do nothing. Without it, Load
        /// restoring the saved user name would hide the controls, and Load's radio choices would
        /// overwrite the VAT checkbox states it sets.
        /// </summary>
        private bool InitializingFlag = true;
        /// <summary>
        /// Scratch buffer shared by Load, which reads the stored password into it, and FormClosing,
        /// which writes it.
        /// </summary>
        private byte[] barray;
        private DataSet OutDataSet;
        /// <summary>
        /// Only has an effect when the status is not 0, 1, 2 or 8, or when no status is given and
        /// TRANS_ID is not 7. In those cases activate is preselected and save is disabled.
        /// </summary>
        private bool DisableSaveCheckBox;
        /// <summary>
        /// Selects one of the presets in Load's switch. Values 0, 1, 2 and 8 have their own cases.
        /// </summary>
        private int CurrentStatus;
        /// <summary>
        /// Widens the choices in the status presets, e.g. it lets status 8 keep save selected and
        /// upload enabled.
        /// </summary>
        private bool CorrectMode;
        /// <summary>
        /// The value 7 routes Load to the send-to-transporter presets, both with and without a
        /// status.
        /// </summary>
        private int TRANS_ID;

        private IContainer components;
        private TextBox textBoxOrganization;
        private Label labelOrganization;
        private CheckBox CheckSavePassword;
        private TextBox textBoxPassword;
        private Label label5;
        internal GroupBox GroupBox1;
        internal TableLayoutPanel TableLayoutPanel1;
        internal RadioButton RadioButtonSave;
        internal RadioButton RadioButtonActivate;
        internal RadioButton RadioButtonFinish;
        internal Button cmdUpload;
        internal CheckBox CheckBoxSendVATInvoiceToBuyer;
        internal CheckBox CheckBoxUploadVATInvoiceAfterFinish;
        internal Button Cancel;
        internal Button buttonConnect;
        internal RadioButton RadioButtonSendToTransporter;
        private Button buttonCheckServiceUsers;
        private ComboBox textBoxServiceUserName;

        /// <summary>
        /// Only stores values and builds setting keys. No settings are read and no service is
        /// called until Load runs, so the controls keep their designer state until then.
        /// </summary>
        public FormUploadWaybill(DataBase ActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, bool DisableSaveCheckBox = false, int CurrentStatus = -1, bool CorrectMode = false, int TRANS_ID = -1)
        {
            InitializeComponent();

            this.ActiveDatabase = ActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            KeyName = "FormDownloadWaybill/" + ActiveDatabase.DatabaseName;
            this.DisableSaveCheckBox = DisableSaveCheckBox;
            this.CurrentStatus = CurrentStatus;
            this.CorrectMode = CorrectMode;
            this.TRANS_ID = TRANS_ID;

            // Per-user, per-database settings key, e.g. user id 5 and database "Main" give
            // "/5/DB_Main". The service user list read by FillCUserCombo is keyed by database
            // only.
            SettingsSuffix = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;
        }

        /// <summary>
        /// Runs on every close, including Cancel and the "No" answer to the owner check. When the
        /// box is unchecked, an empty array is written, so a previously stored password is
        /// overwritten.
        /// </summary>
        private void FormUploadWaybill_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves whatever is in the combo's text, typed or picked, even when no connect
            // succeeded.
            MyVELVETRO_Tools.SetSetting(SectionName, "UserName" + SettingsSuffix, textBoxServiceUserName.Text, MyDORVOTRO_Interface);
            // Stored as "True" or "False" from bool.ToString, and read back in Load through
            // GetBooleanValue.
            MyVELVETRO_Tools.SetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, CheckSavePassword.Checked.ToString(), MyDORVOTRO_Interface);

            if (CheckSavePassword.Checked == true)
            {
                barray = System.Text.Encoding.UTF8.GetBytes(textBoxPassword.Text);
            }
            else
            {
                barray = new byte[0];
            }

            MyVELVETRO_Tools.SetSettingBinary(SectionName, "Password" + SettingsSuffix, barray, MyDORVOTRO_Interface);

            // Pairs with SetFormOptionsFromUI in Load. Both are keyed by the form's Name, so
            // renaming the form loses the saved options.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        private void FormUploadWaybill_Load(object sender, EventArgs e)
        {

            // The list is filled first and the saved name is then put into the text.
            // InitializingFlag is still true, so setting the text does not hide anything.
            FillCUserCombo();

            // The saved name may be one that is not in the list just filled. The combo accepts
            // free text.
            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(SectionName, "UserName" + SettingsSuffix, "", MyDORVOTRO_Interface, true);
            // When nothing is stored, the default "false" leaves the box unchecked and the
            // password empty.
            CheckSavePassword.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));

            if (CheckSavePassword.Checked == true)
            {
                // A missing setting gives null, which the check below turns into an empty
                // password. An empty password then prevents the automatic connect.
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

            // Form options are restored after the credentials, still while InitializingFlag blocks
            // the change handlers.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, (OA_InterfaceOptions.ORIS_Interface)MyDORVOTRO_Interface);

            // Connects automatically only when both a user name and a password are stored.
            if (textBoxServiceUserName.Text.Trim() != "" & textBoxPassword.Text.Trim() != "")
            {
                // On failure, ConnectToRevenueService has already shown its message. The controls
                // stay hidden, and the code falls through to the status setup.
                if (ConnectToRevenueService() == true)
                {
                    string TIN = "";
                    string RSUserOrgName = "";

                    try
                    {
                        // Uses su/sp and User_Un_Id as captured by ConnectToRevenueService, not
                        // the text boxes directly.
                        TIN = Client.get_tin_from_un_id(su, sp, User_Un_Id, out RSUserOrgName);

                        // OK means the TIN matches the owner. Yes means the user accepted a
                        // mismatch; both continue to show the organization and the controls.
                        DialogResult DR = CheckIdentCode(TIN, RSUserOrgName);

                        // Cancel keeps the dialog open with the upload controls hidden. The
                        // status setup below still runs and InitializingFlag is still cleared.
                        if (DR == DialogResult.Cancel)
                        {
                            goto StatusSetup;
                        }
                        else if (DR == DialogResult.No)
                        {
                            // Closing from Load still runs FormClosing, so the settings are saved.
                            // DialogResult is not OK, so the caller gets no action.
                            Close();
                            return;
                        }

                        textBoxOrganization.Text = RSUserOrgName;
                    }
                    catch
                    {
                        // Any exception from the TIN lookup or the owner check lands here. The
                        // credentials were already accepted, so the controls are still shown, with
                        // a blank organization.
                        textBoxOrganization.Text = "";
                    }

                    SetControlsVisible(true);

                }
            }

            StatusSetup:
            // -1 is the constructor default and means no status was passed.
            if (CurrentStatus > -1)
            {
                // These presets run with the change handlers suppressed. The VAT boxes therefore
                // keep their designer state, disabled, unless a case enables them explicitly.
                switch (CurrentStatus)
                {
                    case 0:
                        if (TRANS_ID == 7) // იყო შემოტანილი. ჩ/ზ-ის გამოცხადება არ შეიძლება
                        {
                            // With TRANS_ID 7, correct mode allows only save or send to
                            // transporter; otherwise only send to transporter is allowed. The VAT
                            // options are always off here.
                            if (CorrectMode == true)
                            {
                                RadioButtonSave.Checked = true;
                                RadioButtonActivate.Enabled = false;
                                RadioButtonFinish.Enabled = false;
                            }
                            else
                            {
                                RadioButtonSendToTransporter.Checked = true;
                                RadioButtonSave.Enabled = false;
                                RadioButtonActivate.Enabled = false;
                                RadioButtonFinish.Enabled = false;
                            }

                            CheckBoxSendVATInvoiceToBuyer.Enabled = false;
                            CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;

                            RadioButtonSendToTransporter.Visible = true;
                        }
                        else
                        {
                            // Finish stays enabled here. If the user picks it after Load, its
                            // handler enables the VAT boxes.
                            RadioButtonActivate.Checked = true;
                            RadioButtonSave.Enabled = false;
                        }

                        break;
                    case 1:         // მიმდინარე
                        // Current status: activate is preselected and going back to save is not
                        // offered.
                        RadioButtonActivate.Checked = true;
                        RadioButtonSave.Enabled = false;

                        // Finish stays available only in correct mode.
                        if (CorrectMode == true)     // ჩ/ზ-ის წარდგენა -> outTrans is without owner -> can not finish
                        {
                        }
                        else
                        {
                            RadioButtonFinish.Enabled = false;
                        }

                        break;
                    case 2:
                        // Preselecting finish is the only preset that enables the VAT boxes.
                        RadioButtonFinish.Checked = true;
                        RadioButtonSave.Enabled = false;
                        RadioButtonActivate.Enabled = false;

                        // Enabled explicitly because the Finish CheckedChanged handler is
                        // suppressed during Load.
                        CheckBoxUploadVATInvoiceAfterFinish.Enabled = true;
                        CheckBoxSendVATInvoiceToBuyer.Enabled = true;

                        // Outside correct mode the dialog opens with nothing uploadable.
                        if (CorrectMode == true)
                        {
                        }
                        else
                        {
                            // Upload stays hidden until a connect succeeds. Here it is also
                            // disabled, so even after a connect nothing can be uploaded.
                            cmdUpload.Enabled = false;
                        }

                        break;
                    case 8:
                        // Outside correct mode every option and the upload button are disabled;
                        // only correct mode can re-save.
                        if (CorrectMode == true)
                        {
                            RadioButtonSave.Checked = true;
                        }
                        else
                        {
                            // Send to transporter is checked only so that some option is selected.
                            // It is disabled like every other option.
                            RadioButtonSendToTransporter.Checked = true;
                            RadioButtonSendToTransporter.Enabled = false;
                            RadioButtonSave.Enabled = false;
                            cmdUpload.Enabled = false;
                        }

                        RadioButtonActivate.Enabled = false;
                        RadioButtonFinish.Enabled = false;

                        CheckBoxSendVATInvoiceToBuyer.Enabled = false;
                        CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;

                        RadioButtonSendToTransporter.Visible = true;
                        break;

                    // Any other status keeps the designer defaults unless saving is disabled by
                    // the caller.
                    default:
                        // For example, status 5 with DisableSaveCheckBox true gives activate
                        // checked and save disabled. With false, save stays checked as the
                        // designer set it.
                        if (DisableSaveCheckBox == true)
                        {
                            RadioButtonActivate.Checked = true;
                            RadioButtonSave.Enabled = false;
                        }

                        break;
                }
            }
            else
            {
                // No status given: TRANS_ID 7 goes to send to transporter, with activate, finish
                // and the VAT options off.
                if (TRANS_ID == 7)
                {
                    RadioButtonSendToTransporter.Checked = true;
                    RadioButtonSendToTransporter.Visible = true;
                    RadioButtonActivate.Enabled = false;
                    RadioButtonFinish.Enabled = false;
                    CheckBoxSendVATInvoiceToBuyer.Enabled = false;
                    CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;
                }
                else
                {
                    // Same fallback as the default case of the switch, for calls that pass no
                    // status.
                    if (DisableSaveCheckBox == true)
                    {
                        RadioButtonActivate.Checked = true;
                        RadioButtonSave.Enabled = false;
                    }
                }
            }

            // From here on, edits and radio changes drive control state through the handlers.
            InitializingFlag = false;
        }

        /// <summary>
        /// Compares the trimmed service TIN with OwnerCode from OA_Parameters. Returns OK on a
        /// match; otherwise returns the user's Yes, No or Cancel from the warning. Only OwnerCode's
        /// side is trimmed.
        /// </summary>
        private DialogResult CheckIdentCode(string RSUserIdentityCode, string RSUserOrgName)
        {
            // Two separate single-value queries read OwnerCode and, only on a mismatch, OwnerName
            // from OA_Parameters.
            string strSQL = "SELECT [OwnerCode] FROM [OA_Parameters]";

            // An exception from the query, or from Trim on a null TIN below, propagates to the
            // caller's catch, which blanks the organization.
            string OwnerCode = MyDORVOTRO_Tools.GetValue(strSQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            // The service TIN is trimmed and OwnerCode is compared as read, with an exact,
            // case-sensitive match. For example, " 123" matches "123", but a stored "123 " never
            // matches.
            if (RSUserIdentityCode.Trim() != OwnerCode)
            {
                strSQL = "SELECT [OwnerName] FROM [OA_Parameters]";

                string OwnerName = MyDORVOTRO_Tools.GetValue(strSQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                // The warning shows the service user, its TIN and organization, and the owner code
                // and name. The button pressed is returned unchanged, so callers treat Yes like
                // OK.
                return MessageBox.Show("სერვისის მომხმარებლი [" + textBoxServiceUserName.Text + "]\nეკუთვნის ორგანიზაციას [" + RSUserIdentityCode + " - " + RSUserOrgName + " ]\n\nსისტემის მფლობელი ორგანიზაციის მონაცემებია [" + OwnerCode + " - " + OwnerName + "]\n\nგავაგრძელოთ პროცესი?","ყურადღება!", MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
            }

            return DialogResult.OK;

        }

        /// <summary>
        /// Fills the user combo from XML stored under "ServiceUsers/&lt;database&gt;", taking
        /// column 1 of the first table. An empty setting leaves the list untouched. A parse error
        /// is swallowed after Items.Clear, so the list may be empty or partly filled.
        /// </summary>
        private void FillCUserCombo()
        {
            // Keyed by database only, under a different key from the per-user settings. The value
            // is an XML-serialized DataSet.
            string XMLEncodedString = MyVELVETRO_Tools.GetSetting("RevenueService", "ServiceUsers/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);

            if (XMLEncodedString == "")
            {
                return;
            }

            DataSet XMLDataSet = new DataSet();

            StringReader SR = null;
            SR = new System.IO.StringReader(XMLEncodedString);

            XmlTextReader XMLEncodedStringReader = null;
            XMLEncodedStringReader = new System.Xml.XmlTextReader(SR);
            // With a null resolver, the reader does not load any external resources referenced by
            // the XML.
            XMLEncodedStringReader.XmlResolver = null;

            try
            {
                textBoxServiceUserName.Items.Clear();
                // ReadXml infers the schema from the data. If it yields no table, Tables[0] throws
                // and the catch leaves the list cleared.
                XMLDataSet.ReadXml(XMLEncodedStringReader);

                for (int i = 0; i <= XMLDataSet.Tables[0].Rows.Count - 1; i++)
                {
                    // Takes the second column of each row. A row without it throws partway through
                    // and keeps the names added before it.
                    textBoxServiceUserName.Items.Add(XMLDataSet.Tables[0].Rows[i][1].ToString());
                }
            }
            catch
            {
            }
        }

        private void cmdUpload_Click(object sender, EventArgs e)
        {
            // Reset first so the VAT flags can be true only when finish is chosen.
            UploadVATInvoiceFlag = false;
            SendVATInvoiceToBuyerFlag = false;

            // The radio buttons are checked in this order and the first checked one wins. If none
            // is checked, Action keeps its earlier value.
            if (RadioButtonSave.Checked == true)
            {
                Action = "Save";
            }
            else if (RadioButtonSendToTransporter.Checked == true)
            {
                Action = "SendToTransporter";
            }
            else if (RadioButtonActivate.Checked == true)
            {
                Action = "Activate";
            }
            else if (RadioButtonFinish.Checked == true)
            {
                Action = "Close";

                UploadVATInvoiceFlag = CheckBoxUploadVATInvoiceAfterFinish.Checked;
                SendVATInvoiceToBuyerFlag = CheckBoxSendVATInvoiceToBuyer.Checked;
            }

            // These are the current text box values. Upload is visible only after a successful
            // connect, and any edit hides it again, so they match the checked credentials.
            ServiceUserName = textBoxServiceUserName.Text;
            Password = textBoxPassword.Text;

            // Setting DialogResult on a modal form already ends it. Close then makes sure it
            // closes, and FormClosing saves the settings.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Emptiness is tested on trimmed text, but the untrimmed text is what
            // ConnectToRevenueService sends.
            if (textBoxServiceUserName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "მიუთითეთ სერვისის მომხმარებლის სახელი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                textBoxServiceUserName.Focus();
                return;
            }

            if (textBoxPassword.Text.Trim() == "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "მიუთითეთ პაროლი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                textBoxPassword.Focus();
                return;
            }

            if (ConnectToRevenueService() == true)
            {
                string TIN = "";
                string RSUserOrgName = "";

                try
                {
                    TIN = Client.get_tin_from_un_id(su, sp, User_Un_Id, out RSUserOrgName);

                    DialogResult DR = CheckIdentCode(TIN, RSUserOrgName);

                    // Cancel returns without changing visibility. Controls hidden by an edit stay
                    // hidden until a later connect is accepted.
                    if (DR == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (DR == DialogResult.No)
                    {
                        Close();
                        return;
                    }

                    textBoxOrganization.Text = RSUserOrgName;
                }
                catch
                {
                    textBoxOrganization.Text = "";
                }

                SetControlsVisible(true);
            }
            else
            {
                // A rejected or failed connect hides the options, even if an earlier connect had
                // shown them.
                SetControlsVisible(false);
            }
        }

        /// <summary>
        /// Stores the typed credentials in su/sp for later service calls. Returns false when the
        /// service rejects them or the call fails with a timeout or other error.
        /// </summary>
        private bool ConnectToRevenueService()
        {
            try
            {
                // Captured before the call so that su and sp always describe the latest attempt,
                // whether it succeeds or not.
                su = textBoxServiceUserName.Text;
                sp = textBoxPassword.Text;

                // Cleared before the call so the ids from an earlier successful check do not
                // survive a failed one.
                User_Un_Id = 0;
                User_S_Id = 0;

                // The service fills both ids through out parameters. A false result means the
                // service rejected the name or password.
                if (Client.chek_service_user(su, sp, out User_Un_Id, out User_S_Id) == false)
                {
                    // The default cursor is restored before the message box is shown.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "არასწორი მომხმარებლის სახელი და/ან პაროლი !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // The error kind is found by searching the exception message text, so a message
                // worded differently falls into the generic branch.
                if (ex.Message.Contains("timed out") == true)
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else if (ex.Message.Contains("message size quota") == true)
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !",  "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + ex.Message, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }

            // Reached when the service accepted the credentials.
            return true;
        }

        /// <summary>
        /// Editing the user name after a connect hides the upload controls, forcing a new check.
        /// </summary>
        private void textBoxServiceUserName_TextChanged(object sender, EventArgs e)
        {
            if (InitializingFlag == true)
            {
                return;
            }

            // labelOrganization.Visible serves as the "connected" marker, because
            // SetControlsVisible always toggles it together with the upload controls.
            if (labelOrganization.Visible == true)
            {
                SetControlsVisible(false);
            }
        }

        /// <summary>
        /// Changes only visibility, never Enabled, so the enabled states set by Load's presets
        /// survive hiding and showing.
        /// </summary>
        private void SetControlsVisible(bool visible)
        {
            labelOrganization.Visible = visible;
            textBoxOrganization.Visible = visible;

            GroupBox1.Visible = visible;
            cmdUpload.Visible = visible;

            CheckBoxUploadVATInvoiceAfterFinish.Visible = visible;
            CheckBoxSendVATInvoiceToBuyer.Visible = visible;
        }

        /// <summary>
        /// Same rule as for the user name: a changed password needs a new connect.
        /// </summary>
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            if (InitializingFlag == true)
            {
                return;
            }

            if (labelOrganization.Visible == true)
            {
                SetControlsVisible(false);
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so the caller sees Cancel and Action
        /// stays unset.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// RadioButtonSendToTransporter has no handler. Moving from finish to it leaves the VAT
        /// boxes enabled, but cmdUpload_Click reads them only when finish is checked.
        /// </summary>
        private void RadioButtonSave_CheckedChanged(object sender, EventArgs e)
        {
            if (InitializingFlag == true)
            {
                return;
            }

            // Only finish can upload or send the VAT invoice, so these boxes are disabled for
            // save.
            CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;
            CheckBoxSendVATInvoiceToBuyer.Enabled = false;
        }

        private void RadioButtonActivate_CheckedChanged(object sender, EventArgs e)
        {
            if (InitializingFlag == true)
            {
                return;
            }

            // Same as save: the VAT options apply only to finish.
            CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;
            CheckBoxSendVATInvoiceToBuyer.Enabled = false;
        }

        private void RadioButtonFinish_CheckedChanged(object sender, EventArgs e)
        {
            if (InitializingFlag == true)
            {
                return;
            }

            // The checked states are kept, so values from before are still there when the boxes
            // are re-enabled.
            CheckBoxUploadVATInvoiceAfterFinish.Enabled = true;
            CheckBoxSendVATInvoiceToBuyer.Enabled = true;
        }
        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            // Shown modally, and its result is ignored. The reload below runs either way.
            FormCheckServiceUsers MyForm = new FormCheckServiceUsers(ActiveDatabase,MyDORVOTRO_Interface);

            MyForm.ShowDialog();

            // The users dialog may change the stored list, so the combo is reloaded.
            FillCUserCombo();

        }

        /// <summary>
        /// Standard form disposal: the component container is released before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires TextChanged on both credential fields, CheckedChanged on save,
        /// activate and finish, and the form's Load and FormClosing. It starts with save checked,
        /// the organization, options, upload button and VAT boxes hidden, the VAT boxes disabled
        /// and send to transporter invisible, which is the state Load and SetControlsVisible build
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormUploadWaybill));
            this.textBoxOrganization = new TextBox();
            this.labelOrganization = new Label();
            this.CheckSavePassword = new CheckBox();
            this.textBoxPassword = new TextBox();
            this.label5 = new Label();
            this.GroupBox1 = new GroupBox();
            this.TableLayoutPanel1 = new TableLayoutPanel();
            this.RadioButtonSave = new RadioButton();
            this.RadioButtonActivate = new RadioButton();
            this.RadioButtonFinish = new RadioButton();
            this.RadioButtonSendToTransporter = new RadioButton();
            this.cmdUpload = new Button();
            this.CheckBoxSendVATInvoiceToBuyer = new CheckBox();
            this.CheckBoxUploadVATInvoiceAfterFinish = new CheckBox();
            this.Cancel = new Button();
            this.buttonConnect = new Button();
            this.buttonCheckServiceUsers = new Button();
            this.textBoxServiceUserName = new ComboBox();
            this.GroupBox1.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxOrganization
            // 
            this.textBoxOrganization.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOrganization.Location = new Point(212, 103);
            this.textBoxOrganization.Margin = new Padding(4);
            this.textBoxOrganization.MaxLength = 255;
            this.textBoxOrganization.Name = "textBoxOrganization";
            this.textBoxOrganization.ReadOnly = true;
            this.textBoxOrganization.Size = new Size(445, 24);
            this.textBoxOrganization.TabIndex = 4;
            this.textBoxOrganization.TabStop = false;
            this.textBoxOrganization.Visible = false;
            // 
            // labelOrganization
            // 
            this.labelOrganization.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelOrganization.Location = new Point(14, 103);
            this.labelOrganization.Margin = new Padding(4, 0, 4, 0);
            this.labelOrganization.Name = "labelOrganization";
            this.labelOrganization.Size = new Size(191, 25);
            this.labelOrganization.TabIndex = 63;
            this.labelOrganization.Text = "ორგანიზაცია";
            this.labelOrganization.TextAlign = ContentAlignment.TopRight;
            this.labelOrganization.Visible = false;
            // 
            // CheckSavePassword
            // 
            this.CheckSavePassword.CheckAlign = ContentAlignment.MiddleRight;
            this.CheckSavePassword.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CheckSavePassword.Location = new Point(13, 35);
            this.CheckSavePassword.Margin = new Padding(4);
            this.CheckSavePassword.Name = "CheckSavePassword";
            this.CheckSavePassword.Size = new Size(255, 28);
            this.CheckSavePassword.TabIndex = 1;
            this.CheckSavePassword.Text = "შეინახე პაროლი";
            this.CheckSavePassword.TextAlign = ContentAlignment.MiddleRight;
            this.CheckSavePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new Point(276, 37);
            this.textBoxPassword.Margin = new Padding(4);
            this.textBoxPassword.MaxLength = 255;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(381, 24);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new EventHandler(this.textBoxPassword_TextChanged);
            // 
            // label5
            // 
            this.label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(13, 13);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(255, 28);
            this.label5.TabIndex = 62;
            this.label5.Text = "სერვისის მომხმარებლის სახელი";
            this.label5.TextAlign = ContentAlignment.TopRight;
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.TableLayoutPanel1);
            this.GroupBox1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupBox1.Location = new Point(29, 127);
            this.GroupBox1.Margin = new Padding(4);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Padding = new Padding(4);
            this.GroupBox1.Size = new Size(628, 114);
            this.GroupBox1.TabIndex = 5;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Visible = false;
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.ColumnCount = 2;
            this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.TableLayoutPanel1.Controls.Add(this.RadioButtonSave, 0, 0);
            this.TableLayoutPanel1.Controls.Add(this.RadioButtonActivate, 0, 1);
            this.TableLayoutPanel1.Controls.Add(this.RadioButtonFinish, 0, 2);
            this.TableLayoutPanel1.Controls.Add(this.RadioButtonSendToTransporter, 1, 0);
            this.TableLayoutPanel1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TableLayoutPanel1.Location = new Point(11, 17);
            this.TableLayoutPanel1.Margin = new Padding(4);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 3;
            this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.TableLayoutPanel1.Size = new Size(592, 92);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // RadioButtonSave
            // 
            this.RadioButtonSave.AutoSize = true;
            this.RadioButtonSave.Checked = true;
            this.RadioButtonSave.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.RadioButtonSave.Location = new Point(4, 4);
            this.RadioButtonSave.Margin = new Padding(4);
            this.RadioButtonSave.Name = "RadioButtonSave";
            this.RadioButtonSave.Size = new Size(88, 22);
            this.RadioButtonSave.TabIndex = 0;
            this.RadioButtonSave.TabStop = true;
            this.RadioButtonSave.Text = "შეინახე";
            this.RadioButtonSave.UseVisualStyleBackColor = true;
            this.RadioButtonSave.CheckedChanged += new EventHandler(this.RadioButtonSave_CheckedChanged);
            // 
            // RadioButtonActivate
            // 
            this.RadioButtonActivate.AutoSize = true;
            this.RadioButtonActivate.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.RadioButtonActivate.Location = new Point(4, 34);
            this.RadioButtonActivate.Margin = new Padding(4);
            this.RadioButtonActivate.Name = "RadioButtonActivate";
            this.RadioButtonActivate.Size = new Size(117, 22);
            this.RadioButtonActivate.TabIndex = 1;
            this.RadioButtonActivate.Text = "გაააქტიურე";
            this.RadioButtonActivate.UseVisualStyleBackColor = true;
            this.RadioButtonActivate.CheckedChanged += new EventHandler(this.RadioButtonActivate_CheckedChanged);
            // 
            // RadioButtonFinish
            // 
            this.RadioButtonFinish.AutoSize = true;
            this.RadioButtonFinish.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.RadioButtonFinish.Location = new Point(4, 64);
            this.RadioButtonFinish.Margin = new Padding(4);
            this.RadioButtonFinish.Name = "RadioButtonFinish";
            this.RadioButtonFinish.Size = new Size(113, 22);
            this.RadioButtonFinish.TabIndex = 2;
            this.RadioButtonFinish.Text = "დაასრულე";
            this.RadioButtonFinish.UseVisualStyleBackColor = true;
            this.RadioButtonFinish.CheckedChanged += new EventHandler(this.RadioButtonFinish_CheckedChanged);
            // 
            // RadioButtonSendToTransporter
            // 
            this.RadioButtonSendToTransporter.AutoSize = true;
            this.RadioButtonSendToTransporter.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.RadioButtonSendToTransporter.Location = new Point(300, 4);
            this.RadioButtonSendToTransporter.Margin = new Padding(4);
            this.RadioButtonSendToTransporter.Name = "RadioButtonSendToTransporter";
            this.RadioButtonSendToTransporter.Size = new Size(258, 22);
            this.RadioButtonSendToTransporter.TabIndex = 3;
            this.RadioButtonSendToTransporter.Text = "გადამზიდავთან გადააგზავნე";
            this.RadioButtonSendToTransporter.UseVisualStyleBackColor = true;
            this.RadioButtonSendToTransporter.Visible = false;
            // 
            // cmdUpload
            // 
            this.cmdUpload.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdUpload.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.cmdUpload.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.cmdUpload.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdUpload.Location = new Point(385, 305);
            this.cmdUpload.Margin = new Padding(4);
            this.cmdUpload.Name = "cmdUpload";
            this.cmdUpload.Size = new Size(161, 31);
            this.cmdUpload.TabIndex = 10;
            this.cmdUpload.Text = "ატვირთე ზედნადები";
            this.cmdUpload.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.cmdUpload.UseVisualStyleBackColor = true;
            this.cmdUpload.Visible = false;
            this.cmdUpload.Click += new EventHandler(this.cmdUpload_Click);
            // 
            // CheckBoxSendVATInvoiceToBuyer
            // 
            this.CheckBoxSendVATInvoiceToBuyer.AutoSize = true;
            this.CheckBoxSendVATInvoiceToBuyer.Enabled = false;
            this.CheckBoxSendVATInvoiceToBuyer.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CheckBoxSendVATInvoiceToBuyer.Location = new Point(29, 274);
            this.CheckBoxSendVATInvoiceToBuyer.Margin = new Padding(4);
            this.CheckBoxSendVATInvoiceToBuyer.Name = "CheckBoxSendVATInvoiceToBuyer";
            this.CheckBoxSendVATInvoiceToBuyer.Size = new Size(379, 22);
            this.CheckBoxSendVATInvoiceToBuyer.TabIndex = 8;
            this.CheckBoxSendVATInvoiceToBuyer.Text = "ანგარიშ-ფაქტურა გადავუგზავნოთ მყიდველს";
            this.CheckBoxSendVATInvoiceToBuyer.UseVisualStyleBackColor = true;
            this.CheckBoxSendVATInvoiceToBuyer.Visible = false;
            // 
            // CheckBoxUploadVATInvoiceAfterFinish
            // 
            this.CheckBoxUploadVATInvoiceAfterFinish.AutoSize = true;
            this.CheckBoxUploadVATInvoiceAfterFinish.Enabled = false;
            this.CheckBoxUploadVATInvoiceAfterFinish.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CheckBoxUploadVATInvoiceAfterFinish.Location = new Point(29, 248);
            this.CheckBoxUploadVATInvoiceAfterFinish.Margin = new Padding(4);
            this.CheckBoxUploadVATInvoiceAfterFinish.Name = "CheckBoxUploadVATInvoiceAfterFinish";
            this.CheckBoxUploadVATInvoiceAfterFinish.Size = new Size(534, 22);
            this.CheckBoxUploadVATInvoiceAfterFinish.TabIndex = 7;
            this.CheckBoxUploadVATInvoiceAfterFinish.Text = "ზედნადების დასრულების შემდეგ ავტვირთოთ ანგარიშ-ფაქტურა ";
            this.CheckBoxUploadVATInvoiceAfterFinish.UseVisualStyleBackColor = true;
            this.CheckBoxUploadVATInvoiceAfterFinish.Visible = false;
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Cancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.Cancel.Location = new Point(554, 305);
            this.Cancel.Margin = new Padding(4);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(113, 31);
            this.Cancel.TabIndex = 11;
            this.Cancel.Text = "დახურე";
            this.Cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Cancel.Click += new EventHandler(this.Cancel_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.AutoSize = true;
            this.buttonConnect.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonConnect.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonConnect.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonConnect.Location = new Point(276, 68);
            this.buttonConnect.Margin = new Padding(4);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new Size(320, 28);
            this.buttonConnect.TabIndex = 3;
            this.buttonConnect.Text = "დაუკავშირდი შემოსავლების სამსახურს";
            this.buttonConnect.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
            // 
            // buttonCheckServiceUsers
            // 
            this.buttonCheckServiceUsers.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonCheckServiceUsers.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCheckServiceUsers.Location = new Point(29, 305);
            this.buttonCheckServiceUsers.Margin = new Padding(4);
            this.buttonCheckServiceUsers.Name = "buttonCheckServiceUsers";
            this.buttonCheckServiceUsers.Size = new Size(216, 31);
            this.buttonCheckServiceUsers.TabIndex = 9;
            this.buttonCheckServiceUsers.TabStop = false;
            this.buttonCheckServiceUsers.Text = "სერვისის შემოწმება";
            this.buttonCheckServiceUsers.UseVisualStyleBackColor = true;
            this.buttonCheckServiceUsers.Click += new EventHandler(this.buttonCheckServiceUsers_Click);
            // 
            // textBoxServiceUserName
            // 
            this.textBoxServiceUserName.AllowDrop = true;
            this.textBoxServiceUserName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxServiceUserName.FormattingEnabled = true;
            this.textBoxServiceUserName.Location = new Point(276, 8);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.textBoxServiceUserName.Size = new Size(381, 26);
            this.textBoxServiceUserName.TabIndex = 64;
            this.textBoxServiceUserName.TextChanged += new EventHandler(this.textBoxServiceUserName_TextChanged);
            // 
            // FormUploadWaybill
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(680, 344);
            this.Controls.Add(this.textBoxServiceUserName);
            this.Controls.Add(this.buttonCheckServiceUsers);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.cmdUpload);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.CheckBoxSendVATInvoiceToBuyer);
            this.Controls.Add(this.CheckBoxUploadVATInvoiceAfterFinish);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.textBoxOrganization);
            this.Controls.Add(this.labelOrganization);
            this.Controls.Add(this.CheckSavePassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.label5);
            this.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(696, 382);
            this.Name = "FormUploadWaybill";
            this.Text = "ატვირთე ზედნადები";
            this.FormClosing += new FormClosingEventHandler(this.FormUploadWaybill_FormClosing);
            this.Load += new EventHandler(this.FormUploadWaybill_Load);
            this.GroupBox1.ResumeLayout(false);
            this.TableLayoutPanel1.ResumeLayout(false);
            this.TableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
