/*
 * Wraps an OUCComboButton with a bold prompt label and a name label. The constructor passes the
 * two ids through to the inner control and turns off its forced choosing from the list. When the
 * field is required, a red border is drawn straight onto the control on every Paint, and
 * AlarmIsReaqired flashes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class OUCComboButtonPrompt : System.Windows.Forms.UserControl
    {
        public bool VisibleInPage = true;

        private bool lIsReqiured = false;
        private Boolean lAutoScaleModeFont = false;
        public Boolean HasLocationSizeAnchor = false;

        /// <summary>
        /// Hiding labelName gives its space to the combo: the combo is anchored to both sides and
        /// stretched to the control width minus 5.
        /// </summary>
        public OUCComboButtonPrompt( int pID = 0, int pWizardObjectID = 0, Boolean IsReqiured = false, Boolean ShowlabelName = true, Boolean AutoScaleModeFont = false)
        {
            lIsReqiured = IsReqiured;
            InitializeComponent();

            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }

            if (!ShowlabelName)
            {
                this.labelName.Visible = false;
                this.oucComboButton1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                this.oucComboButton1.Width = this.Width - 5;
            }
            this.oucComboButton1.WizardDTID = pID;
            this.oucComboButton1.WizardObjectID = pWizardObjectID;
            // The inner control keeps typed text as it is on Enter and Tab, instead of replacing
            // it with the first list row.
            this.oucComboButton1.ForceToChooseFromComboList = false;
        }

        /// <summary>
        /// With font scaling, the inner text box takes this control's font. Unless
        /// HasLocationSizeAnchor is set, the width follows the parent width minus 15 on every
        /// paint. The red border is then redrawn, since it lives outside the normal painting.
        /// </summary>
        private void OUCComboButtonPrompt_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (lAutoScaleModeFont)
            {
                this.oucComboButton1.textBox1.Font = this.Font;
            //defines with of the outer element
                if (!HasLocationSizeAnchor)
                    this.Width = (this.Parent.Width) - 15;
            }
            PaintRegtangle( Color.Red);
        }


        /// <summary>
        /// Alternates white and red borders of width 1 and 3, with 100 ms pauses that block the UI
        /// thread for about 500 ms in all. When the field is not required nothing is drawn, but the
        /// pauses still happen.
        /// </summary>
        public void AlarmIsReaqired(bool SetFocus = true)
        {
            PaintRegtangle(Color.White, 1);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
            if (SetFocus)
                oucComboButton1.textBox1.Focus();
        }

        /// <summary>
        /// The rectangle is one pixel smaller than the control because a rectangle drawn with width
        /// w covers w + 1 pixels. A 302×46 control gets a 301×45 rectangle whose right and bottom
        /// edges fall on x = 301 and y = 45.
        /// </summary>
        private void PaintRegtangle( Color _Color, int PenWidth = 1)
        {
            if (!lIsReqiured)
                return;
            // Draws directly on the control rather than in Paint, so the next repaint clears it.
            // That is why Paint redraws the red border. The Graphics object is disposed after drawing.
            Graphics g = this.CreateGraphics();
            //rectangle coordinates
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Pen p = new Pen( _Color, PenWidth);
            //draw the rectangle with selected pen
            g.DrawRectangle(p, rect);
            p.Dispose();
            g.Dispose();
        }
    }
}
