/*
 * Modal PIN prompt. OK trims the typed text into PinCode and closes with DialogResult.OK; Cancel
 * or Esc closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace PRILEVIA
{
    /// <summary>
    /// Asks for the PIN the revenue service sends for the second sign-in step (TaxDocumentTools.RSLogIn).
    /// </summary>
    public class FormEnterPin : Form
    {
        /// <summary>
        /// This stays empty unless OK was pressed, so callers should check DialogResult first.
        /// </summary>
        public string PinCode = "";

        private Label labelPin;
        private TextBox textBoxPin;
        private Button buttonOK;
        private Button buttonCancel;

        public FormEnterPin()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            PinCode = textBoxPin.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelPin = new Label();
            this.textBoxPin = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelPin.Location = new System.Drawing.Point(12, 15);
            this.labelPin.Size = new System.Drawing.Size(60, 20);
            this.labelPin.Text = "PIN";
            this.textBoxPin.Location = new System.Drawing.Point(78, 12);
            this.textBoxPin.Size = new System.Drawing.Size(150, 20);
            this.textBoxPin.Name = "textBoxPin";
            this.buttonOK.Location = new System.Drawing.Point(72, 45);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(153, 45);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(242, 80);
            this.Controls.AddRange(new Control[] { this.labelPin, this.textBoxPin, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormEnterPin";
            this.Text = "PIN";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
