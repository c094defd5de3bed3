/*
 * Asks for a tax-service user name and password, checks them against the ntos service and returns
 * the seller's tax code and name to the caller. On load it refills the user list and the
 * remembered user name, password and checkbox from settings keyed by section, user and database,
 * and on close it writes them back. The upload button checks the login, then asks the service for
 * a user-derived id and from it the tax code and organisation name. It compares that code with the
 * owner in OA_Parameters before closing with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using GalmeBex;
using System.Text;

namespace PRILEVIA
{
    public partial class FormGetServiceUserDataForUpload : Form
    {
        /// <summary>
        /// After DialogResult.OK the caller reads su and sp (the credentials that passed the check)
        /// together with Seller_IdentCode and Seller_Name.
        /// </summary>
        public string su = "";
        public string sp = "";
        public string Seller_IdentCode = "";
        public string Seller_Name = "";
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        ntosservice.NtosServiceSoapClient ntos = new ntosservice.NtosServiceSoapClient();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        public FormGetServiceUserDataForUpload(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string VATID, string VATNum)
        {
            InitializeComponent();
            this.ActiveDatabase = ActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            KeyName = this.Name + "/" + ActiveDatabase.DatabaseName;
            ServiceKeyName = SectionName + "/" + ActiveDatabase.DatabaseName;
            // The suffix holds the user id and database name, so each user of each database keeps
            // their own settings; user 5 on database "Main" gives "/5/DB_Main".
            SettingsSuffix = "/" + ActiveDatabase.OA_UsersID.ToString() + "/DB_" + ActiveDatabase.DatabaseName;

            // A VATID of "0" counts as no id and an empty VATNum drops the brackets, so "12" and
            // "A1" show "ID = 12 [A1]".
            label1.Text = (VATID.Trim() == "0" ? "" : "ID = " + VATID) + " " + (VATNum.Trim() == "" ? "" : "[" + VATNum + "]");
        }

        private void FormGetServiceUserDataForUpload_Load(object sender, EventArgs e)
        {
            // The list is filled before the saved name is put into the text, so loading the list
            // does not wipe that name.
            FillCUserCombo();

            textBoxServiceUserName.Text = MyVELVETRO_Tools.GetSetting(SectionName, "UserName" + SettingsSuffix, "", MyDORVOTRO_Interface, true);
            this.CheckSavePassword.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, "false", MyDORVOTRO_Interface, true));
            // The stored password is read back only when the checkbox was saved as checked; if no
            // binary value is stored, the box stays empty.
            if (this.CheckSavePassword.Checked == true)
            {
                barray = MyVELVETRO_Tools.GetSettingBinary(SectionName, "Password" + SettingsSuffix, MyDORVOTRO_Interface);
                if (barray != null)
                {
                    textBoxPassword.Text = Encoding.UTF8.GetString(barray);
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

            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, (OA_InterfaceOptions.ORIS_Interface)MyDORVOTRO_Interface);
        }

        private void FillCUserCombo()
        {
            // The user list is keyed by database name only, without the user id, so all users of
            // one database share it.
            string x = MyVELVETRO_Tools.GetSetting(SectionName, "ServiceUsers" + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface, false);
            if (x == "")
            {
                return;
            }
            DataSet dsCUsers = new DataSet();
            StringReader stream = null;
            stream = new StringReader(x);
            System.Xml.XmlTextReader reader = null;
            reader = new System.Xml.XmlTextReader(stream);
            try
            {
                // Items are cleared before ReadXml, so XML that fails to parse leaves the list
                // empty or partly filled and the error is swallowed.
                textBoxServiceUserName.Items.Clear();
                dsCUsers.ReadXml(reader);
                for (int r = 0; r < dsCUsers.Tables[0].Rows.Count; r++)
                {
                    // Column 1 of the first table holds the name shown in the combo.
                    textBoxServiceUserName.Items.Add(dsCUsers.Tables[0].Rows[r][1].ToString());
                }
            }
            catch
            {
            }

        }

        private void FormGetServiceUserDataForUpload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including Cancel and the No answer, so the typed name and
            // the checkbox are always kept.
            MyVELVETRO_Tools.SetSetting(SectionName, "UserName" + SettingsSuffix, textBoxServiceUserName.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting(SectionName, "SavePasswordChecked" + SettingsSuffix, this.CheckSavePassword.Checked.ToString(), MyDORVOTRO_Interface);
            if (this.CheckSavePassword.Checked == true)
            {
                barray = Encoding.UTF8.GetBytes(textBoxPassword.Text);
            }
            else
            {
                // With the box unchecked an empty array is written, which replaces any password
                // stored before.
                barray = new byte[0];
            }
            MyVELVETRO_Tools.SetSettingBinary(SectionName, "Password" + SettingsSuffix, barray, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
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

            su = textBoxServiceUserName.Text;
            sp = textBoxPassword.Text;
            try
            {
                string err = "არასწორი სერვისის მომხმარებლის სახელი, პაროლი ან IP მისამართი !" + "\n\n" +
                "RS.ge-ზე შედით ორგანიზაციის მთავარი მომხმარებლის სახელით და პაროლით. გამოიძახეთ [ქვე-მომხმარებლის უფლებების მართვა], გააკორექტირეთ თქვენი ქვე მომხმარებელი და შეამოწმეთ: სერვისის მომხმარებელი, პაროლი და IP მისამართი. (თქვენი IP მისამართი შეგიძლიათ ნახოთ ბმულით www.myip.com)";

                // The calls depend on one another: chek fills user_id, which gives un_id, and both
                // give the tax code and name.
                if (ntos.chek(su, sp, ref user_id, out sua) == false)
                {
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", err, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                un_id = ntos.get_un_id_from_user_id(user_id, su, sp);

                Seller_IdentCode = ntos.get_tin_from_un_id(user_id, un_id, su, sp, out Seller_Name);

                DialogResult dlgres;
                // Cancel keeps the form open for another try, No closes it without OK, and Yes or
                // OK go on.
                dlgres = CheckIdentCode(Seller_IdentCode, Seller_Name);
                if (dlgres == DialogResult.Cancel)
                {
                    return;
                }
                else if (dlgres == DialogResult.No)
                {
                    this.Close();
                    return;
                }

                // The checkbox is read only on the accepted path, just before the form closes with
                // OK.
                SendVATInvoice = checkBoxSendVATInvoice.Checked;

            }
            catch (Exception exc)
            {
                Cursor.Current = Cursors.Default;

                // Failures are told apart only by their message text; each of the three cases
                // shows a warning and leaves the form open.
                if (exc.Message.Contains("timed out"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების ტაიმაუტის შეცდომა !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                else if (exc.Message.Contains("message size quota"))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "გადაჭარბებულია შეტყობინების ზომის ზღვარი ! მიუთითეთ მოკლე თარიღის დიაპაზონი ან უფრო მეტი ფილტრის ველი გამოიყენეთ !", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "ყურადღება !", "დაკავშირების შეცდომა:\n" + exc.Message, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

            }
            // Reached only when the check, the lookups and the owner comparison all got through
            // without a return.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only the service code is trimmed before the comparison with OwnerCode; on a match it
        /// returns OK with no prompt, otherwise the user is shown both organisations and chooses
        /// Yes, No or Cancel.
        /// </summary>
        private DialogResult CheckIdentCode(string RSUserIdentityCode, string RSUserOrgName)
        {
            string OwnerCode = MyDORVOTRO_Tools.GetValue("SELECT [OwnerCode] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (RSUserIdentityCode.Trim() != OwnerCode)
            {
                string OwnerName = MyDORVOTRO_Tools.GetValue("SELECT [OwnerName] FROM [OA_Parameters]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                return MessageBox.Show("სერვისის მომხმარებლი [" + textBoxServiceUserName.Text + "]" + "\n" +
                    "ეკუთვნის ორგანიზაციას [" + RSUserIdentityCode + " - " + RSUserOrgName + " ]" + "\n\n" +
                    "სისტემის მფლობელი ორგანიზაციის მონაცემებია [" + OwnerCode + " - " + OwnerName + "]" + "\n\n" +
                    "გავაგრძელოთ პროცესი?", "ყურადღება!", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }
            return DialogResult.OK;
        }

        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            FormCheckServiceUsers frm = new FormCheckServiceUsers(ActiveDatabase, MyDORVOTRO_Interface);
            frm.ShowDialog();
            // The list is read again because the dialog may have changed the stored service users.
            FillCUserCombo();
        }
    }
}
