/*
 * Shows account turnovers in a tree grid, with a period, currency and cost panel above it. The
 * form is either an MDI child or a form from which the user chooses records. The constructors
 * store the database, the mode and the caller's values, build the controls and call Init. Init
 * reads saved settings, fills the table through Turnover.ListFillData, binds it to the grid and
 * translates the code texts. Later reloads come through the grid's BeforeRefreshGrid and
 * AfterConstructFilter events into RefreshGrid, and each reload ends in HideColumns, so currency
 * and stock columns follow the panel. MyDPCCstruct, Filter, FilterXML and SORT_String are shared
 * by these steps and saved back to settings in FormClosing.
 */
namespace JaldaDor
{
    using OA_BusinessObject;
    using OA_InterfaceOptions;
    using GalmeBex;
    using JaldaDor.Properties;
    using VELVETRO;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Implements TranslateMDI and RefreshGridMDIForm, so a host can call TranslateMDIForm and
    /// RefreshGridMDIForm on this form.
    /// </summary>
    public class FormTurnover : Form, TranslateMDI, RefreshGridMDIForm
    {
        private IContainer components;
        /// <summary>
        /// Tree grid that shows DataTable. Selection, current-row and attach code index its
        /// SourceDataTable directly, while CellFormatting first maps display rows through
        /// GetTableIndex.
        /// </summary>
        private DataTreeGridView dataTreeGridView1;
        /// <summary>
        /// Database name, used as the suffix of every settings key this form reads or writes, so
        /// each database keeps its own filter, sort and panel state.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Table filled by ListFillData in Init and replaced through the ref argument of
        /// ListRefresh on each reload. It is handed back to the grid through e.pDatatable.
        /// RefreshGrid and FormClosed set it to null.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// After Init this holds a WHERE clause. Before Init it can hold filter XML passed by the
        /// caller.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Filter in XML form. It is kept beside the WHERE clause in Filter, because SetDataSourse
        /// receives the XML and FormClosing saves it under CurrentFilter.
        /// </summary>
        private string FilterXML = "";
        private Button buttonClose;
        /// <summary>
        /// Choose button. Init hides it in MDIChildForm mode and when ShowChooseButton is false.
        /// The Enter key reaches its handler directly.
        /// </summary>
        private Button buttonOK;
        /// <summary>
        /// A comma-separated list of IDs. It is read by the caller after Choose returns OK.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Sort expression passed to every load. AfterConstructSort replaces it with the grid's
        /// result, CorrectSORT_String may prepend [Level], and FormClosing saves it.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// Stays false with the first constructor. It decides whether Choose and Close remain
        /// visible outside MDIChildForm mode and whether Enter triggers Choose.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Passed to the grid as ShowTreeStructure in Init, before SetDataSourse binds the data.
        /// </summary>
        private bool ShowTreeStructure = true;
        /// <summary>
        /// These arrays are filled with translated texts in Init and indexed by the stored numeric
        /// codes.
        /// </summary>
        private string[] AccountTypes = new string[4];
        private string[] AccountCategory = new string[3];
        private string[] AccountWriteOffMethod = new string[4];
        private string[] ItemType = new string[3];
        private ToolStripMenuItem attachtoolStripMenuItem;
        private ToolStripMenuItem collapsAllToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripButton toolStripButtonFined;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonUpdate;
        /// <summary>
        /// Supplies the connection, licence type, options such as EnableLaunchGCC, register
        /// currencies and the error list that Init and HideColumns failures are added to.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned, chosen by isDBCompactEdition.
        /// The other stays null.
        /// </summary>
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// MDIChildForm versus any other value chooses the layout in Init, the settings keys,
        /// whether Escape and Enter act, and whether panel changes are saved.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Scratch object used only to parse the global-period XML. Just its start and end dates
        /// are copied into MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Period, currency and cost selection used for loading and for column visibility.
        /// RefreshGrid overwrites it from oucdpcc1 before each reload, so changes made only to this
        /// field are lost on the next reload.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        private bool isDBCompactEdition;
        /// <summary>
        /// Backing field of the GetTurnoverAccountsID event, replaced atomically by the add and
        /// remove accessors below.
        /// </summary>
        private GetTurnoverAccountsIDEventHandler GetTurnoverAccountsIDEvent;
        /// <summary>
        /// Set by TranslateMDIForm. Init reads it when it translates the enum names into the code
        /// arrays.
        /// </summary>
        private ResourceManager LocRM;
        private MenuStrip menuStrip1;
        /// <summary>
        /// Host interface passed to every settings read and write, to error display and to the
        /// delete progress calls.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Helper used for settings, translation, error display, row selection, record merging and
        /// the category colours in CellFormatting. It is disposed in FormClosed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Panel holding the period, currency, cost centre and cost unit choices. Its MyDPCCstruct
        /// is the live selection that reloads and drill-downs read.
        /// </summary>
        private OUCDPCC oucdpcc1;
        /// <summary>
        /// Identifier passed to the grid in SetDataSourse together with the toolbars and the Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "ea93ad6e-1ce2-4e35-ab7b-10b1b61820ab";
        /// <summary>
        /// Business object that loads and refreshes the data. It also supplies the ID field name,
        /// view name, base column count and the statistics row shown by the grid.
        /// </summary>
        private Turnover MyTurns = new Turnover();
        private ToolStrip toolStripAction;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStrip toolStripMiscellaneous;
        private ToolStrip toolStripTools;

        /// <summary>
        /// Lock-free subscription. The compare-exchange is retried until no other thread has
        /// replaced the delegate between the read and the swap, so no concurrent add or remove is
        /// lost.
        /// </summary>
        public event GetTurnoverAccountsIDEventHandler GetTurnoverAccountsID
        {
            add
            {
                GetTurnoverAccountsIDEventHandler pEvent = GetTurnoverAccountsIDEvent;
                while (true)
                {
                    GetTurnoverAccountsIDEventHandler refThis = pEvent;
                    // Delegate.Combine returns a new delegate and leaves refThis unchanged, so
                    // refThis can still serve as the comparand for the swap.
                    GetTurnoverAccountsIDEventHandler combinedEvent = (GetTurnoverAccountsIDEventHandler)Delegate.Combine(refThis, value);
                    // The field is written only if it still equals refThis. The returned value is
                    // what the field held, and after a failed swap it becomes the next snapshot.
                    pEvent = Interlocked.CompareExchange(ref GetTurnoverAccountsIDEvent, combinedEvent, refThis);
                    if (ReferenceEquals(pEvent, refThis))
                    {
                        break;
                    }
                }
            }
            remove
            {
                GetTurnoverAccountsIDEventHandler pEvent = GetTurnoverAccountsIDEvent;
                while (true)
                {
                    GetTurnoverAccountsIDEventHandler refThis = pEvent;
                    // Removing a handler that is not subscribed returns the list unchanged, and
                    // removing the last one gives null, which OnGetTurnoverAccountsID treats as no
                    // subscribers.
                    GetTurnoverAccountsIDEventHandler removedEvent = (GetTurnoverAccountsIDEventHandler)Delegate.Remove(refThis, value);
                    pEvent = Interlocked.CompareExchange(ref GetTurnoverAccountsIDEvent, removedEvent, refThis);
                    if (ReferenceEquals(pEvent, refThis))
                    {
                        break;
                    }
                }
            }
        }

        protected virtual void OnGetTurnoverAccountsID(GetTurnoverAccountsIDEventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (this.GetTurnoverAccountsIDEvent != null)
            {
                this.GetTurnoverAccountsIDEvent(this, e);
            }
        }

        /// <summary>
        /// Errors from Init are logged to the database error list rather than thrown, and Load
        /// displays them.
        /// </summary>
        public FormTurnover(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Everything Init needs from the database object is copied before InitializeComponent
            // and Init run.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // The controls must exist before Init, which moves them, sets grid options and binds
            // the data.
            this.InitializeComponent();
            this.ShowInTaskbar = false;
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            // The try keeps construction going when Init throws. The logged error stays in
            // ActiveDatabase until Load shows it.
            try
            {
                this.Init();
            }
            catch (Exception Ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// pFilter_String is filter XML and is used only outside selection mode. pSelectedIDs is a
        /// comma-separated list of IDs to preselect.
        /// </summary>
        public FormTurnover(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowTreeStructure = true, bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            // Load uses SelectedIDs to preselect rows. Choose later overwrites it with the user's
            // choice.
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            // Outside MDIChildForm mode this struct is used as given. In MDIChildForm mode Init
            // replaces it with the panel state stored in settings.
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowTreeStructure = pShowTreeStructure;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            this.InitializeComponent();
            this.ShowInTaskbar = true;
            try
            {
                this.Init();
            }
            catch (Exception Ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Prepends [Level] to the sort when the grid has a tree column, so that tree levels stay
        /// grouped. For example, "Account DESC" becomes "[Level],Account DESC", and an empty sort
        /// becomes "[Level]". Any case-insensitive "LEVEL" already in the string leaves it
        /// unchanged. The result is also stored back into SORT_String, so it is later saved as the
        /// user's sort.
        /// </summary>
        private string CorrectSORT_String()
        {
            if (this.dataTreeGridView1.ExistsTreeColumn && (this.SORT_String.ToUpper().IndexOf("[LEVEL]") == -1) && (this.SORT_String.ToUpper().IndexOf("LEVEL") == -1))
            {
                // Trim only decides whether a comma is needed, and the untrimmed text is appended.
                // For example, "  Account" becomes "[Level],  Account".
                this.SORT_String = "[Level]" + ((this.SORT_String.Trim() == "") ? "" : ("," + this.SORT_String));
            }
            return this.SORT_String;
        }

        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // Only selection mode saves the DPCC choice, keyed by form name and database. Both
            // modes reload the grid and re-apply column visibility.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The key is the same one Init reads, so the next MDIChildForm opening restores
                // this panel state.
                this.MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyDORVOTRO_Interface);
            }
            this.dataTreeGridView1.RefreshGrid();
            this.HideColumns();
        }

        /// <summary>
        /// The grid asks the form for fresh data. The reloaded table is handed back through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The wait cursor covers the database reload and is reset after the new table has been
            // placed in e.pDatatable.
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
            // Focus goes back to the grid after the reload, so keyboard work continues there.
            this.dataTreeGridView1.Focus();
        }

        /// <summary>
        /// The XML is kept for saving on close. The derived WHERE clause drives the reload.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            // The WHERE clause must be derived before RefreshGrid, which passes Filter to
            // ListRefresh.
            this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collects the IDs of the selected rows as a comma-separated list. For example, rows with
        /// IDs 5 and 9 give "5,9". With nothing selected, SelectedIDs stays empty, the grid signals
        /// the missing choice, and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so an earlier choice does not survive a Choose with nothing selected.
            this.SelectedIDs = "";
            // The returned values are used directly as row positions in SourceDataTable.
            int[] SelectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedRowIndexes != null) && (SelectedRowIndexes.Length > 0))
            {
                foreach (int rowIndex in SelectedRowIndexes)
                {
                    if (this.SelectedIDs != "")
                    {
                        this.SelectedIDs = this.SelectedIDs + ",";
                    }
                    // Each value is appended through its string form. A DBNull ID adds an empty
                    // entry, so rows with IDs 5, null and 9 give "5,,9".
                    this.SelectedIDs = this.SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[rowIndex][this.MyTurns.IDFieldName];
                }
            }
            if ((SelectedRowIndexes == null) || (SelectedRowIndexes.Length == 0))
            {
                this.dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                // DialogResult is set before Close, so a ShowDialog caller sees OK and can then
                // read SelectedIDs.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing here leaves DialogResult unset, so the caller does not get OK and should
            // ignore SelectedIDs.
            base.Close();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the matching toolbar handler do the same work in the same order,
            // so a change to one belongs in the other too.
            this.dataTreeGridView1.ShowFormStyle();
            this.HideColumns();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
            this.HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Cancels the grid's own statistics and copies the values computed by MyTurns. Column i of
        /// MyTurns.Statistics goes into the column with the same name in row 0 of e.Statistics.
        /// Both tables must have a row 0, and e.Statistics must contain every name.
        /// </summary>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            // num is the last column index, so the loop runs 0 to Count-1. With no columns,
            // nothing is copied and the grid's own statistics stay cancelled.
            int num = this.MyTurns.Statistics.Columns.Count - 1;
            for (int i = 0; i <= num; i++)
            {
                e.Statistics.Rows[0][this.MyTurns.Statistics.Columns[i].ColumnName] = this.MyTurns.Statistics.Rows[0][i];
            }
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle bounds = this.toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle bounds = this.drillDownToolStripMenuItem.Bounds;
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The sort is stored as the grid built it. [Level] is added only when the next load
            // calls CorrectSORT_String.
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// Keys reach the form first because KeyPreview is set in InitializeComponent. Outside
        /// selection mode, Escape closes the form. Enter acts as Choose only when the Choose button
        /// is enabled for this form. Both keys act only when DetectFocusOnFormControll allows it.
        /// </summary>
        private void form_DLLMDIForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode != OAFormShowModeENUM.MDIChildForm)
            {
                if (((e.KeyCode == Keys.Escape) && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
                {
                    this.Close();
                }
                if (((e.KeyCode == Keys.Return) && (this.ShowChooseButton && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))))
                {
                    // The handler ignores sender and args, so nulls are fine here.
                    this.buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Only a newly created style is saved. Columns are hidden again because applying a style
        /// can change their visibility.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
                this.HideColumns();
            }
        }

        /// <summary>
        /// Printouts carry the period, currency and cost selection text as their header.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Drill-down and miscellaneous actions receive the control's current struct, not
        /// MyDPCCstruct, so unrefreshed changes in the panel are included.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// A return value of exactly "-1" (after trimming) asks for a full reload. Any other value
        /// is read as a comma-separated list of record IDs, and only those rows are reloaded and
        /// merged into the grid. The grid work is passed through Invoke because this event can
        /// arrive from a thread other than the UI thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke(new MethodInvoker(delegate {
                        this.dataTreeGridView1.RefreshGrid();
                    }));
                }
            }
            else
            {
                // Receives only the returned rows. It is read by the merge below and never bound
                // to the grid.
                DataTable TMPDataTable = new DataTable();
                // A separate Turnover instance does the partial load, and MyTurns is not called
                // here.
                Turnover ForSyncronization = new Turnover();
                string IDsList = "";
                // Parts that do not parse as long are dropped from the IN list. For example, " 12,
                // x,7" gives "12,7".
                foreach (string ReturnValue in e.ReturnValue.Split(new char[] { ',' }))
                {
                    long ID;
                    if (long.TryParse(ReturnValue.Trim(), out ID))
                    {
                        IDsList = IDsList + ((IDsList == "") ? "" : ",") + ID.ToString();
                    }
                }
                // Loads with the cleaned ID list, no sort and the panel's current struct, so the
                // merged rows match the user's present period and currency.
                ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + IDsList + ")", "", "", 0);
                // Rows are merged only when ShowErrorMessage reports that no error was shown after
                // the reload.
                if (!this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                {
                    // The merge loop uses the raw split parts, not the cleaned list. For " 12,
                    // x,7", SynchronizeDataTableOneRecord receives " 12", " x" and "7" in turn.
                    string[] AdditionalsReturnValues = e.ReturnValue.Split(new char[] { ',' });
                    if (AdditionalsReturnValues.Length != 0)
                    {
                        if (this.dataTreeGridView1.InvokeRequired)
                        {
                            this.dataTreeGridView1.Invoke(new MethodInvoker(delegate {
                                DataTable SourceDataTable = this.dataTreeGridView1.SourceDataTable;
                                int loopTo = AdditionalsReturnValues.Length - 1;
                                for (int Ctr = 0; Ctr <= loopTo; Ctr++)
                                {
                                    this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, AdditionalsReturnValues[Ctr]);
                                }
                                // Repaints the grid, so the merged values appear without a full
                                // reload.
                                this.dataTreeGridView1.Refresh();
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Colours and translates cells. The display row is mapped to its source row through
        /// GetTableIndex, because the tree order differs from the table order. Any exception, such
        /// as a DBNull value failing to parse, is swallowed and the cell keeps its default look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int Dtindex = this.dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow DRow = this.dataTreeGridView1.SourceDataTable.Rows[Dtindex];
                string str = this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                // Only the Account column is coloured by category: 0 is black, 1 follows the item
                // type, 2 follows the person flag, and other categories keep the default colours.
                if (str == "Account")
                {
                    string Str = DRow["Category"].ToString();
                    if (Str == "0")
                    {
                        e.CellStyle.ForeColor = Color.Black;
                        e.CellStyle.SelectionForeColor = Color.White;
                    }
                    else if (Str == "1")
                    {
                        // Item types 0 and 1 have their own colours. Any other value, including an
                        // empty one, gets the service colours.
                        if (DRow["Item type"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = this.MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (DRow["Item type"].ToString() == "1")
                        {
                            e.CellStyle.ForeColor = this.MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = this.MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                    }
                    else if (Str == "2")
                    {
                        // The flag is compared with its string form "True", so False or DBNull
                        // gives the organisation colours.
                        if (DRow["Is person"].ToString() == "True")
                        {
                            e.CellStyle.ForeColor = this.MyVELVETRO_Tools.PersonForeColor;
                            e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.PersonSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = this.MyVELVETRO_Tools.OrganzationForeColor;
                            e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.OrganzationSelectionForeColor;
                        }
                    }
                    // These checks run after the category colours and override them in order:
                    // closed text turns gray, a nonbalance row gets a light background, and a
                    // stored account colour wins over both.
                    if (DRow["Close"].ToString() == "True")
                    {
                        e.CellStyle.ForeColor = Color.Gray;
                    }
                    if (DRow["Nonbalance"].ToString() == "True")
                    {
                        e.CellStyle.BackColor = Color.FromArgb(230, 230, 230);
                    }
                    if (!DBNull.Value.Equals(DRow["Account back color"]))
                    {
                        // The account colour is stored as an ARGB integer and is copied to the
                        // selection background so it stays visible when the row is selected.
                        e.CellStyle.BackColor = Color.FromArgb(int.Parse(DRow["Account back color"].ToString()));
                        e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                    }
                }
                else if (str == "Type")
                {
                    // Codes outside 0..1 keep the stored number. A non-numeric code throws, and
                    // the catch below absorbs it.
                    int AccountType = int.Parse(DRow["Type"].ToString());
                    if ((AccountType >= 0) && (AccountType <= 1))
                    {
                        e.Value = this.AccountTypes[AccountType];
                    }
                }
                else if (str == "Category")
                {
                    int Category = int.Parse(DRow["Category"].ToString());
                    if ((Category >= 0) && (Category <= 3))
                    {
                        e.Value = this.AccountCategory[Category];
                    }
                }
                else if (str == "WriteOff method")
                {
                    int WriteOffMethod = int.Parse(DRow["WriteOff method"].ToString());
                    if ((WriteOffMethod >= 0) && (WriteOffMethod <= 3))
                    {
                        e.Value = this.AccountWriteOffMethod[WriteOffMethod];
                    }
                }
                else if (str == "Item type")
                {
                    int ItemTypeIndex = int.Parse(DRow["Item type"].ToString());
                    if ((ItemTypeIndex >= 0) && (ItemTypeIndex <= 3))
                    {
                        e.Value = this.ItemType[ItemTypeIndex];
                    }
                }
                else if ((((str == "Start debit balance") || (str == "Debit balance") || (str == "Start debit equivalent") || (str == "Debit equivalent") || (str == "Start debit equivalent2") || (str == "Debit equivalent2")) && (DRow["Type"].ToString() == "1")) && (double.Parse(e.Value.ToString()) != 0.0))
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
                else if ((((str == "Start credit balance") || (str == "Credit balance") || (str == "Start credit equivalent") || (str == "Credit equivalent") || (str == "Start credit equivalent2") || (str == "Credit equivalent2")) && (DRow["Type"].ToString() == "0")) && (double.Parse(e.Value.ToString()) != 0.0))
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
                else if (((str == "Stock balance") || (str == "Start stock balance")) && (double.Parse(e.Value.ToString()) < 0.0))
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            catch (Exception)
            {
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button also opens its list.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The progress bar is started only when the grid flags the first call, sized to the number
        /// of rows being deleted.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Later calls in the same delete run skip ProgressStart and only advance the bar by
            // calling Progress.
            if (e.IsProgressStart)
            {
                this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            this.MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyDORVOTRO_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            this.ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            this.ShowAttach();
        }

        /// <summary>
        /// Opens the documents of the current row's debtor/creditor or item. With no current row,
        /// or when both IDs are 0, nothing opens.
        /// </summary>
        private void ShowAttach()
        {
            if (this.dataTreeGridView1.CurrentRowIndex != -1)
            {
                // Both IDs come from the CurrentRowIndex row of SourceDataTable, used directly as
                // a table index.
                int DCID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
                int ItemID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
                if ((DCID != 0) || (ItemID != 0))
                {
                    // The documents form gets the item and debtor/creditor IDs in their own
                    // argument positions. The other numeric arguments are 0.
                    FormBinaryDocuments formBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, 0, ItemID, DCID, true, 0, 0, 0, 0);
                    // ShowDialog blocks until the documents form closes, and then the grid is used
                    // again.
                    formBinaryDocuments.ShowDialog();
                }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Releases helpers and the grid after the settings have been saved in FormClosing. The
        /// collection runs only when the database option EnableLaunchGCC is "1".
        /// </summary>
        private void FormTurnover_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyTurns.Dispose();
            // The grid is disposed here, after FormClosing has already saved its style.
            this.dataTreeGridView1.Dispose();
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ExpandAll();
        }

        /// <summary>
        /// Exported tables get the same equivalent-column adjustment that TranslateMDIForm applies
        /// to the visible grid.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            this.MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. The base class disposes the
            // controls.
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Toolbars and the menu start hidden. Init shows the toolbars outside selection mode and
        /// passes them, with the Tools menu, to SetDataSourse.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTurnover));
            this.buttonClose = new Button();
            this.buttonOK = new Button();
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new ToolStripMenuItem();
            this.addChildToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.finedToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.attachtoolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.collapsAllToolStripMenuItem = new ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.drillDownToolStripMenuItem = new ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripAction = new ToolStrip();
            this.toolStripButtonAddNewRecord = new ToolStripButton();
            this.toolStripButtonAddChild = new ToolStripButton();
            this.toolStripButtonUpdate = new ToolStripButton();
            this.toolStripButtonDeleteRecord = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.toolStripButtonCopy = new ToolStripButton();
            this.toolStripButtonPaste = new ToolStripButton();
            this.toolStripTools = new ToolStrip();
            this.toolStripButtonPrint = new ToolStripSplitButton();
            this.toolStripButtonFined = new ToolStripButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripButtonAttach = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripButtonFormOptions = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.toolStripMiscellaneous = new ToolStrip();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.oucdpcc1 = new OUCDPCC();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            this.buttonClose.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.buttonClose.Location = new Point(388, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(93, 24);
            this.buttonClose.TabIndex = 0x16;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.buttonOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.buttonOK.Image = Resources.Choose;
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(0x11e, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x65, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.editToolStripMenuItem, this.toolsToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(0x1e4, 0x18);
            this.menuStrip1.TabIndex = 0x18;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.addRecordToolStripMenuItem, this.addChildToolStripMenuItem, this.updateToolStripMenuItem, this.deleteToolStripMenuItem, this.toolStripSeparator12, this.copyToolStripMenuItem, this.pasteToolStripMenuItem });
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(0x27, 20);
            this.editToolStripMenuItem.Text = "Edit";
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.LButton | Keys.MButton | Keys.Back | Keys.Space;
            this.addChildToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.updateToolStripMenuItem.Text = "Update";
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.toolStripSeparator12.MergeAction = MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new Size(0xdb, 6);
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.copyToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            this.pasteToolStripMenuItem.Size = new Size(0xde, 0x16);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.printToolStripMenuItem, this.finedToolStripMenuItem, this.filterToolStripMenuItem, this.sortToolStripMenuItem, this.styleToolStripMenuItem, this.exportToolStripMenuItem, this.attachtoolStripMenuItem, this.toolStripSeparator1, this.collapsAllToolStripMenuItem, this.expandAllToolStripMenuItem, this.toolStripSeparator2, this.refreshToolStripMenuItem, this.toolStripSeparator3, this.drillDownToolStripMenuItem, this.formOptionsToolStripMenuItem });
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(0x2e, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
            this.printToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new EventHandler(this.printToolStripMenuItem_Click);
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.finedToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new EventHandler(this.finedToolStripMenuItem_Click);
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.T;
            this.filterToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new EventHandler(this.filterToolStripMenuItem_Click);
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new EventHandler(this.styleToolStripMenuItem_Click);
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = Resources.Export;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            this.attachtoolStripMenuItem.Enabled = false;
            this.attachtoolStripMenuItem.Image = Resources.Attach;
            this.attachtoolStripMenuItem.MergeAction = MergeAction.Replace;
            this.attachtoolStripMenuItem.Name = "attachtoolStripMenuItem";
            this.attachtoolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.attachtoolStripMenuItem.Text = "Record related binary documents";
            this.attachtoolStripMenuItem.Click += new EventHandler(this.attachtoolStripMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(0xf6, 6);
            this.collapsAllToolStripMenuItem.Image = Resources.CollapsAll;
            this.collapsAllToolStripMenuItem.Name = "collapsAllToolStripMenuItem";
            this.collapsAllToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Q;
            this.collapsAllToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.collapsAllToolStripMenuItem.Text = "Collaps all";
            this.collapsAllToolStripMenuItem.Click += new EventHandler(this.collapsAllToolStripMenuItem_Click);
            this.expandAllToolStripMenuItem.Image = Resources.ExpandAll;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.E;
            this.expandAllToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new EventHandler(this.expandAllToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(0xf6, 6);
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(0xf6, 6);
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.X;
            this.drillDownToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            this.drillDownToolStripMenuItem.Click += new EventHandler(this.drillDownToolStripMenuItem_Click);
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new Size(0xf9, 0x16);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new EventHandler(this.formOptionsToolStripMenuItem_Click);
            this.toolStripAction.Dock = DockStyle.None;
            this.toolStripAction.Items.AddRange(new ToolStripItem[] { this.toolStripButtonAddNewRecord, this.toolStripButtonAddChild, this.toolStripButtonUpdate, this.toolStripButtonDeleteRecord, this.toolStripSeparator11, this.toolStripButtonCopy, this.toolStripButtonPaste });
            this.toolStripAction.Location = new Point(3, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new Size(156, 0x19);
            this.toolStripAction.TabIndex = 0x19;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new Size(0x17, 0x16);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new Size(0x17, 0x16);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new Size(0x17, 0x16);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new Size(0x17, 0x16);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripSeparator11.MergeAction = MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new Size(6, 0x19);
            this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new Size(0x17, 0x16);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new EventHandler(this.toolStripButtonCopy_Click);
            this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new Size(0x17, 0x16);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] { this.toolStripButtonPrint, this.toolStripButtonFined, this.toolStripButtonFilter, this.toolStripButtonSort, this.toolStripButtonStyle, this.toolStripButtonExport, this.toolStripButtonAttach, this.toolStripSeparator5, this.toolStripButtonRefresh, this.toolStripSeparator6, this.toolStripButtonDrillDown });
            this.toolStripTools.Location = new Point(0x80, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new Size(0x114, 0x19);
            this.toolStripTools.TabIndex = 0x1a;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new Size(0x20, 0x16);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new EventHandler(this.toolStripButtonPrint_ButtonClick);
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new Size(0x17, 0x16);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new EventHandler(this.toolStripButtonFined_Click);
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new Size(0x20, 0x16);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new EventHandler(this.toolStripButtonFilter_ButtonClick);
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new Size(0x20, 0x16);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new Size(0x20, 0x16);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new Size(0x17, 0x16);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            this.toolStripButtonAttach.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAttach.MergeAction = MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new Size(0x17, 0x16);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.ToolTipText = "Record related binary documents";
            this.toolStripButtonAttach.Click += new EventHandler(this.toolStripButtonAttach_Click);
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 0x19);
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new Size(0x17, 0x16);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 0x19);
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new Size(0x20, 0x16);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            this.toolStripButtonDrillDown.Click += new EventHandler(this.toolStripButtonDrillDown_Click);
            this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new Size(0x17, 0x16);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new EventHandler(this.toolStripButtonFormOptions_Click);
            this.toolStripSeparator9.MergeAction = MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(6, 0x19);
            this.toolStripMiscellaneous.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[] { this.toolStripButtonFormOptions, this.toolStripSeparator9 });
            this.toolStripMiscellaneous.Location = new Point(0x19f, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new Size(0x42, 0x19);
            this.toolStripMiscellaneous.TabIndex = 0x1b;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            this.dataTreeGridView1.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top;
            this.dataTreeGridView1.BackColor = Color.Transparent;
            this.dataTreeGridView1.BorderStyle = BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = Cursors.Default;
            this.dataTreeGridView1.Location = new Point(0, 0x3b);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new Size(0x1e1, 0x149);
            this.dataTreeGridView1.TabIndex = 0;
            this.dataTreeGridView1.BeforeStartDelete += new BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeStartExport += new BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.BeforeDelete += new BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeFillStatistics += new BeforeFillStatisticsEventHandler(this.dataTreeGridView1_BeforeFillStatistics);
            this.dataTreeGridView1.BeforeShowAttach += new BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.BeforePrint += new BeforePrintEventHandler(this.dataTreeGridView1_BeforePrint);
            this.dataTreeGridView1.AfterSetStyle += new AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.DrillDownButtonClick += new DrillDownButtonClickEventHandler(this.dataTreeGridView1_DrillDownButtonClick);
            this.dataTreeGridView1.MisceleniousButtonClick += new MisceleniousButtonClickEventHandler(this.dataTreeGridView1_MisceleniousButtonClick);
            this.dataTreeGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            this.oucdpcc1.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.oucdpcc1.BackColor = Color.Transparent;
            this.oucdpcc1.Location = new Point(0, 0);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new Size(0x1e1, 0x38);
            this.oucdpcc1.TabIndex = 0;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x1e4, 0x19e);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.oucdpcc1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MinimumSize = new Size(500, 450);
            this.Name = "FormTurnover";
            this.Text = "Turnover";
            this.FormClosed += new FormClosedEventHandler(this.FormTurnover_FormClosed);
            this.Load += new EventHandler(this.FormTurnover_Load);
            this.FormClosing += new FormClosingEventHandler(this.FormTurnover_FormClosing);
            this.KeyDown += new KeyEventHandler(this.form_DLLMDIForm_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The setting keys here must match the ones Init reads. Selection mode stores the filter
        /// XML and the sort under "&lt;form name&gt;/&lt;database&gt;". The other modes store only
        /// the sort, under "&lt;form name&gt;/Selection&lt;database&gt;", with no separator before
        /// the database name.
        /// </summary>
        private void FormTurnover_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            }
            else
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            }
            // The grid style is saved on every close, while AfterSetStyle saves only a newly
            // created style.
            this.dataTreeGridView1.SaveGridStyle();
            // Form options are saved under the form name, and Load restores them with
            // SetFormOptionsFromUI under the same name.
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Restores the saved form options, shows errors logged by Init, focuses the grid and
        /// selects the rows whose IDs the caller passed.
        /// </summary>
        private void FormTurnover_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);
            // Errors still listed here were logged by a constructor's catch when Init threw before
            // reaching its own final ShowErrorMessage.
            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            this.dataTreeGridView1.treeGridView1.Select();
            // Runs after Init has bound the grid. SelectedIDs goes through GetStringValue and is
            // matched against the IDFieldName column to select rows.
            this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyTurns.IDFieldName);
        }

        /// <summary>
        /// Prepares layout, period, currency and data. Exceptions are not caught here. The
        /// constructors log them to the database error list, and Load shows them.
        /// </summary>
        private void Init()
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // This mode uses Cursor.Current, and the other modes use
                // Application.UseWaitCursor. The end of Init resets whichever one was set.
                Cursor.Current = Cursors.WaitCursor;
                // Clears the designer's 500 by 450 minimum size in this mode.
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // The hidden buttons leave free space at the bottom, so the grid grows by one
                // button height.
                this.dataTreeGridView1.Height += this.buttonOK.Height;
                // The empty default stands for no stored panel state. The key matches the one
                // oucdpcc1_OUCCDPCCChanged writes.
                string XML = this.MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                this.oucdpcc1.SetXML_ToDPCCstruct(XML);
                // The struct is read back from the control after parsing, so in this mode it
                // replaces anything the caller passed.
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
                // The global period overrides the stored dates unless the SetGlobalPeriod setting
                // is false. A missing setting counts as "true".
                if (this.MyDORVOTRO_Tools.GetBooleanValue(this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + this.DBName, "true", this.MyDORVOTRO_Interface, true)))
                {
                    string GP = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                    // Only the two dates are taken from the global period. Currencies and cost
                    // selections stay as the stored XML set them.
                    this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GP);
                    this.MyDPCCstruct.DiapazonStartDate = this.TMP_DPCC.DiapazonStartDate;
                    this.MyDPCCstruct.DiapazonEndDate = this.TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                Application.UseWaitCursor = true;
                // DoEvents lets the wait cursor appear before the slow load starts.
                Application.DoEvents();
                this.MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // With AutoSize off, each toolbar keeps its designer Width, which the positions
                // below rely on.
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // The three toolbars are placed side by side from the left. The DPCC panel goes
                // under them, and the grid goes under the panel.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                // With the designer values, toolStripAction at X 3 and width 156 puts
                // toolStripTools at X 159, and its width 276 puts toolStripMiscellaneous at X 435.
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // The panel starts at Y 25, below the 25-pixel toolbar, and the grid at Y 81,
                // below the 56-pixel panel.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // With the designer sizes, the visible-button case gives 389 - 25 - 56 - 2 =
                    // 306 pixels, ending 2 pixels above the buttons. Without buttons, the grid
                    // also covers their height.
                    this.dataTreeGridView1.Height = ((this.buttonOK.Location.Y - this.oucdpcc1.Location.Y) - this.oucdpcc1.Height) + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = (this.buttonOK.Location.Y - this.oucdpcc1.Location.Y) - this.oucdpcc1.Height - 2;
                }
            }
            // With no start date, the period runs from the full-period start to 1 January of the
            // following year. For example, a start in year Y ends on 1 January of Y+1.
            if (this.MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools Tool = new Tools();
                // FullPeriodStart reads the start date from the database, and the end date is
                // derived from its year.
                this.MyDPCCstruct.DiapazonStartDate = Tool.FullPeriodStart(this.ActiveDatabase);
                this.MyDPCCstruct.DiapazonEndDate = new DateTime(this.MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }
            // An empty currency list is treated as "0".
            if (this.MyDORVOTRO_Tools.GetStringValue(this.MyDPCCstruct.CurrenciesIDs) == "")
            {
                this.MyDPCCstruct.CurrenciesIDs = "0";
            }
            // Every grid feature is enabled in both modes. These flags are set before
            // SetDataSourse binds the data and receives the toolbars.
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            // One comma-separated string built from several literals with no spaces, so each name
            // must match its column name exactly.
            this.dataTreeGridView1.FieldsManagedFromDPCC = "Start stock balance,Turnover stock debit,Turnover stock credit,Stock balance,Unit,Start debit balance,Start credit balance," + "Turnover debit,Turnover credit," + "Debit balance,Credit balance," + "Start debit equivalent,Start credit equivalent,Turnover debit equivalent,Turnover credit equivalent,Debit equivalent,Credit equivalent," + "Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2,Debit equivalent2,Credit equivalent2";
            // A one-currency licence hides every equivalent column and forces the register
            // currency.
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Start debit equivalent,Start credit equivalent,Turnover debit equivalent,Turnover credit equivalent,Debit equivalent,Credit equivalent," + "Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2,Debit equivalent2,Credit equivalent2";
                // A matching currency list is left alone, together with its ShowEquivalent value.
                // Only a different list is replaced by the register currency.
                if (this.MyDPCCstruct.CurrenciesIDs != this.ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    this.MyDPCCstruct.CurrenciesIDs = this.ActiveDatabase.RegisterCurrenciesID.ToString();
                    this.MyDPCCstruct.ShowEquivalent = false;
                    this.MyDPCCstruct.ShowEquivalent = false;
                }
            }
            // A two-currency licence hides the second equivalent group and replaces "-1", which
            // HideColumns would use to show only the first equivalents, with "0".
            if (this.ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Start debit equivalent2,Start credit equivalent2,Turnover debit equivalent2,Turnover credit equivalent2,Debit equivalent2,Credit equivalent2";
                if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    this.MyDPCCstruct.CurrenciesIDs = "0";
                }
            }
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // In selection mode, the stored filter and sort replace whatever the constructor
                // received.
                this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                }
                // An empty stored sort leaves SORT_String empty, which CorrectSORT_String may turn
                // into "[Level]" before the first load.
                this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
            }
            else
            {
                // Outside selection mode, the filter passed to the constructor is filter XML. It
                // is kept as FilterXML and turned into a WHERE clause here. A sort passed by the
                // caller wins; the stored sort is read only when none was given.
                this.FilterXML = this.Filter;
                this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                {
                    this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                }
            }
            // The DPCC control must be initialised before its text is built and before the first
            // load uses MyDPCCstruct.
            this.INIT_MyDPCCstruct();
            this.oucdpcc1.SetStructToRichText();
            // A false result means errors were logged. The grid is still bound, to whatever table
            // was filled.
            bool flag = this.MyTurns.ListFillData(this.ActiveDatabase, ref this.DataTable, this.MyDPCCstruct, 0, this.Filter, this.CorrectSORT_String(), "", 0);
            if (!flag)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Tree display is set before SetDataSourse binds the table.
            this.dataTreeGridView1.ShowTreeStructure = this.ShowTreeStructure;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView1.FieldsNotVisibleInFilter = this.MyVELVETRO_Tools.GetFieldsNotVisibleInFilter(this.DataTable, this.MyTurns.BaseTableColumnsCount);
            // Binds the table filled above with the view name, filter XML and sort. The grid
            // receives the tools toolbar, the miscellaneous toolbar and the Tools menu item, but
            // not the action toolbar.
            this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyTurns.ViewName, this.Name, this.MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
            // Must run before the translations below, because TranslateMDIForm sets LocRM, which
            // they read.
            this.TranslateMDIForm();
            // These arrays are indexed by the numeric codes stored in the row in CellFormatting,
            // so each index must keep matching its enum member.
            this.AccountTypes[0] = this.MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), this.LocRM, "", "");
            this.AccountTypes[1] = this.MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), this.LocRM, "", "");
            this.AccountCategory[0] = this.MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Financial.ToString(), this.LocRM, "", "");
            this.AccountCategory[1] = this.MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Item.ToString(), this.LocRM, "", "");
            this.AccountCategory[2] = this.MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.DebitorCreditor.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[0] = this.MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.None.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[1] = this.MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.FIFO.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[2] = this.MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.LIFO.ToString(), this.LocRM, "", "");
            this.AccountWriteOffMethod[3] = this.MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.Avarage.ToString(), this.LocRM, "", "");
            this.ItemType[0] = this.MyVELVETRO_Tools.TranslateString(ItemTypeENUM.Commodity.ToString(), this.LocRM, "", "");
            this.ItemType[1] = this.MyVELVETRO_Tools.TranslateString(ItemTypeENUM.FixedAsset.ToString(), this.LocRM, "", "");
            this.ItemType[2] = this.MyVELVETRO_Tools.TranslateString(ItemTypeENUM.Service.ToString(), this.LocRM, "", "");
            // Runs after binding, so the grid columns exist. RealHideColumns skips any column that
            // is missing.
            this.HideColumns();
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors collected during Init, including those from translation and column
            // hiding.
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Chooses which tabs and check boxes the DPCC panel offers. InitOUCDPCC receives the
        /// struct by reference.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;
            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = true;
            this.MyDPCCstruct.ShowStockValuesCheckBox = true;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = true;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = true;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = true;
            // The struct is passed by reference. After this, the form reads the live struct back
            // from oucdpcc1.MyDPCCstruct in RefreshGrid and in the drill-down handlers.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
        }

        /// <summary>
        /// Re-reads the struct from the DPCC control first, so the load and HideColumns both use
        /// the user's latest choices.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before the optional collection, so that collection can
            // reclaim it.
            this.DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            // Panel changes the user made since the last load take effect here, because the struct
            // is re-read from the control.
            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
            // Called on the same MyTurns that Init filled, with Filter, the corrected sort and the
            // struct just read. The new table arrives through the ref argument.
            this.MyTurns.ListRefresh(ref this.DataTable, this.Filter, this.CorrectSORT_String(), this.MyDPCCstruct, "");
            // Unlike Init, this does not check a load result. ShowErrorMessage is called after
            // every reload.
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            this.HideColumns();
        }

        /// <summary>
        /// Sets column visibility from the current DPCC struct. Stock columns follow
        /// ShowStockValues. With a specific currency ID (anything other than "-1" or "0", including
        /// a list), the base amounts are shown and the two equivalent groups follow their flags.
        /// With "0", the first equivalent group is hidden. With "-1", the second equivalent group
        /// is hidden. Failures are logged to the database error list, not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                // Stock columns are set first and apply in every currency case below.
                this.RealHideColumns("Start stock balance", this.MyDPCCstruct.ShowStockValues);
                this.RealHideColumns("Turnover stock debit", this.MyDPCCstruct.ShowStockValues);
                this.RealHideColumns("Turnover stock credit", this.MyDPCCstruct.ShowStockValues);
                this.RealHideColumns("Difference of turnover stock", this.MyDPCCstruct.ShowStockValues);
                this.RealHideColumns("Stock balance", this.MyDPCCstruct.ShowStockValues);
                this.RealHideColumns("Unit", this.MyDPCCstruct.ShowStockValues);
                // A multi-ID value such as "3,5" is neither "-1" nor "0", so it also takes this
                // branch.
                if ((this.MyDPCCstruct.CurrenciesIDs != "-1") && (this.MyDPCCstruct.CurrenciesIDs != "0"))
                {
                    // true shows the column: RealHideColumns passes its bool straight to Visible.
                    this.RealHideColumns("Start debit balance", true);
                    this.RealHideColumns("Start credit balance", true);
                    this.RealHideColumns("Turnover debit", true);
                    this.RealHideColumns("Turnover credit", true);
                    this.RealHideColumns("Difference of turnover", true);
                    this.RealHideColumns("Debit balance", true);
                    this.RealHideColumns("Credit balance", true);
                    this.RealHideColumns("Start debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Start credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Turnover debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Turnover credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Difference of turnover equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    this.RealHideColumns("Start debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Start credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Turnover debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Turnover credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Difference of turnover equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    this.RealHideColumns("Credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                }
                else if (this.MyDPCCstruct.CurrenciesIDs == "0")
                {
                    // With "0", the base amounts and the second equivalent group are hidden, and
                    // only the first equivalent group is shown.
                    this.RealHideColumns("Start debit balance", false);
                    this.RealHideColumns("Start credit balance", false);
                    this.RealHideColumns("Turnover debit", false);
                    this.RealHideColumns("Turnover credit", false);
                    this.RealHideColumns("Difference of turnover", false);
                    this.RealHideColumns("Debit balance", false);
                    this.RealHideColumns("Credit balance", false);
                    this.RealHideColumns("Start debit equivalent", true);
                    this.RealHideColumns("Start credit equivalent", true);
                    this.RealHideColumns("Turnover debit equivalent", true);
                    this.RealHideColumns("Turnover credit equivalent", true);
                    this.RealHideColumns("Difference of turnover equivalent", true);
                    this.RealHideColumns("Debit equivalent", true);
                    this.RealHideColumns("Credit equivalent", true);
                    this.RealHideColumns("Start debit equivalent2", false);
                    this.RealHideColumns("Start credit equivalent2", false);
                    this.RealHideColumns("Turnover debit equivalent2", false);
                    this.RealHideColumns("Turnover credit equivalent2", false);
                    this.RealHideColumns("Difference of turnover equivalent2", false);
                    this.RealHideColumns("Debit equivalent2", false);
                    this.RealHideColumns("Credit equivalent2", false);
                }
                else if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    // With "-1", the base amounts and the first equivalent group are hidden, and
                    // only the second equivalent group is shown.
                    this.RealHideColumns("Start debit balance", false);
                    this.RealHideColumns("Start credit balance", false);
                    this.RealHideColumns("Turnover debit", false);
                    this.RealHideColumns("Turnover credit", false);
                    this.RealHideColumns("Difference of turnover", false);
                    this.RealHideColumns("Debit balance", false);
                    this.RealHideColumns("Credit balance", false);
                    this.RealHideColumns("Start debit equivalent", false);
                    this.RealHideColumns("Start credit equivalent", false);
                    this.RealHideColumns("Turnover debit equivalent", false);
                    this.RealHideColumns("Turnover credit equivalent", false);
                    this.RealHideColumns("Difference of turnover equivalent", false);
                    this.RealHideColumns("Debit equivalent", false);
                    this.RealHideColumns("Credit equivalent", false);
                    this.RealHideColumns("Start debit equivalent2", true);
                    this.RealHideColumns("Start credit equivalent2", true);
                    this.RealHideColumns("Turnover debit equivalent2", true);
                    this.RealHideColumns("Turnover credit equivalent2", true);
                    this.RealHideColumns("Difference of turnover equivalent2", true);
                    this.RealHideColumns("Debit equivalent2", true);
                    this.RealHideColumns("Credit equivalent2", true);
                }
            }
            catch (Exception Ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Sets a column's visibility. A missing column is ignored, so the grid's column set can
        /// change without breaking this form.
        /// </summary>
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            if (this.MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// Applies the global period from settings, whatever the SetGlobalPeriod flag says. Other
        /// struct fields are kept, then the panel text and the grid are refreshed.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // Uses the same GlobalPeriod key that Init reads for MDIChildForm mode.
            string X = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
            this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(X);
            this.MyDPCCstruct.DiapazonStartDate = this.TMP_DPCC.DiapazonStartDate;
            this.MyDPCCstruct.DiapazonEndDate = this.TMP_DPCC.DiapazonEndDate;
            // The panel is initialised again with the new dates before its text is rebuilt, so the
            // control and the form hold the same period.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Sets LocRM, which Init needs before it translates the enum texts.
        /// </summary>
        public void TranslateMDIForm()
        {
            // TranslateForm translates this form's texts and returns the resource manager that is
            // kept in LocRM.
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface, null, false);
            // Init calls this after the struct is prepared, so the equivalent columns are adjusted
            // for the current MyDPCCstruct and the register currencies.
            this.MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, this.MyDORVOTRO_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }
    }
}
