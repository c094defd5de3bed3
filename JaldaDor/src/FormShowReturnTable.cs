/*
 * Shows a read-only summary of one account and cost centre, a requested quantity, and a grid of
 * write-off rows that the caller has already computed. The constructor stores the caller's
 * arguments and builds the designer controls, then runs Init. Init loads the account and
 * cost-centre records, fills the text boxes, describes the grid columns, binds the caller's table,
 * and translates the form. An exception from Init is logged to the database's error list instead
 * of being thrown, and Load later shows any collected errors. A drill-down on a grid row opens an
 * entries form filtered to that row's OA_EntriesID; closing saves the grid and form settings and
 * disposes the helper tools and the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data; 
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;



namespace JaldaDor
{
    public class FormShowReturnTable : System.Windows.Forms.Form
    {
        #region Славные переменные
        /// <summary>
        /// Assigned by TranslateForm at the end of Init, so it stays null if Init throws before
        /// that step.
        /// </summary>
        ResourceManager LocRM;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        DataBase ActiveDatabase;
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Column descriptions for the grid, filled in SetDatatableFIFO_LIFO and set to null in
        /// FormShowReturnTable_FormClosing.
        /// </summary>
        DataTable FieldDescriptionFieldDescriptionFIFO_LIFO = new System.Data.DataTable();
        DataTable FieldDescriptionFieldDescriptionExpenses = new System.Data.DataTable();
        /// <summary>
        /// Bound to the grid as is; the drill-down handler reads an OA_EntriesID column from its
        /// rows, so the caller's table must contain that column.
        /// </summary>
        DataTable DatatableInvoices;
        int OA_AccountsID;
        int OA_CostCentreID; 
        /// <summary>
        /// Displayed through ToString, so the decimal separator follows the current culture.
        /// </summary>
        double RequestedQuntity;
        /// <summary>
        /// When false, Init paints the quantity box and its label red.
        /// </summary>
        bool CalculateSucceed;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxRequestedQuntity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxCostCentreGroup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxCostCentre;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TextBox textBoxAccount;
        private System.Windows.Forms.Label label1;
        private VELVETRO.DataTreeGridView dataTreeGridViewInvoises;
        private System.Windows.Forms.Label label5;
        #endregion 

        #region Конструкторы

        /// <summary>
        /// The fields are assigned before InitializeComponent and Init because Init reads all of
        /// them.
        /// </summary>
        public FormShowReturnTable(DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, DataTable pDatatableInvoices, int pOA_AccountsID,
            int pOA_CostCentreID, double pRequestedQuntity, bool pCalculateSucceed)
        {
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            DatatableInvoices = pDatatableInvoices;
            OA_AccountsID = pOA_AccountsID;
            OA_CostCentreID = pOA_CostCentreID;
            RequestedQuntity = pRequestedQuntity;
            CalculateSucceed = pCalculateSucceed;
            InitializeComponent();

            // Owner has not been assigned yet during construction, so the first branch runs and
            // the form appears in the taskbar.
            ShowInTaskbar = true;
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // Catching here lets the form still be created when a lookup fails; the logged error
            // is shown by FormShowReturnTable_Load.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        #endregion
        
        #region Методы
        //************************************
        // Method:    Init
        // FullName:  JaldaDor.FormShowReturnTable.Init
        // Access:    private 
        // Returns:   bool
        //************************************
        bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            Account MyAccount = new Account();
            MyAccount.Get(OA_AccountsID, ActiveDatabase, true);
            // Shows the number in brackets before the name, e.g. number 1200 and name Stock give
            // "[1200] Stock".
            textBoxAccount.Text = "[" + MyAccount.AccountNumber + "] " + MyAccount.AccountName;

            CostCentre MyCostCentre = new CostCentre();
            MyCostCentre.Get(OA_CostCentreID, ActiveDatabase, true);
            textBoxCostCentre.Text = MyCostCentre.CostCentreName;
            textBoxCostCentreGroup.Text = MyCostCentre.CostCentreGroup;
            textBoxRequestedQuntity.Text = RequestedQuntity.ToString();
            if (CalculateSucceed==false)
            {
                textBoxRequestedQuntity.ForeColor = Color.Red;
                label4.ForeColor = Color.Red;
            }
            // The designer leaves this box editable, unlike the other three, so it is locked here.
            textBoxRequestedQuntity.ReadOnly = true;
            // The grid is configured and bound before the form is translated.
            SetDatatableFIFO_LIFO();
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
            Cursor.Current = Cursors.Default;
            return true;
        }
        //************************************
        // Method:    SetDatatableFIFO_LIFO
        // FullName:  JaldaDor.FormShowReturnTable.SetDatatableFIFO_LIFO
        // Access:    private 
        // Returns:   void
        //************************************
        void SetDatatableFIFO_LIFO()
        {
            // These flags are set before SetDataSourse binds the data.
            dataTreeGridViewInvoises.EnableFined = true;
            dataTreeGridViewInvoises.EnableExport = true;
            dataTreeGridViewInvoises.EnableStyle = true;
            dataTreeGridViewInvoises.EnableDrillDown = true;
            // The table is passed by ref so CreateFieldDescriptionTable can set up its columns
            // before rows are added. In each row, the second value names a column of
            // DatatableInvoices and the first and third are captions.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionFieldDescriptionFIFO_LIFO);
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "TransactionDate", "TransactionDate", "Transaction date", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Document number", "DocumentNumber", "Document number", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "WriteOff amount", "WriteOffAmount", "WriteOff amount", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "WriteOff unit price", "WriteOffUnitPrice", "WriteOff unit price", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });

            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Actual Amount", "ActualAmount", "Actual amount", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Actual unit price", "ActualUnitPrice", "Actual unit price", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });

            // These captions differ from their source columns: InvoiceQuantity is shown as
            // "WriteOff quantity" and Stock as "Remaining quantity".
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "WriteOff quantity", "InvoiceQuantity", "WriteOff quantity", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Remaining quantity", "Stock", "Remaining quantity", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Transaction quantity", "TransactionQuantity", "Transaction quantity", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Calculated Cost", "CalculatedCost", "Calculated Cost", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "WriteOff amount2", "WriteOffAmount2", "WriteOff amount2", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "WriteOff unit price2", "WriteOffUnitPrice2", "WriteOff unit price2", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });

            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Actual amount2", "ActualAmount2", "Actual amount2", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Actual unit price2", "ActualUnitPrice2", "Actual unit price2", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            FieldDescriptionFieldDescriptionFIFO_LIFO.Rows.Add(new object[] { "Calculated Cost2", "CalculatedCost2", "Calculated Cost2", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.DateTimePicker });
            // Resolves to "JaldaDor", this form's namespace.
            dataTreeGridViewInvoises.DLL_NameForTranslate = this.GetType().Namespace;
            // The name string evaluates to "FormShowReturnTable/DatatableReturnTable" because
            // this.Name is set by the designer.
            dataTreeGridViewInvoises.SetDataSourse(DatatableInvoices, ActiveDatabase, FieldDescriptionFieldDescriptionFIFO_LIFO, "", this.Name + "/" + "DatatableReturnTable", MyORIS_Interface, "", "", null, null, null, "");
        }
        #endregion

        #region Нажатия клавиш

        private void FormShowReturnTable_Load(object sender, EventArgs e)
        {
            // Restores the saved form options first, then reports any errors already in the list,
            // including ones logged by the constructor's catch block.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); 
            }
            // Gives the grid keyboard focus when the form opens.
            dataTreeGridViewInvoises.treeGridView1.Select();

        }

        private void FormShowReturnTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving here, in FormClosing, happens before FormShowReturnTable_FormClosed disposes
            // the grid.
            dataTreeGridViewInvoises.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            FieldDescriptionFieldDescriptionFIFO_LIFO = null;
            FieldDescriptionFieldDescriptionExpenses=null;

        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The form receives this key first because the designer sets KeyPreview to true; Escape
        /// closes the form only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormShowReturnTable_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
        }



        #endregion

        private void dataTreeGridViewInvoises_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            string tempString;
            // e.RowIndex is used directly as an index into SourceDataTable.Rows, and the value is
            // converted to text for the filter.
            tempString = dataTreeGridViewInvoises.SourceDataTable.Rows[e.RowIndex]["OA_EntriesID"].ToString();
            GetRelarionOA_EntriesID(tempString);

        }
        //************************************
        // Method:    GetRelarionOA_EntriesID
        // FullName:  JaldaDor.FormShowReturnTable.GetRelarionOA_EntriesID
        // Access:    private 
        // Returns:   void
        //************************************
        private void GetRelarionOA_EntriesID(string OA_EntriesID)
        {
            // GetFullPeriod fills the date range of the struct by ref. The entries form then opens
            // without blocking, filtered by a string such as "[OA_EntriesID]=42" for an id of 42.
            DPCCstruct MyOA_DPCC = new DPCCstruct();
            Tools MyToolsOA = new Tools();
            MyToolsOA.GetFullPeriod(ref MyOA_DPCC.DiapazonStartDate, ref MyOA_DPCC.DiapazonEndDate, ActiveDatabase);
             
            FormEntries FormEntriesTemp = new FormEntries(OAFormShowModeENUM.Show, ActiveDatabase, MyORIS_Interface,MyOA_DPCC , "", "[OA_EntriesID]=" + OA_EntriesID,"", true, "", true);
            FormEntriesTemp.Show(); 
        }

        private void dataTreeGridViewInvoises_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is stored at once rather than waiting for the form to close.
            if (e.IsStyleNew==true)
            {
                dataTreeGridViewInvoises.SaveGridStyle(); 
            }
        }

        private void dataTreeGridViewInvoises_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The progress bar is started with the number of rows being deleted only when the
            // event marks the start; every call then advances it with Progress(-1).
            if (e.IsProgressStart == true)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            }
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridViewInvoises_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridViewInvoises_AfterEndDelete(object sender, EventArgs e)
        {
            // Ends the progress display begun in dataTreeGridViewInvoises_BeforeStartDelete.
            MyORIS_Interface.ProgressFinish(); 
        }
        //************************************
        // Method:    FormShowReturnTable_FormClosed
        // FullName:  JaldaDor.FormShowReturnTable.FormShowReturnTable_FormClosed
        // Access:    private 
        // Returns:   void
        // Qualifier:  Вызывает сбор мусора
        //************************************
        private void FormShowReturnTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing has saved the grid style, so disposing the grid here does not
            // lose those settings.
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            dataTreeGridViewInvoises.Dispose();
            // A garbage collection is forced only when this database setting is exactly the string
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components; the grid and helper tools are
            // disposed in FormShowReturnTable_FormClosed instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxRequestedQuntity = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxCostCentreGroup = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCostCentre = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dataTreeGridViewInvoises = new VELVETRO.DataTreeGridView();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxRequestedQuntity
            // 
            this.textBoxRequestedQuntity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxRequestedQuntity.Location = new System.Drawing.Point(217, 247);
            this.textBoxRequestedQuntity.Name = "textBoxRequestedQuntity";
            this.textBoxRequestedQuntity.Size = new System.Drawing.Size(129, 20);
            this.textBoxRequestedQuntity.TabIndex = 48;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(0, 248);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(211, 23);
            this.label4.TabIndex = 47;
            this.label4.Text = "Requested quantiry";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostCentreGroup
            // 
            this.textBoxCostCentreGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostCentreGroup.Location = new System.Drawing.Point(218, 49);
            this.textBoxCostCentreGroup.Name = "textBoxCostCentreGroup";
            this.textBoxCostCentreGroup.ReadOnly = true;
            this.textBoxCostCentreGroup.Size = new System.Drawing.Size(291, 20);
            this.textBoxCostCentreGroup.TabIndex = 46;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(213, 25);
            this.label3.TabIndex = 45;
            this.label3.Text = "Cost centre group";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxCostCentre
            // 
            this.textBoxCostCentre.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCostCentre.Location = new System.Drawing.Point(218, 26);
            this.textBoxCostCentre.Name = "textBoxCostCentre";
            this.textBoxCostCentre.ReadOnly = true;
            this.textBoxCostCentre.Size = new System.Drawing.Size(291, 20);
            this.textBoxCostCentre.TabIndex = 44;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-2, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(215, 23);
            this.label2.TabIndex = 43;
            this.label2.Text = "Cost centre";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(418, 244);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 25);
            this.buttonClose.TabIndex = 42;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccount.Location = new System.Drawing.Point(218, 3);
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.ReadOnly = true;
            this.textBoxAccount.Size = new System.Drawing.Size(291, 20);
            this.textBoxAccount.TabIndex = 40;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-2, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 23);
            this.label1.TabIndex = 41;
            this.label1.Text = "Account";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dataTreeGridViewInvoises
            // 
            this.dataTreeGridViewInvoises.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridViewInvoises.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewInvoises.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewInvoises.CurrentColumnIndex = -1;
            this.dataTreeGridViewInvoises.CurrentRowIndex = -1;
            this.dataTreeGridViewInvoises.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewInvoises.Location = new System.Drawing.Point(3, 93);
            this.dataTreeGridViewInvoises.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewInvoises.Name = "dataTreeGridViewInvoises";
            this.dataTreeGridViewInvoises.OUCSetChartXML = null;
            this.dataTreeGridViewInvoises.Size = new System.Drawing.Size(508, 140);
            this.dataTreeGridViewInvoises.TabIndex = 49;
            this.dataTreeGridViewInvoises.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridViewInvoises_BeforeStartDelete);
            this.dataTreeGridViewInvoises.AfterEndDelete += new System.EventHandler(this.dataTreeGridViewInvoises_AfterEndDelete);
            this.dataTreeGridViewInvoises.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridViewInvoises_BeforeDelete);
            this.dataTreeGridViewInvoises.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridViewInvoises_AfterSetStyle);
            this.dataTreeGridViewInvoises.DrillDownButtonClick += new VELVETRO.DrillDownButtonClickEventHandler(this.dataTreeGridViewInvoises_DrillDownButtonClick);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(0, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(509, 23);
            this.label5.TabIndex = 50;
            this.label5.Text = "List of Writeoffs";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormShowReturnTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 271);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dataTreeGridViewInvoises);
            this.Controls.Add(this.textBoxRequestedQuntity);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxCostCentreGroup);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxCostCentre);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxAccount);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(529, 309);
            this.Name = "FormShowReturnTable";
            this.Text = "Show returns result";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormShowReturnTable_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormShowReturnTable_FormClosed);
            this.Load += new System.EventHandler(this.FormShowReturnTable_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormShowReturnTable_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
     
}
