/*
 * Shows a trial balance in a tree grid, either as an MDI child or as a picker dialog that returns
 * the IDs of the chosen rows. A constructor stores the database, the connection and the mode, then
 * Init reads the saved filter, sort and date-currency settings, fills a DataTable through
 * TrialBalance.ListFillData, adds bold flag columns in TranslateDataTable and binds the table to
 * the grid. Later refreshes come back through the grid's BeforeRefreshGrid event, which refills
 * the table from the DPCC control's current struct and flags it again. MyDPCCstruct, DataTable,
 * FilterXML and SORT_String are shared by these steps, and FormClosing writes the filter and sort
 * back under the same keys Init reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Trial balance form, either docked from the task menu or opened as a picker that returns
    /// SelectedIDs. Mode decides layout, which settings keys are used and which keys close the
    /// form.
    /// </summary>
    public class FormTrialBalance : Form, TranslateMDI, VELVETRO.RefreshGridMDIForm
    {
        public event GetTrialBalanceAccountsIDEventHandler GetTrialBalanceAccountsID;

        /// <summary>
        /// Raises GetTrialBalanceAccountsID with this form as sender, and does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnGetTrialBalanceAccountsID(GetTrialBalanceAccountsIDEventArgs e)
        {
            if (GetTrialBalanceAccountsID != null)
                GetTrialBalanceAccountsID(this, e);
        }
        #region Variables

        /// <summary>
        /// Passed as the last argument of SetDataSourse in Init, together with the tool strips and
        /// the Tools menu item.
        /// </summary>
        string TaskMenuGUID = "40511421-e838-4ea9-aa04-cd4ed52429aa";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Source of the grid data: ListFillData fills the first table in Init, and ListRefresh
        /// refills it in RefreshGrid. Its IDFieldName names the column that holds each row's ID for
        /// preselecting and choosing rows.
        /// </summary>
        TrialBalance MyTrialBalance = new TrialBalance();
        /// <summary>
        /// Scratch object used only to parse the global period XML. Only its Date is copied into
        /// MyDPCCstruct.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();

        /// <summary>
        /// The form's copy of the grid data. It is replaced on every refresh and gets the SetBold
        /// columns each time, and buttonOK_Click reads IDs from it by grid row index.
        /// </summary>
        DataTable DataTable = new DataTable();

        /// <summary>
        /// Sort text loaded from settings or from the caller. It is handed to the grid and saved
        /// again in FormClosing.
        /// </summary>
        string SORT_String = "";
        /// <summary>
        /// Filter as XML, which is the form that is passed to the grid and saved in settings.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// WHERE text built from FilterXML. In picker mode it first holds the caller's filter XML
        /// until Init converts it.
        /// </summary>
        string Filter = "";

        DataTable NegativeBalances = new DataTable();
        DataTable FieldDescription = new DataTable();

        /// <summary>
        /// Created in Load from the grid font and applied by CellFormatting to total and sum cells.
        /// </summary>
        Font BoldFont;

        /// <summary>
        /// Set only after the user accepts the negative balance dialog, so later calculations on
        /// this form run without asking.
        /// </summary>
        bool AlreadyAskedAboutNegativeBalance = false;

        DataBase ActiveDatabase;
        ResourceManager LocRM;
        /// <summary>
        /// Chooses which of the two connection fields the constructors fill.
        /// </summary>
        bool isDBCompactEdition = false;

        DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Only one of these two connections is non-null, depending on isDBCompactEdition.
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection = null;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;
        string DBName;

        /// <summary>
        /// On input it is the comma-separated list of IDs to preselect. After Choose it holds the
        /// chosen IDs for the caller to read.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Left false by the MDI constructor, so that constructor used outside MDI mode hides
        /// Choose and Close and ignores Enter.
        /// </summary>
        bool ShowChooseButton = false;

        /// <summary>
        /// Decides layout in Init, which settings keys are read and written, and whether KeyDown
        /// reacts at all.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// True only between Load and FormClosing, and CellFormatting does nothing while it is
        /// false.
        /// </summary>
        bool formAlreadyActivated = false;
        /// <summary>
        /// Passed by ref to the DPCC control. RefreshGrid reads it back from the control, so the
        /// control's copy is the one that counts after Init.
        /// </summary>
        DPCCstruct MyDPCCstruct;
        #endregion Variables             

        #region Constructors
        /// <summary>
        /// MyDPCCstruct is not passed here. TaskMenu mode loads it from settings; otherwise Init
        /// fills in the default date and currency.
        /// </summary>
        public FormTrialBalance(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection matching the database edition is kept. The other stays null.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            // InitializeComponent must run before Init, because Init moves, sizes and hides the
            // designer controls.
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            // The MDI child form is kept out of the taskbar.
            ShowInTaskbar = false;

            // Any exception from Init is recorded in the database error list and not thrown, so
            // the form is still built. Load then shows those errors through ErrorsCount.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // The exception text goes in as the error detail, with this form's name as both
                // source entries.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Picker constructor. An empty pSORT_String loads the saved picker sort, and
        /// pShowChooseButton false hides Choose and Close. pSelectedIDs is a comma-separated ID
        /// list to preselect.
        /// </summary>
        public FormTrialBalance(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase
                , DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC
                , string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // The caller's struct is kept as it is, and Init only fills in a missing date or
            // currency before the struct goes to the control.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;

            // False hides Choose and Close in Init and makes Enter do nothing in KeyDown.
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Controls must exist before the ShowInTaskbar choice and before Init.
            InitializeComponent();

            ShowInTaskbar = false;
            if (Owner == null)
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
        #endregion Constructors

        /// <summary>
        /// Runs when TrialBalance reports negative balances. OK from the dialog lets the
        /// calculation go on and stops any further prompt for the life of this form. Any other
        /// result cancels the calculation, and the next negative balance prompts again.
        /// </summary>
        private void CheckNegativeBalanceReaction(TrialBalance tr, EventArgs e)
        {
            if (AlreadyAskedAboutNegativeBalance)
                return;

            // The dialog lists the accounts that TrialBalance collected in tr.NegativeBalances.
            FormTrialBalanceNegativeBalances frmTB = new FormTrialBalanceNegativeBalances(tr.NegativeBalances, ActiveDatabase, MyDORVOTRO_Interface);
            if (frmTB.ShowDialog() == DialogResult.OK)
            {
                tr.CancelFurtherCalculations = false;
                AlreadyAskedAboutNegativeBalance = true;
            }
            else
            {
                tr.CancelFurtherCalculations = true;
            }
        }

        private void Init()
        {
            // Subscribed before the first ListFillData, so a negative balance found during the
            // initial load already triggers the prompt.
            this.MyTrialBalance.NegativeBalanceDetected += new TrialBalance.NegativeBalanceDetectedHandler(this.CheckNegativeBalanceReaction);

            #region Control Sizing, Location and Text

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Only the current cursor is changed here. Picker mode uses
                // Application.UseWaitCursor instead, and the end of Init resets whichever was set.
                Cursor.Current = Cursors.WaitCursor;

                // Clears any minimum size so the child can shrink inside its parent window.
                this.MinimumSize = new Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // The hidden buttons free their row, so the grid grows by one button height.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                // The saved struct XML is read from the key made of the form name and the database
                // name, which is the same key OUCCDPCCChanged writes.
                string sMyDPCCstructXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                // The control parses the XML, and the parsed struct is then read back from the
                // control.
                oucdpcc1.SetXML_ToDPCCstruct(sMyDPCCstructXML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // A missing setting reads as "true", so the global period date replaces the saved
                // date unless it was turned off explicitly.
                bool isWorkingPeriodSet = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));

                if (isWorkingPeriodSet)
                {
                    string sCurrentPeriodXml = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                    // The global period is stored as DPCC XML too, so the same parser turns it
                    // into a struct.
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(sCurrentPeriodXml);
                    // Only the date is taken from the global period. Currency and cost centre
                    // choices keep their saved values.
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
            }
            else
            {
                // DoEvents lets the wait cursor appear before the long data load blocks the
                // message loop.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                // The action, tools and miscellaneous strips are hidden in the designer and only
                // appear in picker mode.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // AutoSize is off, so each strip keeps its designer width and the strips sit end
                // to end. With widths 156 and 253, Tools starts at x=156 and Miscellaneous at
                // x=409.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width
                    , 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width
                    , 0);

                // The DPCC panel goes under the toolbar row and the grid under the panel. With
                // heights 25 and 56, the panel sits at y=25 and the grid at y=81.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // The grid also takes the freed button row. With the designer values this is
                    // 433 - 25 - 56 + 24 - 2 = 374, so the grid runs from y=81 to y=455.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // Grid height runs from the panel's bottom to 2 px above the buttons. With the
                    // designer values this is 433 - 25 - 56 - 2 = 350, so the grid ends at y=431.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
                }
            }

            // Year 1 is the DateTime default, meaning no date was loaded. It then becomes 1
            // January of the following year at midnight.
            if (this.MyDPCCstruct.Date.Year == 1) { this.MyDPCCstruct.Date = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0); }
            // An empty currency list is read as "0".
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "") { MyDPCCstruct.CurrenciesIDs = "0"; }

            #endregion Control Sizing, Location and Text

            #region dataTreeGridView1 Properties

            // The grid gets copy, quick search, print, find, export and style. Sort and filter
            // stay off even though a sort string is still handed over.
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableFilter = false;

            // Refresh, form options and drill down are turned on. Refresh is answered by
            // BeforeRefreshGrid.
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            // Expand all and collapse all are turned off in the grid.
            dataTreeGridView1.EnableExpandAll = false;
            dataTreeGridView1.EnableCollapsAll = false;

            // Keep these names in step with the balance columns that CellFormatting also handles.
            dataTreeGridView1.FieldsManagedFromDPCC = "Balance1,Balance2";


            #endregion dataTreeGridView1 Properties

            #region 2.- Data Get and Translate

            // Filter String
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Clears the minimum size once more in MDI child mode.
                this.MinimumSize = new Size(0, 0);

                // These keys must match the ones FormClosing writes for TaskMenu mode.
                this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", this.MyDORVOTRO_Interface, true);

                // Converts the saved filter XML into WHERE text.
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML); }

                // Sort String
                this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In picker mode the constructor's filter argument is filter XML. FilterXML keeps
                // the XML for the grid, and Filter holds the WHERE text built from it.
                this.FilterXML = Filter;
                // An empty argument gives an empty FilterXML, and no saved filter is read in this
                // mode.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

                if (SORT_String == "")
                {
                    // The key has no "/" before DBName. It must match the key written in
                    // FormClosing, or the picker sort will not be restored.
                    this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }


            ///если база простая 
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                // A Simple licence always works in the register currency. ShowEquivalent is
                // cleared only when the currency had to be replaced.
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    // For example a register currency ID of 3 sets CurrenciesIDs to "3", which
                    // replaces any other saved choice.
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }
            //если базавалютная и не выбрано ни одной валюты - устанавливается басовая
            if ((ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency) && (MyDPCCstruct.CurrenciesIDs == "-1"))
                MyDPCCstruct.CurrenciesIDs = "0";

            // The struct is passed by ref to the DPCC control here. This must come before
            // SetStructToRichText and ListFillData so both see the final settings.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // A failed fill is reported, but loading goes on with whatever DataTable holds.
            if (!MyTrialBalance.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, 0))
            {
                // The table is still translated and bound after a failed fill.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Must run before SetDataSourse so the bold flag columns exist when the grid binds.
            TranslateDataTable(ref DataTable);

            // The grid translates its own texts under this namespace.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid gets the filter as XML, not the WHERE text, together with the sort, the two
            // tool strips and the Tools menu item.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, "TrialBalance"
                , this.Name, MyDORVOTRO_Interface, this.FilterXML, this.SORT_String
                , this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem
                , this.TaskMenuGUID);

            #endregion 2.- Data Get and Translate

            #region 3.- Treatment of received posible Primary Key List
            // Restores a previous selection. This is skipped when no IDs were passed or the grid
            // has no rows. Each ID is looked up in the IDFieldName column, and IDs not found are
            // ignored. Only cells in the current column are selected.
            if (MyDORVOTRO_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                // Clears the grid's default selection, so afterwards only the listed IDs are
                // selected.
                dataTreeGridView1.treeGridView1.ClearSelection();
                string[] pk = SelectedIDs.Split(',');
                // The first ID's row becomes the current row, which fixes the column used below.
                // When it is not found, the current row stays as the grid set it.
                int s_firstRow = dataTreeGridView1.FindInTreeGridView(MyTrialBalance.IDFieldName, pk[0], 0, false, false);
                if (s_firstRow >= 0)
                    dataTreeGridView1.CurrentRowIndex = s_firstRow;
                // Every selected cell is placed in this one column, so each listed ID selects one
                // cell in its row.
                int s_curCol = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                for (int i = 0; i < pk.Length; i++)
                {
                    // For example "12,15" looks up "12" and then "15". Each found row has one cell
                    // selected, and a missing ID is skipped.
                    int s_curRow = dataTreeGridView1.FindInTreeGridView(MyTrialBalance.IDFieldName, pk[i], 0, false, false);
                    if (s_curRow >= 0)
                        dataTreeGridView1.treeGridView1.Rows[s_curRow].Cells[s_curCol].Selected = true;
                }
            }
            #endregion

            // Runs after binding, so the translated form texts are set once the grid is filled.
            TranslateMDIForm();

            HideColumns();
            // Resets the same wait cursor that the layout branch set for this mode.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors collected during Init in one message.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Sets which DPCC tabs and checkboxes are shown: a date without a range, one currency at a
        /// time. It then hands the struct by ref to the control.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // Shows the date-range, currency, cost centre and cost unit tabs.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;

            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;


            // One date without a range or split, so each balance is taken as of MyDPCCstruct.Date.
            MyDPCCstruct.ShowDiapazon = false;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowDate = true;

            // Currencies can be consolidated, but only one can be picked at a time.
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;

            // Only the cross rate and zero results checkboxes are shown. The stock, internal
            // turnover, unit and averaging options are hidden.
            MyDPCCstruct.ShowCrossRateCheckBox = true;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;

            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

            // Both equivalent checkboxes are hidden, which goes with the single-currency rule set
            // earlier in Init.
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // The control gets the struct by ref after every Show flag is set, so it builds its
            // tabs from the final values.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
        }

        /// <summary>
        /// Reads the control's struct first so the user's latest date, currency and cost centre
        /// choices apply. GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped before ListRefresh builds a new one through the ref
            // argument.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }

            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

            // The table is refilled with the user's current settings. Its SetBold columns are
            // added afterwards by the caller.
            MyTrialBalance.ListRefresh(ref DataTable, MyDPCCstruct);

            // Shows any errors the refresh collected.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            HideColumns();
        }
        private void HideColumns()
        {
        }

        #region TranslateMDI, RefreshGridMDIForm Members

        public void TranslateMDIForm()
        {
            // Translates the texts of this form's controls, and the resource manager that comes
            // back is kept in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName
                                                , this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Called when the global period changes. Only the date is updated, and the grid refresh
        /// then goes through BeforeRefreshGrid.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // The global period is read here whatever the SetGlobalPeriod setting holds.
            string sCurrentPeriodXml = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
            this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(sCurrentPeriodXml);
            this.MyDPCCstruct.Date = this.TMP_DPCC.Date;
            // The control has to get the new date, because RefreshGrid reads the struct back from
            // the control. Without this the old date would come back on refresh.
            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            // The refresh ends in BeforeRefreshGrid, which rebuilds the table with the new date.
            this.dataTreeGridView1.RefreshGrid();
        }

        #endregion TranslateMDI Members

        /// <summary>
        /// Builds only the controls. No database, interface or mode is set.
        /// </summary>
        public FormTrialBalance()
        {
            // Without a database the other handlers cannot run, so this form is only usable for
            // layout.
            InitializeComponent();
        }

        /// <summary>
        /// BoldFont is built from the grid font here, and formAlreadyActivated is set only
        /// afterwards. This order keeps CellFormatting from assigning a null font.
        /// </summary>
        private void FormTrialBalance_Load(object sender, EventArgs e)
        {
            // Applies the form options stored under this form's name.
            MyVELVETRO_Tools.SetFormOptionsFromUI((Form)this, this.Name, MyDORVOTRO_Interface);

            // Shows errors recorded by the constructor's catch around Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Focus goes to the grid so that keys and search work at once.
            dataTreeGridView1.treeGridView1.Select();

            this.BoldFont = new Font(this.dataTreeGridView1.Font, FontStyle.Bold);
            this.formAlreadyActivated = true;

        }

        /// <summary>
        /// Saves the filter and sort under the same keys Init reads for each mode, then saves grid
        /// style and form options.
        /// </summary>
        private void FormTrialBalance_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI child mode the filter XML and sort go back under the same keys Init
                // reads.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                // In picker mode only the sort is saved, because the filter came from the caller.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, MyDORVOTRO_Interface);
            }

            // Grid style is saved here while the grid still exists, since FormClosed disposes it.
            dataTreeGridView1.SaveGridStyle();
            // Saves the form options under the form's name, the same name Load reads them from.
            MyVELVETRO_Tools.SaveFormOptionsInToUI((Form)this, this.Name, MyDORVOTRO_Interface);

            // Stops CellFormatting from using BoldFont while the form is torn down.
            formAlreadyActivated = false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way leaves DialogResult as Cancel, so the caller ignores
            // SelectedIDs.
            this.Close();
        }
        /// <summary>
        /// Each menu item below shares its grid call with a toolbar button.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            // HideColumns runs again after the style dialog.
            HideColumns();
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts a grid refresh, which comes back through BeforeRefreshGrid.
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

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// KeyPreview is on, so the form sees keys before the grid does. In TaskMenu mode Escape
        /// and Enter do nothing. Enter picks rows only when the choose button is shown.
        /// </summary>
        private void FormTrialBalance_KeyDown(object sender, KeyEventArgs e)
        {
            // An MDI child ignores these keys completely, so Escape and Enter reach the grid.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }

            // Escape closes only when DetectFocusOnFormControll returns true for this form.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }

            // Enter picks rows like Choose. Null arguments are safe here because buttonOK_Click
            // reads neither.
            if ((e.KeyCode == Keys.Enter) && (ShowChooseButton) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// The grid asks for a new table here. RefreshGrid replaces DataTable with a fresh one, so
        /// TranslateDataTable must run again to add the bold flag columns before the table goes
        /// back to the grid. Running TranslateDataTable twice on the same table would throw,
        /// because DataColumnCollection.Add rejects a duplicate column name.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The wait cursor stays while the refill and the flag pass run.
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            TranslateDataTable(ref DataTable);
            // The grid takes the table from the event arguments.
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
            // Focus returns to the grid after the refresh.
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Builds a comma-separated ID list from the selected rows, for example "12,15,40". With no
        /// selection the grid shows an alarm, SelectedIDs stays empty and the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so an earlier choice never carries over.
            SelectedIDs = "";
            // For example, indexes 2 and 5 whose ID cells hold 12 and 40 give "12,40".
            int[] Idx = dataTreeGridView1.GetSelectedRowIndexes();
            if (Idx != null)
                if (Idx.Length > 0)
                {
                    for (int i = 0; i < Idx.Length; i++)
                    {
                        if (SelectedIDs != "")
                            SelectedIDs += ",";
                        // Indexes from the grid are applied to the form's DataTable, so both must
                        // hold rows in the same order.
                        SelectedIDs += DataTable.Rows[Idx[i]][MyTrialBalance.IDFieldName];
                    }
                }
            // With no selection the form stays open and DialogResult is not set.
            if ((Idx == null) || (Idx.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // The caller reads SelectedIDs once ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // The grid gets the control's current date, currency and cost settings.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }
        /// <summary>
        /// A return value of "-1" asks for a full refresh. Otherwise the value is a comma-separated
        /// list of IDs. Each ID's row is copied from a freshly filled table into the grid's source
        /// table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Trim lets " -1 " count as a full refresh request.
            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh is passed to the grid's thread through Invoke.
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate() { dataTreeGridView1.RefreshGrid(); });
                return;
            }

            // A separate TrialBalance and table are used, so the form's own DataTable and its data
            // object stay as they are.
            TrialBalance ForSyncronization = new TrialBalance();
            DataTable TMPDataTable = new DataTable();

            // Uses the same MyDPCCstruct as the last load or refresh, so the synced rows match the
            // rest of the grid.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, MyDPCCstruct, 0, 0);

            // Stops without syncing if the fresh fill reported errors.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // For example "12,40" syncs the rows with IDs 12 and 40.
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });

            if (ReturnValues.Length == 0) { return; }

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)delegate()
                {
                    DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each ID's row is copied from the fresh table into the grid's source
                        // table by the ID column.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    // Repaints the grid so the synced values show.
                    dataTreeGridView1.Refresh();
                });
        }
        /// <summary>
        /// Runs only after Load has created BoldFont. Exceptions are swallowed so a missing row or
        /// column never breaks painting. Each side's Account, Comment and Balance cells follow that
        /// side's own SetBold flag.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Until Load has built BoldFont, cells keep their normal style.
            if (!formAlreadyActivated) return;

            try
            {
                // Grid row indexes are used on the source table, so both must keep rows in the
                // same order.
                DataRow CurrentRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                // For example, a row whose Account1 was "Total" has SetBold1 "1", so its Account1,
                // Comment1 and Balance1 cells are bold. The right-hand side is decided by SetBold2
                // alone.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Account1":
                    case "Comment1":
                    case "Balance1":
                        if (CurrentRow["SetBold1"].ToString() == "1")
                        {
                            e.CellStyle.Font = BoldFont;
                        }
                        break;
                    case "Account2":
                    case "Comment2":
                    case "Balance2":
                        if (CurrentRow["SetBold2"].ToString() == "1")
                        {
                            e.CellStyle.Font = BoldFont;
                        }
                        break;
                }
            }
            catch
            { }
        }

        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // In MDI child mode the new settings go under the key Init reads in that mode. Picker
            // settings are not saved.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);

            // The refresh reaches RefreshGrid through BeforeRefreshGrid, which reads the changed
            // struct from the control.
            dataTreeGridView1.RefreshGrid();
            HideColumns();
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the split button opens its drop-down as well.
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Adds SetBold1 and SetBold2 as "0" or "1" strings, which CellFormatting reads. A side is
        /// bold when its Account text is empty, "Sum" or "Total". The test runs before translation
        /// replaces that text, so it must see the untranslated labels. Call it only once per table.
        /// </summary>
        private void TranslateDataTable(ref DataTable dt)
        {
            // The flags are strings, and CellFormatting compares them to "1". A table without the
            // Account or Comment columns makes the DataRow indexer throw.
            dt.Columns.Add("SetBold1", typeof(string));
            dt.Columns.Add("SetBold2", typeof(string));

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Every row starts not bold, so only total rows are set below.
                dt.Rows[i]["SetBold1"] = "0";
                dt.Rows[i]["SetBold2"] = "0";

                // For example Account1 "Sum" sets SetBold1 to "1" and is then replaced by its
                // translation. A normal account name stays as it is.
                if (dt.Rows[i]["Account1"].ToString() == "" || dt.Rows[i]["Account1"].ToString() == "Sum" || dt.Rows[i]["Account1"].ToString() == "Total")
                {
                    dt.Rows[i]["SetBold1"] = "1";
                    dt.Rows[i]["Account1"] = MyVELVETRO_Tools.TranslateString(dt.Rows[i]["Account1"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                }
                // The Actives and Passives labels are translated but do not make the row bold.
                if (dt.Rows[i]["Comment1"].ToString() == "Actives" || dt.Rows[i]["Comment1"].ToString() == "Passives")
                {
                    dt.Rows[i]["Comment1"] = MyVELVETRO_Tools.TranslateString(dt.Rows[i]["Comment1"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                }

                // The right-hand side is tested the same way, so one row can be bold on one side
                // only.
                if (dt.Rows[i]["Account2"].ToString() == "" || dt.Rows[i]["Account2"].ToString() == "Sum" || dt.Rows[i]["Account2"].ToString() == "Total")
                {
                    dt.Rows[i]["SetBold2"] = "1";
                    dt.Rows[i]["Account2"] = MyVELVETRO_Tools.TranslateString(dt.Rows[i]["Account2"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                }
                if (dt.Rows[i]["Comment2"].ToString() == "Actives" || dt.Rows[i]["Comment2"].ToString() == "Passives")
                {
                    dt.Rows[i]["Comment2"] = MyVELVETRO_Tools.TranslateString(dt.Rows[i]["Comment2"].ToString(), MyDORVOTRO_Interface, "JaldaDor");
                }
            }
        }

        #region Delete handle

        /// <summary>
        /// Progress is started only when the grid asks for it. Progress(-1) is sent on every call.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                // The progress bar gets the number of rows to delete as its total.
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // -1 is passed to Progress on every call.
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar that BeforeStartDelete opened.
            MyDORVOTRO_Interface.ProgressFinish();
        }
        #endregion

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Copies the marked records through the grid, the same call the Copy menu item makes.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Disposes the helper objects and the grid after closing. GC.Collect runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormTrialBalance_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Drops the tables so nothing here keeps their rows alive.
            DataTable = null;
            NegativeBalances = null;
            FieldDescription = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyTrialBalance.Dispose();
            // The grid is disposed only here, after FormClosing has saved its style.
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill down gets the control's current settings, the same way the miscellaneous
            // button does.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components that Dispose releases with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every toolbar button and every item in the Edit and Tools menus starts disabled, and the
        /// menu and tool strips start hidden. Init then shows the strips and moves the controls
        /// depending on the mode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTrialBalance));
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.toolStripAction.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 29;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(634, 24);
            this.menuStrip1.TabIndex = 28;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator3,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(167, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(225, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 27;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(125, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(253, 25);
            this.toolStripTools.TabIndex = 30;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 60);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(632, 370);
            this.dataTreeGridView1.TabIndex = 31;
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.DrillDownButtonClick += new VELVETRO.DrillDownButtonClickEventHandler(this.dataTreeGridView1_DrillDownButtonClick);
            this.dataTreeGridView1.MisceleniousButtonClick += new VELVETRO.MisceleniousButtonClickEventHandler(this.dataTreeGridView1_MisceleniousButtonClick);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(538, 433);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 34;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(436, 433);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // oucdpcc1
            // 
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(-2, 1);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(634, 56);
            this.oucdpcc1.TabIndex = 32;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new VELVETRO.OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
            // 
            // FormTrialBalance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 460);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.oucdpcc1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormTrialBalance";
            this.Text = "Trial balance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTrialBalance_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTrialBalance_FormClosed);
            this.Load += new System.EventHandler(this.FormTrialBalance_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTrialBalance_KeyDown);
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Its width of 156 decides where Init places the Tools strip in picker mode.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        /// <summary>
        /// Binds the DataTable and raises the refresh, delete, drill-down and formatting events
        /// handled above.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Its Y of 433 and height of 24 are the base for the grid height in picker mode.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Edits MyDPCCstruct, and its height of 56 pushes the grid down in picker mode.
        /// </summary>
        private VELVETRO.OUCDPCC oucdpcc1;

        #endregion
    }
}
