/*
 * A labelled folder field: clicking the button of its text box opens a folder browser seeded from
 * the current text, then writes the chosen path back. When marked required, it draws a red frame
 * around itself on every paint and can flash that frame. When font scaling is on and no anchor is
 * set, its width follows the parent's.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
namespace VELVETRO
{
    public partial class OUCFolderBrowserDialogPrompt : UserControl
    {
        private Boolean lIsReqiured;
        private Boolean lAutoScaleModeFont;
        public bool HasLocationSizeAnchor = false;
        public bool VisibleInPage = true;
        private String lFileFilter="";

        public OUCFolderBrowserDialogPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, string FileFilter = "", bool AutoScaleModeFont = false)
        {
            lIsReqiured = IsReqiured;
            lFileFilter = FileFilter;
            InitializeComponent();
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            oucTextBoxButton1.button1.Visible = true;
            oucTextBoxButton1.WizardDTID = pID;
            oucTextBoxButton1.WizardObjectID = pWizardObjectID;

        }

        private void OUCFolderBrowserDialogPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont && !HasLocationSizeAnchor)
            {
                this.Width = this.Parent.Width - 15;
            }
            PaintRegtangle(Color.Red, 1);
        }

        public void AlarmIsReauired()
        {
            PaintRegtangle(Color.White, 1);
            // The sleeps block the calling thread, so the flash takes about 300 ms.
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
        }
        private void PaintRegtangle(Color _Color, int PenWidth = 1)
        {
            if (!lIsReqiured)
                return;
            // The frame is drawn through CreateGraphics, so it is not kept, and the next Paint
            // redraws it red. The rectangle is one pixel smaller than the control so its right and
            // bottom edges stay visible; for example, 302x46 gives 0,0,301,45.
            Graphics g = this.CreateGraphics();
            Rectangle myRectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            Pen myPen = new Pen(_Color, PenWidth);

            g.DrawRectangle(myPen, myRectangle);
            myPen.Dispose();
            g.Dispose();
        }

        private void oucTextBoxButton1_OUCTextBoxChanged(object sender, OUCTextBoxEventArgs e)
        {
            if (e.ButtonClicked)
            {
                // Line breaks are stripped so the text can be used as a path.
                oucTextBoxButton1.textBox1.Text= oucTextBoxButton1.textBox1.Text.Replace("\r\n", "");
                FolderBrowserDialog1.Description = labelPrompt.Text;
                // GetDirectoryName yields the parent, so the text C:\Data\Reports opens the dialog
                // at C:\Data, and empty text leaves SelectedPath empty.
                FolderBrowserDialog1.SelectedPath = String.IsNullOrWhiteSpace(oucTextBoxButton1.textBox1.Text) ? "" : Path.GetDirectoryName(oucTextBoxButton1.textBox1.Text);
                System.Windows.Forms.DialogResult _result = FolderBrowserDialog1.ShowDialog();
                if (_result == DialogResult.OK)
                {
                    oucTextBoxButton1.textBox1.Text = FolderBrowserDialog1.SelectedPath;
                    oucTextBoxButton1.Refresh();
                }
            }
        }

    }
}
