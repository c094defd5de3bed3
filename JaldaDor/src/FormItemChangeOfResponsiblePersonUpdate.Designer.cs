using System.Windows.Forms;
namespace JaldaDor
{
    partial class FormItemChangeOfResponsiblePersonUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormItemChangeOfResponsiblePersonUpdate));
            this.label3 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxItemName = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.oucComboButtonCommnet = new VELVETRO.OUCComboButton();
            this.oucComboButtonNextResponsiblePerson = new VELVETRO.OUCComboButton();
            this.oucComboButtonPreviousResponsiblePerson = new VELVETRO.OUCComboButton();
            this.oucComboButtonItem = new VELVETRO.OUCComboButton();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 189);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(172, 23);
            this.label3.TabIndex = 33;
            this.label3.Text = "Comment";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(407, 216);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(311, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(94, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTransactionDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(180, 11);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(170, 23);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            this.dateTimePickerTransactionDate.ValueChanged += new System.EventHandler(this.dateTimePickerTransactionDate_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 21);
            this.label2.TabIndex = 100;
            this.label2.Text = "Transmetted";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(4, 37);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(172, 23);
            this.label15.TabIndex = 115;
            this.label15.Text = "Item";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxItemName
            // 
            this.textBoxItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxItemName.BackColor = System.Drawing.Color.White;
            this.textBoxItemName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxItemName.Location = new System.Drawing.Point(356, 35);
            this.textBoxItemName.MaxLength = 255;
            this.textBoxItemName.Name = "textBoxItemName";
            this.textBoxItemName.ReadOnly = true;
            this.textBoxItemName.Size = new System.Drawing.Size(135, 20);
            this.textBoxItemName.TabIndex = 116;
            this.textBoxItemName.TabStop = false;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(4, 100);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(172, 36);
            this.label32.TabIndex = 229;
            this.label32.Text = "Previous responsible person";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 139);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(172, 36);
            this.label1.TabIndex = 231;
            this.label1.Text = "Next responsible person";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(4, 64);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(172, 23);
            this.label20.TabIndex = 233;
            this.label20.Text = "Cost centre";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCostCentre.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(180, 64);
            this.oucComboButtonCostCentre.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(310, 23);
            this.oucComboButtonCostCentre.TabIndex = 2;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            // 
            // oucComboButtonCommnet
            // 
            this.oucComboButtonCommnet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonCommnet.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCommnet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCommnet.Location = new System.Drawing.Point(180, 189);
            this.oucComboButtonCommnet.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCommnet.Multiline = false;
            this.oucComboButtonCommnet.Name = "oucComboButtonCommnet";
            this.oucComboButtonCommnet.Size = new System.Drawing.Size(311, 24);
            this.oucComboButtonCommnet.TabIndex = 5;
            this.oucComboButtonCommnet.Tag = "";
            this.oucComboButtonCommnet.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCommnet_OUCComboButtonChanged);
            // 
            // oucComboButtonNextResponsiblePerson
            // 
            this.oucComboButtonNextResponsiblePerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonNextResponsiblePerson.BackColor = System.Drawing.Color.White;
            this.oucComboButtonNextResponsiblePerson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonNextResponsiblePerson.Location = new System.Drawing.Point(180, 144);
            this.oucComboButtonNextResponsiblePerson.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonNextResponsiblePerson.Multiline = false;
            this.oucComboButtonNextResponsiblePerson.Name = "oucComboButtonNextResponsiblePerson";
            this.oucComboButtonNextResponsiblePerson.Size = new System.Drawing.Size(311, 24);
            this.oucComboButtonNextResponsiblePerson.TabIndex = 4;
            this.oucComboButtonNextResponsiblePerson.Tag = "";
            this.oucComboButtonNextResponsiblePerson.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonNextResponsiblePerson_OUCComboButtonChanged);
            // 
            // oucComboButtonPreviousResponsiblePerson
            // 
            this.oucComboButtonPreviousResponsiblePerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucComboButtonPreviousResponsiblePerson.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPreviousResponsiblePerson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPreviousResponsiblePerson.Location = new System.Drawing.Point(180, 105);
            this.oucComboButtonPreviousResponsiblePerson.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPreviousResponsiblePerson.Multiline = false;
            this.oucComboButtonPreviousResponsiblePerson.Name = "oucComboButtonPreviousResponsiblePerson";
            this.oucComboButtonPreviousResponsiblePerson.Size = new System.Drawing.Size(311, 24);
            this.oucComboButtonPreviousResponsiblePerson.TabIndex = 3;
            this.oucComboButtonPreviousResponsiblePerson.Tag = "";
            this.oucComboButtonPreviousResponsiblePerson.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPreviousResponsiblePerson_OUCComboButtonChanged);
            // 
            // oucComboButtonItem
            // 
            this.oucComboButtonItem.BackColor = System.Drawing.Color.White;
            this.oucComboButtonItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonItem.Location = new System.Drawing.Point(180, 35);
            this.oucComboButtonItem.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonItem.Multiline = false;
            this.oucComboButtonItem.Name = "oucComboButtonItem";
            this.oucComboButtonItem.Size = new System.Drawing.Size(170, 23);
            this.oucComboButtonItem.TabIndex = 1;
            this.oucComboButtonItem.Tag = "";
            this.oucComboButtonItem.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonItem_OUCComboButtonChanged);
            // 
            // FormItemChangeOfResponsiblePersonUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 250);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.oucComboButtonCostCentre);
            this.Controls.Add(this.oucComboButtonCommnet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.oucComboButtonNextResponsiblePerson);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.oucComboButtonPreviousResponsiblePerson);
            this.Controls.Add(this.textBoxItemName);
            this.Controls.Add(this.oucComboButtonItem);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(518, 289);
            this.Name = "FormItemChangeOfResponsiblePersonUpdate";
            this.Text = "Changing the person responsible for the item";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormItemChangeOfResponsiblePersonUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormItemChangeOfResponsiblePersonUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormItemChangeOfResponsiblePersonUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormItemChangeOfResponsiblePersonUpdate_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private System.Windows.Forms.Label label2;
        private VELVETRO.OUCComboButton oucComboButtonItem;
        private Label label15;
        private TextBox textBoxItemName;
        private Label label32;
        private VELVETRO.OUCComboButton oucComboButtonPreviousResponsiblePerson;
        private Label label1;
        private VELVETRO.OUCComboButton oucComboButtonNextResponsiblePerson;
        private VELVETRO.OUCComboButton oucComboButtonCommnet;
        private Label label20;
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;



    }
}
