/*
 * Binds a tree grid control to a DataTable and sets up the control around it. The constructor
 * wires quick search, expand/collapse, data-error and scrollbar-marker handling. The SetDataSourse
 * overloads take the table plus, depending on the overload, field descriptions, a SQL Server or
 * SQL Server CE connection and adapter, or a DataBase object, and record these in shared fields.
 * Each overload assigns SourceDataTable before SetSourceDataTableEvent, because that method
 * subscribes to the table. They then run ReflectEnables(false), LoadSavedStyle,
 * ColumsAnalizer(false) and createTableForFined in that order. All except the first two also call
 * AdditionalButtons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

using DevExpress.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

using VELVETRO;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        public bool EnableDragDropOutOfLimmit = true;
        public bool ReflectEnablesOnToolsAndMenus = true;
        public bool AfterUpdateMoveCursorOnNextRow = true;

        public string FieldsManagedFromDPCC = "";

        public string FieldsNotVisible = "";

        public string FieldsShow = "";
        public string FieldsHide = "";

        public string FieldsNotVisibleInFilter = "";

        public string ToolStripButtonPrintName = "toolStripButtonPrint";
        public string ToolStripMenuItemPrintName = "printToolStripMenuItem";

        public string ToolStripButtonFilterName = "toolStripButtonFilter";
        public string ToolStripButtonGroupName = "toolStripButtonGroup";
        public string ToolStripMenuItemFilterName = "filterToolStripMenuItem";
        public string ToolStripMenuItemGroupName = "groupToolStripMenuItem";

        public string ToolStripButtonSortName = "toolStripButtonSort";
        public string ToolStripMenuItemSortName = "sortToolStripMenuItem";

        public string ToolStripButtonStyleName = "toolStripButtonStyle";
        public string ToolStripMenuItemStyleName = "styleToolStripMenuItem";

        public string ToolStripButtonFormOptionsName = "toolStripButtonFormOptions";

        // the delegates behind the events below
        private DataGridViewRowPrePaintEventHandler rowPrePaint;
        private EventHandler selectionChanged;
        private MouseEventHandler gridMouseClick;
        private MouseEventHandler cellMouseClick;
        private BeforeExpandCollapseEventHandler beforeExpandCollapse;
        private AfterExpandCollapseEventHandler afterExpandCollapse;
        private BeforeRestoreLogEventHandler beforeRestoreLog;
        private RecordMarkKeyDownEventHandler recordMarkKeyDown;

        /// <summary>
        /// Explicit add/remove over the private delegate fields lets the On* methods below invoke
        /// the subscriber list directly rather than going through the event.
        /// </summary>
        public event DataGridViewRowPrePaintEventHandler RowPrePaint
        {
            add { rowPrePaint += value; }
            remove { rowPrePaint -= value; }
        }

        public event EventHandler SelectionChanged
        {
            add { selectionChanged += value; }
            remove { selectionChanged -= value; }
        }

        public event MouseEventHandler GridMouseClick
        {
            add { gridMouseClick += value; }
            remove { gridMouseClick -= value; }
        }

        public event MouseEventHandler CellMouseClick
        {
            add { cellMouseClick += value; }
            remove { cellMouseClick -= value; }
        }

        public event BeforeExpandCollapseEventHandler BeforeExpandCollapse
        {
            add { beforeExpandCollapse += value; }
            remove { beforeExpandCollapse -= value; }
        }

        public event AfterExpandCollapseEventHandler AfterExpandCollapse
        {
            add { afterExpandCollapse += value; }
            remove { afterExpandCollapse -= value; }
        }

        public event BeforeRestoreLogEventHandler BeforeRestoreLog
        {
            add { beforeRestoreLog += value; }
            remove { beforeRestoreLog -= value; }
        }

        public event RecordMarkKeyDownEventHandler RecordMarkKeyDown
        {
            add { recordMarkKeyDown += value; }
            remove { recordMarkKeyDown -= value; }
        }

        /// <summary>
        /// Invokes the subscriber list with this control as sender, so handlers see the wrapper
        /// rather than the inner treeGridView1. Being virtual, a derived control can run code
        /// before or instead of the handlers.
        /// </summary>
        protected virtual void OnBeforeExpandCollapse(BeforeExpandCollapseArgs e)
        {
            beforeExpandCollapse(this, e);
        }

        protected virtual void OnAfterExpandCollapse(AfterExpandCollapseArgs e)
        {
            afterExpandCollapse(this, e);
        }

        protected virtual void OnBeforeRestoreLog(BeforeRestoreLogArgs e)
        {
            beforeRestoreLog(this, e);
        }

        protected virtual void OnRecordMarkKeyDown(RecordMarkKeyDownArgs e)
        {
            recordMarkKeyDown(this, e);
        }

        public string DefaultGriStyle = "";
        public string DefaultGriStyleName = "";

        string NewColumnsList = "";

        DataTable StatisticFuncionts = new DataTable();
        DataTable TMPDataTable = new DataTable();
        DataTable TMPDataTableForExport = new DataTable();

        DataTable ToolBarButtonsDataTable = new DataTable();

        bool PrintDataGrid = true;

        bool IsFirstEnter = true;

        //Колличество кнопок в toolStripTools
        int NumbersOftoolStripMenu = -1;
        /// <summary>
        /// These counters start at -1 and are given real values elsewhere in the class.
        /// </summary>
        int NumbersOfcontextMenuStrip1 = -1;
        int NumbersOfpMiscellaneous = -1;
        int QtyExistingButtons = -1;
        //"Для считывания настроек"
        DataTable ReportsDataTable = new DataTable();
        /// <summary>
        /// Filled through ref parameters by MyClassReadTPFSSD.ReadTPFSSD in AdditionalButtons, and
        /// only when an ActiveDatabase is set.
        /// </summary>
        DataTable FiltrsDataTable = new DataTable();
        DataTable SortsDataTable = new DataTable();
        DataTable StyleDataTable = new DataTable();
        DataTable DrillDownsDataTable = new DataTable();
        DataTable GroupDataTable = new DataTable();
        DataTable ImportMacrosDataTable = new DataTable();

        DataTable SelectedDT = new DataTable();

        DataTable SelectedCellsDT = new DataTable();

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        ClassReadTPFSSD MyClassReadTPFSSD = new ClassReadTPFSSD();

        DataTable FormDTForMacro = new DataTable();

        ORIS_Tools MyGalmeBex = new ORIS_Tools();

        string GriStyleXML = "";

        string _ChartXML = "";

        /// <summary>
        /// SortResult is taken from the pSortResult argument of the richer SetDataSourse overloads;
        /// the first two overloads leave it at "".
        /// </summary>
        string SortResult = "";
        string GroupResult = "";

        public string FinedWhat = "";
        string eKeyChar = "";

        bool NumericBoxIsWithCalculator = true;

        public bool ShowTreeStructure = true;
        public bool ShowPositionOnVerticalScrillBar = true;

        public DataTreeGridView()
        {
            InitializeComponent();

            // Subscribed once here, so the handler stays attached for the whole life of the
            // control.
            ouQuickSearch1.QuickSearchSucceeded += new QuickSearchSucceedEventHandler(QuickSearchSucceed);

            // Reads treeGridView1.Parent, so it relies on InitializeComponent having already
            // placed the grid inside a container; otherwise this line throws.
            treeGridView1.Height = treeGridView1.Parent.Height;

            // Forwarding handlers for the inner grid's expand/collapse events; they are the path
            // by which OnBeforeExpandCollapse and OnAfterExpandCollapse can be reached.
            treeGridView1.BeforeExpandCollapse += new TreeGridViewLib.TreeGridViewCancelEventHandler(lBeforeExpandCollapse);
            treeGridView1.AfterExpandCollapse += new TreeGridViewLib.TreeGridViewCancelEventHandler(lAfterExpandCollapse);

            //Подавляем вывод исключений из грида.
            this.treeGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.treeGridView1_DataError);
            dataGridViewStat.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.StatGridView_DataError);

            // On a new control the array is still null. InitOUCPositionOnVerticalScrollBar(1)
            // creates a one-slot array, finds the count already equal to 1 and so fills nothing.
            // Slot 0 is therefore still null after the call.
            if (this.MyOUCPositionOnVerticalScrollBar == null)
            {
                InitOUCPositionOnVerticalScrollBar(1);
            }

            if (this.MyOUCPositionOnVerticalScrollBar.Length > 0)
            {
                // Builds the single default marker by hand because the init call above left slot 0
                // empty. It is added to this control's Controls rather than the grid's, so it sits
                // over the grid.
                MyOUCPositionOnVerticalScrollBar[0] = new OUCPositionOnVerticalScrollBar();
                this.Controls.Add(MyOUCPositionOnVerticalScrollBar[0]);
                MyOUCPositionOnVerticalScrollBar[0].Size = new Size(5, 2);
                MyOUCPositionOnVerticalScrollBar[0].BackColor = Color.Blue;
                // Disabled so the 5x2 blue marker takes no mouse input or focus away from the grid
                // underneath.
                MyOUCPositionOnVerticalScrollBar[0].Enabled = false;
            }
        }

        /// <summary>
        /// Resizes the marker array to PositionsCount. Example with 3 markers and a request for 1:
        /// markers 1 and 2 are hidden and sent back, then the array shrinks to 1. They stay in
        /// Controls and are only dropped from the array. With 3 markers and a request for 4: the
        /// hide loop does not run, the array grows to 4, and slot 3 is created and added with
        /// default size and color.
        /// </summary>
        public void InitOUCPositionOnVerticalScrollBar(int PositionsCount)
        {
            if (this.MyOUCPositionOnVerticalScrollBar == null)
            {
                // An array created here has only null slots, and PositionsCountNow then equals
                // PositionsCount, so the block below is skipped and the caller must fill the
                // slots.
                this.MyOUCPositionOnVerticalScrollBar = new OUCPositionOnVerticalScrollBar[PositionsCount];
            }

            int PositionsCountNow = this.MyOUCPositionOnVerticalScrollBar.Length;

            if (PositionsCount != PositionsCountNow)
            {
                for (int i = PositionsCount; i < this.MyOUCPositionOnVerticalScrollBar.Length; i++)
                {
                    this.MyOUCPositionOnVerticalScrollBar[i].Visible = false;
                    this.MyOUCPositionOnVerticalScrollBar[i].SendToBack();
                }

                // Array.Resize keeps existing elements up to the new length and leaves any new
                // slots null; the next loop fills exactly those slots.
                Array.Resize(ref this.MyOUCPositionOnVerticalScrollBar, PositionsCount);

                for (int i = 0; i < this.MyOUCPositionOnVerticalScrollBar.Length; i++)
                {
                    if (this.MyOUCPositionOnVerticalScrollBar[i] == null)
                    {
                        this.MyOUCPositionOnVerticalScrollBar[i] = new OUCPositionOnVerticalScrollBar();
                        this.Controls.Add(MyOUCPositionOnVerticalScrollBar[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Subscribed only when OmmitSettingAutoScrollBars was set at binding time. TableNewRow
        /// fires when a row is created with NewRow, before it is added, and the grid's scrollbars
        /// are switched off at that point. Any exception is swallowed so that row creation is never
        /// interrupted.
        /// </summary>
        void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            try
            {
                if (this.OmmitSettingAutoScrollBars && this.treeGridView1.ScrollBars != ScrollBars.None)
                {
                    this.treeGridView1.ScrollBars = ScrollBars.None;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Deletion counterpart of OnTableNewRow, running after a row is deleted from the source
        /// table. It shares the same flag check and the same swallowed exceptions.
        /// </summary>
        void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            try
            {
                if (this.OmmitSettingAutoScrollBars && this.treeGridView1.ScrollBars != ScrollBars.None)
                {
                    this.treeGridView1.ScrollBars = ScrollBars.None;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Having any DataError handler keeps DataGridView from showing its default error dialog.
        /// Cancel = true marks the failed operation as cancelled.
        /// </summary>
        private void treeGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        private void StatGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }
        /// <summary>
        /// The flag is checked only at binding time, so setting OmmitSettingAutoScrollBars later
        /// has no effect until SetDataSourse runs again. Each call adds another subscription;
        /// binding the same table twice runs both handlers twice, which only repeats the same
        /// assignment.
        /// </summary>
        private void SetSourceDataTableEvent()
        {
            if (this.OmmitSettingAutoScrollBars)
            {
                SourceDataTable.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
                SourceDataTable.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            }
        }
        /// <summary>
        /// Minimal binding: no connection, adapter or field descriptions, and no toolbar buttons.
        /// DetermineParentIsMDI runs last and does not affect a style name here.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable)
        {
            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            ReflectEnables(false);

            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            DetermineParentIsMDI();
        }

        /// <summary>
        /// Same as the plain overload, but it flags FieldsDescription and stores the description
        /// table directly in _FieldTable without passing it through GetFieldDescriptions.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, DataTable pFieldsDescriptionTable, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            FieldsDescription = true;
            MyDORVOTRO_Interface = pORIS_Interface;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _FieldTable = pFieldsDescriptionTable;

            ReflectEnables(false);
            LoadSavedStyle();

            ColumsAnalizer(false);

            createTableForFined();

            DetermineParentIsMDI();
        }

        /// <summary>
        /// SQL Server binding that also enables saving grid data (SQL_Update) and properties. The
        /// adapter is stored for later updates, and its settings drive AdditionalButtons.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlConnection pConnectionForGridDateAndPublicStyleSaveing, ref SqlDataAdapter pDataAdapterForGridDateSaveing, DataTable pFieldsDescriptionTable, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SQL_Update = true;
            FieldsDescription = true;
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _Connection = pConnectionForGridDateAndPublicStyleSaveing;
            SQL_Connection = true;

            _DataAdapter = pDataAdapterForGridDateSaveing;
            // SqlCommandBuilder generates insert, update and delete commands for the adapter from
            // its SelectCommand, so the adapter's SelectCommand must already be set up for the
            // table.
            _Builder = new SqlCommandBuilder(pDataAdapterForGridDateSaveing);

            _TableName = ViewOrTableName;

            GetFieldDescriptions(pFieldsDescriptionTable);

            // Must run before CorrectStryleName, which appends "/MDI" to the style name only when
            // ParentIsMDI is already true.
            DetermineParentIsMDI();

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            // The WHERE text is derived once here from the filter XML; later changes to _FilterXML
            // do not update it unless it is recomputed.
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            // Runs only after connection, style name, filter, sort and tool strips are set,
            // because the loading and column analysis steps read those fields.
            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// SQL Server CE twin of the overload above. It sets the CE flags, connection, adapter and
        /// command builder instead of the SQL Server ones.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlCeConnection pConnectionForGridDateAndPublicStyleSaveing, ref SqlCeDataAdapter pDataAdapterForGridDateSaveing, DataTable pFieldsDescriptionTable, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SQLCE_Update = true;
            FieldsDescription = true;
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _CeConnection = pConnectionForGridDateAndPublicStyleSaveing;
            SQLCE_Connection = true;

            _CeDataAdapter = pDataAdapterForGridDateSaveing;
            _CeBuilder = new SqlCeCommandBuilder(pDataAdapterForGridDateSaveing);

            _TableName = ViewOrTableName;

            GetFieldDescriptions(pFieldsDescriptionTable);

            DetermineParentIsMDI();

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// Takes connection details from a DataBase object, choosing the CE or the SQL Server
        /// connection by isDBCompactEdition. No adapter or builder is stored and no update flag is
        /// set. Because ActiveDatabase is non-null, AdditionalButtons reads its button settings
        /// through ReadTPFSSD.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, DataBase pActiveDataBase, DataTable pFieldsDescriptionTable, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            FieldsDescription = true;
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            ActiveDatabase = pActiveDataBase;

            // Only one of SQL_Connection and SQLCE_Connection is set by this call, matching the
            // connection actually stored.
            if (!ActiveDatabase.isDBCompactEdition)
            {
                _Connection = ActiveDatabase.DBConnection;

                SQL_Connection = true;
            }
            else
            {
                _CeConnection = ActiveDatabase.DBCeConnection;

                SQLCE_Connection = true;
            }

            _TableName = ViewOrTableName;

            GetFieldDescriptions(pFieldsDescriptionTable);

            DetermineParentIsMDI();

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// Treats a parent whose MinimumSize.Width is 0 as an MDI host. It only ever sets
        /// ParentIsMDI to true and never resets it. With no parent yet, for example when binding
        /// before the control is placed on a form, the flag is left as it is. Exceptions are
        /// ignored.
        /// </summary>
        private void DetermineParentIsMDI()
        {
            try
            {
                if (this.Parent == null)
                {
                    return;
                }

                if (this.Parent.MinimumSize.Width == 0)
                {
                    this.ParentIsMDI = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Also stores the un-suffixed name in _StyleName_Default, which AdditionalButtons passes
        /// to ReadTPFSSD. Example: ("Orders", "") gives a default of "Orders" and returns
        /// "Orders/MDI" when ParentIsMDI is true, or "Orders" otherwise. ("Orders", "Wide") gives
        /// "Wide" or "Wide/MDI".
        /// </summary>
        private string CorrectStryleName(string ViewOrTableName, string StyleName)
        {
            _StyleName_Default = (StyleName == "" ? ViewOrTableName : StyleName);

            if (!ParentIsMDI)
            {
                return _StyleName_Default;
            }
            else
            {
                return _StyleName_Default + "/MDI";
            }
        }

        /// <summary>
        /// Without ActiveDatabase it adds only the filter, sort, style and group buttons. With
        /// ActiveDatabase it first loads the settings tables, and if ReadTPFSSD returns false no
        /// buttons are added at all.
        /// </summary>
        private void AdditionalButtons()
        {
            if (ActiveDatabase == null)
            {
                AddFilterButtons();
                AddSortButtons();
                AddStyleButtons();
                AddGroupButtons();

                return;
            }

            // The ref arguments let ReadTPFSSD fill the class's settings tables, which the
            // Add*Buttons calls below then read. The task GUID and the un-suffixed default style
            // name select which settings are read.
            if (!MyClassReadTPFSSD.ReadTPFSSD(ref this.ToolBarButtonsDataTable, ref this.ReportsDataTable, ref this.FiltrsDataTable, ref this.SortsDataTable, ref this.StyleDataTable, ref this.DrillDownsDataTable, ref this.GroupDataTable, ref this.ImportMacrosDataTable, ActiveDatabase, this.TaskMenuGUID, this._StyleName_Default))
            {
                return;
            }

            AddFilterButtons();
            AddSortButtons();
            AddStyleButtons();

            // Adds a Boolean "Checked" column to the reports table just filled, before
            // AddReportButtons uses it.
            ReportsDataTable.Columns.Add("Checked", System.Type.GetType("System.Boolean"));

            AddReportButtons();

            AddDrillDownButtons();

            AddMiscellaneousButtons();

            AddGroupButtons();
        }

        /// <summary>
        /// SQL Server binding without a field-description table. DetermineParentIsMDI is not called
        /// here, so CorrectStryleName uses whatever ParentIsMDI already holds.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlConnection pConnectionForGridDateAndPublicStyleSaveing, ref SqlDataAdapter pDataAdapterForGridDateSaveing, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SQL_Update = true;
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _Connection = pConnectionForGridDateAndPublicStyleSaveing;
            SQL_Connection = true;

            _DataAdapter = pDataAdapterForGridDateSaveing;
            _Builder = new SqlCommandBuilder(pDataAdapterForGridDateSaveing);

            _TableName = ViewOrTableName;

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// SQL Server CE counterpart of the previous overload, with the same order of steps and the
        /// same absence of a DetermineParentIsMDI call.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlCeConnection pConnectionForGridDateAndPublicStyleSaveing, ref SqlCeDataAdapter pDataAdapterForGridDateSaveing, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SQLCE_Update = true;
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _CeConnection = pConnectionForGridDateAndPublicStyleSaveing;
            SQLCE_Connection = true;

            _CeDataAdapter = pDataAdapterForGridDateSaveing;
            _CeBuilder = new SqlCeCommandBuilder(pDataAdapterForGridDateSaveing);

            _TableName = ViewOrTableName;

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        /// <summary>
        /// Connection-only SQL Server binding: SQL_Connection is set, but no adapter, builder or
        /// SQL_Update flag. Properties can be saved, and grid rows are not written back through
        /// this overload's settings.
        /// </summary>
        public void SetDataSourse(DataTable pDataTable, SqlConnection pConnectionForGridDateAndPublicStyleSaveing, string ViewOrTableName, string StyleName, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pFilterXML, string pSortResult, ToolStrip ptoolStripTools = null, ToolStrip ptoolStripMiscellaneous = null, ToolStripMenuItem ptoolStripMenu = null, string pTaskMenuGUID = "")
        {
            SaveProperties = true;

            SourceDataTable = pDataTable;

            SetSourceDataTableEvent();

            _Connection = pConnectionForGridDateAndPublicStyleSaveing;
            SQL_Connection = true;

            _TableName = ViewOrTableName;

            _StyleName = CorrectStryleName(ViewOrTableName, StyleName);

            MyDORVOTRO_Interface = pORIS_Interface;

            _FilterXML = pFilterXML;
            _SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);

            SortResult = pSortResult;

            this.TaskMenuGUID = pTaskMenuGUID;

            toolStripTools = ptoolStripTools;
            toolStripMiscellaneous = ptoolStripMiscellaneous;
            toolStripMenu = ptoolStripMenu;

            ReflectEnables(false);
            LoadSavedStyle();
            ColumsAnalizer(false);

            createTableForFined();

            AdditionalButtons();
        }

        public bool InsertImportedRecords = true;

        /// <summary>
        /// -1 is the starting value before any auto-increment column is recorded elsewhere in the
        /// class.
        /// </summary>
        int AutoIncrementField = -1;
        public string AutoIncrementFieldName = "";

        public int ImageColumnForTree = -1;
        int treeGridViewItemParentID = -1;

        TextBoxAndImageColumn Colmtxt = new TextBoxAndImageColumn();

        public bool exportCheckBoxShowExportFileIsVisible = true;
        public bool exportCheckBoxShowExportFileValue = true;

        public bool exportCheckBoxExportSelectedRecordsIsVisible = true;
        public bool exportCheckBoxExportSelectedRecordsValue = true;

        public bool ExportCheckBoxExportVisibleColumnsIsVisible = true;
        public bool ExportCheckBoxExportVisibleColumnsValue = true;

        string SequenceNumberFieldName = "SequenceNumber";

        /// <summary>
        /// Both frozen-column indices start at -1 until they are set elsewhere in the class.
        /// </summary>
        int FrozenDisplayIndex = -1;
        private int FrozenColumnIndex = -1;

        public string DLL_NameForTranslate = "";
    }
}
