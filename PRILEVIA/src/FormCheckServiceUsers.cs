/*
 * Lets the user enter the main user and password, asks the revenue service for that organisation's
 * service users, shows them in a read-only grid and saves the returned XML text for the current
 * database. All the work happens in one click handler, which Enter also triggers through
 * AcceptButton. It calls the service, parses the reply into a DataSet, binds the grid and then
 * stores the string. If any step throws, a message is shown and the stored list is left as it was.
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
    /// Lists the organisation's service users (get_service_users, signed in with the main user of the
    /// revenue service) and keeps the list in the setting "ServiceUsers/[database]" that the sign-in
    /// screens fill their user combo from (second column: the user name).
    /// </summary>
    public class FormCheckServiceUsers : Form
    {
        private DataBase ActiveDatabase;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private string SectionName = "RevenueService";
        /// <summary>
        /// The client is created once per form and reused for every Check click.
        /// </summary>
        RevenueServiceReference.WayBillsSoapClient Client = new RevenueServiceReference.WayBillsSoapClient();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        private Label labelUserName;
        private TextBox textBoxUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonCheck;
        private DataGridView dataGridView1;

        public FormCheckServiceUsers(DataBase ActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            InitializeComponent();
            this.ActiveDatabase = ActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The user name is trimmed but the password is sent exactly as typed; the reply is
                // turned into a string so it can be both parsed and stored.
                string x = Client.get_service_users(textBoxUserName.Text.Trim(), textBoxPassword.Text).ToString();
                DataSet dsCUsers = new DataSet();
                dsCUsers.ReadXml(new StringReader(x));
                // A reply with no tables clears the grid instead of throwing on Tables[0].
                dataGridView1.DataSource = dsCUsers.Tables.Count > 0 ? dsCUsers.Tables[0] : null;
                // This runs only after ReadXml succeeded, so text that will not parse is never
                // saved. The key includes the database name, so each database keeps its own list.
                MyVELVETRO_Tools.SetSetting(SectionName, "ServiceUsers" + "/" + ActiveDatabase.DatabaseName, x, MyDORVOTRO_Interface);
            }
            catch (Exception ex)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Connection error:\n" + ex.Message, "PRILEVIA", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // The cursor is reset here so that it also returns to normal after a failed call.
                Cursor.Current = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.textBoxUserName = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonCheck = new Button();
            this.dataGridView1 = new DataGridView();
            this.SuspendLayout();
            this.labelUserName.Location = new System.Drawing.Point(12, 15);
            this.labelUserName.Size = new System.Drawing.Size(90, 20);
            this.labelUserName.Text = "Main user";
            this.textBoxUserName.Location = new System.Drawing.Point(108, 12);
            this.textBoxUserName.Size = new System.Drawing.Size(180, 20);
            this.textBoxUserName.Name = "textBoxUserName";
            this.labelPassword.Location = new System.Drawing.Point(12, 41);
            this.labelPassword.Size = new System.Drawing.Size(90, 20);
            this.labelPassword.Text = "Password";
            this.textBoxPassword.Location = new System.Drawing.Point(108, 38);
            this.textBoxPassword.Size = new System.Drawing.Size(180, 20);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.buttonCheck.Location = new System.Drawing.Point(294, 36);
            this.buttonCheck.Size = new System.Drawing.Size(90, 23);
            this.buttonCheck.Text = "Check";
            this.buttonCheck.Click += new EventHandler(this.buttonCheck_Click);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Location = new System.Drawing.Point(12, 70);
            this.dataGridView1.Size = new System.Drawing.Size(560, 280);
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.AcceptButton = this.buttonCheck;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.AddRange(new Control[] { this.labelUserName, this.textBoxUserName, this.labelPassword, this.textBoxPassword, this.buttonCheck, this.dataGridView1 });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormCheckServiceUsers";
            this.Text = "Service users";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
