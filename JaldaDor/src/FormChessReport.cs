/*
 * Shows an account-by-account report in a tree grid and, when opened as a dialog, lets the user
 * pick rows and hands their IDs back through SelectedIDs. The constructors store the mode and
 * connection and call Init, which lays out the form, restores filter, sort and period/currency
 * settings, loads rows through ChessReport.ListFillData and binds them to dataTreeGridView1. Later
 * reloads are driven by the grid: its BeforeRefreshGrid and AfterConstructFilter events call
 * RefreshGrid, which refills the shared DataTable field. Formatting and colouring handlers share
 * the FormAlreadyActivated flag, and closing saves the state that Init reads back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormChessReport : Form, TranslateMDI, RefreshGridMDIForm
    {
        #region Declared Events

        /// <summary>
        /// Event for subscribers that need the report's account IDs; raised only through
        /// OnGetChessReportAccountsID.
        /// </summary>
        public event GetChessReportAccountsIDEventHandler GetChessReportAccountsID;

        /// <summary>
        /// Raises GetChessReportAccountsID with the given arguments, passing this form as sender.
        /// </summary>
        protected virtual void OnGetChessReportAccountsID(GetChessReportAccountsIDEventArgs e)
        {
            // With no subscriber the delegate is null, so the check keeps the call from throwing a
            // NullReferenceException.
            if (GetChessReportAccountsID != null)
            {
                GetChessReportAccountsID(this, e);
            }
        }

        #endregion

        // common params
        private string TaskMenuGUID = "0DE52F16-16FD-4D50-8F6B-8ED8567B3743";
        /// <summary>
        /// Filter as XML, as produced by the grid's filter dialog and stored in settings; Filter
        /// below holds the WHERE text derived from it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause passed to the data layer; CorrectSORT_String may prefix it with [Level], and
        /// that prefixed text is what FormClosing saves.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text for the data query, always rebuilt from FilterXML through
        /// GetWHERE_From_FilterXML before use.
        /// </summary>
        private string Filter = "";
        // objects
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Helper used here for reading strings, ints and booleans from loosely typed values.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Data source for the report; supplies ViewName, IDFieldName, BaseTableColumnsCount and
        /// the fill and refresh queries.
        /// </summary>
        private ChessReport MyChessReport = new ChessReport();
        /// <summary>
        /// Scratch DPCC used only to parse the global period XML and copy its start and end dates
        /// into MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Table shown in the grid; replaced by RefreshGrid on every reload and nulled when the
        /// form closes.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Set by TranslateMDIForm; every TranslateString call in Init runs after it so the
        /// translations use this resource manager.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        // form params
        private string DBName;
        /// <summary>
        /// Database wrapper that owns the connections and collects errors that ShowErrorMessage
        /// later reports.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Chooses which of DBConnection or DBCeConnection the constructors fill; only one of the
        /// two is set.
        /// </summary>
        private bool isDBCompactEdition = false;
        private DORVOTRO_Interface MyORIS_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Passed to the grid in Init to switch between tree and flat display.
        /// </summary>
        private bool ShowTreeStructure = true;
        /// <summary>
        /// In dialog mode, decides whether Choose and Close stay visible and whether Enter triggers
        /// buttonOK_Click.
        /// </summary>
        private bool ShowChooseButton = true;
        /// <summary>
        /// MDIChildForm means an embedded report with settings stored per form and database; any
        /// other mode is treated as a selection dialog.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated IDs: on input they are preselected in Load, on output buttonOK_Click
        /// rewrites them from the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Guard read by the selection, painting and header-click handlers; ColoringColumn sets it
        /// false while it works and true when done, so it is already true once Init has called
        /// ColoringColumn.
        /// </summary>
        private bool FormAlreadyActivated = false;

        /// <summary>
        /// Translated names indexed by AccountTypeENUM value; CellFormatting only looks up codes 0
        /// and 1.
        /// </summary>
        private string[] AccountTypes = new string[4];
        /// <summary>
        /// Translated category names indexed by AccountCategoryENUM value, used by CellFormatting
        /// for the Category column.
        /// </summary>
        private string[] AccountCategory = new string[3];
        /// <summary>
        /// Translated write-off method names indexed by AccountWriteOffMethodENUM value.
        /// </summary>
        private string[] AccountWriteOffMethod = new string[4];
        /// <summary>
        /// Translated item type names indexed by ItemTypeENUM value.
        /// </summary>
        private string[] ItemType = new string[3];
        /// <summary>
        /// .NET numeric format for result cells, loaded in Init with a default that shows 1234.5 as
        /// "1,234.50", -3 as "-3.00" and 0 as an empty cell.
        /// </summary>
        private string ValueFormat = "";
        /// <summary>
        /// Current date range, currency, cost centre and cost unit selection; copied from oucdpcc1
        /// before each reload so the query matches what the control shows.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Background for result columns when CurrenciesIDs is "-1".
        /// </summary>
        private Color EquivalentColor = Color.FromArgb(224, 255, 255);
        /// <summary>
        /// Background for result columns when CurrenciesIDs is "0", the value Init puts in when no
        /// currency is chosen.
        /// </summary>
        private Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        /// <summary>
        /// Minimal constructor: no preset DPCC, filter, sort or selection, so Init takes these from
        /// saved settings in MDI mode.
        /// </summary>
        public FormChessReport(
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface
        )
        {
            // Connection and mode fields must be set before InitializeComponent and Init, because
            // Init queries the database through them.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is stored; the other stays
            // null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // Owner is not set by this constructor, so in practice the else branch is skipped and
            // the form shows in the taskbar.
            ShowInTaskbar = false;
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            // Any exception from Init is logged into ActiveDatabase instead of thrown;
            // FormChessReport_Load then displays it because ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Selection constructor: the caller supplies the DPCC selection, preselected IDs, filter
        /// XML, sort and which UI parts to show.
        /// </summary>
        public FormChessReport(
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface,
            DPCCstruct pDPCC,
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            bool pShowTreeStructure = true,
            bool pShowChooseButton = true
        )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Although named a filter string, Init treats this value as filter XML in non-MDI mode
            // and converts it to WHERE text.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowTreeStructure = pShowTreeStructure;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            // Unlike the first constructor, this one always shows the form in the taskbar.
            ShowInTaskbar = true;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Builds the whole initial state; the order matters because the DPCC must be complete
        /// before the query, the grid needs its data before translation, and translation sets LocRM
        /// before the lookup arrays are filled.
        /// </summary>
        private void Init()
        {
            // 1) Init behavior and visual feel of form components
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // 1.1) init cursor and visual feel
                Cursor.Current = Cursors.WaitCursor;

                // 1.2) Init datas, visual feel
                this.MinimumSize = new Size(0, 0);
                // Embedded reports have no choose/close buttons, so the grid grows by the button
                // height, from 329 to 353 with the designer sizes.
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height += buttonOK.Height;

                // Restores the last period/currency/cost selection saved for this form and
                // database by oucdpcc1_OUCCDPCCChanged.
                string DatePeriodCurrencyCostCentreCostUnit_string = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(DatePeriodCurrencyCostCentreCostUnit_string);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // setting global period
                bool gsp = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                // SetGlobalPeriod defaults to "true", so unless turned off the saved per-form
                // dates are replaced by the shared global period; other DPCC fields stay as
                // restored.
                if (gsp)
                {
                    string GlobalPeriod_String = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod_String);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // 1.1) init cursor and visual feel
                Application.UseWaitCursor = true;
                // Lets the wait cursor appear before the form blocks on the query below.
                Application.DoEvents();

                // 1.2) Init datas, visual feel
                MinimizeBox = false;

                // The strips are shown and fixed in size, then laid out left to right from
                // toolStripAction, with the selection control and grid stacked below.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // With AutoSize off each strip keeps its designer size, e.g. toolStripAction stays
                // 156 by 25, which the location sums below rely on.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // With designer sizes toolStripTools starts at x = 3 + 156 = 159 and
                // toolStripMiscellaneous at 159 + 276 = 435.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // Puts oucdpcc1 at y = 25 and the grid at y = 25 + 56 = 81 with the designer
                // heights.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                // Grid height is measured down to the button row; without buttons it also takes
                // their 24 pixels.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With designer values: 389 - 25 - 56 + 24 - 2 = 330.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With designer values: 389 - 25 - 56 - 2 = 306, leaving a 2-pixel gap above
                    // the buttons.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // DateTime.MinValue means no range was supplied or restored; the range then runs from
            // the full-period start to January 1 of the following year.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                // New instance used only for FullPeriodStart on the active database.
                OA_BusinessObject.Tools T = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = T.FullPeriodStart(ActiveDatabase);
                // A start anywhere in year Y gives an end of January 1 of year Y+1.
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // An empty currency list becomes "0", which ColoringColumn also treats specially when
            // choosing the column background.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Sort and filter are switched off on the grid; every other tool listed here is
            // switched on.
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            // Hooks the inner grid directly because painting and header clicks drive the
            // current-column highlight done by ColoringColumn.
            dataTreeGridView1.treeGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(treeGridView1CellPainting);
            // Header clicks only record the clicked column; the highlight follows on the next
            // paint or selection change.
            dataTreeGridView1.treeGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(treeGridView1ColumnHeaderMouseClick);

            // 2) load state from previous session
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // FilterXML keeps the saved XML for the grid and for saving on close; Filter gets
                // the WHERE text built from it.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the constructor argument held XML, so it moves to FilterXML and
                // Filter is rebuilt as WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A caller-supplied sort wins; otherwise the sort saved for dialog use under the
                // Selection key is used.
                if (SORT_String == "")
                {
                    // Key has no slash between "Selection" and the database name; FormClosing
                    // writes the same key.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // 3) Init visual state of form
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();
            // Format is stored per form and database; the default blanks zero values.
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface, true);

            // Loads rows straight into DataTable; a false result is reported through the
            // database's error list.
            if (!MyChessReport.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, CorrectSORT_String(), 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }

            // ShowTreeStructure is set before SetDataSourse so the grid binds with the chosen
            // layout.
            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Binds table, view name, filter XML, sort and the tool strips and Tools menu to the
            // grid; the grid later refreshes through the BeforeRefreshGrid handler.
            dataTreeGridView1.SetDataSourse(
                DataTable,
                ActiveDatabase,
                (DataTable)null,
                MyChessReport.ViewName,
                this.Name,
                MyORIS_Interface,
                FilterXML,
                SORT_String,
                toolStripTools,
                toolStripMiscellaneous,
                toolsToolStripMenuItem,
                TaskMenuGUID
            );

            // Sets LocRM, which every TranslateString call below depends on.
            TranslateMDIForm();

            // Each array slot is indexed by the enum's integer value so CellFormatting can look up
            // a stored code directly.
            AccountTypes[(int)AccountTypeENUM.Active] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM);
            AccountTypes[(int)AccountTypeENUM.Passive] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM);

            AccountCategory[(int)AccountCategoryENUM.Financial] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Financial.ToString(), LocRM);
            AccountCategory[(int)AccountCategoryENUM.Item] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Item.ToString(), LocRM);
            AccountCategory[(int)AccountCategoryENUM.DebitorCreditor] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.DebitorCreditor.ToString(), LocRM);

            AccountWriteOffMethod[(int)AccountWriteOffMethodENUM.None] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.None.ToString(), LocRM);
            AccountWriteOffMethod[(int)AccountWriteOffMethodENUM.FIFO] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.FIFO.ToString(), LocRM);
            AccountWriteOffMethod[(int)AccountWriteOffMethodENUM.LIFO] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.LIFO.ToString(), LocRM);
            AccountWriteOffMethod[(int)AccountWriteOffMethodENUM.Avarage] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.Avarage.ToString(), LocRM);

            ItemType[(int)ItemTypeENUM.Commodity] = MyVELVETRO_Tools.TranslateString(ItemTypeENUM.Commodity.ToString(), LocRM);
            ItemType[(int)ItemTypeENUM.FixedAsset] = MyVELVETRO_Tools.TranslateString(ItemTypeENUM.FixedAsset.ToString(), LocRM);
            ItemType[(int)ItemTypeENUM.Service] = MyVELVETRO_Tools.TranslateString(ItemTypeENUM.Service.ToString(), LocRM);

            // Labels the row-header column with Credit, a vertical bar and Debit stacked over
            // three lines, naming the two axes of the table.
            dataTreeGridView1.treeGridView1.Columns["Account"].HeaderText = "         " + MyVELVETRO_Tools.TranslateString("Credit", LocRM) + "\n         |\n" + MyVELVETRO_Tools.TranslateString("Debit", LocRM);

            // Restores whichever cursor mechanism was used at the start of this method.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Column order and colours are applied once the grid has its columns; AfterRefreshGrid
            // repeats both after later reloads.
            SetDisplayIndexForResultFelds();
            ColoringColumn();
            // Reports any errors collected while loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// When the grid shows a tree, rows must be ordered by [Level] first; e.g. "Name DESC"
        /// becomes "[Level],Name DESC" and an empty sort becomes "[Level]".
        /// </summary>
        private string CorrectSORT_String()
        {
            if (dataTreeGridView1.ExistsTreeColumn)
            {
                // Any sort text containing "level" in any case counts as already sorted by level
                // and is left unchanged.
                if (SORT_String.ToUpper().IndexOf("[LEVEL]") == -1 &&
                    SORT_String.ToUpper().IndexOf("LEVEL") == -1
                   )
                {
                    // Also rewrites the field, so the prefixed sort is what later calls and
                    // FormClosing see.
                    SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + SORT_String : "");
                }
            }
            // Without a tree column the sort is returned as stored.
            return SORT_String;
        }

        /// <summary>
        /// Fixes which tabs and check boxes the selection control offers for this report, then lets
        /// oucdpcc1 initialise from the struct passed by ref.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // All four tabs are shown; the check boxes for showable units, stock balance averaging
            // and both equivalent options are hidden.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;

            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = true;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // Passed by ref so the control can adjust MyDPCCstruct as it initialises.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reloads DataTable from the database with the current filter, sort and the selection
        /// currently held by oucdpcc1.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped first; ListRefresh fills the field through ref.
            DataTable = null;
            // A full garbage collection runs only when the database setting EnableLaunchGCC is
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            // Takes the latest control state so changes the user made in oucdpcc1 reach the query
            // and ColoringColumn.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyChessReport.ListRefresh(ref DataTable, Filter, CorrectSORT_String(), MyDPCCstruct);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Hides the HasResult column and gives each result column, those at or after
        /// BaseTableColumnsCount, the value format and right alignment.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
            for (int irf = MyChessReport.BaseTableColumnsCount; irf < DataTable.Columns.Count; irf++)
            {
                string ColumnName = DataTable.Columns[irf].ColumnName;
                // A result column missing from the grid throws on lookup; the empty catch skips
                // it.
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[ColumnName].DefaultCellStyle.Format = ValueFormat;
                    dataTreeGridView1.treeGridView1.Columns[ColumnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                catch
                {
                }
            }
        }

        private void RealHideColumns(string ColName, bool IsVisible)
        {
        }

        #region Translate form

        /// <summary>
        /// Translates the form's controls and keeps the returned resource manager in LocRM for
        /// later string lookups.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            // Reapplied after TranslateForm, which may reset the header text set elsewhere.
            dataTreeGridView1.treeGridView1.Columns["Account"].HeaderText = "         " + MyVELVETRO_Tools.TranslateString("Credit", LocRM) + "\n         |\n" + MyVELVETRO_Tools.TranslateString("Debit", LocRM);
        }

        #endregion

        #region Refresh GetNewID event reciever

        /// <summary>
        /// Refresh grid. Method use to call by main form in MDI.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // Synchronize global period
            string GlobalPeriod_String = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
            // Unlike Init, the global period is applied here without checking SetGlobalPeriod.
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod_String);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
            // Reinitialising and then redrawing the text keeps the control's display in step with
            // the new dates before the grid reload reads it.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            // Triggers BeforeRefreshGrid, which reloads the data.
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Applies saved form options, shows errors queued during construction, then focuses the
        /// grid and preselects the rows listed in SelectedIDs.
        /// </summary>
        private void FormChessReport_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Errors from Init are only logged in the constructor, so this is where the user first
            // sees them.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            dataTreeGridView1.treeGridView1.Select();
            // Selection is matched by the report's ID field, so IDs not present in the loaded rows
            // select nothing.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyChessReport.IDFieldName);
            // From here on the painting, selection and header-click handlers react.
            FormAlreadyActivated = true;
        }

        /// <summary>
        /// Saves state under the same keys Init reads, so the next opening restores it.
        /// </summary>
        private void FormChessReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                // Dialog use keeps only the sort; the filter always comes from the caller.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            // Grid style and form options are saved in both modes.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Persists the new selection for MDI use, then reloads the grid so values match the chosen
        /// period and currency.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// The grid asks the form for fresh data; the form reloads and hands back the table and
        /// where the result columns begin.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            // Columns from BaseTableColumnsCount onward are the computed result columns, reported
            // to the grid as the redundant ones.
            e.RedundantColumnsFirstIndex = MyChessReport.BaseTableColumnsCount;
            Cursor.Current = Cursors.Default;

            // Returns focus to the grid after the reload so keyboard use continues there.
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Stores the filter built in the grid's dialog, derives its WHERE text and reloads
        /// immediately, returning the new table to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collects the IDs of all selected rows into SelectedIDs and closes with OK; with nothing
        /// selected it raises the grid's alarm and keeps the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so a previous selection never leaks into the result.
            SelectedIDs = "";
            int[] arr = dataTreeGridView1.GetSelectedRowIndexes();
            if (arr != null && arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    // Indexes from GetSelectedRowIndexes address SourceDataTable rows; e.g. rows 2
                    // and 5 holding IDs 17 and 40 give "17,40".
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[arr[i]][MyChessReport.IDFieldName];
                }
            }

            // On an empty selection SelectedIDs stays empty and DialogResult is not set.
            if (arr == null || arr.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // The caller reads SelectedIDs after seeing DialogResult.OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Menu items and toolbar buttons below forward to the same grid dialogs, so both entry
        /// points behave alike.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        /// <summary>
        /// Goes through the grid so BeforeRefreshGrid and AfterRefreshGrid both run.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        #endregion Form Events

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle r = toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle r = drillDownToolStripMenuItem.Bounds;
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Only stores the sort; it is used by the next reload through CorrectSORT_String and saved
        /// on close.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Escape and Enter before the focused control; embedded
        /// MDI reports ignore both.
        /// </summary>
        private void FormChessReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // Both shortcuts act only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Enter behaves like the Choose button, including its alarm when nothing is selected.
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only a newly created style is saved, after which column colours are reapplied over it.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ColoringColumn();
            }
        }

        /// <summary>
        /// Prints the selection control's text as the header, so the printout shows the period and
        /// currency it covers.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// In full-row select mode a message tells the user which style option to turn off instead
        /// of opening the options form.
        /// </summary>
        private void ShowFormOptions()
        {
            if (dataTreeGridView1.treeGridView1.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                // ParentForm is set only while the message box is open and cleared afterwards.
                MyVELVETRO_Tools.ParentForm = this;
                MyVELVETRO_Tools.ShowMessageBox(
                    MyORIS_Interface,
                    "Attention!",
                    "<T>For macro programmig uncheck:</T>\n\n [<T>Style</T>] - [<T>Grid style</T>] - [<T>Show full row select</T>]",
                    "VELVETRO",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1
                );
                MyVELVETRO_Tools.ParentForm = null;
            }
            else
            {
                dataTreeGridView1.ShowFormOptions();
            }
        }

        /// <summary>
        /// Drill-down views get the current selection from oucdpcc1, so they use the same period
        /// and currency as this report.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Handles a value returned by another window: "-1" requests a full reload, otherwise it is
        /// a list of IDs whose rows are reloaded and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The reload runs through Invoke when raised off the UI thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(
                    () =>
                        {
                            dataTreeGridView1.RefreshGrid();
                        }
                    ));
                }
                return;
            }

            // only numeric IDs are passed to the query
            string SafeReturnValue = string.Join(",", e.ReturnValue.Split(',').Select(v => v.Trim()).Where(v => { long n; return long.TryParse(v, out n); }));
            // Nothing numeric left, e.g. "abc", means there is nothing to reload; " 12, 7,abc"
            // gives "12,7".
            if (SafeReturnValue == "")
            {
                return;
            }

            // A separate ChessReport is used so the form's own instance keeps its state.
            ChessReport ForSyncronization = new ChessReport();
            DataTable TMPDataTable = new DataTable();
            // Fetches only the listed IDs with the current selection and no sort, to replace those
            // rows in place.
            ForSyncronization.ListFillData(
                ActiveDatabase,
                ref TMPDataTable,
                oucdpcc1.MyDPCCstruct,
                0,
                ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")",
                "",
                0
            );
            // A true result from ShowErrorMessage ends the handler without touching the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }

            // Each value from the original list is passed to the merge below.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // synchronize
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(
                    () =>
                    {
                        // Each listed ID is merged from TMPDataTable into the grid's source table,
                        // then the grid repaints to show the changed values.
                        DataTable DTForUpdate = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DTForUpdate, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                    }
                ));
            }
        }

        /// <summary>
        /// Colours the Account cell by account kind and replaces numeric codes in the Type,
        /// Category, WriteOff method and Item type columns with translated names; any error leaves
        /// the cell as is.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Grid row indexes differ from table indexes when the tree is collapsed or sorted,
                // so the row is mapped first.
                int RecordIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow dr = dataTreeGridView1.SourceDataTable.Rows[RecordIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Account":
                        // Category code 0 uses black text, 1 uses item-type colours and 2 uses
                        // person or organisation colours.
                        switch (dr["Category"].ToString())
                        {
                            case "0":
                                {
                                    e.CellStyle.ForeColor = Color.Black;
                                    e.CellStyle.SelectionForeColor = Color.White;
                                    break;
                                }
                            case "1":
                                {
                                    // Item type 0 is a commodity, 1 a fixed asset, and any other
                                    // value gets the service colours.
                                    if (dr["Item type"].ToString() == "0")
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                    }
                                    else if (dr["Item type"].ToString() == "1")
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                    }
                                    else
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                    }
                                    break;
                                }
                            case "2":
                                {
                                    if (dr["Is person"].ToString() == "True")
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.PersonForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.PersonSelectionForeColor;
                                    }
                                    else
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.OrganzationForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                    }
                                    break;
                                }
                        }
                        // These checks run after the category colours, so a closed account always
                        // shows grey text.
                        if (dr["Close"].ToString() == "True")
                        {
                            e.CellStyle.ForeColor = Color.Gray;
                        }
                        // Nonbalance accounts get a light grey background unless a stored account
                        // colour overrides it below.
                        if (dr["Nonbalance"].ToString() == "True")
                        {
                            e.CellStyle.BackColor = Color.FromArgb(230, 230, 230);
                        }
                        if (!DBNull.Value.Equals(dr["Account back color"]))
                        {
                            // The stored value is an ARGB integer, e.g. -16776961 gives opaque
                            // blue; the selection background matches so the colour stays visible
                            // when selected.
                            e.CellStyle.BackColor = Color.FromArgb(Int32.Parse(dr["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }
                        break;

                    case "Type":
                        // Codes outside the checked range keep their raw value.
                        int AccountType = Int32.Parse(dr["Type"].ToString());
                        if (AccountType >= 0 && AccountType <= 1)
                        {
                            e.Value = AccountTypes[AccountType];
                        }
                        break;

                    case "Category":
                        int AccountCategory = Int32.Parse(dr["Category"].ToString());
                        if (AccountCategory >= 0 && AccountCategory <= 3)
                        {
                            e.Value = this.AccountCategory[AccountCategory];
                        }
                        break;

                    case "WriteOff method":
                        int AccountWriteOffMethod = Int32.Parse(dr["WriteOff method"].ToString());
                        if (AccountWriteOffMethod >= 0 && AccountWriteOffMethod <= 3)
                        {
                            e.Value = this.AccountWriteOffMethod[AccountWriteOffMethod];
                        }
                        break;

                    case "Item type":
                        int ItemType = Int32.Parse(dr["Item type"].ToString());
                        if (ItemType >= 0 && ItemType <= 3)
                        {
                            e.Value = this.ItemType[ItemType];
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, the same as clicking the
        /// arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        #region Delete records
        /// <summary>
        /// The first call starts a progress bar sized to the number of rows to delete; every call
        /// then advances it with Progress(-1).
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar started in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }
        #endregion

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog for the current row's debtor/creditor or item; rows
        /// with neither ID are ignored.
        /// </summary>
        private void ShowAttach()
        {
            // -1 means no current row.
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            int DCID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
            int ITID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
            // Both IDs resolving to 0 means the row has nothing to attach documents to.
            if (DCID == 0 && ITID == 0)
            {
                return;
            }
            // The dialog is modal, so this handler returns only after it closes.
            FormBinaryDocuments frmbinrydocuments = new FormBinaryDocuments(
                OAFormShowModeENUM.ShowDialog,
                ActiveDatabase,
                MyORIS_Interface,
                0,
                ITID,
                DCID
            );
            frmbinrydocuments.ShowDialog();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Releases helpers, the report object and the grid after closing; settings were already
        /// saved in FormClosing, which runs first.
        /// </summary>
        private void FormChessReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyChessReport.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ExpandAll();
        }

        /// <summary>
        /// Puts each result column at the display position equal to its data index; a column
        /// missing from the grid throws and the loop stops silently.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            try
            {
                int ZBaseColumnCount = MyChessReport.BaseTableColumnsCount;
                for (int ire = ZBaseColumnCount; ire < DataTable.Columns.Count; ire++)
                {
                    dataTreeGridView1.treeGridView1.Columns[ire].DisplayIndex = ire;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recolours only when cells, not full rows, are selected; in full-row mode the painting
        /// handler does this instead.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            if (dataTreeGridView1.treeGridView1.SelectionMode != DataGridViewSelectionMode.FullRowSelect)
            {
                ColoringColumn();
            }
        }

        /// <summary>
        /// In full-row mode, painting the current cell triggers ColoringColumn so the current
        /// column's highlight follows the current cell.
        /// </summary>
        private void treeGridView1CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!FormAlreadyActivated) return;
            if (dataTreeGridView1.treeGridView1.SelectionMode != DataGridViewSelectionMode.FullRowSelect)
            {
                return;
            }
            try
            {
                if ((e.RowIndex != -1) && (e.ColumnIndex != -1))
                {
                    // Limits recolouring to the paint of the current cell, not every cell in the
                    // grid.
                    if ((dataTreeGridView1.treeGridView1.CurrentCell.RowIndex == e.RowIndex) && (dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex == e.ColumnIndex))
                    {
                        ColoringColumn();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Colours each account's column header with that account's stored background, looking
        /// columns up by the account name in each row.
        /// </summary>
        private void ColoringColumnHeader()
        {
            if (!FormAlreadyActivated) return;
            foreach (DataRow dr in DataTable.Rows)
            {
                string AccountColumnName = dr["Account"].ToString();
                int DefaultAccountBackColor = MyORIS_Tools.GetIntValue(dr["Account back color"].ToString());
                if (DefaultAccountBackColor != 0)
                {
                    dataTreeGridView1.treeGridView1.Columns[AccountColumnName].HeaderCell.Style.BackColor = Color.FromArgb(DefaultAccountBackColor);
                }
            }
        }

        /// <summary>
        /// Applies the value format and alignment to the result columns, highlights the current
        /// column in full-row mode and resets the rest to default colours.
        /// </summary>
        private void ColoringColumn()
        {
            // CurrentColumnIndex is set by header clicks; -1 matches no column, so nothing is
            // highlighted.
            int CurColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // Defaults are read from the first column and reused for every result column.
            Color DefaultForeColor = dataTreeGridView1.treeGridView1.Columns[0].DefaultCellStyle.ForeColor;
            Color DefaultBackColor = dataTreeGridView1.treeGridView1.Columns[0].DefaultCellStyle.BackColor;
            Color SelectionDefaultForeColor = dataTreeGridView1.treeGridView1.Columns[0].DefaultCellStyle.SelectionForeColor;
            Color SelectionDefaultBackColor = dataTreeGridView1.treeGridView1.Columns[0].DefaultCellStyle.SelectionBackColor;

            // Suppresses the painting and selection handlers while styles change and Refresh
            // repaints, which would otherwise call this method again.
            FormAlreadyActivated = false;
            // Starts one column before BaseTableColumnsCount and runs to the last grid column.
            for (int irf = MyChessReport.BaseTableColumnsCount - 1; irf < dataTreeGridView1.treeGridView1.Columns.Count; irf++)
            {
                dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                // The blue highlight with white text is applied to header and cells, both normal
                // and selected, so it shows whatever the selection.
                if (dataTreeGridView1.treeGridView1.SelectionMode == DataGridViewSelectionMode.FullRowSelect && irf == CurColumnIndex)
                {
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].HeaderCell.Style.ForeColor = Color.White;
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].HeaderCell.Style.BackColor = Color.FromArgb(0, 120, 215);
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].DefaultCellStyle.ForeColor = Color.White;
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].DefaultCellStyle.BackColor =  Color.FromArgb(0, 120, 215);
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].DefaultCellStyle.SelectionForeColor = Color.White;
                    dataTreeGridView1.treeGridView1.Columns[CurColumnIndex].DefaultCellStyle.SelectionBackColor = Color.FromArgb(0, 120, 215);
                }
                else
                {
                    dataTreeGridView1.treeGridView1.Columns[irf].HeaderCell.Style.ForeColor = Color.Black;
                    dataTreeGridView1.treeGridView1.Columns[irf].HeaderCell.Style.BackColor = Color.White;
                    dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.ForeColor = DefaultForeColor;
                    // "-1" and "0" each get their own tint; any real currency list gives white.
                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.BackColor = EquivalentColor;
                    }
                    else if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.BackColor = Equivalent2Color;
                    }
                    else
                    {
                        dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.BackColor = Color.White;
                    }
                    dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.SelectionForeColor = SelectionDefaultForeColor;
                    dataTreeGridView1.treeGridView1.Columns[irf].DefaultCellStyle.SelectionBackColor = SelectionDefaultBackColor;
                }
            }
            // Repaints once after all columns are styled, while the guard is still off.
            dataTreeGridView1.treeGridView1.Refresh();
            FormAlreadyActivated = true;
        }

        /// <summary>
        /// Stores the clicked column as current; ColoringColumn uses it on the next recolour.
        /// </summary>
        private void treeGridView1ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!FormAlreadyActivated) return;
            dataTreeGridView1.CurrentColumnIndex = e.ColumnIndex;
        }

        /// <summary>
        /// New data can bring new result columns, so their order and colours are applied again
        /// after each reload.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            SetDisplayIndexForResultFelds();
            ColoringColumn();
        }
    }
}
