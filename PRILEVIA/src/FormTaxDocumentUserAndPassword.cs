/*
 * The caller may preset ServiceUserName and Password before showing the form, and Load copies them
 * into the boxes. OK trims the user name, writes both values back and signs in through the
 * caller-supplied TaxDocumentTools. The form stays open if sign-in fails.
 */
using System;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace PRILEVIA
{
    /// <summary>
    /// Asks for the tax-document service user and password and signs in with them through
    /// MyTaxDocumentTools; DialogResult is OK only after a successful sign-in.
    /// </summary>
    public class FormTaxDocumentUserAndPassword : Form
    {
        public string ServiceUserName = "";
        public string Password = "";
        /// <summary>
        /// The caller must assign this before OK is pressed, because the form never creates it.
        /// </summary>
        public TaxDocumentTools MyTaxDocumentTools;

        private ORIS_Interface MyORIS_Interface;

        private Label labelUserName;
        private TextBox textBoxUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormTaxDocumentUserAndPassword(ORIS_Interface pORIS_Interface)
        {
            InitializeComponent();
            MyORIS_Interface = pORIS_Interface;
        }

        /// <summary>
        /// Load runs when the form is first shown, so values set after construction but before
        /// ShowDialog still appear here.
        /// </summary>
        private void FormTaxDocumentUserAndPassword_Load(object sender, EventArgs e)
        {
            textBoxUserName.Text = ServiceUserName;
            textBoxPassword.Text = Password;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The fields are overwritten even when sign-in fails, so after a Cancel they hold the
            // last attempt.
            ServiceUserName = textBoxUserName.Text.Trim();
            Password = textBoxPassword.Text;
            if (!MyTaxDocumentTools.RSLogIn(ServiceUserName, Password))
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.textBoxUserName = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelUserName.Location = new System.Drawing.Point(12, 15);
            this.labelUserName.Size = new System.Drawing.Size(90, 20);
            this.labelUserName.Text = "User name";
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
            this.buttonOK.Location = new System.Drawing.Point(132, 70);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(213, 70);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 105);
            this.Controls.AddRange(new Control[] { this.labelUserName, this.textBoxUserName, this.labelPassword, this.textBoxPassword, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormTaxDocumentUserAndPassword";
            this.Text = "RS.ge";
            this.Load += new EventHandler(this.FormTaxDocumentUserAndPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
