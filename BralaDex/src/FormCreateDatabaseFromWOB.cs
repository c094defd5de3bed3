/*
 * Asks for a new database name and a version 5 data folder and lets the caller veto through
 * RaiseCreateDatabaseWOB. It then converts the folder's data into a local database with
 * CreateDB_FromWOB.CreateDataBaseFromWOB. On success DatabaseName and UserName are filled in and
 * the dialog closes with OK; otherwise it stays open.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    public delegate void RaiseCreateDatabaseWOBEventHandler(object sender, RaiseCreateDatabaseWOBEventArgs e);

    public class RaiseCreateDatabaseWOBEventArgs : EventArgs
    {
        public RaiseCreateDatabaseWOBEventArgs(bool Cancel)
        {
            this.Cancel = Cancel;
        }

        /// <summary>
        /// A handler sets it to keep the current database open.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A new local database made from the data of version 5 (the folder chosen here); the caller
    /// opens it under DatabaseName as UserName, the user the conversion made.
    /// </summary>
    public class FormCreateDatabaseFromWOB : Form
    {
        public event RaiseCreateDatabaseWOBEventHandler RaiseCreateDatabaseWOB;

        public string DatabaseName = "";
        public string UserName = "";

        private OA_BusinessObject.DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        private TextBox textBoxDatabaseName;
        private TextBox textBoxWOB_Folder;
        private Button buttonOK;
        private Button buttonCancel;

        public FormCreateDatabaseFromWOB(OA_BusinessObject.DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only a blank name is refused here, silently. The folder text is passed on unchecked
            // and left to the conversion.
            if (textBoxDatabaseName.Text.Trim() == "")
            {
                return;
            }
            // Cancel starts false, so with no handler the conversion runs.
            RaiseCreateDatabaseWOBEventArgs Args = new RaiseCreateDatabaseWOBEventArgs(false);
            if (RaiseCreateDatabaseWOB != null)
            {
                RaiseCreateDatabaseWOB(this, Args);
            }
            if (Args.Cancel)
            {
                return;
            }
            MelroRo.CreateDB_FromWOB MyCreateDB_FromWOB = new MelroRo.CreateDB_FromWOB();
            // This overload takes the active database object and the bare database name, whereas
            // FormConnectToDatabaseFromWOB passes server and log-in details.
            if (!MyCreateDB_FromWOB.CreateDataBaseFromWOB(ActiveDatabase, true, textBoxDatabaseName.Text.Trim(), textBoxWOB_Folder.Text, MyORIS_Interface))
            {
                // A failure with an empty ErrorDescription shows nothing, and the dialog stays
                // open.
                if (MyCreateDB_FromWOB.ErrorDescription != "")
                {
                    MessageBox.Show(MyCreateDB_FromWOB.ErrorDescription, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            // Both values are set only here, after success, so if the dialog is cancelled the
            // caller still sees the empty defaults.
            DatabaseName = textBoxDatabaseName.Text.Trim();
            UserName = MyCreateDB_FromWOB.GetUserName();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.textBoxDatabaseName = new TextBox();
            this.textBoxWOB_Folder = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            Label labelDatabaseName = new Label() { Text = "Database name", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            Label labelWOB_Folder = new Label() { Text = "Version 5 data folder", Location = new System.Drawing.Point(12, 42), AutoSize = true };
            this.SuspendLayout();
            this.textBoxDatabaseName.SetBounds(130, 12, 220, 20);
            this.textBoxDatabaseName.Name = "textBoxDatabaseName";
            this.textBoxWOB_Folder.SetBounds(130, 39, 220, 20);
            this.textBoxWOB_Folder.Name = "textBoxWOB_Folder";
            this.buttonOK.SetBounds(194, 75, 75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.SetBounds(275, 75, 75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 110);
            this.Controls.AddRange(new Control[] { labelDatabaseName, labelWOB_Folder, this.textBoxDatabaseName, this.textBoxWOB_Folder, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreateDatabaseFromWOB";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create local database from version 5";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
