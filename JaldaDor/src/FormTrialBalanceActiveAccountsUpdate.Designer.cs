using System;

namespace JaldaDor
{
    partial class FormTrialBalanceActiveAccountsUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrialBalanceActiveAccountsUpdate));
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.oucComboButton1 = new VELVETRO.OUCComboButton();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonGrouping = new System.Windows.Forms.RadioButton();
            this.radioButtonAccount = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanelAccount = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.oucComboButtonComment1 = new VELVETRO.OUCComboButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.oucComboButtonComment2 = new VELVETRO.OUCComboButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanelAccount.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(3, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(80, 24);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Account";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // oucComboButton1
            // 
            this.oucComboButton1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.oucComboButton1.BackColor = System.Drawing.Color.White;
            this.oucComboButton1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButton1.Location = new System.Drawing.Point(86, 3);
            this.oucComboButton1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButton1.Multiline = false;
            this.oucComboButton1.Name = "oucComboButton1";
            this.oucComboButton1.Size = new System.Drawing.Size(136, 22);
            this.oucComboButton1.TabIndex = 0;
            this.oucComboButton1.Tag = "";
            this.oucComboButton1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButton1_OUCComboButtonChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.CausesValidation = false;
            this.buttonClose.Location = new System.Drawing.Point(405, 223);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(315, 223);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.Location = new System.Drawing.Point(3, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 23);
            this.label3.TabIndex = 40;
            this.label3.Text = "Comment1";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 23);
            this.label1.TabIndex = 42;
            this.label1.Text = "Comment2";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelAccount, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(477, 208);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.TabStop = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonGrouping);
            this.groupBox1.Controls.Add(this.radioButtonAccount);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(318, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Type";
            // 
            // radioButtonGrouping
            // 
            this.radioButtonGrouping.AutoSize = true;
            this.radioButtonGrouping.Location = new System.Drawing.Point(180, 19);
            this.radioButtonGrouping.Name = "radioButtonGrouping";
            this.radioButtonGrouping.Size = new System.Drawing.Size(68, 17);
            this.radioButtonGrouping.TabIndex = 1;
            this.radioButtonGrouping.Text = "Grouping";
            this.radioButtonGrouping.UseVisualStyleBackColor = true;
            this.radioButtonGrouping.CheckedChanged += new System.EventHandler(this.radioButtonGrouping_CheckedChanged);
            // 
            // radioButtonAccount
            // 
            this.radioButtonAccount.AutoSize = true;
            this.radioButtonAccount.Checked = true;
            this.radioButtonAccount.Location = new System.Drawing.Point(6, 19);
            this.radioButtonAccount.Name = "radioButtonAccount";
            this.radioButtonAccount.Size = new System.Drawing.Size(65, 17);
            this.radioButtonAccount.TabIndex = 0;
            this.radioButtonAccount.TabStop = true;
            this.radioButtonAccount.Text = "Account";
            this.radioButtonAccount.UseVisualStyleBackColor = true;
            this.radioButtonAccount.CheckedChanged += new System.EventHandler(this.radioButtonAccount_CheckedChanged);
            // 
            // tableLayoutPanelAccount
            // 
            this.tableLayoutPanelAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelAccount.ColumnCount = 3;
            this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelAccount.Controls.Add(this.linkLabel1, 0, 0);
            this.tableLayoutPanelAccount.Controls.Add(this.oucComboButton1, 1, 0);
            this.tableLayoutPanelAccount.Location = new System.Drawing.Point(3, 57);
            this.tableLayoutPanelAccount.Name = "tableLayoutPanelAccount";
            this.tableLayoutPanelAccount.RowCount = 1;
            this.tableLayoutPanelAccount.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelAccount.Size = new System.Drawing.Size(471, 28);
            this.tableLayoutPanelAccount.TabIndex = 1;
            this.tableLayoutPanelAccount.TabStop = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.oucComboButtonComment1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 91);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(471, 57);
            this.tableLayoutPanel2.TabIndex = 2;
            this.tableLayoutPanel2.TabStop = true;
            // 
            // oucComboButtonComment1
            // 
            this.oucComboButtonComment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment1.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment1.Location = new System.Drawing.Point(102, 0);
            this.oucComboButtonComment1.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment1.Multiline = true;
            this.oucComboButtonComment1.Name = "oucComboButtonComment1";
            this.oucComboButtonComment1.Size = new System.Drawing.Size(369, 37);
            this.oucComboButtonComment1.TabIndex = 41;
            this.oucComboButtonComment1.Tag = "";
            this.oucComboButtonComment1.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment1_OUCComboButtonChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.oucComboButtonComment2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 154);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(471, 50);
            this.tableLayoutPanel3.TabIndex = 3;
            this.tableLayoutPanel3.TabStop = true;
            // 
            // oucComboButtonComment2
            // 
            this.oucComboButtonComment2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonComment2.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment2.Location = new System.Drawing.Point(102, 0);
            this.oucComboButtonComment2.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment2.Multiline = true;
            this.oucComboButtonComment2.Name = "oucComboButtonComment2";
            this.oucComboButtonComment2.Size = new System.Drawing.Size(369, 37);
            this.oucComboButtonComment2.TabIndex = 43;
            this.oucComboButtonComment2.Tag = "";
            this.oucComboButtonComment2.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment2_OUCComboButtonChanged);
            // 
            // FormTrialBalanceActiveAccountsUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 250);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(507, 288);
            this.Name = "FormTrialBalanceActiveAccountsUpdate";
            this.Text = "Assets update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormActiveTrialbalanceAccountsUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTrialBalanceActiveAccountsUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormActiveTrialbalanceAccountsUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormActiveTrialbalanceAccountsUpdate_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanelAccount.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Data.DataTable ListForBrows = new System.Data.DataTable();
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private OA_BusinessObject.TrialBalanceActiveAccounts MyActiveTrialBalanceAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();
        private OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        private OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();

        private System.Windows.Forms.LinkLabel linkLabel1;
        private VELVETRO.OUCComboButton oucComboButton1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonGrouping;
        private System.Windows.Forms.RadioButton radioButtonAccount;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAccount;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private VELVETRO.OUCComboButton oucComboButtonComment1;
        private VELVETRO.OUCComboButton oucComboButtonComment2;
    }
}
