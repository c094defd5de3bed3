namespace VELVETRO
{
    partial class OUCDocumentPicker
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonShow = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.buttonShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonShow.FlatAppearance.BorderSize = 0;
            this.buttonShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonShow.Image = global::VELVETRO.Properties.Resources.Lupa;
            this.buttonShow.Location = new System.Drawing.Point(24, 1);
            this.buttonShow.Margin = new System.Windows.Forms.Padding(0);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(23, 23);
            this.buttonShow.TabIndex = 5;
            this.buttonShow.TabStop = false;
            this.buttonShow.Tag = "Show document in default document reader";
            this.buttonShow.UseVisualStyleBackColor = false;
            this.buttonShow.Click += new System.EventHandler(this.button1_Click);
            this.buttonShow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
            this.buttonShow.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonShow_PreviewKeyDown);
            this.buttonClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonClear.FlatAppearance.BorderSize = 0;
            this.buttonClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClear.Image = global::VELVETRO.Properties.Resources.DocumentDelete;
            this.buttonClear.Location = new System.Drawing.Point(47, 1);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(23, 23);
            this.buttonClear.TabIndex = 6;
            this.buttonClear.TabStop = false;
            this.buttonClear.Tag = "Clear document";
            this.buttonClear.UseVisualStyleBackColor = false;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.buttonClear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonClear_KeyDown);
            this.buttonClear.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonClear_PreviewKeyDown);
            this.buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonOpen.FlatAppearance.BorderSize = 0;
            this.buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpen.Image = global::VELVETRO.Properties.Resources.Open;
            this.buttonOpen.Location = new System.Drawing.Point(1, 1);
            this.buttonOpen.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(23, 23);
            this.buttonOpen.TabIndex = 4;
            this.buttonOpen.TabStop = false;
            this.buttonOpen.Tag = "Get document from file";
            this.buttonOpen.UseVisualStyleBackColor = false;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            this.buttonOpen.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonOpen_KeyDown);
            this.buttonOpen.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonOpen_PreviewKeyDown);
            this.openFileDialog1.FileName = "openFileDialog1";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonShow);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonOpen);
            this.Name = "OUCDocumentPicker";
            this.Size = new System.Drawing.Size(124, 26);
            this.Leave += new System.EventHandler(this.OUCDocumentPicker_Leave);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Button buttonShow;
        public System.Windows.Forms.Button buttonClear;
        public System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
