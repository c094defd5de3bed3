/*
 * Shows a fixed, topmost, taskbar-less window centred on screen with one centred label, which
 * keeps its default "Wait ..." text when WaitMessage is null, empty or only whitespace.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IxsaLor
{
    /// <summary>
    /// Wait window that shows WaitMessage while a macro or wizard is busy.
    /// </summary>
    public class FormWait : Form
    {
        Label labelMessage;

        public FormWait(string WaitMessage)
        {
            InitializeComponent();
            if (WaitMessage != null && WaitMessage.Trim() != "")
            {
                labelMessage.Text = WaitMessage;
            }
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.SuspendLayout();
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.labelMessage.Text = "Wait ...";
            this.ClientSize = new Size(300, 60);
            this.Controls.Add(this.labelMessage);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormWait";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Wait ...";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
