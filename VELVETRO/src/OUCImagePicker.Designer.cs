namespace VELVETRO
{
    partial class OUCImagePicker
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
            this.buttonShow = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // buttonShow
            // 
            this.buttonShow.BackColor = System.Drawing.Color.White;
            this.buttonShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonShow.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.buttonShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonShow.Image = global::VELVETRO.Properties.Resources.Save;
            this.buttonShow.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonShow.Location = new System.Drawing.Point(24, 1);
            this.buttonShow.Margin = new System.Windows.Forms.Padding(0);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(24, 24);
            this.buttonShow.TabIndex = 1;
            this.buttonShow.TabStop = false;
            this.buttonShow.Tag = "Save image to file";
            this.buttonShow.UseVisualStyleBackColor = false;
            this.buttonShow.Click += new System.EventHandler(this.button1_Click);
            this.buttonShow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
            this.buttonShow.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.button1_PreviewKeyDown);
            // 
            // buttonClear
            // 
            this.buttonClear.BackColor = System.Drawing.Color.White;
            this.buttonClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonClear.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.buttonClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClear.Image = global::VELVETRO.Properties.Resources.x_transp2;
            this.buttonClear.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonClear.Location = new System.Drawing.Point(47, 1);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(24, 24);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.TabStop = false;
            this.buttonClear.Tag = "Clear image";
            this.buttonClear.UseVisualStyleBackColor = false;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.buttonClear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonClear_KeyDown);
            this.buttonClear.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonClear_PreviewKeyDown);
            // 
            // buttonOpen
            // 
            this.buttonOpen.BackColor = System.Drawing.Color.White;
            this.buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonOpen.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpen.Image = global::VELVETRO.Properties.Resources.Open;
            this.buttonOpen.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonOpen.Location = new System.Drawing.Point(1, 1);
            this.buttonOpen.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(24, 24);
            this.buttonOpen.TabIndex = 0;
            this.buttonOpen.TabStop = false;
            this.buttonOpen.Tag = "Get image from file";
            this.buttonOpen.UseVisualStyleBackColor = false;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            this.buttonOpen.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonOpen_KeyDown);
            this.buttonOpen.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.buttonOpen_PreviewKeyDown);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // OUCImagePicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.buttonShow);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonOpen);
            this.Name = "OUCImagePicker";
            this.Size = new System.Drawing.Size(77, 28);
            this.Load += new System.EventHandler(this.OUCImagePicker_Load);
            this.Enter += new System.EventHandler(this.OUCImagePicker_Enter);
            this.Leave += new System.EventHandler(this.OUCImagePicker_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.OUCImagePicker_Validating);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button buttonShow;
        public System.Windows.Forms.Button buttonClear;
        public System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
