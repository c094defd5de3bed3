/*
 * Shows two linked grids: the macros of type zero or below in the upper grid, and the transactions
 * of the active database in the lower grid, limited by the date period from oucdpcc1 and by a
 * saved or passed-in filter. Clicking a macro row or pressing Enter calls callingMacro. It loads
 * IxsaLor.dll by reflection, subscribes MyEventHandlerMethod to the macro's completion event and
 * invokes RunMacro. When the macro completes, its ReturnTransactionIDs string is applied row by
 * row to the transaction grid through ListSynchronizeOneRecord. The period, filter, sort, grid
 * styles and form options are read back in Init or Shown and stored on change or at closing.
 */
using JaldaDor.Properties;
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormFormMacroTransactions : Form, TranslateMDI
    {
        public event GetFormMacroTransactionsIDEventHandler GetFormMacroTransactionsID;

        /// <summary>
        /// Raises GetFormMacroTransactionsID only when at least one handler is attached, so firing
        /// it with no subscribers does nothing.
        /// </summary>
        protected virtual void OnGetFormMacroTransactionsFormMacroTransactionsID(GetFormMacroTransactionsIDEventArgs e)
        {
            if (GetFormMacroTransactionsID != null)
            {
                GetFormMacroTransactionsID(this, e);
            }
        }

        /// <summary>
        /// Both are replaced on every macro run in callingMacro and read later by
        /// MyEventHandlerMethod, so the completion handler always sees the most recently started
        /// macro.
        /// </summary>
        private object InstanceRunMacro = null;
        private Assembly AssemblyRunMacro = null;

        /// <summary>
        /// Passed as the last argument of SetDataSourse to both grids.
        /// </summary>
        string TaskMenuGUID = "23b9296e-2b7d-4154-90e8-866cc7ba2efd";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// FilterXML, SORT_String and Filter belong to the transaction grid: FilterXML is what
        /// FormClosing saves, and Filter is the SQL WHERE text built from it and sent to
        /// MyTransaction.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        /// <summary>
        /// The Macro* fields play the same roles for the macro grid; MacroFilter starts as the
        /// type/visibility condition set in Init.
        /// </summary>
        string MacroFilterXML = "";
        string MacroSORT_String = "";
        string MacroFilter = "";
        string DBName = "";
        /// <summary>
        /// Comma-separated macro IDs. On entry only the first one positions the macro grid;
        /// buttonOK_Click rebuilds the list from the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        
        private DataBase ActiveDatabase = null;
        private Macros MyMacros = new Macros();
        /// <summary>
        /// Macro rows shown in dataTreeGridView1; their Comment values are overwritten with
        /// translated text after every fill.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Cache of transaction type icons keyed by OA_TransactionTypesID, filled once in Init and
        /// read by dataTreeGridView2_CellFormatting.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        private DataTable DataTableTransaction = new DataTable();
        private ResourceManager LocRM;                              // Для перевода
        /// <summary>
        /// Chooses which of the two connection fields below the constructors fill; the other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface = null;
        private System.Data.SqlClient.SqlConnection DBConnection = null;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;

        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        /// <summary>
        /// Both fonts are created at the end of Init from the macro grid's font, so they are null
        /// while Init is still running.
        /// </summary>
        private Font BoldFont = null;
        private Font RegularFont = null;
        /// <summary>
        /// Decides where filter and sort come from in Init and under which settings keys
        /// FormClosing stores them.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode = OAFormShowModeENUM.MDIChildForm;
        private DPCCstruct MyDPCCstruct = new DPCCstruct();

        /// <summary>
        /// Takes all connection data from the database object before InitializeComponent, and calls
        /// Init only afterwards because Init works on the controls InitializeComponent creates.
        /// </summary>
        public FormFormMacroTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            ShowInTaskbar = false;
            Init();
        }

        /// <summary>
        /// Takes an initial period, a list of macro IDs to preselect, and a filter and sort for the
        /// transaction grid. In any mode other than MDIChildForm, pFilter_String is treated as
        /// filter XML.
        /// </summary>
        public FormFormMacroTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, 
                                         string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "")
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();
            ShowInTaskbar = false;
            // A caller can only assign Owner after this constructor returns, so at this point
            // Owner is null and the first branch sets ShowInTaskbar to true.
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }            
            Init();
        }

        /// <summary>
        /// The order of steps matters. The period struct is defaulted and then shown, the macro
        /// grid is filled, and the saved period replaces the struct. The transaction filter and
        /// sort are resolved before the transaction grid is loaded, and the fonts come last.
        /// </summary>
        private void Init()
        {
            //================ Init MacroTransaction
            if (MyDPCCstruct.DiapazonStartDate.Year == 1)
            {
                MyDPCCstruct.DiapazonStartDate = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
            }
            if (MyDPCCstruct.DiapazonEndDate.Year == 1)
            {
                MyDPCCstruct.DiapazonEndDate = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            }
            // An empty or missing currency list is replaced by "0" before the struct reaches the
            // control.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }
            INIT_MyDPCCstruct();
            // Shows the struct in the control's text area right away, even though the saved period
            // loaded below replaces it.
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;

            // Only macros whose type is zero or negative and that are not hidden appear; a NULL
            // Hide value counts as visible.
            MacroFilter = "[ViewOA_Macros].[Macro type]<=0 AND ([ViewOA_Macros].[Hide]=0 OR [ViewOA_Macros].[Hide] IS NULL)";
            // Here SORT_String carries the macro grid sort into SetDataSourse below. The
            // transaction branches further down read and reassign the same variable.
            SORT_String = "[SequenceNumber]";
            // If the load fails, only an error message is shown and the grid is still bound to
            // whatever DataTable holds.
            if (!MyMacros.ListFillData(ActiveDatabase, ref DataTable, 0, MacroFilter))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            // Translation happens before binding so the grid never shows the raw comment text.
            TranslateMacroComments();
            // The "/MacroList" suffix keeps this grid's stored style apart from the transaction
            // grid, which is keyed by the bare form name. The null toolstrip and menu arguments
            // leave the form's toolbars to the transaction grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyMacros.ViewName, this.Name + "/MacroList", MyDORVOTRO_Interface, MacroFilterXML, SORT_String, null, null, null, TaskMenuGUID);
            dataTreeGridView1.CollapsAll();

            // With SelectedIDs "12,15", the grid is searched for ID 12 in the macro ID column.
            // When it is found, that row becomes current and the column of the current cell is
            // kept.
            if (SelectedIDs != "")
            {
                string[] Keys = SelectedIDs.Split(new char[] { ',' });
                int pI = dataTreeGridView1.FindInTreeGridView(MyMacros.IDFieldName, Keys[0], 0, false, false);
                if (pI >= 0)
                {
                    int pJ = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                    dataTreeGridView1.CurrentRowIndex = pI;
                    dataTreeGridView1.CurrentColumnIndex = pJ;
                }
            }

            // The period last stored by oucdpcc1_OUCCDPCCChanged under the same key is loaded into
            // the control, and its struct then replaces the defaults set at the top of Init.
            string pXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            oucdpcc1.SetXML_ToDPCCstruct(pXML);
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            // The default "true" means a missing setting still applies the global period. Only the
            // start and end dates are taken from it; every other struct field keeps its per-form
            // value.
            Boolean pSetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface));
            if (pSetGlobalPeriod == true)
            {
                String pGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
                TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pGlobalPeriod);
                MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
            }

            //============= Если первый запуск программы, то задаем макросимальный диапазон
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                // The start falls back to the earliest date FullPeriodStart finds in the database,
                // and the end is January 1 of the following year: a start in year Y gives an end
                // of January 1, Y+1.
                Tools MyTools = new Tools();
                DateTime pFullStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonStartDate = pFullStartDate;
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }
            // Runs again because MyDPCCstruct was replaced by the control's struct, which may lack
            // the display flags this form needs.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnableDelete = true;
            dataTreeGridView2.EnableQuickSearch = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableImport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableRecordLog = true;
            dataTreeGridView2.EnableSort = true;
            dataTreeGridView2.EnableFilter = true;
            dataTreeGridView2.EnableRefresh = true;
            dataTreeGridView2.EnableFormOptions = true;
            dataTreeGridView2.EnableDrillDown = true;

            // In MDI mode the saved CurrentFilter XML is turned into a WHERE clause and the saved
            // CurrentSort is used. Otherwise the filter passed to the constructor is converted,
            // and the "/Selection" sort key is read only while SORT_String is empty.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }
            //============= Заруска основного грида
            if (!MyTransaction.ListFillData(ActiveDatabase, ref DataTableTransaction, MyDPCCstruct, 0, Filter, SORT_String,false,false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // Single-currency licences do not see the currency columns.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                dataTreeGridView2.FieldsNotVisible = "Currency,OA_CurrenciesID";
            }
            // Unlike the macro grid, this grid receives the form's Tools toolstrip, Miscellaneous
            // toolstrip and Tools menu. It also gets the filter XML, so its filter dialog starts
            // from the saved conditions.
            dataTreeGridView2.SetDataSourse(DataTableTransaction, ActiveDatabase, null, MyTransaction.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Both connections are passed and only one of them is set, so the helper reads through
            // whichever kind of database is open.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            TranslateMDIForm();
            Cursor.Current = Cursors.Default;
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            // Created last, after both grids are bound. The macro grid's CellFormatting assigns
            // these fonts to the Comment column.
            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            RegularFont = new Font(dataTreeGridView1.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Replaces each Comment in place with its translation. It must run after every fill or
        /// ListRefresh, because a reload brings back the untranslated text.
        /// </summary>
        private void TranslateMacroComments()
        {
            foreach (DataRow pRow in DataTable.Rows)
            {
                pRow["Comment"] = MyVELVETRO_Tools.TranslateString(pRow["Comment"].ToString(),MyDORVOTRO_Interface,"JaldaDor");
            }
        }

        /// <summary>
        /// Shows only the date range, with the zero-result, internal-turn and stock checkboxes and
        /// the currency, cost centre and cost unit tabs hidden. It then hands the struct to the
        /// control by reference, so it must run again whenever MyDPCCstruct is replaced.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            //============ Init DatePeriodCurrencyCostCentreCostUnit
            MyDPCCstruct.ShowDiapazonTab = true;

            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reloads the macro list with the current MacroFilter into the same DataTable the grid is
        /// bound to, then translates the comments again.
        /// </summary>
        private void RefreshGrid()
        {
            MyMacros.ListRefresh(ref DataTable, MacroFilter);
            TranslateMacroComments();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            HideColumns();
        }

        void HideColumns()
        {

        }

        /// <summary>
        /// Stores the returned ResourceManager in LocRM. dataTreeGridView2_BeforeStartDelete reads
        /// LocRM.BaseName, so this must have run before a transaction delete can fail.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
        }

        private void FormFormMacroTransactions_Load(object sender, EventArgs e)
        {
            // The transaction grid is selected last, so it ends up as the active control when the
            // form opens.
            dataTreeGridView1.treeGridView1.Select();
            dataTreeGridView2.treeGridView1.Select();
        }

        /// <summary>
        /// Writes filter and sort under the same keys Init reads, so the next opening in the same
        /// mode restores them. A non-MDI form stores only its sort, under the "/Selection" key.
        /// Grid styles and form options are saved afterwards, and Shown restores the form options.
        /// </summary>
        private void FormFormMacroTransactions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // Stores the new period under the key Init reads, then reloads the transaction grid.
            // RefreshGrid2, which its BeforeRefreshGrid handler calls, takes the period from
            // oucdpcc1.
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            dataTreeGridView2.RefreshGrid();
            HideColumns();
        }

        #region DataGridView1
        /// <summary>
        /// Reloads the macros and hands the refreshed table back through e.pDatatable for the grid
        /// to display.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;            
        }

        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The user's WHERE replaces MacroFilter entirely, so the type and Hide condition set
            // in Init no longer applies after a filter is built.
            MacroFilterXML = e.FilterXML;
            MacroFilter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(MacroFilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Joins the macro IDs of all selected rows with commas: rows holding IDs 7 and 9 give
        /// "7,9". The grid row indexes are used directly as DataTable row positions. With no
        /// selection the grid is flagged as required and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] Idx = dataTreeGridView1.GetSelectedRowIndexes();
            if (Idx != null)
            {
                if (Idx.Length > 0)
                {
                    for (int i = 0; i < Idx.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += DataTable.Rows[Idx[i]][MyMacros.IDFieldName];
                    }
                }
            }
            if (Idx == null || Idx.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// These menu and toolbar handlers all act on the transaction grid, never on the macro
        /// grid.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFilter();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // HideColumns runs after the style dialog, so any columns it hides stay hidden after a
            // new style is applied.
            dataTreeGridView2.ShowFormStyle();
            HideColumns();
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }

        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle tmp = toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle tmp = drillDownToolStripMenuItem.Bounds;
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormSort();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormSort();
        }

        private void dataTreeGridView1_AfterLoadStyle(object sender, AfterLoadStyleArgs e)
        {
        }

        /// <summary>
        /// The macro grid's sort is kept apart from the transaction sort that FormClosing saves as CurrentSort.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            MacroSORT_String = e.SortResult;
        }

        /// <summary>
        /// Because KeyPreview is set on the form, Enter pressed in any of its controls reaches this
        /// handler and runs the current macro.
        /// </summary>
        private void FormFormMacroTransactions_KeyDown(object sender, KeyEventArgs e)
        {
            Keys pKey = e.KeyCode;
            if (pKey == Keys.Return)
            {
                callingMacro();
            }
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is saved at once instead of waiting for FormClosing.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }
        private void ShowFormOptions()
        {
            dataTreeGridView2.ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down and miscellaneous buttons in the macro grid receive the period currently
            // shown in oucdpcc1, not the copy held in MyDPCCstruct.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
        }

        private void dataTreeGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            Keys pKey = e.KeyCode;
            if (pKey == Keys.Return)
            {
                callingMacro();
            }
        }

        /// <summary>
        /// A single click on any cell runs the current macro; callingMacro itself skips rows
        /// without a name or with a type other than 0.
        /// </summary>
        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            callingMacro();
        }

        /// <summary>
        /// Runs only for a current row whose Name is not empty and whose Macro type is exactly "0".
        /// Each call loads IxsaLor.dll from the startup folder and creates a new ClassRunMacro
        /// instance. It binds the completion event to MyEventHandlerMethod before invoking
        /// RunMacro.
        /// </summary>
        void callingMacro()
        {
            if (dataTreeGridView1.CurrentRowIndex < 0) { return; }
            string macroName = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Name"].ToString();
            if (macroName != "")
            {
                if (dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Macro type"].ToString() == "0")
                {
                    try
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        string pStartupPath = Application.StartupPath;
                        // The path is the application folder plus the DLL name, so the DLL must
                        // sit next to the executable.
                        AssemblyRunMacro = Assembly.LoadFile(pStartupPath + @"\IxsaLor.dll");

                        Type yourType = AssemblyRunMacro.GetType("IxsaLor.ClassRunMacro");
                        MethodInfo InfoRunMacros = yourType.GetMethod("RunMacro");
                        InstanceRunMacro = Activator.CreateInstance(yourType);

                        // Создаем делегат для метода-обработчика.
                        EventInfo MacroCompleteEventInfo = yourType.GetEvent("MacroCompleteEvent");
                        Type tDelegate = MacroCompleteEventInfo.EventHandlerType;
                        // MyEventHandlerMethod is found by name as a private instance method.
                        // Renaming it, or changing its signature so it no longer fits the event's
                        // delegate type, makes this step fail into the catch block below.
                        MethodInfo mi = typeof(FormFormMacroTransactions).GetMethod("MyEventHandlerMethod", BindingFlags.NonPublic | BindingFlags.Instance);
                        Delegate d = System.Delegate.CreateDelegate(tDelegate, this, mi);

                        // Подписываемся на событие, указав обычным образом делегат,
                        // где в качестве обработчика указывается метод MyEventHandlerMethod.   
                        MethodInfo mi1 = MacroCompleteEventInfo.GetAddMethod();
                        object[] p = { d };
                        // Invoking the event's add accessor is the reflection form of "+=" on the
                        // new instance.
                        mi1.Invoke(InstanceRunMacro, p);

                        DataTable DataTableIDs = new DataTable();
                        DataTable DataTableNames = new DataTable();
                        DataTable DataTableSynchronizationInformation = new DataTable();

                        DPCC pDPCC = new DPCC();
                        // The ten values must match RunMacro's parameter list in order and type.
                        // The three DataTables and the DPCC start empty, the two flags are false
                        // and the last argument is an empty string.
                        object[] parameters = { ActiveDatabase, MyDORVOTRO_Interface, macroName, DataTableIDs, DataTableNames, pDPCC, false, false, DataTableSynchronizationInformation, "" };
                        // The cursor is reset before the call, so whatever RunMacro shows runs
                        // with the normal cursor.
                        this.Cursor = Cursors.Default;
                        // An exception thrown inside RunMacro reaches the catch below wrapped in a
                        // TargetInvocationException, so the message shown is the wrapper's and not
                        // the macro's own.
                        InfoRunMacros.Invoke(InstanceRunMacro, parameters);

                    }
                    catch (Exception ex)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("ERROR: Can't call IxsaLor.RunMacro.\r\n" + ex.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Searches every type in the macro assembly for a property named ReturnTransactionIDs and
        /// reads the first one found from InstanceRunMacro. It stops after that property whether
        /// the read succeeds or not. Any exception, such as a null value, is swallowed and nothing
        /// is applied.
        /// </summary>
        private void MyEventHandlerMethod(object sender, EventArgs e)
        {
            foreach (Type T in AssemblyRunMacro.GetTypes())
            {
                PropertyInfo[] pProp = T.GetProperties();
                for (int i = 0; i < pProp.Length; i++)
                {
                    if (pProp[i].Name == "ReturnTransactionIDs")
                    {
                        try
                        {
                            MethodInvoker action1 = null;
                            string RetValue = pProp[i].GetValue(InstanceRunMacro, null).ToString();
                            if (RetValue != "")
                            {
                                // The completion event may arrive on a thread other than the UI
                                // thread. In that case the grid update is marshalled through
                                // Invoke, which blocks until the UI thread has applied it.
                                if (this.dataTreeGridView2.InvokeRequired)
                                {
                                    if (action1 == null)
                                        action1 = () => ReflectResultToGrid(this.dataTreeGridView2, RetValue);
                                    this.dataTreeGridView2.Invoke(action1);
                                }
                                else
                                {
                                    ReflectResultToGrid(this.dataTreeGridView2, RetValue);
                                }
                            }
                        }
                        catch { }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each comma-separated token is a one-letter action followed by a number. "A15,U7,D3" adds
        /// ID 15, updates ID 7 and deletes ID 3 in the given grid. Tokens starting with any other
        /// letter are ignored.
        /// </summary>
        void ReflectResultToGrid(DataTreeGridView DTGW, string ResultIDs)
        {
            if (ResultIDs != "")
            {
                string[] IDages = ResultIDs.Split(new char[] { ',' });
                for (int i = 0; i < IDages.Length; i++)
                {
                    int pID = MyDORVOTRO_Tools.GetIntValue(IDages[i].Substring(1));
                    if (IDages[i].Substring(0, 1) == "A")
                    {
                        ListSynchronizeOneRecord(DTGW, 0, pID);
                    }
                    else if (IDages[i].Substring(0, 1) == "U")
                    {
                        ListSynchronizeOneRecord(DTGW, 1, pID);
                    }
                    else if (IDages[i].Substring(0, 1) == "D")
                    {
                        ListSynchronizeOneRecord(DTGW, 2, pID);
                    }
                }
            }
        }

        #region Первичное источние что делать с ТТ
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancelling the grid's own edit makes the update action on a macro row run that macro
            // instead.
            e.Cancel = true;
            callingMacro();
        }

        #region dataTreeGridView2
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        /// <summary>
        /// Replaces the true or false values of Delay and Documental confirm with images. For a
        /// Transaction type cell, it draws the cached icon of its transaction type next to the cell
        /// text. Values that fail to parse, a missing icon or a cell of another kind leave the
        /// default display, because each block swallows its exceptions. e.ColumnIndex is used as an
        /// index into SourceDataTable columns.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
            {
                try
                {
                    if (bool.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Delay;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                catch
                {
                }
            }
            if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Documental confirm")
            {
                try
                {
                    if (bool.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                catch
                {
                }
            }
            if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Transaction type")
            {
                try
                {
                    int pID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_TransactionTypesID"].ToString());
                    if (pID > 0)
                    {
                        int pIdx = MyDORVOTRO_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", pID.ToString(), 0, false);
                        if (pIdx != -1)
                        {
                            // Only a TextBoxAndImageCell can carry an image, so other cell types
                            // fall through unchanged.
                            TextBoxAndImageCell pTextBoxAndImageCell = dataTreeGridView2.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                            if (pTextBoxAndImageCell != null)
                            {
                                pTextBoxAndImageCell.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[pIdx]["Image"]);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion
        #endregion


        private void toolStripButton3_Click(object sender, EventArgs e)
        { 
            dataTreeGridView2.StartEditing();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Replaces the grid's in-place editing with the separate update form, opened in mode 1
            // for the current row.
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        /// <summary>
        /// Mode 2 returns at once. Mode 0 opens the form with ID 0, and any higher mode reads the
        /// current row's ID with int.Parse. The update form is shown modeless with this form as
        /// owner, and its result comes back through GetTransactionUpdateID.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) { return; }
            dataTreeGridView2.GetGridViewColIndex();
            dataTreeGridView2.GetGridViewRowIndex();

            int pID = 0;
            if (pUpdateAction > 0)
            {
                pID = int.Parse(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex][MyTransaction.IDFieldName].ToString());
            }
            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(pUpdateAction, pID, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
            MyFormTransactionsUpdate.Owner = this;
            MyFormTransactionsUpdate.Show();
        }

        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            // Only a confirmed edit is applied. The update action and ID reported by the update
            // form select what ListSynchronizeOneRecord does, and the footer statistics are
            // refreshed afterwards.
            if (e.OKClicked)
            {
                ListSynchronizeOneRecord(dataTreeGridView2, e.UpdateAction, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                dataTreeGridView2.RefreshStatistics();
            }
        }

        /// <summary>
        /// UpdateAction 0 appends a row holding only the new ID and then falls into the update
        /// branch. There the row's columns are reloaded from the view and the cursor is moved to
        /// it, keeping the previous column. Action 2 deletes the DataTable row at the grid position
        /// of the ID, and skips the delete when the ID is not shown.
        /// </summary>
        void ListSynchronizeOneRecord(DataTreeGridView DTGW, int UpdateAction, int ID)
        {
            int pColumnIndex = DTGW.GetGridViewColIndex();
            if (UpdateAction == 0)
            {
                DataRow pNewRow = DTGW.SourceDataTable.NewRow();
                pNewRow[MyTransaction.IDFieldName] = ID;
                DTGW.SourceDataTable.Rows.Add(pNewRow);
            }
            if (UpdateAction < 2)
            {
                MyTransaction.ListSynchronizeOneRecord(ActiveDatabase, DTGW.SourceDataTable, MyTransaction.ViewName, MyTransaction.IDFieldName, ID);

                int pRowIndex = MyVELVETRO_Tools.FindInDataGridView(DTGW.treeGridView1, MyTransaction.IDFieldName, ID.ToString(), 0);
                DTGW.SetCursor(pColumnIndex, pRowIndex);
            }
            if (UpdateAction == 2)
            {
                int pRowIndex = MyVELVETRO_Tools.FindInDataGridView(DTGW.treeGridView1, MyTransaction.IDFieldName, ID.ToString(), 0);
                if (pRowIndex != -1)
                {
                    // DataRow.Delete only marks the row as deleted (or removes a newly added row)
                    // in the DataTable; the database record itself is not touched here.
                    DTGW.SourceDataTable.Rows[pRowIndex].Delete();
                }
            }
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Fires for any item clicked on the Tools toolstrip, in addition to that item's own
            // Click handler, and always opens the print preview of the transaction grid.
            dataTreeGridView2.ShowPrintPreview();
        }

        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The warning appears only when the grid already shows rows, because rows added or
            // changed by macros or edits may fall outside the period or filter after the reload.
            if (dataTreeGridView2.SourceDataTable.Rows.Count != 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attantion!", "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!",
                    "VELVETRO", "AfterRefreshMayDisappearRecords", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }

            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid2();
            e.pDatatable = DataTableTransaction;
            Cursor.Current = Cursors.Default;
            // Focus is given back to the transaction grid after the message box and the reload.
            dataTreeGridView2.Focus();
        }

        private void dataTreeGridView2_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Both are kept: FilterXML is what FormClosing saves, while the ready WHERE text from
            // the event drives RefreshGrid2.
            FilterXML = e.FilterXML;
            Filter = e.SQL_WHERESring;
            RefreshGrid2();
            e.pDatatable = DataTableTransaction;
            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Takes the period from oucdpcc1 on every reload, so the period shown in the control is
        /// the one applied. The sort argument passed here is empty.
        /// </summary>
        void RefreshGrid2()
        {
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyTransaction.ListRefresh(ref DataTableTransaction, Filter, "", MyDPCCstruct, false, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            HideColumns();
        }

        private void dataTreeGridView2_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The printed header repeats the period text shown in oucdpcc1 and the form caption.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
            e.PrintHeaderText = this.Text;
        }

        private void dataTreeGridView2_BeforeImport(object sender, BeforeImportArgs e)
        {
            // Every import started on the transaction grid is cancelled, and a translated message
            // points the user to another menu for transaction import and export.
            e.Cancel = true;
            MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For Export/import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].", MyDORVOTRO_Interface, "JaldaDor"), "" + MyVELVETRO_Tools.TranslateString("Import", MyDORVOTRO_Interface, "JaldaDor") + "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormImport("",true, true);
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormImport("",true, true);
        }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the Record log toolbar button, this menu item opens the record log of the
            // macro grid.
            dataTreeGridView1.ShowRecordLog();
        }


        /// <summary>
        /// Called once per marked row. The first call starts a progress bar sized to the number of
        /// marked rows. If deleting the row's transaction in the database fails, that row's removal
        /// from the grid is cancelled and the error is shown. Progress advances by one step either
        /// way.
        /// </summary>
        private void dataTreeGridView2_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (!MyTransaction.Delete(int.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][MyTransaction.IDFieldName].ToString()), ActiveDatabase))
            {
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            // Keeps the macro tree collapsed after each reload, as Init leaves it after binding.
            dataTreeGridView1.CollapsAll();
        }

        /// <summary>
        /// Macros of type -1 show their Comment in the regular font and every other type in bold. A
        /// missing Macro type cell or an empty value raises an exception that is swallowed, leaving
        /// the default font.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow Row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                string FieldName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (FieldName)
                {
                    case "Comment":
                        {
                            if (Row.Cells["Macro type"].Value.ToString() == "-1")
                            {
                                e.CellStyle.Font = RegularFont;
                            }
                            else
                            {
                                e.CellStyle.Font = BoldFont;
                            }
                            break;
                        }
                }
            }
            catch
            { }
        }

        private void FormFormMacroTransactions_Shown(object sender, EventArgs e)
        {
            // Restores the form options that FormClosing saved under the form's name.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// On the macro grid deleting only drives the progress bar; no macro record is removed from
        /// the database by this handler.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyDORVOTRO_Interface.Progress(-1);
        }


        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar started in dataTreeGridView1_BeforeStartDelete.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void dataTreeGridView2_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView2_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar started in dataTreeGridView2_BeforeStartDelete once all
            // marked rows have been handled.
            MyDORVOTRO_Interface.ProgressFinish();
        }
    }
}
