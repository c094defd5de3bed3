/*
 * Shows start balances for every account of the chart of accounts in a tree grid and lets the user
 * edit, delete, import, export and log them. It opens either as an MDI child or as a modal
 * selection window that returns chosen IDs. The constructors copy the database and mode into
 * fields, then Init settles the filter, sort and MyDPCCstruct, loads DataTable through the
 * StartBalances business object and binds it to dataTreeGridView1. After that the grid drives the
 * form through events: refreshes, filters, edits, deletes and exports come back to handlers here,
 * which reload DataTable or write through MyStartBalances. MyDPCCstruct is shared state whose live
 * copy sits in oucdpcc1, and the handlers read that copy back before querying. On close, MDI mode
 * saves filter, sort and selector under "FormName/DBName", while modal mode saves only the sort
 * under a separate "/Selection" key.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.CodeDom.Compiler;
using System.ComponentModel;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Linq;
using System.Linq;


namespace JaldaDor
{
    public partial class FormStartBalances : Form, VELVETRO.TranslateMDI
    {

        #region Constructor

        /// <summary>
        /// Opens the form in a given show mode with no preselection. The connection is copied
        /// first, then InitializeComponent, then Init, because Init sizes and configures the
        /// controls the designer creates. An exception from Init is written to ActiveDatabase's
        /// error queue instead of being thrown, so the form still opens with whatever loaded.
        /// </summary>
        public FormStartBalances(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is copied; the other
            // connection field stays unset.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
                
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
                
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            ShowInTaskbar = false;
            try
            {

                Init();
            }
            catch (Exception ex)
            {
                // Errors queued here are shown by FormStartBalances_Load, which checks ErrorsCount
                // on Load.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }

        /// <summary>
        /// Constructor for selection mode
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        /// <param name="pDPCC"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pShowChooseButton"></param>
        public FormStartBalances(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                         DPCCstruct pDPCC,
                         string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same as the other constructor, but it also takes preselected IDs, a filter, a sort
            // and whether to show the Choose button. Init's modal branch reads pFilter_String as
            // filter XML and converts it to a WHERE clause, so callers must pass XML here, not
            // SQL.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // This is the starting selection for the modal path; Init may still change its
            // currencies, cost centres, cost units and Date.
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
            InitializeComponent();

            ShowInTaskbar = false;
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
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }


        #endregion

        #region PropertiesDefinitions

        //Database and interface
        string DBName;
        /// <summary>
        /// Holds the connections, license type, register currency and the error queue (ErrorAdd,
        /// ErrorsCount, ErrorDataTable) that nearly every failing step below writes to.
        /// </summary>
        DataBase ActiveDatabase;
        bool isDBCompactEdition;
        /// <summary>
        /// Used for stored settings, progress display, message boxes and translation, and as the
        /// owner of the main form for the log menu.
        /// </summary>
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is set, chosen by isDBCompactEdition in the
        /// constructor.
        /// </summary>
        SqlCeConnection DBCeConnection;

        //Form mode
        bool ShowChooseButton;
        /// <summary>
        /// MDIChildForm versus any other value decides the layout in Init, which setting keys are
        /// read and written, and whether Escape and Enter are handled in FormStartBalances_KeyDown.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Working copy of the selector state passed to every list, write and delete call;
        /// RefreshGrid overwrites it from oucdpcc1.MyDPCCstruct, so edits made in the selector
        /// reach queries only after a refresh.
        /// </summary>
        GalmeBex.DPCCstruct MyDPCCstruct;

        int MousePosition_X;
        int MousePosition_Y;

        // Task menu guid
        string TaskMenuGUID = "ad6e3eb4-b0f4-4290-bd21-7b616894bd8a";


        //Columns to import
        string ColumnNamesForImport = "OA_EntriesID,Account,Currency,Cost centre,Cost unit,Start debit balance,Start credit balance,Start quantity,Start stock available,Start debit equivalent,Start credit equivalent,Start debit equivalent2,Start credit equivalent2,Is rate fixed,Unit";
        //Filter string from database
        string FilterXML = "";

        //Sort string from database
        string SORT_String = "";
        //string for filtering
        string Filter = "";
        
        //Class dedcations
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Used to show the confirmation when the start date changes in oucdpcc1_OUCCDPCCChanged_1.
        /// </summary>
        JaldaDorTools myClassJaldaDorTools = new JaldaDorTools();

        /// <summary>
        /// Keeps state between calls: ViewName, IDFieldName, Statistics, TransactionDate and
        /// OA_EntriesID are read after its list and Get calls.
        /// </summary>
        OA_BusinessObject.StartBalances MyStartBalances = new OA_BusinessObject.StartBalances();
        OA_BusinessObject.Parameters MyParameters = new OA_BusinessObject.Parameters();
        OA_BusinessObject.Currency MyCurrency = new OA_BusinessObject.Currency();

        //Table of records; using to fill data grid
        DataTable DataTable = new DataTable();

        //Selected record's id
        //Selected record's id
        public string SelectedIDs = "";
        Color NominalColor = Color.FromArgb(255, 255, 192);



        #endregion
        //Struct for Data Time; Cuurency identifier;Cost centre identifier;Cost unit identifier
        GalmeBex.DPCCstruct DCPCstructForImport = new DPCCstruct();
        /// <summary>
        /// The three lookup tables are filled by ListImportData from OA_Currencies, OA_CostCentre
        /// and OA_CostUnit before any row is imported, so DetectCodeAndParent can map names to IDs
        /// with in-memory searches; FormClosed sets them to null.
        /// </summary>
        DataTable CurrenciesForImport = new DataTable();
        DataTable CostCentreForImport = new DataTable();
        DataTable CostUnitForImport = new DataTable();


        #region Events

        /// <summary>
        /// Handler signature for GetStartBalancesAccountsID; subscribers get this form as sender.
        /// </summary>
        public delegate void GetStartBalancesAccountsIDEventHandler(object sender, GetStartBalancesAccountsIDEventArgs e);
        public event GetStartBalancesAccountsIDEventHandler GetStartBalancesAccountsID;
        protected virtual void OnGetStartBalancesAccountsID(GetStartBalancesAccountsIDEventArgs e)
        {
            // With no subscriber the null check makes raising the event do nothing.
            if (GetStartBalancesAccountsID != null)
                GetStartBalancesAccountsID(this, e);
        }

        #endregion

        #region Methods

        #region Init and Close

        /// <summary>
        /// Start initializing
        /// </summary>
        void Init()
        {
            // MDI mode hides the OK and Close buttons and restores the selector from saved
            // settings; any other mode shows the three tool strips and lays them out by hand above
            // the selector and grid.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The wait cursor is reset to Default at the end of Init in this mode.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                

                // allow window resize
                this.MinimumSize = new System.Drawing.Size(0, 0);
                //turn off buttons
                buttonOK.Visible = false;
                // The grid grows by one button height to take over the row the hidden buttons
                // used.
                buttonClose.Visible = false;
                //increace size od DataTreeGridView
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;


                // load DPCC
                string SettingDPCC = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                // The key is form name, "/", database name, so each database keeps its own
                // selector; FormStartBalances_FormClosed writes the same key back.
                oucdpcc1.SetXML_ToDPCCstruct(SettingDPCC);
                // An empty setting means no saved selector yet, so zero results are shown by
                // default.
                if (SettingDPCC == "")
                {
                    oucdpcc1.MyDPCCstruct.ShowZeroResults = true;
                }
                // From here the form's struct is the one the selector restored.
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            }
            else
            {
                // The wait cursor is set application-wide and DoEvents lets it appear before the
                // long load; Init clears it at the end of this mode.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off so each strip keeps a fixed width and the chained
                // positions below stay put.
                toolStripAction.AutoSize=toolStripTools.AutoSize=toolStripMiscellaneous.AutoSize=false;

                // The strips are chained left to right: with toolStripAction at X=9 and 156 wide,
                // toolStripTools goes to X=165, and at 322 wide toolStripMiscellaneous goes to
                // X=487, both at Y=0.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                


                // The selector goes right below the action strip: a strip at Y=1 that is 25 high
                // puts it at Y=26.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // The grid starts where the selector ends: 26 plus a selector height of 56 gives
                // Y=82.
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                // Without the Choose button both buttons are hidden and the grid is stretched over
                // their row.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height+buttonOK.Height-2;
                }
                else
                {


                    // The grid ends 2 pixels above the buttons: with buttonOK at Y=390 and the
                    // selector from 26 to 82, the height is 390 - 26 - 56 - 2 = 306.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // An empty currency, cost centre or cost unit selection is filled from the
            // OA_Parameters defaults RegisterCurrenciesID, OA_CostCentreID and OA_CostUnitID, so
            // the first query always has these three set.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = MyDORVOTRO_Tools.GetValue("RegisterCurrenciesID", "OA_Parameters", "", ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout);
            }

            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CostCentreIDs) == "")
            {
                MyDPCCstruct.CostCentreIDs = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CostUnitIDs) == "")
            {
                MyDPCCstruct.CostUnitIDs = MyDORVOTRO_Tools.GetValue("OA_CostUnitID", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }


            //set image properties for DataGridView



            dataTreeGridView1.EnableUpdate = true;
            // The designer creates every menu item and tool button disabled; these switches, with
            // the strips and menu passed to SetDataSourse below, tell the grid which functions the
            // form offers.
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;

            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;

            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;

            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.EnableRecordLog = true;



            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;

            dataTreeGridView1.EnableQuickSearch = true;



            //turn off export visible columns
            dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;

            // Exactly the columns HideColumns shows or hides from the struct's stock and
            // equivalent flags.
            dataTreeGridView1.FieldsManagedFromDPCC = "Start stock,Start quantity,Unit,Start debit equivalent,Start credit equivalent,Start debit equivalent2,Start credit equivalent2,Is rate fixed";





            // MDI mode reads the saved filter XML and sort; FilterXML is kept for the grid and for
            // saving on close, while Filter gets the WHERE text derived from it for queries.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // allow window resize
                this.MinimumSize = new System.Drawing.Size(0, 0);
                //Get value from setting
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    //Get where clausule from Filter string
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                //Get value from setting
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }

            else // Modal
            {
                // In modal mode Filter still holds the caller's XML, so it is moved to FilterXML
                // before being replaced by the WHERE text. A caller sort wins; otherwise the saved
                // selection sort is read, whose key has no slash before the database name, as in
                // "FormStartBalances/SelectionMain" for a database named Main.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
            }

            //Filter for License Currency Type
            switch (ActiveDatabase.LicenseType)
            {
                // Single-currency licenses hide every equivalent column and force the selected
                // currency to the register currency with equivalents off.
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    {
                        dataTreeGridView1.FieldsNotVisible = "Start debit equivalent,Start credit equivalent,Start debit equivalent2,Start credit equivalent2";
                        if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                        {
                            MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                            MyDPCCstruct.ShowEquivalent = false;
                            MyDPCCstruct.ShowEquivalent = false;

                        }
                    }
                    break;
                // Multi-currency licenses hide only the second equivalent pair, and a selected
                // currency ID of "-1" is replaced with "0".
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    {
                        dataTreeGridView1.FieldsNotVisible = "Start debit equivalent2,Start credit equivalent2";
                        if (MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0";
                    }
                    break;
            }


            // Must run before SetStructToRichText and the list fill, because it sets Date and
            // hands the struct to oucdpcc1.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Loads start balances by chart of accounts for the struct, a parent of 0, the WHERE
            // filter and the sort. On failure the queued errors are shown and binding still goes
            // on with whatever DataTable holds.
            if (!MyStartBalances.ListFillDataByChartOfAccounts(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }





            // columns for import
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            // The grid looks up translations under this namespace name.
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;

            // Binds DataTable and hands the grid the tool strips, the Tools menu and TaskMenuGUID,
            // so it can run the toolbar functions and raise the events handled below.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyStartBalances.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);


            // Must follow binding, since it works on grid columns; columns that don't exist are
            // skipped.
            HideColumns();

            TranslateMDIForm();

            // Undoes whichever wait cursor the mode branch set at the start.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors queued during loading, including those from the default lookups.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }



        /// <summary>
        /// Initializes My Struct DPCC
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            // Sets which tabs and check boxes the selector shows and limits currency, cost centre
            // and cost unit to one choice each, so every query and write targets a single
            // combination. The date prompt is "Start date", translated with the "JaldaDor"
            // resources.
            MyDPCCstruct.ShowDiapazonTab = true;

            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.PeriodDatePrompt = "Start date";
            MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate = "JaldaDor";
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDate = true;

            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ChooseOneCostCentre = true;
            MyDPCCstruct.ChooseOneCostUnit = true;

            MyDPCCstruct.ShowZeroResultsCheckBox = true;

            MyDPCCstruct.ShowEquivalentCheckBox = true;
            MyDPCCstruct.ShowEquivalentCheckBox2 = true;

            MyDPCCstruct.ShowStockValuesCheckBox = true;

            // Date is always reset to the start date stored in the database, so a date in saved
            // selector settings never wins.
            MyDPCCstruct.Date = MyStartBalances.GetStartDate(ActiveDatabase);



            //Init oucdpcc

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Refresh data grid view
        /// </summary>
        private void RefreshGrid()
        {
            //Clear (or dispose) old DataTable in case of memory leak
            DataTable = null;
            // The old table is dropped before reloading, and a garbage collection runs only when
            // EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            
                GC.Collect();
            // Picks up any change the user made in the selector since the last load.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            MyStartBalances.ListRefreshByChartOfAccounts(ref DataTable, Filter, "", MyDPCCstruct);
            // The date stored with the loaded data is copied into both the form's struct and the
            // selector's, so the shown text and later queries agree.
            MyDPCCstruct.Date = MyStartBalances.TransactionDate;
            oucdpcc1.MyDPCCstruct.Date = MyDPCCstruct.Date;

            oucdpcc1.SetStructToRichText();

            // Shows errors queued by the refresh before the column visibility is reapplied.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            //turn off standard currency columns

            HideColumns();
        }


        /// <summary>
        /// Hide columns in DataGridView
        /// </summary>
        void RealHideColumns(string ColName, bool IsVisible)
        {
            // IsVisible is assigned directly, so passing true shows the column and false hides it;
            // a column that doesn't exist is ignored.
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            {
                dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
            }
        }

        /// <summary>
        /// Stock columns follow ShowStockValues and each equivalent pair follows its own flag. "Is
        /// rate fixed" is shown when either equivalent flag is set: with ShowEquivalent false and
        /// ShowEquivalent2 true the first pair is hidden, the second pair and "Is rate fixed" are
        /// shown. Exceptions are queued on ActiveDatabase.
        /// </summary>
        void HideColumns()
        {
            try
            {
                //Stock
                RealHideColumns("Start stock", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Start quantity", MyDPCCstruct.ShowStockValues);
                RealHideColumns("Unit", MyDPCCstruct.ShowStockValues);


                //Equivanet
                RealHideColumns("Start debit equivalent", MyDPCCstruct.ShowEquivalent);
                RealHideColumns("Start credit equivalent", MyDPCCstruct.ShowEquivalent);

                RealHideColumns("Start debit equivalent2", MyDPCCstruct.ShowEquivalent2);
                RealHideColumns("Start credit equivalent2", MyDPCCstruct.ShowEquivalent2);

                //Is rate fixed
                if (MyDPCCstruct.ShowEquivalent || MyDPCCstruct.ShowEquivalent2)
                {
                    RealHideColumns("Is rate fixed", true);
                }
                else
                {
                    RealHideColumns("Is rate fixed", false);
                }

            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        #endregion

        #region Translate

        //Store LocRM for translate MDI Treegridview
        ResourceManager LocRM;

        /// <summary>
        /// Translates the form and keeps the ResourceManager in LocRM, which the start-date
        /// confirmation uses later.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);


            //Translate menu strip programmaticaly 
            for (int i = 0; i < contextMenuStrip1.Items.Count; i++)
            {
                // Only Text is translated; Tag keeps the English key that
                // contextMenuStrip1_ItemClicked switches on, so the menu works in any language.
                contextMenuStrip1.Items[i].Text = MyVELVETRO_Tools.TranslateString(contextMenuStrip1.Items[i].Text, LocRM);

            }



            // Adjusts the grid's equivalent columns for the register currencies and the current
            // struct; BeforeStartExport does the same for exported data.
            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }


        #endregion

        #region Everything else


        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Runs after the constructor's Init, so errors queued there show now that the form is
        /// visible.
        /// </summary>
        private void FormStartBalances_Load(object sender, EventArgs e)
        {
            // Apply MDI parent's settings to local control settings (StatusBar)
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();
            // Reselects the rows whose IDFieldName value is in the caller's comma-separated
            // SelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyStartBalances.IDFieldName);
        }

        /// <summary>
        /// Settings are saved, then the grid style, then objects are disposed; the grid is disposed
        /// last because SaveGridStyle and GetXML_FromDPCCstruct still need the controls.
        /// </summary>
        private void FormStartBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
                // Stores the selector so Init can restore it under the same key next time.
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }
            else
            {
                // Modal mode keeps only the sort; its filter always comes from the caller.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();
            // Save MDI parent's settings from local control settings (StatusBar)
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);




            DataTable = null;
            CurrenciesForImport = null;
            CostCentreForImport = null;
            CostUnitForImport = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            myClassJaldaDorTools.Dispose();
            MyStartBalances.Dispose();
            MyParameters.Dispose();
            MyCurrency.Dispose();

            dataTreeGridView1.Dispose();

            // Same optional collection as in RefreshGrid, driven by EnableLaunchGCC.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            
                GC.Collect();
        }

        /// <summary>
        /// Runs when the selector changes. Only a changed date is written: SetStartDate is called
        /// first with both flags false, and only when that succeeds and the user accepts the
        /// MessageStartBalanceChanging prompt is it called again with both true under a wait
        /// cursor. Declining the prompt leaves OK true from the first call, so the revert below
        /// does not run.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged_1(object sender, OUCCDPCCEventArgs e)
        {
            DateTime FormerDate = MyStartBalances.GetStartDate(ActiveDatabase);

            if (DateTime.Compare(FormerDate, e.pDPCCstruct.Date) != 0)
            {

                bool OK = MyStartBalances.SetStartDate(e.pDPCCstruct.Date, false, false, ActiveDatabase);



                if (OK)
                {
                    if (myClassJaldaDorTools.MessageStartBalanceChanging(true, MyDORVOTRO_Interface, ActiveDatabase, LocRM))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        OK = MyStartBalances.SetStartDate(e.pDPCCstruct.Date, true, true, ActiveDatabase);
                        Cursor.Current = Cursors.Default;
                    }
                }

                if (!OK)
                {
                    // This local shadows the field; only the event's struct gets the stored date
                    // back, and the form's MyDPCCstruct is left as it was.
                    DPCCstruct MyDPCCstruct = e.pDPCCstruct;
                    MyDPCCstruct.Date = MyStartBalances.GetStartDate(ActiveDatabase);
                    e.pDPCCstruct = MyDPCCstruct;
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);


                }

            }

            // The grid refreshes whether or not the date changed, so other selector changes
            // (currency, cost centre, cost unit, flags) take effect.
            dataTreeGridView1.RefreshGrid();


        }

        /// <summary>
        /// The new filter XML is kept for saving on close, converted into the WHERE text
        /// RefreshGrid uses, and the reloaded table is handed back to the grid through
        /// e.pDatatable.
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
        /// The grid leaves loading to the form: RefreshGrid reloads DataTable from the selector
        /// state and the result goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds SelectedIDs as a comma list of IDFieldName values from the selected rows of the
        /// form's DataTable: rows 0 and 3 holding IDs 12 and 40 give "12,40". With nothing selected
        /// the grid signals a required choice and the form stays open; otherwise it closes with
        /// DialogResult.OK for the caller to read SelectedIDs.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so a second click doesn't append to the previous choice.
            SelectedIDs = "";
            int[] SlectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SlectedIndexes != null && SlectedIndexes.Length > 0)
            {
                for (int index = 0; index < SlectedIndexes.Length; index++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    //Put indexes in comma separated string
                    SelectedIDs += DataTable.Rows[SlectedIndexes[index]][MyStartBalances.IDFieldName];
                }

            }
            if (SlectedIndexes == null || SlectedIndexes.Length == 0)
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
        /// The grid's own statistics are cancelled and replaced by the business object's
        /// Statistics, copied column by column into row 0 and matched by column name; both tables
        /// need a row 0.
        /// </summary>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            for (int index = 0; index < MyStartBalances.Statistics.Columns.Count; index++)
            {
                e.Statistics.Rows[0][MyStartBalances.Statistics.Columns[index].ColumnName] = MyStartBalances.Statistics.Rows[0][index];
            }
        }

        /// <summary>
        /// Menu items and toolbar buttons come in pairs that call the same grid method, so either
        /// can be changed by editing the grid call alone.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }



        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // "StartBalance" names the export; the exported rows themselves are replaced in
            // dataTreeGridView1_BeforeStartExport.
            dataTreeGridView1.ShowFormExport("StartBalance");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("StartBalance");
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Pressing OK in the import form raises ImporFormOKClick, handled by
            // dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("StartBalance", true, true, true, true);
            
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("StartBalance", true, true, true, true);
        }

        /// <summary>
        /// The steps run in this order: read the file into ImportResultsDataTable, import row by
        /// row, refresh the grid, then show the per-row results. A read failure or a failed column
        /// check returns before the refresh and the result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            System.Data.DataTable ImportResultsDataTable = new System.Data.DataTable();
            ImportData ImportData = new ImportData();

            // A separate StartBalances object is used so the per-row Get and Update calls don't
            // disturb MyStartBalances, whose state the grid still reads.
            OA_BusinessObject.StartBalances ImportObject = new OA_BusinessObject.StartBalances();
            bool OK_ = true;
            bool ImportOK = true;


            // Reads the file chosen in the grid's import form into ImportResultsDataTable
            // according to ImportType.
            OK_ = ImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);


            if (OK_)
            {

                ImportOK = ListImportData(ActiveDatabase, ImportResultsDataTable, e.InsertImportedRecords, ImportObject);

            }

            Cursor.Current = Cursors.Default;




            // A read failure reports ImportData's own error text, not the database error queue.
            if (!OK_)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!ImportOK)
            {

                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Refreshes before the result form opens so the grid already shows the imported
            // values.
            dataTreeGridView1.RefreshGrid();

            //Show form for error and warnings
            FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1,
                MyStartBalances.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
            // The result form is shown without blocking, owned by the parent form, and gets the
            // table with its result columns.
            FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormFormImportResult.Show();



        }

        /// <summary>
        /// Loop throgh import datatable and insert data
        /// </summary>
        /// <param name="ImportedDataTable">Import data table</param>
        /// <param name="InsertImportedRecords">Is inserted records</param>
        /// <param name="ImportObject">Import business object</param>
        /// <returns></returns>
        bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.StartBalances ImportObject)
        {
            // Import files may carry translated headers, so column names are first turned back
            // into the English names in ColumnNamesForImport that the check and lookups use.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);


            // A missing column stops the whole import before any lookup table is loaded or any row
            // is written.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            //Fill currencies, cost centres and cost units datatables
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency],[OA_CurrenciesID] FROM [OA_Currencies]", CurrenciesForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout))
            {
                // Failing to load any of the three lookup tables is queued as "Import error!" and
                // aborts the import before any row is written.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Import error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_CostCentreID] FROM [OA_CostCentre]", CostCentreForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Import error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_CostUnitID] FROM [OA_CostUnit]", CostUnitForImport, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Import error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            int ImportRows = ImportedDataTable.Rows.Count;
            // An empty file counts as success without progress or result columns.
            if (ImportRows == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);


            bool OK = true;

            int i = 0;

            //Result columns
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            // The result columns are added after the column check and filled per row;
            // FormFormImportResult reads them to list successes and errors.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is set to true only after all three steps below
                // succeed.
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(i);
                i++;

                // The three steps run in order and stop at the first failure: map names to IDs and
                // load the existing record, copy row values, then Update(0).
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update(0))
                {
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last queued error is copied into the row, and the queue is then cleared
                    // so the next row starts clean. Without the clear, fillPropertiesFromImportRow
                    // would see ErrorsCount above zero and fail every later row. With three queued
                    // errors, index 2 is copied; with none, only OA_ImportSucceeded=false marks
                    // the row.
                    int rowsCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (rowsCount > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(rowsCount);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(rowsCount);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(rowsCount);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            // Row failures don't change the return value; they live in the result columns.
            return OK;
        }

        /// <summary>
        /// Detect Id's
        /// </summary>
        /// <param name="row"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="ImportObject"></param>
        /// <returns></returns>
        bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.StartBalances ImportObject)
        {
            // Maps the row's currency, cost centre and cost unit names to IDs in
            // DCPCstructForImport, loads the matching start balance into ImportObject, checks it
            // against the import mode, and makes sure both of its tables have a row for the later
            // fill and Update.
            int ItemIndex;
            // The struct is a field reused for every row, so the IDs are reset; otherwise a row
            // with a blank cost centre would inherit the previous row's ID.
            DCPCstructForImport.CurrenciesIDs = "";
            DCPCstructForImport.CostCentreIDs = "";
            DCPCstructForImport.CostUnitIDs = "";


            //Find currency index
            ItemIndex = MyDORVOTRO_Tools.FindInDataTable(CurrenciesForImport, "Currency", row["Currency"].ToString(), 0, false);
            // FindInDataTable returns -1 when no row matches; the currency is required, so a
            // missing match fails the row with error 51034.
            if (ItemIndex == -1)
            {
                ActiveDatabase.ErrorAdd(51034, "", "<T>Currency does not exist!</T>" + row["Currency"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            DCPCstructForImport.CurrenciesIDs = CurrenciesForImport.Rows[ItemIndex]["OA_CurrenciesID"].ToString();

            // Cost centre is optional so do not result in error if empty
            if (row["Cost centre"].ToString().Trim() != "")
            {
                ItemIndex = MyDORVOTRO_Tools.FindInDataTable(CostCentreForImport, "Name", row["Cost centre"].ToString(), 0, false);
                if (ItemIndex == -1)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cost Centre does not exist!</T>" + row["Cost centre"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
                // Blank or whitespace-only cost centres are skipped and leave the ID empty instead
                // of failing.
                DCPCstructForImport.CostCentreIDs = CostCentreForImport.Rows[ItemIndex]["OA_CostCentreID"].ToString();
            }

            // Cost unit is optional so do not result in error if empty
            if (row["Cost unit"].ToString().Trim() != "")
            {
                ItemIndex = MyDORVOTRO_Tools.FindInDataTable(CostUnitForImport, "Name", row["Cost unit"].ToString(), 0, false);
                if (ItemIndex == -1)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cost Unit does not exist!</T>" + row["Cost unit"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
                // Like the cost centre, a blank cost unit leaves its ID empty.
                DCPCstructForImport.CostUnitIDs = CostUnitForImport.Rows[ItemIndex]["OA_CostunitID"].ToString();
            }

            // Insert mode loads by account and struct, and refuses an existing record with any
            // non-zero Amount, Equivalent, Equivalent2, Stock or StockAvailable. A record with
            // only Stock=5 is rejected with 51035, naming the account and its combination; no
            // record at all passes.
            if (InsertImportedRecords)
            {
                if(!ImportObject.Get(MyDORVOTRO_Tools.GetStringValue(row["Account"].ToString()), DCPCstructForImport, ActiveDatabase))
                {
                    return false;
                }
                
                // check start balance if new records are inserted
                if ((ImportObject.StartBalanceDataTable_.Rows.Count > 0) &&
                   ((MyDORVOTRO_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Amount"].ToString()) != 0.0) ||
                   (MyDORVOTRO_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Equivalent"].ToString()) != 0.0) ||
                   (MyDORVOTRO_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString()) != 0.0) ||
                   (MyDORVOTRO_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["Stock"].ToString()) != 0.0) ||
                   (MyDORVOTRO_Tools.GetDoubleValue(ImportObject.StartBalanceDataTable_.Rows[0]["StockAvailable"].ToString()) != 0.0)))
                {
                    OA_BusinessObject.Tools MyAccountingTools = new OA_BusinessObject.Tools();
                    ActiveDatabase.ErrorAdd(51035, "", "<T>Account</T>=" + MyDORVOTRO_Tools.GetStringValue(row["Account"].ToString()) + MyAccountingTools.ConstructDPCCString(DCPCstructForImport, ActiveDatabase), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListImportData", "JaldaDor");
                    return false;
                }

            }
            else
            {
                // Update mode also passes the row's OA_EntriesID to Get and fails with 51034 when
                // no start balance row comes back.
                if(!ImportObject.Get(MyDORVOTRO_Tools.GetStringValue(row["Account"].ToString()), DCPCstructForImport, ActiveDatabase, MyDORVOTRO_Tools.GetIntValue(row["OA_EntriesID"].ToString())))
                {
                    return false;
                }

                if (ImportObject.StartBalanceDataTable_.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51034, "", "<T>Cant find start balance.</T>\n<T>Account</T> " + row["Account"].ToString() + "<T>Currency</T> " + row["Currency"].ToString() + "<T>Cost centre</T> " + row["Cost centre"].ToString() + "<T>Cost unit</T> " + row["Cost unit"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }

            }

            // Empty tables get a blank row so property setters and Update have a row to write into
            // in insert mode.
            if (ImportObject.TransacitonsDataTable_.Rows.Count == 0)
            {
                ImportObject.TransacitonsDataTable_.Rows.Add();
            }


            if (ImportObject.StartBalanceDataTable_.Rows.Count == 0)
            {
                ImportObject.StartBalanceDataTable_.Rows.Add();
            }

            return true;

        }


        /// <summary>
        /// Chek import data table columns
        /// </summary>
        /// <param name="ImportedResultsDataTable"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="ImportObject"></param>
        /// <returns></returns>
        bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.StartBalances ImportObject)
        {
            // Each of the 15 names in ColumnNamesForImport is required in both modes. The check
            // stops at the first missing column and queues error 51003 naming only that one.
            string[] ColumnNames = ColumnNamesForImport.Split(',');
            for (int i = 0; i < ColumnNames.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnNames[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnNames[i], "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Fill properties in importObject
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ImportObject"></param>
        /// <returns></returns>
        bool fillPropertiesFromImportRow(DataRow row, OA_BusinessObject.StartBalances ImportObject)
        {

            // OA_EntriesID must be present in both modes. The row number in the message is
            // 1-based: the third row reports "[3]".
            if (row["OA_EntriesID"].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[OA_EntriesID] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            ImportObject.Account = row["Account"].ToString();
            ImportObject.Currency = row["Currency"].ToString();
            ImportObject.CostCentre = row["Cost centre"].ToString();
            ImportObject.CostUnit = row["Cost unit"].ToString();


            // Text values go through the tool's double and boolean parsers before being assigned
            // to the import object.
            ImportObject.DebitStartBalance = MyDORVOTRO_Tools.GetDoubleValue(row["Start debit balance"].ToString());
            ImportObject.CreditStartBalance = MyDORVOTRO_Tools.GetDoubleValue(row["Start credit balance"].ToString());
            ImportObject.IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            ImportObject.DebitStartEquivalent = MyDORVOTRO_Tools.GetDoubleValue(row["Start debit equivalent"].ToString());
            ImportObject.CreditStartEquivalent = MyDORVOTRO_Tools.GetDoubleValue(row["Start credit equivalent"].ToString());
            ImportObject.DebitStartEquivalent2 = MyDORVOTRO_Tools.GetDoubleValue(row["Start debit equivalent2"].ToString());
            ImportObject.CreditStartEquivalent2 = MyDORVOTRO_Tools.GetDoubleValue(row["Start credit equivalent2"].ToString());

            ImportObject.StartQuantityBalance = MyDORVOTRO_Tools.GetDoubleValue(row["Start quantity"].ToString());
            ImportObject.StartStockAvalableBalance = MyDORVOTRO_Tools.GetDoubleValue(row["Start stock available"].ToString());



            // Any error still queued on ActiveDatabase fails the row, not only ones raised in this
            // method.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;

        }



        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {

        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Kept for saving on close and passed to the grid as its sort.
            SORT_String = e.SortResult;

        }

        /// <summary>
        /// Only the start balance, equivalent, stock and "Is rate fixed" columns can be edited; any
        /// other column is cancelled.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {

            switch (e.ColumnName)
            {
                case "Start stock":
                    {
                        // Stock and quantity are editable only on rows whose OA_ItemsID reads as a
                        // non-zero number.
                        if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        { e.Cancel = true; return; }
                    }
                    break;
                // Unit edits are always cancelled here.
                case "Unit":
                    { e.Cancel = true; return; }
                    
                case "Start quantity":
                    {
                        if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        { e.Cancel = true; return; }

                    }
                    break;
                case "Start debit balance":
                    break;
                case "Start credit balance":
                    break;
                case "Start debit equivalent":
                    break;
                case "Start credit equivalent":
                    break;
                case "Start debit equivalent2":
                    break;
                case "Start credit equivalent2":
                    break;
                case "Start stock available":
                    break;
                case "Is rate fixed":
                    break;
                default: { e.Cancel = true; }
                    break;
            }

        
        
        }


        


        /// <summary>
        /// Writes the edited cell to the database with the setter for that column, using the row's
        /// OA_AccountsID and the form's struct. Debit and credit setters take both sides, so typing
        /// 150 in "Start debit balance" calls SetStartBalance(AccountID, struct, 150, 0, 0, …), and
        /// a credit edit passes 0 for debit.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            bool OK = true;

            //Get values from grid
            int AccountID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AccountsID"].ToString());
            // Read before the write because only leaf rows are synchronized afterwards.
            bool IsLeaf = MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Leaf"].ToString());

            switch (e.ColumnName)
            {
                case "Start debit balance":
                    {
                        OK = MyStartBalances.SetStartBalance(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, 0, ActiveDatabase, true);

                    }
                    break;
                case "Start credit balance":
                    {
                        OK = MyStartBalances.SetStartBalance(AccountID, MyDPCCstruct, 0, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, ActiveDatabase, true);
                    }
                    break;
                case "Start debit equivalent":
                    {
                        OK = MyStartBalances.SetStartBalanceEquivalent(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, 0, ActiveDatabase, true);
                    }
                    break;
                case "Start credit equivalent":
                    {
                        OK = MyStartBalances.SetStartBalanceEquivalent(AccountID, MyDPCCstruct, 0, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, ActiveDatabase, true);
                    }
                    break;
                case "Start debit equivalent2":
                    {
                        OK = MyStartBalances.SetStartBalanceEquivalent2(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, 0, ActiveDatabase, true);
                    }
                    break;
                case "Start credit equivalent2":
                    {
                        OK = MyStartBalances.SetStartBalanceEquivalent2(AccountID, MyDPCCstruct, 0, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, ActiveDatabase, true);
                    }
                    break;
                case "Start stock":
                    {
                        // The stock write is skipped only when the new value reads as 0 and
                        // compares equal to the old one.
                        if (MyDORVOTRO_Tools.GetDoubleValue(e.NewValue) != 0 || e.OldValue != e.NewValue)
                        {

                            OK = MyStartBalances.SetStartStockBalance(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, ActiveDatabase);
                        }

                    }
                    break;
                case "Start stock available":
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(e.NewValue) != 0 || e.OldValue != e.NewValue)
                        {
                            OK = MyStartBalances.SetStartStockAvalableBalance(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString()), 0, ActiveDatabase);

                        }
                    }
                    break;
                case "Is rate fixed":
                    {
                        OK = MyStartBalances.SetIsRateFixed(MyDORVOTRO_Tools.GetBooleanValue(e.NewValue), AccountID, MyDPCCstruct, ActiveDatabase);
                    }
                    break;
                case "Unit":
                    {
                        OK = MyStartBalances.SetStartStockUnit(AccountID, MyDPCCstruct, e.NewValue, 0, ActiveDatabase);

                    }
                    break;
                case "Start quantity":
                    {
                        // Quantity is written together with the row's OA_StockUnitsID.
                        OK = MyStartBalances.SetStartStockQuantity(AccountID, MyDPCCstruct, MyDORVOTRO_Tools.GetDoubleValue(e.NewValue), MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_StockUnitsID"].ToString()), 0, ActiveDatabase);
                    }
                    break;
                // An unknown column ends editing without any write; OK stays true.
                default: e.FinishEditing = true;
                    break;
            }



            // A failed write shows the queued errors, cancels the edit and ends editing, so the
            // grid keeps the old value.
            if (!OK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                e.Cancel = true;
                e.FinishEditing = true;
                return;
            }


            // For leaf accounts DataTable is synchronized for the changed account and the grid is
            // refreshed.
            if (IsLeaf)
            {
                MyStartBalances.SyncronizeStartBalance(ref DataTable, AccountID, MyDPCCstruct, ActiveDatabase);
                dataTreeGridView1.RefreshGrid();
            }


        }



        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            OA_BusinessObject.StartBalances MyExportObject = new OA_BusinessObject.StartBalances();
            string ExportFilter = Filter;
            // The export is limited to the accounts in the grid's export table: IDs 3 and 7 give
            // "OA_AccountsID IN (3,7)".
            ExportFilter = "OA_AccountsID IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, "OA_AccountsID") + ")";



            // A failed query shows the errors and cancels the export.
            if (!MyExportObject.ListFillDataForExport(ActiveDatabase, MyDPCCstruct, ExportFilter))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                e.Cancel = true;
                return;
            }

            // The grid's export rows are replaced by EntriesForExport, with equivalent columns
            // adjusted as in TranslateMDIForm.
            e.DataTableForExport = MyExportObject.EntriesForExport;
            //Export or print without equivalentColumns
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }

        /// <summary>
        /// Cancels the grid's own delete and deletes the start balances of the selected rows
        /// itself, one call per account with the current struct.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {

            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // Progress(-1) runs before the grid's delete is cancelled; the loop below restarts
            // progress with its own row count.
            MyDORVOTRO_Interface.Progress(-1);

            e.Cancel = true;

            // Rows come from the grid's current selection, not from e.RowsForDelete, and index
            // SourceDataTable.
            int[] RowsInd = dataTreeGridView1.GetSelectedRowIndexes();
            MyDORVOTRO_Interface.ProgressStart(RowsInd.Length, "");
            for (int i = 0; i < RowsInd.Length; i++)

            {
                MyDORVOTRO_Interface.Progress(i);

                int AccountsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowsInd[i]]["OA_AccountsID"].ToString());

                // The first failure ends progress, shows the errors and returns; later rows stay
                // undeleted and the grid is not refreshed.
                if (!MyStartBalances.Delete(AccountsID, 0, MyDPCCstruct, ActiveDatabase))
                {
                    MyDORVOTRO_Interface.ProgressFinish();
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


            }

            MyDORVOTRO_Interface.ProgressFinish();

            // Refreshes only after every selected row was deleted.
            dataTreeGridView1.RefreshGrid();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }


        /// <summary>
        /// The standard log is cancelled and contextMenuStrip1 opens instead, offering the account
        /// start balance log and the start date log.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            //Cancel standard show log
            e.Cancel = true;

            //Show my context menu
            Point Pos = new Point(toolStripTools.Left, toolStripTools.Bottom);
            contextMenuStrip1.Show(MyDORVOTRO_Interface.MainForm, new Point(MousePosition.X, MousePosition.Y));
        }



        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. MDI children ignore these
        /// keys; elsewhere Escape closes and Enter chooses, but only when DetectFocusOnFormControll
        /// returns true.
        /// </summary>
        private void FormStartBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // buttonOK_Click reads neither argument, so nulls are fine.
                buttonOK_Click(null, null);
            }


        }

        /// <summary>
        /// A new style can change column visibility, so it is saved and the stock and equivalent
        /// visibility rules are reapplied.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                HideColumns();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Print headers carry the selector's text, so printouts show the same selection as the
            // screen.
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

        void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// The live struct is read from oucdpcc1 because the form's field may lag until the next
        /// refresh.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Sets the latest Date and DPCC Struct
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }


        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // Same live struct as for drill down.
            e.DPCC = oucdpcc1.MyDPCCstruct;

        }

        /// <summary>
        /// "-1" asks for a full refresh. Both the refresh and the per-record sync below are run
        /// through Invoke and only when the call arrives off the grid's thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            OA_BusinessObject.StartBalances ForSyncronization = new OA_BusinessObject.StartBalances();
            DataTable TMPDataTable = new DataTable();
            // Reloads just the returned records, as in "12,15", into TMPDataTable; if
            // ShowErrorMessage returns true the grid is left unchanged.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;
            
            //Need to split ReturnValue because some times multiple records are returned
            string[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0) return;
            

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    System.Data.DataTable SourceTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }


        /// <summary>
        /// Colors cells from row data. Any exception, from a missing column to an unparsable
        /// number, is swallowed and the cell keeps its default style.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            
            try
            {
            int TableRowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
            DataRow MyRow = dataTreeGridView1.SourceDataTable.Rows[TableRowIndex];
            string ColName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;

            switch (ColName)
            {
                case "Account":
                    {
                        // Category "0" is black, "1" is colored by Item type (0, 1 or any other)
                        // and "2" by whether it is a person.
                        switch (MyRow["Category"].ToString())
                        {
                            case "0":
                                {
                                    //forecolor
                                    e.CellStyle.ForeColor = Color.Black;
                                    e.CellStyle.SelectionForeColor = Color.White;
                                }
                                break;
                            case "1":
                                {

                                    switch (MyRow["Item type"].ToString())
                                    {
                                        case "0":
                                            {
                                                e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                            }
                                            break;
                                        case "1":
                                            {
                                                e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                            }
                                            break;
                                        default:
                                            {
                                                e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                            }
                                            break;

                                    }

                                }
                                break;
                            case "2":
                                {
                                    if (MyRow["Is person"].ToString() == "True")
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.PersonForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.PersonSelectionForeColor;
                                    }
                                    else
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.OrganzationForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                    }

                                }
                                break;
                        }
                        // Later checks override earlier ones: closed accounts turn gray whatever
                        // their category color, and a stored back color beats the nonbalance gray.
                        if (MyRow["Close"].ToString() == "True")
                        {
                            e.CellStyle.ForeColor = Color.Gray;
                        }

                        if (MyRow["Nonbalance"].ToString() == "True")
                        {
                            e.CellStyle.BackColor = Color.FromArgb(230, 230, 230);
                        }

                        if (!DBNull.Value.Equals(MyRow["Account back color"]))
                        {
                            // The stored value is parsed as an integer ARGB color and also used
                            // for the selection background, so selected cells keep it.
                            e.CellStyle.BackColor = Color.FromArgb(Int32.Parse(MyRow["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;

                        }
                    }
                    break;
                case "Start debit balance":
                case "Start debit equivalent":
                case "Start debit equivalent2":
                    // Debit values turn red on Type "1" rows when non-zero: Type "1" with 250 is
                    // red, Type "1" with 0 is not.
                    if (MyRow["Type"].ToString() == "1" && double.Parse(e.Value.ToString()) != 0) // Aktyvas
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }

                    break;

                case "Start credit balance":
                case "Start credit equivalent":
                case "Start credit equivalent2":
                    // Credit values turn red on Type "0" rows when non-zero.
                    if (MyRow["Type"].ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }

                    break;
                case "Start quantity":
                case "Start stock":
                    // Negative quantity or stock turns red.
                    if (double.Parse(e.Value.ToString()) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                    break;
            }
            }
            catch { }
            
            }

        /// <summary>
        /// The Unit drop-down lists the item's own unit first, then each related unit; when
        /// OA_ItemsID is DBNull the list is left empty.
        /// </summary>
        private void dataTreeGridView1_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Unit":
                    {
                        e.CellComboBox.Items.Clear();
                        OA_BusinessObject.Item MyItem;
                        if (!DBNull.Value.Equals(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"]))
                        {
                            MyItem = new OA_BusinessObject.Item();
                            MyItem.Get(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()), ActiveDatabase);
                            e.CellComboBox.Items.Add(MyItem.Unit);
                            for (int i = 0; i < MyItem.ItemUnitsView.Rows.Count; i++)
                            {
                                e.CellComboBox.Items.Add(MyItem.ItemUnitsView.Rows[i]["Related unit"].ToString());
                            }
                        }
                    }
                    break;
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part of the split button opens its drop-down too.
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// These click handlers on the selector, menu and tool strips all call CloseAllVELVETRO,
        /// the same call FormClosed makes first.
        /// </summary>
        private void oucdpcc1_MouseClick(object sender, MouseEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripMiscellaneous_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Ends the progress display started during deletion.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The switch uses Tag because Text is translated in TranslateMDIForm.
            switch (e.ClickedItem.Tag.ToString())
            {
                case "Account start balance log":
                    {
                        int RowIndex = dataTreeGridView1.CurrentRowIndex;
                        if (RowIndex >= 0)
                        {
                            // Only leaf accounts have a start balance log; other rows get a
                            // message and nothing else.
                            if (dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Leaf"].ToString() != "True")
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Only leaf account has start balance Log.", "JaldaDor","OnlyLeafAccountHasStartBalanceLog", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                return;

                            }
                            
                            int GridIndex = dataTreeGridView1.GetGridViewRowIndex();
                            // Loads the account's start balance for the current struct so
                            // OA_EntriesID can be passed to the log; a failed load just returns.
                            if (!MyStartBalances.Get(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_AccountsID"].ToString()), MyDPCCstruct, ActiveDatabase))
                            {
                                return;
                            }

                            MyVELVETRO_Tools.ShowLog(MyDORVOTRO_Interface, ActiveDatabase, "OA_Entries", MyStartBalances.OA_EntriesID);
                            break;
                        }
                    }
                    break;
                case "Start date log":
                    {
                        string pIDs="";
                        DataTable dt = new DataTable();
                        // Collects every transaction flagged IsStartBalance=1 into a comma list.
                        MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [IsStartBalance]=1", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        foreach (DataRow MyRow in dt.Rows)
                        {
                            pIDs += MyRow[0].ToString() + ",";
                        }
                        if (pIDs != "")
                        {
                            // The trailing comma is removed: IDs 5 and 9 give "5,9," and then
                            // "5,9". With no rows nothing is shown.
                            pIDs = pIDs.Substring(0, pIDs.Length - 1);
                            MyVELVETRO_Tools.ShowLog(MyDORVOTRO_Interface, ActiveDatabase, "OA_Transactions", pIDs);
                            break;
                        }
                    }
                        break;
            }
        }

        #endregion

    }
}
