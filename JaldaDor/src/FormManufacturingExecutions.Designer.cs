using System;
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
    partial class FormManufacturingExecutions
    {
        private ResourceManager LocRM;
        private readonly string TaskMenuGUID = "B5D522B1-79EE-432C-BAB3-FA42A677128E";
        private readonly string[] ColumnNamesForImport = { "OA_TransactionsID,Date,OA_ItemsID,Produced quantity,Unit,Cost centre name,Planning order document number,Comment", "OA_TransactionsID,SequenceNumber,OA_ItemsID,Unit" };
        private readonly System.Drawing.Color ExecutedColor = System.Drawing.Color.LightGreen;
        private DataBase ActiveDatabase;
        private DORVOTRO_Interface MyORIS_Interface;
        private readonly string DBName;
        private readonly OAFormShowModeENUM OAFormShowMode;
        private readonly bool ShowChooseButton;
        private string FilterXML = "";
        private string Filter = "";
        private string SORT_String = "";
        private string SORT_StringMaterials = "";
        private string TransactionDateFormat = "";
        private bool FormAlreadyActivated;
        private int dataTreeGridView1_SelectionChangedRowIndex = -1;
        private int OA_ManagerialEntriesIDForSetCursor;
        public string SelectedIDs = "";
        public int SelectedID;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private ManufacturingExecution MyExecution = new ManufacturingExecution();
        private ManufacturingExecutionOrder MyOrder = new ManufacturingExecutionOrder();
        private ManufacturingPlanningOrder MyPlanningOrder = new ManufacturingPlanningOrder();
        private Item MyItem = new Item();
        private Account MyAccount = new Account();
        private Comments MyComments = new Comments();
        private CostCentre MyCostCentre = new CostCentre();
        private CostDriver MyCostDriver = new CostDriver();
        private Status MyStatus = new Status();
        private DataTable ListForBrows = new DataTable();
        private DataTable Statuses = new DataTable();
        private DataTable DataTableExecution = new DataTable();

        public FormManufacturingExecutions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyORIS_Interface = pORIS_Interface;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            ShowChooseButton = pShowChooseButton;
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;

            InitializeComponent();
            ShowInTaskbar = Owner == null;

            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        private void Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyORIS_Interface, true);
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                panel1.Visible = false;
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyORIS_Interface, true);
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
                panel1.Visible = ShowChooseButton;

            dataTreeGridView1.EnableInsert = dataTreeGridView1.EnableUpdate = dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = dataTreeGridView1.EnablePrint = dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = dataTreeGridView1.EnableImport = dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = dataTreeGridView1.EnableSort = dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = dataTreeGridView1.EnableFormOptions = dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView2.EnableInsert = dataTreeGridView2.EnableUpdate = dataTreeGridView2.EnableDelete = true;
            dataTreeGridView2.EnableSort = dataTreeGridView2.EnableStyle = dataTreeGridView2.EnableRefresh = true;

            if (!MyExecution.ListFillData(ActiveDatabase, ref DataTableExecution, 0, Filter, SORT_String))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.DLL_NameForTranslate = dataTreeGridView2.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridView1.SetDataSourse(DataTableExecution, ActiveDatabase, null, MyExecution.ViewName, Name, MyORIS_Interface, FilterXML, SORT_String, null, null, null, TaskMenuGUID);
            MyExecution.GetByID(0, ActiveDatabase); // the materials grid is bound to the BOM view's columns, read with no execution
            dataTreeGridView2.SetDataSourse(MyExecution.ManufacturingExecutionBOMView, ActiveDatabase, null, "ViewOA_ManufacturingExecutionBOM", Name + "/Materials", MyORIS_Interface, "", SORT_StringMaterials);

            TranslateMDIForm();
            FormAlreadyActivated = true;
            dataTreeGridView1_SelectionChanged(null, null);
            Cursor.Current = Cursors.Default;
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        private void RefreshGrid()
        {
            DataTableExecution = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            MyExecution.ListRefresh(ref DataTableExecution, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            RefreshGrid();
            e.pDatatable = DataTableExecution;
        }

        private void SetPosition()
        {
            int FindResult = MyORIS_Tools.FindInDataTable(dataTreeGridView2.SourceDataTable, "OA_ManagerialEntriesID", OA_ManagerialEntriesIDForSetCursor.ToString());
            if (FindResult != -1)
                dataTreeGridView2.SetCurrentCell(-1, FindResult);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] simpleArray = dataTreeGridView1.GetSelectedRowIndexes();
            if (simpleArray == null || simpleArray.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            for (int i = 0; i < simpleArray.Length; i++)
            {
                SelectedIDs += (SelectedIDs != "" ? "," : "") + dataTreeGridView1.SourceDataTable.Rows[simpleArray[i]][MyExecution.IDFieldName];
                SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[simpleArray[i]][MyExecution.IDFieldName].ToString());
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private VELVETRO.DataTreeGridView dataTreeGridView2;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonDuplicate;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton2;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton3;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton4;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.TabPage tabPageItems = new System.Windows.Forms.TabPage("Items");
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.dataTreeGridView2 = new VELVETRO.DataTreeGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSplitButton3 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSplitButton4 = new System.Windows.Forms.ToolStripSplitButton();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStrip1.Items.Add(this.toolStripButton1);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStrip1.Items.Add(this.toolStripButton2);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStrip1.Items.Add(this.toolStripButton3);
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Text = "toolStripButton6";
            this.toolStrip1.Items.Add(this.toolStripButton6);
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Text = "toolStripButtonAddNewItem";
            this.toolStrip1.Items.Add(this.toolStripButtonAddNewItem);
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Text = "toolStripButtonAddNewRecord";
            this.toolStrip1.Items.Add(this.toolStripButtonAddNewRecord);
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Text = "toolStripButtonAttach";
            this.toolStrip1.Items.Add(this.toolStripButtonAttach);
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Text = "toolStripButtonCopy";
            this.toolStrip1.Items.Add(this.toolStripButtonCopy);
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Text = "toolStripButtonDeleteItem";
            this.toolStrip1.Items.Add(this.toolStripButtonDeleteItem);
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Text = "toolStripButtonDeleteRecord";
            this.toolStrip1.Items.Add(this.toolStripButtonDeleteRecord);
            this.toolStripButtonDuplicate.Name = "toolStripButtonDuplicate";
            this.toolStripButtonDuplicate.Text = "toolStripButtonDuplicate";
            this.toolStrip1.Items.Add(this.toolStripButtonDuplicate);
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Text = "toolStripButtonExport";
            this.toolStrip1.Items.Add(this.toolStripButtonExport);
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Text = "toolStripButtonFined";
            this.toolStrip1.Items.Add(this.toolStripButtonFined);
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Text = "toolStripButtonFormOptions";
            this.toolStrip1.Items.Add(this.toolStripButtonFormOptions);
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Text = "toolStripButtonImport";
            this.toolStrip1.Items.Add(this.toolStripButtonImport);
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Text = "toolStripButtonPaste";
            this.toolStrip1.Items.Add(this.toolStripButtonPaste);
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Text = "toolStripButtonRecordLog";
            this.toolStrip1.Items.Add(this.toolStripButtonRecordLog);
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Text = "toolStripButtonRefresh";
            this.toolStrip1.Items.Add(this.toolStripButtonRefresh);
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Text = "toolStripButtonUpdate";
            this.toolStrip1.Items.Add(this.toolStripButtonUpdate);
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Text = "toolStripButtonDrillDown";
            this.toolStrip1.Items.Add(this.toolStripButtonDrillDown);
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Text = "toolStripButtonPrint";
            this.toolStrip1.Items.Add(this.toolStripButtonPrint);
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Text = "toolStripButtonFilter";
            this.toolStrip1.Items.Add(this.toolStripButtonFilter);
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Text = "toolStripButtonSort";
            this.toolStrip1.Items.Add(this.toolStripButtonSort);
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Text = "toolStripButtonStyle";
            this.toolStrip1.Items.Add(this.toolStripButtonStyle);
            this.toolStripSplitButton2.Name = "toolStripSplitButton2";
            this.toolStripSplitButton2.Text = "toolStripSplitButton2";
            this.toolStrip1.Items.Add(this.toolStripSplitButton2);
            this.toolStripSplitButton3.Name = "toolStripSplitButton3";
            this.toolStripSplitButton3.Text = "toolStripSplitButton3";
            this.toolStrip1.Items.Add(this.toolStripSplitButton3);
            this.toolStripSplitButton4.Name = "toolStripSplitButton4";
            this.toolStripSplitButton4.Text = "toolStripSplitButton4";
            this.toolStrip1.Items.Add(this.toolStripSplitButton4);
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Text = "AttachtoolStripMenuItem";
            this.toolStrip1.Items.Add(this.AttachtoolStripMenuItem);
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.Text = "addRecordToolStripMenuItem";
            this.toolStrip1.Items.Add(this.addRecordToolStripMenuItem);
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "copyToolStripMenuItem";
            this.toolStrip1.Items.Add(this.copyToolStripMenuItem);
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "deleteToolStripMenuItem";
            this.toolStrip1.Items.Add(this.deleteToolStripMenuItem);
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.Text = "drillDownToolStripMenuItem";
            this.toolStrip1.Items.Add(this.drillDownToolStripMenuItem);
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "exportToolStripMenuItem";
            this.toolStrip1.Items.Add(this.exportToolStripMenuItem);
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Text = "filterToolStripMenuItem";
            this.toolStrip1.Items.Add(this.filterToolStripMenuItem);
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.Text = "finedToolStripMenuItem";
            this.toolStrip1.Items.Add(this.finedToolStripMenuItem);
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.Text = "formOptionsToolStripMenuItem";
            this.toolStrip1.Items.Add(this.formOptionsToolStripMenuItem);
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Text = "importToolStripMenuItem";
            this.toolStrip1.Items.Add(this.importToolStripMenuItem);
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Text = "pasteToolStripMenuItem";
            this.toolStrip1.Items.Add(this.pasteToolStripMenuItem);
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "printToolStripMenuItem";
            this.toolStrip1.Items.Add(this.printToolStripMenuItem);
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Text = "recordLogToolStripMenuItem";
            this.toolStrip1.Items.Add(this.recordLogToolStripMenuItem);
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "refreshToolStripMenuItem";
            this.toolStrip1.Items.Add(this.refreshToolStripMenuItem);
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Text = "sortToolStripMenuItem";
            this.toolStrip1.Items.Add(this.sortToolStripMenuItem);
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.Text = "styleToolStripMenuItem";
            this.toolStrip1.Items.Add(this.styleToolStripMenuItem);
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Text = "updateToolStripMenuItem";
            this.toolStrip1.Items.Add(this.updateToolStripMenuItem);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPageItems.Controls.Add(this.dataTreeGridView1);
            this.dataTreeGridView2.Name = "dataTreeGridView2";
            this.dataTreeGridView2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataTreeGridView2.Height = 200;
            tabPageItems.Controls.Add(this.dataTreeGridView2);
            tabPageItems.Controls.Add(this.toolStrip1);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Location = new System.Drawing.Point(10, 8);
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonOK);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Close";
            this.buttonClose.Location = new System.Drawing.Point(106, 8);
            this.buttonClose.Size = new System.Drawing.Size(90, 25);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Height = 40;
            this.panel1.Name = "panel1";
            this.dataTreeGridView1.ComboButtonListNeeded += this.dataTreeGridView1_ComboButtonListNeeded;
            this.dataTreeGridView1.ComboButtonButtonClick += this.dataTreeGridView1_ComboButtonButtonClick;
            this.dataTreeGridView1.BeforeUpdate += this.dataTreeGridView1_BeforeUpdate;
            this.dataTreeGridView1.BeforeStartUpdate += this.dataTreeGridView1_BeforeStartUpdate;
            this.dataTreeGridView1.AfterUpdate += this.dataTreeGridView1_AfterUpdate;
            this.addRecordToolStripMenuItem.Click += this.addRecordToolStripMenuItem_Click;
            this.toolStripButtonAddNewRecord.Click += this.toolStripButtonAddNewRecord_Click;
            this.updateToolStripMenuItem.Click += this.updateToolStripMenuItem_Click;
            this.deleteToolStripMenuItem.Click += this.deleteToolStripMenuItem_Click;
            this.toolStripButtonUpdate.Click += this.toolStripButtonUpdate_Click;
            this.toolStripButtonDeleteRecord.Click += this.toolStripButtonDeleteRecord_Click;
            this.dataTreeGridView1.AfterEndDelete += this.dataTreeGridView1_AfterEndDelete;
            this.dataTreeGridView1.SelectionChanged += this.dataTreeGridView1_SelectionChanged;
            this.dataTreeGridView1.BeforeRefreshGrid += this.dataTreeGridView1_BeforeRefreshGrid;
            this.dataTreeGridView2.BeforeRefreshGrid += this.dataTreeGridView2_BeforeRefreshGrid;
            this.dataTreeGridView2.BeforeInsert += this.dataTreeGridView2_BeforeInsert;
            this.dataTreeGridView2.BeforeStartDelete += this.dataTreeGridView2_BeforeStartDelete;
            this.dataTreeGridView2.AfterEndDelete += this.dataTreeGridView2_AfterEndDelete;
            this.dataTreeGridView2.ComboButtonListNeeded += this.dataTreeGridView2_ComboButtonListNeeded;
            this.dataTreeGridView2.BeforeStartUpdate += this.dataTreeGridView2_BeforeStartUpdate;
            this.printToolStripMenuItem.Click += this.printToolStripMenuItem_Click;
            this.finedToolStripMenuItem.Click += this.finedToolStripMenuItem_Click;
            this.styleToolStripMenuItem.Click += this.styleToolStripMenuItem_Click;
            this.toolStripSplitButton2.ButtonClick += this.toolStripSplitButton2_ButtonClick;
            this.toolStripButton1.Click += this.toolStripButton1_Click;
            this.toolStripSplitButton3.ButtonClick += this.toolStripSplitButton3_ButtonClick;
            this.sortToolStripMenuItem.Click += this.sortToolStripMenuItem_Click;
            this.filterToolStripMenuItem.Click += this.filterToolStripMenuItem_Click;
            this.exportToolStripMenuItem.Click += this.exportToolStripMenuItem_Click;
            this.recordLogToolStripMenuItem.Click += this.recordLogToolStripMenuItem_Click;
            this.refreshToolStripMenuItem.Click += this.refreshToolStripMenuItem_Click;
            this.toolStripSplitButton4.ButtonClick += this.toolStripSplitButton4_ButtonClick;
            this.dataTreeGridView1.AfterConstructFilter += this.dataTreeGridView1_AfterConstructFilter;
            this.dataTreeGridView1.BeforeStartExport += this.dataTreeGridView1_BeforeStartExport;
            this.dataTreeGridView1.BeforeCopy += this.dataTreeGridView1_BeforeCopy;
            this.dataTreeGridView1.BeforePaste += this.dataTreeGridView1_BeforePaste;
            this.copyToolStripMenuItem.Click += this.copyToolStripMenuItem_Click;
            this.pasteToolStripMenuItem.Click += this.pasteToolStripMenuItem_Click_1;
            this.toolStripButtonDrillDown.ButtonClick += this.toolStripButtonDrillDown_ButtonClick;
            this.drillDownToolStripMenuItem.Click += this.drillDownToolStripMenuItem_Click;
            this.formOptionsToolStripMenuItem.Click += this.formOptionsToolStripMenuItem_Click;
            this.buttonOK.Click += this.buttonOK_Click;
            this.buttonClose.Click += this.buttonClose_Click;
            this.AttachtoolStripMenuItem.Click += this.AttachtoolStripMenuItem_Click;
            this.toolStripButtonAttach.Click += this.toolStripButtonAttach_Click;
            this.dataTreeGridView1.BeforeShowAttach += this.dataTreeGridView1_BeforeShowAttach;
            this.dataTreeGridView2.CellFormatting += this.dataTreeGridView2_CellFormatting;
            this.FormClosed += this.FormManufacturingExecutions_FormClosed;
            this.toolStripButtonDuplicate.Click += this.toolStripButtonDuplicate_Click;
            this.toolStripButton3.Click += this.toolStripButton3_Click;
            this.dataTreeGridView1.ComboBoxButtonClick += this.dataTreeGridView1_ComboBoxButtonClick;
            this.dataTreeGridView1.AfterConstructSort += this.dataTreeGridView1_AfterConstructSort;
            this.dataTreeGridView1.AfterSort += this.dataTreeGridView1_AfterSort;
            this.dataTreeGridView2.AfterConstructSort += this.dataTreeGridView2_AfterConstructSort;
            this.toolStripButtonAddNewItem.Click += this.toolStripButtonAddNewItem_Click;
            this.toolStripButton6.Click += this.toolStripButton6_Click;
            this.toolStripButtonDeleteItem.Click += this.toolStripButtonDeleteItem_Click;
            this.dataTreeGridView2.ComboButtonButtonClick += this.dataTreeGridView2_ComboButtonButtonClick;
            this.toolStripButtonPrint.ButtonClick += this.toolStripButtonPrint_ButtonClick;
            this.toolStripButtonFined.Click += this.toolStripButtonFined_Click;
            this.toolStripButtonFilter.ButtonClick += this.toolStripButtonFilter_ButtonClick;
            this.toolStripButtonSort.ButtonClick += this.toolStripButtonSort_ButtonClick;
            this.toolStripButtonStyle.ButtonClick += this.toolStripButtonStyle_ButtonClick;
            this.toolStripButtonExport.Click += this.toolStripButtonExport_Click;
            this.toolStripButtonRecordLog.Click += this.toolStripButtonRecordLog_Click;
            this.toolStripButtonRefresh.Click += this.toolStripButtonRefresh_Click;
            this.toolStripButtonFormOptions.Click += this.toolStripButtonFormOptions_Click;
            this.dataTreeGridView1.AfterRefreshGrid += this.dataTreeGridView1_AfterRefreshGrid;
            this.KeyDown += this.FormManufacturingExecutions_KeyDown;
            this.dataTreeGridView1.AdditionalButtonReturnsValue += this.dataTreeGridView1_AdditionalButtonReturnsValue;
            this.dataTreeGridView2.BeforeUpdate += this.dataTreeGridView2_BeforeUpdate;
            this.dataTreeGridView2.BeforeDelete += this.dataTreeGridView2_BeforeDelete;
            this.dataTreeGridView1.BeforeDelete += this.dataTreeGridView1_BeforeDelete;
            this.dataTreeGridView1.CellFormatting += this.dataTreeGridView1_CellFormatting;
            this.toolStripButton2.Click += this.toolStripButton2_Click;
            this.toolStripButtonCopy.Click += this.toolStripButtonCopy_Click;
            this.toolStripButtonPaste.Click += this.toolStripButtonPaste_Click;
            this.toolStripButtonImport.Click += this.toolStripButtonImport_Click;
            this.importToolStripMenuItem.Click += this.importToolStripMenuItem_Click;
            this.dataTreeGridView1.ImporFormOKClick += this.dataTreeGridView1_ImporFormOKClick;
            this.ClientSize = new System.Drawing.Size(800, 600);
            while (tabPageItems.Controls.Count > 0) this.Controls.Add(tabPageItems.Controls[0]);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormManufacturingExecutions";
            this.Text = "FormManufacturingExecutions";
            this.ResumeLayout(false);
        }


        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
    }
}
