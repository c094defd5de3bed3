/*
 * Lists journal entries in a tree grid and sends the grid's insert, update, delete, copy, paste,
 * import, export and log actions on to transaction-level business objects and forms. The form
 * opens either as an MDI child, which restores and saves filter, sort and period per database, or
 * as a chooser with OK and Close buttons that reports the picked IDs. A constructor stores the
 * mode and database. Init then sets up the period control, resolves filter and sort, reads rows
 * with Entries.ListFillData and binds them to the grid. Later changes do not reload the whole
 * list: RefreshTransactionRecords, deleteEntriesFromList and the paste and import handlers patch
 * the grid's SourceDataTable for the affected transaction IDs. Filter, SORT_String and the period
 * struct are shared by every reload path, and FormClosing saves them and then raises GetEntriesID.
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
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;



namespace JaldaDor
{

    /// <summary>
    /// Journal entries form.
    /// </summary>
    public class FormEntries : Form, TranslateMDI
    {
        #region Events ------------------------------
        /// <summary>
        /// Get selected Journal entries ID event.
        /// </summary>
        public event GetEntriesIDEventHandler GetEntriesID;

        /// <summary>
        /// Raises GetEntriesID only when a handler is attached. FormEntries_FormClosing calls it on
        /// every close and passes OKClicked, so a listener can tell a real choice from a plain
        /// close.
        /// </summary>
        protected virtual void OnGetEntriesID(GetEntriesIDEventArgs e)
        {
            if (GetEntriesID != null) { GetEntriesID(this, e); }
        }

        #endregion Events

        #region Public variabls ---------------------
        /// <summary>
        /// Handed to the grid's SetDataSourse in Init together with the tool strips and the Tools
        /// menu; the value is used exactly as given.
        /// </summary>
        private String TaskMenuGUID = "d5a040c0-13fd-4906-a665-a6a2c95b8e3c";

        /// <summary>
        /// Filter in the XML form built by the grid's filter dialog. Filter holds the WHERE text
        /// derived from it. In MDI mode this XML is saved under CurrentFilter on close and read
        /// back in Init.
        /// </summary>
        public String FilterXML = "";

        /// <summary>
        /// Selected Entries ID string.
        /// </summary>
        public String SelectedIDs = "";

        #endregion Public variabls

        #region Private variabls --------------------

        /// <summary>
        /// Column name supplied by the second constructor. Init turns it into SelCol so that
        /// FormEntries_Load can put the cursor in that column.
        /// </summary>
        private String SelectedColumnName = "";
        /// <summary>
        /// Settings, translation, filter conversion, message and grid helper used across the form.
        /// It is disposed in FormEntries_FormClosed after FormClosing has used it to save settings.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Generic value, table and lookup helpers. These include GetIntValue, FindInDataTable,
        /// CopyDataTableRow and GetIDsFromDatatable, which the refresh, paste and export code
        /// depend on.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Source of the amount calculation and disbalance action captions that Init translates.
        /// </summary>
        private OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// Its AfterRestoreLog event is subscribed in EventMaintRestoreLog, and it runs the restore
        /// of log operations chosen in the transaction log form.
        /// </summary>
        private JaldaDorTools MyJaldaDorToolsForLog = new JaldaDorTools();
        /// <summary>
        /// Used by CallFormUpdate to show the message before a transaction update. The returned
        /// code decides whether the update form opens.
        /// </summary>
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Reads the entry list in Init, RefreshGrid and the paste and import handlers. Its
        /// IDFieldName is the column that maps selected rows to IDs.
        /// </summary>
        private OA_BusinessObject.Entries MyEntries = new OA_BusinessObject.Entries();
        /// <summary>
        /// Deletes whole transactions in the BeforeDelete handler. Its IDFieldName is passed to the
        /// import result forms.
        /// </summary>
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();

        /// <summary>
        /// Scratch object for parsing the global period XML in Init. Only its start and end dates
        /// are copied into MyDPCCstruct.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        /// <summary>
        /// Rows handed to the grid. RefreshGrid sets it to null and lets ListRefresh fill a new
        /// table, which the filter and refresh handlers pass back through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Image and ID of each transaction type. It is read once in Init and searched in
        /// CellFormatting to draw the icon of the Transaction type column.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Sort clause used by every entry read. It is set from saved settings or the caller in
        /// Init, replaced in AfterConstructSort and saved on close.
        /// </summary>
        private String SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML. In selection mode the constructor stores the caller's
        /// filter XML here, and Init moves it to FilterXML before converting it.
        /// </summary>
        private String Filter = "";
        /// <summary>
        /// Appended to settings keys, so filter, sort and period are stored separately for each
        /// database.
        /// </summary>
        private String DBName;
        /// <summary>
        /// Passed to every entry list read. It stays false unless the second constructor sets it.
        /// </summary>
        private bool ReadStartBalanceRecords;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Last update form opened by CallFormUpdate. Its GetTransactionUpdateID event leads back
        /// to RefreshTransactionRecords.
        /// </summary>
        private FormTransactionsUpdate MyFormTransactionsUpdate;
        /// <summary>
        /// Transaction log form opened by the BeforeShowLog handler for the transaction of the
        /// clicked row.
        /// </summary>
        private FormRecordLog MyFormRecordLog;

        /// <summary>
        /// Translated captions filled in Init, three for amount calculation types and two for the
        /// actions on disbalance.
        /// </summary>
        private string[] AmountCalcType = new string[3];
        private string[] ActiInCaseDisb = new string[2];

        /// <summary>
        /// Resource manager returned by TranslateMDIForm. The TranslateString calls in Init depend
        /// on it, so they run after TranslateMDIForm.
        /// </summary>
        private ResourceManager LocRM;

        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill; the other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        private System.Data.SqlClient.SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// When false in selection mode, the OK and Close buttons are hidden and the Enter key in
        /// FormEntries_KeyDown does nothing.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// MDIChildForm hides the buttons and keeps settings per form and database. Any other mode
        /// shows the three tool strips and works as a chooser.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Back colour that CellFormatting gives to most columns of rows whose Main entry value is
        /// True.
        /// </summary>
        private System.Drawing.Color NominalColor = System.Drawing.Color.FromArgb(255, 255, 192);

        /// <summary>
        /// Set in buttonOK_Click for each selected row in turn, so with several rows selected it
        /// ends as the ID of the last one.
        /// </summary>
        public int SelectedID = 0;

        /// <summary>
        /// Period, currency, cost centre and cost unit used to read entries. The live copy belongs
        /// to oucdpcc1, and RefreshGrid copies it back before each read.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Set to true only in buttonOK_Click just before closing. A close by the Close button,
        /// Escape or the window frame therefore reports false in GetEntriesID.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Column index taken from SelectedColumnName and applied in FormEntries_Load. It stays 0
        /// when no name was given. CallFormUpdate declares local variables of the same names, and
        /// these do not change the fields.
        /// </summary>
        private int SelCol;
        /// <summary>
        /// Applied as the current row in FormEntries_Load. This class never assigns it, so it keeps
        /// its default of 0.
        /// </summary>
        private int SelRow;

        /// <summary>
        /// Export choice returned by FormChooseTransactionsOrEntries in BeforeExport. A value of 0
        /// makes BeforeStartExport write transactions instead of the grid rows.
        /// </summary>
        private int ExportTansactionOrEntries;

        #endregion Private variabls

        #region Constructor and init methods -------------------

        /// <summary>
        /// Class constructor, Journal entries formn
        /// </summary>
        /// <param name="pActiveDatabase">
        /// Database parameters.
        /// </param>
        /// <param name="pORIS_Interface">
        /// Internetface options.
        /// </param>
        public FormEntries(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // Mode and database are stored before InitializeComponent and Init, because Init
            // branches on OAFormShowMode and reads ActiveDatabase and DBName.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the database edition is copied; the other field
            // stays null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;

            // The controls must exist before Init touches oucdpcc1, the buttons and the grid.
            InitializeComponent();

            ShowInTaskbar = true;

            // Exceptions from Init go into ActiveDatabase's error list instead of being thrown, so
            // the form still opens. FormEntries_Load shows them when the error count is above
            // zero.
            try { Init(); }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Class constructor, Journal entries formn
        /// </summary>
        /// <param name="pActiveDatabase">
        /// Database parameters.
        /// </param>
        /// <param name="pORIS_Interface">
        /// Internetface options.
        /// </param>
        /// <param name="pDPCC">Diazon period, currency, cost center and cost unit structure.</param>
        /// <param name="pSelectedIDs">Already selected IDs.</param>
        /// <param name="pFilter_String">Filter string.</param>
        /// <param name="pSORT_String">Sort string.</param>
        /// <param name="pSelectedColumnName">Selected column name (to focus to it)</param>
        public FormEntries(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, String pSelectedIDs = "", String pFilter_String = "", String pSORT_String = "", bool pReadStartBalanceRecords = false, String pSelectedColumnName = "", bool pShowChooseButton = true)
        {
            // Unlike the first constructor, this one also takes the caller's period, preselected
            // IDs, filter XML, sort, focus column and chooser options, so it is the entry point
            // for selection mode.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            SelectedColumnName = pSelectedColumnName;
            // Holds filter XML at this point, not WHERE text. Init converts it in selection mode
            // and replaces it from settings in MDI mode.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // In MDI mode Init overwrites this with the saved period, so pDPCC counts mainly when
            // the form is a chooser.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ReadStartBalanceRecords = pReadStartBalanceRecords;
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

            ShowInTaskbar = true;

            // A form that has just been built has no Owner yet, so at this point the branch keeps
            // ShowInTaskbar true.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // Same error handling as the first constructor: a failing Init is recorded, not
            // thrown.
            try { Init(); }
            catch (Exception e) { ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name); }
        }

        /// <summary>
        /// Initializes variables and components.
        /// </summary>
        private void Init()
        {

            // MDI mode hides the choose buttons, gives their space to the grid and restores the
            // period saved for this form and database.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid grows by one button height to fill the strip that the hidden buttons
                // leave free.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                String DiapazonCurrencyCentreUnitXML = "";
                // The key is the form name, a slash and the database name; for example,
                // FormEntries/Books for a database named Books.
                DiapazonCurrencyCentreUnitXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                // The control parses the saved XML, and the form then takes the control's struct
                // as its working period.
                oucdpcc1.SetXML_ToDPCCstruct(DiapazonCurrencyCentreUnitXML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // The setting defaults to "true" when nothing is saved, so the global period
                // replaces the form's own dates unless it has been switched off.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod" + "/" + DBName, "true", MyORIS_Interface, true));

                if (SetGlobalPeriod)
                {
                    String GlobalPeriodXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod" + "/" + DBName, "", MyORIS_Interface, true);
                    // Only the start and end dates of the global period are taken. Currency, cost
                    // centre and cost unit stay as restored from the form's own setting.
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXML);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Selection mode lays out the three tool strips in one row from left to right,
                // puts the period control under them and the grid under that.
                Application.UseWaitCursor = true;
                // Processes pending window messages so the wait cursor can show before the long
                // load starts.
                Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Each strip starts where the previous one ends. With the designer widths of 179
                // and 360, Tools starts at X 179 and Miscellaneous at X 539.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // With the designer heights of 25 for the action strip and 56 for oucdpcc1, the
                // control starts at Y 25 and the grid at Y 81.
                oucdpcc1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons, the grid's bottom edge lands two pixels above the bottom of
                    // buttonOK. With buttonOK at Y 389 and height 24, the grid at Y 81 gets height
                    // 330 instead of 306.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // A missing start date means neither the settings nor the caller gave a period. The
            // range then runs from the start of the full period to 1 January of the following
            // year.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools TMPTools = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = TMPTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
                TMPTools.Dispose();
                TMPTools = null;
            }

            // Sets which tabs the control shows and initialises it, before SetStructToRichText
            // writes the summary text of the period.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Turns on every grid action. Insert, update, delete, copy, paste, export, import and
            // log are then intercepted by this form's Before and After handlers.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // MDI mode restores the last filter XML and sort saved for this form and database.
            // Selection mode keeps the caller's values and falls back to a saved sort only when
            // none was passed.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Filter still holds the XML passed to the constructor. It is moved to FilterXML
                // and then replaced by its WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // Selection mode keeps its sort under a separate key: the form name, "/Selection"
                // and the database name with no slash between them, for example
                // FormEntries/SelectionBooks.
                if (SORT_String == "") { SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true); }

            }

            // Reads the entries for the period, filter and sort into DataTable. On failure the
            // queued errors are shown and Init continues, binding whatever DataTable holds.
            if (!MyEntries.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, SORT_String, ReadStartBalanceRecords))
            { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); }

            // Hides the rate and equivalent columns the licence does not cover. Single currency
            // hides both equivalent sets and the fixed-rate flag, multi currency hides only the
            // second set, and other licence types leave FieldsNotVisible unchanged.
            switch (ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Debit equivalent,Credit equivalent,Rate,Debit equivalent2,Credit equivalent2,Rate2,Is rate fixed";
                    break;
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Debit equivalent2,Credit equivalent2,Rate2";
                    break;
            }

            // Restores started from the grid's own log go to RestoreLog. Real restores go through
            // the transaction log form opened in the BeforeShowLog handler.
            dataTreeGridView1.BeforeRestoreLog += RestoreLog;
            // The grid looks up its translations under this assembly's namespace.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Budget licence
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                // Without a budget licence, the commitment, budget, approved budget and agreement
                // columns are added to the hidden list.
                dataTreeGridView1.FieldsNotVisible = dataTreeGridView1.FieldsNotVisible +
                    "OA_ManagerialEntriesIDCommitment,OA_TransactionsIDCommitment,Commitment,OA_BudgetID,Budget,Budget transaction date,OA_CostUnitIDApprovedBudget,Approved budget cost unit code,Approved budget cost unit,OA_AgreementsID,Agreement";
            }

            // Binds the rows to the grid together with the view name, filter XML, sort, the tool
            // strips, the Tools menu and TaskMenuGUID, after the hidden column list has been set.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyEntries.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Loads every transaction type image once, so CellFormatting can find it by ID without
            // a query per cell. Both connection objects are passed, because the helper accepts
            // either kind.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);


            if (SelectedColumnName != "")
            {
                // Index of the requested column, which FormEntries_Load uses to focus it.
                SelCol = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, SelectedColumnName);
            }

            // Translate
            TranslateMDIForm();

            // Translate
            AmountCalcType[0] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[0], LocRM, "", "");
            // These translations use LocRM, which the TranslateMDIForm call above has just set, so
            // they must stay after that call.
            AmountCalcType[1] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[1], LocRM, "", "");
            AmountCalcType[2] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[2], LocRM, "", "");

            // Two translated captions for the action taken on a disbalance.
            ActiInCaseDisb[0] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.ActionInCaseDisbalance[0], LocRM, "", "");
            ActiInCaseDisb[1] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.ActionInCaseDisbalance[1], LocRM, "", "");


            // Resets whichever cursor the mode-specific branch at the top of Init switched on.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors queued while loading, for example from the transaction type read.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Handler for the grid's BeforeRestoreLog. It reads the log IDs and changes nothing, so a
        /// restore started from the grid's own log has no effect here.
        /// </summary>
        private void RestoreLog(object sender, BeforeRestoreLogArgs e)
        {
            string LogIDs = e.LogIDs;
            // In OA_Entries form no possibility to restore any operation.
            // We are using OA_Transaction log for this purspose.
        }

        /// <summary>
        /// Sets which parts of the period, currency, cost centre and cost unit control are shown
        /// and initializes the control.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            // All four tabs and the date range are shown. The range split, currency consolidation,
            // single currency choice and every optional check box are switched off.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowConsolidateCurrencies = false;
            MyDPCCstruct.ChooseOneCurrency = false;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            // The struct is passed by ref, so the control can change the form's copy while it
            // initialises.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reads entries again with current filter, sort and period.
        /// </summary>
        private void RefreshGrid()
        {
            // The field is cleared first so ListRefresh builds a new table. The grid keeps its
            // current rows until the caller hands this table back through e.pDatatable.
            DataTable = null;

            // A forced collection runs only when the database setting EnableLaunchGCC is the
            // string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Takes the period from the control, so changes made in oucdpcc1 apply to this read.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            // Reads with the same Filter, SORT_String and ReadStartBalanceRecords as Init, on the
            // same MyEntries object that did the first read.
            MyEntries.ListRefresh(ref DataTable, Filter, SORT_String, MyDPCCstruct, ReadStartBalanceRecords);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates form and sets equivalent columns captions.
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned resource manager for later
            // TranslateString calls.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            // Renames the equivalent columns for the registered currencies and the current period.
            // Init calls this after SetDataSourse, when the grid's columns exist.
            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyORIS_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }

        #endregion Constructor and init methods

        #region Form and inner components events

        /// <summary>
        /// Form load. Restoring form options and selection.
        /// </summary>
        private void FormEntries_Load(object sender, EventArgs e)
        {
            // Restores the form options that FormEntries_FormClosing saved through
            // SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Errors recorded during construction and Init, including the exception caught around
            // Init, are shown here once the form loads.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            SetFlags();

            // Puts the cursor on SelRow and SelCol and focuses the grid before the previously
            // chosen rows are marked.
            dataTreeGridView1.CurrentRowIndex = SelRow;
            dataTreeGridView1.CurrentColumnIndex = SelCol;
            dataTreeGridView1.treeGridView1.Select();

            // SelectedIDs is a comma-separated list of IDs. For example, "12,15" marks the rows
            // whose IDFieldName value is 12 or 15, so a caller can reopen the chooser with its
            // earlier picks.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyEntries.IDFieldName);
        }

        /// <summary>
        /// Form closing. 
        /// Saving last used form options, stuffs to dispose
        /// </summary>
        private void FormEntries_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves filter XML and sort per database. Selection mode saves only the sort,
            // under its separate key; both match the keys Init reads.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Grid style and form options are saved before the event is raised, so a reopened form
            // restores them.
            dataTreeGridView1.SaveGridStyle();

            // Form option
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Last step of closing: listeners get SelectedIDs and OKClicked. After a plain close,
            // SelectedIDs is whatever it held before, such as the preselected IDs.
            OnGetEntriesID(new GetEntriesIDEventArgs(SelectedIDs, OKClicked));

        }

        /// <summary>
        /// Dispose.
        /// </summary>
        private void FormEntries_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Helpers are disposed here, after FormClosing has used them to save settings.
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyEntries.Dispose();
            MyTransaction.Dispose();
            TMP_DPCC.Dispose();
            MyAccountingTools.Dispose();

            //This form dipose event
            dataTreeGridView1.Dispose();
            // Dropping the table references releases the row data held by the form.
            DataTable = null;

            TransactionTypesDT = null;

            // in order to escape OUtOfMemory exception, that some times accours while closing form
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // Same EnableLaunchGCC switch as RefreshGrid.
                GC.Collect();
            }
        }

        #endregion Form and inner components events

        #region OK, Close - buttons----------------------

        /// <summary>
        /// "OK" butoon. Rise event with selected value.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Rebuilt on every click, so earlier picks are replaced by the current selection.
            SelectedIDs = "";

            // Builds a comma list from the ID column of the selected rows. For example, rows with
            // IDs 7 and 9 give "7,9" and a SelectedID of 9.
            int[] SelRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelRowIndexes != null) && (SelRowIndexes.Length > 0))
            {
                for (int i = 0; i < SelRowIndexes.Length; i++)
                {
                    // A comma goes only between items, so a single row gives just its ID.
                    if (SelectedIDs != "") { SelectedIDs += ","; }

                    // add ID to array
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelRowIndexes[i]][MyEntries.IDFieldName];

                    // Overwritten for each row, so SelectedID ends as the ID of the last selected
                    // row.
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelRowIndexes[i]][MyEntries.IDFieldName].ToString());
                }
            }

            // With nothing selected, the grid signals that a choice is required and the form stays
            // open with SelectedIDs empty.
            if ((SelRowIndexes == null) || (SelRowIndexes.Length == 0)) { dataTreeGridView1.AlarmIsReaqired(); return; }

            // OKClicked must be set before Close, because FormClosing reads it when it raises
            // GetEntriesID.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// "Close" butoon. Close form without emmiting value.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes without changing SelectedIDs. FormClosing still raises GetEntriesID, with
            // OKClicked false.
            this.Close();
        }

        #endregion OK, Close button

        #region DataTreGridView programed logic (form events) ---

        /// <summary>
        /// For changin filter. If form is showed in MDI, user can change filter.
        /// Current screen data is refreshed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Keeps the new filter XML, converts it to WHERE text, reads the rows again and hands
            // the new table back to the grid through e.pDatatable.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// For sorting. After construction sort string. Refresh screnn data.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Warns only when the grid already shows rows, because after the refresh, rows added
            // or edited here may drop out if they do not match the period and filter.
            if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attantion!", "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!", "VELVETRO", "AfterRefreshMayDisappearRecords", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            Cursor.Current = Cursors.WaitCursor;
            // Reloads with the current filter, sort and period and passes the new table to the
            // grid, which replaces its rows.
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// For printing, Using new user control <see cref="ControlPrinter" />.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// For printing, Using new user control <see cref="ControlPrinter" />.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Finding.
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Finding.
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Shows form for sorting, sort options are sotred in <see cref="Form" /> - 
        /// Tag
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort(); ;
        }

        /// <summary>
        /// Shows form for sorting, sort options are sotred in <see cref="Form" /> - 
        /// Tag
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Shows form for filter, filter options are sotred in <see cref="Form" /> - 
        /// Tag
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Shows form for filter, filter options are sotred in <see cref="Form" /> - 
        /// Tag
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Shows Form for font size and graphical scheme.
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Shows Form for font size and graphical scheme.
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// To export data
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// To export data
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// To import data
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// To import data
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// For opening <see cref="FormRecordLog" /> Log form.
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// For opening <see cref="FormRecordLog" /> Log form.
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Refresh grid. 
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls the grid's own RefreshGrid, not this form's private method of the same name.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Refresh grid. 
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Add record.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's inline insert and opens the transaction form instead. Action 0
            // means add; with Duplicate the current row's transaction is used as the source.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Add record.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Add record.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Update.
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Update.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing(); ;
        }

        /// <summary>
        /// Update.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancels inline editing. Action 1 opens the current row's transaction in the update
            // form.
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Opens  <see cref="FormTransactionsUpdate" /> trnsaction update form.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // check for visibility
            if (pUpdateAction == 2) { return; }

            // Local SelCol and SelRow hide the fields of the same names. Only SelCol is used, to
            // name the column the update form should focus.
            int SelCol = dataTreeGridView1.GetGridViewColIndex();
            int SelRow = dataTreeGridView1.GetGridViewRowIndex();

            // A plain add keeps both IDs at 0 and the column name empty, so the update form starts
            // without a source transaction.
            int OA_TransactionsID = 0;
            int OA_EntriesID = 0;
            string SelectedColumnName = "";

            if ((pUpdateAction > 0) || (Duplicate))
            {
                // Edit and duplicate need a current row; with none, nothing opens.
                if (dataTreeGridView1.CurrentRowIndex == -1) { return; }

                // Both IDs are parsed from the current row. Int32.Parse throws if a value is empty
                // or not numeric.
                OA_TransactionsID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                OA_EntriesID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                SelectedColumnName = dataTreeGridView1.treeGridView1.Columns[SelCol].Name;
            }


            // Test_IDValue starts as the transaction ID and is passed by ref, so the message
            // helper may return a different ID. It is used only when the result is 1.
            int Test_IDValue = OA_TransactionsID;
            int MessageBoxResult = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, ActiveDatabase, MyORIS_Interface, OA_EntriesID, Duplicate, ref Test_IDValue);
            // Result 0 opens FormTransactionsUpdate without blocking, and its event refreshes the
            // grid later. Result 1 skips the form and refreshes for the returned ID. Any other
            // result does nothing.
            if (MessageBoxResult == 0)
            {
                MyFormTransactionsUpdate = new FormTransactionsUpdate(pUpdateAction, OA_TransactionsID, ActiveDatabase, MyORIS_Interface, OA_EntriesID, SelectedColumnName, null, true);
                // Subscribed before Show, so an OK in the update form reaches
                // GetTransactionUpdateID.
                MyFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                // As an owned form it stays above this form and closes together with it.
                MyFormTransactionsUpdate.Owner = this;
                MyFormTransactionsUpdate.Show();
            }
            else if (MessageBoxResult == 1)
            {
                RefreshTransactionRecords(pUpdateAction, Test_IDValue.ToString());
            }
        }

        /// <summary>
        /// Refreshes only when the update form was closed with OK, using the action and transaction
        /// ID it reports.
        /// </summary>
        private void GetTransactionUpdateID(Object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked) { RefreshTransactionRecords(e.UpdateAction, e.IDValue); }
        }

        /// <summary>
        /// Refreshig formn ater update transaction.
        /// </summary>
        /// <param name="e_UpdateAction">Add / Edit</param>
        /// <param name="e_IDValue">Transaction ID</param>
        private void RefreshTransactionRecords(int e_UpdateAction, String e_IDValue)
        {
            // Cursor position is saved first and restored at the end. The exception is an add,
            // which moves the row index to the first appended row.
            int PreviousSelectedColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int PreviousSelectedRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // Getting refreshed records from OA_Entries
            OA_BusinessObject.Entries TMP_Entries = new OA_BusinessObject.Entries();
            DataTable TMP_DataTable = new DataTable();

            // Reads every entry of one transaction with an empty period struct and no
            // start-balance rows, sorted by entry ID. For example, the filter is
            // [OA_TransactionsID]=42.
            if (TMP_Entries.ListFillData(ActiveDatabase, ref TMP_DataTable, new GalmeBex.DPCCstruct(), 0, "[OA_TransactionsID]=" + e_IDValue, "OA_EntriesID", false))
            {
                // Update datatable.
                if (e_UpdateAction == 0)
                {
                    // Add: the entries are appended, and the old row count is the index of the
                    // first new row. For example, 10 rows plus 2 new entries put the cursor on row
                    // 10.
                    PreviousSelectedRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
                    for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                    {
                        dataTreeGridView1.SourceDataTable.ImportRow(TMP_DataTable.Rows[i]);
                    }
                }
                else if (e_UpdateAction == 1)
                {
                    // Edit, first pass: this transaction's grid rows, in entry ID order, are
                    // deleted when the fresh read no longer contains their entry.
                    DataRow[] DelDataRows = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + e_IDValue + "'", "OA_EntriesID");
                    int CurrentRow = 0;
                    for (int i = 0; i < DelDataRows.Length; i++)
                    {
                        // CurrentRow passes the last found position as the start argument; both
                        // lists are ordered by OA_EntriesID.
                        int CurrentRow_Entries = MyORIS_Tools.FindInDataTable(TMP_DataTable, "OA_EntriesID", DelDataRows[i]["OA_EntriesID"].ToString(), CurrentRow, false);

                        if (CurrentRow_Entries == -1)   // if opposit line was removed
                        {
                            DelDataRows[i].Delete();
                        }
                        else
                        {
                            CurrentRow = CurrentRow_Entries;
                        }
                    }

                    // Second pass: all current grid rows in OA_EntriesID order. Rows just marked
                    // deleted are excluded, because Select returns current rows only.
                    DataRow[] UpdDataRows = dataTreeGridView1.SourceDataTable.Select("", "OA_EntriesID");

                    CurrentRow = 0;
                    for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                    {
                        // Each fresh entry found in the grid by ID has its values copied onto that
                        // row. CurrentRow carries the last match forward as the next search
                        // position.
                        int CurrentRow_Entries = MyORIS_Tools.FindIDInDataTable(UpdDataRows, "OA_EntriesID", MyORIS_Tools.GetIntValue(TMP_DataTable.Rows[i]["OA_EntriesID"].ToString()), ref CurrentRow);

                        if (CurrentRow_Entries != -1)
                        {
                            CurrentRow = CurrentRow_Entries;
                            MyORIS_Tools.CopyDataTableRow(TMP_DataTable, i, UpdDataRows[CurrentRow_Entries]);
                        }

                    }

                }
                // Commits the appended, deleted and copied rows, so they no longer carry a changed
                // state.
                dataTreeGridView1.SourceDataTable.AcceptChanges();

            }
            else
            { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); }

            TMP_Entries.Dispose();
            TMP_DataTable = null;
            // Recomputes the grid statistics before the saved cursor position is applied.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.CurrentRowIndex = PreviousSelectedRowIndex;
            dataTreeGridView1.CurrentColumnIndex = PreviousSelectedColumnIndex;
        }

        /// <summary>
        /// Delete.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Delete.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Delete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // The grid's own delete is always cancelled. On Yes, whole transactions with all their
            // entries are deleted, as the message states.
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all accounting and managerial entries!</T>\n\n<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n<T>Delete entries anyway?</T>", MyORIS_Interface, "JaldaDor"),
                MyVELVETRO_Tools.TranslateString("Delete entries.", MyORIS_Interface, "JaldaDor"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

                // Collects the distinct transaction IDs of the marked rows into TranIDs in order.
                // For example, rows of transactions 5, 5 and 8 give TranIDs 5, 8, 0 and a count of
                // 2.
                int transactionsCount = 0;
                int[] TranIDs = new int[e.RowsForDelete.Length];

                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int TranID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());
                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        // A zero slot marks the end of the filled part, so the ID is new and is
                        // stored there.
                        if (TranIDs[j] == 0)
                        {
                            TranIDs[j] = TranID;
                            transactionsCount++;
                            break;
                        }
                        else if (TranIDs[j] == TranID)
                        { break; }
                    }
                }

                // Progress counts distinct transactions, not marked rows.
                MyORIS_Interface.ProgressStart(transactionsCount, "");
                for (int i = 0; i < transactionsCount; i++)
                {
                    MyORIS_Interface.Progress(i);

                    if (TranIDs[i] == 0) { break; }

                    // Stops at the first failed delete after showing the error. Transactions
                    // deleted before it stay deleted and have already left the grid.
                    if (!MyTransaction.Delete(TranIDs[i], ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        break;
                    }
                    // Removes every grid row of the deleted transaction, including rows that were
                    // not marked.
                    deleteEntriesFromList(TranIDs[i].ToString());
                }
                MyORIS_Interface.ProgressFinish();
                dataTreeGridView1.RefreshStatistics();
            }
        }

        /// <summary>
        /// Removes all grid rows of one transaction by filtering on OA_TransactionsID as a quoted
        /// value, then commits so the rows leave the table.
        /// </summary>
        private void deleteEntriesFromList(String OA_TransactionsID)
        {
            DataRow[] DelDataRows = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'");
            foreach (DataRow dr in DelDataRows)
            {
                dr.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            //Parameters of this event: RowIndex, ColumnIndex
            //If event should be canceled, must return e.Cancel = True

            e.Cancel = true;

            // With no row (index below 0), the log form opens with transaction ID 0.
            int TransactionID = 0;
            if (e.RowIndex >= 0) { TransactionID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString()); }
            // The log shown is the OA_Transactions log of the row's transaction, not a log of the
            // entry itself.
            MyFormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", TransactionID, true);

            // Restores requested in the log form go to EventMaintRestoreLog.
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);

            // Owned by the form that GetParentForm returns for this form.
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        private void EventMaintRestoreLog(Object selder, BeforeFormRestoreLogArgs e)
        {
            // The handler is removed before it is added, so repeated restores keep one
            // subscription and GetRestoredRecord runs once per restore.
            MyJaldaDorToolsForLog.AfterRestoreLog -= new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorToolsForLog.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorToolsForLog.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs);
        }

        private void GetRestoredRecord(Object selder, AfterRestoreLogArgs e)
        {
            // A restored transaction is treated as new: its entries are appended with action 0.
            RefreshTransactionRecords(0, e.IDValue.ToString());
        }

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // Asks whether to export transactions or entries. A dialog not closed with OK cancels
            // the export.
            FormChooseTransactionsOrEntries MyForm = new FormChooseTransactionsOrEntries(MyORIS_Interface);

            if (MyForm.ShowDialog() != DialogResult.OK)
            {
                e.Cancel = true;
            }

            // Stored for BeforeStartExport, where 0 means transactions.
            ExportTansactionOrEntries = MyForm.ExportType;

            // The visible-columns option applies only to the entry export, so it is hidden for
            // type 0.
            if (ExportTansactionOrEntries == 0)
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;
            }
            else
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = true;
            }

        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            if (ExportTansactionOrEntries == 0)
            {
                // Stop exporting
                e.Cancel = true;

                // Export OA_Transaction table instead
                DataTable TMP_TableRows = new DataTable();
                // The selected rows as a table; their transaction IDs are collected from it.
                TMP_TableRows = dataTreeGridView1.GetDataTableBySelectedRows();
                // This local Transaction hides the MyTransaction field inside this method.
                Transaction MyTransaction = new Transaction();

                String TMP_Filter = Filter;
                // For selected records only, the filter lists the transaction IDs of the selected
                // rows, for example IDFieldName IN (3,7).
                if (e.ExportSelectedRecords)
                {
                    // Get data table by Selected transactions ID
                    TMP_Filter = MyTransaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP_TableRows, MyTransaction.IDFieldName, false) + ")";
                }
                else
                {
                    // For all records, the filter picks the transactions whose ID appears in the
                    // entries view under the current Filter. In the compact edition the view's SQL
                    // is read from OA_Views and inlined as a derived table named ViewOA_Entries.
                    if (ActiveDatabase.isDBCompactEdition)
                    {
                        String ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_Entries'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                        // GlueWHERE(Filter) supplies the WHERE part of the subquery from the
                        // current Filter.
                        TMP_Filter = MyTransaction.IDFieldName + " IN (SELECT " + MyTransaction.IDFieldName + " FROM (" + ViewDeclaration + ") AS [ViewOA_Entries] " + MyORIS_Tools.GlueWHERE(Filter) + ")";
                    }
                    else
                    {
                        // Get table bny filter
                        TMP_Filter = MyTransaction.IDFieldName + " IN (SELECT [OA_TransactionsID] FROM [ViewOA_Entries] " + MyORIS_Tools.GlueWHERE(Filter) + ")";
                    }
                }

                DataTable TMP_DataTable = new DataTable();
                GalmeBex.DPCCstruct TMP_DPCC = new GalmeBex.DPCCstruct();
                OA_BusinessObject.Tools TMP = new OA_BusinessObject.Tools();
                // Wide range: from one second after the database start date to one day after the
                // end of the full period, so the date range does not narrow the ID filter.
                TMP_DPCC.DiapazonStartDate = TMP.GetStartDate(ActiveDatabase).AddSeconds(1);
                TMP_DPCC.DiapazonEndDate = TMP.FullPeriodEnd(ActiveDatabase).AddDays(1);
                // On a failed read the error is shown and no file is written.
                if (!MyTransaction.ListFillData(ActiveDatabase, ref TMP_DataTable, TMP_DPCC, 0, TMP_Filter, "", true, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                ClassTransactionstImport MyTableDefs = new ClassTransactionstImport();
                VELVETRO.ExportData MyExportData = new VELVETRO.ExportData();

                // Equivalent column captions in table 1 of the data set are renamed for the
                // registered currencies before export.
                MyVELVETRO_Tools.ChangeEquivalentColumns(MyTransaction.ListDataSet.Tables[1], MyORIS_Interface, ActiveDatabase.RegisterCurrencies);
                // Writes the whole transaction data set using the column names
                // ClassTransactionstImport uses for import. The hyperlink flag from the dialog is
                // passed twice.
                if (!MyExportData.ExportDataSet(MyORIS_Interface, MyTransaction.ListDataSet, e.ExportType, e.ExportFilePathAndName, MyTableDefs.GetColumnNamesForImport(ActiveDatabase), true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, MyTransaction.IDFieldName, "", this.GetType().Namespace))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
            }
            else
            {
                // Entries export: only the equivalent columns of the grid's export table are
                // renamed, and the grid then exports it itself.
                MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyORIS_Interface, ActiveDatabase.RegisterCurrencies);
            }

        }

        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {

            /*
            FormChooseOperationsOrTransactions please se code in "dataTreeGridView1_ImporFormOKClick"
            */

        }

        /// <summary>
        /// Escape closes the form, Enter chooses (not in MDI mode).
        /// </summary>
        private void FormEntries_KeyDown(object sender, KeyEventArgs e)
        {
            // Ignores keys in MDI mode. KeyPreview is on, so the form sees keys before the focused
            // control does.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }

            // Escape and Enter act only when DetectFocusOnFormControll returns true for this form.
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if ((e.KeyCode == Keys.Enter) && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter takes the same path as the OK button, including the alarm when nothing is
                // selected.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Period, currency, cost centre or cost unit changed. Saves it (in MDI mode) and refreshes grid.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // In MDI mode the new period XML is saved under the key Init reads. The grid refresh
            // then reloads, and this form's RefreshGrid takes the period from oucdpcc1.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Remembers constructed sort string.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stores the sort. The reload happens through the grid refresh, and FormClosing
            // saves the value.
            SORT_String = e.SortResult;
        }

        #endregion DataTreGridView programed logic (form events)

        #region SetStyle ------------------------------

        /// <summary>
        /// Formateting data grid cells (styles, colors, images).
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Any exception while formatting is swallowed, so a missing column or a bad value
            // leaves the cell with its default look.
            try
            {
                // e.RowIndex is used directly as an index into SourceDataTable, so the grid rows
                // must be in the same order as the table rows.
                DataRow TMP_DataReadRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                // Nonbalance account calculation
                Color NonbalanceAccountColor;
                // Rows of non-balance accounts get a grey back colour in every column and skip the
                // main-entry colouring.
                if (TMP_DataReadRow["Account nonbalance"].ToString() == "True")
                {
                    NonbalanceAccountColor = Color.FromArgb(230, 230, 230);
                    if (e.CellStyle.BackColor != NonbalanceAccountColor)
                    {
                        e.CellStyle.BackColor = NonbalanceAccountColor;
                    }
                }
                else

                    // Colors only if account is balance
                    switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                    {
                        // System information
                        case "Debit amount":
                        // Amount, rate, equivalent, quantity, stock, calculation type, document
                        // and commitment columns keep the grid's colours. All other columns show
                        // whether the entry is a main entry.
                        case "Credit amount":
                        case "Is rate fixed":
                        case "Rate":
                        case "Rate2":
                        case "Debit equivalent":
                        case "Credit equivalent":
                        case "Debit equivalent2":
                        case "Credit equivalent2":
                        case "Debit quantity":
                        case "Credit quantity":
                        case "Debit stock":
                        case "Credit stock":
                        case "Debit stock available":
                        case "Credit stock available":
                        case "Amount calculation type":
                        case "Related document number":
                        case "Commitment cost unit code":
                        case "Commitment cost unit":
                            break;

                        default:
                            // Main entries get NominalColor (255, 255, 192), other entries white.
                            // The colour is assigned only when it differs from the current one.
                            if (TMP_DataReadRow["Main entry"].ToString() == "True")
                            {
                                if (e.CellStyle.BackColor != NominalColor)
                                {
                                    e.CellStyle.BackColor = NominalColor;
                                }
                            }
                            else
                            {
                                if (e.CellStyle.BackColor != Color.White)
                                {
                                    e.CellStyle.BackColor = Color.White;
                                }
                            }

                            break;
                    }


                // This second switch runs for balance and non-balance rows alike and sets icons,
                // fore colours and account back colours.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Delay":
                        // A null or false value leaves the cell unchanged, and true shows the
                        // Delay image. bool.Parse throws on other text, which the outer catch
                        // absorbs.
                        if ((!Object.ReferenceEquals(TMP_DataReadRow[e.ColumnIndex], System.DBNull.Value)) && bool.Parse(TMP_DataReadRow[e.ColumnIndex].ToString()))
                        {
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        }
                        break;

                    case "Documental confirm":
                        try
                        {
                            // Shows the confirm image or an empty image. Parse errors are caught
                            // here and leave the value unchanged.
                            if ((!Object.ReferenceEquals(TMP_DataReadRow[e.ColumnIndex], System.DBNull.Value)) && bool.Parse(TMP_DataReadRow[e.ColumnIndex].ToString()))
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
                        break;

                    case "Account":
                        // Account color and icon - acording account type
                        switch (TMP_DataReadRow["Account category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                e.Value = JaldaDor.Properties.Resources.EmptyImage;
                                break;
                            case "1":
                                if (TMP_DataReadRow["Item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (TMP_DataReadRow["Item type"].ToString() == "1")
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
                                if (TMP_DataReadRow["Is person"].ToString() == "True")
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

                        // correspondent account
                        if (!Object.ReferenceEquals(TMP_DataReadRow["Account back color"], System.DBNull.Value))
                        {
                            e.CellStyle.BackColor = Color.FromArgb(Int32.Parse(TMP_DataReadRow["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        break;

                    case "Correspondent account":
                        // correspondent account
                        if (Object.ReferenceEquals(TMP_DataReadRow["Correspondent account back color"], System.DBNull.Value)) { break; }
                        e.CellStyle.BackColor = Color.FromArgb(Int32.Parse(TMP_DataReadRow["Correspondent account back color"].ToString()));
                        e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        break;

                    case "Transaction type":
                        try
                        {
                            // An ID of 0 or less means there is no type. Otherwise the image row
                            // is found in TransactionTypesDT and drawn only if the cell is a
                            // TextBoxAndImageCell; failures are ignored.
                            int TransactionTypeID = MyORIS_Tools.GetIntValue(TMP_DataReadRow["OA_TransactionTypesID"].ToString());
                            if (TransactionTypeID > 0)
                            {
                                int TransactionTypeRow = MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionTypeID.ToString(), 0, false);
                                if (TransactionTypeRow != -1)
                                {
                                    VELVETRO.TextBoxAndImageCell imgCell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                    if (imgCell != null)
                                    {
                                        imgCell.Image = MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[TransactionTypeRow]["Image"]);
                                    }
                                }
                            }
                        }
                        catch { }
                        break;
                }

            }
            catch { }
        }

        /// <summary>
        /// Save calculated style.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves the style at once only when the grid reports it as new. FormClosing saves the
            // style again in any case.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The period control's summary text becomes the print header, so the printout shows
            // the period used for the rows.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Call form options.
        /// </summary>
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

        #endregion Setstyle

        #region ---------- Miscelenious and additional buttons -----------------

        /// <summary>
        /// Fill <see cref="GalmeBex.DPCCstruct" /> with data on "DrillDown" button event
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Gives the grid the period that oucdpcc1 currently shows, not the struct of the last
            // read.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// Fill <see cref="GalmeBex.DPCCstruct" /> with data on "Misceleious" button event
        /// </summary>
        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // Same struct as for drill down, taken from the control at click time.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of -1 asks for a full refresh. It is invoked onto the grid's thread
            // when the event comes from another thread.
            if (e.ReturnValue.Trim() == "-1") // Notified about changes in recrod with currentr ID value - full refresh (i the form)
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        // Full RErfresh
                        dataTreeGridView1.RefreshGrid();
                    }));
                }

                return;
            }

            // Otherwise ReturnValue is a comma list of entry IDs, read with the current period.
            // For example, "4,9" gives the filter IDFieldName IN (4,9).
            OA_BusinessObject.Entries ForSyncronization = new OA_BusinessObject.Entries();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName
                + " IN (" + e.ReturnValue + ")", "", false);
            // Returns when ShowErrorMessage reports that the read left errors to show.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            { return; }

            // Row count
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }

            // On the grid's thread, each returned ID's record is synchronised into the grid table,
            // and the grid is then repainted.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable TargetTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TargetTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        #endregion Miscelenious

        #region Paste/Copy/Additional logic ------------

        private void SetFlags()
        {
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the split button opens its drop-down, the same as a
            // click on the arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }


        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Copying selected transactions data to clipboard in "CopyForEntriesFormat" format.
        /// </summary>
        private void CopyToClipboard()
        {
            // Copies whole transactions, not just the selected entries: the selected rows only
            // supply the transaction IDs.
            DataTable TMP_TableRows = new DataTable();
            TMP_TableRows = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.Transaction TMP_Transaction = new OA_BusinessObject.Transaction();

            String TMP_Filter = Filter;
            // Get data table by Selected transactions ID
            TMP_Filter = TMP_Transaction.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP_TableRows, TMP_Transaction.IDFieldName, false) + ")";

            DataTable TMP_DataTable = new DataTable();
            GalmeBex.DPCCstruct TMP_DPCC = new GalmeBex.DPCCstruct();
            OA_BusinessObject.Tools TMP = new OA_BusinessObject.Tools();
            // Same wide period as the transaction export, so the dates do not narrow the ID list.
            TMP_DPCC.DiapazonStartDate = TMP.GetStartDate(ActiveDatabase).AddSeconds(1);
            TMP_DPCC.DiapazonEndDate = TMP.FullPeriodEnd(ActiveDatabase).AddDays(1);
            if (!TMP_Transaction.ListFillData(ActiveDatabase, ref TMP_DataTable, TMP_DPCC, 0, TMP_Filter, "", true, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // The complete data set of the transaction list goes to the clipboard under the format
            // name System.Data.DataSet.
            System.Data.DataSet TMP_DataSet = TMP_Transaction.ListDataSet;

            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMP_DataSet));
        }

        /// <summary>
        /// Pusting data from clipboard. Importind date in "CopyForEntriesFormat" format.
        /// </summary>
        private void PasteFromClipboard()
        {
            // Imports transactions with an empty path and insert enabled. If ImportData returns
            // false, the grid is left unchanged.
            ClassTransactionstImport DataResult = new ClassTransactionstImport();
            if (!DataResult.ImportData(ActiveDatabase, MyORIS_Interface, (VELVETRO.ExportTypeENUM)16, "", true,
                Assembly.GetExecutingAssembly().FullName, "FormEntries"))
            { DataResult.DataTableForImport = null; return; }

            // If not all rows wos inserted, shows result.
            if ((MyORIS_Tools.FindInDataTable(DataResult.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1))
            {
                Form tmpFormImportResult = new VELVETRO.FormFormImportResult(DataResult.DataTableForImport, MyORIS_Interface,
                    dataTreeGridView1, MyTransaction.IDFieldName, true);
                tmpFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                tmpFormImportResult.Show();
            }

            // Update Datatable
            int CurrentCell = dataTreeGridView1.CurrentColumnIndex;
            // The row count before appending is the index of the first pasted row, where the
            // cursor goes afterwards.
            int RowCount = dataTreeGridView1.SourceDataTable.Rows.Count;

            OA_BusinessObject.Entries TMP_Entries = new OA_BusinessObject.Entries();
            DataTable TMP_DataTable = new DataTable();
            GalmeBex.DPCCstruct TMP_DPCC = new GalmeBex.DPCCstruct();
            OA_BusinessObject.OperPeriods OperPeriodsClass = new OA_BusinessObject.OperPeriods();
            OA_BusinessObject.Tools TMP = new OA_BusinessObject.Tools();
            // Reads from the start of the full period to a fixed far end date, so pasted
            // transactions are found whatever their date.
            TMP_DPCC.DiapazonStartDate = TMP.FullPeriodStart(ActiveDatabase);
            TMP_DPCC.DiapazonEndDate = new DateTime(2099, 1, 1);

            int TMP_Count = 0;
            foreach (DataRow dr in DataResult.DataTableForImport.Tables[0].Rows)
            {
                // The progress index advances once per imported transaction row.
                MyORIS_Interface.Progress(TMP_Count);
                TMP_Count++;

                // NEW
                if (MyORIS_Tools.GetBooleanValue(dr["OA_ImportSucceeded"].ToString())
                    && MyEntries.ListFillData(ActiveDatabase, ref TMP_DataTable, TMP_DPCC, 0, "[ViewOA_Entries].[OA_TransactionsID]=" + dr["OA_TransactionsID"].ToString(), SORT_String, ReadStartBalanceRecords))
                {
                    // For each successfully imported transaction, all of its entries are read and
                    // appended as new rows. Failed rows add nothing.
                    for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                    {
                        // New rows take the grid table's schema, are filled by copying and are
                        // then added.
                        DataRow TMP_DataRow = dataTreeGridView1.SourceDataTable.NewRow();
                        DataRow ReadRow = TMP_DataTable.Rows[i];
                        MyORIS_Tools.CopyDataTableRow(TMP_DataTable, i, TMP_DataRow);
                        dataTreeGridView1.SourceDataTable.Rows.Add(TMP_DataRow);
                    }
                }
            }

            // Statistics and cursor are updated, then any errors gathered during the reads are
            // shown.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(CurrentCell, RowCount);
            MyORIS_Interface.ProgressFinish();
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase);
        }



        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // A copy from the grid runs the transaction copy; e is left unchanged.
            CopyToClipboard();
        }

        /// <summary>
        /// Changing button name, OnCopy, onPaste etc logic is the same with <see cref="MyVELVETRO.FormBaseBasic" /> form!
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // A paste from the grid runs the transaction paste; e is left unchanged.
            PasteFromClipboard();
        }

        /// <summary>
        /// Duplicate current record.
        /// </summary>
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Duplicate current record.
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Changing progress bar properties. ProgressStart - OnBeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // before each delete event event parameters e.RowsForDelete.Lenght = 0. 
            // So to start progress bar this parameter is not used
            if (e.IsProgressStart)
            {
                // Progress starts only when the grid flags the first step, with the number of rows
                // to delete.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Changing progress bar properties. ProgressStart - OnBeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void ShowAttach()
        {
            int OA_TransactionsID = 0;

            // With no current row, nothing opens.
            if (dataTreeGridView1.CurrentRowIndex == -1) { return; }

            // Documents are attached to the transaction of the current row, not to the entry.
            OA_TransactionsID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());

            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, OA_TransactionsID);
            // The form is modal, so the refresh below runs after it closes. Action 1 copies the
            // transaction's fresh values onto its grid rows.
            MyFormBinaryDocuments.ShowDialog();
            RefreshTransactionRecords(1, OA_TransactionsID.ToString());
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Imports the chosen file; if ImportData fails, nothing else happens. On success the
            // result form always opens, whereas paste opens it only when some rows failed.
            ClassTransactionstImport DataResult = new ClassTransactionstImport();
            if (!DataResult.ImportData(ActiveDatabase, MyORIS_Interface, e.ImportType,
                e.ImportFilePathAndName, e.InsertImportedRecords, Assembly.GetExecutingAssembly().FullName, ""))
            { DataResult.DataTableForImport = null; return; }
            {
                Form MyFormFormImportResult = new FormFormImportResult(DataResult.DataTableForImport, MyORIS_Interface,
                    dataTreeGridView1, MyTransaction.IDFieldName, true, DataResult.ColumnNamesForImport);
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();

                // Update Datatable
                int CurrentCell = dataTreeGridView1.CurrentColumnIndex;
                // Row count before the update. SetCurrentCell later moves the cursor to this
                // index.
                int RowCount = dataTreeGridView1.SourceDataTable.Rows.Count;
                OA_BusinessObject.Entries TMP_Entries = new OA_BusinessObject.Entries();
                DataTable TMP_DataTable = new DataTable();
                GalmeBex.DPCCstruct TMP_DPCC = new GalmeBex.DPCCstruct();
                OA_BusinessObject.OperPeriods OperPeriodsClass = new OA_BusinessObject.OperPeriods();
                OA_BusinessObject.Tools TMP = new OA_BusinessObject.Tools();
                // Same wide period as paste, so imported transactions are found whatever their
                // date.
                TMP_DPCC.DiapazonStartDate = TMP.FullPeriodStart(ActiveDatabase);
                TMP_DPCC.DiapazonEndDate = new DateTime(2099, 1, 1);

                int TMP_Count = 0;
                foreach (DataRow dr in DataResult.DataTableForImport.Tables[0].Rows)
                {
                    MyORIS_Interface.Progress(TMP_Count);
                    TMP_Count++;

                    // NEW
                    if (MyEntries.ListFillData(ActiveDatabase, ref TMP_DataTable, TMP_DPCC, 0, "[ViewOA_Entries].[OA_TransactionsID]=" + dr["OA_TransactionsID"].ToString(), SORT_String, ReadStartBalanceRecords))
                        for (int i = 0; i < TMP_DataTable.Rows.Count; i++)
                        {
                            DataRow ReadRow = TMP_DataTable.Rows[i];
                            // Every result row is read, whatever its OA_ImportSucceeded value.
                            // Insert mode appends entries whose ID is not in the grid yet; update
                            // mode copies values onto rows already shown and skips the rest.
                            if (e.InsertImportedRecords)
                            {
                                // NEW record - insert
                                int TMP_Result = MyORIS_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_EntriesID", TMP_DataTable.Rows[i]["OA_EntriesID"].ToString(), 0, false);
                                if (TMP_Result == -1)
                                {
                                    DataRow TMP_DataRow = dataTreeGridView1.SourceDataTable.NewRow();
                                    MyORIS_Tools.CopyDataTableRow(TMP_DataTable, i, TMP_DataRow);
                                    dataTreeGridView1.SourceDataTable.Rows.Add(TMP_DataRow);
                                }
                            }
                            else
                            {
                                int RowFoundIndex = MyORIS_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_EntriesID", TMP_DataTable.Rows[i]["OA_EntriesID"].ToString(), 0, false);
                                if (RowFoundIndex != -1)
                                {
                                    // Copies the fresh values over the found grid row in place.
                                    MyORIS_Tools.CopyDataTableRow(ref TMP_DataTable, i, dataTreeGridView1.SourceDataTable, RowFoundIndex);
                                }
                            }
                        }
                }


                // Repaint, statistics, cursor, progress end and error display run in this order
                // once all rows are handled.
                dataTreeGridView1.Refresh();
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCurrentCell(CurrentCell, RowCount);
                MyORIS_Interface.ProgressFinish();
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase);
            }

        }

        #endregion Paste/Copy


        private void toolStripSplitGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container if one exists, then the base form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: every menu item and tool button starts disabled, and the menu strip and
        /// the three tool strips start hidden. Init shows the strips in selection mode and hands
        /// them and the Tools menu to the grid. The grid's events are wired here to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEntries));
            this.buttonClose = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonGroup = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(424, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 22;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(521, 24);
            this.menuStrip1.TabIndex = 24;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.duplicateToolStripMenuItem,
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
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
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
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateToolStripMenuItem.Image")));
            this.duplicateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate record";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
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
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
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
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.groupToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator4,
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
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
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
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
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
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // groupToolStripMenuItem
            // 
            this.groupToolStripMenuItem.Enabled = false;
            this.groupToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Group;
            this.groupToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            this.groupToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.groupToolStripMenuItem.Text = "Grouping";
            this.groupToolStripMenuItem.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.AttachtoolStripMenuItem.Click += new System.EventHandler(this.AttachtoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonDuplicate,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(179, 25);
            this.toolStripAction.TabIndex = 25;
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
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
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
            // toolStripButtonDuplicate
            // 
            this.toolStripButtonDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDuplicate.Enabled = false;
            this.toolStripButtonDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDuplicate.Image")));
            this.toolStripButtonDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDuplicate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDuplicate.Name = "toolStripButtonDuplicate";
            this.toolStripButtonDuplicate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDuplicate.Text = "Duplicate record - Ctrl+F2";
            this.toolStripButtonDuplicate.Click += new System.EventHandler(this.toolStripButtonDuplicate_Click);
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
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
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
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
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
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.AutoSize = false;
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonGroup,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(130, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(360, 25);
            this.toolStripTools.TabIndex = 26;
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
            this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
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
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonGroup
            // 
            this.toolStripButtonGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGroup.Enabled = false;
            this.toolStripButtonGroup.Image = global::JaldaDor.Properties.Resources.Group;
            this.toolStripButtonGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGroup.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonGroup.Name = "toolStripButtonGroup";
            this.toolStripButtonGroup.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonGroup.Text = "Grouping";
            this.toolStripButtonGroup.ButtonClick += new System.EventHandler(this.toolStripSplitGroup_ButtonClick);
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
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.Click += new System.EventHandler(this.toolStripButtonAttach_Click);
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
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 28;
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
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(323, 389);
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
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(0, 0);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(518, 56);
            this.oucdpcc1.TabIndex = 27;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new VELVETRO.OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(2, 59);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(515, 327);
            this.dataTreeGridView1.TabIndex = 23;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.BeforeExport += new VELVETRO.BeforeExportEventHandler(this.dataTreeGridView1_BeforeExport);
            this.dataTreeGridView1.BeforeImport += new VELVETRO.BeforeImportEventHandler(this.dataTreeGridView1_BeforeImport);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeCopy += new VELVETRO.BeforeCopyEventHandler(this.dataTreeGridView1_BeforeCopy);
            this.dataTreeGridView1.BeforePaste += new VELVETRO.BeforePasteEventHandler(this.dataTreeGridView1_BeforePaste);
            this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
            this.dataTreeGridView1.BeforeShowAttach += new VELVETRO.BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.BeforePrint += new VELVETRO.BeforePrintEventHandler(this.dataTreeGridView1_BeforePrint);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.DrillDownButtonClick += new VELVETRO.DrillDownButtonClickEventHandler(this.dataTreeGridView1_DrillDownButtonClick);
            this.dataTreeGridView1.MisceleniousButtonClick += new VELVETRO.MisceleniousButtonClickEventHandler(this.dataTreeGridView1_MisceleniousButtonClick);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // FormEntries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 414);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.oucdpcc1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormEntries";
            this.Text = "Entries";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEntries_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEntries_FormClosed);
            this.Load += new System.EventHandler(this.FormEntries_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEntries_KeyDown);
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
        /// The grid whose SourceDataTable holds the entries; every handler reads and patches rows
        /// through it.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Choose button, hidden in MDI mode and when ShowChooseButton is false.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Hidden by the designer. Its Tools menu item is passed to the grid in Init.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// Action strip laid out first in selection mode; the other two strips are placed after its
        /// width.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        /// <summary>
        /// Period, currency, cost centre and cost unit control. Its MyDPCCstruct is the live period
        /// used by reloads, drill down and the print header.
        /// </summary>
        private VELVETRO.OUCDPCC oucdpcc1;
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDuplicate;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonGroup;
        private System.Windows.Forms.ToolStripMenuItem groupToolStripMenuItem;

        #endregion
    }
}
