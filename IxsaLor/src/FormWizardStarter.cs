using System.Drawing;
using System.Windows.Forms;

namespace IxsaLor
{
    /// <summary>
    /// Invisible modal window that holds the macro thread in Wizard.ShowWizard until the wizard
    /// reports a return code; Wizard.UpdateStatus closes it by invoking myDelegate.
    /// </summary>
    public class FormWizardStarter : Form
    {
        public FormWizard.CloseDelagate myDelegate;

        public FormWizardStarter()
        {
            myDelegate = new FormWizard.CloseDelagate(CloseStarter);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(-32000, -32000);
            this.Size = new Size(1, 1);
            this.Opacity = 0;
            this.Name = "FormWizardStarter";
        }

        private void CloseStarter()
        {
            this.Close();
        }
    }
}
