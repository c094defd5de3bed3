/*
 * Pairs a bold label with an OUCNumericTextBox and passes the wizard IDs into the inner control.
 * When the control is marked required, it draws a red border on every Paint, and AlarmIsReauired
 * flashes that border. With AutoScaleModeFont, the inner text box takes this control's font, and
 * the width follows the parent on each paint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Threading;


namespace VELVETRO
{
    public partial class OUCNumericTextBoxPrompt : UserControl
    {
        private bool lIsReqiured;
        public bool VisibleInPage = true;
        bool lAutoScaleModeFont;
        public bool HasLocationSizeAnchor = false;
        public OUCNumericTextBoxPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, bool AutoScaleModeFont = false)
        {
            // PaintRegtangle reads this flag and draws nothing when it is false.
            lIsReqiured = IsReqiured;
            InitializeComponent();
           
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;


            oucNumericTextBox1.WizardDTID = pID;
            oucNumericTextBox1.WizardObjectID = pWizardObjectID;

        }

        private void OUCNumericTextBoxPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont)
            {
                oucNumericTextBox1.numericTextBox1.Font = this.Font;

                // Resizes on every paint unless HasLocationSizeAnchor is set, and Parent must
                // already be assigned. Example: a parent 400 wide gives a width of 385.
                if (!HasLocationSizeAnchor)
                    this.Width = this.Parent.Width - 15;
            }

            PaintRegtangle(Color.Red, 1);
        }

        /// <summary>
        /// Blocks the UI thread for about 300 ms. The border is drawn with CreateGraphics, so the
        /// next Paint brings back the thin red border.
        /// </summary>
        public void AlarmIsReauired()
        {
            PaintRegtangle(Color.White, 1);
            Thread.Sleep(100);

            PaintRegtangle(Color.Red,3);
            Thread.Sleep(100);

            PaintRegtangle(Color.White,3);
            Thread.Sleep(100);

            PaintRegtangle(Color.Red, 1);
        }

        private void PaintRegtangle(Color _Color,int PenWidth=1)
        {
            if (!lIsReqiured )
                return;

            Graphics g = this.CreateGraphics();
            // The width and height are reduced by one so the right and bottom edges fall inside
            // the control. Example: 302x46 gives the rectangle 0,0,301,45.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            Pen p = new Pen(_Color, PenWidth);
            g.DrawRectangle(p, rect);

            // dispose when done;
            p.Dispose();
            g.Dispose();
        }
    }

}
