namespace VELVETRO
{
    partial class OUCDPCC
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OUCDPCC));
            this.DPCCRichText = new System.Windows.Forms.RichTextBox();
            this.pictureBoxCostUnit = new System.Windows.Forms.PictureBox();
            this.pictureBoxCostCentre = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowStockValues = new System.Windows.Forms.PictureBox();
            this.pictureBoxStockAccountBalanceAveraging = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowableUnits = new System.Windows.Forms.PictureBox();
            this.pictureBoxIncludeInternalTurns = new System.Windows.Forms.PictureBox();
            this.pictureBoxZeroResults = new System.Windows.Forms.PictureBox();
            this.pictureBoxConsolidate = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowFinancekValues = new System.Windows.Forms.PictureBox();
            this.pictureBoxBudget = new System.Windows.Forms.PictureBox();
            this.pictureBoxPurchasePlan = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCostUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCostCentre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowStockValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStockAccountBalanceAveraging)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowableUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncludeInternalTurns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZeroResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConsolidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowFinancekValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBudget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPurchasePlan)).BeginInit();
            this.SuspendLayout();
            // 
            // DPCCRichText
            // 
            this.DPCCRichText.BackColor = System.Drawing.Color.White;
            this.DPCCRichText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DPCCRichText.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DPCCRichText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DPCCRichText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DPCCRichText.Location = new System.Drawing.Point(0, 0);
            this.DPCCRichText.Name = "DPCCRichText";
            this.DPCCRichText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.DPCCRichText.Size = new System.Drawing.Size(343, 68);
            this.DPCCRichText.TabIndex = 18;
            this.DPCCRichText.Text = "";
            this.DPCCRichText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DPCCRichText_KeyPress);
            this.DPCCRichText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DPCC_MouseDown);
            // 
            // pictureBoxCostUnit
            // 
            this.pictureBoxCostUnit.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCostUnit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxCostUnit.Image = global::VELVETRO.Properties.Resources.CostUnit1;
            this.pictureBoxCostUnit.Location = new System.Drawing.Point(251, 39);
            this.pictureBoxCostUnit.Name = "pictureBoxCostUnit";
            this.pictureBoxCostUnit.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxCostUnit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCostUnit.TabIndex = 29;
            this.pictureBoxCostUnit.TabStop = false;
            this.pictureBoxCostUnit.Visible = false;
            // 
            // pictureBoxCostCentre
            // 
            this.pictureBoxCostCentre.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCostCentre.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxCostCentre.Image = global::VELVETRO.Properties.Resources.CostCenter41;
            this.pictureBoxCostCentre.Location = new System.Drawing.Point(224, 40);
            this.pictureBoxCostCentre.Name = "pictureBoxCostCentre";
            this.pictureBoxCostCentre.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxCostCentre.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCostCentre.TabIndex = 28;
            this.pictureBoxCostCentre.TabStop = false;
            this.pictureBoxCostCentre.Visible = false;
            // 
            // pictureBoxShowStockValues
            // 
            this.pictureBoxShowStockValues.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxShowStockValues.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowStockValues.Image = global::VELVETRO.Properties.Resources.GoodsService;
            this.pictureBoxShowStockValues.Location = new System.Drawing.Point(62, 40);
            this.pictureBoxShowStockValues.Name = "pictureBoxShowStockValues";
            this.pictureBoxShowStockValues.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxShowStockValues.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowStockValues.TabIndex = 26;
            this.pictureBoxShowStockValues.TabStop = false;
            this.pictureBoxShowStockValues.Visible = false;
            // 
            // pictureBoxStockAccountBalanceAveraging
            // 
            this.pictureBoxStockAccountBalanceAveraging.BackColor = System.Drawing.Color.White;
            this.pictureBoxStockAccountBalanceAveraging.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxStockAccountBalanceAveraging.Image = global::VELVETRO.Properties.Resources.StockBalanceAvaraging;
            this.pictureBoxStockAccountBalanceAveraging.Location = new System.Drawing.Point(191, 40);
            this.pictureBoxStockAccountBalanceAveraging.Name = "pictureBoxStockAccountBalanceAveraging";
            this.pictureBoxStockAccountBalanceAveraging.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxStockAccountBalanceAveraging.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxStockAccountBalanceAveraging.TabIndex = 24;
            this.pictureBoxStockAccountBalanceAveraging.TabStop = false;
            this.pictureBoxStockAccountBalanceAveraging.Visible = false;
            // 
            // pictureBoxShowableUnits
            // 
            this.pictureBoxShowableUnits.BackColor = System.Drawing.Color.White;
            this.pictureBoxShowableUnits.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowableUnits.Image = global::VELVETRO.Properties.Resources.units;
            this.pictureBoxShowableUnits.Location = new System.Drawing.Point(163, 40);
            this.pictureBoxShowableUnits.Name = "pictureBoxShowableUnits";
            this.pictureBoxShowableUnits.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxShowableUnits.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowableUnits.TabIndex = 23;
            this.pictureBoxShowableUnits.TabStop = false;
            this.pictureBoxShowableUnits.Visible = false;
            // 
            // pictureBoxIncludeInternalTurns
            // 
            this.pictureBoxIncludeInternalTurns.BackColor = System.Drawing.Color.White;
            this.pictureBoxIncludeInternalTurns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxIncludeInternalTurns.Image = global::VELVETRO.Properties.Resources.InclIntermalTurns1;
            this.pictureBoxIncludeInternalTurns.Location = new System.Drawing.Point(135, 40);
            this.pictureBoxIncludeInternalTurns.Name = "pictureBoxIncludeInternalTurns";
            this.pictureBoxIncludeInternalTurns.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxIncludeInternalTurns.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxIncludeInternalTurns.TabIndex = 22;
            this.pictureBoxIncludeInternalTurns.TabStop = false;
            this.pictureBoxIncludeInternalTurns.Visible = false;
            // 
            // pictureBoxZeroResults
            // 
            this.pictureBoxZeroResults.BackColor = System.Drawing.Color.White;
            this.pictureBoxZeroResults.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxZeroResults.Image = global::VELVETRO.Properties.Resources.ZeroBalanceas;
            this.pictureBoxZeroResults.Location = new System.Drawing.Point(30, 39);
            this.pictureBoxZeroResults.Name = "pictureBoxZeroResults";
            this.pictureBoxZeroResults.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxZeroResults.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxZeroResults.TabIndex = 20;
            this.pictureBoxZeroResults.TabStop = false;
            this.pictureBoxZeroResults.Visible = false;
            // 
            // pictureBoxConsolidate
            // 
            this.pictureBoxConsolidate.BackColor = System.Drawing.Color.White;
            this.pictureBoxConsolidate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxConsolidate.Image = global::VELVETRO.Properties.Resources.ConsolidateFlags;
            this.pictureBoxConsolidate.Location = new System.Drawing.Point(3, 39);
            this.pictureBoxConsolidate.Name = "pictureBoxConsolidate";
            this.pictureBoxConsolidate.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxConsolidate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxConsolidate.TabIndex = 19;
            this.pictureBoxConsolidate.TabStop = false;
            this.pictureBoxConsolidate.Visible = false;
            // 
            // pictureBoxShowFinancekValues
            // 
            this.pictureBoxShowFinancekValues.BackColor = System.Drawing.Color.White;
            this.pictureBoxShowFinancekValues.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowFinancekValues.Image = global::VELVETRO.Properties.Resources.Currency;
            this.pictureBoxShowFinancekValues.Location = new System.Drawing.Point(98, 40);
            this.pictureBoxShowFinancekValues.Name = "pictureBoxShowFinancekValues";
            this.pictureBoxShowFinancekValues.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxShowFinancekValues.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowFinancekValues.TabIndex = 30;
            this.pictureBoxShowFinancekValues.TabStop = false;
            this.pictureBoxShowFinancekValues.Visible = false;
            // 
            // pictureBoxBudget
            // 
            this.pictureBoxBudget.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxBudget.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxBudget.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBudget.Image")));
            this.pictureBoxBudget.Location = new System.Drawing.Point(278, 39);
            this.pictureBoxBudget.Name = "pictureBoxBudget";
            this.pictureBoxBudget.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxBudget.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxBudget.TabIndex = 31;
            this.pictureBoxBudget.TabStop = false;
            this.pictureBoxBudget.Visible = false;
            // 
            // pictureBoxPurchasePlan
            // 
            this.pictureBoxPurchasePlan.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxPurchasePlan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxPurchasePlan.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPurchasePlan.Image")));
            this.pictureBoxPurchasePlan.Location = new System.Drawing.Point(309, 40);
            this.pictureBoxPurchasePlan.Name = "pictureBoxPurchasePlan";
            this.pictureBoxPurchasePlan.Size = new System.Drawing.Size(31, 18);
            this.pictureBoxPurchasePlan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPurchasePlan.TabIndex = 32;
            this.pictureBoxPurchasePlan.TabStop = false;
            this.pictureBoxPurchasePlan.Visible = false;
            // 
            // OUCDPCC
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureBoxPurchasePlan);
            this.Controls.Add(this.pictureBoxBudget);
            this.Controls.Add(this.pictureBoxShowFinancekValues);
            this.Controls.Add(this.pictureBoxCostUnit);
            this.Controls.Add(this.pictureBoxCostCentre);
            this.Controls.Add(this.pictureBoxShowStockValues);
            this.Controls.Add(this.pictureBoxStockAccountBalanceAveraging);
            this.Controls.Add(this.pictureBoxShowableUnits);
            this.Controls.Add(this.pictureBoxIncludeInternalTurns);
            this.Controls.Add(this.pictureBoxZeroResults);
            this.Controls.Add(this.pictureBoxConsolidate);
            this.Controls.Add(this.DPCCRichText);
            this.Name = "OUCDPCC";
            this.Size = new System.Drawing.Size(343, 68);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCostUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCostCentre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowStockValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStockAccountBalanceAveraging)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowableUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncludeInternalTurns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZeroResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConsolidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowFinancekValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBudget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPurchasePlan)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.RichTextBox DPCCRichText;
        private System.Windows.Forms.PictureBox pictureBoxConsolidate;
        private System.Windows.Forms.PictureBox pictureBoxStockAccountBalanceAveraging;
        private System.Windows.Forms.PictureBox pictureBoxShowableUnits;
        private System.Windows.Forms.PictureBox pictureBoxIncludeInternalTurns;
        private System.Windows.Forms.PictureBox pictureBoxZeroResults;
        private System.Windows.Forms.PictureBox pictureBoxShowStockValues;
        private System.Windows.Forms.PictureBox pictureBoxCostCentre;
        private System.Windows.Forms.PictureBox pictureBoxCostUnit;
        private System.Windows.Forms.PictureBox pictureBoxShowFinancekValues;
        private System.Windows.Forms.PictureBox pictureBoxBudget;
        private System.Windows.Forms.PictureBox pictureBoxPurchasePlan;
    }
}
