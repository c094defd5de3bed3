namespace VELVETRO
{
    partial class OUCPeriodPicker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.buttonSplit = new System.Windows.Forms.Button();
            this.SplitCriteria = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(96, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "-";
            this.label1.Visible = false;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(0, 2);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(97, 22);
            this.dateTimePicker1.TabIndex = 0;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            this.dateTimePicker1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker1_KeyDown);
            this.dateTimePicker1.Leave += new System.EventHandler(this.dateTimePicker1_Leave);
            this.dateTimePicker1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dateTimePicker1_PreviewKeyDown);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(100, 2);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(97, 22);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker2_KeyDown_1);
            // 
            // buttonSplit
            // 
            this.buttonSplit.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSplit.FlatAppearance.BorderSize = 0;
            this.buttonSplit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSplit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSplit.Location = new System.Drawing.Point(277, 0);
            this.buttonSplit.Name = "buttonSplit";
            this.buttonSplit.Size = new System.Drawing.Size(133, 26);
            this.buttonSplit.TabIndex = 3;
            this.buttonSplit.Tag = "";
            this.buttonSplit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.buttonSplit, "Split period");
            this.buttonSplit.UseVisualStyleBackColor = false;
            this.buttonSplit.Click += new System.EventHandler(this.button2_Click);
            this.buttonSplit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button2_KeyDown);
            this.buttonSplit.Leave += new System.EventHandler(this.button2_Leave);
            this.buttonSplit.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.button2_PreviewKeyDown);
            // 
            // SplitCriteria
            // 
            this.SplitCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SplitCriteria.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SplitCriteria.Location = new System.Drawing.Point(283, 4);
            this.SplitCriteria.Name = "SplitCriteria";
            this.SplitCriteria.Size = new System.Drawing.Size(122, 18);
            this.SplitCriteria.TabIndex = 9;
            this.SplitCriteria.Visible = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(201, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.TabIndex = 10;
            this.label2.Tag = "- to";
            this.label2.Text = "- to";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Image = global::VELVETRO.Properties.Resources.ThreePoints2;
            this.button1.Location = new System.Drawing.Point(254, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 26);
            this.button1.TabIndex = 2;
            this.button1.Tag = "";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
            // 
            // OUCPeriodPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonSplit);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SplitCriteria);
            this.Name = "OUCPeriodPicker";
            this.Size = new System.Drawing.Size(413, 28);
            this.Leave += new System.EventHandler(this.PeriodPicker_Leave_1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.DateTimePicker dateTimePicker2;
        public System.Windows.Forms.Button buttonSplit;
        public System.Windows.Forms.Label SplitCriteria;
        public System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Label label2;
    }
}
