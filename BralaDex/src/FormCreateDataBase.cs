/*
 * Asks for a database name, an organization type and a language, checks the name, and lets the
 * caller veto through RaiseCreateDatabase. It then copies the matching template with
 * MelroRo_Tools.CopyInitDBToDataFolder. DatabaseName is set and the dialog closes with OK only
 * when the copy succeeds; every other outcome leaves the dialog open.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    public delegate void RaiseCreateDatabaseEventHandler(object sender, RaiseCreateDatabaseEventArgs e);

    public class RaiseCreateDatabaseEventArgs : EventArgs
    {
        public RaiseCreateDatabaseEventArgs(bool Cancel)
        {
            this.Cancel = Cancel;
        }

        /// <summary>
        /// A handler sets it to keep the current database open.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A new local database: a copy of the template of the chosen organization type and language in the
    /// Data folder. The caller opens it under DatabaseName.
    /// </summary>
    public class FormCreateDataBase : Form
    {
        public event RaiseCreateDatabaseEventHandler RaiseCreateDatabase;

        public string DatabaseName = "";

        private ORIS_Interface MyORIS_Interface;
        private bool EvaluationCopy;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private MelroRo.MelroRo_Tools MyMelroRo_Tools = new MelroRo.MelroRo_Tools();

        private TextBox textBoxDatabaseName;
        private ComboBox comboBoxOrganizationType;
        private ComboBox comboBoxLanguage;
        private Button buttonOK;
        private Button buttonCancel;

        public FormCreateDataBase(ORIS_Interface pORIS_Interface, bool pEvaluationCopy)
        {
            MyORIS_Interface = pORIS_Interface;
            EvaluationCopy = pEvaluationCopy;
            InitializeComponent();
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string InvalidChars;
            // A blank name, or one that CheckInvalidFileNameChars rejects, makes OK do nothing,
            // and no message is shown here.
            if (textBoxDatabaseName.Text.Trim() == "" || !new JaldaDor.ClassGalmeBex().CheckInvalidFileNameChars(textBoxDatabaseName.Text.Trim(), out InvalidChars))
            {
                return;
            }
            // Cancel starts false, so without a handler the creation goes ahead.
            RaiseCreateDatabaseEventArgs Args = new RaiseCreateDatabaseEventArgs(false);
            if (RaiseCreateDatabase != null)
            {
                RaiseCreateDatabase(this, Args);
            }
            if (Args.Cancel)
            {
                return;
            }
            // The combo boxes list OrganizationTypeENUM and LanguageENUM in their numeric order.
            if (MyMelroRo_Tools.CopyInitDBToDataFolder(textBoxDatabaseName.Text.Trim(), MyORIS_Interface, comboBoxOrganizationType.SelectedIndex, comboBoxLanguage.SelectedIndex))
            {
                // Set only after a successful copy; when the copy fails, the dialog stays open and
                // DatabaseName is unchanged.
                DatabaseName = textBoxDatabaseName.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Each combo box lists Enum.GetNames of its enum and starts at index 0, so SelectedIndex
        /// is never -1 when it reaches the copy.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxDatabaseName = new TextBox();
            this.comboBoxOrganizationType = new ComboBox();
            this.comboBoxLanguage = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            Label labelDatabaseName = new Label() { Text = "Database name", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            Label labelOrganizationType = new Label() { Text = "Organization type", Location = new System.Drawing.Point(12, 42), AutoSize = true };
            Label labelLanguage = new Label() { Text = "Initial data language", Location = new System.Drawing.Point(12, 69), AutoSize = true };
            this.SuspendLayout();
            this.textBoxDatabaseName.SetBounds(130, 12, 220, 20);
            this.textBoxDatabaseName.Name = "textBoxDatabaseName";
            this.comboBoxOrganizationType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOrganizationType.Items.AddRange(Enum.GetNames(typeof(MelroRo.OrganizationTypeENUM)));
            this.comboBoxOrganizationType.SelectedIndex = 0;
            this.comboBoxOrganizationType.SetBounds(130, 39, 220, 21);
            this.comboBoxOrganizationType.Name = "comboBoxOrganizationType";
            this.comboBoxLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Items.AddRange(Enum.GetNames(typeof(MelroRo.LanguageENUM)));
            this.comboBoxLanguage.SelectedIndex = 0;
            this.comboBoxLanguage.SetBounds(130, 66, 220, 21);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.buttonOK.SetBounds(194, 100, 75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.SetBounds(275, 100, 75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 135);
            this.Controls.AddRange(new Control[] { labelDatabaseName, labelOrganizationType, labelLanguage, this.textBoxDatabaseName, this.comboBoxOrganizationType, this.comboBoxLanguage, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCreateDataBase";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create local database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
