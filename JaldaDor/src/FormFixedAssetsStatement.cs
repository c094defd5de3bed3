/*
 * Shows a statement of entries for one fixed asset, over the date, currency and cost settings held
 * in a shared DPCCstruct, in a tree grid that works either as an MDI child or as a selection
 * dialog. The constructors store the database handles and call Init, which lays out the form for
 * its mode, loads saved settings, fetches the data and binds the grid. The period control, the
 * asset picker, filter changes and transaction edits all end in the grid refreshing, and its
 * BeforeRefreshGrid handler rebuilds the table through RefreshGrid. Inserts, updates, deletes and
 * imports from the grid are cancelled and replaced with this form's own transaction handling. On
 * close the settings are saved, the chosen IDs are raised through GetFixedAssetsStatementID, and
 * the helpers are disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;

namespace JaldaDor
{
    public partial class FormFixedAssetsStatement : Form, TranslateMDI
    {
        /// <summary>
        /// выбранный ид
        /// </summary>
        public event GetFixedAssetsStatementIDEventHandler GetFixedAssetsStatementID;
        /// <summary>
        /// Raises GetFixedAssetsStatementID if anyone has subscribed; FormClosed calls it once,
        /// passing SelectedIDs and whether the Choose button closed the form.
        /// </summary>
        protected virtual void OnGetFixedAssetsStatementID(GetFixedAssetsStatementIDEventArgs e) { if (GetFixedAssetsStatementID != null) GetFixedAssetsStatementID(this, e); }

        /// <summary>
        /// Set only by buttonOK_Click just before it closes the form, so subscribers can tell a
        /// confirmed choice apart from Close, Escape or the window's close box.
        /// </summary>
        private bool OKClicked = false;

#region Const

        /// <summary>
        /// Passed to the grid in SetDataSourse together with the tool strips and the Tools menu
        /// item.
        /// </summary>
        private string TaskMenuGUID = "55CDA09E-36F9-438D-B549-EFE5F79FBADF";
        private string DBName = "";
        /// <summary>
        /// Filter definition in XML as last built by the grid; in MDI mode it is read from settings
        /// in Init and written back in FormClosed.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text from the grid's AfterConstructSort event; it is saved under a different
        /// setting key in each show mode when the form closes.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Set only by the second constructor and never read elsewhere in this file.
        /// </summary>
        private bool ReadStartBalanceRecords = false;

#endregion

#region Class

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// A second JaldaDorTools instance, used only by CallFormUpdate to decide how an insert or
        /// update should proceed.
        /// </summary>
        JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Supplies the connections, license type, error list and settings used throughout; set by
        /// both constructors before InitializeComponent runs.
        /// </summary>
        OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Business object that fills and refreshes the statement table and supplies the view name
        /// and ID field name for the grid.
        /// </summary>
        OA_BusinessObject.FixedAssetsStatement MyFormFixedAssetsStatement = new FixedAssetsStatement();
        OA_BusinessObject.Transaction MyTransaction = new Transaction();
        OA_BusinessObject.FixedAssets MyFixedAssets = new OA_BusinessObject.FixedAssets();
        /// <summary>
        /// Scratch object used only to parse the global period XML in Init so its dates can be
        /// copied into MyDPCCstruct.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

#endregion

#region DataTables

        /// <summary>
        /// Receives the asset rows that fill the combo button's drop-down list.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// The statement table bound to the grid; RefreshGrid replaces it and hands it back through
        /// BeforeRefreshGrid.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// ID of the fixed asset whose statement is shown; 0 means none is chosen, and the asset
        /// picker and Init change it.
        /// </summary>
        private int FixedAssetsID = 0;
        /// <summary>
        /// Holds transaction type images keyed by OA_TransactionTypesID, loaded once in Init and
        /// read in CellFormatting.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();

#endregion

#region Interface

        /// <summary>
        /// Assigned by TranslateMDIForm; its BaseName is passed to ShowErrorMessage in several
        /// error paths below.
        /// </summary>
        private ResourceManager LocRM;
        private bool isDBCompactEdition = false;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Comma-separated IDs of the chosen rows, written by buttonOK_Click; if set before Load,
        /// those IDs are selected in the grid.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// ID of the last row that buttonOK_Click processed.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Only the second constructor sets this; with the first it stays false.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Background colour given to rows whose "Main entry" cell is True in RowPrePaint.
        /// </summary>
        private Color NominalColor = Color.FromArgb(255, 255, 192);
        /// <summary>
        /// Last row index styled in RowPrePaint, so repeated paints of the same row skip the
        /// restyling.
        /// </summary>
        private int PrevRowIndex = -1;

#endregion

#region DPCC

        /// <summary>
        /// Period, currency and cost settings used to query the statement; oucdpcc1 edits it, and
        /// RefreshGrid copies it back from the control before each query.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Asset ID passed to the second constructor; Init uses it for the first query and to fill
        /// the asset code and name.
        /// </summary>
        private int FixedAssetsItemIDForStatement = 0;

#endregion

#region What is Part of this

        #region FormFixedAssetsStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)

        /// <summary>
        /// Opens the statement with no asset chosen and a default DPCCstruct; Init fills in the
        /// period from settings in MDI mode or from the full period start otherwise.
        /// </summary>
        public FormFixedAssetsStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The connection is picked before InitializeComponent, so Init can use whichever of
            // the compact or server connection the database reports.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            this.ShowInTaskbar = true;

            // Any exception from Init is added to the database's error list rather than thrown, so
            // construction still finishes; FormFormFixedAssetsStatement_Load shows these errors
            // when ErrorsCount is above zero.
            try
            {
                this.Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }

        #endregion

        #region FormFixedAssetsStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,GalmeBex.DPCCstruct pDPCC,int pItemID,bool pReadStartBalanceRecords = false,bool pShowChooseButton = true)

        /// <summary>
        /// Opens the statement for a given asset and DPCCstruct; pShowChooseButton controls whether
        /// Choose and Close stay visible in non-MDI mode.
        /// </summary>
        public FormFixedAssetsStatement(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, int pItemID, bool pReadStartBalanceRecords = false, bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            // The caller's DPCCstruct is kept as is in non-MDI mode; in MDI mode Init replaces it
            // with the saved one.
            this.MyDPCCstruct = pDPCC;
            this.FixedAssetsItemIDForStatement = pItemID;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ReadStartBalanceRecords = pReadStartBalanceRecords;
            this.ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else this.DBConnection = pActiveDatabase.DBConnection;
            this.MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            this.ShowInTaskbar = true;
            if (this.Owner == null) this.ShowInTaskbar = true;
            else this.ShowInTaskbar = false;

            try
            {
                this.Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }
        }

        #endregion

        #region Init()

        /// <summary>
        /// Prepares the form in a fixed order: layout for the show mode, period defaults, grid
        /// permissions, license-based column visibility, DPCC control setup, filter and sort, data
        /// load, grid binding, then translation. Later steps read what earlier ones set, such as
        /// MyDPCCstruct and FilterXML.
        /// </summary>
        private void Init()
        {
            // As an MDI child the buttons and tool strips stay hidden and the settings are taken
            // from the user's saved values.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // The grid grows by the button height to fill the space the hidden Choose and
                // Close buttons leave, 24 pixels with the designer sizes.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                // The DPCC settings saved under this form's name and database are loaded into the
                // control, and then copied back into MyDPCCstruct.
                string TempUserSetting = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                this.oucdpcc1.SetXML_ToDPCCstruct(TempUserSetting);
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;
                // The default passed to GetSetting is "true", so the global period applies unless
                // the user has turned it off.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));

                if (SetGlobalPeriod == true)
                {
                    // Only the start and end dates come from the global period; currency and cost
                    // settings stay as saved.
                    string Period = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(Period);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // DoEvents lets the wait cursor show before the slow work below starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // In dialog mode the three tool strips are shown and placed one after another from
                // the left edge at the top.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;

                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Each strip starts where the previous one ends; with AutoSize off they keep the
                // designer widths, so Tools starts at 156 and Miscellaneous at 156 + 253 = 409.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // The controls below are stacked in order under the tool strips: the DPCC control,
                // then the asset row, then the grid one pixel lower.
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                this.splitContainer1.Location = new Point(this.splitContainer1.Location.X, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                // With the designer sizes this puts the DPCC control at 25, the split container at
                // 25 + 56 = 81 and the grid at 81 + 27 + 1 = 109.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.splitContainer1.Location.Y + this.splitContainer1.Height + 1);

                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // With no buttons the grid reaches down to 2 pixels above the buttons' bottom
                    // edge; with the designer sizes that is 389 - 109 + 24 - 2 = 302.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y + this.buttonOK.Height - 2;
                }
                else this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y - 1;
            }


            // A start date of DateTime.MinValue means no period was set; it is replaced by the
            // database's full period start.
            if (this.MyDPCCstruct.DiapazonStartDate == System.DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                this.MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                // The end is January 1 of the next year; a start of 2020-03-15 gives an end of
                // 2021-01-01.
                this.MyDPCCstruct.DiapazonEndDate = new DateTime(this.MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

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
            dataTreeGridView1.EnableRecordLog = true;
            // Sorting is turned off in the grid, although the sort menu and button handlers below
            // still open the sort form.
            dataTreeGridView1.EnableSort = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            // Names the amount columns that depend on the DPCC settings; HideColumns toggles the
            // same names.
            dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,Debit balance,Credit balance,Debit amount,Credit amount,Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";

            // A single-currency license hides every equivalent column and forces the currency to
            // the register currency.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";

                // The equivalent is turned off only when the currency had to be changed.
                if (this.MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    this.MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    this.MyDPCCstruct.ShowEquivalent = false;
                    this.MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // A multi-currency license hides only the second equivalent columns, and the "-1"
            // currency choice is turned into "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            { 
                this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
                if (this.MyDPCCstruct.CurrenciesIDs == "-1") this.MyDPCCstruct.CurrenciesIDs = "0";
            }

            // A blank currency list is treated as "0", so HideColumns always finds one of its
            // known values or a real list.
            if (this.MyDPCCstruct.CurrenciesIDs.Trim() == "") this.MyDPCCstruct.CurrenciesIDs = "0";

            // The visibility flags must be set and the control initialised before
            // SetStructToRichText writes the settings text.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                // MDI mode loads the saved filter and sort and derives the WHERE text from the
                // filter.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the filter XML is taken from the Filter field, and the sort comes
                // from a separate selection setting only if none is set yet.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // A failed fill shows the error, but Init goes on to bind whatever the table holds.
            if (!this.MyFormFixedAssetsStatement.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, FixedAssetsItemIDForStatement))
            { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }

            // The asset's code and name are shown only when an ID was passed and GetByID finds it;
            // otherwise FixedAssetsID stays 0.
            if (this.FixedAssetsItemIDForStatement != 0 && this.MyFixedAssets.GetByID(this.FixedAssetsItemIDForStatement, ActiveDatabase, true))
            {
                this.oucComboButton1.textBox1.Text = this.MyFixedAssets.Code;
                this.LabelFixedAssetsName.Text = this.MyFixedAssets.Name;
                this.FixedAssetsID = this.FixedAssetsItemIDForStatement;
            }

            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the statement table to the grid with the saved filter and sort and lets the
            // grid take over the tool strips and the Tools menu item.
            this.dataTreeGridView1.SetDataSourse(this.DataTable, ActiveDatabase, null, MyFormFixedAssetsStatement.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            this.HideColumns();

            // Both connections are passed, so the query runs on whichever one the database uses.
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", this.TransactionTypesDT, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);


            TranslateMDIForm();
            // Runs after binding, so the grid shows the translated text of the first and last
            // rows.
            TranslateStartAndFinalRecord();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Cursor.Current = Cursors.Default;
            else Application.UseWaitCursor = false;


            // Shows any errors gathered during Init at the end.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

        }

        #endregion

        /// <summary>
        /// Sets which tabs and check boxes the DPCC control offers for this statement, then
        /// initialises the control with the struct passed by ref.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = true;
            this.MyDPCCstruct.ShowCostCentreTab = true;
            this.MyDPCCstruct.ShowCostUnitTab = true;
            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowDiapazonSplit = false;
            this.MyDPCCstruct.ShowConsolidateCurrencies = true;
            this.MyDPCCstruct.ChooseOneCurrency = true;
            this.MyDPCCstruct.ShowCrossRateCheckBox = false;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = true;
            this.MyDPCCstruct.ShowStockValuesCheckBox = true;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = true;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = true;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = true;

            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyORIS_Interface, ref this.MyDPCCstruct);
        }

        /// <summary>
        /// Rebuilds the statement table from the current DPCC settings and asset;
        /// dataTreeGridView1_BeforeRefreshGrid and AfterConstructFilter call it and hand the new
        /// table to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            // TranslateStartAndFinalRecord reads this.DataTable afterwards, so ListRefresh must
            // leave a table in it through the ref parameter.
            this.DataTable = null;

            // A forced collection runs only when the database setting EnableLaunchGCC is "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // The control's struct is copied back first so the query and HideColumns use the
            // user's latest choices.
            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

            this.MyFormFixedAssetsStatement.ListRefresh(ref this.DataTable, this.MyDPCCstruct, this.FixedAssetsID);

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            TranslateStartAndFinalRecord();
            HideColumns();
        }

        /// <summary>
        /// Translates the "Correspondent account" text of the first and last rows, which hold the
        /// start and final records; tables with fewer than two rows are left unchanged.
        /// </summary>
        private void TranslateStartAndFinalRecord()
        {
            if (this.DataTable.Rows.Count >= 2)
            {
                this.DataTable.Rows[0]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(this.DataTable.Rows[0]["Correspondent account"].ToString(), MyORIS_Interface, "JaldaDor");
                this.DataTable.Rows[this.DataTable.Rows.Count - 1]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(this.DataTable.Rows[this.DataTable.Rows.Count - 1]["Correspondent account"].ToString(), MyORIS_Interface, "JaldaDor");
            }
        }

        /// <summary>
        /// Translates the form's controls and keeps the returned resource manager in LocRM, then
        /// sets the equivalent column headers for the current currency settings.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1, this.MyORIS_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        #region События формы

        /// <summary>
        /// Shows errors added during construction, gives the grid focus and selects the rows whose
        /// IDs are in SelectedIDs.
        /// </summary>
        private void FormFormFixedAssetsStatement_Load(object sender, EventArgs e)
        {
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), dataTreeGridView1, MyFormFixedAssetsStatement.IDFieldName);
        }

        /// <summary>
        /// When the period or currency changes, MDI mode saves the settings at once; the grid
        /// refresh then runs BeforeRefreshGrid, which rebuilds the table.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            this.dataTreeGridView1.RefreshGrid();
            // Column visibility is reapplied because the new settings can change which amount
            // columns are shown.
            HideColumns();
        }

        /// <summary>
        /// The grid asks for fresh data here; RefreshGrid rebuilds this.DataTable and it is
        /// returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Stores the new filter XML and returns freshly queried data; only MDI mode recomputes the
        /// WHERE text.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Collects the key of every selected row into SelectedIDs, and closes with DialogResult.OK
        /// only if at least one row is selected.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";
            int[] SelectedRow = this.dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRow != null && SelectedRow.Length > 0)
            {

                for (int i = 0; i < SelectedRow.Length; i++)
                {
                    if (this.SelectedIDs != "") this.SelectedIDs = this.SelectedIDs + ",";
                    // The IDs are joined in selection order; rows with IDs 12 and 15 give "12,15",
                    // and SelectedID ends as 15.
                    this.SelectedIDs = this.SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[SelectedRow[i]][this.MyFormFixedAssetsStatement.IDFieldName];
                    this.SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRow[i]][this.MyFormFixedAssetsStatement.IDFieldName].ToString());
                }
            }

            // With no selection the grid raises its alarm and the form stays open, so OKClicked
            // remains false.
            if (SelectedRow == null || SelectedRow.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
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

        /// <summary>
        /// Column visibility is reapplied after the style form, since a style can change which
        /// columns are visible.
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            HideColumns();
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

        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {

        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void dataTreeGridView1_AfterLoadStyle(object sender, AfterLoadStyleArgs e)
        {

        }

        /// <summary>
        /// Keeps the sort text so FormClosed can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        #endregion

        /// <summary>
        /// Handles keys only in dialog mode; the designer sets KeyPreview, so the form sees them
        /// before the focused control.
        /// </summary>
        private void FormFormFixedAssetsStatement_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            // Escape closes and Return chooses only when DetectFocusOnFormControll agrees, and
            // Return only when the Choose button is enabled by ShowChooseButton.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) Close();
            if (e.KeyCode == Keys.Return && this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);

        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a new style is saved, and column visibility is reapplied after it.
            if (e.IsStyleNew){ dataTreeGridView1.SaveGridStyle(); this.HideColumns(); }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The print header joins the settings text, the link caption and the asset code and
            // name; for example settings text, then "Fixed asset: A1 Desk".
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text + this.linkLabel1.Text + ": " + this.oucComboButton1.textBox1.Text.Trim() + " " + this.LabelFixedAssetsName.Text.Trim();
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
        /// Drill-down gets the control's current DPCC settings so it works on the same period and
        /// currency.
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
        /// Reloads the entries whose IDs come back from an additional button and merges each into
        /// the grid's table without a full refresh.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            DataTable TMPDataTable = new DataTable();
            OA_BusinessObject.Entries ForSyncronization = new Entries();
            // Each comma-separated part is trimmed and turned into an integer with GetIntValue
            // before the IN list is built, so " 5, 8" becomes "IN (5,8)".
            string SafeReturnValue = string.Join(",", (e.ReturnValue ?? "").Split(new char[] { ',' }).Select(v => MyORIS_Tools.GetIntValue(v.Trim()).ToString()).ToArray());
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")");
            // ShowErrorMessage returning true stops the method before any rows are merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;


            // When the event arrives on a thread other than the grid's, the merge and repaint run
            // in a delegate marshalled to the grid's thread with Invoke.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                {
                    DataTable TargetDataTabe = dataTreeGridView1.SourceDataTable;

                    for (int Index = 0; Index < ReturnValues.Length; Index++)
                    {
                        // Each returned ID's row in TMPDataTable is copied into the grid's table,
                        // matched on the entries ID field.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TargetDataTabe, ForSyncronization.IDFieldName, ReturnValues[Index]);
                    }

                    dataTreeGridView1.Refresh();

                }));
            }
        }

        /// <summary>
        /// Replaces the grid's delete with deleting whole transactions: after the user confirms,
        /// each distinct transaction behind the chosen rows is deleted once and its rows are taken
        /// out of the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // The grid's own deletion is always cancelled; if the user answers No, nothing is
            // deleted.
            e.Cancel = true;
            // The default button is the second one, No, so pressing Enter does not delete.
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all entries!</T>\n\n<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n<T>Delete transaction with all entries anyway?</T>", this.MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete transaction", this.MyORIS_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                // The array holds each distinct transaction ID once in first-seen order, with 0
                // marking a free slot; rows with IDs 7, 7, 9 give [7, 9, 0].
                int[] TransactionIDs = new int[e.RowsForDelete.Length];
                // For each row the inner loop stops at the first free slot, where it stores the
                // ID, or at a slot already holding it, which skips the duplicate.
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int TransactionID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());

                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        if (TransactionIDs[j] == 0)
                        {
                            TransactionIDs[j] = TransactionID;
                            break;
                        }
                        if (TransactionIDs[j] == TransactionID)
                        {
                            break;
                        }
                    }
                }

                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    MyORIS_Interface.Progress(i);
                    // The first free slot ends the list of distinct IDs, so the loop stops there.
                    if (TransactionIDs[i] == 0) break;

                    // Deleting stops at the first failure after the error is shown; transactions
                    // deleted before it stay deleted.
                    if (!MyTransaction.Delete(TransactionIDs[i], ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                        break;
                    }

                    deleteEntriesFromList(TransactionIDs[i].ToString());


                }
                MyORIS_Interface.ProgressFinish();


                // After the local row removal the grid is still refreshed, which rebuilds the
                // table with new balances.
                dataTreeGridView1.RefreshGrid();
            }
        }

        /// <summary>
        /// Takes the given transaction's rows out of the grid's table; AcceptChanges right after
        /// makes the deletions final, so the rows leave the table instead of staying marked as
        /// deleted.
        /// </summary>
        private void deleteEntriesFromList(string OA_TransactionsID)
        {
            foreach (DataRow row in dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'"))
            {
                row.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        /// <summary>
        /// Import from this grid is always cancelled, and the user is told to import transactions
        /// from the transactions task instead.
        /// </summary>
        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            e.Cancel = true;
            MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].", this.MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Import", this.MyORIS_Interface, "JaldaDor"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The grid's insert is cancelled and a new transaction is started through CallFormUpdate
        /// with action 0.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Opens the transaction edit form or refreshes directly, as
        /// ShowMessageBeforeUpdateTransaction decides; action 0 comes from insert, 1 from update,
        /// and 2 returns at once.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;
            int ColIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
            int CurrentID = 0;
            int CurrentEntryID = 0;
            string ColName = "";

            // For an update the transaction, entry and column are read from the grid's current
            // row; int.Parse throws if those cells are not numeric.
            if (pUpdateAction > 0)
            {
                CurrentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                CurrentEntryID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                ColName = this.dataTreeGridView1.treeGridView1.Columns[ColIndex].Name;
            }

            int Temp_CurrentID = CurrentID;
            // The decision may change the transaction ID through the ref copy; a result of 0 opens
            // the form, 1 refreshes using the returned ID, and any other value does nothing.
            int ShowMessageAction = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, ActiveDatabase, MyORIS_Interface, CurrentEntryID, Duplicate, ref Temp_CurrentID);

            if (ShowMessageAction == 0)
            {
                // The edit form is shown modeless, and its result arrives later through
                // GetTransactionUpdateID.
                FormTransactionsUpdate ftu = new FormTransactionsUpdate(pUpdateAction, CurrentID, ActiveDatabase, MyORIS_Interface, CurrentEntryID, ColName, null, true);

                ftu.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                ftu.Show();
            }
            else if (ShowMessageAction == 1)
            {
                RefreshTransactionRecords(pUpdateAction, Temp_CurrentID.ToString());
            }
        }

        /// <summary>
        /// Called when the edit form reports back; it refreshes only if the user confirmed and an
        /// asset code is shown.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (this.oucComboButton1.textBox1.Text == "") return;
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            }
        }

        /// <summary>
        /// Checks that the saved transaction has entries and, for an insert or update, refreshes
        /// the whole grid; in every other case the current cell is put back where it was.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            if (this.oucComboButton1.textBox1.Text == "") return;
            int ColIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = this.dataTreeGridView1.GetGridViewRowIndex();

            OA_BusinessObject.Entries MyEntries = new OA_BusinessObject.Entries();
            DataTable GetIDTable = new DataTable();
            // A null ID becomes an empty string and then the integer from GetIntValue, so the
            // filter is always "[OA_TransactionsID]=" followed by a number.
            if (MyEntries.ListFillData(ActiveDatabase, ref GetIDTable, new GalmeBex.DPCCstruct(), 0, "[OA_TransactionsID]=" + MyORIS_Tools.GetIntValue(e_IDValue ?? "").ToString()))
            {
                if (e_UpdateAction == 0)
                {
                    dataTreeGridView1.RefreshGrid();
                    return;
                }
                else if (e_UpdateAction == 1)
                {
                    dataTreeGridView1.RefreshGrid();
                    return;
                }
            }
            this.dataTreeGridView1.CurrentRowIndex = RowIndex;
            this.dataTreeGridView1.CurrentColumnIndex = ColIndex;
        }

        /// <summary>
        /// Replaces the grid's log with the change log of the row's transaction; a negative row
        /// index opens it with ID 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int ID = 0;
            if (e.RowIndex >= 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            VELVETRO.FormRecordLog myForm = new VELVETRO.FormRecordLog(this.MyORIS_Interface, this.ActiveDatabase, "MelroRo", "OA_Transactions", ID);
            myForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            myForm.Show();
        }

        /// <summary>
        /// The grid's own edit is cancelled; the first and last rows are skipped because they are
        /// the start and final records, and the other rows open the transaction form.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;

            if (dataTreeGridView1.CurrentRowIndex == 0 || dataTreeGridView1.CurrentRowIndex == dataTreeGridView1.SourceDataTable.Rows.Count - 1) return;

            CallFormUpdate(1, false, false);
        }

        #region dataTreeGridView1_CellFormatting

        /// <summary>
        /// Swaps flag values for images and colours names by category as cells are drawn; any
        /// exception is swallowed, so a bad row is drawn unformatted instead of stopping painting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow dr = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (ColumnName)
                {
                    #region "Delay"
                    case "Delay":
                        // DBNull or any value other than true shows the empty image, so the cell
                        // never shows the raw flag text.
                        if (!System.DBNull.Value.Equals(dr[e.ColumnIndex]) && bool.Parse(dr[e.ColumnIndex].ToString()) == true)
                        {
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        }
                        else
                        {
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        }
                        break;
                    #endregion

                    #region "Documental confirm"
                    case "Documental confirm":
                        try
                        {
                            if (!System.DBNull.Value.Equals(dr[e.ColumnIndex]) && bool.Parse(dr[e.ColumnIndex].ToString()) == true)
                            {
                                e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                            }
                            else
                            {
                                e.Value = JaldaDor.Properties.Resources.EmptyImage;
                            }

                        }
                        catch { };
                        break;
                    #endregion

                    #region "Correspondent account"
                    case "Correspondent account":
                        // Category "0" is black, "1" is coloured by item type, "2" is coloured by
                        // person or organisation; other categories keep the default style.
                        switch (dr["Category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            case "1":
                                // Item type "0" uses the commodity colours, "1" the fixed asset
                                // colours, and any other value the service colours.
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
                            case "2":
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


                        break;
                    #endregion

                    #region "Transaction type"
                    case "Transaction type":
                        try
                        {
                            // Only a positive type ID is looked up; the image is set on the cell
                            // itself rather than through e.Value.
                            int TransactionTypesID = this.MyORIS_Tools.GetIntValue(dr["TransactionTypesID"].ToString());
                            if (TransactionTypesID > 0)
                            {
                                // A result of -1 means the type is not in TransactionTypesDT, and
                                // the cell is left without an image.
                                int TransactionTypesIndex = this.MyORIS_Tools.FindInDataTable(this.TransactionTypesDT, "OA_TransactionTypesID", TransactionTypesID.ToString());
                                if (TransactionTypesIndex != -1)
                                {
                                    TextBoxAndImageCell currentCell = this.dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                                    if (currentCell != null)
                                    {
                                        currentCell.Image = this.MyORIS_Tools.byteArrayToImage((byte[])this.TransactionTypesDT.Rows[TransactionTypesIndex]["Image"]);
                                    }
                                }

                            }
                        }
                        catch { };
                        break;
                    #endregion
                }
            }
            catch { }
        }

        #endregion

        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // The style is applied once per row index; a repeat paint of the same row returns at
            // once.
            if (PrevRowIndex == e.RowIndex)
            {
                return;
            }
            PrevRowIndex = e.RowIndex;

            DataGridViewRow row = this.dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
            // Main entry rows get the nominal background colour.
            if (row.Cells["Main entry"].Value.ToString() == "True")
            {
                row.DefaultCellStyle.BackColor = this.NominalColor;
            }
            // The first and last rows, the start and final records, are drawn in bold.
            if (e.RowIndex == 0 || e.RowIndex == this.dataTreeGridView1.treeGridView1.Rows.Count - 1)
            {
                row.DefaultCellStyle.Font = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// The asset picker raises this event in three cases: it needs list items, its button was
        /// clicked, or Return or Tab was pressed; each case ends by choosing an asset and
        /// refreshing the grid.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists only rows with item type 1 whose code starts with the typed text or whose
                // name contains it, both upper-cased; CorrectForTSQLLike prepares the text for
                // LIKE with the escape character named in the ESCAPE clause.
                if (!this.MyFixedAssets.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Item type]=1 AND (UPPER([Code]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Code]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each combo row holds the display text, the code and the item ID; code "A1"
                    // and name "Desk" give "A1 Desk".
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The full asset list opens as a dialog starting from the current asset; only OK
                // changes the selection.
                FormFixedAssets MyNewForm = new FormFixedAssets(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, this.MyFixedAssets.ID.ToString());
                if (MyNewForm.ShowDialog() == DialogResult.OK)
                {
                    this.FixedAssetsID = MyNewForm.SelectedID;

                    // A selected ID of 0 clears the code and name, and the grid then refreshes
                    // with no asset.
                    if (FixedAssetsID == 0)
                    {
                        this.oucComboButton1.textBox1.Text = "";
                        this.LabelFixedAssetsName.Text = "";
                    }
                    else
                    {
                        this.MyFixedAssets.GetByID(this.FixedAssetsID, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                        }
                        else
                        {
                            this.oucComboButton1.textBox1.Text = this.MyFixedAssets.Code;
                            this.LabelFixedAssetsName.Text = this.MyFixedAssets.Name;
                        }
                    }
                    this.dataTreeGridView1.RefreshGrid();

                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // The combo's Tag carries the chosen item's ID; with no ID there is nothing to
                // load.
                if (this.oucComboButton1.Tag == "") return;
                this.MyFixedAssets.Get(int.Parse(this.oucComboButton1.Tag), ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                }
                else
                {
                    this.FixedAssetsID = this.MyFixedAssets.ID;

                    if (FixedAssetsID == 0)
                    {
                        this.LabelFixedAssetsName.Text = "";
                        this.oucComboButton1.textBox1.Text = "";
                    }
                    else
                    {
                        this.LabelFixedAssetsName.Text = this.MyFixedAssets.Name;
                        this.oucComboButton1.textBox1.Text = this.MyFixedAssets.Code;
                    }
                    this.dataTreeGridView1.RefreshGrid();
                }
                // The grid gets focus whether or not loading the asset failed.
                this.dataTreeGridView1.Focus();
            }
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Saves filter, sort and DPCC settings in MDI mode, or only the selection sort in dialog
        /// mode, then saves grid style and form options, raises the chosen IDs and releases
        /// resources.
        /// </summary>
        private void FormFixedAssetsStatement_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // The event is raised before the helpers are disposed, so subscribers can still rely
            // on the form's state.
            OnGetFixedAssetsStatementID(new GetFixedAssetsStatementIDEventArgs(this.SelectedIDs, OKClicked));


            // The tables are dropped and the helpers and grid are disposed after everything that
            // needs them has run.
            this.DataTable = null;
            this.ListForBrows = null;
            this.TransactionTypesDT = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.MyJaldaDorTools.Dispose();
            this.MyFormFixedAssetsStatement.Dispose();
            this.MyTransaction.Dispose();
            this.MyFixedAssets.Dispose();
            this.dataTreeGridView1.Dispose();

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        #region HideColumns

        /// <summary>
        /// Sets a column's Visible to the given value, not always hidden; names not in the grid are
        /// ignored, so callers can list every amount column.
        /// </summary>
        private void RealHideColumns(string ColName,bool IsVisible)
        { 
            if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName)) this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
        }

        /// <summary>
        /// Shows or hides the amount columns from the stock flag and the currency choice; "0" shows
        /// only the equivalent columns, "-1" only the second equivalent columns, and a real
        /// currency list shows the amounts plus each equivalent set as its flag says.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                RealHideColumns("Debit stock", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Credit stock", this.MyDPCCstruct.ShowStockValues);
                RealHideColumns("Stock balance", this.MyDPCCstruct.ShowStockValues);

                if (this.MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance",false);
                    RealHideColumns("Credit balance",false);
                    RealHideColumns("Debit amount",false);
                    RealHideColumns("Credit amount",false);
                    RealHideColumns("Debit equivalent balance",true);
                    RealHideColumns("Credit equivalent balance",true);
                    RealHideColumns("Debit equivalent",true);
                    RealHideColumns("Credit equivalent",true);
                    RealHideColumns("Debit equivalent2 balance",false);
                    RealHideColumns("Credit equivalent2 balance",false);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);
                }
                else if (this.MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit amount", false);
                    RealHideColumns("Credit amount", false);
                    RealHideColumns("Debit equivalent balance", false);
                    RealHideColumns("Credit equivalent balance", false);
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                    RealHideColumns("Debit equivalent2 balance", true);
                    RealHideColumns("Credit equivalent2 balance", true);
                    RealHideColumns("Debit equivalent2", true);
                    RealHideColumns("Credit equivalent2", true);
                }
                else
                {
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);
                    RealHideColumns("Debit amount", true);
                    RealHideColumns("Credit amount", true);
                    RealHideColumns("Debit equivalent balance", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent balance", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", this.MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent2 balance", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2 balance", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Debit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", this.MyDPCCstruct.ShowEquivalent2);
                }
            }
            catch (Exception e)
            {
                // Failures are logged to the database's error list rather than thrown, so the grid
                // keeps its current columns.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion

        /// <summary>
        /// Opens the chosen asset's update form, modeless; with no asset chosen the link does
        /// nothing.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.FixedAssetsID != 0)
            {
                FormFixedAssetsUpdate MyFormFixedAssetsUpdate = new FormFixedAssetsUpdate(1, this.FixedAssetsID, this.ActiveDatabase, this.MyORIS_Interface);
                MyFormFixedAssetsUpdate.Show();
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The progress bar is started only on the call marked as the start, and each call then
        /// steps it with Progress(-1).
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            this.MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyORIS_Interface.ProgressFinish();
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
        /// Restores the saved form options once the form is shown, the counterpart of
        /// SaveFormOptionsInToUI in FormClosed.
        /// </summary>
        private void FormFixedAssetsStatement_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Exported data gets the same equivalent column naming that TranslateMDIForm applies
            // to the grid.
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyORIS_Interface, this.ActiveDatabase.RegisterCurrencies, this.MyDPCCstruct);
        }

        #endregion //Events

    }
}
