/*
 * Provides the wizard's prompt controls: a shared UserControl base that stores the wizard row and
 * object ids and can outline a required prompt in red, and subclasses that each wrap one standard
 * control. Each subclass passes its starting height to the base constructor. Some then add a top
 * label through AddPrompt and place their control below it, at x 3 and width 294, inside the
 * 300-pixel width. Events of the inner controls are raised again with WizardDTID and
 * WizardObjectID, so one handler can tell the prompts apart. Only the radio and save-file prompts
 * set the required flag, so only they ever draw the outline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using VELVETRO;

namespace IxsaLor
{
    /// <summary>
    /// What the wizard's prompt controls share, as VELVETRO's prompts have it: the wizard row and
    /// object they answer for, the saved-layout and page flags, and the red outline of a required
    /// prompt that AlarmIsReauired flashes.
    /// </summary>
    public class OUCWizardPrompt : UserControl
    {
        /// <summary>
        /// These ids are read when each event is raised, so changing them after construction
        /// affects later events.
        /// </summary>
        public int WizardDTID = 0, WizardObjectID = 0;
        public bool HasLocationSizeAnchor = false;
        public bool VisibleInPage = true;
        /// <summary>
        /// PaintRegtangle draws nothing while this is false; subclass constructors set it before
        /// any painting.
        /// </summary>
        protected bool lIsReqiured = false;

        protected OUCWizardPrompt(int pID, int pWizardObjectID, bool AutoScaleModeFont, int pHeight)
        {
            WizardDTID = pID;
            WizardObjectID = pWizardObjectID;
            if (AutoScaleModeFont) { this.AutoScaleMode = AutoScaleMode.Font; }
            // The width of 300 matches the 3-pixel margins and 294-pixel widths the subclasses
            // give their children; the height differs per subclass.
            this.Size = new Size(300, pHeight);
            // This redraws the thin red outline on every Paint, so the border comes back whenever
            // the control is repainted.
            this.Paint += (s, e) => PaintRegtangle(Color.Red);
        }

        /// <summary>
        /// Draws white, thick red, thick white, then thin red, pausing 100 ms between steps, so the
        /// calling thread waits about 300 ms in all. Nothing happens for a prompt that is not
        /// required.
        /// </summary>
        public void AlarmIsReauired()
        {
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
            if (lIsReqiured == false) return;
            using (Graphics gr = this.CreateGraphics())
            using (Pen pen = new Pen(_Color, PenWidth))
            {
                // Width-1 and Height-1 keep the right and bottom edges inside the control; for a
                // 300x46 prompt the rectangle runs from (0,0) to (299,45).
                gr.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }

        protected Label AddPrompt()
        {
            // The 16-pixel label at y 3 ends at y 19, which is why the save-file and progress
            // prompts place their control at y 21.
            Label labelPrompt = new Label { Location = new Point(3, 3), AutoSize = false, Size = new Size(294, 16), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            this.Controls.Add(labelPrompt);
            return labelPrompt;
        }
    }

    /// <summary> A wizard button; a click raises OUCButtonClick. </summary>
    public class OUCButton : OUCWizardPrompt
    {
        public Button button1 = new Button();
        public event OUCButtonEventHandler OUCButtonClick;

        public OUCButton(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false) : base(pID, pWizardObjectID, AutoScaleModeFont, 30)
        {
            button1.Dock = DockStyle.Fill;
            // With no subscriber a click does nothing.
            button1.Click += (s, e) => { if (OUCButtonClick != null) OUCButtonClick(this, new OUCButtonEventArgs(WizardDTID, WizardObjectID)); };
            this.Controls.Add(button1);
        }
    }

    /// <summary> A wizard label: read-only rich text that the wizard colours and formats. </summary>
    public class OUCRichTextBox : OUCWizardPrompt
    {
        public RichTextBox richTextBox1 = new RichTextBox();

        public OUCRichTextBox(bool AutoScaleModeFont = false) : base(0, 0, AutoScaleModeFont, 15)
        {
            richTextBox1.Dock = DockStyle.Fill;
            this.Controls.Add(richTextBox1);
        }
    }

    /// <summary> A wizard check box; a change raises OUCCheckBoxPromptChanged. </summary>
    public class OUCCheckBoxPrompt : OUCWizardPrompt
    {
        public CheckBox checkBox1 = new CheckBox();
        public event OUCCheckBoxPromptEventHandler OUCCheckBoxPromptChanged;

        public OUCCheckBoxPrompt(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false) : base(pID, pWizardObjectID, AutoScaleModeFont, 24)
        {
            checkBox1.Location = new Point(3, 3);
            checkBox1.Size = new Size(294, 18);
            checkBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The event is raised on every change, both checking and unchecking.
            checkBox1.CheckedChanged += (s, e) => { if (OUCCheckBoxPromptChanged != null) OUCCheckBoxPromptChanged(this, new OUCCheckBoxPromptEventArgs(WizardDTID, WizardObjectID)); };
            this.Controls.Add(checkBox1);
        }
    }

    /// <summary>
    /// Wizard radio buttons, one per option of slash-separated text ("Yes/No"); DefaultValue and
    /// the value OUCRadioButtonPromptChanged reports are the 1-based option number.
    /// </summary>
    public class OUCRadioButtonPrompt : OUCWizardPrompt
    {
        public Label labelPrompt;
        public RadioButton[] RadioButtons;
        public event OUCRadioButtonPromptEventHandler OUCRadioButtonPromptChanged;

        public OUCRadioButtonPrompt(string pRadioButtonsText, int DefaultValue, int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, bool AutoScaleModeFont = false)
            : base(pID, pWizardObjectID, AutoScaleModeFont, 22)
        {
            lIsReqiured = IsReqiured;
            labelPrompt = AddPrompt();
            // "Yes/No" gives two buttons worth 1 and 2. An empty string gives one button with
            // empty text. A DefaultValue outside 1..n leaves none checked.
            string[] Texts = pRadioButtonsText.Split('/');
            RadioButtons = new RadioButton[Texts.Length];
            for (int i = 0; i < Texts.Length; i++)
            {
                // A fresh local in each pass lets each handler report its own option number rather
                // than the final loop index.
                int Value = i + 1;
                // Rows start at y 22 under the label and step by 20, so the second button sits at
                // 42. Checked is set before the handler is attached, so the default raises no
                // event.
                RadioButtons[i] = new RadioButton { Text = Texts[i], Location = new Point(10, 22 + 20 * i), Size = new Size(280, 18), Checked = Value == DefaultValue };
                RadioButtons[i].CheckedChanged += (s, e) =>
                {
                    // CheckedChanged fires on both the button being unchecked and the one being
                    // checked; only the checked one passes, giving one event per selection.
                    if (((RadioButton)s).Checked && OUCRadioButtonPromptChanged != null) OUCRadioButtonPromptChanged(this, new OUCRadioButtonPromptEventArgs(WizardDTID, WizardObjectID, Value));
                };
                this.Controls.Add(RadioButtons[i]);
            }
            // Two options give a height of 64: the last button ends at 42+18=60, leaving a small
            // margin.
            this.Height = 24 + 20 * Texts.Length;
        }
    }

    /// <summary> A wizard chart; the wizard fills chart1's areas, series and titles. </summary>
    public class OUCChartPrompt : OUCWizardPrompt
    {
        public Chart chart1 = new Chart();

        public OUCChartPrompt(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false) : base(pID, pWizardObjectID, AutoScaleModeFont, 250)
        {
            chart1.Dock = DockStyle.Fill;
            this.Controls.Add(chart1);
        }
    }

    /// <summary> A wizard file name to save to, chosen with the button of the text box. </summary>
    public class OUCSaveFileDialogPrompt : OUCWizardPrompt
    {
        public Label labelPrompt;
        public OUCTextBoxButton oucTextBoxButton1 = new OUCTextBoxButton();
        private SaveFileDialog saveFileDialog1 = new SaveFileDialog();

        public OUCSaveFileDialogPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, string FileFilter = "", bool AutoScaleModeFont = false)
            : base(pID, pWizardObjectID, AutoScaleModeFont, 46)
        {
            lIsReqiured = IsReqiured;
            labelPrompt = AddPrompt();
            saveFileDialog1.Filter = FileFilter;
            oucTextBoxButton1.Location = new Point(3, 21);
            oucTextBoxButton1.Width = 294;
            oucTextBoxButton1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The button is shown here so it can open the save dialog.
            oucTextBoxButton1.button1.Visible = true;
            // The inner control gets the same ids as this prompt.
            oucTextBoxButton1.WizardDTID = pID;
            oucTextBoxButton1.WizardObjectID = pWizardObjectID;
            oucTextBoxButton1.OUCTextBoxChanged += oucTextBoxButton1_OUCTextBoxChanged;
            this.Controls.Add(oucTextBoxButton1);
        }

        private void oucTextBoxButton1_OUCTextBoxChanged(object sender, OUCTextBoxEventArgs e)
        {
            // Text edits raise the same event; only a button click, flagged by ButtonClicked,
            // opens the dialog.
            if (!e.ButtonClicked) return;
            // Removing line breaks turns a multi-line text box value into one name to seed the
            // dialog.
            saveFileDialog1.FileName = oucTextBoxButton1.textBox1.Text.Replace("\r\n", "");
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A cancelled dialog leaves the text as it was.
                oucTextBoxButton1.textBox1.Text = saveFileDialog1.FileName;
            }
        }
    }

    /// <summary> A wizard progress bar under its prompt. </summary>
    public class OUCProgressBar : OUCWizardPrompt
    {
        public Label labelPrompt;
        public ProgressBar progressBar1 = new ProgressBar();

        public OUCProgressBar(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false) : base(pID, pWizardObjectID, AutoScaleModeFont, 46)
        {
            labelPrompt = AddPrompt();
            // At y 21, the bar sits under the 16-pixel label from AddPrompt.
            progressBar1.Location = new Point(3, 21);
            progressBar1.Size = new Size(294, 20);
            progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(progressBar1);
        }
    }
}
