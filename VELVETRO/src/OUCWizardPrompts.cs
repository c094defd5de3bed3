using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace VELVETRO
{
    /// <summary>
    /// What the wizard's prompt controls share: a required prompt is framed in red, and
    /// AlarmIsReauired flashes the frame.
    /// </summary>
    public class OUCWizardPrompt : UserControl
    {
        public bool VisibleInPage = true;
        public bool HasLocationSizeAnchor;
        protected int WizardDTID;
        protected int WizardObjectID;
        private bool lIsReqiured;
        private bool lAutoScaleModeFont;

        protected void InitPrompt(int pID, int pWizardObjectID, bool IsReqiured, bool AutoScaleModeFont)
        {
            WizardDTID = pID;
            WizardObjectID = pWizardObjectID;
            lIsReqiured = IsReqiured;
            lAutoScaleModeFont = AutoScaleModeFont;
            AutoScaleMode = AutoScaleModeFont ? AutoScaleMode.Font : AutoScaleMode.Inherit;
            BackColor = SystemColors.ControlLight;
            Paint += new PaintEventHandler(OUCWizardPrompt_Paint);
        }

        private void OUCWizardPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont && !HasLocationSizeAnchor && Parent != null && Width != Parent.Width - 15)
                Width = Parent.Width - 15;
            PaintRegtangle(Color.Red, 1);
        }

        public void AlarmIsReauired()
        {
            PaintRegtangle(Color.White, 1);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.White, 3);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(Color.Red, 1);
        }

        private void PaintRegtangle(Color _Color, int PenWidth = 1)
        {
            if (!lIsReqiured) return;
            using (Graphics g = CreateGraphics())
            using (Pen p = new Pen(_Color, PenWidth))
                g.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));
        }

        protected Label NewPrompt()
        {
            Label label = new Label();
            label.Name = "labelPrompt";
            label.Location = new Point(2, 2);
            label.Size = new Size(293, 17);
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(label);
            return label;
        }
    }

    /// <summary>A check box prompt; a change raises OUCCheckBoxPromptChanged.</summary>
    public class OUCCheckBoxPrompt : OUCWizardPrompt
    {
        public CheckBox checkBox1;
        public event OUCCheckBoxPromptEventHandler OUCCheckBoxPromptChanged;

        public OUCCheckBoxPrompt(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, false, AutoScaleModeFont);
            checkBox1 = new CheckBox();
            checkBox1.Location = new Point(2, 2);
            checkBox1.Size = new Size(296, 20);
            checkBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkBox1.CheckedChanged += delegate
            {
                if (OUCCheckBoxPromptChanged != null) OUCCheckBoxPromptChanged(this, new OUCCheckBoxPromptEventArgs(WizardDTID, WizardObjectID));
            };
            Controls.Add(checkBox1);
            Size = new Size(302, 24);
        }
    }

    /// <summary>
    /// Radio buttons, one per item of Items ("first/second/..."); Value is one-based, a change
    /// raises OUCRadioButtonPromptChanged.
    /// </summary>
    public class OUCRadioButtonPrompt : OUCWizardPrompt
    {
        public Label labelPrompt;
        public RadioButton[] RadioButtons;
        public event OUCRadioButtonPromptEventHandler OUCRadioButtonPromptChanged;

        public OUCRadioButtonPrompt(string Items, int Value, int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, IsReqiured, AutoScaleModeFont);
            labelPrompt = NewPrompt();
            string[] texts = (Items ?? "").Split('/');
            RadioButtons = new RadioButton[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                RadioButton radio = new RadioButton();
                radio.Text = texts[i];
                radio.Location = new Point(10, 21 + i * 22);
                radio.Size = new Size(285, 20);
                radio.Checked = i == Value - 1;
                int number = i + 1;
                radio.CheckedChanged += delegate
                {
                    if (radio.Checked && OUCRadioButtonPromptChanged != null)
                        OUCRadioButtonPromptChanged(this, new OUCRadioButtonPromptEventArgs(WizardDTID, WizardObjectID, number));
                };
                RadioButtons[i] = radio;
                Controls.Add(radio);
            }
            Size = new Size(302, 23 + texts.Length * 22);
        }
    }

    /// <summary>A button prompt; a click raises OUCButtonClick.</summary>
    public class OUCButton : OUCWizardPrompt
    {
        public Button button1;
        public event OUCButtonEventHandler OUCButtonClick;

        public OUCButton(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, false, AutoScaleModeFont);
            button1 = new Button();
            button1.Dock = DockStyle.Fill;
            button1.Click += delegate
            {
                if (OUCButtonClick != null) OUCButtonClick(this, new OUCButtonEventArgs(WizardDTID, WizardObjectID));
            };
            Controls.Add(button1);
            Size = new Size(302, 26);
        }
    }

    /// <summary>The wizard's text: a read-only rich text box without a border.</summary>
    public class OUCRichTextBox : OUCWizardPrompt
    {
        public RichTextBox richTextBox1;

        public OUCRichTextBox(bool AutoScaleModeFont = false)
        {
            InitPrompt(0, 0, false, AutoScaleModeFont);
            BackColor = Color.Transparent;
            richTextBox1 = new RichTextBox();
            richTextBox1.Dock = DockStyle.Fill;
            richTextBox1.ReadOnly = true;
            richTextBox1.BorderStyle = BorderStyle.None;
            richTextBox1.BackColor = SystemColors.Control;
            Controls.Add(richTextBox1);
            Size = new Size(302, 23);
        }
    }

    /// <summary>A progress bar under its prompt.</summary>
    public class OUCProgressBar : OUCWizardPrompt
    {
        public Label labelPrompt;
        public ProgressBar progressBar1;

        public OUCProgressBar(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, false, AutoScaleModeFont);
            labelPrompt = NewPrompt();
            progressBar1 = new ProgressBar();
            progressBar1.Location = new Point(2, 22);
            progressBar1.Size = new Size(296, 20);
            progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(progressBar1);
            Size = new Size(302, 46);
        }
    }

    /// <summary>A file name to save to, with a button that opens the save dialog (FileFilter).</summary>
    public class OUCSaveFileDialogPrompt : OUCWizardPrompt
    {
        public Label labelPrompt;
        public OUCTextBoxButton oucTextBoxButton1;
        private string lFileFilter;

        public OUCSaveFileDialogPrompt(int pID = 0, int pWizardObjectID = 0, bool IsReqiured = false, string FileFilter = "", bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, IsReqiured, AutoScaleModeFont);
            lFileFilter = FileFilter;
            labelPrompt = NewPrompt();
            oucTextBoxButton1 = new OUCTextBoxButton();
            oucTextBoxButton1.Location = new Point(2, 22);
            oucTextBoxButton1.Size = new Size(296, 22);
            oucTextBoxButton1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            oucTextBoxButton1.WizardDTID = pID;
            oucTextBoxButton1.WizardObjectID = pWizardObjectID;
            oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(oucTextBoxButton1_OUCTextBoxChanged);
            Controls.Add(oucTextBoxButton1);
            Size = new Size(302, 46);
        }

        private void oucTextBoxButton1_OUCTextBoxChanged(object sender, OUCTextBoxEventArgs e)
        {
            if (!e.ButtonClicked) return;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = lFileFilter;
            saveFileDialog1.FileName = oucTextBoxButton1.textBox1.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                oucTextBoxButton1.textBox1.Text = saveFileDialog1.FileName;
        }
    }

    /// <summary>A chart the wizard fills with series.</summary>
    public class OUCChartPrompt : OUCWizardPrompt
    {
        public Chart chart1;
        public new int WizardDTID { get { return base.WizardDTID; } set { base.WizardDTID = value; } }

        public OUCChartPrompt(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitPrompt(pID, pWizardObjectID, false, AutoScaleModeFont);
            chart1 = new Chart();
            chart1.ChartAreas.Add(new ChartArea("ChartArea1"));
            chart1.Dock = DockStyle.Fill;
            Controls.Add(chart1);
            Size = new Size(302, 250);
        }
    }
}
