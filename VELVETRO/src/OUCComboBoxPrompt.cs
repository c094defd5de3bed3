/*
 * Combines a label with an OUCComboBox and forwards the inner control's notifications as
 * OUCComboBoxPromptChanged, tagged with the two wizard ids given to the constructor. The
 * constructor fills the list from one slash-separated string. RaiseEventOnComboBoxChanged chooses
 * the forwarding rule: when it is true, events raised while the list is open or by Tab are passed
 * on; when it is false, only events with Leave set or from Tab are passed on. With font scaling
 * on, painting copies the control font to the label and widens the control to fit its parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VELVETRO
{
    public partial class OUCComboBoxPrompt : UserControl
    {
        public int WizardDTID = 0, WizardObjectID = 0;
        public bool ReturnComboText = false;
        public bool RaiseEventOnComboBoxChanged = false;
        bool lAutoScaleModeFont = false;
        public bool HasLocationSizeAnchor = false;
        public bool VisibleInPage = true;
        private string[] ComboBoxText;

        public event OUCComboBoxPromptEventHandler OUCComboBoxPromptChanged;
        protected virtual void OnOUCComboBoxPromptChanged(OUCComboBoxPromptEventArgs e)
        {
            if (OUCComboBoxPromptChanged != null)
            {
                OUCComboBoxPromptChanged(this, e);
            }
        }

        public OUCComboBoxPrompt(string pComboBoxText, int DefaultValue, int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitializeComponent();
            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont)
            {
                this.AutoScaleMode = AutoScaleMode.Font;
            }

            // "Yes/No" adds two items, "A//B" adds an empty middle item, and an empty string adds
            // one empty item. A null string throws.
            ComboBoxText = pComboBoxText.Split(new char[] { '/' });
            if (ComboBoxText.Length != 0)
            {
                for (int i = 0; i < ComboBoxText.Length; i++)
                {
                    oucComboBox1.comboBox1.Items.Add(ComboBoxText[i]);
                }
            }
            WizardDTID = pID;
            WizardObjectID = pWizardObjectID;
        }

        private void oucComboBox1_OUCComboBoxChanged(object sender, OUCComboBoxEventArgs e)
        {
            if (RaiseEventOnComboBoxChanged)
            {
                // DroppedDown is read while the inner control is still raising, because it closes
                // the list only after its subscribers return.
                if (oucComboBox1.comboBox1.DroppedDown)
                {
                    OnOUCComboBoxPromptChanged(new OUCComboBoxPromptEventArgs(WizardDTID, WizardObjectID, e.SelectedIndex, e.Shift, e.ComboBoxValue));
                    return;
                }
                else if (e.PressedKey == Keys.Tab)
                {
                    OnOUCComboBoxPromptChanged(new OUCComboBoxPromptEventArgs(WizardDTID, WizardObjectID, e.SelectedIndex, e.Shift, e.ComboBoxValue));
                }
            }
            else
            {
                 // Without the flag only exits are forwarded. Leave is set by Tab handling in
                 // ProcessCmdKey and by loss of focus without Enter. Value is the inner
                 // SelectedIndex, which is -1 when nothing is selected.
                 if (e.Leave || e.PressedKey == Keys.Tab)
                {
                    OnOUCComboBoxPromptChanged(new OUCComboBoxPromptEventArgs(WizardDTID, WizardObjectID, e.SelectedIndex, e.Shift, e.ComboBoxValue));
                }
            }
        }

        public void AlarmIsReauired()
        {
            PaintRegtangle(Color.White, 1);
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
            Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
        }

        private void PaintRegtangle(Color _Color, int PenWidth = 1)
        {
            Graphics g = this.CreateGraphics();
            Rectangle rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Pen pen = new Pen(_Color, (float)PenWidth);
            g.DrawRectangle(pen, rectangle);
            pen.Dispose();
            g.Dispose();
        }

        private void OUCComboBoxPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont)
            {
                labelPrompt.Font = this.Font;
                if (!HasLocationSizeAnchor)
                {
                    // This runs on every paint. The width follows the parent minus 15 pixels
                    // unless the caller has fixed location, size and anchor, and a prompt without
                    // a parent throws here.
                    this.Width = this.Parent.Width - 15;
                }
            }
        }
    }
}
