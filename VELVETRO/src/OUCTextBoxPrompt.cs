/*
 * Shows a bold prompt above an OUCTextBoxButton and, for a required field, frames the control in
 * red on every paint; AlarmIsReauired flashes that frame. With font scaling on, Paint also
 * stretches the control to its parent's width less 15 pixels. For the last object on a page, it
 * also extends the control down to the parent's bottom.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace VELVETRO
{
    public partial class OUCTextBoxPrompt : UserControl
    {
        public bool VisibleInPage = true;
        private bool lIsReqiured;
        private bool lAutoScaleModeFont;
        private bool lIsObjectLastOnPage;
        public bool HasLocationSizeAnchor;

        public OUCTextBoxPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, bool buttonVisible=false,
            bool AutoScaleModeFont = false, bool IsObjectLastOnPage = false)
        {
            lIsReqiured = IsReqiured;
            InitializeComponent();
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
            {
                // Set after InitializeComponent, so it overrides the designer's Inherit mode.
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }
            lIsObjectLastOnPage = IsObjectLastOnPage;
            this.oucTextBoxButton1.button1.Visible = buttonVisible;
            this.oucTextBoxButton1.WizardDTID = pID;
            this.oucTextBoxButton1.WizardObjectID = pWizardObjectID;
        }

        private void OUCTextBoxPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont)
            {
                // A size is set only when it differs, so the repaint it causes does not resize
                // again. Requires a parent whenever font scaling is on.
                if (!HasLocationSizeAnchor && this.Width != this.Parent.Width - 15)
                {
                    this.Width = this.Parent.Width - 15;
                }
                if (lIsObjectLastOnPage && this.Height != this.Parent.Height - this.Top)
                {
                    this.Height = this.Parent.Height - this.Top;
                }
            }

            PaintRegtangle(Color.Red,1);
        }

        public void AlarmIsReauired()
        {
            PaintRegtangle(Color.White,1);
            // These sleeps block the calling thread for about 300 ms in all, even for a field that
            // is not required.
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red,3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.White,3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red,1);
        }
        private void PaintRegtangle(Color _Color, int PenWidth=1)
        {
            if (!lIsReqiured)
            {
                return;
            }
            // Draws directly onto the control outside the Paint cycle. The next repaint can erase
            // it.
            System.Drawing.Graphics formGraphics = this.CreateGraphics();
            // One pixel smaller than the control because DrawRectangle's outline reaches one pixel
            // past width and height. A 302×46 control gets 301×45, keeping the right and bottom
            // edges visible.
            Rectangle r1 = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Pen p1 = new Pen(_Color, PenWidth);
            formGraphics.DrawRectangle(p1, r1);

            p1.Dispose();
            formGraphics.Dispose();
        }
    }
}
