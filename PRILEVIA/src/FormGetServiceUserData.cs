/*
 * Dialog pre-filled with the service user and password the caller passes in, offering the user
 * names from the saved service-user list. OK checks the pair with ntos.chek and closes with
 * DialogResult.OK only when the service accepts it; otherwise it shows a message and stays open.
 * The "..." button opens FormCheckServiceUsers and then refills the combo, because that form may
 * have just saved a new list.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace PRILEVIA
{
    /// <summary>
    /// Asks for the service user and password of the VAT invoice service (NtosServiceSoap) and checks
    /// them there; on OK su, sp, user_id and sua hold what the service accepted.
    /// </summary>
    public class FormGetServiceUserData : Form
    {
        /// <summary>
        /// su and sp start as the caller's values and are overwritten on every OK click, even when
        /// the check then fails, so they are only meaningful after DialogResult.OK.
        /// </summary>
        public string su = "";
        public string sp = "";
        /// <summary>
        /// user_id goes to chek by ref, so its current value is sent and may be replaced; sua is
        /// set as an out value.
        /// </summary>
        public int user_id = 0;
        public int sua = 0;

        private DataBase ActiveDatabase;
        private DORVOTRO_Interface MyORIS_Interface;
        private string SectionName = "RevenueService";
        ntosservice.NtosServiceSoapClient ntos = new ntosservice.NtosServiceSoapClient();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        private Label labelUserName;
        private ComboBox textBoxServiceUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonCheckServiceUsers;
        private Button buttonOK;
        private Button buttonCancel;

        public FormGetServiceUserData(DataBase ActiveDatabase, DORVOTRO_Interface pORIS_Interface, string su, string sp)
        {
            InitializeComponent();
            this.ActiveDatabase = ActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            this.su = su;
            this.sp = sp;
        }

        private void FormGetServiceUserData_Load(object sender, EventArgs e)
        {
            // The combo is filled before its text is set, so su appears even when it is not in the
            // saved list.
            FillCUserCombo();
            textBoxServiceUserName.Text = su;
            textBoxPassword.Text = sp;
        }

        private void FillCUserCombo()
        {
            // This is the same key FormCheckServiceUsers writes. An empty value means nothing is
            // stored, and the current items are kept.
            string x = MyVELVETRO_Tools.GetSetting(SectionName, "ServiceUsers" + "/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, false);
            if (x == "")
            {
                return;
            }
            DataSet dsCUsers = new DataSet();
            try
            {
                // The items are cleared before parsing. Bad XML, or XML with no table, is
                // swallowed by the empty catch and leaves the combo empty.
                textBoxServiceUserName.Items.Clear();
                dsCUsers.ReadXml(new System.Xml.XmlTextReader(new StringReader(x)));
                for (int r = 0; r < dsCUsers.Tables[0].Rows.Count; r++)
                {
                    // Column index 1 is the second column of each row, read as text.
                    textBoxServiceUserName.Items.Add(dsCUsers.Tables[0].Rows[r][1].ToString());
                }
            }
            catch
            {
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            su = textBoxServiceUserName.Text.Trim();
            sp = textBoxPassword.Text;
            try
            {
                // A false result keeps the dialog open so the user can correct the entry.
                if (!ntos.chek(su, sp, ref user_id, out sua))
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Wrong service user name, password or IP address!", "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Connection failures also keep the dialog open, with the exception text shown.
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Connection error:\n" + ex.Message, "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCheckServiceUsers_Click(object sender, EventArgs e)
        {
            FormCheckServiceUsers frm = new FormCheckServiceUsers(ActiveDatabase, MyORIS_Interface);
            frm.ShowDialog();
            // The combo is refilled whether or not the child form saved anything.
            FillCUserCombo();
        }

        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.textBoxServiceUserName = new ComboBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonCheckServiceUsers = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelUserName.Location = new System.Drawing.Point(12, 15);
            this.labelUserName.Size = new System.Drawing.Size(90, 20);
            this.labelUserName.Text = "Service user";
            this.textBoxServiceUserName.Location = new System.Drawing.Point(108, 12);
            this.textBoxServiceUserName.Size = new System.Drawing.Size(180, 21);
            this.textBoxServiceUserName.Name = "textBoxServiceUserName";
            this.buttonCheckServiceUsers.Location = new System.Drawing.Point(294, 11);
            this.buttonCheckServiceUsers.Size = new System.Drawing.Size(28, 23);
            this.buttonCheckServiceUsers.Text = "...";
            this.buttonCheckServiceUsers.Click += new EventHandler(this.buttonCheckServiceUsers_Click);
            this.labelPassword.Location = new System.Drawing.Point(12, 41);
            this.labelPassword.Size = new System.Drawing.Size(90, 20);
            this.labelPassword.Text = "Password";
            this.textBoxPassword.Location = new System.Drawing.Point(108, 38);
            this.textBoxPassword.Size = new System.Drawing.Size(180, 20);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.buttonOK.Location = new System.Drawing.Point(132, 70);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(213, 70);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 105);
            this.Controls.AddRange(new Control[] { this.labelUserName, this.textBoxServiceUserName, this.buttonCheckServiceUsers, this.labelPassword, this.textBoxPassword, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormGetServiceUserData";
            this.Text = "RS.ge";
            this.Load += new EventHandler(this.FormGetServiceUserData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
