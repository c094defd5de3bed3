namespace JaldaDor
{
    partial class FormCashDeskOperationWithImagesParameters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCashDeskOperationWithImagesParameters));
            this.labelPictureHeight1Text = new System.Windows.Forms.Label();
            this.buttonStandard1 = new System.Windows.Forms.Button();
            this.buttonBackgroundColor = new System.Windows.Forms.Button();
            this.buttonIncrease = new System.Windows.Forms.Button();
            this.labelPictureHeight1 = new System.Windows.Forms.Label();
            this.labelLabelHeight1 = new System.Windows.Forms.Label();
            this.labelLabelHeight1Text = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelTileWidth1 = new System.Windows.Forms.Label();
            this.labelTileWidth1Text = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelTileWidth2 = new System.Windows.Forms.Label();
            this.labelTileWidth2Text = new System.Windows.Forms.Label();
            this.labelPictureHeight2Text = new System.Windows.Forms.Label();
            this.buttonStandard2 = new System.Windows.Forms.Button();
            this.labelPictureHeight2 = new System.Windows.Forms.Label();
            this.labelLabelHeight2 = new System.Windows.Forms.Label();
            this.labelLabelHeight2Text = new System.Windows.Forms.Label();
            this.labelStandardButtonHeight = new System.Windows.Forms.Label();
            this.labelStandardButtonHeightText = new System.Windows.Forms.Label();
            this.buttonDecrease = new System.Windows.Forms.Button();
            this.buttonLabelForeColor = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPictureHeight1Text
            // 
            this.labelPictureHeight1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPictureHeight1Text.Location = new System.Drawing.Point(8, 30);
            this.labelPictureHeight1Text.Name = "labelPictureHeight1Text";
            this.labelPictureHeight1Text.Size = new System.Drawing.Size(204, 30);
            this.labelPictureHeight1Text.TabIndex = 2;
            this.labelPictureHeight1Text.Text = "სურათის სიმაღლე: ";
            this.labelPictureHeight1Text.Click += new System.EventHandler(this.labelPictureHeight1Text_Click);
            // 
            // buttonStandard1
            // 
            this.buttonStandard1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStandard1.Location = new System.Drawing.Point(12, 158);
            this.buttonStandard1.Name = "buttonStandard1";
            this.buttonStandard1.Size = new System.Drawing.Size(256, 45);
            this.buttonStandard1.TabIndex = 9;
            this.buttonStandard1.Text = "სტანდარტული პარამეტრები";
            this.buttonStandard1.UseVisualStyleBackColor = true;
            this.buttonStandard1.Click += new System.EventHandler(this.buttonStandard_Click);
            // 
            // buttonBackgroundColor
            // 
            this.buttonBackgroundColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBackgroundColor.Location = new System.Drawing.Point(12, 228);
            this.buttonBackgroundColor.Name = "buttonBackgroundColor";
            this.buttonBackgroundColor.Size = new System.Drawing.Size(256, 38);
            this.buttonBackgroundColor.TabIndex = 10;
            this.buttonBackgroundColor.Text = "პანელის ფონის ფერი";
            this.buttonBackgroundColor.UseVisualStyleBackColor = true;
            this.buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
            // 
            // buttonIncrease
            // 
            this.buttonIncrease.Image = ((System.Drawing.Image)(resources.GetObject("buttonIncrease.Image")));
            this.buttonIncrease.Location = new System.Drawing.Point(737, 50);
            this.buttonIncrease.Name = "buttonIncrease";
            this.buttonIncrease.Size = new System.Drawing.Size(157, 64);
            this.buttonIncrease.TabIndex = 11;
            this.buttonIncrease.UseVisualStyleBackColor = true;
            this.buttonIncrease.Click += new System.EventHandler(this.buttonIncrease_Click);
            // 
            // labelPictureHeight1
            // 
            this.labelPictureHeight1.BackColor = System.Drawing.Color.Blue;
            this.labelPictureHeight1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPictureHeight1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPictureHeight1.ForeColor = System.Drawing.Color.White;
            this.labelPictureHeight1.Location = new System.Drawing.Point(231, 30);
            this.labelPictureHeight1.Name = "labelPictureHeight1";
            this.labelPictureHeight1.Size = new System.Drawing.Size(100, 30);
            this.labelPictureHeight1.TabIndex = 12;
            this.labelPictureHeight1.Text = "60";
            this.labelPictureHeight1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPictureHeight1.Click += new System.EventHandler(this.labelPictureHeight1_Click);
            // 
            // labelLabelHeight1
            // 
            this.labelLabelHeight1.BackColor = System.Drawing.Color.White;
            this.labelLabelHeight1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLabelHeight1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLabelHeight1.ForeColor = System.Drawing.Color.Black;
            this.labelLabelHeight1.Location = new System.Drawing.Point(231, 69);
            this.labelLabelHeight1.Name = "labelLabelHeight1";
            this.labelLabelHeight1.Size = new System.Drawing.Size(100, 30);
            this.labelLabelHeight1.TabIndex = 14;
            this.labelLabelHeight1.Text = "60";
            this.labelLabelHeight1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelLabelHeight1.Click += new System.EventHandler(this.labelLabelHeight1_Click);
            // 
            // labelLabelHeight1Text
            // 
            this.labelLabelHeight1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLabelHeight1Text.Location = new System.Drawing.Point(8, 69);
            this.labelLabelHeight1Text.Name = "labelLabelHeight1Text";
            this.labelLabelHeight1Text.Size = new System.Drawing.Size(204, 30);
            this.labelLabelHeight1Text.TabIndex = 13;
            this.labelLabelHeight1Text.Text = "წარწერის სიმაღლე: ";
            this.labelLabelHeight1Text.Click += new System.EventHandler(this.labelLabelHeight1Text_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelTileWidth1);
            this.groupBox1.Controls.Add(this.labelTileWidth1Text);
            this.groupBox1.Controls.Add(this.labelPictureHeight1Text);
            this.groupBox1.Controls.Add(this.buttonStandard1);
            this.groupBox1.Controls.Add(this.labelPictureHeight1);
            this.groupBox1.Controls.Add(this.labelLabelHeight1);
            this.groupBox1.Controls.Add(this.labelLabelHeight1Text);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(350, 210);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "სასაქონლო სიის პანელი";
            // 
            // labelTileWidth1
            // 
            this.labelTileWidth1.BackColor = System.Drawing.Color.White;
            this.labelTileWidth1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTileWidth1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTileWidth1.ForeColor = System.Drawing.Color.Black;
            this.labelTileWidth1.Location = new System.Drawing.Point(231, 108);
            this.labelTileWidth1.Name = "labelTileWidth1";
            this.labelTileWidth1.Size = new System.Drawing.Size(100, 30);
            this.labelTileWidth1.TabIndex = 17;
            this.labelTileWidth1.Text = "60";
            this.labelTileWidth1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTileWidth1.Click += new System.EventHandler(this.labelTileWidth1_Click);
            // 
            // labelTileWidth1Text
            // 
            this.labelTileWidth1Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTileWidth1Text.Location = new System.Drawing.Point(8, 108);
            this.labelTileWidth1Text.Name = "labelTileWidth1Text";
            this.labelTileWidth1Text.Size = new System.Drawing.Size(204, 30);
            this.labelTileWidth1Text.TabIndex = 16;
            this.labelTileWidth1Text.Text = "ფილის სიგანე: ";
            this.labelTileWidth1Text.Click += new System.EventHandler(this.labelTileWidth1Text_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelTileWidth2);
            this.groupBox2.Controls.Add(this.labelTileWidth2Text);
            this.groupBox2.Controls.Add(this.labelPictureHeight2Text);
            this.groupBox2.Controls.Add(this.buttonStandard2);
            this.groupBox2.Controls.Add(this.labelPictureHeight2);
            this.groupBox2.Controls.Add(this.labelLabelHeight2);
            this.groupBox2.Controls.Add(this.labelLabelHeight2Text);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(381, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(350, 210);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "სასაქონლო ჯგუფების სიის პანელი";
            // 
            // labelTileWidth2
            // 
            this.labelTileWidth2.BackColor = System.Drawing.Color.White;
            this.labelTileWidth2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTileWidth2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTileWidth2.ForeColor = System.Drawing.Color.Black;
            this.labelTileWidth2.Location = new System.Drawing.Point(231, 108);
            this.labelTileWidth2.Name = "labelTileWidth2";
            this.labelTileWidth2.Size = new System.Drawing.Size(100, 30);
            this.labelTileWidth2.TabIndex = 17;
            this.labelTileWidth2.Text = "60";
            this.labelTileWidth2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTileWidth2.Click += new System.EventHandler(this.labelTileWidth2_Click);
            // 
            // labelTileWidth2Text
            // 
            this.labelTileWidth2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTileWidth2Text.Location = new System.Drawing.Point(8, 108);
            this.labelTileWidth2Text.Name = "labelTileWidth2Text";
            this.labelTileWidth2Text.Size = new System.Drawing.Size(204, 30);
            this.labelTileWidth2Text.TabIndex = 16;
            this.labelTileWidth2Text.Text = "ფილის სიგანე: ";
            this.labelTileWidth2Text.Click += new System.EventHandler(this.labelTileWidth2Text_Click);
            // 
            // labelPictureHeight2Text
            // 
            this.labelPictureHeight2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPictureHeight2Text.Location = new System.Drawing.Point(8, 30);
            this.labelPictureHeight2Text.Name = "labelPictureHeight2Text";
            this.labelPictureHeight2Text.Size = new System.Drawing.Size(204, 30);
            this.labelPictureHeight2Text.TabIndex = 2;
            this.labelPictureHeight2Text.Text = "სურათის სიმაღლე: ";
            this.labelPictureHeight2Text.Click += new System.EventHandler(this.labelPictureHeight2Text_Click);
            // 
            // buttonStandard2
            // 
            this.buttonStandard2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStandard2.Location = new System.Drawing.Point(12, 158);
            this.buttonStandard2.Name = "buttonStandard2";
            this.buttonStandard2.Size = new System.Drawing.Size(256, 45);
            this.buttonStandard2.TabIndex = 9;
            this.buttonStandard2.Text = "სტანდარტული პარამეტრები";
            this.buttonStandard2.UseVisualStyleBackColor = true;
            this.buttonStandard2.Click += new System.EventHandler(this.buttonStandard2_Click);
            // 
            // labelPictureHeight2
            // 
            this.labelPictureHeight2.BackColor = System.Drawing.Color.White;
            this.labelPictureHeight2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPictureHeight2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPictureHeight2.ForeColor = System.Drawing.Color.Black;
            this.labelPictureHeight2.Location = new System.Drawing.Point(231, 30);
            this.labelPictureHeight2.Name = "labelPictureHeight2";
            this.labelPictureHeight2.Size = new System.Drawing.Size(100, 30);
            this.labelPictureHeight2.TabIndex = 12;
            this.labelPictureHeight2.Text = "60";
            this.labelPictureHeight2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPictureHeight2.Click += new System.EventHandler(this.labelPictureHeight2_Click);
            // 
            // labelLabelHeight2
            // 
            this.labelLabelHeight2.BackColor = System.Drawing.Color.White;
            this.labelLabelHeight2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLabelHeight2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLabelHeight2.ForeColor = System.Drawing.Color.Black;
            this.labelLabelHeight2.Location = new System.Drawing.Point(231, 69);
            this.labelLabelHeight2.Name = "labelLabelHeight2";
            this.labelLabelHeight2.Size = new System.Drawing.Size(100, 30);
            this.labelLabelHeight2.TabIndex = 14;
            this.labelLabelHeight2.Text = "60";
            this.labelLabelHeight2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelLabelHeight2.Click += new System.EventHandler(this.labelLabelHeight2_Click);
            // 
            // labelLabelHeight2Text
            // 
            this.labelLabelHeight2Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLabelHeight2Text.Location = new System.Drawing.Point(8, 69);
            this.labelLabelHeight2Text.Name = "labelLabelHeight2Text";
            this.labelLabelHeight2Text.Size = new System.Drawing.Size(204, 30);
            this.labelLabelHeight2Text.TabIndex = 13;
            this.labelLabelHeight2Text.Text = "წარწერის სიმაღლე: ";
            this.labelLabelHeight2Text.Click += new System.EventHandler(this.labelLabelHeight2Text_Click);
            // 
            // labelStandardButtonHeight
            // 
            this.labelStandardButtonHeight.BackColor = System.Drawing.Color.White;
            this.labelStandardButtonHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelStandardButtonHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStandardButtonHeight.ForeColor = System.Drawing.Color.Black;
            this.labelStandardButtonHeight.Location = new System.Drawing.Point(368, 282);
            this.labelStandardButtonHeight.Name = "labelStandardButtonHeight";
            this.labelStandardButtonHeight.Size = new System.Drawing.Size(100, 30);
            this.labelStandardButtonHeight.TabIndex = 19;
            this.labelStandardButtonHeight.Text = "60";
            this.labelStandardButtonHeight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelStandardButtonHeight.Click += new System.EventHandler(this.labelStandardButtonHeight_Click);
            // 
            // labelStandardButtonHeightText
            // 
            this.labelStandardButtonHeightText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStandardButtonHeightText.Location = new System.Drawing.Point(20, 282);
            this.labelStandardButtonHeightText.Name = "labelStandardButtonHeightText";
            this.labelStandardButtonHeightText.Size = new System.Drawing.Size(342, 30);
            this.labelStandardButtonHeightText.TabIndex = 18;
            this.labelStandardButtonHeightText.Text = "სტანდარტული ღილაკის სიმაღლე: ";
            this.labelStandardButtonHeightText.Click += new System.EventHandler(this.labelStandardButtonHeightText_Click);
            // 
            // buttonDecrease
            // 
            this.buttonDecrease.Image = ((System.Drawing.Image)(resources.GetObject("buttonDecrease.Image")));
            this.buttonDecrease.Location = new System.Drawing.Point(737, 120);
            this.buttonDecrease.Name = "buttonDecrease";
            this.buttonDecrease.Size = new System.Drawing.Size(157, 64);
            this.buttonDecrease.TabIndex = 20;
            this.buttonDecrease.UseVisualStyleBackColor = true;
            this.buttonDecrease.Click += new System.EventHandler(this.buttonDecrease_Click);
            // 
            // buttonLabelForeColor
            // 
            this.buttonLabelForeColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLabelForeColor.Location = new System.Drawing.Point(283, 228);
            this.buttonLabelForeColor.Name = "buttonLabelForeColor";
            this.buttonLabelForeColor.Size = new System.Drawing.Size(256, 38);
            this.buttonLabelForeColor.TabIndex = 21;
            this.buttonLabelForeColor.Text = "წარწერის ფერი";
            this.buttonLabelForeColor.UseVisualStyleBackColor = true;
            this.buttonLabelForeColor.Click += new System.EventHandler(this.buttonLabelForeColor_Click);
            // 
            // FormCashDeskOperationWithImagesParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 325);
            this.Controls.Add(this.buttonLabelForeColor);
            this.Controls.Add(this.buttonDecrease);
            this.Controls.Add(this.labelStandardButtonHeight);
            this.Controls.Add(this.labelStandardButtonHeightText);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonIncrease);
            this.Controls.Add(this.buttonBackgroundColor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCashDeskOperationWithImagesParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "პარამეტრები";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelPictureHeight1Text;
        private System.Windows.Forms.Button buttonStandard1;
        private System.Windows.Forms.Button buttonBackgroundColor;
        private System.Windows.Forms.Button buttonIncrease;
        private System.Windows.Forms.Label labelPictureHeight1;
        private System.Windows.Forms.Label labelLabelHeight1;
        private System.Windows.Forms.Label labelLabelHeight1Text;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelTileWidth1;
        private System.Windows.Forms.Label labelTileWidth1Text;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelTileWidth2;
        private System.Windows.Forms.Label labelTileWidth2Text;
        private System.Windows.Forms.Label labelPictureHeight2Text;
        private System.Windows.Forms.Button buttonStandard2;
        private System.Windows.Forms.Label labelPictureHeight2;
        private System.Windows.Forms.Label labelLabelHeight2;
        private System.Windows.Forms.Label labelLabelHeight2Text;
        private System.Windows.Forms.Label labelStandardButtonHeight;
        private System.Windows.Forms.Label labelStandardButtonHeightText;
        private System.Windows.Forms.Button buttonDecrease;
        private System.Windows.Forms.Button buttonLabelForeColor;
    }
}
