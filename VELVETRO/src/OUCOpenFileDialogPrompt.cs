/*
 * A user control that pairs a bold prompt label with a text box and button. Clicking the button
 * opens a file dialog seeded from the path already typed, and writes the chosen file back into the
 * text box. When constructed as required, each paint draws a red outline around the control, and
 * AlarmIsReauired flashes that outline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class OUCOpenFileDialogPrompt : UserControl
    {
        private bool lIsReqiured = false;
        private bool lAutoScaleModeFont = false;
        public bool HasLocationSizeAnchor = false;
        public bool VisibleInPage = true;
        
        private string lFileFilter = "";
        public OUCOpenFileDialogPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, string FileFilter = "", bool AutoScaleModeFont=false )
        {
            lIsReqiured = IsReqiured;
            lFileFilter = FileFilter;
            // AutoScaleMode is set after this call because the designer code assigns Inherit,
            // which would overwrite an earlier setting.
            InitializeComponent();
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
            { this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; }
            oucTextBoxButton1.button1.Visible = true;
            oucTextBoxButton1.WizardDTID = pID;
            oucTextBoxButton1.WizardObjectID = pWizardObjectID;
        }

        private void OUCOpenFileDialogPrompt_Paint(object sender, PaintEventArgs e)
        {
            // With font scaling and no explicit layout, the control is stretched to its parent's
            // width less 15 pixels, e.g. a 400-pixel parent gives 385.
            if (lAutoScaleModeFont && HasLocationSizeAnchor == false )
                this.Width = this.Parent.Width - 15;

            PaintRegtangle(Color.Red, 1);
        }

        public void AlarmIsReauired()
        {
            // The sequence runs white, thick red, thick white and then thin red, with a 100 ms
            // sleep between steps on the calling thread, ending in the normal outline.
            PaintRegtangle(Color.White);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red);
        }

        private void PaintRegtangle(Color _Color, int PenWidth = 1)
        {
            // Controls not marked as required draw nothing, so both paint and alarm calls have no
            // effect.
            if (lIsReqiured == false) return;

            Graphics gr = this.CreateGraphics();
            // One pixel is subtracted so that the right and bottom edges fall inside the control.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Pen pen = new Pen(_Color, PenWidth);
            gr.DrawRectangle(pen, rect);
            pen.Dispose();
            gr.Dispose();
        }

        private void oucTextBoxButton1_OUCTextBoxChanged(object sender, OUCTextBoxEventArgs e)
        {
            if (e.ButtonClicked)
            {
                openFileDialog1.Filter = lFileFilter;
                openFileDialog1.FilterIndex = 1;
                // Line breaks are removed before the text is split into a directory and a file
                // name.
                oucTextBoxButton1.textBox1.Text = oucTextBoxButton1.textBox1.Text.Replace("\r\n", "");
                if (oucTextBoxButton1.textBox1.Text != "")
                {
                    openFileDialog1.FileName = System.IO.Path.GetFileName(oucTextBoxButton1.textBox1.Text);
                    openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(oucTextBoxButton1.textBox1.Text);
                    // A bare name such as report.txt yields an empty directory, so the whole text
                    // is used instead.
                    if (openFileDialog1.InitialDirectory == "")
                        openFileDialog1.InitialDirectory = oucTextBoxButton1.textBox1.Text;
                }
                else
                {
                    openFileDialog1.FileName = "";
                }

                DialogResult result = openFileDialog1.ShowDialog();
                // The text box changes only on OK, so cancelling keeps the earlier path.
                if (result == DialogResult.OK)
                {
                    oucTextBoxButton1.textBox1.Text = openFileDialog1.FileName;
                }
            }
        }
    }
}
