/*
 * Builds a fixed-size restore dialog in code, with the backup's database name shown for editing
 * and a server box, and on OK copies the trimmed entries into two public fields before closing
 * with DialogResult.OK. The caller should read RestoreDatabaseName and SQLServer only after the
 * dialog returns OK, because Cancel or Escape leaves both at their empty defaults.
 */
namespace BralaDex
{
    using System;
    using System.Windows.Forms;
    using OA_InterfaceOptions;

    /// <summary>
    /// Confirms a restore: the name the backup is restored under (its own by default) and, for a
    /// SQL Server backup, the server.
    /// </summary>
    public class FormRestoreConfirm : Form
    {
        /// <summary>
        /// Empty until OK is accepted; after that it holds the trimmed, non-blank name from the
        /// text box.
        /// </summary>
        public string RestoreDatabaseName = "";
        /// <summary>
        /// Set from the trimmed server text on OK and may still be empty, since only the name is
        /// required.
        /// </summary>
        public string SQLServer = "";

        private ORIS_Interface MyORIS_Interface;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private TextBox textBoxDatabaseName;
        private TextBox textBoxSQLServer;
        private Button buttonOK;
        private Button buttonCancel;

        public FormRestoreConfirm(string ZipDatabaseName, string ZipDatabaseType, ORIS_Interface pORIS_Interface)
        {
            MyORIS_Interface = pORIS_Interface;
            this.textBoxDatabaseName = new TextBox() { Name = "textBoxDatabaseName", Location = new System.Drawing.Point(110, 12), Width = 200, Text = ZipDatabaseName };
            // The server box is disabled only when the backup type is exactly ".sdf"; any other
            // type string leaves it editable.
            this.textBoxSQLServer = new TextBox() { Name = "textBoxSQLServer", Location = new System.Drawing.Point(110, 39), Width = 200, Enabled = ZipDatabaseType != ".sdf" };
            this.buttonOK = new Button() { Name = "buttonOK", Text = "OK", Location = new System.Drawing.Point(154, 72) };
            // Cancel ends the dialog through its DialogResult alone, with no handler, so the
            // public fields keep their empty defaults.
            this.buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", Location = new System.Drawing.Point(235, 72), DialogResult = DialogResult.Cancel };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // Enter runs buttonOK_Click and Escape runs buttonCancel, so the keyboard follows the
            // same rules as the buttons.
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 107);
            this.Controls.AddRange(new Control[] { new Label() { Text = "Database name", Location = new System.Drawing.Point(12, 15), AutoSize = true }, new Label() { Text = "SQL Server", Location = new System.Drawing.Point(12, 42), AutoSize = true }, this.textBoxDatabaseName, this.textBoxSQLServer, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRestoreConfirm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Restore";
            // Runs last so the finished form, with every control and caption in place, is what
            // TranslateForm receives.
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name keeps the dialog open with nothing set; the user
            // must type a name or cancel.
            if (textBoxDatabaseName.Text.Trim() == "")
            {
                return;
            }
            RestoreDatabaseName = textBoxDatabaseName.Text.Trim();
            SQLServer = textBoxSQLServer.Text.Trim();
            // On a modal form, setting DialogResult already ends it; Close follows.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
