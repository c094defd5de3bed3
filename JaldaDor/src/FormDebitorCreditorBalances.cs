/*
 * Shows debtor and creditor balances in a tree grid, either as an MDI child window or as a dialog
 * from which rows are chosen. A constructor stores the database, the connection that matches its
 * edition and the show mode, builds the controls, then calls Init. Init reads the saved period,
 * filter, sort, parent-account list and number format, and fills DataTable through
 * MyDebitorCreditorBalances.ListFillData. It then binds the table to dataTreeGridView1, preselects
 * rows from SelectedIDs, translates the form and styles the per-account columns. Later reloads
 * come from grid events: BeforeRefreshGrid and AfterConstructFilter call RefreshGrid, which
 * reloads with the current filter and the period chosen in oucdpcc1 and hands the table back
 * through the event args. On closing, the filter, sort, grid style and form options are written
 * back under keys built from the form name and DBName.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Microsoft.Win32;
using JaldaDor.Properties;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;


namespace JaldaDor
{
    public partial class FormDebitorCreditorBalances : Form, TranslateMDI, RefreshGridMDIForm
    {
        /// <summary>
        /// Passed to the grid in SetDataSourse together with the tool strips and the Tools menu.
        /// </summary>
        string TaskMenuGUID = "6E0ACFA7-0038-4E03-AF87-3560A8BC43A3";
        /// <summary>
        /// Raised only through OnGetDebitorCreditorBalancesAccountsID, with this form as sender.
        /// </summary>
        public event GetDebitorCreditorBalancesAccountsIDEventHandler GetDebitorCreditorBalancesAccountsID;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        DebitorCreditorBalances MyDebitorCreditorBalances = new DebitorCreditorBalances();
        /// <summary>
        /// Part of every settings key, so each database keeps its own period, filter, sort and
        /// column settings.
        /// </summary>
        string DBName = "";
        DataBase ActiveDatabase;
        System.Resources.ResourceManager LocRM;
        bool isDBCompactEdition;
        DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Holds the rows from the last load. RefreshGrid replaces it and passes it to the grid
        /// through the event args' pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();

        /// <summary>
        /// Filter definition as the grid's filter dialog builds it. It is saved on close in MDI
        /// mode.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML and passed to the data
        /// layer on every load.
        /// </summary>
        string Filter = "";

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// When false, the Choose and Close buttons are hidden, the grid takes their space and
        /// Enter no longer chooses.
        /// </summary>
        bool ShowChooseButton = true;
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated IDs. On input they mark rows to preselect in Init, and after Choose they
        /// hold the chosen rows' IDs.
        /// </summary>
        public string SelectedIDs = "";
        public int SelectedID = 0;
        bool OKClicked = false;
        /// <summary>
        /// Date, currency, cost centre and cost unit options sent to the data layer. oucdpcc1
        /// receives it by ref and is the source of truth after any user change.
        /// </summary>
        DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Settings text passed to ListFillData. The column helpers below read
        /// MyDebitorCreditorBalances.ParentAccounts, not this field.
        /// </summary>
        private string ParentAccounts = "";
        /// <summary>
        /// .NET numeric format with positive;negative;zero sections. For example, 1234.5 gives
        /// "1,234.50", -1234.5 gives "-1,234.50", and zero gives an empty cell because of the lone
        /// "#".
        /// </summary>
        private string ValueFormat = "";
        /// <summary>
        /// Translated VAT type names, indexed by VAT type + 1, so the codes -1 to 2 map to slots 0
        /// to 3.
        /// </summary>
        string[] VATTypes = new string[4];

        /// <summary>
        /// Background colours for per-account columns: the first when CurrenciesIDs is "-1", the
        /// second when it is "0".
        /// </summary>
        private Color EquivalentColor = Color.FromArgb(224, 255, 255);
        private Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        /// <summary>
        /// Used when no period, preselection or filter is supplied. MyDPCCstruct then comes from
        /// saved settings in Init.
        /// </summary>
        public FormDebitorCreditorBalances(
                    OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                    DataBase pActiveDatabase,
                    OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface
                    )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is stored; the other stays
            // null.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Controls must exist before Init, because Init moves, sizes and binds them.
            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Init failures are recorded in the database's error list rather than thrown. The
                // form is still created, and Load shows the errors when ErrorsCount is above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                        ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }

        /// <summary>
        /// Raises GetDebitorCreditorBalancesAccountsID only when there are subscribers, so it is
        /// harmless with none.
        /// </summary>
        protected virtual void OnGetDebitorCreditorBalancesAccountsID(GetDebitorCreditorBalancesAccountsIDEventArgs e)
        {
            if (GetDebitorCreditorBalancesAccountsID != null)
                GetDebitorCreditorBalancesAccountsID(this, e);
        }

        public void TranslateMDIForm()
        {
            // Keeps the resource manager that Init later uses to translate the VAT type names, so
            // this must run before that loop.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
            SetTranslatedHeaderForResultFelds();
        }
        /// <summary>
        /// Called from outside to pick up a changed global period. Only the Date is taken from the
        /// global setting, and the other DPCC fields stay as they are.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string DPCCstructXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(DPCCstructXML);
            MyDPCCstruct.Date = TMP_DPCC.Date;
            // oucdpcc1 is re-initialised by ref so its display and its struct show the new date
            // before the grid reloads.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            // The grid reload reaches dataTreeGridView1_BeforeRefreshGrid_1, where this form
            // supplies the fresh table.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Used for dialog-style selection. The caller supplies the period, the IDs to preselect, a
        /// filter, a sort and whether a Choose button is shown.
        /// </summary>
        public FormDebitorCreditorBalances(
                OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                DataBase pActiveDatabase,
                OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                DPCCstruct pDPCC,
                string pSelectedIDs = "",
                string pFilter_String = "",
                string pSORT_String = "",
                bool pShowChooseButton = true
                )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // In dialog mode Init treats this text as filter XML and derives the WHERE text from
            // it.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // In MDI mode Init replaces this with the form's saved settings.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                        ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }
  
        /// <summary>
        /// Prepares layout, period, filter and sort by show mode, then loads data, binds the grid,
        /// preselects rows, translates and styles columns. The steps must stay in this order,
        /// because each uses the state that the one before it sets.
        /// </summary>
        private void Init()
        {
            string DataPeriodCurCCIDs;
            bool SetGlobalPeriod;
            string GlobalPeriodXML;
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {

                // MDI mode: no Choose or Close buttons, so the grid grows by one button height to
                // fill the freed row.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;
                // The form's own saved period, currency and cost settings, keyed by form name and
                // database.
                DataPeriodCurCCIDs = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" +
                        DBName, "", MyDORVOTRO_Interface);
                oucdpcc1.SetXML_ToDPCCstruct(DataPeriodCurCCIDs);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;


                // Defaults to true. When on, the date from the global period overrides the saved
                // one while the other saved fields stay.
                SetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName,
                                     "true", MyDORVOTRO_Interface));

                if (SetGlobalPeriod)
                {
                    GlobalPeriodXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXML);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
            }
            else
            {
                // Dialog mode: DoEvents lets the wait cursor appear before the load blocks the UI
                // thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;

                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                // Auto size is turned off so the strips keep fixed widths while they are laid out
                // side by side: Tools after Action, Miscellaneous after Tools, oucdpcc1 below them
                // and the grid below oucdpcc1.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize =
                        false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                // The grid reaches down to the button row. With the designer sizes (buttonOK at Y
                // 393, height 24, oucdpcc1 at Y 25, height 56) it is 393-25-56-2 = 310 high with
                // buttons, or 334 when the buttons are hidden and their row is added.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height +
                                               buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;

            }
            //-------------------------------------------------
            if (MyDPCCstruct.Date.Year == 1) MyDPCCstruct.Date = new DateTime((DateTime.Now.Year+1), 1, 1, 0, 0, 0);
            // The line above moves an unset date (year 1, the DateTime default) to 1 January of
            // next year. Here an empty currency list becomes "0".
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "") MyDPCCstruct.CurrenciesIDs = "0";

            // Grid features are switched on before SetDataSourse binds the data and the tool
            // strips.
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;

            //If we are in as form - mode, then set filter
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {

                // Dialog mode: the caller's filter is XML, so it is kept as FilterXML and
                // converted to WHERE text. With no sort given, the sort saved for selection use is
                // taken; its key has no slash between "Selection" and DBName, and FormClosing
                // writes the same key.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);

            }

            //-------------------------------------------------
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            // A multi-currency licence turns "-1" into "0", so only the "0" colour branch applies
            // under it.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                if (MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0";

            // Sets which tabs and check boxes oucdpcc1 offers and binds it to the adjusted struct,
            // then refreshes the control's summary text, which also becomes the print header.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();



            // Saved per form and database; when nothing is stored, the default list in this call
            // is used.
            ParentAccounts = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ParentAccounts/DB_" + DBName,
                    "1410,1480,3110,3120,1430", 
                    MyDORVOTRO_Interface);

            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName,
                "#,##0.00;-#,##0.00;#",
                MyDORVOTRO_Interface);


            // Initial load with the current filter. On failure the logged error is shown and
            // binding still goes ahead.
            if (!MyDebitorCreditorBalances.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, ParentAccounts,0,
                    Filter, "", false, 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);

            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;

            // Binds the table with the saved filter XML and sort, and hands over the tool strips
            // and Tools menu so the grid drives those buttons.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription,
                                       MyDebitorCreditorBalances.ViewName, this.Name, MyDORVOTRO_Interface,
                                       FilterXML,
                                       SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Preselection runs only when IDs were given and rows exist. For "12,40", the row
            // holding ID 12 becomes current, then the cell in the current column is selected in
            // the rows for 12 and 40. IDs that are not found (-1) are skipped.
            if (MyDORVOTRO_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                dataTreeGridView1.treeGridView1.ClearSelection();
                string[] SelIDs = SelectedIDs.Split(new Char[] { ',' });
                int FirstRNum = dataTreeGridView1.FindInTreeGridView(MyDebitorCreditorBalances.IDFieldName,
                                        SelIDs[0].ToString(), 0, false, false);
                if (FirstRNum >= 0)
                    dataTreeGridView1.CurrentRowIndex = FirstRNum;
                int ColIndex = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                for (int i = 0; i < SelIDs.Length; i++)
                {
                    int RNum = dataTreeGridView1.FindInTreeGridView(MyDebitorCreditorBalances.IDFieldName,
                                            SelIDs[i].ToString(), 0, false, false);
                    if (RNum >= 0)
                        dataTreeGridView1.treeGridView1.Rows[RNum].Cells[ColIndex].Selected = true;
                }
            }
            // Translation comes before the VAT loop because it sets LocRM.
            TranslateMDIForm();
            // i runs from 0 to 3, and i - 1 gives the enum values -1 to 2, so slot 0 holds the
            // name for -1.
            for (int i = 0; i < 4; i++)
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM, "");
            ReorganizeColumns(true);

            // Undoes whichever wait cursor the matching branch at the top set.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) Cursor.Current = Cursors.Default;
            else Application.UseWaitCursor = false;
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Fixes which parts of the period control are shown. It is called after the licence checks
        /// so oucdpcc1 shows the adjusted struct.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = false;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowDate = true;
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
        /// Reloads the data for the grid's refresh and filter events; the caller returns DataTable
        /// to the grid through the event args.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A forced collection runs only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
            // Takes the period and currency the user picked in oucdpcc1, so changes made there
            // apply on every reload.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyDebitorCreditorBalances.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            // New data can bring new column objects, so format, headers and order are applied
            // again.
            ReorganizeColumns(false);
        }
        /// <summary>
        /// Applies format and colour, then translated headers, then display order. The argument is
        /// not read.
        /// </summary>
        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            SetFormatAndColorForResultFelds();
            SetTranslatedHeaderForResultFelds();
            SetDisplayIndexForResultFelds();
        }

        /// <summary>
        /// The total balance columns always get ValueFormat. Per-account columns, named "Debit
        /// &lt;account&gt;" and "Credit &lt;account&gt;", also get right alignment and a background
        /// chosen by the currency selection.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
            dataTreeGridView1.treeGridView1.Columns["Debit balance"].DefaultCellStyle.Format = ValueFormat;
            dataTreeGridView1.treeGridView1.Columns["Credit balance"].DefaultCellStyle.Format = ValueFormat;

            // A single empty entry means there are no per-account columns to style.
            if (MyDebitorCreditorBalances.ParentAccounts.Length == 1 && MyDebitorCreditorBalances.ParentAccounts[0] == "")
                return;

            for (int i = 0; i < MyDebitorCreditorBalances.ParentAccounts.Length; i++)
            {
                dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.Format = ValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // "-1" and "0" each get their own tint; any real currency ID gets white.
                if (MyDPCCstruct.CurrenciesIDs == "-1") //equivalent
                {
                    dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = EquivalentColor;
                    dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = EquivalentColor;

                }
                else if (MyDPCCstruct.CurrenciesIDs == "0") // equivalent 2
                {
                    dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = Equivalent2Color;
                    dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = Equivalent2Color;
                }
                else
                {
                    dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = Color.White;
                    dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DefaultCellStyle.BackColor = Color.White;
                }

            }


        }
        /// <summary>
        /// Header text becomes the translated word plus the account. For example, "Debit 1410"
        /// shows the translated "Debit" followed by " 1410". Each such column is also made visible.
        /// </summary>
        private void SetTranslatedHeaderForResultFelds()
        {            
            string DebitSt = MyVELVETRO_Tools.TranslateString("Debit",MyDORVOTRO_Interface, "JaldaDor");
            string CreditSt = MyVELVETRO_Tools.TranslateString("Credit", MyDORVOTRO_Interface, "JaldaDor");
            if (MyDebitorCreditorBalances.ParentAccounts.Length == 1 && MyDebitorCreditorBalances.ParentAccounts[0] == "")
                return;
            for (int i = 0; i < MyDebitorCreditorBalances.ParentAccounts.Length; i++)
            {
                dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].HeaderText = DebitSt + " " + MyDebitorCreditorBalances.ParentAccounts[i];
                dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].HeaderText = CreditSt + " " + MyDebitorCreditorBalances.ParentAccounts[i];

                dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].Visible = true;
                dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].Visible = true;
            }
        }

        /// <summary>
        /// Moves HasResult, the account pairs and the two balance columns into one block near the
        /// end. With 20 columns and 5 accounts, DI starts at 20-10-4 = 6: HasResult takes 6, the
        /// pairs take 7 to 16, and the balances take 17 and 18. Any failure leaves the order as it
        /// is.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            try
            {
                int ColumnsCount = dataTreeGridView1.treeGridView1.Columns.Count;

                int DI = ColumnsCount - MyDebitorCreditorBalances.ParentAccounts.Length*2 - 4;
                dataTreeGridView1.treeGridView1.Columns["HasResult"].DisplayIndex = DI;
                DI++;

                for (int i = 0; i < MyDebitorCreditorBalances.ParentAccounts.Length; i++)
                {
                    dataTreeGridView1.treeGridView1.Columns["Debit " + MyDebitorCreditorBalances.ParentAccounts[i]].DisplayIndex = DI;
                    dataTreeGridView1.treeGridView1.Columns["Credit " + MyDebitorCreditorBalances.ParentAccounts[i]].DisplayIndex = DI+1;
                    DI += 2;
                }
                dataTreeGridView1.treeGridView1.Columns["Debit balance"].DisplayIndex = DI;
                dataTreeGridView1.treeGridView1.Columns["Credit balance"].DisplayIndex = DI+1;
            }
            catch
            { }

        }
        



        #region Form's events
        /// <summary>
        /// Restores saved form options, shows errors logged during construction and puts focus on
        /// the grid rows.
        /// </summary>
        private void FormDebitorCreditorBalances_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            dataTreeGridView1.treeGridView1.Select();
        }

        /// <summary>
        /// The keys written here match the ones Init reads. MDI mode saves filter and sort per
        /// database, dialog mode saves only the selection sort, and both save grid style and form
        /// options.
        /// </summary>
        private void FormDebitorCreditorBalances_FormClosing(object sender, FormClosingEventArgs e)
        {

            //Ako forma se izpolzwa kato forma, a ne na ekrana da se izberat obekti, to shte se zapishat dannive i za ekrana
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        
        /// <summary>
        /// Collects the IDs of the selected rows from the grid's source table. With IDs 7 and 9
        /// selected, SelectedIDs becomes "7,9" and SelectedID ends as 9. With nothing selected the
        /// grid warns and the form stays open.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null)
                if (RowIndexes.Length > 0)
                {
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "") SelectedIDs += ",";
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyDebitorCreditorBalances.IDFieldName];
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyDebitorCreditorBalances.IDFieldName].ToString());
                    }
                }
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Stores the new filter, reloads with its WHERE text and returns the table for the grid to
        /// show.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter_1(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        private void printToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// After the style dialog, this form's format, headers and order are applied again.
        /// </summary>
        private void styleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();

        }

        private void exportToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Goes through the grid so the reload comes back via BeforeRefreshGrid.
        /// </summary>
        private void refreshToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonPrint_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick_1(object sender, EventArgs e)
        {
            // Unlike the menu item, this relies on AfterSetStyle to reapply column setup when the
            // style is new.
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Kept so FormClosing can save the sort the user last built.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort_1(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Dialog-mode keys: Escape closes and Enter chooses, but only when
        /// DetectFocusOnFormControll returns true. MDI mode ignores them.
        /// </summary>
        private void Balances_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Supplies reloaded data for any grid refresh, then returns focus to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid_1(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// The handler wired to the Choose button. It reads IDs from this form's DataTable at the
        /// selected row indexes and leaves SelectedID and OKClicked unchanged. With no selection
        /// the grid warns and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null)
                if (RowIndexes.Length > 0)
                {
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "") SelectedIDs += ",";
                        SelectedIDs += DataTable.Rows[RowIndexes[i]][MyDebitorCreditorBalances.IDFieldName];
                    }
                }
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void drillDownToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            Rectangle MP = drillDownToolStripMenuItem.Bounds;
        }

        /// <summary>
        /// Only a newly created style is saved and followed by column reorganisation.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle_1(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();

            }
        }

        private void dataTreeGridView1_BeforePrint_1(object sender, BeforePrintArgs e)
        {
            // Printouts carry the period and currency summary shown in oucdpcc1.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Shared by the Form options menu item and both toolbar buttons.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick_1(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down actions get the period and currency currently chosen, not the one from
            // load time.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick_1(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Called with comma-separated record IDs after another window changes records. A return
        /// value of "-1" is handled as a whole-grid reload and skips the per-record sync.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // Refresh whole DataGridView
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            // Keeps only entries that parse as integers, so the IN list is numeric. For example, "
            // 12, abc,40" becomes "12,40". If none parse, nothing happens.
            string SafeIDs = "";
            foreach (string ReturnedID in e.ReturnValue.Split(new Char[] { ',' }))
            {
                int ParsedID;
                if (int.TryParse(ReturnedID.Trim(), out ParsedID))
                {
                    if (SafeIDs != "") SafeIDs += ",";
                    SafeIDs += ParsedID.ToString();
                }
            }
            if (SafeIDs == "")
                return;

            Turnover ForSyncronization = new Turnover();
            DataTable TMPDataTable = new DataTable() { };
            // Loads only the changed records with the current period, so they can be merged into
            // the grid without a full reload.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", "", 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
                return;

            // Each returned ID is synced from the raw return value against the reloaded rows.
            string[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0)
                return;
            // When called off the grid's thread, the merge into the grid's source table and the
            // repaint are marshalled through Invoke.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable TreeGridDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TreeGridDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();

                }));
            }

        }

        /// <summary>
        /// Saves the new period choice under the key Init reads, reloads, then restyles the columns
        /// for the possibly changed currency.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged_1(object sender, OUCCDPCCEventArgs e)
        {
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName,
                 oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            dataTreeGridView1.RefreshGrid();
            ReorganizeColumns();

        }

        private void toolStripButtonFormOptions_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonSort_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Wired to KeyDown; KeyPreview lets the form see keys before its controls do. Enter
        /// chooses only when the Choose button is offered.
        /// </summary>
        private void FormDebitorCreditorBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);

        }
        /// <summary>
        /// Colours the Code column by the row's "Is person" flag and shows VAT type codes as
        /// translated names. For example, code 1 shows VATTypes[2]. Any exception, such as a null
        /// cell value, is swallowed and the cell keeps its default look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow SelRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        Color PersonCodeColor = Color.Black;
                        if (SelRow.Cells["Is person"].Value.ToString() == "True")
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
                    case "VAT type":
                        int VATType = MyDORVOTRO_Tools.GetIntValue(SelRow.Cells["VAT type"].Value.ToString());
                        // Codes outside -1 to 2 keep their raw value.
                        if (VATType >= -1 && VATType <= 2)
                            e.Value = VATTypes[VATType + 1];
                        break;


                }
            }
            catch
            {

            }


        }
        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog for the current row's ID and does nothing when there
        /// is no current row. Int32.Parse throws if the ID is not an integer.
        /// </summary>
        private void ShowAttach()
        {
            int Index = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
                return;
            Index = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditorBalances.IDFieldName].ToString());
            FormBinaryDocuments FormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                MyDORVOTRO_Interface, 0, 0, Index, true);
            FormBinaryDocuments.ShowDialog();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Drops the tables and disposes the helpers and the grid, with an optional forced
        /// collection under the same setting RefreshGrid checks.
        /// </summary>
        private void FormDebitorCreditorBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            FieldDescription = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDebitorCreditorBalances.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
        }
        #endregion

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // The suggested export file name is the view name followed by "Balances".
            e.ExportFileName = MyDebitorCreditorBalances.ViewName + "Balances";
        }
    }
}
