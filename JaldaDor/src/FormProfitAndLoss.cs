/*
 * Shows profit and loss figures in five tabbed tree grids, four of them paired with a chart, for
 * the period, currency, cost centre and cost unit chosen in oucdpcc1. The form runs either as an
 * MDI child or as a dialog that returns chosen IDs. Init reads saved settings, fills a
 * ProfitAndLoss object through ListFillData, binds each grid to one of its tables, formats the
 * result columns and draws the charts. Later reloads go through RefreshGrid, which rebuilds all
 * tables once and redraws every grid and chart except the one that asked. FormClosed saves filter,
 * sort, tab and style settings, then raises GetProfitAndLossID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VELVETRO;
using OA_InterfaceTools;
using GalmeBex;
using OA_BusinessObject;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Resources;

using TreeGridViewLib;


using SolteLix;

using OA_InterfaceOptions;
using System.Windows.Forms.DataVisualization.Charting;

namespace JaldaDor
{
    public partial class FormProfitAndLoss : Form, TranslateMDI, RefreshGridMDIForm
    {
        #region events
        /// <summary>
        /// Raised once, from FormClosed, carrying OKClicked, so a subscriber learns whether the
        /// dialog ended through the choose button or was simply closed.
        /// </summary>
        public event GetProfitAndLossIDEventHandler GetProfitAndLossID;
        /// <summary>
        /// Invokes the subscribed handlers with this form as sender; when nobody has subscribed it
        /// does nothing.
        /// </summary>
        protected virtual void OnGetProfitAndLossID(GetProfitAndLossIDEventArgs e)
        {
            if (GetProfitAndLossID != null)
            {
                GetProfitAndLossID(this, e);
            }
        }
        #endregion events

        #region Variables
        /// <summary>
        /// Passed unchanged as the last argument of every grid's SetDataSourse call in the
        /// Set...Grid methods.
        /// </summary>
        string TaskMenuGUID = "09435a56-ca35-49da-86b0-31de99565dc3";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        string FilterXML = ""; //! Значение фильтра данных на экране.
        string SORT_String = "";  //! Значение сортировки на экране.
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        Tools MyJaldaDorTools = new Tools();
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML. Outside MDI mode Init
        /// first copies this field's initial empty value into FilterXML, so both stay empty in
        /// dialog mode.
        /// </summary>
        string Filter = "";
        /// <summary>
        /// Sort shared as the initial sort of grids 2 to 5, updated only by grid 3's
        /// AfterConstructSort and saved under the '/Account' key in FormClosed.
        /// </summary>
        string SORT_StringAccount = "";
        /// <summary>
        /// Not read or written anywhere else in this class.
        /// </summary>
        string FilterAccount = "";
        /// <summary>
        /// Field description table handed to grids 1 and 3 in SetDataSourse; grids 2, 4 and 5 get
        /// null instead. FormClosed sets it to null.
        /// </summary>
        DataTable FieldDescriptionRelation = new DataTable();
        /// <summary>
        /// Holds every table the grids and charts read besides DataTable: ResultColumns,
        /// AccountsTurnover, ProfitAndLossDataTable, CostCentre, CostUnit and both statistics
        /// tables. ListFillData fills them in Init and ListRefresh rebuilds them in RefreshGrid.
        /// </summary>
        ProfitAndLoss MyProfitAndLoss = new ProfitAndLoss();
        /// <summary>
        /// Scratch parser used only to pull the start and end dates out of the GlobalPeriod setting
        /// XML, in Init and in RefreshGridMDIForm.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();

        DataTable ListForBrows = new DataTable();
        System.Drawing.Color NominalColor = System.Drawing.Color.FromArgb(255, 255, 192);
        /// <summary>
        /// Categories table, filled by reference through ListFillData and ListRefresh. Grid 1 and
        /// chart1 read it, and the grid 1 handlers hand it back after a refresh or filter;
        /// FormClosed sets it to null.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Starts true and is cleared at the end of FormProfitAndLoss_Load, once tabs and
        /// preselection are settled.
        /// </summary>
        bool InitializingProcess = true;
        /// <summary>
        /// Number format for every result column; empty until ReorganizeColumnsGridView or
        /// SetFormatAndColorForResultFeldsView reads the ValueFormat setting.
        /// </summary>
        string ValueFormat = "";
        /// <summary>
        /// Translated words set in ReorganizeColumnsGridView4. They build the result column headers
        /// of grids 4 and 5 and the renamed columns in BeforeCostExport.
        /// </summary>
        string TotalStr = "";
        string IncomeStr = "";
        string ExpenseStr = "";
        string ProfitAndLossStr = "";
        /// <summary>
        /// Background of result columns when CurrenciesIDs is '0'. Equivalent2Color is used when it
        /// is '-1', and any other value gives white, in every SetFormatAndColor method.
        /// </summary>
        System.Drawing.Color EquivalentColor = System.Drawing.Color.FromArgb(224, 255, 255);
        System.Drawing.Color Equivalent2Color = System.Drawing.Color.FromArgb(232, 255, 255);
        #endregion Variables

        /// <summary>
        /// Set only by buttonOK_Click after a valid selection; passed to GetProfitAndLossID when
        /// the form closes.
        /// </summary>
        bool OKClicked;
        string DBName;
        DataBase ActiveDatabase;
        /// <summary>
        /// Resource manager returned by TranslateForm; null until TranslateMDIForm runs. Every
        /// ReorganizeColumnsGridView method passes it to TranslateDataTreeGridView.
        /// </summary>
        ResourceManager LocRM;
        Font BoldFont;
        /// <summary>
        /// Stays false with the first constructor. When false outside MDI mode, the choose and
        /// close buttons are hidden and Enter does not pick rows.
        /// </summary>
        bool ShowChooseButton;
        bool isDBCompactEdition;
        /// <summary>
        /// Host interface passed to every settings, translation and progress call.
        /// </summary>
        DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        /// <summary>
        /// Decides which settings keys are used, the layout built in Init and whether
        /// FormProfitAndLoss_KeyDown reacts at all.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Period, currency, cost centre and cost unit selection given to ListFillData and
        /// ListRefresh. Init and RefreshGrid copy it from oucdpcc1.MyDPCCstruct, so both hold the
        /// same choice while loading.
        /// </summary>
        DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Comma-separated IDs. On input they name the rows to preselect in FormProfitAndLoss_Load;
        /// on output buttonOK_Click rebuilds them from the chosen rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Last ID appended to SelectedIDs by buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Tab the dialog opens on and grid whose key column buttonOK_Click reads. It stays -1 with
        /// the first constructor, so Load's switch matches nothing and Shown restores the saved tab
        /// instead.
        /// </summary>
        int ShowTabPage = -1;

        /// <summary>
        /// Reread from settings by ShoHidePanel2 on every call, so it only mirrors the last read
        /// value.
        /// </summary>
        bool VShowChart = true;

        /// <summary>
        /// True while no RefreshGrid is running. RefreshGrid clears it while it reloads and
        /// redraws, and the BeforeRefreshGrid handlers call RefreshGrid only when it is true. A
        /// grid refresh issued by RefreshGrid itself therefore picks up the already rebuilt table
        /// instead of starting another reload.
        /// </summary>
        bool RefreshFirstIn = true;

        /// <summary>
        /// Constructor without a caller selection. MyDPCCstruct starts at its default value; in MDI
        /// mode Init loads it from settings. ShowTabPage stays -1 and ShowChooseButton false.
        /// </summary>
        public FormProfitAndLoss(OAFormShowModeENUM pOAFormShowMode,
                                    DataBase pActiveDatabase,
                                    DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The flag decides which of the two connection fields below gets filled; the other
            // stays null.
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


            // Designer controls must exist before Init touches the grids, charts and oucdpcc1.
            InitializeComponent();
            this.ShowInTaskbar = true;
            // Any exception from Init is logged to the database error list instead of propagating.
            // The form is still created, possibly with grids left unbound or unformatted.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Selection constructor: takes the caller's DPCC selection, the IDs to preselect and the
        /// tab to show. With the defaults it opens on tab 0 with the choose button visible and
        /// nothing preselected.
        /// </summary>
        public FormProfitAndLoss(OAFormShowModeENUM pOAFormShowMode,
                                    DataBase pActiveDatabase,
                                    DORVOTRO_Interface pDORVOTRO_Interface,
                                    DPCCstruct pDPCC,
                                    bool pShowChooseButton = true,
                                    string pSelectedIDs = "",
                                    int pShowTabPage = 0)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            SelectedIDs = pSelectedIDs;
            // Read by Load, buttonOK_Click and Shown; 0 and 1 both mean the categories grid.
            ShowTabPage = pShowTabPage;

            InitializeComponent();

            this.ShowInTaskbar = true;
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Runs once from either constructor, and the order of its steps matters. The DPCC
        /// selection, filter and sort must be final before ListFillData fills the tables. The grids
        /// must be bound before TranslateMDIForm sets LocRM. ReorganizeColumnsGridView needs both
        /// LocRM and the bound columns, and the charts read the filled tables.
        /// </summary>
        void Init()
        {
            // Without either license flag the cost unit tab is removed. Grid 5 and chart5 are
            // still bound and filled below, but are not shown.
            if(ActiveDatabase.LicenseManagerialAccounting==0 &&
                ActiveDatabase.LicenseBudgetAccounting==0)
            {
                tabControl1.TabPages.Remove(tabPage5);
            }

            // In MDI mode the selection comes from the form's saved setting; as a dialog the
            // caller's struct from the constructor is kept.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // MDI mode lifts the designer minimum size and hides the choose and close buttons,
                // growing the tab control by one button height to take their place.
                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                tabControl1.Height = tabControl1.Height + buttonOK.Height;

                // XML saved under DatePeriodCurrencyCostCentreCostUnit and the key form name + '/'
                // + database name. oucdpcc1_OUCCDPCCChanged writes it back under the same key.
                string ULStr = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                oucdpcc1.SetXML_ToDPCCstruct(ULStr);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // No saved setting yet means first use, where zero results are shown by default.
                if (ULStr.Equals(""))
                {
                    MyDPCCstruct.ShowZeroResults = true;
                }

                // SetGlobalPeriod defaults to 'true'. Unless it is switched off, the saved dates
                // are replaced by the shared GlobalPeriod range, while currency and cost
                // selections keep the form's own saved values.
                bool pSetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface));
                if (pSetGlobalPeriod)
                {
                    string pULStr = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pULStr);


                    // Only the start and end dates are taken from the global period.
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Dialog mode sets the wait cursor application-wide, and DoEvents lets it appear
                // before the slow load.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                //show toolstrips and set their places
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                // With AutoSize off the widths stay at their designer sizes. Each strip is then
                // placed right after the previous one using those widths.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // oucdpcc1 moves under the toolstrip row, and the tab control height is then
                // measured from its bottom edge down to the buttons.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                tabControl1.Height = tabControl1.Height + buttonOK.Height;
                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without the choose button the tab control also takes the button row's
                    // height. In both branches the height is the space from oucdpcc1's bottom to
                    // the buttons' top less 2; with the designer sizes, oucdpcc1 at 25 with height
                    // 56 and buttons at 389 give 306.
                    tabControl1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    tabControl1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // An empty start date defaults to the full period start from Tools. The end becomes 1
            // January of the following year, so a start in year Y gives an end of 1 January Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // These keys must match the ones FormClosed writes. MDI mode uses form name + '/' +
            // database for filter and sort, and dialog mode uses form name + '/Selection' +
            // database for sort only.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode keeps no saved filter. Filter is still empty here, so FilterXML and
                // the derived WHERE text both end up empty.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // The field starts empty, so on this first run the saved selection sort is always
                // loaded.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }

            //LicenseTypeENUM.LicenseTypeENUM_SingleCurrency
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                // A single-currency license pins the selection to the register currency; with
                // register ID 3, any other CurrenciesIDs becomes '3'. Equivalent display is then
                // switched off.
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // Under a multi-currency license '-1' is replaced by '0'. These two values decide the
            // result column colors in the SetFormatAndColor methods.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                if (MyDPCCstruct.CurrenciesIDs=="-1")
                {
                    MyDPCCstruct.CurrenciesIDs = "0";
                }
            }

            // Sets which tabs and check boxes the selector shows, then hands the struct to
            // oucdpcc1 by reference before its summary text is rendered.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Grids 2 to 5 share this sort, kept under its own '/Account' key.
            SORT_StringAccount = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName + "/Account", "", MyDORVOTRO_Interface);

            // Fills DataTable and the ProfitAndLoss tables in one pass. On failure the error is
            // shown but Init carries on, binding whatever the tables hold.
            if (!MyProfitAndLoss.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, 0, true, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Binds each grid to its table. Grid columns exist only after this, so the formatting
            // and chart steps must follow it.
            SetCategoriesGrid();
            SetProfAndLossGrid();
            SetAccountGrid();
            SetCostCentreGrid();
            SetCostUnitGrid();

            // Sets LocRM and the translated header words; ReorganizeColumnsGridView below depends
            // on both.
            TranslateMDIForm();

            // Reads ValueFormat, then translates, formats and orders the result columns of all
            // five grids.
            ReorganizeColumnsGridView();

            // The categories chart uses the category name column for labels; the cost centre and
            // cost unit charts use Name.
            FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
            FillChart2();

            FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
            FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");

            // Chart panels follow the saved ShowChart setting.
            ShoHidePanel2();

            // Runs after grid 1 has rows, since it walks them by index.
            CollapseAboveAccountRows();


            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }



            // Shows any errors collected during loading, including a ListFillData failure already
            // shown above.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Binds grid 3 to the account turnover table. It is the only grid handed the form's Tools
        /// toolstrip, Miscellaneous toolstrip and Tools menu, and the only one with copy enabled.
        /// Its filter starts from TurnoverFilterXML and its sort from SORT_StringAccount. Its saved
        /// layout is keyed by form name plus the turnover view name.
        /// </summary>
        private void SetAccountGrid()
        {
            this.dataTreeGridView3.EnableCopy = true;
            this.dataTreeGridView3.EnableQuickSearch = true;
            this.dataTreeGridView3.EnablePrint = true;
            this.dataTreeGridView3.EnableFilter = true;
            this.dataTreeGridView3.EnableSort = true;
            this.dataTreeGridView3.EnableFined = true;
            this.dataTreeGridView3.EnableExport = true;
            this.dataTreeGridView3.EnableRefresh = true;
            this.dataTreeGridView3.EnableStyle = true;
            this.dataTreeGridView3.EnableFormOptions = true;
            this.dataTreeGridView3.EnableDrillDown = true;
            this.dataTreeGridView3.EnableExpandAll = true;
            this.dataTreeGridView3.EnableCollapsAll = true;
            this.dataTreeGridView3.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView3.SetDataSourse(MyProfitAndLoss.AccountsTurnover, ActiveDatabase, FieldDescriptionRelation, MyProfitAndLoss.ViewTurnoverName, this.Name + MyProfitAndLoss.ViewTurnoverName,
                                                                                       MyDORVOTRO_Interface, MyProfitAndLoss.TurnoverFilterXML, 
                                                                                       SORT_StringAccount, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, TaskMenuGUID);
        }

        /// <summary>
        /// Binds grid 2 to the profit and loss totals table. It uses the same view name as grid 3,
        /// but its layout key ends in 'ResultColumns', so the two grids keep separate saved
        /// layouts.
        /// </summary>
        private void SetProfAndLossGrid()
        {
            this.dataTreeGridView2.EnableQuickSearch = true;
            this.dataTreeGridView2.EnablePrint = true;
            this.dataTreeGridView2.EnableFilter = true;
            this.dataTreeGridView2.EnableSort = true;
            this.dataTreeGridView2.EnableFined = true;
            this.dataTreeGridView2.EnableExport = true;
            this.dataTreeGridView2.EnableStyle = true;
            this.dataTreeGridView2.EnableFormOptions = true;
            this.dataTreeGridView2.EnableDrillDown = true;
            this.dataTreeGridView2.EnableExpandAll = true;
            this.dataTreeGridView2.EnableCollapsAll = true;
            this.dataTreeGridView2.EnableRefresh = true;
            this.dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView2.SetDataSourse(MyProfitAndLoss.ProfitAndLossDataTable, ActiveDatabase, null, MyProfitAndLoss.ViewTurnoverName, this.Name + MyProfitAndLoss.ViewTurnoverName + "ResultColumns",
                                                                                            MyDORVOTRO_Interface, MyProfitAndLoss.TurnoverFilterXML, 
                                                                                            SORT_StringAccount, null, null, null, TaskMenuGUID);
        }

        /// <summary>
        /// Binds grid 1 to the categories DataTable with the form's own FilterXML and SORT_String;
        /// its layout key is just the form name. EnableFilter is not set here, and BeforeFilterShow
        /// cancels the filter dialog for this grid.
        /// </summary>
        private void SetCategoriesGrid()
        {
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescriptionRelation, MyProfitAndLoss.ViewName, this.Name,
                                                                                       MyDORVOTRO_Interface, FilterXML, SORT_String, null, null, null, TaskMenuGUID);
        }

        /// <summary>
        /// Binds grid 4 to the cost centre table with filtering switched off. Its layout key is the
        /// form name plus the cost centre view name.
        /// </summary>
        private void SetCostCentreGrid()
        {
            this.dataTreeGridView4.EnableQuickSearch = true;
            this.dataTreeGridView4.EnablePrint = true;
            this.dataTreeGridView4.EnableFined = true;
            this.dataTreeGridView4.EnableExport = true;
            this.dataTreeGridView4.EnableStyle = true;
            this.dataTreeGridView4.EnableSort = true;
            this.dataTreeGridView4.EnableRecordLog = true;
            this.dataTreeGridView4.EnableFormOptions = true;
            this.dataTreeGridView4.EnableDrillDown = true;
            this.dataTreeGridView4.EnableExpandAll = true;
            this.dataTreeGridView4.EnableCollapsAll = true;
            this.dataTreeGridView4.EnableRefresh = true;
            this.dataTreeGridView4.EnableFilter = false;
            this.dataTreeGridView4.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView4.SetDataSourse(MyProfitAndLoss.CostCentre, ActiveDatabase, null, MyProfitAndLoss.ViewCostCentreName, this.Name + MyProfitAndLoss.ViewCostCentreName,
                                                                                       MyDORVOTRO_Interface, MyProfitAndLoss.TurnoverFilterXML, 
                                                                                       SORT_StringAccount, null, null, null, TaskMenuGUID);
        }

        /// <summary>
        /// Binds grid 5 to the cost unit table the same way SetCostCentreGrid binds grid 4.
        /// </summary>
        private void SetCostUnitGrid()
        {
            this.dataTreeGridView5.EnableQuickSearch = true;
            this.dataTreeGridView5.EnablePrint = true;
            this.dataTreeGridView5.EnableFined = true;
            this.dataTreeGridView5.EnableExport = true;
            this.dataTreeGridView5.EnableStyle = true;
            this.dataTreeGridView5.EnableSort = true;
            this.dataTreeGridView5.EnableRecordLog = true;
            this.dataTreeGridView5.EnableFormOptions = true;
            this.dataTreeGridView5.EnableDrillDown = true;
            this.dataTreeGridView5.EnableExpandAll = true;
            this.dataTreeGridView5.EnableCollapsAll = true;
            this.dataTreeGridView5.EnableRefresh = true;
            this.dataTreeGridView5.EnableFilter = false;
            this.dataTreeGridView5.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridView5.SetDataSourse(MyProfitAndLoss.CostUnit, ActiveDatabase, null, MyProfitAndLoss.ViewCostUnitName, this.Name + MyProfitAndLoss.ViewCostUnitName,
                                                                                       MyDORVOTRO_Interface, MyProfitAndLoss.TurnoverFilterXML, 
                                                                                       SORT_StringAccount, null, null, null, TaskMenuGUID);
        }


        /// <summary>
        /// Скрыть строку Account
        /// </summary>
        private void CollapseAboveAccountRows()
        {
            // Starts at 1 because each row with an account ID collapses the row just above it. For
            // rows [category, account 5, account 7], row 0 collapses at i=1 and row 1 at i=2. Rows
            // whose OA_AccountsID converts to 0 or less leave their predecessor alone.
            for (int i = 1; i < dataTreeGridView1.treeGridView1.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.treeGridView1.Rows[i].Cells["OA_AccountsID"].Value.ToString()) > 0)
                {
                    dataTreeGridView1.CollapseRow(i - 1);
                }

            }
        }

        //! DataGridView1
        void ReorganizeColumnsGridView1()
        {
            //перевести грид (Все кроме ResultColumns)
            MyVELVETRO_Tools.TranslateDataTreeGridView(this.dataTreeGridView1, LocRM);

            //ResultColumns-----форматирование
            SetFormatAndColorForResultFeldsView1();

            //ResultColumns-----размещение по сответствующим индексам
            SetDisplayIndexForResultFeldsView1();
        }

        //! DataGridView2
        void ReorganizeColumnsGridView2()
        {
            //перевести грид (Все кроме ResultColumns)
            MyVELVETRO_Tools.TranslateDataTreeGridView(this.dataTreeGridView2, LocRM);
            
            //ResultColumns-----форматирование
            SetFormatAndColorForResultFeldsView2();            
        }

        //! DataGridView3
        void ReorganizeColumnsGridView3()
        {
            //перевести грид (Все кроме ResultColumns)
            MyVELVETRO_Tools.TranslateDataTreeGridView(this.dataTreeGridView3, LocRM);

            //ResultColumns-----форматирование
            SetFormatAndColorForResultFeldsView3();

            //ResultColumns-----размещение по сответствующим индексам
            SetDisplayIndexForResultFeldsView3();
        }

        //! DataGridView4
        void ReorganizeColumnsGridView4()
        {
            // These words must be set before SetDisplayIndexForResultFeldsView4 builds headers.
            // ReorganizeColumnsGridView5 and BeforeCostExport reuse them, so this method has to
            // run before both.
            TotalStr = MyVELVETRO_Tools.TranslateString("Total", MyDORVOTRO_Interface, "JaldaDor");
            IncomeStr = MyVELVETRO_Tools.TranslateString("Income", MyDORVOTRO_Interface, "JaldaDor");
            ExpenseStr = MyVELVETRO_Tools.TranslateString("Expense", MyDORVOTRO_Interface, "JaldaDor");
            ProfitAndLossStr = MyVELVETRO_Tools.TranslateString("Profit and loss", MyDORVOTRO_Interface, "JaldaDor");
            
            //перевести грид (Все кроме ResultColumns)
            MyVELVETRO_Tools.TranslateDataTreeGridView(this.dataTreeGridView4, LocRM);

            //ResultColumns-----форматирование
            SetFormatAndColorForResultFeldsView4();

            //ResultColumns-----размещение по сответствующим индексам
            SetDisplayIndexForResultFeldsView4();
        }

        //! DataGridView5
        void ReorganizeColumnsGridView5()
        {
            //перевести грид (Все кроме ResultColumns)
            MyVELVETRO_Tools.TranslateDataTreeGridView(this.dataTreeGridView5, LocRM);

            //ResultColumns-----форматирование
            SetFormatAndColorForResultFeldsView5();

            //ResultColumns-----размещение по сответствующим индексам
            SetDisplayIndexForResultFeldsView5();
        }

        #region ResultColumns-----форматирование
        /// <summary>
        /// //! Задание форматов вывода и цвето ячеек для результирующих столбцов
        /// </summary>
        void SetFormatAndColorForResultFeldsView5()
        {
            // Column lookups by a missing name throw; the catch then leaves the remaining result
            // columns unformatted.
            try
            {
                // HasResult is hidden in all five grids by their SetFormatAndColor methods.
                dataTreeGridView5.treeGridView1.Columns["HasResult"].Visible = false;

                #region ResultColumn
                // Each ResultColumns row gives three grid columns named after its Description:
                // Description + '+' for income, Description + '-' for expense and the bare
                // Description for profit and loss. This matches the headers set in
                // SetDisplayIndexForResultFeldsView5; for Description 'Q1' the columns are 'Q1+',
                // 'Q1-' and 'Q1'.
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Format = ValueFormat;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Format = ValueFormat; ;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Format = ValueFormat;

                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                    // Color depends only on the currency selection: '-1' gives Equivalent2Color,
                    // '0' gives EquivalentColor, and any other value, such as a single currency
                    // ID, gives white.
                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = Equivalent2Color;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = Equivalent2Color;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = Equivalent2Color;
                    }
                    else if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = EquivalentColor;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = EquivalentColor;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = EquivalentColor;
                    }
                    else
                    {
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                }
                #endregion

            }
            catch
            {

            }
        }

        /// <summary>
        /// Same formatting as SetFormatAndColorForResultFeldsView5, applied to the cost centre
        /// grid, with the same catch.
        /// </summary>
        void SetFormatAndColorForResultFeldsView4()
        {
            try
            {
                dataTreeGridView4.treeGridView1.Columns["HasResult"].Visible = false;

                #region ResultColumn
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Format = ValueFormat;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Format = ValueFormat; ;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Format = ValueFormat;

                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = Equivalent2Color;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = Equivalent2Color;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = Equivalent2Color;
                    }
                    else if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = EquivalentColor;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = EquivalentColor;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = EquivalentColor;
                    }
                    else
                    {
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                }
                #endregion

            }
            catch
            {

            }
        }

        /// <summary>
        /// The account turnover grid has only the '+' and '-' columns per result row, so no bare
        /// Description column is formatted here. There is no catch, so a missing column throws to
        /// the caller.
        /// </summary>
        void SetFormatAndColorForResultFeldsView3()
        {
            dataTreeGridView3.treeGridView1.Columns["HasResult"].Visible = false;

            #region ResultColumn
            foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
            {
                dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Format = ValueFormat;

                dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = Equivalent2Color;
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = Equivalent2Color;
                }
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = EquivalentColor;
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = EquivalentColor;
                }
                else
                {
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }
            }
            #endregion


        }

        /// <summary>
        /// The profit and loss grid has three fixed columns, Income, Expense and Profit and loss,
        /// instead of per-row result columns. Their alignment is left as the grid sets it.
        /// </summary>
        void SetFormatAndColorForResultFeldsView2()
        {
            dataTreeGridView2.treeGridView1.Columns["HasResult"].Visible = false;

            dataTreeGridView2.treeGridView1.Columns["Income"].DefaultCellStyle.Format = ValueFormat;
            dataTreeGridView2.treeGridView1.Columns["Expense"].DefaultCellStyle.Format = ValueFormat; ;
            dataTreeGridView2.treeGridView1.Columns["Profit and loss"].DefaultCellStyle.Format = ValueFormat;

            if (MyDPCCstruct.CurrenciesIDs == "-1")
            {
                dataTreeGridView2.treeGridView1.Columns["Income"].DefaultCellStyle.BackColor = Equivalent2Color;
                dataTreeGridView2.treeGridView1.Columns["Expense"].DefaultCellStyle.BackColor = Equivalent2Color;
                dataTreeGridView2.treeGridView1.Columns["Profit and loss"].DefaultCellStyle.BackColor = Equivalent2Color;
            }
            else if (MyDPCCstruct.CurrenciesIDs == "0")
            {
                dataTreeGridView2.treeGridView1.Columns["Income"].DefaultCellStyle.BackColor = EquivalentColor;
                dataTreeGridView2.treeGridView1.Columns["Expense"].DefaultCellStyle.BackColor = EquivalentColor;
                dataTreeGridView2.treeGridView1.Columns["Profit and loss"].DefaultCellStyle.BackColor = EquivalentColor;
            }
            else
            {
                dataTreeGridView2.treeGridView1.Columns["Income"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                dataTreeGridView2.treeGridView1.Columns["Expense"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                dataTreeGridView2.treeGridView1.Columns["Profit and loss"].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// The categories grid has one column per ResultColumns row, named by its Description, and
        /// gets format, right alignment and currency color.
        /// </summary>
        void SetFormatAndColorForResultFeldsView1()
        {
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
            #region ResultColumn
            foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
            {
                dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = Equivalent2Color;
                }
                else if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = EquivalentColor;
                }
                else
                {
                    dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                }
            }
            #endregion


        }
        #endregion

        #region ResultColumns-----размещение по соответствующим индексам
        //! ResultColumns-----размещение по соответствующим индексам
        void SetDisplayIndexForResultFeldsView5()
        {
            try
            {
                string NameTMP = "";
                // Result columns are placed after the base view columns, three per row in the
                // order income, expense, profit and loss. With 4 base columns and two result rows
                // the display indexes run from 4 to 9.
                int ColumnToSetIndex = MyProfitAndLoss.BaseViewOA_CostUnitTableColumnsCount;
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    NameTMP = dr["Description"].ToString();
                    // Only the literal 'Total' description is translated; other descriptions
                    // appear as stored. With untranslated words, the '+' column of 'Total' is
                    // headed 'Total Income'.
                    if (NameTMP == "Total")
                    {
                        NameTMP = TotalStr;
                    }

                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].DisplayIndex = ColumnToSetIndex; dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].Visible = true;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "+"].HeaderText = NameTMP + " " + IncomeStr;
                    ColumnToSetIndex++;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].DisplayIndex = ColumnToSetIndex; dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].Visible = true;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString() + "-"].HeaderText = NameTMP + " " + ExpenseStr;
                    ColumnToSetIndex++;

                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].DisplayIndex = ColumnToSetIndex; dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].Visible = true;
                    dataTreeGridView5.treeGridView1.Columns[dr["Description"].ToString()].HeaderText = NameTMP + " " + ProfitAndLossStr;
                    ColumnToSetIndex++;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same layout and headers as SetDisplayIndexForResultFeldsView5, counted from the cost
        /// centre base column count.
        /// </summary>
        void SetDisplayIndexForResultFeldsView4()
        {
            try
            {
                string NameTMP = "";
                int ColumnToSetIndex = MyProfitAndLoss.BaseViewOA_CostCentreTableColumnsCount;
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    NameTMP = dr["Description"].ToString();
                    if (NameTMP == "Total")
                    {
                        NameTMP = TotalStr;
                    }

                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].DisplayIndex = ColumnToSetIndex; dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].Visible = true;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "+"].HeaderText = NameTMP + " " + IncomeStr;
                    ColumnToSetIndex++;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].DisplayIndex = ColumnToSetIndex; dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].Visible = true;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString() + "-"].HeaderText = NameTMP + " " + ExpenseStr;
                    ColumnToSetIndex++;

                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].DisplayIndex = ColumnToSetIndex; dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].Visible = true;
                    dataTreeGridView4.treeGridView1.Columns[dr["Description"].ToString()].HeaderText = NameTMP + " " + ProfitAndLossStr;
                    ColumnToSetIndex++;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Account grid: two columns per result row from BaseViewOA_AccountsTableColumnsCount
        /// onwards. Headers stay as TranslateDataTreeGridView left them.
        /// </summary>
        void SetDisplayIndexForResultFeldsView3()
        {
            try
            {
                int ColumnToSetIndex = MyProfitAndLoss.BaseViewOA_AccountsTableColumnsCount;
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].DisplayIndex = ColumnToSetIndex; dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "+"].Visible = true;
                    ColumnToSetIndex++;
                    dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].DisplayIndex = ColumnToSetIndex; dataTreeGridView3.treeGridView1.Columns[dr["Description"].ToString() + "-"].Visible = true;
                    ColumnToSetIndex++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Categories grid: one column per result row, in ResultColumns order, from
        /// BaseTableColumnsCount on; base 6 and three rows give indexes 6, 7 and 8.
        /// </summary>
        void SetDisplayIndexForResultFeldsView1()
        {
            try
            {
                int ColumnToSetIndex = MyProfitAndLoss.BaseTableColumnsCount;
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].DisplayIndex = ColumnToSetIndex; dataTreeGridView1.treeGridView1.Columns[dr["Description"].ToString()].Visible = true;
                    ColumnToSetIndex++;
                }
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// Shows the period, split, currency and cost tabs and the zero-results box in oucdpcc1. It
        /// hides the cross-rate, stock, internal-turn, units, averaging and equivalent options and
        /// limits the choice to one currency. The struct is then passed by reference so oucdpcc1
        /// can adjust it.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = true;
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowCrossRateCheckBox = false;

            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;

            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reads the ShowChart setting for this database, defaulting to 'True'. It then shows or
        /// collapses the chart panel of all four split containers together; the turnover tab has no
        /// split container or chart.
        /// </summary>
        private void ShoHidePanel2()
        {
            VShowChart = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "FormProfitAndLoss/ShowChart/DB_" + ActiveDatabase.DatabaseName, "True", MyDORVOTRO_Interface));
            if (VShowChart)
            {
                splitContainer1.Panel2.Show();
                splitContainer1.Panel2Collapsed = false;
                splitContainer2.Panel2.Show();
                splitContainer2.Panel2Collapsed = false;
                splitContainer3.Panel2.Show();
                splitContainer3.Panel2Collapsed = false;
                splitContainer4.Panel2.Show();
                splitContainer4.Panel2Collapsed = false;
            }
            else
            {
                splitContainer1.Panel2.Hide();
                splitContainer1.Panel2Collapsed = true;
                splitContainer2.Panel2.Hide();
                splitContainer2.Panel2Collapsed = true;
                splitContainer3.Panel2.Hide();
                splitContainer3.Panel2Collapsed = true;
                splitContainer4.Panel2.Hide();
                splitContainer4.Panel2Collapsed = true;
            }
        }

        void ReorganizeColumnsGridView()
        {
            // The default '#,##0.00;-#,##0.00;#' shows 1234.5 as 1,234.50, -3 as -3.00 and zero as
            // an empty cell. The setting is read on every call, so a changed value applies at the
            // next reorganize.
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyDORVOTRO_Interface);

            // Grid 4's method also sets the translated words used for grid 5's headers, so it must
            // run before grid 5's.
            ReorganizeColumnsGridView1();
            ReorganizeColumnsGridView2();
            ReorganizeColumnsGridView3();
            ReorganizeColumnsGridView4();
            ReorganizeColumnsGridView5();
        }

        /// <summary>
        /// Reapplies formats and colors only, leaving column order and headers untouched.
        /// RefreshGrid calls it at its end, since a new currency selection changes the colors.
        /// </summary>
        void SetFormatAndColorForResultFeldsView()
        {
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyDORVOTRO_Interface);

            SetFormatAndColorForResultFeldsView1();
            SetFormatAndColorForResultFeldsView2();
            SetFormatAndColorForResultFeldsView3();
            SetFormatAndColorForResultFeldsView4();
            SetFormatAndColorForResultFeldsView5();
        }

        /// <summary>
        /// RefreshFrom names the grid whose own refresh started the call (1 to 5), or 0 for a full
        /// refresh. That grid is skipped, because it is already refreshing and takes its table from
        /// its BeforeRefreshGrid handler. For example, refreshing grid 3 raises its
        /// BeforeRefreshGrid, which calls RefreshGrid(3); the tables are rebuilt, grids 1, 2, 4 and
        /// 5 and all charts are redrawn, and the handler then gives grid 3 AccountsTurnover.
        /// </summary>
        void RefreshGrid(int RefreshFrom)
        {
            if (RefreshFirstIn)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Optional forced garbage collection, switched by the database's EnableLaunchGCC
                // value '1'.
                if (ActiveDatabase.EnableLaunchGCC == "1")
                {
                    GC.Collect();
                }

                // Takes the selection currently shown in oucdpcc1 before rebuilding the tables.
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                MyProfitAndLoss.ListRefresh(ref DataTable, MyDPCCstruct, true, true);
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

                // Cleared before the grid refreshes below, so their BeforeRefreshGrid handlers
                // skip RefreshGrid and only hand over tables.
                RefreshFirstIn = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            }
            switch (RefreshFrom)
            {
                // Full refresh of every grid and every chart.
                case 0:
                    {
                        dataTreeGridView1.RefreshGrid();
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        dataTreeGridView2.RefreshGrid();
                        FillChart2();
                        dataTreeGridView3.RefreshGrid();
                        dataTreeGridView4.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        dataTreeGridView5.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");
                    }
                    break;
                // Grid 1 is already refreshing, but chart1 is still redrawn from the rebuilt
                // DataTable.
                case 1:// Categories
                    {
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        dataTreeGridView2.RefreshGrid();
                        FillChart2();
                        dataTreeGridView3.RefreshGrid();
                        dataTreeGridView4.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        dataTreeGridView5.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");

                    }
                    break;
                // Grid 2 is skipped, while chart2 is still redrawn.
                case 2: // ProfitAndLoss
                    {
                        dataTreeGridView1.RefreshGrid();
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        FillChart2();
                        dataTreeGridView3.RefreshGrid();
                        dataTreeGridView4.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        dataTreeGridView5.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");
                    }
                    break;
                // Grid 3 has no chart, so only its own refresh is skipped.
                case 3: // Account turnover
                    {
                        dataTreeGridView1.RefreshGrid();
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        dataTreeGridView2.RefreshGrid();
                        FillChart2();
                        dataTreeGridView4.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        dataTreeGridView5.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");
                    }
                    break;
                // Grid 4 is skipped, while chart4 is still redrawn.
                case 4: // by cost centre
                    {
                        dataTreeGridView1.RefreshGrid();
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        dataTreeGridView2.RefreshGrid();
                        FillChart2();
                        dataTreeGridView3.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        dataTreeGridView5.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");
                    }
                    break;
                // Grid 5 is skipped, while chart5 is still redrawn.
                case 5: // by cost unit
                    {
                        dataTreeGridView1.RefreshGrid();
                        FillChart(DataTable, "OA_ProfitAndLossCategoriesID", chart1, "Profit and loss category");
                        dataTreeGridView2.RefreshGrid();
                        FillChart2();
                        dataTreeGridView3.RefreshGrid();
                        dataTreeGridView4.RefreshGrid();
                        FillChart(MyProfitAndLoss.CostCentre, "OA_CostCentreID", chart4, "Name");
                        FillChart(MyProfitAndLoss.CostUnit, "OA_CostUnitID", chart5, "Name");
                    }
                    break;
            }

            // Chart visibility and result column colors are reapplied after every refresh.
            ShoHidePanel2();

            SetFormatAndColorForResultFeldsView();

            // Set back so the next user-started grid refresh reloads data again.
            RefreshFirstIn = true;
        }

        /// <summary>
        /// Translates the form with the executing assembly's resources and keeps the returned
        /// manager in LocRM. Grids 4 and 5 are reorganized here because their headers are built
        /// from the translated words. The method also serves the TranslateMDI interface the form
        /// implements.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);

            ReorganizeColumnsGridView4();
            ReorganizeColumnsGridView5();
        }

        /// <summary>
        /// Serves the RefreshGridMDIForm interface. It applies the shared GlobalPeriod dates
        /// without checking SetGlobalPeriod, keeps the other selections, pushes the struct back
        /// into oucdpcc1 and does a full refresh.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string pULStr = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pULStr);

            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();

            RefreshGrid(0);
        }



        #region Events
        /// <summary>
        /// Shows errors left from construction. For ShowTabPage 0 to 5 it then selects the matching
        /// tab, removes the categories, profit and loss or turnover pages that don't apply, and
        /// preselects SelectedIDs in that tab's grid. With ShowTabPage -1 nothing here applies, and
        /// Shown restores the last tab.
        /// </summary>
        private void FormProfitAndLoss_Load(object sender, EventArgs e)
        {

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            this.dataTreeGridView1.treeGridView1.Select();
            switch (ShowTabPage)
            {
                // 0 and 1 both open on categories, with the profit and loss and turnover pages
                // removed.
                case 0:
                    tabControl1.SelectedIndex = 0;
                    tabControl1.TabPages.Remove(tabPage2);
                    tabControl1.TabPages.Remove(tabPage3);

                    MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, "OA_ProfitAndLossCategoriesID");

                    break;
                case 1:
                    tabControl1.SelectedIndex = 0;
                    tabControl1.TabPages.Remove(tabPage2);
                    tabControl1.TabPages.Remove(tabPage3);

                    MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, "OA_ProfitAndLossCategoriesID");
                    break;
                // No rows are preselected for this grid; buttonOK_Click returns its row indexes
                // instead of key values.
                case 2:
                    tabControl1.SelectedIndex = 1;
                    tabControl1.TabPages.Remove(tabPage1);
                    tabControl1.TabPages.Remove(tabPage3);
                    break;
                // Turnover rows are preselected by OA_AccountsID, matching the column
                // buttonOK_Click reads.
                case 3:
                    tabControl1.SelectedIndex = 2;
                    tabControl1.TabPages.Remove(tabPage1);
                    tabControl1.TabPages.Remove(tabPage2);

                    MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView3, "OA_AccountsID");
                    break;
                case 4:
                    tabControl1.SelectedIndex = 3;
                    tabControl1.TabPages.Remove(tabPage1);
                    tabControl1.TabPages.Remove(tabPage2);

                    MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView4, "OA_CostCentreID");
                    break;
                case 5:
                    tabControl1.SelectedIndex = 4;
                    tabControl1.TabPages.Remove(tabPage1);
                    tabControl1.TabPages.Remove(tabPage2);

                    MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView5, "OA_CostUnitID");
                    break;
            }

            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            InitializingProcess = false;
        }

        /// <summary>
        /// Grid 1 filter result: kept in FilterXML, saved on close in MDI mode. RefreshGrid(1) then
        /// rebuilds the tables, and the rebuilt DataTable is handed back to grid 1.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            FilterXML = e.FilterXML;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }
            RefreshGrid(1);
            e.pDatatable = DataTable;
        }

        /// <summary>
        /// Collects the key of each selected row in the grid chosen by ShowTabPage. For example,
        /// selected rows with category IDs 10 and 14 give '10,14' and SelectedID 14. With no
        /// selection the grid signals that a choice is required and the form stays open.
        /// ShowTabPage -1 matches no case, so the form closes with SelectedIDs empty.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            switch (ShowTabPage)
            {
                case 0:
                case 1:
                    {
                        int[] marks = dataTreeGridView1.GetSelectedRowIndexes();
                        if ((marks != null) && (marks.Length > 0))
                        {
                            for (int i = 0; i < marks.Length; i++)
                            {
                                if (SelectedIDs != "")
                                {
                                    SelectedIDs += ",";
                                }
                                // Indexes from GetSelectedRowIndexes are used directly as row
                                // positions in SourceDataTable.
                                SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[marks[i]]["OA_ProfitAndLossCategoriesID"];
                                SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[marks[i]]["OA_ProfitAndLossCategoriesID"].ToString());
                            }
                        }


                        // An empty or null selection prompts the user and keeps the form open
                        // without setting OKClicked.
                        if ((marks == null) || (marks.Length == 0))
                        {
                            dataTreeGridView1.AlarmIsReaqired();
                            return;
                        }
                    }
                    break;
                case 2:
                    {
                        int[] marks = dataTreeGridView2.GetSelectedRowIndexes();
                        if ((marks != null) && (marks.Length > 0))
                        {
                            for (int i = 0; i < marks.Length; i++)
                            {
                                if (SelectedIDs != "")
                                {
                                    SelectedIDs += ",";
                                }
                                // For the profit and loss grid the row indexes themselves become
                                // the IDs.
                                SelectedIDs += marks[i];
                                SelectedID = marks[i];
                            }
                        }


                        if ((marks == null) || (marks.Length == 0))
                        {
                            dataTreeGridView2.AlarmIsReaqired();
                            return;
                        }
                    }
                    break;
                case 3:
                    {
                        int[] marks = dataTreeGridView3.GetSelectedRowIndexes();
                        if ((marks != null) && (marks.Length > 0))
                        {
                            for (int i = 0; i < marks.Length; i++)
                            {
                                if (SelectedIDs != "")
                                {
                                    SelectedIDs += ",";
                                }
                                SelectedIDs += dataTreeGridView3.SourceDataTable.Rows[marks[i]]["OA_AccountsID"];
                                SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView3.SourceDataTable.Rows[marks[i]]["OA_AccountsID"].ToString());
                            }
                        }


                        if ((marks == null) || (marks.Length == 0))
                        {
                            dataTreeGridView3.AlarmIsReaqired();
                            return;
                        }
                    }
                    break;
                case 4:
                    {
                        int[] marks = dataTreeGridView4.GetSelectedRowIndexes();
                        if ((marks != null) && (marks.Length > 0))
                        {
                            for (int i = 0; i < marks.Length; i++)
                            {
                                if (SelectedIDs != "")
                                {
                                    SelectedIDs += ",";
                                }
                                SelectedIDs += dataTreeGridView4.SourceDataTable.Rows[marks[i]]["OA_CostCentreID"];
                                SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[marks[i]]["OA_CostCentreID"].ToString());
                            }
                        }


                        if ((marks == null) || (marks.Length == 0))
                        {
                            dataTreeGridView4.AlarmIsReaqired();
                            return;
                        }
                    }
                    break;
                case 5:
                    {
                        int[] marks = dataTreeGridView5.GetSelectedRowIndexes();
                        if ((marks != null) && (marks.Length > 0))
                        {
                            for (int i = 0; i < marks.Length; i++)
                            {
                                if (SelectedIDs != "")
                                {
                                    SelectedIDs += ",";
                                }
                                SelectedIDs += dataTreeGridView5.SourceDataTable.Rows[marks[i]]["OA_CostUnitID"];
                                SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[marks[i]]["OA_CostUnitID"].ToString());
                            }
                        }


                        if ((marks == null) || (marks.Length == 0))
                        {
                            dataTreeGridView5.AlarmIsReaqired();
                            return;
                        }
                    }
                    break;
            }

            // Reached only with a selection, or with ShowTabPage outside 0 to 5.
            OKClicked = true;

            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Find, print, filter, style, export, sort and copy commands all map tab index 0 to 4 onto
        /// grids 1 to 5; any other index does nothing.
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormFind();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormFind();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormFind();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormFind();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormFind();
                    break;

                default:
                    break;
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowPrintPreview();
                    break;
                case 1:
                    dataTreeGridView2.ShowPrintPreview();
                    break;
                case 2:
                    dataTreeGridView3.ShowPrintPreview();
                    break;
                case 3:
                    dataTreeGridView4.ShowPrintPreview();
                    break;
                case 4:
                    dataTreeGridView5.ShowPrintPreview();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Grids 1 and 2 cancel their filter dialog in BeforeFilterShow, and
        /// tabControl1_SelectedIndexChanged enables the filter command only on tab index 2.
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormFilter();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormFilter();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormFilter();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormFilter();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormFilter();
                    break;

                default:
                    break;
            }
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormStyle();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormStyle();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormStyle();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormStyle();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormStyle();
                    break;

                default:
                    break;
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormExport();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormExport();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormExport();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormExport();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormExport();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Full refresh of all tables, grids and charts.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshGrid(0);
        }

        /// <summary>
        /// Toolbar counterpart of printToolStripMenuItem_Click with the same tab mapping.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowPrintPreview();
                    break;
                case 1:
                    dataTreeGridView2.ShowPrintPreview();
                    break;
                case 2:
                    dataTreeGridView3.ShowPrintPreview();
                    break;
                case 3:
                    dataTreeGridView4.ShowPrintPreview();
                    break;
                case 4:
                    dataTreeGridView5.ShowPrintPreview();
                    break;

                default:
                    break;
            }
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormFilter();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormFilter();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormFilter();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormFilter();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormFilter();
                    break;

                default:
                    break;
            }
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormStyle();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormStyle();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormStyle();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormStyle();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormStyle();
                    break;

                default:
                    break;
            }
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormExport();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormExport();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormExport();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormExport();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormExport();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Toolbar counterpart of the Refresh menu item.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshGrid(0);
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle TST = toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle TST = drillDownToolStripMenuItem.Bounds;
        }



        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormSort();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormSort();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormSort();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormSort();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormSort();
                    break;

                default:
                    break;
            }
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormSort();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormSort();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormSort();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormSort();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormSort();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Grid 1's sort result, saved under CurrentSort on close.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Keyboard handling applies only in dialog mode; KeyPreview lets the form see keys before
        /// the focused control. Escape closes the form and Enter chooses, each only when
        /// DetectFocusOnFormControll accepts the current focus. Enter also needs the choose button
        /// to be shown.
        /// </summary>
        private void FormProfitAndLoss_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                //проверить фокус элемента
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (ShowChooseButton)
                {
                    //проверить фокус элемента
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Saves grid 1's style immediately only when it is new; FormClosed saves every grid style
        /// anyway.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// Print header is form title plus tab title, as in 'Profit and loss. Categories', with the
        /// oucdpcc1 selection text as the comment.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            e.PrintHeaderText = this.Text + ". " + tabPage1.Text;
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            showOptionForm();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showOptionForm();
        }

        /// <summary>
        /// Opens form options for the grid on the selected tab. Unlike the other dispatchers, an
        /// unknown index falls back to grid 1.
        /// </summary>
        void showOptionForm()
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormOptions();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormOptions();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormOptions();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormOptions();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormOptions();
                    break;

                default:
                    dataTreeGridView1.ShowFormOptions();
                    break;
            }
        }

        /// <summary>
        /// Cancels the grid's own drill-down handling and runs the chosen macro through
        /// CorrectDrillDown with the current selection; MacroName is cleared afterwards.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.Cancel = true;

            if (e.MacroName != "")
            {
                CorrectDrillDown(e.MacroName);
            }
            e.MacroName = "";
        }

        /// <summary>
        /// Supplies the current oucdpcc1 selection to the grid's miscellaneous button.
        /// </summary>
        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Persists state under the same keys Init reads: filter and sort per form and database in
        /// MDI mode, and the selection sort in dialog mode. In both modes it saves the account
        /// sort, tab index, grid styles and form options. GetProfitAndLossID then reports
        /// OKClicked, and the tables and tool objects are released.
        /// </summary>
        private void FormProfitAndLoss_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName + "/Account", SORT_StringAccount, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SetSetting("CurrentSettings", Name + "/" + DBName + "/TabControlIndex", tabControl1.SelectedIndex.ToString(), MyDORVOTRO_Interface);

            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            dataTreeGridView3.SaveGridStyle();
            dataTreeGridView4.SaveGridStyle();
            dataTreeGridView5.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            // Raised with an empty string and OKClicked, after all settings are saved.
            OnGetProfitAndLossID(new GetProfitAndLossIDEventArgs("", OKClicked));

            // Tables are dropped and the tool and ProfitAndLoss objects disposed after the
            // settings above no longer need them.
            DataTable = null;
            ListForBrows = null;

            FieldDescriptionRelation = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyJaldaDorTools.Dispose();

            MyProfitAndLoss.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// A refresh rebuilds grid 1's columns and rows, so formatting, order and collapse state
        /// are applied again.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumnsGridView1();
            CollapseAboveAccountRows();
        }


        /// <summary>
        /// New period, currency or cost selection: saved as XML in MDI mode so Init restores it
        /// next time, then everything is reloaded.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }
            RefreshGrid(0);
        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        /// <summary>
        /// Clicking the main part of the drill-down split button opens its drop-down list.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Starts the host progress bar sized to the number of rows being deleted when the grid
        /// asks for it, then reports progress with -1.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar opened in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        #endregion

        /// <summary>
        /// Restores saved form options. The saved tab index, defaulting to 0, is applied only when
        /// no tab was requested, that is when ShowTabPage is -1.
        /// </summary>
        private void FormProfitAndLoss_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            int TMPIndex = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", Name + "/" + DBName + "/TabControlIndex", "0", MyDORVOTRO_Interface));
            if (ShowTabPage == -1)
            {
                this.tabControl1.SelectedIndex = TMPIndex;
            }
        }

        /// <summary>
        /// The turnover filter is saved as a database setting under 'Profit and loss' / 'Turnover'
        /// before RefreshGrid(3) rebuilds the tables. Grid 3 then receives the rebuilt
        /// AccountsTurnover.
        /// </summary>
        private void dataTreeGridView3_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            MyDORVOTRO_Tools.SetSetting("Profit and loss", "Turnover", e.FilterXML, 0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            RefreshGrid(3);
            e.pDatatable = MyProfitAndLoss.AccountsTurnover;
        }

        /// <summary>
        /// Grid 3's sort becomes the shared account sort saved on close.
        /// </summary>
        private void dataTreeGridView3_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_StringAccount = e.SortResult;
        }

        private void dataTreeGridView3_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderText = this.Text + ". " + tabPage3.Text;
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Every BeforeRefreshGrid handler follows this pattern. It reloads through RefreshGrid
        /// only when no reload is running, then hands the grid its table and, where set, the index
        /// at which columns beyond the base view begin.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (RefreshFirstIn)
            {
                RefreshGrid(1);
            }
            e.pDatatable = DataTable;
            e.RedundantColumnsFirstIndex = MyProfitAndLoss.BaseTableColumnsCount;
        }

        /// <summary>
        /// Grid 2 sets no RedundantColumnsFirstIndex, since its result columns are fixed.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (RefreshFirstIn)
            {
                RefreshGrid(2);
            }
            e.pDatatable = MyProfitAndLoss.ProfitAndLossDataTable;
        }

        private void dataTreeGridView3_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (RefreshFirstIn)
            {
                RefreshGrid(3);
            }
            e.pDatatable = MyProfitAndLoss.AccountsTurnover;
            e.RedundantColumnsFirstIndex = MyProfitAndLoss.BaseViewOA_AccountsTableColumnsCount;
        }

        /// <summary>
        /// Toolbar find, with the same tab mapping as finedToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.ShowFormFind();
                    break;
                case 1:
                    dataTreeGridView2.ShowFormFind();
                    break;
                case 2:
                    dataTreeGridView3.ShowFormFind();
                    break;
                case 3:
                    dataTreeGridView4.ShowFormFind();
                    break;
                case 4:
                    dataTreeGridView5.ShowFormFind();
                    break;

                default:
                    break;
            }
        }

        private void dataTreeGridView3_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
        }

        /// <summary>
        /// Replaces the grid's computed statistics with row 0 of StatisticsTurnover, copied column
        /// by column by name. Every column there must also exist in e.Statistics.
        /// </summary>
        private void dataTreeGridView3_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            for (int i = 0; i < MyProfitAndLoss.StatisticsTurnover.Columns.Count; i++)
            {
                e.Statistics.Rows[0][MyProfitAndLoss.StatisticsTurnover.Columns[i].ColumnName] = MyProfitAndLoss.StatisticsTurnover.Rows[0][i];
            }
        }

        /// <summary>
        /// Opens the entries dialog filtered by EntriesFilterXML. Its final filter is saved as a
        /// setting whatever the result. Grid 3 is refreshed only on OK, and that refresh reloads
        /// through RefreshGrid(3).
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FormEntries FormEntriesChild = new FormEntries(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyDPCCstruct,
                                                  "", MyProfitAndLoss.EntriesFilterXML, "", false, "", true);
            DialogResult FormEntriesChildResult = FormEntriesChild.ShowDialog();
            MyDORVOTRO_Tools.SetSetting("Profit and loss", "Entries", FormEntriesChild.FilterXML, 0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (FormEntriesChildResult == DialogResult.OK)
            {
                dataTreeGridView3.RefreshGrid();
            }
        }

        /// <summary>
        /// Headers, formats and column order are applied again after each refresh.
        /// </summary>
        private void dataTreeGridView3_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumnsGridView3();
        }

        private void dataTreeGridView2_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumnsGridView2();
        }

        /// <summary>
        /// Same as grid 3's statistics handler, using the categories Statistics table.
        /// </summary>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            for (int i = 0; i < MyProfitAndLoss.Statistics.Columns.Count; i++)
            {
                e.Statistics.Rows[0][MyProfitAndLoss.Statistics.Columns[i].ColumnName] = MyProfitAndLoss.Statistics.Rows[0][i];
            }
        }

        /// <summary>
        /// Draws one chart from the top-level rows of pDataTable. With one or two ResultColumns
        /// rows it draws a pie of each row's Total, truncated to int, so 1234.9 plots as 1234.
        /// Otherwise each top-level row becomes a line series named by FieldNameForChartText, with
        /// one point per ResultColumns row except the last, at x = 0, 1, 2 and so on. Result rows
        /// A, B, C, D give points labelled A, B and C.
        /// </summary>
        void FillChart(DataTable pDataTable, string IDFieldName, Chart pchart1, string FieldNameForChartText)
        {
            DataTable TMPDT = FillFirstLevels(pDataTable, IDFieldName);

            // Old series and titles are cleared first, so an empty table leaves a blank chart.
            pchart1.Series.Clear();
            pchart1.Titles.Clear();

            if (TMPDT.Rows.Count == 0)
            {
                return;
            }

            if ((MyProfitAndLoss.ResultColumns.Rows.Count == 1) || (MyProfitAndLoss.ResultColumns.Rows.Count == 2))
            {
                Series[] series1 = new Series[1];
                series1[0] = new Series();

                pchart1.Series.Add(series1[0]);

                pchart1.Series[0].ChartType = SeriesChartType.Pie;

                for (int i = 0; i < TMPDT.Rows.Count; i++)
                {
                    // The pie reads a column literally named Total from each row.
                    pchart1.Series[0].Points.AddXY(TMPDT.Rows[i][FieldNameForChartText].ToString(), (int)MyDORVOTRO_Tools.GetDoubleValue(TMPDT.Rows[i]["Total"].ToString()));
                    pchart1.Series[0].IsValueShownAsLabel = true;
                }

                return;
            }

            Series[] series = new Series[TMPDT.Rows.Count];

            for (int i = 0; i < TMPDT.Rows.Count; i++)
            {
                series[i] = new Series();
                string TmpVal = TMPDT.Rows[i][FieldNameForChartText].ToString();
                series[i].Name = TmpVal;
                series[i].ChartType = SeriesChartType.Line;

                pchart1.Series.Add(series[i]);

                // The last ResultColumns row is left out of every line series.
                for (int j = 0; j < MyProfitAndLoss.ResultColumns.Rows.Count - 1; j++)
                {
                    string TmpString = MyProfitAndLoss.ResultColumns.Rows[j]["Description"].ToString();
                    series[i].Points.AddXY(j, MyDORVOTRO_Tools.GetDoubleValue(TMPDT.Rows[i][TmpString].ToString()));
                    series[i].XValueType = ChartValueType.Double;
                }
            }

            pchart1.ChartAreas[0].RecalculateAxesScale();

            if (MyProfitAndLoss.ResultColumns.Rows.Count == 0)
            {
                return;
            }
            // Axis labels come from series 0: each point's X value is parsed back into a row index
            // of ResultColumns. A failed parse or lookup leaves that label unset.
            foreach (DataPoint dataPoint in pchart1.Series[0].Points)
            {
                try
                {
                    dataPoint.AxisLabel = MyProfitAndLoss.ResultColumns.Rows[int.Parse(dataPoint.XValue.ToString())]["Description"].ToString();
                }
                catch
                {
 
                }
            }
        }

        /// <summary>
        /// Returns a table with the same columns, holding only rows whose ParentID matches no
        /// IDFieldName value in the table, so only the top of each hierarchy remains. For IDs 1, 2,
        /// 3 with ParentIDs 0, 1, 1, only the row with ID 1 is kept, provided no row has ID 0.
        /// </summary>
        DataTable FillFirstLevels(DataTable pDataTable, string IDFieldName)
        {
            DataTable Result = pDataTable.Clone();

            for (int i = 0; i < pDataTable.Rows.Count; i++)
            {
                string MyParentID = pDataTable.Rows[i]["ParentID"].ToString();
                int RowIndex = MyDORVOTRO_Tools.FindInDataTable(pDataTable, IDFieldName, MyParentID, 0, false);
                if (RowIndex == -1)
                {
                    Result.ImportRow(pDataTable.Rows[i]);
                }
            }

            return Result;
        }
        /// <summary>
        /// Draws chart2 from ResultColumns itself, whose rows carry Income, Expense and Profit and
        /// loss columns. With one or two rows it draws a pie of the first row's three values,
        /// truncated to int. With more rows it draws three line series with one point per row
        /// except the last, labelled by Description.
        /// </summary>
        void FillChart2()
        {
            chart2.Series.Clear();
            chart2.Titles.Clear();


            // No result rows leave chart2 empty.
            if (MyProfitAndLoss.ResultColumns.Rows.Count == 0)
            {
                return;
            }

            if ((MyProfitAndLoss.ResultColumns.Rows.Count == 1) || (MyProfitAndLoss.ResultColumns.Rows.Count == 2))
            {
                Series[] series1 = new Series[1];
                series1[0] = new Series();

                chart2.Series.Add(series1[0]);

                chart2.Series[0].ChartType = SeriesChartType.Pie;

                // Three slices in the fixed order income, expense, profit and loss, each labelled
                // with the translated word.
                for (int i = 0; i < 3; i++)
                {
                    string TmpVal = "";
                    int TmpNumberVal = 0;
                    switch (i)
                    {
                        case 0:
                            TmpVal = MyVELVETRO_Tools.TranslateString("Income", MyDORVOTRO_Interface, "JaldaDor");
                            TmpNumberVal = (int)MyDORVOTRO_Tools.GetDoubleValue(MyProfitAndLoss.ResultColumns.Rows[0]["Income"].ToString());
                            break;
                        case 1:
                            TmpVal = MyVELVETRO_Tools.TranslateString("Expense", MyDORVOTRO_Interface, "JaldaDor");
                            TmpNumberVal = (int)MyDORVOTRO_Tools.GetDoubleValue(MyProfitAndLoss.ResultColumns.Rows[0]["Expense"].ToString());
                            break;
                        case 2:
                            TmpVal = MyVELVETRO_Tools.TranslateString("Profit and loss", MyDORVOTRO_Interface, "JaldaDor");
                            TmpNumberVal = (int)MyDORVOTRO_Tools.GetDoubleValue(MyProfitAndLoss.ResultColumns.Rows[0]["Profit and loss"].ToString());
                            break;

                        default:
                            break;
                    }

                    chart2.Series[0].Points.AddXY(TmpVal, TmpNumberVal);
                    chart2.Series[0].IsValueShownAsLabel = true;
                }
                return;
            }

            Series[] series = new Series[3];

            for (int i = 0; i < 3; i++)
            {
                series[i] = new Series();
                string TmpVal = "";
                switch (i)
                {
                    case 0:
                        TmpVal = "Income";
                        break;
                    case 1:
                        TmpVal = "Expense";
                        break;
                    case 2:
                        TmpVal = "Profit and loss";
                        break;

                    default:
                        break;
                }
                // The series name is translated, while TmpVal stays the untranslated column name
                // used for the lookups below.
                series[i].Name = MyVELVETRO_Tools.TranslateString(TmpVal, MyDORVOTRO_Interface, "JaldaDor");



                series[i].ChartType = SeriesChartType.Line;

                chart2.Series.Add(series[i]);

                for (int j = 0; j < MyProfitAndLoss.ResultColumns.Rows.Count - 1; j++)
                {
                    series[i].Points.AddXY(j, MyDORVOTRO_Tools.GetDoubleValue(MyProfitAndLoss.ResultColumns.Rows[j][TmpVal].ToString()));
                    series[i].XValueType = ChartValueType.Double;
                }
            }

            chart2.ChartAreas[0].RecalculateAxesScale();

            if (MyProfitAndLoss.ResultColumns.Rows.Count == 0)
            {
                return;
            }
            foreach (DataPoint dataPoint in chart2.Series[0].Points)
            {
                try
                {
                    dataPoint.AxisLabel = MyProfitAndLoss.ResultColumns.Rows[int.Parse(dataPoint.XValue.ToString())]["Description"].ToString();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Shows grid 2's Description column in the user's language row by row. Any lookup failure
        /// leaves the cell value as it was.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow TMPRow = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex];

                string NameOfColumn = dataTreeGridView2.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (NameOfColumn)
                {
                    case "Description":
                        {
                            e.Value = MyVELVETRO_Tools.TranslateString(TMPRow["Description"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                        }
                        break;

                    default:
                        break;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Filter dialogs are suppressed for grids 1 and 2.
        /// </summary>
        private void dataTreeGridView1_BeforeFilterShow(object sender, BeforeFilterShowArgs e)
        {
            e.Cancel = true;
        }

        private void dataTreeGridView2_BeforeFilterShow(object sender, BeforeFilterShowArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// The filter command is enabled only on tab index 2, the turnover grid, whose filter
        /// dialog is not cancelled.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    {
                        toolStripButtonFilter.Enabled = false;
                        filterToolStripMenuItem.Enabled = false;
                    }
                    break;
                case 1:
                    {
                        toolStripButtonFilter.Enabled = false;
                        filterToolStripMenuItem.Enabled = false;
                    }
                    break;
                case 2:
                    {
                        toolStripButtonFilter.Enabled = true;
                        filterToolStripMenuItem.Enabled = true;
                    }
                    break;
                case 3:
                    {
                        toolStripButtonFilter.Enabled = false;
                        filterToolStripMenuItem.Enabled = false;
                    }
                    break;
                case 4:
                    {
                        toolStripButtonFilter.Enabled = false;
                        filterToolStripMenuItem.Enabled = false;
                    }
                    break;

            }
        }

        /// <summary>
        /// Copies marked records from the grid on the selected tab; the toolbar handler below does
        /// the same.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.CopyMarkedRecords();
                    break;
                case 1:
                    dataTreeGridView2.CopyMarkedRecords();
                    break;
                case 2:
                    dataTreeGridView3.CopyMarkedRecords();
                    break;
                case 3:
                    dataTreeGridView4.CopyMarkedRecords();
                    break;
                case 4:
                    dataTreeGridView5.CopyMarkedRecords();
                    break;

                default:
                    break;
            }
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    dataTreeGridView1.CopyMarkedRecords();
                    break;
                case 1:
                    dataTreeGridView2.CopyMarkedRecords();
                    break;
                case 2:
                    dataTreeGridView3.CopyMarkedRecords();
                    break;
                case 3:
                    dataTreeGridView4.CopyMarkedRecords();
                    break;
                case 4:
                    dataTreeGridView5.CopyMarkedRecords();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Cost centre grid uses the BeforeRefreshGrid pattern with code 4, and the cost unit grid
        /// below uses code 5.
        /// </summary>
        private void dataTreeGridView4_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (RefreshFirstIn)
            {
                RefreshGrid(4);
            }
            e.pDatatable = MyProfitAndLoss.CostCentre;
            e.RedundantColumnsFirstIndex = MyProfitAndLoss.BaseViewOA_CostCentreTableColumnsCount;
        }

        private void dataTreeGridView5_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (RefreshFirstIn)
            {
                RefreshGrid(5);
            }
            e.pDatatable = MyProfitAndLoss.CostUnit;
            e.RedundantColumnsFirstIndex = MyProfitAndLoss.BaseViewOA_CostUnitTableColumnsCount;
        }

        /// <summary>
        /// Grid 4's headers and layout are rebuilt after each refresh.
        /// </summary>
        private void dataTreeGridView4_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumnsGridView4();
        }

        private void dataTreeGridView5_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumnsGridView5();
        }

        /// <summary>
        /// Grid 2's header uses the tab title alone, without the form title.
        /// </summary>
        private void dataTreeGridView2_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderText = tabPage2.Text;
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void dataTreeGridView4_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderText = this.Text + ". " + tabPage4.Text;
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void dataTreeGridView5_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderText = this.Text + ". " + tabPage5.Text;
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Export of grids 4 and 5 renames the result columns to readable headers.
        /// </summary>
        private void dataTreeGridView4_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.DataTableForExport = BeforeCostExport(e.DataTableForExport);
        }

        private void dataTreeGridView5_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.DataTableForExport = BeforeCostExport(e.DataTableForExport);
        }

        /// <summary>
        /// Works on a copy, so the grid's own table keeps its internal column names. Each result
        /// row's three columns are renamed like the grid headers: 'Q1+' becomes 'Q1 ' + IncomeStr,
        /// 'Q1-' becomes 'Q1 ' + ExpenseStr and 'Q1' becomes 'Q1 ' + ProfitAndLossStr, with 'Total'
        /// replaced by TotalStr. A missing column stops the remaining renames.
        /// </summary>
        DataTable BeforeCostExport(DataTable DataTableForExport)
        {
            DataTable Result = DataTableForExport.Copy();

            try
            {
                string NameTMP = "";
                int ColumnToSetIndex = MyProfitAndLoss.BaseViewOA_CostCentreTableColumnsCount;
                foreach (DataRow dr in MyProfitAndLoss.ResultColumns.Rows)
                {
                    NameTMP = dr["Description"].ToString();
                    if (NameTMP == "Total")
                    {
                        NameTMP = TotalStr;
                    }

                    Result.Columns[dr["Description"].ToString() + "+"].ColumnName = NameTMP + " " + IncomeStr;
                    Result.Columns[dr["Description"].ToString() + "-"].ColumnName = NameTMP + " " + ExpenseStr;
                    Result.Columns[dr["Description"].ToString()].ColumnName = NameTMP + " " + ProfitAndLossStr;
                }
            }
            catch
            {

            }





            return Result;
        }

        /// <summary>
        /// Same drill-down routing as grid 1's handler.
        /// </summary>
        private void dataTreeGridView2_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.Cancel = true;

            if (e.MacroName != "")
            {
                CorrectDrillDown(e.MacroName);
            }
            e.MacroName = "";
        }

        private void dataTreeGridView3_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.Cancel = true;

            if (e.MacroName != "")
            {
                CorrectDrillDown(e.MacroName);
            }
            e.MacroName = "";
        }

        /// <summary>
        /// Puts the selected tab's Tag, such as 'Cost centre', into AdditionalParameters of the
        /// live oucdpcc1 selection. It then runs the macro on that tab's grid, which is chosen by
        /// the selected tab rather than by the grid that raised the event.
        /// </summary>
        void CorrectDrillDown(string e_MacroName)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    oucdpcc1.MyDPCCstruct.AdditionalParameters = tabPage1.Tag.ToString();
                    dataTreeGridView1.RunMacro(e_MacroName, oucdpcc1.MyDPCCstruct, false, "");
                    break;
                case 1:
                    oucdpcc1.MyDPCCstruct.AdditionalParameters = tabPage2.Tag.ToString();
                    dataTreeGridView2.RunMacro(e_MacroName, oucdpcc1.MyDPCCstruct, false, "");
                    break;
                case 2:
                    oucdpcc1.MyDPCCstruct.AdditionalParameters = tabPage3.Tag.ToString();
                    dataTreeGridView3.RunMacro(e_MacroName, oucdpcc1.MyDPCCstruct, false, "");
                    break;
                case 3:
                    oucdpcc1.MyDPCCstruct.AdditionalParameters = tabPage4.Tag.ToString();
                    dataTreeGridView4.RunMacro(e_MacroName, oucdpcc1.MyDPCCstruct, false, "");
                    break;
                case 4:
                    oucdpcc1.MyDPCCstruct.AdditionalParameters = tabPage5.Tag.ToString();
                    dataTreeGridView5.RunMacro(e_MacroName, oucdpcc1.MyDPCCstruct, false, "");
                    break;

                default:
                    break;
            }
        }

        private void dataTreeGridView4_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.Cancel = true;

            if (e.MacroName != "")
            {
                CorrectDrillDown(e.MacroName);
            }
            e.MacroName = "";
        }

        private void dataTreeGridView5_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.Cancel = true;

            if (e.MacroName != "")
            {
                CorrectDrillDown(e.MacroName);
            }
            e.MacroName = "";
        }

        /// <summary>
        /// A return value of '-1' refreshes grid 1 through Invoke on the UI thread. The refresh is
        /// issued only when the event arrives on another thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
            }
        }

        private void dataTreeGridView2_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView2.InvokeRequired)
                {
                    dataTreeGridView2.Invoke(new MethodInvoker(delegate { dataTreeGridView2.RefreshGrid(); }));
                }
            }
        }

        private void dataTreeGridView3_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView3.InvokeRequired)
                {
                    dataTreeGridView3.Invoke(new MethodInvoker(delegate { dataTreeGridView3.RefreshGrid(); }));
                }
            }
        }

        /// <summary>
        /// Same as grid 1's handler, and grid 4 also gets its column layout reapplied after the
        /// refresh.
        /// </summary>
        private void dataTreeGridView4_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView4.InvokeRequired)
                {
                    dataTreeGridView4.Invoke(new MethodInvoker(delegate 
                    { 
                        dataTreeGridView4.RefreshGrid();
                        this.ReorganizeColumnsGridView4();
                    }));
                }
            }
        }

        /// <summary>
        /// Same marshalled refresh pattern as the grid 4 handler, for grid 5.
        /// </summary>
        private void dataTreeGridView5_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView5.InvokeRequired)
                {
                    dataTreeGridView5.Invoke(new MethodInvoker(delegate 
                    { 
                        dataTreeGridView5.RefreshGrid();
                        this.ReorganizeColumnsGridView4();
                    }));
                }
            }
        }
    }
}
