namespace VELVETRO
{
    partial class OUCImagesList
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
            this.SuspendLayout();
            // 
            // OUCImagesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "OUCImagesList";
            this.Size = new System.Drawing.Size(235, 171);
            this.Resize += new System.EventHandler(this.OUCImagesList_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
