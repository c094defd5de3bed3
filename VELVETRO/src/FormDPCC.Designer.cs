namespace VELVETRO
{
    partial class FormDPCC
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDPCC));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.toolStripToolsCostUnit = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMarkAllCostUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkAllCostUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMarkSubCostUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkSubCostUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFindCostUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilterCostUnit = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridView5 = new DataTreeGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.toolStripToolsCostCentre = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMarkAllCostCentre = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkAllCostCentre = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMarkSubCostCentre = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkSubCostCentre = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFinedCostCentre = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridView4 = new DataTreeGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMarkAllCurrencies = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkAllCurrencies = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.checkBoxShowEquivalent2 = new System.Windows.Forms.CheckBox();
            this.checkBoxShowEquivalent = new System.Windows.Forms.CheckBox();
            this.comboBoxCrossRate = new System.Windows.Forms.ComboBox();
            this.checkBoxCrossRate = new System.Windows.Forms.CheckBox();
            this.pictureBoxCrossRate = new System.Windows.Forms.PictureBox();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxShowFinanceValues = new System.Windows.Forms.CheckBox();
            this.pictureBoxShowFinanceValues = new System.Windows.Forms.PictureBox();
            this.PeriodOrDatePrompt = new System.Windows.Forms.Label();
            this.pictureBoxShowStockValues = new System.Windows.Forms.PictureBox();
            this.checkBoxShowStockValues = new System.Windows.Forms.CheckBox();
            this.pictureBoxStockAccountBalanceAveraging = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowableUnits = new System.Windows.Forms.PictureBox();
            this.pictureBoxIncludeInternalTurns = new System.Windows.Forms.PictureBox();
            this.pictureBoxZeroResults = new System.Windows.Forms.PictureBox();
            this.checkBoxStockAccountBalanceAveraging = new System.Windows.Forms.CheckBox();
            this.checkBoxShowableUnits = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeInternalTurns = new System.Windows.Forms.CheckBox();
            this.checkBoxShowZeroResults = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.oucPeriodPicker1 = new OUCPeriodPicker();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.dataTreeGridView7 = new DataTreeGridView();
            this.toolStripToolsBudget = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMarkAllBudget = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkAllBudget = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFindBudget = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilterBudget = new System.Windows.Forms.ToolStripSplitButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.dataTreeGridView8 = new DataTreeGridView();
            this.toolStripToolsPurchasePlan = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonMarkAllPurchasePlan = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnMarkAllPurchasePlan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFindPurchasePlan = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilterPurchasePlan = new System.Windows.Forms.ToolStripSplitButton();
            this.pictureBoxConsolidate = new System.Windows.Forms.PictureBox();
            this.tabPage6.SuspendLayout();
            this.toolStripToolsCostUnit.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.toolStripToolsCostCentre.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCrossRate)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowFinanceValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowStockValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStockAccountBalanceAveraging)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowableUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncludeInternalTurns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZeroResults)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.toolStripToolsBudget.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.toolStripToolsPurchasePlan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConsolidate)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Currency.gif");
            this.imageList1.Images.SetKeyName(1, "Propject.gif");
            this.imageList1.Images.SetKeyName(2, "CostCenter4.gif");
            this.imageList1.Images.SetKeyName(3, "CostUnit.gif");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "Budget8.gif");
            this.imageList1.Images.SetKeyName(6, "PurchasePlan2.gif");
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(369, 240);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(87, 26);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(275, 240);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 26);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.toolStripToolsCostUnit);
            this.tabPage6.Controls.Add(this.dataTreeGridView5);
            this.tabPage6.ImageIndex = 4;
            this.tabPage6.Location = new System.Drawing.Point(4, 23);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(451, 210);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Cost unit";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // toolStripToolsCostUnit
            // 
            this.toolStripToolsCostUnit.AutoSize = false;
            this.toolStripToolsCostUnit.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripToolsCostUnit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMarkAllCostUnit,
            this.toolStripButtonUnMarkAllCostUnit,
            this.toolStripButtonMarkSubCostUnit,
            this.toolStripButtonUnMarkSubCostUnit,
            this.toolStripSeparator1,
            this.toolStripButtonFindCostUnit,
            this.toolStripButtonFilterCostUnit,
            this.toolStripButton6});
            this.toolStripToolsCostUnit.Location = new System.Drawing.Point(4, 3);
            this.toolStripToolsCostUnit.Name = "toolStripToolsCostUnit";
            this.toolStripToolsCostUnit.Size = new System.Drawing.Size(209, 25);
            this.toolStripToolsCostUnit.TabIndex = 16;
            this.toolStripToolsCostUnit.Text = " ";
            // 
            // toolStripButtonMarkAllCostUnit
            // 
            this.toolStripButtonMarkAllCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkAllCostUnit.Image = global::VELVETRO.Properties.Resources.MarkeAll;
            this.toolStripButtonMarkAllCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkAllCostUnit.Name = "toolStripButtonMarkAllCostUnit";
            this.toolStripButtonMarkAllCostUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkAllCostUnit.Text = "Check all";
            this.toolStripButtonMarkAllCostUnit.Click += new System.EventHandler(this.toolStripButtonMarkAllCostUnit_Click);
            // 
            // toolStripButtonUnMarkAllCostUnit
            // 
            this.toolStripButtonUnMarkAllCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkAllCostUnit.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonUnMarkAllCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkAllCostUnit.Name = "toolStripButtonUnMarkAllCostUnit";
            this.toolStripButtonUnMarkAllCostUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkAllCostUnit.Text = "Uncheck all";
            this.toolStripButtonUnMarkAllCostUnit.Click += new System.EventHandler(this.toolStripButtonUnMarkAllCostUnit_Click);
            // 
            // toolStripButtonMarkSubCostUnit
            // 
            this.toolStripButtonMarkSubCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkSubCostUnit.Image = global::VELVETRO.Properties.Resources.MarkedSubs;
            this.toolStripButtonMarkSubCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkSubCostUnit.Name = "toolStripButtonMarkSubCostUnit";
            this.toolStripButtonMarkSubCostUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkSubCostUnit.Text = "Check all sub levels";
            this.toolStripButtonMarkSubCostUnit.Click += new System.EventHandler(this.toolStripButtonMarkSubCostUnit_Click);
            // 
            // toolStripButtonUnMarkSubCostUnit
            // 
            this.toolStripButtonUnMarkSubCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkSubCostUnit.Image = global::VELVETRO.Properties.Resources.ClearMarkedSubs;
            this.toolStripButtonUnMarkSubCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkSubCostUnit.Name = "toolStripButtonUnMarkSubCostUnit";
            this.toolStripButtonUnMarkSubCostUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkSubCostUnit.Text = "Uncheck all sub levels";
            this.toolStripButtonUnMarkSubCostUnit.Click += new System.EventHandler(this.toolStripButtonUnMarkSubCostUnit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFindCostUnit
            // 
            this.toolStripButtonFindCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFindCostUnit.Image = global::VELVETRO.Properties.Resources.Fined;
            this.toolStripButtonFindCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFindCostUnit.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFindCostUnit.Name = "toolStripButtonFindCostUnit";
            this.toolStripButtonFindCostUnit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFindCostUnit.Text = "Find";
            this.toolStripButtonFindCostUnit.Click += new System.EventHandler(this.toolStripButtonFindCostUnit_Click);
            // 
            // toolStripButtonFilterCostUnit
            // 
            this.toolStripButtonFilterCostUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilterCostUnit.Image = global::VELVETRO.Properties.Resources.Filter;
            this.toolStripButtonFilterCostUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilterCostUnit.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilterCostUnit.Name = "toolStripButtonFilterCostUnit";
            this.toolStripButtonFilterCostUnit.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilterCostUnit.Text = "Filter";
            this.toolStripButtonFilterCostUnit.ButtonClick += new System.EventHandler(this.toolStripSplitFilterCostUnit_ButtonClick);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Enabled = false;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton6.Text = "Refresh";
            // 
            // dataTreeGridView5
            // 
            this.dataTreeGridView5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView5.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView5.CurrentColumnIndex = -1;
            this.dataTreeGridView5.CurrentRowIndex = -1;
            this.dataTreeGridView5.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView5.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridView5.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView5.Name = "dataTreeGridView5";
            this.dataTreeGridView5.OUCSetChartXML = null;
            this.dataTreeGridView5.Size = new System.Drawing.Size(445, 179);
            this.dataTreeGridView5.TabIndex = 0;
            this.dataTreeGridView5.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView5_BeforeUpdate);
            this.dataTreeGridView5.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView5_AfterConstructFilter);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.toolStripToolsCostCentre);
            this.tabPage5.Controls.Add(this.dataTreeGridView4);
            this.tabPage5.ImageIndex = 3;
            this.tabPage5.Location = new System.Drawing.Point(4, 23);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(451, 210);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Cost centre";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // toolStripToolsCostCentre
            // 
            this.toolStripToolsCostCentre.AutoSize = false;
            this.toolStripToolsCostCentre.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripToolsCostCentre.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMarkAllCostCentre,
            this.toolStripButtonUnMarkAllCostCentre,
            this.toolStripButtonMarkSubCostCentre,
            this.toolStripButtonUnMarkSubCostCentre,
            this.toolStripSeparator5,
            this.toolStripButtonFinedCostCentre,
            this.toolStripButtonFilter,
            this.toolStripButtonRefresh});
            this.toolStripToolsCostCentre.Location = new System.Drawing.Point(4, 3);
            this.toolStripToolsCostCentre.Name = "toolStripToolsCostCentre";
            this.toolStripToolsCostCentre.Size = new System.Drawing.Size(209, 25);
            this.toolStripToolsCostCentre.TabIndex = 15;
            this.toolStripToolsCostCentre.Text = " ";
            // 
            // toolStripButtonMarkAllCostCentre
            // 
            this.toolStripButtonMarkAllCostCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkAllCostCentre.Image = global::VELVETRO.Properties.Resources.MarkeAll;
            this.toolStripButtonMarkAllCostCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkAllCostCentre.Name = "toolStripButtonMarkAllCostCentre";
            this.toolStripButtonMarkAllCostCentre.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkAllCostCentre.Text = "Check all";
            this.toolStripButtonMarkAllCostCentre.Click += new System.EventHandler(this.toolStripButtonMarkAllCostCentre_Click);
            // 
            // toolStripButtonUnMarkAllCostCentre
            // 
            this.toolStripButtonUnMarkAllCostCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkAllCostCentre.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonUnMarkAllCostCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkAllCostCentre.Name = "toolStripButtonUnMarkAllCostCentre";
            this.toolStripButtonUnMarkAllCostCentre.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkAllCostCentre.Text = "Uncheck all";
            this.toolStripButtonUnMarkAllCostCentre.Click += new System.EventHandler(this.toolStripButtonUnMarkAllCostCentre_Click);
            // 
            // toolStripButtonMarkSubCostCentre
            // 
            this.toolStripButtonMarkSubCostCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkSubCostCentre.Image = global::VELVETRO.Properties.Resources.MarkedSubs;
            this.toolStripButtonMarkSubCostCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkSubCostCentre.Name = "toolStripButtonMarkSubCostCentre";
            this.toolStripButtonMarkSubCostCentre.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkSubCostCentre.Text = "Check all sub levels";
            this.toolStripButtonMarkSubCostCentre.Click += new System.EventHandler(this.toolStripButtonMarkSubCostCentre_Click);
            // 
            // toolStripButtonUnMarkSubCostCentre
            // 
            this.toolStripButtonUnMarkSubCostCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkSubCostCentre.Image = global::VELVETRO.Properties.Resources.ClearMarkedSubs;
            this.toolStripButtonUnMarkSubCostCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkSubCostCentre.Name = "toolStripButtonUnMarkSubCostCentre";
            this.toolStripButtonUnMarkSubCostCentre.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkSubCostCentre.Text = "Uncheck all sub levels";
            this.toolStripButtonUnMarkSubCostCentre.Click += new System.EventHandler(this.toolStripButtonUnMarkSubCostCentre_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFinedCostCentre
            // 
            this.toolStripButtonFinedCostCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFinedCostCentre.Image = global::VELVETRO.Properties.Resources.Fined;
            this.toolStripButtonFinedCostCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFinedCostCentre.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFinedCostCentre.Name = "toolStripButtonFinedCostCentre";
            this.toolStripButtonFinedCostCentre.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFinedCostCentre.Text = "Find";
            this.toolStripButtonFinedCostCentre.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Image = global::VELVETRO.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter";
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            // 
            // dataTreeGridView4
            // 
            this.dataTreeGridView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView4.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView4.CurrentColumnIndex = -1;
            this.dataTreeGridView4.CurrentRowIndex = -1;
            this.dataTreeGridView4.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView4.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridView4.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView4.Name = "dataTreeGridView4";
            this.dataTreeGridView4.OUCSetChartXML = null;
            this.dataTreeGridView4.Size = new System.Drawing.Size(445, 179);
            this.dataTreeGridView4.TabIndex = 0;
            this.dataTreeGridView4.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView4_BeforeUpdate);
            this.dataTreeGridView4.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView4_AfterConstructFilter);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.toolStrip1);
            this.tabPage2.Controls.Add(this.checkBoxShowEquivalent2);
            this.tabPage2.Controls.Add(this.checkBoxShowEquivalent);
            this.tabPage2.Controls.Add(this.comboBoxCrossRate);
            this.tabPage2.Controls.Add(this.checkBoxCrossRate);
            this.tabPage2.Controls.Add(this.pictureBoxCrossRate);
            this.tabPage2.Controls.Add(this.dataTreeGridView1);
            this.tabPage2.ImageIndex = 0;
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(451, 210);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Currency";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMarkAllCurrencies,
            this.toolStripButtonUnMarkAllCurrencies,
            this.toolStripSeparator2,
            this.toolStripButton5,
            this.toolStripButton7});
            this.toolStrip1.Location = new System.Drawing.Point(4, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(209, 25);
            this.toolStrip1.TabIndex = 16;
            this.toolStrip1.Text = " ";
            // 
            // toolStripButtonMarkAllCurrencies
            // 
            this.toolStripButtonMarkAllCurrencies.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkAllCurrencies.Image = global::VELVETRO.Properties.Resources.MarkeAll;
            this.toolStripButtonMarkAllCurrencies.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkAllCurrencies.Name = "toolStripButtonMarkAllCurrencies";
            this.toolStripButtonMarkAllCurrencies.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkAllCurrencies.Text = "Check all";
            this.toolStripButtonMarkAllCurrencies.Click += new System.EventHandler(this.toolStripButtonMarkAllCurrencies_Click);
            // 
            // toolStripButtonUnMarkAllCurrencies
            // 
            this.toolStripButtonUnMarkAllCurrencies.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkAllCurrencies.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonUnMarkAllCurrencies.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkAllCurrencies.Name = "toolStripButtonUnMarkAllCurrencies";
            this.toolStripButtonUnMarkAllCurrencies.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkAllCurrencies.Text = "Uncheck all";
            this.toolStripButtonUnMarkAllCurrencies.Click += new System.EventHandler(this.toolStripButtonUnMarkAllCurrencies_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::VELVETRO.Properties.Resources.Fined;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton5.Text = "Find";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Enabled = false;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton7.Text = "Refresh";
            // 
            // checkBoxShowEquivalent2
            // 
            this.checkBoxShowEquivalent2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowEquivalent2.AutoSize = true;
            this.checkBoxShowEquivalent2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowEquivalent2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.checkBoxShowEquivalent2.Location = new System.Drawing.Point(249, 185);
            this.checkBoxShowEquivalent2.Name = "checkBoxShowEquivalent2";
            this.checkBoxShowEquivalent2.Size = new System.Drawing.Size(109, 17);
            this.checkBoxShowEquivalent2.TabIndex = 12;
            this.checkBoxShowEquivalent2.Text = "Show equivalent2";
            this.checkBoxShowEquivalent2.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowEquivalent
            // 
            this.checkBoxShowEquivalent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowEquivalent.AutoSize = true;
            this.checkBoxShowEquivalent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowEquivalent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.checkBoxShowEquivalent.Location = new System.Drawing.Point(22, 185);
            this.checkBoxShowEquivalent.Name = "checkBoxShowEquivalent";
            this.checkBoxShowEquivalent.Size = new System.Drawing.Size(103, 17);
            this.checkBoxShowEquivalent.TabIndex = 11;
            this.checkBoxShowEquivalent.Text = "Show equivalent";
            this.checkBoxShowEquivalent.UseVisualStyleBackColor = true;
            // 
            // comboBoxCrossRate
            // 
            this.comboBoxCrossRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxCrossRate.FormattingEnabled = true;
            this.comboBoxCrossRate.Location = new System.Drawing.Point(117, 181);
            this.comboBoxCrossRate.Name = "comboBoxCrossRate";
            this.comboBoxCrossRate.Size = new System.Drawing.Size(61, 21);
            this.comboBoxCrossRate.TabIndex = 9;
            this.comboBoxCrossRate.Visible = false;
            this.comboBoxCrossRate.SelectedIndexChanged += new System.EventHandler(this.comboBoxCrossRate_SelectedIndexChanged);
            // 
            // checkBoxCrossRate
            // 
            this.checkBoxCrossRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxCrossRate.AutoSize = true;
            this.checkBoxCrossRate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxCrossRate.Location = new System.Drawing.Point(6, 185);
            this.checkBoxCrossRate.Name = "checkBoxCrossRate";
            this.checkBoxCrossRate.Size = new System.Drawing.Size(71, 17);
            this.checkBoxCrossRate.TabIndex = 8;
            this.checkBoxCrossRate.Text = "Cross rate";
            this.checkBoxCrossRate.UseVisualStyleBackColor = true;
            this.checkBoxCrossRate.Visible = false;
            // 
            // pictureBoxCrossRate
            // 
            this.pictureBoxCrossRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxCrossRate.Location = new System.Drawing.Point(184, 182);
            this.pictureBoxCrossRate.Name = "pictureBoxCrossRate";
            this.pictureBoxCrossRate.Size = new System.Drawing.Size(30, 20);
            this.pictureBoxCrossRate.TabIndex = 10;
            this.pictureBoxCrossRate.TabStop = false;
            this.pictureBoxCrossRate.Visible = false;
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(445, 150);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataTreeGridView1_CellValueNeeded);
            this.dataTreeGridView1.SelectionChanged += new System.EventHandler(this.dataTreeGridView1_SelectionChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.checkBoxShowFinanceValues);
            this.tabPage1.Controls.Add(this.pictureBoxShowFinanceValues);
            this.tabPage1.Controls.Add(this.PeriodOrDatePrompt);
            this.tabPage1.Controls.Add(this.pictureBoxShowStockValues);
            this.tabPage1.Controls.Add(this.checkBoxShowStockValues);
            this.tabPage1.Controls.Add(this.pictureBoxStockAccountBalanceAveraging);
            this.tabPage1.Controls.Add(this.pictureBoxShowableUnits);
            this.tabPage1.Controls.Add(this.pictureBoxIncludeInternalTurns);
            this.tabPage1.Controls.Add(this.pictureBoxZeroResults);
            this.tabPage1.Controls.Add(this.checkBoxStockAccountBalanceAveraging);
            this.tabPage1.Controls.Add(this.checkBoxShowableUnits);
            this.tabPage1.Controls.Add(this.checkBoxIncludeInternalTurns);
            this.tabPage1.Controls.Add(this.checkBoxShowZeroResults);
            this.tabPage1.Controls.Add(this.dateTimePickerDate);
            this.tabPage1.Controls.Add(this.oucPeriodPicker1);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(451, 210);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 18;
            this.label1.Tag = "- inclusive";
            this.label1.Text = "- inclusive";
            // 
            // checkBoxShowFinanceValues
            // 
            this.checkBoxShowFinanceValues.AutoSize = true;
            this.checkBoxShowFinanceValues.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxShowFinanceValues.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowFinanceValues.ForeColor = System.Drawing.Color.Black;
            this.checkBoxShowFinanceValues.Location = new System.Drawing.Point(81, 112);
            this.checkBoxShowFinanceValues.Name = "checkBoxShowFinanceValues";
            this.checkBoxShowFinanceValues.Size = new System.Drawing.Size(123, 17);
            this.checkBoxShowFinanceValues.TabIndex = 5;
            this.checkBoxShowFinanceValues.Text = "Show finance values";
            this.checkBoxShowFinanceValues.UseVisualStyleBackColor = false;
            this.checkBoxShowFinanceValues.CheckedChanged += new System.EventHandler(this.checkBoxShowFinanceValues_CheckedChanged);
            // 
            // pictureBoxShowFinanceValues
            // 
            this.pictureBoxShowFinanceValues.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxShowFinanceValues.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowFinanceValues.Image = global::VELVETRO.Properties.Resources.Currency;
            this.pictureBoxShowFinanceValues.Location = new System.Drawing.Point(39, 113);
            this.pictureBoxShowFinanceValues.Name = "pictureBoxShowFinanceValues";
            this.pictureBoxShowFinanceValues.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxShowFinanceValues.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowFinanceValues.TabIndex = 17;
            this.pictureBoxShowFinanceValues.TabStop = false;
            this.pictureBoxShowFinanceValues.Visible = false;
            // 
            // PeriodOrDatePrompt
            // 
            this.PeriodOrDatePrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PeriodOrDatePrompt.Location = new System.Drawing.Point(6, 9);
            this.PeriodOrDatePrompt.Name = "PeriodOrDatePrompt";
            this.PeriodOrDatePrompt.Size = new System.Drawing.Size(428, 20);
            this.PeriodOrDatePrompt.TabIndex = 16;
            this.PeriodOrDatePrompt.Text = "Period";
            this.PeriodOrDatePrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxShowStockValues
            // 
            this.pictureBoxShowStockValues.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxShowStockValues.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowStockValues.Image = global::VELVETRO.Properties.Resources.GoodsService;
            this.pictureBoxShowStockValues.Location = new System.Drawing.Point(39, 89);
            this.pictureBoxShowStockValues.Name = "pictureBoxShowStockValues";
            this.pictureBoxShowStockValues.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxShowStockValues.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowStockValues.TabIndex = 15;
            this.pictureBoxShowStockValues.TabStop = false;
            this.pictureBoxShowStockValues.Visible = false;
            // 
            // checkBoxShowStockValues
            // 
            this.checkBoxShowStockValues.AutoSize = true;
            this.checkBoxShowStockValues.BackColor = System.Drawing.Color.LightGray;
            this.checkBoxShowStockValues.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowStockValues.ForeColor = System.Drawing.Color.Black;
            this.checkBoxShowStockValues.Location = new System.Drawing.Point(81, 89);
            this.checkBoxShowStockValues.Name = "checkBoxShowStockValues";
            this.checkBoxShowStockValues.Size = new System.Drawing.Size(114, 17);
            this.checkBoxShowStockValues.TabIndex = 4;
            this.checkBoxShowStockValues.Text = "Show stock values";
            this.checkBoxShowStockValues.UseVisualStyleBackColor = false;
            this.checkBoxShowStockValues.CheckedChanged += new System.EventHandler(this.checkBoxShowStockValues_CheckedChanged);
            // 
            // pictureBoxStockAccountBalanceAveraging
            // 
            this.pictureBoxStockAccountBalanceAveraging.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxStockAccountBalanceAveraging.Image = global::VELVETRO.Properties.Resources.StockBalanceAvaraging;
            this.pictureBoxStockAccountBalanceAveraging.Location = new System.Drawing.Point(39, 180);
            this.pictureBoxStockAccountBalanceAveraging.Name = "pictureBoxStockAccountBalanceAveraging";
            this.pictureBoxStockAccountBalanceAveraging.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxStockAccountBalanceAveraging.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxStockAccountBalanceAveraging.TabIndex = 12;
            this.pictureBoxStockAccountBalanceAveraging.TabStop = false;
            this.pictureBoxStockAccountBalanceAveraging.Visible = false;
            // 
            // pictureBoxShowableUnits
            // 
            this.pictureBoxShowableUnits.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxShowableUnits.Image = global::VELVETRO.Properties.Resources.units;
            this.pictureBoxShowableUnits.Location = new System.Drawing.Point(39, 158);
            this.pictureBoxShowableUnits.Name = "pictureBoxShowableUnits";
            this.pictureBoxShowableUnits.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxShowableUnits.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowableUnits.TabIndex = 11;
            this.pictureBoxShowableUnits.TabStop = false;
            this.pictureBoxShowableUnits.Visible = false;
            // 
            // pictureBoxIncludeInternalTurns
            // 
            this.pictureBoxIncludeInternalTurns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxIncludeInternalTurns.Image = global::VELVETRO.Properties.Resources.InclIntermalTurns1;
            this.pictureBoxIncludeInternalTurns.Location = new System.Drawing.Point(39, 135);
            this.pictureBoxIncludeInternalTurns.Name = "pictureBoxIncludeInternalTurns";
            this.pictureBoxIncludeInternalTurns.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxIncludeInternalTurns.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxIncludeInternalTurns.TabIndex = 10;
            this.pictureBoxIncludeInternalTurns.TabStop = false;
            this.pictureBoxIncludeInternalTurns.Visible = false;
            // 
            // pictureBoxZeroResults
            // 
            this.pictureBoxZeroResults.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxZeroResults.Image = global::VELVETRO.Properties.Resources.ZeroBalanceas;
            this.pictureBoxZeroResults.Location = new System.Drawing.Point(39, 65);
            this.pictureBoxZeroResults.Name = "pictureBoxZeroResults";
            this.pictureBoxZeroResults.Size = new System.Drawing.Size(26, 18);
            this.pictureBoxZeroResults.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxZeroResults.TabIndex = 8;
            this.pictureBoxZeroResults.TabStop = false;
            this.pictureBoxZeroResults.Visible = false;
            // 
            // checkBoxStockAccountBalanceAveraging
            // 
            this.checkBoxStockAccountBalanceAveraging.AutoSize = true;
            this.checkBoxStockAccountBalanceAveraging.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxStockAccountBalanceAveraging.Location = new System.Drawing.Point(81, 181);
            this.checkBoxStockAccountBalanceAveraging.Name = "checkBoxStockAccountBalanceAveraging";
            this.checkBoxStockAccountBalanceAveraging.Size = new System.Drawing.Size(185, 17);
            this.checkBoxStockAccountBalanceAveraging.TabIndex = 8;
            this.checkBoxStockAccountBalanceAveraging.Text = "Stock account balance averaging";
            this.checkBoxStockAccountBalanceAveraging.UseVisualStyleBackColor = true;
            this.checkBoxStockAccountBalanceAveraging.CheckedChanged += new System.EventHandler(this.checkBoxStockAccountBalanceAveraging_CheckedChanged);
            // 
            // checkBoxShowableUnits
            // 
            this.checkBoxShowableUnits.AutoSize = true;
            this.checkBoxShowableUnits.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowableUnits.Location = new System.Drawing.Point(80, 158);
            this.checkBoxShowableUnits.Name = "checkBoxShowableUnits";
            this.checkBoxShowableUnits.Size = new System.Drawing.Size(96, 17);
            this.checkBoxShowableUnits.TabIndex = 7;
            this.checkBoxShowableUnits.Text = "Showable units";
            this.checkBoxShowableUnits.UseVisualStyleBackColor = true;
            this.checkBoxShowableUnits.CheckedChanged += new System.EventHandler(this.checkBoxShowableUnits_CheckedChanged);
            // 
            // checkBoxIncludeInternalTurns
            // 
            this.checkBoxIncludeInternalTurns.AutoSize = true;
            this.checkBoxIncludeInternalTurns.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxIncludeInternalTurns.Location = new System.Drawing.Point(81, 135);
            this.checkBoxIncludeInternalTurns.Name = "checkBoxIncludeInternalTurns";
            this.checkBoxIncludeInternalTurns.Size = new System.Drawing.Size(122, 17);
            this.checkBoxIncludeInternalTurns.TabIndex = 6;
            this.checkBoxIncludeInternalTurns.Text = "Include internal turns";
            this.checkBoxIncludeInternalTurns.UseVisualStyleBackColor = true;
            this.checkBoxIncludeInternalTurns.CheckedChanged += new System.EventHandler(this.checkBoxIncludeInternalTurns_CheckedChanged);
            // 
            // checkBoxShowZeroResults
            // 
            this.checkBoxShowZeroResults.AutoSize = true;
            this.checkBoxShowZeroResults.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowZeroResults.Location = new System.Drawing.Point(81, 68);
            this.checkBoxShowZeroResults.Name = "checkBoxShowZeroResults";
            this.checkBoxShowZeroResults.Size = new System.Drawing.Size(107, 17);
            this.checkBoxShowZeroResults.TabIndex = 3;
            this.checkBoxShowZeroResults.Text = "Show zero results";
            this.checkBoxShowZeroResults.UseVisualStyleBackColor = true;
            this.checkBoxShowZeroResults.CheckedChanged += new System.EventHandler(this.checkBoxShowResults_CheckedChanged);
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDate.Location = new System.Drawing.Point(8, 36);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(91, 20);
            this.dateTimePickerDate.TabIndex = 0;
            // 
            // oucPeriodPicker1
            // 
            this.oucPeriodPicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucPeriodPicker1.BackColor = System.Drawing.Color.White;
            this.oucPeriodPicker1.Location = new System.Drawing.Point(9, 34);
            this.oucPeriodPicker1.Name = "oucPeriodPicker1";
            this.oucPeriodPicker1.Size = new System.Drawing.Size(425, 28);
            this.oucPeriodPicker1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(1, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(459, 237);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.dataTreeGridView7);
            this.tabPage7.Controls.Add(this.toolStripToolsBudget);
            this.tabPage7.ImageIndex = 5;
            this.tabPage7.Location = new System.Drawing.Point(4, 23);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(451, 210);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Budget";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridView7
            // 
            this.dataTreeGridView7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView7.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView7.CurrentColumnIndex = -1;
            this.dataTreeGridView7.CurrentRowIndex = -1;
            this.dataTreeGridView7.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView7.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridView7.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView7.Name = "dataTreeGridView7";
            this.dataTreeGridView7.OUCSetChartXML = null;
            this.dataTreeGridView7.Size = new System.Drawing.Size(445, 179);
            this.dataTreeGridView7.TabIndex = 18;
            this.dataTreeGridView7.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView7_BeforeUpdate);
            this.dataTreeGridView7.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView7_AfterConstructFilter);
            this.dataTreeGridView7.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView7_CellFormatting);
            // 
            // toolStripToolsBudget
            // 
            this.toolStripToolsBudget.AutoSize = false;
            this.toolStripToolsBudget.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripToolsBudget.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMarkAllBudget,
            this.toolStripButtonUnMarkAllBudget,
            this.toolStripSeparator3,
            this.toolStripButtonFindBudget,
            this.toolStripButtonFilterBudget});
            this.toolStripToolsBudget.Location = new System.Drawing.Point(4, 3);
            this.toolStripToolsBudget.Name = "toolStripToolsBudget";
            this.toolStripToolsBudget.Size = new System.Drawing.Size(209, 25);
            this.toolStripToolsBudget.TabIndex = 17;
            this.toolStripToolsBudget.Text = " ";
            // 
            // toolStripButtonMarkAllBudget
            // 
            this.toolStripButtonMarkAllBudget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkAllBudget.Image = global::VELVETRO.Properties.Resources.MarkeAll;
            this.toolStripButtonMarkAllBudget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkAllBudget.Name = "toolStripButtonMarkAllBudget";
            this.toolStripButtonMarkAllBudget.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkAllBudget.Text = "Check all";
            this.toolStripButtonMarkAllBudget.Click += new System.EventHandler(this.toolStripButtonMarkAllBudget_Click);
            // 
            // toolStripButtonUnMarkAllBudget
            // 
            this.toolStripButtonUnMarkAllBudget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkAllBudget.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonUnMarkAllBudget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkAllBudget.Name = "toolStripButtonUnMarkAllBudget";
            this.toolStripButtonUnMarkAllBudget.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkAllBudget.Text = "Uncheck all";
            this.toolStripButtonUnMarkAllBudget.Click += new System.EventHandler(this.toolStripButtonUnMarkAllBudget_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFindBudget
            // 
            this.toolStripButtonFindBudget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFindBudget.Image = global::VELVETRO.Properties.Resources.Fined;
            this.toolStripButtonFindBudget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFindBudget.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFindBudget.Name = "toolStripButtonFindBudget";
            this.toolStripButtonFindBudget.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFindBudget.Text = "Find";
            this.toolStripButtonFindBudget.Click += new System.EventHandler(this.toolStripButtonFindBudget_Click);
            // 
            // toolStripButtonFilterBudget
            // 
            this.toolStripButtonFilterBudget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilterBudget.Image = global::VELVETRO.Properties.Resources.Filter;
            this.toolStripButtonFilterBudget.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilterBudget.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilterBudget.Name = "toolStripButtonFilterBudget";
            this.toolStripButtonFilterBudget.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilterBudget.Text = "Filter";
            this.toolStripButtonFilterBudget.ButtonClick += new System.EventHandler(this.toolStripButtonFilterBudget_ButtonClick);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.dataTreeGridView8);
            this.tabPage8.Controls.Add(this.toolStripToolsPurchasePlan);
            this.tabPage8.ImageIndex = 6;
            this.tabPage8.Location = new System.Drawing.Point(4, 23);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(451, 210);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Purchase plan";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // dataTreeGridView8
            // 
            this.dataTreeGridView8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView8.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView8.CurrentColumnIndex = -1;
            this.dataTreeGridView8.CurrentRowIndex = -1;
            this.dataTreeGridView8.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView8.Location = new System.Drawing.Point(3, 28);
            this.dataTreeGridView8.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView8.Name = "dataTreeGridView8";
            this.dataTreeGridView8.OUCSetChartXML = null;
            this.dataTreeGridView8.Size = new System.Drawing.Size(445, 179);
            this.dataTreeGridView8.TabIndex = 19;
            this.dataTreeGridView8.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView8_BeforeUpdate);
            this.dataTreeGridView8.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView8_AfterConstructFilter);
            this.dataTreeGridView8.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView8_CellFormatting);
            // 
            // toolStripToolsPurchasePlan
            // 
            this.toolStripToolsPurchasePlan.AutoSize = false;
            this.toolStripToolsPurchasePlan.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripToolsPurchasePlan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonMarkAllPurchasePlan,
            this.toolStripButtonUnMarkAllPurchasePlan,
            this.toolStripSeparator4,
            this.toolStripButtonFindPurchasePlan,
            this.toolStripButtonFilterPurchasePlan});
            this.toolStripToolsPurchasePlan.Location = new System.Drawing.Point(4, 3);
            this.toolStripToolsPurchasePlan.Name = "toolStripToolsPurchasePlan";
            this.toolStripToolsPurchasePlan.Size = new System.Drawing.Size(209, 25);
            this.toolStripToolsPurchasePlan.TabIndex = 18;
            this.toolStripToolsPurchasePlan.Text = " ";
            // 
            // toolStripButtonMarkAllPurchasePlan
            // 
            this.toolStripButtonMarkAllPurchasePlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMarkAllPurchasePlan.Image = global::VELVETRO.Properties.Resources.MarkeAll;
            this.toolStripButtonMarkAllPurchasePlan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMarkAllPurchasePlan.Name = "toolStripButtonMarkAllPurchasePlan";
            this.toolStripButtonMarkAllPurchasePlan.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMarkAllPurchasePlan.Text = "Check all";
            this.toolStripButtonMarkAllPurchasePlan.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonUnMarkAllPurchasePlan
            // 
            this.toolStripButtonUnMarkAllPurchasePlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnMarkAllPurchasePlan.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonUnMarkAllPurchasePlan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnMarkAllPurchasePlan.Name = "toolStripButtonUnMarkAllPurchasePlan";
            this.toolStripButtonUnMarkAllPurchasePlan.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUnMarkAllPurchasePlan.Text = "Uncheck all";
            this.toolStripButtonUnMarkAllPurchasePlan.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFindPurchasePlan
            // 
            this.toolStripButtonFindPurchasePlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFindPurchasePlan.Image = global::VELVETRO.Properties.Resources.Fined;
            this.toolStripButtonFindPurchasePlan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFindPurchasePlan.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFindPurchasePlan.Name = "toolStripButtonFindPurchasePlan";
            this.toolStripButtonFindPurchasePlan.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFindPurchasePlan.Text = "Find";
            // 
            // toolStripButtonFilterPurchasePlan
            // 
            this.toolStripButtonFilterPurchasePlan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilterPurchasePlan.Image = global::VELVETRO.Properties.Resources.Filter;
            this.toolStripButtonFilterPurchasePlan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilterPurchasePlan.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilterPurchasePlan.Name = "toolStripButtonFilterPurchasePlan";
            this.toolStripButtonFilterPurchasePlan.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilterPurchasePlan.Text = "Filter";
            // 
            // pictureBoxConsolidate
            // 
            this.pictureBoxConsolidate.Image = global::VELVETRO.Properties.Resources.ConsolidateFlags;
            this.pictureBoxConsolidate.Location = new System.Drawing.Point(1, 240);
            this.pictureBoxConsolidate.Name = "pictureBoxConsolidate";
            this.pictureBoxConsolidate.Size = new System.Drawing.Size(30, 15);
            this.pictureBoxConsolidate.TabIndex = 6;
            this.pictureBoxConsolidate.TabStop = false;
            this.pictureBoxConsolidate.Visible = false;
            // 
            // FormDPCC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 267);
            this.Controls.Add(this.pictureBoxConsolidate);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(478, 300);
            this.Name = "FormDPCC";
            this.Text = "Date/Period/Currency/Cost Centre";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDCPW_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDPCC_FormClosed);
            this.Load += new System.EventHandler(this.FormDCPW_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDPCC_KeyDown);
            this.tabPage6.ResumeLayout(false);
            this.toolStripToolsCostUnit.ResumeLayout(false);
            this.toolStripToolsCostUnit.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.toolStripToolsCostCentre.ResumeLayout(false);
            this.toolStripToolsCostCentre.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCrossRate)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowFinanceValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowStockValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStockAccountBalanceAveraging)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowableUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncludeInternalTurns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZeroResults)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.toolStripToolsBudget.ResumeLayout(false);
            this.toolStripToolsBudget.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.toolStripToolsPurchasePlan.ResumeLayout(false);
            this.toolStripToolsPurchasePlan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConsolidate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.PictureBox pictureBoxConsolidate;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ToolStrip toolStripToolsCostUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkAllCostUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAllCostUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkSubCostUnit;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkSubCostUnit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFindCostUnit;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilterCostUnit;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ToolStrip toolStripToolsCostCentre;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkAllCostCentre;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAllCostCentre;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkSubCostCentre;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkSubCostCentre;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonFinedCostCentre;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private DataTreeGridView dataTreeGridView4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkAllCurrencies;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAllCurrencies;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.CheckBox checkBoxShowEquivalent2;
        private System.Windows.Forms.CheckBox checkBoxShowEquivalent;
        private System.Windows.Forms.ComboBox comboBoxCrossRate;
        private System.Windows.Forms.CheckBox checkBoxCrossRate;
        private System.Windows.Forms.PictureBox pictureBoxCrossRate;
        private DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label PeriodOrDatePrompt;
        private System.Windows.Forms.PictureBox pictureBoxShowStockValues;
        private System.Windows.Forms.CheckBox checkBoxShowStockValues;
        private System.Windows.Forms.PictureBox pictureBoxStockAccountBalanceAveraging;
        private System.Windows.Forms.PictureBox pictureBoxShowableUnits;
        private System.Windows.Forms.PictureBox pictureBoxIncludeInternalTurns;
        private System.Windows.Forms.PictureBox pictureBoxZeroResults;
        private System.Windows.Forms.CheckBox checkBoxStockAccountBalanceAveraging;
        private System.Windows.Forms.CheckBox checkBoxShowableUnits;
        private System.Windows.Forms.CheckBox checkBoxIncludeInternalTurns;
        private System.Windows.Forms.CheckBox checkBoxShowZeroResults;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private OUCPeriodPicker oucPeriodPicker1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox checkBoxShowFinanceValues;
        private System.Windows.Forms.PictureBox pictureBoxShowFinanceValues;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage7;
        private DataTreeGridView dataTreeGridView7;
        private System.Windows.Forms.ToolStrip toolStripToolsBudget;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkAllBudget;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAllBudget;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonFindBudget;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilterBudget;
        private System.Windows.Forms.TabPage tabPage8;
        private DataTreeGridView dataTreeGridView8;
        private System.Windows.Forms.ToolStrip toolStripToolsPurchasePlan;
        private System.Windows.Forms.ToolStripButton toolStripButtonMarkAllPurchasePlan;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAllPurchasePlan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonFindPurchasePlan;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilterPurchasePlan;
    }
}
