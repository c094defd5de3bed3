namespace JaldaDor
{
    partial class FormCashDeskOperationWithImages
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCashDeskOperationWithImages));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonForward = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.labelBarCode = new System.Windows.Forms.Label();
            this.buttonNumericKeyboardForBarCode = new System.Windows.Forms.Button();
            this.buttonParameters = new System.Windows.Forms.Button();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.labelTransactionDate = new System.Windows.Forms.Label();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelTotalAmount = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.textBoxBarCode = new System.Windows.Forms.TextBox();
            this.oucImagesList1 = new VELVETRO.OUCImagesList();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.oucImagesList2 = new VELVETRO.OUCImagesList();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(858, 458);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(155, 44);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "შეწყვეტა";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonForward
            // 
            this.buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonForward.Location = new System.Drawing.Point(693, 458);
            this.buttonForward.Name = "buttonForward";
            this.buttonForward.Size = new System.Drawing.Size(159, 44);
            this.buttonForward.TabIndex = 9;
            this.buttonForward.Text = "გადახდა";
            this.buttonForward.UseVisualStyleBackColor = true;
            this.buttonForward.Click += new System.EventHandler(this.buttonForward_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(7, 10);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.labelBarCode);
            this.splitContainer1.Panel1.Controls.Add(this.buttonNumericKeyboardForBarCode);
            this.splitContainer1.Panel1.Controls.Add(this.buttonParameters);
            this.splitContainer1.Panel1.Controls.Add(this.dataTreeGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.dateTimePickerTransactionDate);
            this.splitContainer1.Panel1.Controls.Add(this.labelTransactionDate);
            this.splitContainer1.Panel1.Controls.Add(this.labelAmount);
            this.splitContainer1.Panel1.Controls.Add(this.labelTotalAmount);
            this.splitContainer1.Panel1.Controls.Add(this.buttonDelete);
            this.splitContainer1.Panel1.Controls.Add(this.textBoxBarCode);
            this.splitContainer1.Panel1MinSize = 650;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.oucImagesList1);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(1012, 279);
            this.splitContainer1.SplitterDistance = 688;
            this.splitContainer1.TabIndex = 8;
            // 
            // labelBarCode
            // 
            this.labelBarCode.AutoSize = true;
            this.labelBarCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBarCode.Location = new System.Drawing.Point(6, 48);
            this.labelBarCode.Name = "labelBarCode";
            this.labelBarCode.Size = new System.Drawing.Size(82, 16);
            this.labelBarCode.TabIndex = 10;
            this.labelBarCode.Text = "შტრიხკოდი";
            // 
            // buttonNumericKeyboardForBarCode
            // 
            this.buttonNumericKeyboardForBarCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNumericKeyboardForBarCode.Location = new System.Drawing.Point(170, 66);
            this.buttonNumericKeyboardForBarCode.Name = "buttonNumericKeyboardForBarCode";
            this.buttonNumericKeyboardForBarCode.Size = new System.Drawing.Size(36, 24);
            this.buttonNumericKeyboardForBarCode.TabIndex = 9;
            this.buttonNumericKeyboardForBarCode.Text = "...";
            this.buttonNumericKeyboardForBarCode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonNumericKeyboardForBarCode.UseVisualStyleBackColor = true;
            this.buttonNumericKeyboardForBarCode.Click += new System.EventHandler(this.buttonNumericKeyboardForBarCode_Click);
            // 
            // buttonParameters
            // 
            this.buttonParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonParameters.Image = ((System.Drawing.Image)(resources.GetObject("buttonParameters.Image")));
            this.buttonParameters.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonParameters.Location = new System.Drawing.Point(534, 4);
            this.buttonParameters.Name = "buttonParameters";
            this.buttonParameters.Size = new System.Drawing.Size(149, 44);
            this.buttonParameters.TabIndex = 8;
            this.buttonParameters.Text = "პარამეტრები";
            this.buttonParameters.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonParameters.UseVisualStyleBackColor = true;
            this.buttonParameters.Click += new System.EventHandler(this.buttonParameters_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.DimGray;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 101);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(683, 173);
            this.dataTreeGridView1.TabIndex = 7;
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.CellMouseClick += new System.Windows.Forms.MouseEventHandler(this.dataTreeGridView1_CellMouseClick);
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dateTimePickerTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTransactionDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(155, 18);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(151, 22);
            this.dateTimePickerTransactionDate.TabIndex = 6;
            // 
            // labelTransactionDate
            // 
            this.labelTransactionDate.AutoSize = true;
            this.labelTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTransactionDate.Location = new System.Drawing.Point(6, 18);
            this.labelTransactionDate.Name = "labelTransactionDate";
            this.labelTransactionDate.Size = new System.Drawing.Size(132, 16);
            this.labelTransactionDate.TabIndex = 5;
            this.labelTransactionDate.Text = "ოპერაციის თარიღი";
            // 
            // labelAmount
            // 
            this.labelAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAmount.Location = new System.Drawing.Point(583, 54);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(85, 29);
            this.labelAmount.TabIndex = 4;
            this.labelAmount.Text = "0";
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotalAmount
            // 
            this.labelTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotalAmount.Location = new System.Drawing.Point(421, 54);
            this.labelTotalAmount.Name = "labelTotalAmount";
            this.labelTotalAmount.Size = new System.Drawing.Size(134, 29);
            this.labelTotalAmount.TabIndex = 3;
            this.labelTotalAmount.Text = "სულ თანხა:";
            this.labelTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDelete.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(220, 54);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(151, 44);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "წაშალე";
            this.buttonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // textBoxBarCode
            // 
            this.textBoxBarCode.Location = new System.Drawing.Point(9, 67);
            this.textBoxBarCode.Name = "textBoxBarCode";
            this.textBoxBarCode.Size = new System.Drawing.Size(155, 20);
            this.textBoxBarCode.TabIndex = 1;
            this.textBoxBarCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBarCode_KeyPress);
            // 
            // oucImagesList1
            // 
            this.oucImagesList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.oucImagesList1.AutoScroll = true;
            this.oucImagesList1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.oucImagesList1.BackColor = System.Drawing.Color.DimGray;
            this.oucImagesList1.HorizontalSpacing = 10;
            this.oucImagesList1.LabelForeColor = System.Drawing.Color.White;
            this.oucImagesList1.LabelHeight = 62;
            this.oucImagesList1.Location = new System.Drawing.Point(3, 3);
            this.oucImagesList1.Name = "oucImagesList1";
            this.oucImagesList1.PictureHeight = 60;
            this.oucImagesList1.Size = new System.Drawing.Size(310, 271);
            this.oucImagesList1.TabIndex = 0;
            this.oucImagesList1.TileWidth = 62;
            this.oucImagesList1.VerticalSpacing = 10;
            this.oucImagesList1.TileClicked += new System.EventHandler(this.oucImagesList1_TileClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.oucImagesList2);
            this.groupBox1.Location = new System.Drawing.Point(11, 295);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1012, 157);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "სასაქონლო ჯგუფები";
            // 
            // oucImagesList2
            // 
            this.oucImagesList2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.oucImagesList2.AutoScroll = true;
            this.oucImagesList2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.oucImagesList2.BackColor = System.Drawing.Color.DimGray;
            this.oucImagesList2.HorizontalSpacing = 10;
            this.oucImagesList2.LabelForeColor = System.Drawing.Color.White;
            this.oucImagesList2.LabelHeight = 62;
            this.oucImagesList2.Location = new System.Drawing.Point(5, 19);
            this.oucImagesList2.Name = "oucImagesList2";
            this.oucImagesList2.PictureHeight = 60;
            this.oucImagesList2.Size = new System.Drawing.Size(1001, 120);
            this.oucImagesList2.TabIndex = 1;
            this.oucImagesList2.TileWidth = 62;
            this.oucImagesList2.VerticalSpacing = 10;
            this.oucImagesList2.TileClicked += new System.EventHandler(this.oucImagesList2_TileClicked);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(250, 250);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FormCashDeskOperationWithImages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1026, 510);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonForward);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCashDeskOperationWithImages";
            this.Text = "Retail sale (touch screen)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCashDeskOperationWithImages_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCashDeskOperationWithImages_FormClosed);
            this.Load += new System.EventHandler(this.FormCashDeskOperationWithImages_Load);
            this.Shown += new System.EventHandler(this.FormCashDeskOperationWithImages_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonForward;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.Label labelTransactionDate;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.Label labelTotalAmount;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.TextBox textBoxBarCode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private VELVETRO.OUCImagesList oucImagesList1;
        private VELVETRO.OUCImagesList oucImagesList2;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonParameters;
        private System.Windows.Forms.Button buttonNumericKeyboardForBarCode;
        private System.Windows.Forms.Label labelBarCode;

    }
}
