/*
 * Shows currency rates in a tree grid next to a line chart of each currency's rate history. The
 * form runs either as an MDI child or as a chooser dialog that hands back the selected record IDs.
 * A constructor stores the database, connection and interface, builds the controls and calls Init.
 * Init lays out the form for its show mode, fixes the date range, loads the filter and sort, fills
 * the shared DataTable, binds it to the grid and draws the chart. Grid events then call
 * RefreshGrid, CallFormUpdate or the import methods, which reload the rows and redraw. On closing,
 * the view settings are saved and GetCurrencyRatesID reports the chosen IDs.
 */
namespace JaldaDor
{
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using DataTable = System.Data.DataTable;
using System.Windows.Forms.DataVisualization.Charting;
  
    public partial class FormCurrencyRates : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing with the comma-separated SelectedIDs and the OKClicked flag, so
        /// a caller learns the outcome however the window was closed.
        /// </summary>
        public event GetCurrencyRatesIDEventHandler GetCurrencyRatesID;
        /// <summary>
        /// Calls the subscribers only when at least one handler is attached; with none, raising the
        /// event does nothing.
        /// </summary>
        protected virtual void OnGetCurrencyRatesID(GetCurrencyRatesIDEventArgs e)
        {
            if (GetCurrencyRatesID != null)
            {
                GetCurrencyRatesID(this, e);
            }
        }
    

        //Styles
        private string TaskMenuGUID = "7524e966-3bc1-498c-8c8a-93773e4a650e";

        //Interface
        private string DBName;
        /// <summary>
        /// Shared database object: it supplies the connection, license type, register currencies
        /// and the error list that every load, delete and import step here reads or appends to.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Assigned by TranslateMDIForm near the end of Init; BeforeStartDelete uses its BaseName
        /// when it shows delete errors.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Decides which of the two connection fields the constructors fill; only the one matching
        /// the database edition is set, and the other stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyORIS_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        //Import
        private string ColumnNamesForImport = "OA_RatesID,Currency,Date,Number of units,Rate,Number of units2,Rate2,Sale rate,Buy rate";

        //UC
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        //Tools
        private ORIS_Tools  MyORIS_Tools = new ORIS_Tools();

        //BO
        private OA_BusinessObject.CurrencyRates MyCurrencyRates = new OA_BusinessObject.CurrencyRates();

        //Common
        private bool ShowChooseButton;
        /// <summary>
        /// Drives layout and persistence. MDIChildForm hides the buttons and keeps filter, sort and
        /// period per database. Any other mode shows the tool strips and keeps only the sort, under
        /// a Selection key.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose this holds the ID of the last selected row, while SelectedIDs holds all of
        /// them.
        /// </summary>
        public int SelectedID=0;
        /// <summary>
        /// Set only by a successful Choose and passed to GetCurrencyRatesID, so a caller can tell a
        /// real choice from a plain close.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Set to true in Shown and back to false in FormClosing.
        /// </summary>
        private bool FormAlreadyActivated=false;
        /// <summary>
        /// Comma-separated IDs. On entry they name the rows Load preselects; after Choose they are
        /// the picked IDs, e.g. "7,9".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// The filter in the XML form built by the grid's filter dialog; it is what gets saved and
        /// handed back to SetDataSourse.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text from the grid's sort dialog; it is restored into the grid by SetDataSourse and
        /// saved on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML and passed to every data load. In dialog mode the
        /// constructor's pFilter_String lands here first and is then treated as filter XML by Init.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Period and currency selection that scopes every load. In MDI mode Init replaces it with
        /// the panel's stored state, and RefreshGrid copies it back from oucdpcc1 before each
        /// reload.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Rows shown in the grid and charted by FillChart. RefreshGrid drops it and lets
        /// ListRefresh fill a new one, which event handlers then return to the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Currency images keyed by OA_CurrenciesID, filled together with DataTable and read by
        /// CellFormatting to put an icon in the Currency column.
        /// </summary>
        private DataTable CurrencyImageDataTable = new DataTable();
        /// <summary>
        /// Scratch object used only to turn the global period XML into start and end dates.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Chart flags set by ShoHidePanel2AndRate2 from stored settings before each chart draw.
        /// </summary>
        private bool VShowChart = true;
        private bool VShowRate2 = false;


        /// <summary>
        /// Short constructor: SelectedIDs, Filter, SORT_String and MyDPCCstruct keep their defaults
        /// and ShowChooseButton stays false, so Return never triggers Choose.
        /// </summary>
        public FormCurrencyRates(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection for this database edition is stored, taken from the shared
            // DataBase object.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            // The controls must exist before Init, because Init moves, binds and fills them.
            InitializeComponent();
            ShowInTaskbar = false;

            // Load failures are logged to the database error list instead of being thrown, so the
            // form still opens; Load shows the logged errors.
            try //data initializations
            {
                Init();
            }
            catch (Exception o)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", o.ToString(), "", ErrorTypeENUM.ErrorType_Error
                    , Name, Name);
            } 
        }

        //Overload
        public FormCurrencyRates(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, 
            string pSelectedIDs = "",
            string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Full constructor for selection use: it also takes the IDs to preselect, an initial
            // filter XML and sort, the period structure and whether Return may trigger Choose.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            ShowInTaskbar = false;
            // Owner cannot have been assigned yet while the constructor runs, so this branch sets
            // ShowInTaskbar to true.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try //data initializations
            {
                Init();
            }
            catch (Exception o)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", o.ToString(), "", ErrorTypeENUM.ErrorType_Error
                    , Name, Name);
            } 
        }

        /// <summary>
        /// Prepares the layout, period, filter and sort, then loads the rates and binds the grid.
        /// The order matters: SetDataSourse rebuilds the grid from the Enable flags and the loaded
        /// table, and FillChart then reads that same table.
        /// </summary>
        private void Init()
        {
            // As an MDI child, Choose and Close are hidden and the panel's stored state is
            // restored. The split area moves up under the panel and grows by one button height to
            // use the freed space.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                string DPCCXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, "", MyORIS_Interface,true);
                oucdpcc1.SetXML_ToDPCCstruct(DPCCXML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                splitContainer1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y+oucdpcc1.Height);
                splitContainer1.Height = splitContainer1.Height + buttonOK.Height;

                // SetGlobalPeriod defaults to "true". Unless it is turned off, the start and end
                // dates come from the program-wide GlobalPeriod setting and override the stored
                // range.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface,true));
                if (SetGlobalPeriod)
                {
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface,true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Dialog mode: DoEvents lets the wait cursor appear before the slow load starts,
                // and the minimize box is removed.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;

                //qurrent settings
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // With AutoSize off the strips keep their designer widths and sit side by side
                // from the left edge. Action is 156 wide, so Tools starts at x=156 and
                // Miscellaneous at 156+322=478.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                oucdpcc1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                splitContainer1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y+oucdpcc1.Height);
                // The split area fills the space from below the strips to just above the buttons,
                // minus a 2-pixel gap.
                splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }
            // Chart settings are read here so the panel visibility and the VShowRate2 choice are
            // in place before FillChart runs.
            ShoHidePanel2AndRate2();
            // DateTime.MinValue means no period came from the settings or the caller. The range
            // then starts at the database start date and ends on 1 January of a later year.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.GetStartDate(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = MyTools.FullPeriodEnd(ActiveDatabase);
                // Worked cases: start 2021 with full-period end 2024 gives an end of 1 Jan 2023.
                // Start and end both in 2021 give 1 Jan 2022. An end year before the start, e.g.
                // start 2022 and end 2020, gives 1 Jan 2021.
                if (MyDPCCstruct.DiapazonStartDate.Year < MyDPCCstruct.DiapazonEndDate.Year)
                {
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 2, 1, 1);
                }
                else if (MyDPCCstruct.DiapazonStartDate.Year == MyDPCCstruct.DiapazonEndDate.Year)
                {
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year+1, 1, 1);
                }
                else
                {
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonEndDate.Year + 1, 1, 1);
                }
            }
            // Turns on the period and currency tabs and hands the structure to the panel by
            // reference; the panel then shows it as rich text.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            //Method MyTreeGridView.SetDataSourse(); rebuild grid, so it has to follow before MyTreeGridView initialization
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableChart = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            // In MDI mode the filter and sort come from settings keyed by the form name and
            // database. Otherwise the passed filter is used, and the sort is read from the
            // Selection key only when none was passed.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyORIS_Interface,true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyORIS_Interface,true);
            }
            else
            {
                // In dialog mode the constructor's filter argument is filter XML, so it is kept as
                // FilterXML and converted into a WHERE clause.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyORIS_Interface,true);
                }
            }
            // Fills DataTable with the rates for the period and filter, and CurrencyImageDataTable
            // with the images. On failure the error list is shown, but the grid is still bound to
            // whatever the table holds.
            if (MyCurrencyRates.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, ref CurrencyImageDataTable,0, Filter, "",0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // Both listed license types hide the second-rate columns; any other license type
            // leaves them visible.
            switch (ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Rate2,Number of units2";
                    break;
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Rate2,Number of units2";
                    break;
            }
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Binds the table and passes in the tool strips and Tools menu so the grid drives
            // their items. FilterXML and SORT_String restore the saved filter and sort in the
            // grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCurrencyRates.ViewName, Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // The chart is drawn from the same DataTable just bound, and only then is the form
            // text translated.
            FillChart();
            TranslateMDIForm(); 

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors gathered during Init, including a failed ListFillData.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reads the per-database chart settings and shows or collapses the chart panel. VShowRate2
        /// then selects the rate column and register currency that FillChart uses.
        /// </summary>
        private void ShoHidePanel2AndRate2()
        {
            // ShowChart defaults to "True" and ShowRate2InChart to "False" when they are not
            // stored.
            VShowChart = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "FormCurrencyRate/ShowChart/DB_" + ActiveDatabase.DatabaseName, "True", MyORIS_Interface, true));
            VShowRate2 = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "FormCurrencyRate/ShowRate2InChart/DB_" + ActiveDatabase.DatabaseName, "False", MyORIS_Interface, true));

            // Rate2 is charted only under the dual register currency license, whatever the setting says.
            if (ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                VShowRate2 = false;

            // Collapsing Panel2 gives the grid panel the whole width when the chart is switched
            // off.
            if (VShowChart)
            {
                splitContainer1.Panel2.Show();
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                splitContainer1.Panel2.Hide();
                splitContainer1.Panel2Collapsed = true;
            }
        }

        /// <summary>
        /// Draws one line series per distinct currency in DataTable. Y is the rate and X is the
        /// row's position in date order; the X axis is then labelled with dates.
        /// </summary>
        private void FillChart()
        {
            DataView view = new DataView(DataTable);

            // ToTable with distinct set to true gives one row per currency; e.g. rows USD, USD,
            // EUR produce two series.
            DataTable table = view.ToTable(true, "Currency");

            Series[] series = new Series[table.Rows.Count];
            // Old series are cleared because this runs again on every refresh.
            chart1.Series.Clear();

            chart1.Titles.Clear();
            // The title names the first or the second register currency, matching the rate column
            // that VShowRate2 selects.
            chart1.Titles.Add(MyVELVETRO_Tools.TranslateString("Register currency", MyORIS_Interface, "JaldaDor") + ": " + (VShowRate2 == false ? ActiveDatabase.RegisterCurrency : ActiveDatabase.RegisterCurrency2));

            for (int i = 0; i < table.Rows.Count; ++i)
            {
                string currency = table.Rows[i][0].ToString();

                series[i] = new Series();
                series[i].Name = currency;
                series[i].ChartType = SeriesChartType.Line;
                chart1.Series.Add(series[i]);

                // The currency's rows sorted by Date. X is the index j, so points are evenly
                // spaced whatever the gaps between dates.
                DataRow[] rows = DataTable.Select("[Currency]='" + currency + "'", "[Date]");

                for (int j = 0; j < rows.Length; ++j)
                {
                    // Rates are parsed to 8 decimals from Rate, or from Rate2 when VShowRate2 is
                    // set.
                    if (VShowRate2 == false)
                        series[i].Points.AddXY(j, MyORIS_Tools.GetDoubleValue(rows[j]["Rate"].ToString(), 8));
                    else
                        series[i].Points.AddXY(j, MyORIS_Tools.GetDoubleValue(rows[j]["Rate2"].ToString(),8));

                    series[i].XValueType = ChartValueType.Double;
                }
            }
            // Axes are rescaled after the series were replaced so the new value range fits.
            chart1.ChartAreas[0].RecalculateAxesScale();

            // Date format for the axis labels; dd.MM.yyyy unless a setting says otherwise.
            string DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            {
                // Labels come from the register currency's rows, since all series share the index
                // axis. If that currency has no rows, the first currency's rows are used instead.
                DataRow[] rows = DataTable.Select("[Currency]='" + (VShowRate2 == false ? ActiveDatabase.RegisterCurrency : ActiveDatabase.RegisterCurrency2) + "'", "[Date]");

                // No currencies means no series, so the label pass below, which reads Series[0],
                // is skipped.
                if (table.Rows.Count == 0)
                    return;

                if (rows.Length == 0)
                {
                    rows = DataTable.Select("[Currency]='" + table.Rows[0][0].ToString() + "'", "[Date]");
                }

                if (rows.Length != 0)
                {
                    // Only the first series gets labels. Each point's X index picks the row at
                    // that position, e.g. X=3 labels the fourth date. An index past the label
                    // rows, or a date that fails to parse, lands in the empty catch and leaves
                    // that point unlabelled.
                    foreach (DataPoint p in chart1.Series[0].Points)
                    {
                        try
                        {
                            p.AxisLabel = DateTime.Parse(rows[int.Parse(p.XValue.ToString())]["Date"].ToString()).ToString(DateFormat);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns on the period and currency tabs and the range display before InitOUCDPCC, which
        /// receives the struct by reference.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowDiapazon = true;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reloads DataTable for the panel's current period and the current Filter, then reapplies
        /// the chart settings and redraws. Callers read DataTable afterwards and hand it to the
        /// grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before ListRefresh fills a new one, with a forced
            // collection when EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            // Takes the panel's current state so period or currency changes made there apply to
            // this reload.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            MyCurrencyRates.ListRefresh(ref DataTable, MyDPCCstruct, ref CurrencyImageDataTable, Filter, "");

            ShoHidePanel2AndRate2();
            FillChart();

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates the form's controls and keeps the returned resource manager in LocRM for
        /// later error display.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }

        /// <summary>
        /// Shows errors logged during construction, focuses the inner grid and selects the rows
        /// whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormCurrencyRates_Load(object sender, EventArgs e)
        {
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCurrencyRates.IDFieldName);
        }

        /// <summary>
        /// Saves the view. In MDI mode that is filter XML, sort and period under the form and
        /// database name; otherwise only the sort, under the Selection key that Init reads. Grid
        /// style and form options are saved too, then GetCurrencyRatesID is raised.
        /// </summary>
        private void FormCurrencyRates_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
            // Raised on every close, so subscribers receive OKClicked false when Close, Escape or
            // the title bar ended the form.
            OnGetCurrencyRatesID(new GetCurrencyRatesIDEventArgs(SelectedIDs, OKClicked));
            FormAlreadyActivated = false;
        }


        /// <summary>
        /// The grid built a new filter: it is kept as XML for saving, turned into WHERE text and
        /// the data reloaded. The new table goes back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit dialog in insert mode (action 0)
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Same reload path as the filter handler, returning the fresh table through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per row of a multi-row delete; the call flagged IsProgressStart opens the
        /// progress bar for RowsForDelete.Length rows. If the database delete fails, progress
        /// closes, the grid's delete is cancelled and the errors are shown. Progress(-1) is called
        /// in both cases.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            if (MyCurrencyRates.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCurrencyRates.IDFieldName].ToString()), ActiveDatabase, true)==false)
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing and opens the edit dialog in update mode (action 1) for the
        /// current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows, e.g. rows with IDs 7 and 9 give "7,9" and
        /// SelectedID 9. With no selection the grid signals that a choice is required and the form
        /// stays open; otherwise it closes with DialogResult.OK.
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
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyCurrencyRates.IDFieldName];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyCurrencyRates.IDFieldName].ToString());
                    }
                }
            }

            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                OKClicked = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormCurrencyRatesUpdate and syncs the grid after OK. Action 0 inserts, 2 returns
        /// at once, and any other positive value edits the current row. The cursor's column and row
        /// are read first so the position can be restored.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) return; //dublicate
            int rx = dataTreeGridView1.GetGridViewColIndex();
            int ry = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Edits read the ID of the current row from the source table; an insert keeps ID 0 so
            // the dialog creates a new record.
            if (pUpdateAction > 0) //Update
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCurrencyRates.IDFieldName].ToString());
            }
            FormCurrencyRatesUpdate FC = new FormCurrencyRatesUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface);
            FC.Owner = this;
            if (FC.ShowDialog() == DialogResult.OK)
            {
                ID = FC.ID;
                // A new record first gets a row holding only its ID, so the one-record sync below
                // has a row to fill.
                if (pUpdateAction == 0) //Insert
                {
                    DataRow row;
                    row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyCurrencyRates.IDFieldName] = FC.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);

                }
                // If the dialog recalculated the second rate, other rows may have changed too, so
                // the whole grid reloads. Otherwise only this record is reread from the view.
                if (FC.RecalculateSecondRate)
                    dataTreeGridView1.RefreshGrid();
                else
                    MyCurrencyRates.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCurrencyRates.ViewName, MyCurrencyRates.IDFieldName, ID);
                // The row is found by ID again because a reload or sort can move it; the saved
                // column and the new row become the cursor.
                ry = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCurrencyRates.IDFieldName, ID.ToString());
                dataTreeGridView1.SetCursor(rx, ry);
                dataTreeGridView1.Focus();
               
            }

        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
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

        //ToolStripIcons
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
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

        private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {

        }

        private void toolStripButtonChart_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormChart();
        }

        private void chartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormChart();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs after OK in the import dialog. It reads the chosen file into a table and imports
        /// each row into the database. It then reloads the imported records, merges them into the
        /// grid and opens a results window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            CurrencyRates ImportObject = new CurrencyRates();

            bool ImportDataTableONK = true;
            bool jastaItkaka = true;

            // Reads the file type and path chosen in the grid into ImportedResultsDataTable.
            ImportDataTableONK = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName,"", true);
            // The per-row import runs only if the file was read; otherwise jastaItkaka keeps its
            // initial true.
            if (ImportDataTableONK)
                jastaItkaka = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            // A file that cannot be read, or a missing column, stops here. Row-level failures go
            // on to grid synchronization and the results window.
            if (!ImportDataTableONK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData",
                    "", "Import", "VELVETRO");
                return;
            }

            // The missing-column error was logged in ActiveDatabase, so the database error display
            // is used here. The file-read error above comes from MyImportData instead.
            if (!jastaItkaka)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            //Synchronize DataGridView
            {
                // Reloads over the full period rather than the panel's range, so imported rates
                // with dates outside the visible range are still found.
                DPCC NewDPCC = new DPCC();
                Tools MyTools = new Tools();
                NewDPCC.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                NewDPCC.DiapazonEndDate = MyTools.FullPeriodEnd(ActiveDatabase);
                // Reloads only the imported records, using an IN clause built by ConcatenateIDs
                // from the ID column and OA_ImportSucceeded of the results table.
                DataTable NewDataTable = ImportObject.GetDataTable(ActiveDatabase, NewDPCC,0,
                        ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable,
                        ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
                // The results window opens only if the grid accepted the merged rows. It is
                // modeless and owned by the parent form.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(NewDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    FormFormImportResult MyFormFormImportResult = new FormFormImportResult(
                        ImportedResultsDataTable,
                        MyORIS_Interface,
                        dataTreeGridView1,
                        MyCurrencyRates.IDFieldName,
                        e.InsertImportedRecords,
                        ColumnNamesForImport,
                        "");
                    MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    MyFormFormImportResult.Show();
                    // Moves to the first reloaded record. An empty NewDataTable throws at Rows[0],
                    // and the empty catch leaves the cursor where it was.
                    try
                    {
                        dataTreeGridView1.CurrentRowIndex =
                            MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, NewDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true);
                    }
                    catch { }
                }
            }
        }


        //Import
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, CurrencyRates ImportObject)
        {
            // Column headers in the file may be translated, so they are mapped back to the names
            // in ColumnNamesForImport before the check.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, GetType().Namespace, ImportedDataTable);

            bool jastaItkaka = CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject);
            if (!jastaItkaka)
            {
                return false;
            }

            // An empty file succeeds with nothing to do, before any result columns are added.
            int numrows = ImportedDataTable.Rows.Count;
            if (numrows == 0)
            {
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool ImportSucceeded = true;
            int i = 0;

            // Four result columns record, per row, success or the last error's code, text and
            // resource DLL, for FormFormImportResult to show.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and becomes true only after its record is found or
                // created, filled and saved.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(i);
                ++i;

                // The && chain short-circuits. If Get finds no record, no properties are set and
                // Update is never called.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(row, ImportObject)
                    && ImportObject.Update() == true)
                {
                    // The saved ID is written back so inserted rows carry their new ID into the
                    // grid sync.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest logged error is copied to the row. The list is then cleared
                    // so the ErrorsCount check in fillPropertiesFromImportRow starts from zero for
                    // the next row.
                    int ExceptionInterceptIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ExceptionInterceptIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ExceptionInterceptIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ExceptionInterceptIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ExceptionInterceptIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            //remove progress
            MyORIS_Interface.ProgressFinish();
            return ImportSucceeded;
        }

        //OBJECTS INIT
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, CurrencyRates ImportObject)
        {
            // Insert mode starts a new record. Update mode loads the record whose ID is in the
            // row, e.g. ID 12 loads record 12, and fails the row if that record cannot be read.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, CurrencyRates ImportObject)
        {
            // All nine names must be present; the first missing one is logged and ends the check.
            string[] ColumnNames = ColumnNamesForImport.Split(',');
            for (int iclm = 0; iclm < ColumnNames.Length; iclm++)
            {
                // fillPropertiesFromImportRow reads every import column, so a file without one of
                // them is rejected with error 51003.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnNames[iclm]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnNames[iclm], "", ErrorTypeENUM.ErrorType_Error
                , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies one row into ImportObject. An empty ID cell fails the row at once, even when
        /// records are being inserted.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, CurrencyRates ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error
                , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            ImportObject.Currency_ = row["Currency"].ToString();
            DateTime DateField;
            // A date that fails to parse is logged, but the remaining fields are still read; the
            // row then fails through the error count at the end.
            if (DateTime.TryParse(row["Date"].ToString(), out DateField))
                ImportObject.RateDate = DateField;
            else
            {
                ActiveDatabase.ErrorAdd(0, "", "Date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error
               , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
            }

            // Unit counts are read as integers and the four rates to 8 decimals through the
            // ORIS_Tools converters.
            ImportObject.NumberOfUnits = MyORIS_Tools.GetIntValue(row["Number Of units"].ToString());
            ImportObject.NumberOfUnits2 = MyORIS_Tools.GetIntValue(row["Number Of units2"].ToString());
            ImportObject.Rate = MyORIS_Tools.GetDoubleValue(row["Rate"].ToString(),8);
            ImportObject.Rate2 = MyORIS_Tools.GetDoubleValue(row["Rate2"].ToString(), 8);
            ImportObject.RateSale = MyORIS_Tools.GetDoubleValue(row["Sale Rate"].ToString(),8);
            ImportObject.RateBuy = MyORIS_Tools.GetDoubleValue(row["Buy Rate"].ToString(), 8);

            // Any logged error, such as the date error above, rejects the row before Update is
            // called.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Kept so FormClosing can save it under the key that matches the show mode.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Dialog-only shortcuts, which reach the form first because KeyPreview is on. Escape
        /// closes and Return chooses, the latter only with ShowChooseButton; both also need
        /// DetectFocusOnFormControll to agree.
        /// </summary>
        private void FormCurrencyRates_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            else
            {

                if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }

                if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// The period or currency changed in the panel. In MDI mode the new state is saved at once,
        /// then the grid is asked to refresh.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Puts the currency icon in Currency cells: the row's OA_CurrenciesID is looked up in
        /// CurrencyImageDataTable and its Image bytes become the cell image. Cells that are not
        /// TextBoxAndImageCell are left alone. Any exception is swallowed so painting continues.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Currency")
                {
                    int v = MyORIS_Tools.FindInDataTable(CurrencyImageDataTable, "OA_CurrenciesID", dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_CurrenciesID"].ToString());
                    if (v >= 0)
                    {
                        TextBoxAndImageCell cell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                        if (cell != null)
                            cell.Image = MyORIS_Tools.byteArrayToImage((byte[])CurrencyImageDataTable.Rows[v]["Image"]);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A newly created grid style is saved immediately rather than waiting for the form to
        /// close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// The printed header repeats the panel's period and currency text.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Drill-down and miscellaneous actions receive the panel's current period and currency.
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
        /// Handles a value returned by an extra grid button. "-1" requests a full reload; anything
        /// else is a comma-separated ID list whose records are reread and merged into the grid one
        /// by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                //Total recalculation
                if (dataTreeGridView1.InvokeRequired)
                {
                    // The full reload runs only through Invoke, that is, when the call comes from
                    // a thread other than the grid's.
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            //Create datatable for synchronization
            CurrencyRates ForSyncronization = new CurrencyRates();
            // These local tables hold the reread rows and images, so the field
            // CurrencyImageDataTable used by CellFormatting stays unchanged.
            DataTable TMPDataTable = new DataTable();
            DataTable CurrencyImageDataTable = new DataTable();
            // Every entry must parse as an integer before the list goes into the IN clause; a
            // single bad entry, e.g. "4,x", ends the handler.
            foreach (string ReturnID in e.ReturnValue.Split(new char[] { ',' }))
            {
                int ParsedID;
                if (!int.TryParse(ReturnID.Trim(), out ParsedID)) return;
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, ref CurrencyImageDataTable, 0, 
                ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            // A true result from ShowErrorMessage ends the handler before anything is merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;

            //Synchronize
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    // Each returned ID's row from TMPDataTable is merged into the grid's source
                    // table, then the grid repaints; like the reload, this runs only through
                    // Invoke.
                    DataTable Datatable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref Datatable, 
                            ForSyncronization.IDFieldName.ToString(), ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

            
        }

        /// <summary>
        /// Closes the progress bar opened during BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Applies the form options that SaveFormOptionsInToUI stored at the last close, once the
        /// form is visible.
        /// </summary>
        private void FormCurrencyRates_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);
            FormAlreadyActivated = true;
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
        /// After close, drops both tables and disposes the helper objects, business object and
        /// grid; a forced collection follows when EnableLaunchGCC is "1".
        /// </summary>
        private void FormCurrencyRates_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            CurrencyImageDataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyCurrencyRates.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
    } // end of class FormCurrencyRates
} // end of namespace JaldaDor
