namespace JaldaDor
{
    partial class FormCashDeskOperationPayment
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
            this.label1 = new System.Windows.Forms.Label();
            this.labelAmount = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonByCard = new System.Windows.Forms.RadioButton();
            this.radioButtonByCash = new System.Windows.Forms.RadioButton();
            this.labelByCash = new System.Windows.Forms.Label();
            this.textBoxByCash = new System.Windows.Forms.TextBox();
            this.labelByCard = new System.Windows.Forms.Label();
            this.textBoxByCard = new System.Windows.Forms.TextBox();
            this.labelMessage2 = new System.Windows.Forms.Label();
            this.labelMessage1 = new System.Windows.Forms.Label();
            this.labelMessage4 = new System.Windows.Forms.Label();
            this.labelMessage3 = new System.Windows.Forms.Label();
            this.labelMessage6 = new System.Windows.Forms.Label();
            this.labelMessage5 = new System.Windows.Forms.Label();
            this.labelTerminals = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBackward = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.labelBuyer = new System.Windows.Forms.Label();
            this.labelBuyerName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.labelComment = new System.Windows.Forms.Label();
            this.oucComboButtonBuyerCode = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.textBoxPayedCash = new System.Windows.Forms.TextBox();
            this.labelPayedByCash = new System.Windows.Forms.Label();
            this.labelMessage24 = new System.Windows.Forms.Label();
            this.labelMessage23 = new System.Windows.Forms.Label();
            this.labelMessage22 = new System.Windows.Forms.Label();
            this.labelMessage21 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "გადასახდელი თანხა: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAmount
            // 
            this.labelAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAmount.Location = new System.Drawing.Point(188, 5);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(77, 29);
            this.labelAmount.TabIndex = 1;
            this.labelAmount.Text = "0";
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonByCard);
            this.groupBox1.Controls.Add(this.radioButtonByCash);
            this.groupBox1.Location = new System.Drawing.Point(13, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(151, 78);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonByCard
            // 
            this.radioButtonByCard.AutoSize = true;
            this.radioButtonByCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonByCard.Location = new System.Drawing.Point(7, 44);
            this.radioButtonByCard.Name = "radioButtonByCard";
            this.radioButtonByCard.Size = new System.Drawing.Size(88, 20);
            this.radioButtonByCard.TabIndex = 1;
            this.radioButtonByCard.Text = "უნაღდო";
            this.radioButtonByCard.UseVisualStyleBackColor = true;
            this.radioButtonByCard.CheckedChanged += new System.EventHandler(this.radioButtonByCard_CheckedChanged);
            // 
            // radioButtonByCash
            // 
            this.radioButtonByCash.AutoSize = true;
            this.radioButtonByCash.Checked = true;
            this.radioButtonByCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonByCash.Location = new System.Drawing.Point(7, 20);
            this.radioButtonByCash.Name = "radioButtonByCash";
            this.radioButtonByCash.Size = new System.Drawing.Size(75, 20);
            this.radioButtonByCash.TabIndex = 0;
            this.radioButtonByCash.TabStop = true;
            this.radioButtonByCash.Text = "ნაღდი";
            this.radioButtonByCash.UseVisualStyleBackColor = true;
            this.radioButtonByCash.CheckedChanged += new System.EventHandler(this.radioButtonByCash_CheckedChanged);
            // 
            // labelByCash
            // 
            this.labelByCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelByCash.Location = new System.Drawing.Point(17, 122);
            this.labelByCash.Name = "labelByCash";
            this.labelByCash.Size = new System.Drawing.Size(96, 29);
            this.labelByCash.TabIndex = 3;
            this.labelByCash.Text = "ნაღდი";
            this.labelByCash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxByCash
            // 
            this.textBoxByCash.BackColor = System.Drawing.Color.White;
            this.textBoxByCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxByCash.Location = new System.Drawing.Point(13, 154);
            this.textBoxByCash.Name = "textBoxByCash";
            this.textBoxByCash.ReadOnly = true;
            this.textBoxByCash.Size = new System.Drawing.Size(100, 22);
            this.textBoxByCash.TabIndex = 4;
            this.textBoxByCash.Text = "0";
            this.textBoxByCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxByCash.Click += new System.EventHandler(this.textBoxByCash_Click);
            this.textBoxByCash.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxByCash_MouseClick);
            this.textBoxByCash.Enter += new System.EventHandler(this.textBoxByCash_Enter);
            // 
            // labelByCard
            // 
            this.labelByCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelByCard.Location = new System.Drawing.Point(13, 181);
            this.labelByCard.Name = "labelByCard";
            this.labelByCard.Size = new System.Drawing.Size(100, 29);
            this.labelByCard.TabIndex = 5;
            this.labelByCard.Text = "უნაღდო";
            this.labelByCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxByCard
            // 
            this.textBoxByCard.BackColor = System.Drawing.Color.White;
            this.textBoxByCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxByCard.Location = new System.Drawing.Point(13, 219);
            this.textBoxByCard.Name = "textBoxByCard";
            this.textBoxByCard.ReadOnly = true;
            this.textBoxByCard.Size = new System.Drawing.Size(100, 22);
            this.textBoxByCard.TabIndex = 6;
            this.textBoxByCard.Text = "0";
            this.textBoxByCard.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxByCard.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxByCard_MouseClick);
            this.textBoxByCard.Enter += new System.EventHandler(this.textBoxByCash_Leave);
            // 
            // labelMessage2
            // 
            this.labelMessage2.AutoSize = true;
            this.labelMessage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage2.Location = new System.Drawing.Point(198, 250);
            this.labelMessage2.Name = "labelMessage2";
            this.labelMessage2.Size = new System.Drawing.Size(14, 13);
            this.labelMessage2.TabIndex = 8;
            this.labelMessage2.Text = "0";
            this.labelMessage2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage2.Visible = false;
            // 
            // labelMessage1
            // 
            this.labelMessage1.AutoSize = true;
            this.labelMessage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage1.Location = new System.Drawing.Point(11, 250);
            this.labelMessage1.Name = "labelMessage1";
            this.labelMessage1.Size = new System.Drawing.Size(152, 16);
            this.labelMessage1.TabIndex = 7;
            this.labelMessage1.Text = "გადასახდელი თანხა: ";
            this.labelMessage1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage1.Visible = false;
            // 
            // labelMessage4
            // 
            this.labelMessage4.AutoSize = true;
            this.labelMessage4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage4.Location = new System.Drawing.Point(422, 250);
            this.labelMessage4.Name = "labelMessage4";
            this.labelMessage4.Size = new System.Drawing.Size(14, 13);
            this.labelMessage4.TabIndex = 10;
            this.labelMessage4.Text = "0";
            this.labelMessage4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage4.Visible = false;
            // 
            // labelMessage3
            // 
            this.labelMessage3.AutoSize = true;
            this.labelMessage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage3.ForeColor = System.Drawing.Color.Black;
            this.labelMessage3.Location = new System.Drawing.Point(281, 250);
            this.labelMessage3.Name = "labelMessage3";
            this.labelMessage3.Size = new System.Drawing.Size(94, 16);
            this.labelMessage3.TabIndex = 9;
            this.labelMessage3.Text = "გადახდილი: ";
            this.labelMessage3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage3.Visible = false;
            // 
            // labelMessage6
            // 
            this.labelMessage6.AutoSize = true;
            this.labelMessage6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage6.Location = new System.Drawing.Point(586, 250);
            this.labelMessage6.Name = "labelMessage6";
            this.labelMessage6.Size = new System.Drawing.Size(14, 13);
            this.labelMessage6.TabIndex = 12;
            this.labelMessage6.Text = "0";
            this.labelMessage6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage6.Visible = false;
            // 
            // labelMessage5
            // 
            this.labelMessage5.AutoSize = true;
            this.labelMessage5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage5.Location = new System.Drawing.Point(505, 250);
            this.labelMessage5.Name = "labelMessage5";
            this.labelMessage5.Size = new System.Drawing.Size(59, 16);
            this.labelMessage5.TabIndex = 11;
            this.labelMessage5.Text = "ხურდა: ";
            this.labelMessage5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage5.Visible = false;
            // 
            // labelTerminals
            // 
            this.labelTerminals.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTerminals.Location = new System.Drawing.Point(17, 365);
            this.labelTerminals.Name = "labelTerminals";
            this.labelTerminals.Size = new System.Drawing.Size(352, 29);
            this.labelTerminals.TabIndex = 13;
            this.labelTerminals.Text = "ტერმინალით გადასახდელი თანხები";
            this.labelTerminals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(773, 569);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(91, 44);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "უარი";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonBackward
            // 
            this.buttonBackward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBackward.Location = new System.Drawing.Point(479, 568);
            this.buttonBackward.Name = "buttonBackward";
            this.buttonBackward.Size = new System.Drawing.Size(101, 44);
            this.buttonBackward.TabIndex = 15;
            this.buttonBackward.Text = "<< უკან";
            this.buttonBackward.UseVisualStyleBackColor = true;
            this.buttonBackward.Click += new System.EventHandler(this.buttonBackward_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.Location = new System.Drawing.Point(605, 569);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(138, 44);
            this.buttonFinish.TabIndex = 17;
            this.buttonFinish.Text = "შევინახოთ";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // labelBuyer
            // 
            this.labelBuyer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelBuyer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBuyer.Location = new System.Drawing.Point(22, 555);
            this.labelBuyer.Name = "labelBuyer";
            this.labelBuyer.Size = new System.Drawing.Size(142, 32);
            this.labelBuyer.TabIndex = 19;
            this.labelBuyer.Text = "მყიდველი";
            this.labelBuyer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBuyer.Visible = false;
            // 
            // labelBuyerName
            // 
            this.labelBuyerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBuyerName.Location = new System.Drawing.Point(170, 584);
            this.labelBuyerName.Name = "labelBuyerName";
            this.labelBuyerName.Size = new System.Drawing.Size(290, 29);
            this.labelBuyerName.TabIndex = 20;
            this.labelBuyerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBuyerName.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dataTreeGridView1, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(15, 392);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(849, 122);
            this.tableLayoutPanel1.TabIndex = 21;
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(849, 122);
            this.dataTreeGridView1.TabIndex = 22;
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.CellMouseClick += new System.Windows.Forms.MouseEventHandler(this.dataTreeGridView1_CellMouseClick);
            // 
            // labelComment
            // 
            this.labelComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComment.Location = new System.Drawing.Point(21, 523);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(109, 32);
            this.labelComment.TabIndex = 20;
            this.labelComment.Text = "კომენტარი";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelComment.Visible = false;
            // 
            // oucComboButtonBuyerCode
            // 
            this.oucComboButtonBuyerCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.oucComboButtonBuyerCode.BackColor = System.Drawing.Color.White;
            this.oucComboButtonBuyerCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBuyerCode.Location = new System.Drawing.Point(20, 587);
            this.oucComboButtonBuyerCode.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBuyerCode.Multiline = false;
            this.oucComboButtonBuyerCode.Name = "oucComboButtonBuyerCode";
            this.oucComboButtonBuyerCode.Size = new System.Drawing.Size(145, 23);
            this.oucComboButtonBuyerCode.TabIndex = 18;
            this.oucComboButtonBuyerCode.Tag = "";
            this.oucComboButtonBuyerCode.Visible = false;
            this.oucComboButtonBuyerCode.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBuyerCode_OUCComboButtonChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(143, 528);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(721, 23);
            this.oucComboButtonComment.TabIndex = 22;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.Visible = false;
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // textBoxPayedCash
            // 
            this.textBoxPayedCash.BackColor = System.Drawing.Color.White;
            this.textBoxPayedCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPayedCash.Location = new System.Drawing.Point(15, 306);
            this.textBoxPayedCash.Name = "textBoxPayedCash";
            this.textBoxPayedCash.ReadOnly = true;
            this.textBoxPayedCash.Size = new System.Drawing.Size(100, 22);
            this.textBoxPayedCash.TabIndex = 24;
            this.textBoxPayedCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxPayedCash.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxPayedCash_MouseClick);
            // 
            // labelPayedByCash
            // 
            this.labelPayedByCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPayedByCash.Location = new System.Drawing.Point(13, 274);
            this.labelPayedByCash.Name = "labelPayedByCash";
            this.labelPayedByCash.Size = new System.Drawing.Size(124, 29);
            this.labelPayedByCash.TabIndex = 23;
            this.labelPayedByCash.Text = "მიღებული ნაღდი";
            this.labelPayedByCash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMessage24
            // 
            this.labelMessage24.AutoSize = true;
            this.labelMessage24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage24.Location = new System.Drawing.Point(428, 337);
            this.labelMessage24.Name = "labelMessage24";
            this.labelMessage24.Size = new System.Drawing.Size(14, 13);
            this.labelMessage24.TabIndex = 28;
            this.labelMessage24.Text = "0";
            this.labelMessage24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage24.Visible = false;
            // 
            // labelMessage23
            // 
            this.labelMessage23.AutoSize = true;
            this.labelMessage23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage23.ForeColor = System.Drawing.Color.Black;
            this.labelMessage23.Location = new System.Drawing.Point(287, 337);
            this.labelMessage23.Name = "labelMessage23";
            this.labelMessage23.Size = new System.Drawing.Size(94, 16);
            this.labelMessage23.TabIndex = 27;
            this.labelMessage23.Text = "გადახდილი: ";
            this.labelMessage23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage23.Visible = false;
            // 
            // labelMessage22
            // 
            this.labelMessage22.AutoSize = true;
            this.labelMessage22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage22.Location = new System.Drawing.Point(204, 337);
            this.labelMessage22.Name = "labelMessage22";
            this.labelMessage22.Size = new System.Drawing.Size(14, 13);
            this.labelMessage22.TabIndex = 26;
            this.labelMessage22.Text = "0";
            this.labelMessage22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage22.Visible = false;
            // 
            // labelMessage21
            // 
            this.labelMessage21.AutoSize = true;
            this.labelMessage21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage21.Location = new System.Drawing.Point(17, 337);
            this.labelMessage21.Name = "labelMessage21";
            this.labelMessage21.Size = new System.Drawing.Size(152, 16);
            this.labelMessage21.TabIndex = 25;
            this.labelMessage21.Text = "გადასახდელი თანხა: ";
            this.labelMessage21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMessage21.Visible = false;
            // 
            // FormCashDeskOperationPayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 619);
            this.Controls.Add(this.labelMessage24);
            this.Controls.Add(this.labelMessage23);
            this.Controls.Add(this.labelMessage22);
            this.Controls.Add(this.labelMessage21);
            this.Controls.Add(this.textBoxPayedCash);
            this.Controls.Add(this.labelPayedByCash);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.labelBuyerName);
            this.Controls.Add(this.labelBuyer);
            this.Controls.Add(this.oucComboButtonBuyerCode);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonBackward);
            this.Controls.Add(this.labelTerminals);
            this.Controls.Add(this.labelMessage6);
            this.Controls.Add(this.labelMessage5);
            this.Controls.Add(this.labelMessage4);
            this.Controls.Add(this.labelMessage3);
            this.Controls.Add(this.labelMessage2);
            this.Controls.Add(this.labelMessage1);
            this.Controls.Add(this.textBoxByCard);
            this.Controls.Add(this.labelByCard);
            this.Controls.Add(this.textBoxByCash);
            this.Controls.Add(this.labelByCash);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.label1);
            this.Name = "FormCashDeskOperationPayment";
            this.Text = "გადახდა";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCashDeskOperationPayment_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCashDeskOperationPayment_FormClosed);
            this.Load += new System.EventHandler(this.FormCashDeskOperationPayment_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonByCard;
        private System.Windows.Forms.RadioButton radioButtonByCash;
        private System.Windows.Forms.Label labelByCash;
        private System.Windows.Forms.TextBox textBoxByCash;
        private System.Windows.Forms.Label labelByCard;
        private System.Windows.Forms.TextBox textBoxByCard;
        private System.Windows.Forms.Label labelMessage2;
        private System.Windows.Forms.Label labelMessage1;
        private System.Windows.Forms.Label labelMessage4;
        private System.Windows.Forms.Label labelMessage3;
        private System.Windows.Forms.Label labelMessage6;
        private System.Windows.Forms.Label labelMessage5;
        private System.Windows.Forms.Label labelTerminals;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBackward;
        private System.Windows.Forms.Button buttonFinish;
        private VELVETRO.OUCComboButton oucComboButtonBuyerCode;
        private System.Windows.Forms.Label labelBuyer;
        private System.Windows.Forms.Label labelBuyerName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelComment;
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.TextBox textBoxPayedCash;
        private System.Windows.Forms.Label labelPayedByCash;
        private System.Windows.Forms.Label labelMessage24;
        private System.Windows.Forms.Label labelMessage23;
        private System.Windows.Forms.Label labelMessage22;
        private System.Windows.Forms.Label labelMessage21;




    }
}
