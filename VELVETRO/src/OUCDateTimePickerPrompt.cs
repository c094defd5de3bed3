/*
 * Pairs a bold caption label with an OUCDateTimePicker in one control. The constructor passes its
 * ID arguments to the inner picker so its events carry them, and can switch the control to
 * font-based scaling. With font scaling on, each Paint copies the control's font to the inner
 * DateTimePicker and, unless HasLocationSizeAnchor is set, sets the width to the parent's width
 * less 15 pixels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCDateTimePickerPrompt : UserControl
    {
        // Do not set this value directly. Use VisibilePagesID array in the page
        public bool VisibleInPage = true;

        /// <summary>
        /// Set once in the constructor and read on every Paint.
        /// </summary>
        bool lAutoScaleModeFont = false;
        public bool HasLocationSizeAnchor = false;

        private System.ComponentModel.IContainer components = null;
        public Label labelPrompt;
        public OUCDateTimePicker oucDateTimePicker1;

        public OUCDateTimePickerPrompt(int pID = 0, int pWizardObjectID = 0, bool AutoScaleModeFont = false)
        {
            InitializeComponent();

            lAutoScaleModeFont = AutoScaleModeFont;
            // With the default false, AutoScaleMode stays Inherit as set in InitializeComponent.
            if (lAutoScaleModeFont)
                this.AutoScaleMode = AutoScaleMode.Font;

            oucDateTimePicker1.WizardDTID = pID;
            oucDateTimePicker1.WizardObjectID = pWizardObjectID;
        }

        private void OUCDateTimePickerPrompt_Paint(object sender, PaintEventArgs e)
        {
            if (lAutoScaleModeFont)
            {
                oucDateTimePicker1.dateTimePicker1.Font = this.Font;
                // nese nuk ka size location ne dizenj deshirojme permasen brenda ne patesh ose kontrol qe e panelizon
                if (!HasLocationSizeAnchor)
                    this.Width = this.Parent.Width - 15;  // i zbrasim disa txt ne fund
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelPrompt = new Label();
            this.oucDateTimePicker1 = new OUCDateTimePicker();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.labelPrompt.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelPrompt.Location = new Point(5, 1);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new Size(293, 17);
            this.labelPrompt.TabIndex = 5;
            // 
            // oucDateTimePicker1
            // 
            this.oucDateTimePicker1.BackColor = Color.White;
            this.oucDateTimePicker1.DateTimePickerChanged = null;
            this.oucDateTimePicker1.Location = new Point(2, 20);
            this.oucDateTimePicker1.Name = "oucDateTimePicker1";
            this.oucDateTimePicker1.Size = new Size(162, 23);
            this.oucDateTimePicker1.TabIndex = 6;
            // 
            // OUCDateTimePickerPrompt
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = SystemColors.ControlLight;
            this.Controls.Add(this.oucDateTimePicker1);
            this.Controls.Add(this.labelPrompt);
            this.Name = "OUCDateTimePickerPrompt";
            this.Size = new Size(302, 46);
            this.Paint += new PaintEventHandler(this.OUCDateTimePickerPrompt_Paint);
            this.ResumeLayout(false);
        }
    }
}
