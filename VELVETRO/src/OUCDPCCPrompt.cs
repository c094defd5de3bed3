/*
 * A labelled prompt that hosts one OUCDPCC control and passes it the wizard IDs given at
 * construction. When built with font auto-scaling and no explicit anchor, it stretches itself to
 * its parent's width on each paint.
 */
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class OUCDPCCPrompt : UserControl
    {
        private bool lAutoScaleModeFont;
        public bool HasLocationSizeAnchor = false;
        public bool VisibleInPage = true;

        public OUCDPCCPrompt(int pID = 0, int pWizardObjectID = 0,bool AutoScaleModeFont=false)
        {
            // Must run first, since oucdpcc1 is created here and is null until then.
            InitializeComponent();
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            oucdpcc1.WizardDTID = pID;
            oucdpcc1.WizardObjectID = pWizardObjectID;

        }

        private void OUCDPCCPrompt_Paint(object sender, PaintEventArgs e)
        {
            if ( lAutoScaleModeFont && !HasLocationSizeAnchor)
            {
                this.Width = this.Parent.Width - 15;
            }
        }
    }
}
