/*
 * Lists budget transactions in a grid for the period, cost centre and budget picked in the
 * oucdpcc1 control, either as an MDI worksheet or as a selection dialog that hands chosen IDs back
 * to its caller. The constructors store the database, interface and mode, then Init restores saved
 * settings, fills DataTable through BudgetTransaction.ListFillData and binds it to
 * dataTreeGridView1. Most of the grid's Before* events are cancelled and handled here: inserts,
 * duplicates and updates open FormBudgetTransactionUpdate, deletes go through
 * BudgetTransaction.Delete, and export and copy reload records with full detail. After an edit,
 * import, paste, attachment or log restore, only the affected rows are re-synchronised by ID
 * instead of reloading the whole list. The fields FilterXML, Filter and SORT_String are shared by
 * every reload, export and copy, and FormClosing writes them back under the keys Init reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;

using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;


namespace JaldaDor
{
    /// <summary>
    /// Carries the chosen IDs and whether Choose was pressed back to the caller.
    /// </summary>
    public delegate void GetBudgetTransactionIDEventHandler(object selder, GetBudgetTransactionIDEventArgs e);

    /// <summary>
    /// Lists budget transactions within the chosen period, cost centre and budget. In worksheet
    /// mode filter, sort and period are saved between sessions.
    /// </summary>
    public class FormBudgetTransactions : System.Windows.Forms.Form, TranslateMDI
    {
        /// <summary>
        /// Copied from the import helper in Init and then passed to the grid, to the export and to
        /// both import result forms, so every one of them works with the same column list.
        /// </summary>
        string[] ColumnNamesForImport;

        /// <summary>
        /// Raised once from FormClosing with SelectedIDs and OKClicked. A caller that opened the
        /// form modelessly reads its choice from this event.
        /// </summary>
        public event GetBudgetTransactionIDEventHandler GetBudgetTransactionID;
        protected virtual void OnGetBudgetTransactionID(GetBudgetTransactionIDEventArgs e)
        {
            // With no handler attached nothing is raised, and the close goes on without reporting
            // a result.
            if (GetBudgetTransactionID != null) GetBudgetTransactionID(this, e);
        }

        /// <summary>
        /// Handed unchanged to SetDataSourse together with the tool strips and the Tools menu; this
        /// form never reads it itself.
        /// </summary>
        private string TaskMenuGUID = "F528B934-F7E1-4A2B-92DC-F108852C3239";
        /// <summary>
        /// FilterXML is the filter in the form the grid and the settings store keep, and Filter is
        /// the WHERE text derived from it by GetWHERE_From_FilterXML. The two are always updated
        /// together, in Init and in AfterConstructFilter.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Passed to every list load and saved on close. AfterConstructSort replaces it when the
        /// user sorts.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";

        /// <summary>
        /// Becomes true only in buttonOK_Click, after at least one row was selected, so every other
        /// way of closing reports false.
        /// </summary>
        private bool OKClicked = false;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// Supplies IDFieldName, ViewName, loading, single-row synchronisation and deletion for the
        /// whole form. It is disposed in FormClosed.
        /// </summary>
        private BudgetTransaction MyBudgetTransaction = new BudgetTransaction();

        /// <summary>
        /// Used only in Init, to parse the saved global period so that its two dates can be copied
        /// into MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        private ClassBudgetTransactionstImport MyClassBudgetTransactionstImport = new ClassBudgetTransactionstImport();
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Replaced on every RefreshGrid and handed back to the grid through the event arguments.
        /// The grid itself works on SourceDataTable.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Holds the Image and OA_TransactionTypesID pairs loaded once in Init. CellFormatting
        /// looks icons up in it by ID.
        /// </summary>
        private System.Data.DataTable TransactionTypesDT = new System.Data.DataTable();

        private string DBName = "";
        private DataBase ActiveDatabase = null;
        /// <summary>
        /// Set by TranslateMDIForm. Load needs it for the type labels, and BeforeDelete uses its
        /// BaseName when it reports an error.
        /// </summary>
        private System.Resources.ResourceManager LocRM = null;
        /// <summary>
        /// The first constructor never sets this, so it stays false there. A non-MDI form opened
        /// that way hides both buttons and ignores Return.
        /// </summary>
        private bool ShowChooseButton = false;
        private bool isDBCompactEdition = false;
        /// <summary>
        /// Comma-separated IDs, for example "12,15". On input they are the rows to preselect; after
        /// Choose they are the result.
        /// </summary>
        public string SelectedIDs = "";
        private DORVOTRO_Interface MyORIS_Interface = null;
        private OAFormShowModeENUM OAFormShowMode = OAFormShowModeENUM.MDIChildForm;
        /// <summary>
        /// Holds the ID of the last selected row after Choose; with several rows selected, the
        /// earlier IDs appear only in SelectedIDs.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// The working period and cost centre and budget selection. Init and RefreshGrid replace it
        /// with the struct held by oucdpcc1.
        /// </summary>
        public DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Three translated labels, indexed by budget transaction type 0 to 2, filled in Load.
        /// </summary>
        string[] BudgetTransactionType = new string[3];

        private IContainer components;
        /// <summary>
        /// Most commands of the form end in a call on this grid, or come back from it as one of the
        /// events wired in InitializeComponent.
        /// </summary>
        private DataTreeGridView dataTreeGridView1;
        private Button buttonClose;
        private Button buttonOK;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripButton toolStripButtonImport;
        private ToolStripMenuItem importToolStripMenuItem;
        /// <summary>
        /// The period control is the source of MyDPCCstruct, and it raises OUCCDPCCChanged whenever
        /// the user changes the selection.
        /// </summary>
        private OUCDPCC oucdpcc1;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripButton toolStripButtonDuplicate;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;

        /// <summary>
        /// Worksheet constructor. No period, filter or sort is passed, so in MDIChildForm mode Init
        /// takes all three from the saved settings.
        /// </summary>
        public FormBudgetTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // The fields are set before InitializeComponent and Init because Init reads them, for
            // example DBName to build every settings key.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyORIS_Interface = pORIS_Interface;

            // Must run before Init, which positions, sizes and configures the controls that are
            // created here.
            InitializeComponent();
            ShowInTaskbar = false;


            try
            {
                Init();
            }
            catch (Exception e11)
            {
                // Errors during start-up are logged rather than thrown, so the form still opens
                // and the error list reports them.
                ActiveDatabase.ErrorAdd(-1, "Error!", e11.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }



        /// <summary>
        /// Selection-mode constructor. The caller supplies period, preselected IDs, filter XML and
        /// sort, and reads SelectedIDs or the GetBudgetTransactionID event afterwards.
        /// </summary>
        public FormBudgetTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same assignment order as the worksheet constructor, plus the caller's selection
            // arguments.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // Kept as given in selection mode. Init only replaces its dates when the start date is
            // DateTime.MinValue.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            ShowInTaskbar = false;
            // InitializeComponent does not set Owner, so at this point the form is still unowned
            // and this branch turns ShowInTaskbar on.
            if (Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;


            try
            {
                Init();
            }
            catch (Exception e11)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e11.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Runs once from either constructor. Steps in order: layout for the mode, period, tabs,
        /// grid flags, filter and sort, data load, binding, type images, translation, then cursor
        /// reset and error display.
        /// </summary>
        void Init()
        {
            // Worksheet branch: there are no choose buttons, and the period comes from saved
            // settings.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clearing the designer minimum of 500x452 lets the MDI child be resized freely.
                MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The hidden OK and Close buttons free their row, so the grid grows by one button
                // height.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;


                // Worksheet mode restores the last period, cost centre and budget chosen for this
                // form and database. When SetGlobalPeriod is on, which is the default, only the
                // dates are then replaced by the global period.
                string StrTMP = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                // The control parses the saved XML into its own struct, and that struct is then
                // taken over as the form's working copy.
                oucdpcc1.SetXML_ToDPCCstruct(StrTMP);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // The setting is read as a string with "true" as the default and turned into a
                // bool by GetBooleanValue.
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                if (SetGlobalPeriod)
                {
                    StrTMP = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(StrTMP);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                // Minimising is turned off for the non-MDI modes.
                MinimizeBox = false;

                // In worksheet mode the three strips keep the Visible = false set in the designer.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                // With AutoSize off the strips keep their designer widths of 179 and 322, so
                // toolStripTools is placed at x 179 and toolStripMiscellaneous at x 501.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Toolstrips are placed left to right. The period control sits below the action
                // strip and the grid sits below the period control, so each position depends on
                // the one set before it.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // With the designer heights of 25 for the strip and 60 for the period control, the
                // control lands at y 25 and the grid at y 85.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without the choose buttons the grid reaches down over their area. With them
                    // it stops 2 pixels above buttonOK.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttonOK at its designer y of 389 this gives 389 − 25 − 60 − 2 = 302.
                    // Without the buttons the other branch adds the button height of 24, which
                    // gives 326.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }


            // When no start date was restored or passed in, the range runs from the full-period
            // start to 1 January of the following year. For example, a start of 2023-03-01 gives
            // an end of 2024-01-01.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyJaldaDorTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // Taken before the grid is bound, because the grid needs the column list through
            // ColumnNamesForImportDim.
            ColumnNamesForImport = MyClassBudgetTransactionstImport.ColumnNamesForImport;

            // INIT_MyDPCCstruct must run before SetStructToRichText, so that the summary text
            // reflects the tabs and options set there.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();


            // These flags switch the grid commands on. Insert, update, delete, copy, paste,
            // export, log and attach are then cancelled or taken over by the Before* handlers
            // below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.EnableQuickSearch = true; //for Enable Find QUICK FILTER
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;


            // Sorting and filtering results come back through AfterConstructSort and
            // AfterConstructFilter, which update SORT_String, FilterXML and Filter.
            dataTreeGridView1.EnableSort = true;

            dataTreeGridView1.EnableFilter = true;

            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;


            // DrillDownButtonClick supplies the current period struct for drill-down.
            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;


            // The filter is kept as XML and Filter holds the WHERE clause derived from it. In
            // selection mode the caller's pFilter_String is treated as filter XML.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                // Example: for a database named Demo the key is "FormBudgetTransactions/Demo", the
                // same key FormClosing writes to.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In selection mode the caller's pFilter_String is stored as the filter XML and
                // the WHERE text is derived from it.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort passed by the caller wins. The saved selection-mode sort is used only
                // when none was given. Its key has no slash between "Selection" and the database
                // name and must match the key written in FormClosing.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            //Fill data table
            if (!MyBudgetTransaction.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, SORT_String, false))
            {
                // A failed load is reported, but Init goes on and binds whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            // Repeats the hyperlink flag and hands over the import column list right before
            // binding.
            dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // The grid translates its texts with this DLL's namespace.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace; //Namespace of current DLL

            // Binding happens after the load, so the grid starts with the rows, filter XML and
            // sort that Init has just resolved.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBudgetTransaction.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
             toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // These transaction type images are looked up by ID in CellFormatting for the
            // "Transaction type" column.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]",
            TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            // Sets LocRM, which Load needs later for the type labels.
            TranslateMDIForm();


            // Undoes whichever wait cursor the mode branch at the top of Init set.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;
            // Shows any errors collected during Init, including those from the grid set-up and the
            // type-image query.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }






        /// <summary>
        /// Turns on only the date range, cost centre and budget tabs, and switches every optional
        /// checkbox off. The struct is then passed by ref to InitOUCDPCC, so the control can adjust
        /// it.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowPurchasePlanTab = false;
            MyDPCCstruct.ShowBudgetTab = true;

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

            // ActiveDatabase and MyORIS_Interface must already be set, which both constructors do
            // before Init.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }






        /// <summary>
        /// DataTable is cleared and then refilled by ListRefresh through ref, using the period and
        /// filters currently set in the period control.
        /// </summary>
        void RefreshGrid()
        {
            // The field is cleared before the ref call, so after the call it holds only what
            // ListRefresh assigned.
            DataTable = null;
            // A forced collection runs only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // Takes the control's current struct, so every reload uses the latest period selection
            // and not a copy taken earlier.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            // Uses Filter and SORT_String exactly as they stand at this moment.
            // AfterConstructFilter updates Filter before it calls this method.
            MyBudgetTransaction.ListRefresh(ref DataTable, Filter, SORT_String, MyDPCCstruct);

            // Any errors queued during the refresh are shown right away.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }




        /// <summary>
        /// Member of TranslateMDI. Besides translating the form it stores the resource manager that
        /// later lookups use.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }



        /// <summary>
        /// Runs after Init, so LocRM, the grid binding and the preselection data are already in
        /// place.
        /// </summary>
        private void FormBudgetTransactions_Load(object sender, EventArgs e)
        {
            // Needs LocRM, which TranslateMDIForm set during Init. The three labels are indexed by
            // budget transaction type 0 to 2, the same range CellFormatting reads.
            for (int i = 0; i < 3; i++) BudgetTransactionType[i] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.BudgetTransactionType[i], LocRM);

            // Restores the form options that FormClosing saved with SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows only errors that were queued but not yet shown.
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);


            // The inner grid gets focus before the caller's IDs are selected in it.
            dataTreeGridView1.treeGridView1.Select();
            // Re-selects the IDs the caller passed, so earlier choices appear highlighted.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBudgetTransaction.IDFieldName);
        }


        /// <summary>
        /// Writes filter and sort under the same keys Init reads, with separate keys for worksheet
        /// and selection mode. GetBudgetTransactionID is raised on every close; OKClicked is true
        /// only after Choose succeeded.
        /// </summary>
        private void FormBudgetTransactions_FormClosing(object sender, FormClosingEventArgs e)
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
            // The grid style is saved on every close in both modes, while the filter is saved only
            // in worksheet mode.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Raised last, after all settings are saved. In worksheet mode OKClicked stays false
            // and SelectedIDs keeps its initial value.
            OnGetBudgetTransactionID(new GetBudgetTransactionIDEventArgs(SelectedIDs, OKClicked));
        }



        /// <summary>
        /// The warning is shown only when the grid already has rows that a narrower reload could
        /// hide.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attantion!", "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!",
                "VELVETRO", "AfterRefreshMayDisappearRecords", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }


            // The wait cursor covers only the reload, not the warning shown before it.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            // The new table goes back to the grid through the event arguments.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Builds a comma-separated ID list in selection order, for example "12,15,20". SelectedID
        /// ends as the ID of the last selected row.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so that neither the caller's preselection nor an earlier Choose is
            // mixed into the new result.
            SelectedIDs = "";

            // The indexes refer to rows of SourceDataTable and are read in the order the grid
            // returns them.
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndexes != null)
                if (SelectedRowIndexes.Length > 0)
                {
                    for (int intCounter = 0; intCounter < SelectedRowIndexes.Length; intCounter++)
                    {
                        if (SelectedIDs != "") SelectedIDs += ",";
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[intCounter]][MyBudgetTransaction.IDFieldName];
                        // Overwritten on each pass, so only the ID of the final index remains.
                        SelectedID = MyORIS_Tools.GetIntValue((dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[intCounter]][MyBudgetTransaction.IDFieldName]).ToString());
                    }
                }

            // With nothing selected the grid signals that a choice is required and the form stays
            // open with SelectedIDs empty.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }


            // OKClicked is set before Close, so the event raised in FormClosing reports the
            // choice. DialogResult.OK serves callers that used ShowDialog.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }



        /// <summary>
        /// Closing this way still raises GetBudgetTransactionID, with OKClicked false.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// pUpdateAction 0 inserts and 1 updates; 2 returns at once. A plain insert first asks for
        /// the budget transaction type, and cancelling that dialog aborts. A duplicate skips the
        /// type dialog and passes the current row's ID with action 0. The edit form is modeless, so
        /// its result comes back later through GetTransactionUpdateID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // Action 2 leaves the form unchanged.
            if (pUpdateAction == 2) return;

            int CurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int UpdateID = 0;
            // Update and duplicate both need a current row. Without one the method returns, and
            // int.Parse throws if the ID cell is not numeric.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1) return;
                UpdateID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBudgetTransaction.IDFieldName].ToString());
            }

            // Stays 0 for updates and duplicates; in those cases the edit form receives UpdateID.
            int BudgetTransactionTypeIN = 0;
            if (pUpdateAction <= 0 && !Duplicate)
            {
                // Modal type dialog, shown only for a plain insert.
                FormChooseBudgetTransactionType BudgetTransactionType = new FormChooseBudgetTransactionType(MyORIS_Interface);
                if (BudgetTransactionType.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    BudgetTransactionTypeIN = BudgetTransactionType.BudgetTransactionType;
                else return;
            }

            // Arguments passed in order: action, the record ID (0 for a plain insert), database,
            // interface, null, 0 and the chosen type.
            FormBudgetTransactionUpdate MyFormBudgetTransactionUpdate = new FormBudgetTransactionUpdate(pUpdateAction, UpdateID, ActiveDatabase, MyORIS_Interface, null, 0, BudgetTransactionTypeIN);
            // Subscribed before Show, so the result of the modeless edit form always reaches
            // GetTransactionUpdateID.
            MyFormBudgetTransactionUpdate.GetBudgetTransactionUpdateID += new GetBudgetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
            MyFormBudgetTransactionUpdate.Owner = this;
            MyFormBudgetTransactionUpdate.Show();
        }

        private void GetTransactionUpdateID(object selder, GetBudgetTransactionUpdateIDEventArgs e)
        {
            // Nothing changes in the grid when the edit form was closed without OK.
            if (e.OKClicked) RefreshTransactionRecords(e.UpdateAction, e.IDValue);
        }




        /// <summary>
        /// For an insert (action 0) a placeholder row holding only the new ID is added first, so
        /// that ListSynchronizeOneRecord has a row to fill. For an update the existing row is
        /// refreshed in place.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            // The current column is kept so the cursor can return to the same column on the
            // refreshed row.
            int CurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();

            if (e_UpdateAction == 0)
            {
                // Only the ID column of the new row is set; the remaining columns keep their
                // defaults until the synchronisation fills them.
                DataRow TotalsDTRow = dataTreeGridView1.SourceDataTable.NewRow();
                // The event delivers the ID as a string, and it is converted with GetIntValue
                // before it is stored.
                TotalsDTRow[MyBudgetTransaction.IDFieldName] = MyORIS_Tools.GetIntValue(e_IDValue);
                dataTreeGridView1.SourceDataTable.Rows.Add(TotalsDTRow);
            }

            // Reads the record from ViewName by ID and writes it into the matching row of
            // SourceDataTable.
            MyBudgetTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBudgetTransaction.ViewName, MyBudgetTransaction.IDFieldName, MyORIS_Tools.GetIntValue(e_IDValue));
            // The row is looked up by ID in the grid rather than by table position, because
            // sorting can place it anywhere on screen.
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBudgetTransaction.IDFieldName, e_IDValue, 0, false, false);
            dataTreeGridView1.SetCursor(CurrentColumnIndex, RowIndex);
            // Statistics are recomputed because an insert changes the row count.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.Focus();
        }

        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            // The new filter XML replaces the field, so FormClosing saves the filter the user
            // built last.
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            // Reloads with the new Filter, and the result goes back through e.pDatatable.
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Menu items and toolbar buttons below share one grid call per command, so both routes
        /// behave the same.
        /// </summary>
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
            // This is the grid's own refresh, not the form's private RefreshGrid method.
            dataTreeGridView1.RefreshGrid();
        }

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








        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own insert. Inserts and duplicates go through the budget
            // transaction edit form instead.
            e.Cancel = true;
            // Always action 0. Whether the type dialog appears depends only on e.Duplicate.
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // Cancels the grid's own delete. Rows are removed only after confirmation, with No as
            // the default button.
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Delete transaction</T>\n\n<T>Are you sure?</T>", MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete transaction", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
            {
                // The progress bar's range is the number of rows marked for deletion.
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

                // Walks the list backwards. Each successful delete calls AcceptChanges, which
                // removes the row from SourceDataTable, so only rows at higher indexes shift;
                // entries still to be read keep their positions.
                for (int i = e.RowsForDelete.Length - 1; i >= 0; i--)
                {
                    // Reads the ID from the row position the grid reported. Walking backwards
                    // keeps the positions still to be read valid.
                    int OA_BudgetTransactionsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]][MyBudgetTransaction.IDFieldName].ToString());
                    // Because the loop runs backwards, the progress value counts down from the
                    // last index to 0.
                    MyORIS_Interface.Progress(i);

                    // The last argument true is passed through to Delete, and a false result stops
                    // the loop.
                    if (!MyBudgetTransaction.Delete(OA_BudgetTransactionsID, ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        // Stops at the first failed delete. Rows already deleted in this pass stay
                        // deleted, both in the database and in the grid.
                        break;
                    }
                    // The row leaves the grid only after its database delete has succeeded.
                    deleteTransactionFromList(OA_BudgetTransactionsID);
                }

                // Runs both after a full pass and after a break.
                MyORIS_Interface.ProgressFinish();
                dataTreeGridView1.RefreshStatistics();
            }
        }



        /// <summary>
        /// Removes the rows matching the ID from SourceDataTable with DataTable.Select. The column
        /// value is compared against the quoted ID text.
        /// </summary>
        void deleteTransactionFromList(int OA_BudgetTransactionsID)
        {
            // The ID is an int, so the quoted value contains digits only.
            DataRow[] TransactionsDR = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_BudgetTransactionsID.ToString() + "'");

            foreach (DataRow StockItemDR in TransactionsDR)
            {
                StockItemDR.Delete();
            }
            // AcceptChanges removes rows marked Deleted from the table for good, which shifts the
            // indexes of rows after them.
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // The grid's in-place edit is cancelled, and the row opens in the edit form with
            // action 1.
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }




        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button open the same import form with the same
            // arguments.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }


        /// <summary>
        /// Import first runs ImportData for the chosen file. Then the records that were written are
        /// reloaded over the full period and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            if (!MyClassBudgetTransactionstImport.ImportData(ActiveDatabase, MyORIS_Interface,
            e.ImportType, e.ImportFilePathAndName, e.InsertImportedRecords, System.Reflection.Assembly.GetExecutingAssembly().FullName, ""))
            {
                // A failed import still clears DataTableForImport, so the next import does not see
                // stale rows.
                MyClassBudgetTransactionstImport.DataTableForImport = null;
                return;
            }

            DataSet TMPDataSet = new DataSet();

            // Transaction, not BudgetTransaction, supplies IDFieldName and GetDataTable for this
            // reload.
            Transaction TransactionObject = new Transaction();

            Cursor.Current = Cursors.WaitCursor;

            DPCC LocMyDPCCstruct = new DPCC();
            Tools MyJaldaDorTools = new Tools();
            LocMyDPCCstruct.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
            LocMyDPCCstruct.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase);

            // Imported records are reloaded over the full period from FullPeriodStart to
            // FullPeriodEnd, so they reach the grid even when they fall outside the period
            // currently chosen.
            System.Data.DataTable SourceDataTable = TransactionObject.GetDataTable(ActiveDatabase, LocMyDPCCstruct, 0, TransactionObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(MyClassBudgetTransactionstImport.DataTableForImport.Tables[0], TransactionObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            // The grid is passed by ref. The result form opens only when the synchronisation
            // returns true.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SourceDataTable, ref dataTreeGridView1, TransactionObject.IDFieldName))
            {
                // The result form gets the import table, the grid and the import column list, and
                // its owner is the parent form.
                FormFormImportResult MyFormImportResult = new FormFormImportResult(MyClassBudgetTransactionstImport.DataTableForImport, MyORIS_Interface, dataTreeGridView1, MyBudgetTransaction.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormImportResult.Show();
            }
            dataTreeGridView1.RefreshStatistics();

            // Cleared after use so that the next import starts without stale rows.
            MyClassBudgetTransactionstImport.DataTableForImport = null;
            Cursor.Current = Cursors.Default;
        }





        /// <summary>
        /// Cancels the grid's own export and reloads data with full detail (last argument true).
        /// Either the current filter or only the selected IDs are used.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancelling stops the grid's own export; the data is loaded and written out below
            // instead.
            e.Cancel = true;

            BudgetTransaction TransactionObject = new BudgetTransaction();
            // By default the export covers the same records as the grid filter.
            string ListFilter = Filter;

            if (e.ExportSelectedRecords)
            {
                // With IDs 12 and 15 selected the filter becomes IDFieldName + " IN (12,15)".
                ListFilter = TransactionObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, TransactionObject.IDFieldName, true) + ")";
            }

            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // The last argument true loads full detail into ListDataSet. Table 0 holds
            // transactions and table 1 holds the rows keyed together with OA_EntriesID.
            if (!TransactionObject.ListFillData(ActiveDatabase, ref TMPDataTable, MyDPCCstruct, 0, ListFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData MyExportData = new ExportData();

            if (e.ExportVisibleColumns)
            {
                // With visible columns only, the first table follows the grid's columns. The
                // entries table takes its order and hidden columns from the style stored under the
                // FormBudgetTransactionsUpdate entries key.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(TransactionObject.ListDataSet.Tables[0], TransactionObject.IDFieldName, dataTreeGridView1.treeGridView1, null, null);

                // The entries style is read from the key the update form stores it under, not from
                // this grid.
                string CurrentStYleXML = dataTreeGridView1.GetGridStyleXML(@"FormBudgetTransactionsUpdate/Entries/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsNamesByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(CurrentStYleXML);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(CurrentStYleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(TransactionObject.ListDataSet.Tables[1], TransactionObject.IDFieldName + ",OA_EntriesID", null, ColumnsNamesByDisplayIndex, NotVisibleColumns);
            }

            // Writes the whole ListDataSet with the import column names, passing the hyperlink
            // flag in two argument positions.
            if (!MyExportData.ExportDataSet(MyORIS_Interface, TransactionObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, TransactionObject.IDFieldName, "", this.GetType().Namespace))
            {
                // A failed export is reported through the error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
        }


        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. Worksheet mode ignores
        /// them. Return chooses only when the Choose button is meant to be shown.
        /// </summary>
        private void FormBudgetTransactions_KeyDown(object sender, KeyEventArgs e)
        {
            // In worksheet mode keys go straight to the controls.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            // DetectFocusOnFormControll gates both keys, so Escape closes only when it returns
            // true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Called directly with null arguments, which the handler never reads. An empty
                // selection therefore also keeps the form open.
                buttonOK_Click(null, null);
            }
        }



        /// <summary>
        /// Every change of period, cost centre or budget reloads the grid.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // The period selection is saved only in worksheet mode, under the key Init reads back.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            // The form's RefreshGrid reads oucdpcc1.MyDPCCstruct, so a reload through it picks up
            // the new selection.
            dataTreeGridView1.RefreshGrid();
        }




        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Stored for later loads, exports and copies, and saved on close.
            SORT_String = e.SortResult;
        }



        /// <summary>
        /// The grid row index is used directly as the SourceDataTable row index. Any exception is
        /// swallowed, so a bad row only loses its formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try // IF ERROR - DO NOTHING
            {
                // Indexes the data table directly with the grid row index.
                DataRow TMPDataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                // The type is read on every cell, because it decides the back colour of the whole
                // row.
                int budgetModificationIN = MyORIS_Tools.GetIntValue(TMPDataRow["Budget transaction type"].ToString());

                // Type 1 rows use the budget-modification colour and type 2 rows the commitment
                // colour; every other value is white.
                if (budgetModificationIN == 1)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorBudgetModification;
                }
                else if (budgetModificationIN == 2)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                }
                else
                {
                    e.CellStyle.BackColor = System.Drawing.Color.White;
                }

                // Only three columns get special values; all other columns keep only the back
                // colour.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {

                    case "Delay":
                        // DBNull is checked first because bool.Parse would throw on its empty
                        // string.
                        if (!System.DBNull.Value.Equals(TMPDataRow[e.ColumnIndex]) && bool.Parse(TMPDataRow[e.ColumnIndex].ToString()))
                        {
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        }
                        else
                        {
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        }
                        break;

                    case "Budget transaction type":
                        // Only types 0 to 2 have a label. Other values are shown unchanged.
                        if (budgetModificationIN >= 0 && budgetModificationIN <= 2) e.Value = BudgetTransactionType[budgetModificationIN];
                        break;


                    case "Transaction type":
                        try
                        {
                            // IDs of 0 or below get no image.
                            int TransactionTypeID = MyORIS_Tools.GetIntValue(TMPDataRow["OA_TransactionTypesID"].ToString());
                            if (TransactionTypeID > 0)
                            {
                                // FindInDataTable reports -1 when the ID is not in the cached
                                // table, and then no image is set.
                                int TransactionTypeRowIndex = MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionTypeID.ToString());
                                if (TransactionTypeRowIndex != -1)
                                {
                                    // The as-cast yields null for cells of another type, which
                                    // then keep no image.
                                    TextBoxAndImageCell TBImageCell = dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                                    if (TBImageCell != null)
                                    {
                                        // The image is set on the cell itself, not on e.Value, so
                                        // the cell keeps its text.
                                        TBImageCell.Image = MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[TransactionTypeRowIndex]["Image"]);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        break;
                }
            }
            catch
            {
                //DO NOTHING
            }
        }

        /// <summary>
        /// Only a newly created style is saved here. Existing styles are saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
        }



        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The print header is the summary text of the period control, the same text
            // SetStructToRichText wrote.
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

        /// <summary>
        /// The menu item and the toolbar button both end here.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // The drill-down receives the struct currently held by the control, which may be newer
            // than the MyDPCCstruct field until the next reload.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // The miscellaneous buttons get the same struct as drill-down.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// A return value of "-1" asks for a full grid refresh instead of a per-record sync.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Trim lets values with surrounding spaces, such as " -1 ", also ask for a full
            // refresh.
            if (e.ReturnValue.Trim() == "-1")
            {
                // The full refresh is marshalled to the grid's thread through Invoke.
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                return;
            }

            // Keeps only parts that parse as integers before they go into the IN list. For
            // example, "5, x,7" becomes "5,7".
            string SafeIDs = "";
            foreach (string IDPart in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (!int.TryParse(IDPart.Trim(), out ParsedID)) continue;
                if (SafeIDs != "") SafeIDs += ",";
                SafeIDs += ParsedID.ToString();
            }

            // Transaction, not BudgetTransaction, supplies the field name and the load used for
            // synchronisation.
            Transaction ForSyncronization = new Transaction();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Loads the returned records for the control's current period, so that each one can be
            // merged into the grid.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")");

            // Stops here when ShowErrorMessage reports that errors were shown.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;


            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // The reference is copied into a local because SynchronizeDataTableOneRecord
                    // takes it by ref.
                    System.Data.DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each returned value is merged into the grid table as one record.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    // Repaints the grid after all records are merged.
                    dataTreeGridView1.Refresh();
                });
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part opens the drop-down as well, just like the arrow does.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Reloads the selected records with full detail, not the visible grid columns, and puts
        /// the whole DataSet on the clipboard in the shape PasteFromClipboard's import reads back.
        /// </summary>
        void CopyToClipboard()
        {
            System.Data.DataTable TMPDataTable = new System.Data.DataTable(); ;
            // Only the ID column of the selected rows is used, to build the filter for the full
            // reload.
            TMPDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            BudgetTransaction TransactionObjectLocal = new BudgetTransaction();
            string ListFilter = Filter;

            // Example: with IDs 3 and 8 selected, the filter becomes IDFieldName + " IN (3,8)".
            ListFilter = TransactionObjectLocal.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMPDataTable, TransactionObjectLocal.IDFieldName, true) + ")";
            System.Data.DataTable TMPDataTableForClipBoard = new System.Data.DataTable();
            DPCCstruct MyDPCCstructForMe = new DPCCstruct();
            Tools ORISTools = new Tools();
            // The window runs from one second after the start date to one day after the period
            // end. For example, a start of 00:00:00 becomes 00:00:01, and an end of 31 Dec becomes
            // 1 Jan of the next year.
            MyDPCCstructForMe.DiapazonStartDate = ORISTools.GetStartDate(ActiveDatabase).AddSeconds(1);
            MyDPCCstructForMe.DiapazonEndDate = ORISTools.FullPeriodEnd(ActiveDatabase).AddDays(1);
            // Loads with full detail and no sort. ListDataSet then holds every table the copy puts
            // on the clipboard.
            if (!TransactionObjectLocal.ListFillData(ActiveDatabase, ref TMPDataTableForClipBoard, MyDPCCstructForMe, 0, ListFilter, "", true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }


            DataSet TMPDataSet = TransactionObjectLocal.ListDataSet;
            // The DataSet is stored under the format name "System.Data.DataSet".
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMPDataSet));
        }

        /// <summary>
        /// Imports the clipboard DataSet through ImportData with the clipboard export type. It then
        /// reloads the written records over the full period and merges them into the grid, the same
        /// way a file import does.
        /// </summary>
        void PasteFromClipboard()
        {
            // A separate instance from the field, so a paste does not share DataTableForImport
            // with a file import.
            ClassBudgetTransactionstImport MyClassBudgetTransactionstImport = new ClassBudgetTransactionstImport();
            if (!MyClassBudgetTransactionstImport.ImportData(ActiveDatabase, MyORIS_Interface, VELVETRO.ExportTypeENUM.ExportTypeToClipboard,
            "", true, System.Reflection.Assembly.GetExecutingAssembly().FullName, "FormBudgetTransactions"))
            {
                MyClassBudgetTransactionstImport.DataTableForImport = null;
                return;
            }
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // Captured before pasting: the current row count is the index the first appended row
            // will take, and the cursor moves there at the end.
            int LastRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataSet TMPDataSet = new DataSet();

            Transaction TransactionObject = new Transaction();

            Cursor.Current = Cursors.WaitCursor;

            DPCC LocMyDPCCstruct = new DPCC();
            Tools MyJaldaDorTools = new Tools();
            LocMyDPCCstruct.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
            LocMyDPCCstruct.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase);

            // The IDs come from table 0 of the import data through ConcatenateIDs, which is given
            // the OA_ImportSucceeded column and "0".
            System.Data.DataTable SourceDataTable = TransactionObject.GetDataTable(ActiveDatabase, LocMyDPCCstruct, 0, TransactionObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(MyClassBudgetTransactionstImport.DataTableForImport.Tables[0], TransactionObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SourceDataTable, ref dataTreeGridView1, TransactionObject.IDFieldName))
            {
                // The result form opens only when at least one pasted row has OA_ImportSucceeded
                // equal to "False". A fully successful paste shows nothing.
                int ErrorRecords = MyORIS_Tools.FindInDataTable(MyClassBudgetTransactionstImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False");

                if (ErrorRecords != -1)
                {
                    FormFormImportResult MyFormImportResult = new FormFormImportResult(MyClassBudgetTransactionstImport.DataTableForImport, MyORIS_Interface, dataTreeGridView1, MyBudgetTransaction.IDFieldName, true, ColumnNamesForImport, "");
                    MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    MyFormImportResult.Show();
                }
            }
            dataTreeGridView1.RefreshStatistics();

            // Cleared after use, like the file import.
            MyClassBudgetTransactionstImport.DataTableForImport = null;
            Cursor.Current = Cursors.Default;
            // Example: with 40 rows before the paste, the cursor moves to row index 40 in the
            // column that was current.
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, LastRowIndex);
        }



        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// The progress bar is started only when the grid asks for it, and is advanced by -1 on
        /// every call.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // Called for each row, whether or not the bar was started in this call.
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, System.EventArgs e)
        {
            // Closes the progress bar after the grid has finished its delete.
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Does nothing without a current row. The documents dialog is modal, so the row is
        /// re-synchronised only after it closes.
        /// </summary>
        private void ShowAttach()
        {
            int RecordID = 0;
            // Without a current row the method returns before anything opens.
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBudgetTransaction.IDFieldName].ToString());


            // Opened in ShowDialog mode with the record ID, so the next line runs only after the
            // dialog closes.
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, RecordID);
            MyFormBinaryDocuments.ShowDialog();

            // Re-reads the record by ID, so that the grid row reflects any change made to its
            // documents.
            MyBudgetTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBudgetTransaction.ViewName, MyBudgetTransaction.IDFieldName, RecordID);
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }


        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Cancels the grid's log view. With no row (RowIndex below 0) the log opens with record ID
        /// 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int BudgetTransactionRecordID = 0;
            // The ID is read from the column named OA_TransactionsID, by row index.
            if (e.RowIndex >= 0) BudgetTransactionRecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());

            // The log form is given the names "MelroRo" and "OA_Transactions" and the record ID.
            // It is modeless, and its owner is the parent form.
            VELVETRO.FormRecordLog MyFormRecordLog = new VELVETRO.FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", BudgetTransactionRecordID, true, "");
            // A restore requested in the log form comes back through EventMaintRestoreLog.
            MyFormRecordLog.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();

        }

        /// <summary>
        /// Restores the chosen log entries. The AfterRestoreLog event is handled by
        /// GetRestoredRecord, which puts the restored record into the grid.
        /// </summary>
        private void EventMaintRestoreLog(object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools JaldaDorToolsObject = new JaldaDorTools();
            // Subscribed before RestoreOperationFromLog is called, so the restore's event reaches
            // GetRestoredRecord.
            JaldaDorToolsObject.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            JaldaDorToolsObject.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs);
        }

        /// <summary>
        /// A restored record may no longer be in the table, so a row holding only its ID is added
        /// and then filled by ListSynchronizeOneRecord.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            // The current column is kept so the cursor can return to it on the restored row.
            int CurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow TMPLogRow = dataTreeGridView1.SourceDataTable.NewRow();
            TMPLogRow[MyBudgetTransaction.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(TMPLogRow);

            MyBudgetTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBudgetTransaction.ViewName, MyBudgetTransaction.IDFieldName, e.IDValue);
            // The restored row is found by ID in the displayed grid, so it is found wherever
            // sorting places it.
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBudgetTransaction.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();

            dataTreeGridView1.SetCursor(CurrentColumnIndex, RowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the tables and helpers. A forced collection runs only when EnableLaunchGCC is
        /// "1".
        /// </summary>
        private void FormBudgetTransactions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The table references are dropped so the form no longer holds the loaded data.
            DataTable = null;
            TransactionTypesDT = null;

            // Each helper is disposed explicitly here, before the form itself is disposed.
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyBudgetTransaction.Dispose();
            // The grid is disposed here as well as through the form's control collection.
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }





        /// <summary>
        /// Disposes components only when disposing is true and the container exists, then leaves
        /// the controls to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }





        /// <summary>
        /// Builds the controls at designer positions: a hidden menu strip, three tool strips hidden
        /// until Init shows them in dialog mode, oucdpcc1 at the top, the grid at (1,63) sized
        /// 481x323 and anchored on all sides, and Choose and Close at y 389 anchored bottom right.
        /// It wires the grid events to the handlers above, turns KeyPreview on for the key handler,
        /// and sets the 500x452 minimum size that Init clears in MDI mode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBudgetTransactions));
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
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.oucdpcc1 = new VELVETRO.OUCDPCC();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(390, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 19;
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
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 21;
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
            this.toolStripAction.TabIndex = 22;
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
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 23;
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
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(1, 63);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(481, 323);
            this.dataTreeGridView1.TabIndex = 20;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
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
            // oucdpcc1
            // 
            this.oucdpcc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oucdpcc1.BackColor = System.Drawing.Color.Transparent;
            this.oucdpcc1.Location = new System.Drawing.Point(0, 0);
            this.oucdpcc1.Name = "oucdpcc1";
            this.oucdpcc1.Size = new System.Drawing.Size(482, 60);
            this.oucdpcc1.TabIndex = 28;
            this.oucdpcc1.WizardDTID = 0;
            this.oucdpcc1.WizardObjectID = 0;
            this.oucdpcc1.OUCCDPCCChanged += new VELVETRO.OUCCDPCCEventHandler(this.oucdpcc1_OUCCDPCCChanged);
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
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 29;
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
            this.buttonOK.Location = new System.Drawing.Point(287, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormBudgetTransactions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.oucdpcc1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormBudgetTransactions";
            this.Text = "Budget transactions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBudgetTransactions_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBudgetTransactions_FormClosed);
            this.Load += new System.EventHandler(this.FormBudgetTransactions_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBudgetTransactions_KeyDown);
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
    }
}
