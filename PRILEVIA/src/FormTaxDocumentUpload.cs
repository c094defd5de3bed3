/*
 * Prefills the credentials from the first row of Table1 (ServiceUser, Password). On Upload it
 * signs in, then posts that row's DocumentBody with the Activate box as the flag. If either call
 * fails, the dialog stays open so the user can try again.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace PRILEVIA
{
    /// <summary>
    /// Signs in to the tax-document service and uploads the document of Table1 (column DocumentBody,
    /// the JSON UploadDocument posts), saved or activated; DialogResult is OK once the service took it.
    /// </summary>
    public class FormTaxDocumentUpload : Form
    {
        /// <summary>
        /// The caller must assign this before Upload is clicked, because the form never creates it.
        /// </summary>
        public TaxDocumentTools MyTaxDocumentTools;

        private DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        private DataSet InDataset;

        private Label labelUserName;
        private TextBox textBoxUserName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private CheckBox CheckActivate;
        private Button buttonUpload;
        private Button buttonCancel;

        public FormTaxDocumentUpload(DataBase ActiveDatabase, ORIS_Interface pORIS_Interface, DataSet InDataset)
        {
            InitializeComponent();
            this.ActiveDatabase = ActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            this.InDataset = InDataset;
            // Table1 must exist and have at least one row with ServiceUser and Password columns.
            textBoxUserName.Text = InDataset.Tables["Table1"].Rows[0]["ServiceUser"].ToString();
            textBoxPassword.Text = InDataset.Tables["Table1"].Rows[0]["Password"].ToString();
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            if (!MyTaxDocumentTools.RSLogIn(textBoxUserName.Text.Trim(), textBoxPassword.Text))
            {
                return;
            }
            // The upload is attempted only after a successful sign-in.
            if (!MyTaxDocumentTools.UploadDocument(InDataset.Tables["Table1"].Rows[0]["DocumentBody"].ToString(), CheckActivate.Checked))
            {
                return;
            }
            // This line is reached only when both calls return true; Cancel or closing the window
            // gives DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.textBoxUserName = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.CheckActivate = new CheckBox();
            this.buttonUpload = new Button();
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
            this.CheckActivate.Location = new System.Drawing.Point(108, 64);
            this.CheckActivate.Size = new System.Drawing.Size(180, 20);
            this.CheckActivate.Text = "Activate";
            this.buttonUpload.Location = new System.Drawing.Point(132, 94);
            this.buttonUpload.Text = "Upload";
            this.buttonUpload.Click += new EventHandler(this.buttonUpload_Click);
            this.buttonCancel.Location = new System.Drawing.Point(213, 94);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonUpload;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 129);
            this.Controls.AddRange(new Control[] { this.labelUserName, this.textBoxUserName, this.labelPassword, this.textBoxPassword, this.CheckActivate, this.buttonUpload, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormTaxDocumentUpload";
            this.Text = "RS.ge";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
