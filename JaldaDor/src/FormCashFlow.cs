/*
 * Shows a cash-flow report as a tree grid and can also act as a picker that returns the IDs of
 * chosen rows. The constructors store the database and the report options, then call Init, which
 * reads saved settings, sets defaults on the DPCC struct, fills DataTable through the Cashflow
 * object and binds it to dataTreeGridView1. Later refreshes go through the grid: calling
 * dataTreeGridView1.RefreshGrid raises BeforeRefreshGrid, whose handler reloads DataTable from the
 * current oucdpcc1 struct, and AfterRefreshGrid then reapplies column format and order. ReportType
 * (0 expanded, 1 compressed) decides which SortType values are heading rows, how rows are styled
 * and how chosen IDs are signed. On close the filter, sort, DPCC and report type are saved as
 * settings, and GetCashFlowID reports SelectedIDs and whether Choose was pressed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using VELVETRO;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormCashFlow : System.Windows.Forms.Form, TranslateMDI, RefreshGridMDIForm
    {
        #region EventDeclaretions

        /// <summary>
        /// Raised once, from FormCashFlow_FormClosed, with the chosen IDs and the OK flag.
        /// </summary>
        public event GetCashFlowIDEventHandler GetCashFlowID;

        /// <summary>
        /// With no subscribers the call does nothing.
        /// </summary>
        protected virtual void OnGetCashFlowID(GetCashFlowIDEventArgs e)
        {
            if (GetCashFlowID != null)
            {
                GetCashFlowID(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Passed unchanged to SetDataSourse as the task menu key for the grid.
        /// </summary>
        private string TaskMenuGUID = "d8014d4a-9eb1-41f5-bd72-5dc6333334ab";

        /// <summary>
        /// FilterXML holds the filter as XML, as returned by the grid's filter dialog; Filter holds
        /// the WHERE text derived from it; SORT_String holds the sort text from AfterConstructSort.
        /// All three are saved per form and database when the form closes.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

        private System.Data.DataTable FieldDescriptionRelation = new System.Data.DataTable();

        /// <summary>
        /// Supplies the report rows (ListFillData, ListRefresh) and the layout facts used below:
        /// ResultColumns, BaseTableColumnsCount, IDFieldName and ViewName.
        /// </summary>
        private Cashflow MyFormCashFlow = new Cashflow();
        private Transaction MyTransaction = new Transaction();
        private Account MyAccount = new Account();

        /// <summary>
        /// Used only to parse the global period XML; just its start and end dates are copied into
        /// MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();

        private System.Data.DataTable ListForBrows = new System.Data.DataTable();

        /// <summary>
        /// Set only after buttonOK_Click accepts a selection; FormClosed passes it to
        /// GetCashFlowID.
        /// </summary>
        private bool OKClicked;
        private bool ShowTreeStructure = true;

        private string DBName;
        /// <summary>
        /// Current report rows; RefreshGrid replaces it on every refresh and the grid gets it back
        /// through BeforeRefreshGridArgs.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private bool ReadStartBalanceRecords;
        /// <summary>
        /// Comma-separated IDs: on input they pick the rows SelectRows selects on load, on output
        /// buttonOK_Click rebuilds them from the grid selection.
        /// </summary>
        public string SelectedIDs = "";
        private Font BoldFont;

        /// <summary>
        /// Numeric format for result columns, read from settings; the default has positive,
        /// negative and zero sections, and its zero section "#" prints nothing, so 0 shows as an
        /// empty cell while 1234.5 shows as 1,234.50.
        /// </summary>
        private string ValueFormat = "";

        private Color NominalColor = Color.FromArgb(255, 255, 192);
        /// <summary>
        /// EquivalentColor backs result columns when CurrenciesIDs is "-1", Equivalent2Color when
        /// it is "0"; see SetFormatAndColorForResultFelds.
        /// </summary>
        private Color EquivalentColor = Color.FromArgb(224, 255, 255);
        private Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        private DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;
        /// <summary>
        /// Stays true until FormCashFlow_Load ends, so the radio button handlers ignore the Checked
        /// change Init makes and do not refresh a grid that is still being built.
        /// </summary>
        private bool InitializingProcess = true;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        public int SelectedID;
        private GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// 0 means expanded, 1 compressed; -1 from the second constructor means read it from the
        /// "ReprtType" setting in Init.
        /// </summary>
        private int ReportType;

        /// <summary>
        /// Used when the form opens without a DPCC struct, so MyDPCCstruct starts at its default.
        /// An exception in Init is logged with ActiveDatabase.ErrorAdd instead of being thrown, so
        /// the form is still created; FormCashFlow_Load shows the logged errors.
        /// </summary>
        public FormCashFlow(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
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
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            ShowInTaskbar = true;
            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                return;
            }
        }
        /// <summary>
        /// Carries the picker options: DPCC struct, report type, tree display, Choose button and
        /// IDs to preselect. Init failures are logged as in the other constructor.
        /// </summary>
        public FormCashFlow(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, int pReportType = -1, bool pReadStartBalanceRecords = false, bool pShowTreeStructure = true, bool pShowChooseButton = true, string pSelectedIDs = "")
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyDPCCstruct = pDPCC;
            ReportType = pReportType;
            DBName = pActiveDatabase.DatabaseName;
            ReadStartBalanceRecords = pReadStartBalanceRecords;
            ShowTreeStructure = pShowTreeStructure;
            ShowChooseButton = pShowChooseButton;
            SelectedIDs = pSelectedIDs;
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
            ShowInTaskbar = true;
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                return;
            }
        }
        #region MyMethods
        /// <summary>
        /// Order matters: the DPCC struct and report type must be settled before ListFillData, the
        /// data must be bound before TranslateMDIForm, and TranslateMDIForm sets LocRM, which
        /// ReorganizeColumns uses.
        /// </summary>
        private void Init()
        {
            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            // As an MDI child the report type and DPCC come from saved settings, and the Choose
            // and Close buttons are hidden.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // A missing setting gives "0", so the expanded report is the default.
                ReportType = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "0", MyORIS_Interface, true));

                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // Grid grows by the hidden button's height (33 in the designer) to fill the freed
                // space.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                string _DPCCString = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);

                // The saved XML is loaded into the control first, and its struct is then taken as
                // the form's own.
                oucdpcc1.SetXML_ToDPCCstruct(_DPCCString);



                MyDPCCstruct = oucdpcc1.MyDPCCstruct;


                // When the global period is on (default "true"), only the start and end dates are
                // overwritten from the global period; the other saved DPCC fields are kept.
                bool _SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));

                if (_SetGlobalPeriod)
                {
                    string _XMLGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(_XMLGlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // -1 means the caller left the report type open, so the saved one is used.
                if (ReportType == -1)
                {
                    ReportType = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "0", MyORIS_Interface, true));
                }

                Application.UseWaitCursor = true;
                // DoEvents lets the wait cursor appear before the long load that follows.
                Application.DoEvents();
                this.MinimizeBox = false;
                // The three tool strips are shown with AutoSize off and placed side by side at the
                // top.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Each strip starts where the one before it ends; with the designer width of 162
                // for toolStripAction, toolStripTools starts at x = 162.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // Controls are stacked top to bottom. With designer sizes: oucdpcc1 at y = 27,
                // groupBox1 at 27 + 69 = 96, grid at 96 + 53 + 1 = 150.
                oucdpcc1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                groupBox1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                dataTreeGridView1.Location = new System.Drawing.Point(0, groupBox1.Location.Y + groupBox1.Height + 1);
                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid reaches down over their area: with buttonOK at y =
                    // 476 and the grid at y = 150, height = 476 - 150 + 33 - 2 = 357.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - dataTreeGridView1.Location.Y) + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons the grid stops 1 pixel above them: 476 - 150 - 1 = 325.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - dataTreeGridView1.Location.Y) - 1;
                }
            }


            if (ReportType == 1)
            {
                // InitializingProcess is still true here, so the radio handlers return without
                // refreshing.
                radioButtonCompressed.Checked = true;
            }

            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface, true);

            // No start date means the full period: its start comes from FullPeriodStart, and the
            // end is 1 January of the next year, for example start 2023-04-01 gives end
            // 2024-01-01.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // An empty currency list becomes "0", which SetFormatAndColorForResultFelds colours
            // with Equivalent2Color.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }
            // The report is read-only: insert, update and delete are switched off here and are
            // also cancelled in the Before… handlers.
            dataTreeGridView1.EnableInsert = false;
            dataTreeGridView1.EnableUpdate = false;
            dataTreeGridView1.EnableDelete = false;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;



            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child the last filter and sort are restored from keys built from form
                // name and database.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Filter is still empty at this point, so a picker starts with no filter.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    // Picker mode reads its sort from a separate "Selection" key, so it does not
                    // share the MDI child's sort.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // A single-currency licence forces the register currency and turns off equivalents,
            // whatever was saved.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // "-1" is not kept under a multi-currency licence; it becomes "0".
            if ((ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency) && (MyDPCCstruct.CurrenciesIDs == "-1"))
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Sets the struct's display flags and hands it to oucdpcc1 before the first fill.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();
            // When the fill fails the errors are shown, and setup goes on with whatever DataTable
            // holds.
            if (MyFormCashFlow.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, ReportType) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionRelation);

            // Adds one description row, for the ID column, marked ColumnEditTypeENUM.Disable.
            FieldDescriptionRelation.Rows.Add(new object[] { "ID", "ID", "ID", "", "", "", false, true, false, false, ColumnEditTypeENUM.Disable});


            // Heading rows get translated comments before the data is bound.
            TranslateBoldRecords();

            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the data and passes the tool strips and Tools menu so the grid can drive them.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescriptionRelation, MyFormCashFlow.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            ReorganizeColumns();

            if(OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors gathered during setup.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Sets which tabs and check boxes the control offers, then initialises oucdpcc1 with the
        /// struct by ref.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowDiapazonSplit = true;
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            // Carries the report type to the data layer as text, for example
            // "<ReportType>1</ReportType>".
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ReportType>" + ReportType + "</ReportType>";
        }
        /// <summary>
        /// Called from BeforeRefreshGrid and AfterConstructFilter; it always reads the current DPCC
        /// from oucdpcc1, so a user's period or currency change takes effect here.
        /// </summary>
        private void RefreshGrid()
        {
            // ListRefresh gets DataTable by ref and fills it anew.
            DataTable = null;

            // A forced collection runs only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Written on the control's struct before it is copied, so the copy sent to ListRefresh
            // holds the current report type.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ReportType>" + ReportType + "</ReportType>";

            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyFormCashFlow.ListRefresh(ref DataTable, ReportType, MyDPCCstruct);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            TranslateBoldRecords();

        }
        /// <summary>
        /// Runs after the first bind and after each grid refresh, because the grid's columns are
        /// rebuilt each time.
        /// </summary>
        private void ReorganizeColumns()
        {
            MyVELVETRO_Tools.TranslateDataTreeGridView(dataTreeGridView1, LocRM);
            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }
        private int HasResultColumnIndex()
        {
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult")
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Each row of ResultColumns names a grid column by its Description; each such column gets
        /// ValueFormat, right alignment and a background chosen by CurrenciesIDs: "-1"
        /// EquivalentColor, "0" Equivalent2Color, any other value white.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
            foreach (DataRow MyRow in MyFormCashFlow.ResultColumns.Rows)
            {
                dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DefaultCellStyle.BackColor = EquivalentColor;
                }
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DefaultCellStyle.BackColor = Equivalent2Color;
                }
                else
                {
                    dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Result columns follow the base columns in ResultColumns order: with
        /// BaseTableColumnsCount 5 and three result rows they get display indexes 5, 6 and 7. Any
        /// exception ends the loop without an error.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            try
            {
                int _BaseTableColumnsCount = MyFormCashFlow.BaseTableColumnsCount;

                foreach (DataRow MyRow in MyFormCashFlow.ResultColumns.Rows)
                {
                    dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].DisplayIndex = _BaseTableColumnsCount;
                    dataTreeGridView1.treeGridView1.Columns[MyRow["Description"].ToString()].Visible = true;
                    _BaseTableColumnsCount++;
                }
            }
            catch { }
        }
        /// <summary>
        /// Heading rows are translated: SortType 0, 1, 3, 4, 6, 7 in the expanded report, 0, 2, 3
        /// in the compressed one. These are the same rows that dataTreeGridView1_CellFormatting
        /// shows in bold.
        /// </summary>
        private void TranslateBoldRecords()
        {
            DataRow[] MyRow;
            if (ReportType == 0)
            {
                MyRow = DataTable.Select("[SortType] IN (0,1,3,4,6,7)");
            }
            else
            {
                MyRow = DataTable.Select("[SortType] IN (0,2,3)");
            }



            if (MyRow.Length > 0)
            {
                for (int i = 0; i < MyRow.Length; i++)
                {
                    MyRow[i]["Comment"] = MyVELVETRO_Tools.TranslateString(MyRow[i]["Comment"].ToString(), MyORIS_Interface, "JaldaDor");
                }
            }
        }

        #endregion
        #region TranslateMDI Members

        /// <summary>
        /// LocRM is kept for TranslateDataTreeGridView in ReorganizeColumns.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        #endregion

        #region RefreshGridMDIForm Members

        /// <summary>
        /// Called by the MDI host when the global period changes: only the dates are taken over,
        /// the control is reinitialised, and RefreshGrid on the grid triggers the reload.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string _XMLGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(_XMLGlobalPeriod);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            dataTreeGridView1.RefreshGrid();
        }



        #endregion

        #region EventProcessing

        /// <summary>
        /// Restores saved form options, shows errors logged by Init, then preselects rows; only
        /// after that do radio changes refresh the grid.
        /// </summary>
        private void FormCashFlow_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            SelectRows();
            InitializingProcess = false;
        }

        /// <summary>
        /// Each ID may match several rows, so the search repeats from just after the last hit until
        /// FindInDataTable returns -1. When it does, the next += 1 turns -1 into 0, so the next ID
        /// is searched from the top. For "7,12", with 7 at rows 3 and 9 and 12 at row 5, rows 3, 9
        /// and 5 are collected.
        /// </summary>
        private void SelectRows()
        {
            string _RowIndexes = "";

            string[] _IDs = SelectedIDs.Split(',');
            int _IndexInSource = -1;

            for (int i = 0; i < _IDs.Length; i++)
            {
                do
                {
                    _IndexInSource += 1;

                    _IndexInSource = MyORIS_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, MyFormCashFlow.IDFieldName, _IDs[i], _IndexInSource, false);

                    if (_IndexInSource != -1)
                    {
                        // The row's "ID" value is collected, not the index, because selection is
                        // done by ID.
                        _RowIndexes = _RowIndexes + dataTreeGridView1.SourceDataTable.Rows[_IndexInSource]["ID"].ToString() + ",";
                    }
                }
                while (_IndexInSource != -1);
            }

            if (_RowIndexes != "")
            {
                // Drops the trailing comma.
                _RowIndexes = _RowIndexes.Substring(0, _RowIndexes.Length - 1);
            }

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(_RowIndexes), dataTreeGridView1, "ID");

            _IDs = null;
            _RowIndexes = "";
        }

        /// <summary>
        /// Switching options raises CheckedChanged on both buttons; each handler sets the same
        /// ReportType and refreshes.
        /// </summary>
        private void radioButtonExpanded_CheckedChanged(object sender, EventArgs e)
        {
            if (InitializingProcess == true)
            {
                return;
            }
            if (radioButtonExpanded.Checked == true)
            {
                ReportType = 0;
            }
            else
            {
                ReportType = 1;
            }

            dataTreeGridView1.RefreshGrid();

        }

        private void radioButtonCompressed_CheckedChanged(object sender, EventArgs e)
        {
            if (InitializingProcess == true)
            {
                return;
            }
            if (radioButtonCompressed.Checked == true)
            {
                ReportType = 1;
            }
            else
            {
                ReportType = 0;
            }

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Supplies the grid with new data; RedundantColumnsFirstIndex tells it where the result
        /// columns start.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();

            e.pDatatable = DataTable;
            e.RedundantColumnsFirstIndex = MyFormCashFlow.BaseTableColumnsCount;

            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Filter is only derived in MDI child mode, where it is the form that saves it.
            FilterXML = e.FilterXML;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }

            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Maps each selected row to its IDFieldName value and skips rows whose ID is 0. In the
        /// expanded report rows with SortType above 4 are returned negated, so ID 15 with SortType
        /// 5 gives "-15", and a selection could yield "3,-15". SelectedID ends as the last non-zero
        /// ID.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] SelectedRows = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRows != null)
            {
                if (SelectedRows.Length > 0)
                {
                    for (int i = 0; i < SelectedRows.Length; i++)
                    {
                        int SelectedAccountID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyFormCashFlow.IDFieldName].ToString());

                        if (SelectedAccountID != 0)
                        {
                            int _SortType = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]]["SortType"].ToString());
                            if (ReportType == 0)
                            {
                                if (_SortType > 4)
                                {
                                    SelectedAccountID = SelectedAccountID * (-1);
                                }
                            }
                            if (SelectedIDs != "")
                            {
                                SelectedIDs = SelectedIDs + ",";
                            }

                            SelectedIDs = SelectedIDs + SelectedAccountID.ToString();
                            SelectedID = SelectedAccountID;
                        }
                    }
                }
            }

            // A null or empty selection raises the grid's alarm and keeps the form open.
            if (SelectedRows == null)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            if (SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Set before Close so FormClosed reports the OK.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }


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
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            System.Drawing.Rectangle test = this.toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Drawing.Rectangle test = this.drillDownToolStripMenuItem.Bounds;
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
        /// The sort text is only kept here; it is saved when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. As an MDI child no keys are
        /// handled; otherwise Escape closes and Enter chooses, each only when
        /// DetectFocusOnFormControll returns true, and Enter only when the Choose button is shown.
        /// </summary>
        private void FormCashFlow_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                this.Close();
            }

            if ((e.KeyCode == Keys.Enter) && (ShowChooseButton == true) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only a newly created style is saved at once; FormClosed saves the style again anyway.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {

                dataTreeGridView1.SaveGridStyle();

            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Printouts name the report type from the radio button state.
            if (radioButtonExpanded.Checked)
            {
                e.PrintHeaderComment = "Report type: Expanded";
            }
            else
            {
                e.PrintHeaderComment = "Report type: Compressed";
            }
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
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Drill-down runs with the period and currency the control currently holds.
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
        /// "-1" asks for a full refresh. The refresh runs through Invoke, which happens only when
        /// the event arrives from another thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            Entries ForSyncronization = new Entries();
            DataTable TMPDataTable = new DataTable();

            string _SafeIDs = "";
            // Only values that parse as integers go into the list: " 4, x,9" gives "4,9"; when
            // none parse the handler returns.
            foreach (string _Value in e.ReturnValue.Split(','))
            {
                int _ParsedID;
                if (int.TryParse(_Value.Trim(), out _ParsedID))
                {
                    if (_SafeIDs != "")
                    {
                        _SafeIDs = _SafeIDs + ",";
                    }
                    _SafeIDs = _SafeIDs + _ParsedID.ToString();
                }
            }

            if (_SafeIDs == "")
            {
                return;
            }

            // Loads just the returned records, with report type 0, for syncing into the grid.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + _SafeIDs + ")");
            // Stops when ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) { return; }


            String[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Each returned ID's row is synced from TMPDataTable into the grid's source table on
            // the grid's thread, and the grid is then repainted.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable _DataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref _DataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Cancelled, as are import, insert, log and update below, because the report is read-only.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            return;
        }

        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            e.Cancel = true;
            return;
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
        }

        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            return;
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            return;
        }

        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
        }

        /// <summary>
        /// The view row is mapped to its source row, and the style is chosen from SortType.
        /// Expanded: bold for every SortType except 2 and 5, red for 3 and 6. Compressed: bold for
        /// every SortType except 1, red for 2. Any exception leaves the default style.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int _TableIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);

                DataRow _DataRow = dataTreeGridView1.SourceDataTable.Rows[_TableIndex];

                if (ReportType == 0)
                {
                    if ((_DataRow["SortType"].ToString() != "2") && (_DataRow["SortType"].ToString() != "5"))
                    {
                        e.CellStyle.Font = BoldFont;
                    }
                    if ((_DataRow["SortType"].ToString() == "3") || (_DataRow["SortType"].ToString() == "6"))
                    {
                        e.CellStyle.ForeColor = Color.Red;
                    }
                }
                else
                {
                    if (_DataRow["SortType"].ToString() != "1")
                    {
                        e.CellStyle.Font = BoldFont;
                    }
                    if (_DataRow["SortType"].ToString() == "2")
                    {
                        e.CellStyle.ForeColor = Color.Red;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs after FormCashFlow_FormClosing: saves the MDI child's filter, sort and DPCC, the
        /// grid style and form options, raises GetCashFlowID, and only then releases the helpers
        /// and the grid.
        /// </summary>
        private void FormCashFlow_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);

            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Subscribers get SelectedIDs even when Choose was not pressed; OKClicked then is
            // false.
            OnGetCashFlowID(new GetCashFlowIDEventArgs(SelectedIDs, OKClicked));
            DataTable = null;
            FieldDescriptionRelation = null;
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyFormCashFlow.Dispose();
            MyTransaction.Dispose();
            MyAccount.Dispose();
            TMP_DPCC.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// As an MDI child the new DPCC is saved at once; in both modes the grid is refreshed,
        /// which reloads with the control's struct.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)

        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            dataTreeGridView1.RefreshGrid();

        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the split button opens its drop-down, the same as the
            // arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        #endregion

        /// <summary>
        /// Saves the sort under the key matching the mode; the report type is saved in both modes,
        /// so the next opening starts with the last choice.
        /// </summary>
        private void FormCashFlow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            MyVELVETRO_Tools.SetSetting("ReprtType", this.Name + "/" + DBName, ReportType.ToString(), MyORIS_Interface);
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Progress starts only when the grid flags a start, sized by the number of rows to
            // delete; every call advances it.
            if(e.IsProgressStart == true)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Ends the progress begun in dataTreeGridView1_BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// The refresh rebuilds the grid's columns, so translation, format and order are applied
        /// again.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy from the menu and from the tool strip both copy the marked records.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Collapse all and expand all call straight into the grid.
            dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ExpandAll();
        }


    }
}
