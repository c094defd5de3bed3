/*
 * Shows a confirmation dialog before selected databases are deleted; the caller reads
 * DialogResult, which is OK for Delete and Cancel for Cancel. The constructor stores the selection
 * and flags, builds the controls, then wraps the designer label text with a warning that differs
 * for SQL CE and other databases, and finally translates the form. Backup opens FormBackUp modally
 * with the same data and leaves this dialog open.
 */
namespace BralaDex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using OA_InterfaceOptions;
    using VELVETRO;

    public class FormDeleteDatabases : Form
    {
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private ORIS_Interface MyORIS_Interface;
        private bool EvaluationCopy;
        private string[,] SelectedDatabaseNames;
        private bool IsSQLCEDatabase;
        private IContainer components;
        private Label label1;
        private Button buttonBackup;
        private Button buttonDelete;
        private Button buttonCancel;

        /// <summary>
        /// The selection array and flags are only stored here and passed on unchanged to
        /// FormBackUp.
        /// </summary>
        public FormDeleteDatabases(string[,] pSelectedDatabaseNames , bool pIsSQLCEDatabase , OA_InterfaceOptions.ORIS_Interface pORIS_Interface , bool pEvaluationCopy)
        {
            this.MyORIS_Interface = pORIS_Interface;
            this.EvaluationCopy = pEvaluationCopy;
            this.SelectedDatabaseNames = pSelectedDatabaseNames;
            this.IsSQLCEDatabase = pIsSQLCEDatabase;

            // Must run before label1 is touched, since label1 is created there and its designer
            // text is reused in the message below.
            this.InitializeComponent();
            if(this.IsSQLCEDatabase)
            {
                // Each sentence is wrapped in <T> markers and joined with newlines; the non-SQL-CE
                // text adds notes about linked and network databases.
                this.label1.Text = "<T>Selected databases will be permanently deleted.</T>" + "\n\n" + "<T>" + this.label1.Text + "</T>" ;
            }
            else
            {
                this.label1.Text = "<T>Selected databases will be permanently deleted if they are located on your computer.</T>" + "\n" + "<T>If not only link information will be deleted.</T>" + "\n\n" + "<T>" + this.label1.Text+"</T>" + "\n" + "<T>If network database backup is needed, please make this operation on server computer!</T>" ;
            }
            // Runs after the label text is composed, so the form it receives already holds the
            // final message.
            this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName , this , this.MyORIS_Interface, null);
            return;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            return;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
            return;
        }

        private void buttonBackup_Click(object sender, EventArgs e)
        {
            // DialogResult is not set here, so after the backup window closes this dialog is still
            // waiting for Delete or Cancel.
            FormBackUp MyFormBackUp = new FormBackUp(this.MyORIS_Interface , this.EvaluationCopy , this.IsSQLCEDatabase , this.SelectedDatabaseNames);
            MyFormBackUp.ShowDialog();
            return;
        }

        private void FormDeleteDatabases_KeyDown(object sender, KeyEventArgs e)
        {       
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the form only when this focus check passes; no DialogResult is
                // set, so a modal caller gets Cancel.
                if (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDeleteDatabases));
            this.label1 = new Label();
            this.buttonBackup = new Button();
            this.buttonDelete = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(9, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(524, 132);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please make backup before deleting!";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // buttonBackup
            // 
            this.buttonBackup.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonBackup.Image = global::BralaDex.Properties.Resources.BackupRestore;
            this.buttonBackup.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonBackup.Location = new Point(6, 141);
            this.buttonBackup.Name = "buttonBackup";
            this.buttonBackup.Size = new Size(176, 43);
            this.buttonBackup.TabIndex = 1;
            this.buttonBackup.Text = "Backup";
            this.buttonBackup.UseVisualStyleBackColor = true;
            this.buttonBackup.Click += new EventHandler(this.buttonBackup_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonDelete.Image = ((Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new Point(181, 141);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(179, 43);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new Point(359, 141);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(175, 43);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormDeleteDatabases
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(539, 187);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonBackup);
            this.Controls.Add(this.label1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(555, 225);
            this.Name = "FormDeleteDatabases";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delete database";
            this.KeyDown += new KeyEventHandler(this.FormDeleteDatabases_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
