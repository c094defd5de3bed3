/*
 * Builds a multi-page wizard form from a table of prompt definitions, where each row names an
 * object type, a target page and display settings. The constructor stores the definition tables
 * and options, runs InitializeComponent, DetectPageCount and Init, then sets the thread's UI
 * culture and input language from InputLangName and forces en-US number formatting. CreateObjects
 * first sizes one array per object type by counting matching rows, then walks every row and hands
 * it to a type-specific Add method. Those methods place a control on the row's tab page and
 * advance a shared vertical position, which is saved between rows in the page's Tag. AddLabel
 * shows the pattern: it stacks a rich text box below the previous control unless a
 * location/size/anchor entry positions it instead.
 */
using System;
using System.Windows.Forms;
using OA_BusinessObject;
using VELVETRO;
using System.Data;
using System.Drawing;
using System.Xml.XPath;
using GalmeBex;
using OA_InterfaceOptions;
using System.Globalization;
using System.Threading;
using System.Timers;


namespace IxsaLor
{
    /// <summary>
    /// MyFormWizard Class
    /// </summary>
    public partial class FormWizard : System.Windows.Forms.Form
    {
        #region * Events, lzwEvents, Variables and ...

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread unless a
        /// SynchronizingObject is set, so any handler that touches controls has to marshal back to
        /// the UI thread.
        /// </summary>
        private System.Timers.Timer aTimer;

        // OUC Prompts
        private OUCComboButtonPrompt[] oucComboButtonPrompt;
        /// <summary>
        /// Sized in CreateObjects from the count of 'Table' rows. Unlike the other prompt arrays,
        /// it is filled through the TablePromptIndex field rather than a local counter.
        /// </summary>
        private OUCTablePrompt[] oucTablePrompt;

        // default RichTextBox Font
        //####################################
        // |Value|<Bold>|</Bold>|
        // |Value|<Italic>|</Italic>|
        // |Value|<BoldItalic>|</BoldItalic>|
        // |Value|<BoldItalicUnderline>|</BoldItalicUnderline>|
        // |Value|<BoldUnderline>|</BoldUnderline>|
        // |Value|<ItalicUnderline>|</ItalicUnderline>|
        // |Value|<Regular>|</Regular>|
        // |Value|<Strikeout>|</Strikeout>|
        // |Value|<Underline>|</Underline>|
        //####################################
        private string[,] RichTextFont = new string[9, 2] 
        { 
        { "<Bold>", "</Bold>" }, 
        { "<Italic>", "</Italic>" },
        { "<BoldItalic>", "</BoldItalic>" }, 
        { "<BoldItalicUnderline>", "</BoldItalicUnderline>" },
        { "<BoldUnderline>", "</BoldUnderline>" }, 
        { "<ItalicUnderline>", "</ItalicUnderline>" },
        { "<Regular>", "</Regular>" }, 
        { "<Strikeout>", "</Strikeout>" },
        { "<Underline>", "</Underline>" } 
        };

        /// <summary>
        /// Sized in CreateObjects from the count of 'Message' rows. AddLabel writes into it at the
        /// caller's LabelsIndex.
        /// </summary>
        private OUCRichTextBox[] Labels;
        /// <summary>
        /// CreateObjects allocates each of these arrays with one slot per definition row of its
        /// Objectype, filled from index zero in row order. An array stays null when the table has
        /// no row of its type, so code that indexes it must check for null first.
        /// </summary>
        private OUCNumericTextBoxPrompt[] oucNumericTextBoxPrompt;
        private OUCTextBoxPrompt[] oucTextBoxPrompt;
        private OUCDateTimePickerPrompt[] oucDateTimePickerPrompt;
        private OUCCheckBoxPrompt[] oucCheckBoxPrompt;
        private OUCButton[] oucButton;
        private OUCRadioButtonPrompt[] oucRadioButtonPrompt;
        private OUCComboBoxPrompt[] oucComboBoxPrompt;
        private OUCDPCCPrompt[] oucDPCCPrompt;
        private OUCChartPrompt[] oucChartPrompt;
        private OUCOpenFileDialogPrompt[] oucOpenFileDialogPrompt;
        private OUCSaveFileDialogPrompt[] oucSaveFileDialogPrompt;
        private OUCFolderBrowserDialogPrompt[] oucFolderBrowserDialogPrompt;
        private OUCProgressBar[] oucProgressBars;

        /// <summary>
        /// Public, so the code that creates the form can change it before showing the wizard.
        /// </summary>
        public bool CloseWizardAfterPressFinish = true;
        /// <summary>
        /// These defaults of 50 last only until the constructor runs, because the constructor
        /// always overwrites both width and height with its arguments.
        /// </summary>
        public int MinimumSizeWidth = 50;
        public int MinimumSizeHeight = 50;
        public FormWizardStarter WizardStarter;

        //#########################################################################################################################################

        // EventHandler
        /// <summary>
        /// EventHandler OnUpdateStatus
        /// </summary>
        public event StatusUpdateHandler OnUpdateStatus;

        //#########################################################################################################################################

        // For applying the current page

        /// <summary>
        /// ReturnCode from MacroName.ScriptMain
        /// </summary>
        public string ReturnCode = "";

        /// <summary>
        /// Current Wizard Page
        /// </summary>
        public string CurrentWizardPage = "0";

        /// <summary>
        /// Current from Loaded VBS Script
        /// </summary>
        public bool CurrentWizardPageFromVBS = false;

        /// <summary>
        /// Current master Page number that being displayed
        /// </summary>
        private int CurrentPage;

        /// <summary>
        /// Next master page in forward direction
        /// </summary>
        private int NextPage;

        /// <summary>
        /// Master Pages Count
        /// </summary>
        private int PageCount;

        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Both tool objects are created during field initialization, before the constructor body
        /// runs, and each form gets its own instances.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// This field and the ones after it up to ShowOKFinishButton are copied straight from the
        /// constructor arguments.
        /// </summary>
        private string MacroName;
        /// <summary>
        /// CreateObjects sets this database's IgnoreError to true while it builds controls and sets
        /// it back to false after the loop.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// One row per prompt. The shown code reads the columns Objectype, PageNumber,
        /// DefaultValue, Height, Propmpt and VariableName. Row order decides the order in which
        /// controls are stacked on a page.
        /// </summary>
        private DataTable WizardVariablesAndTablesForShow;
        private ORIS_Interface MyORIS_Interface;
        private bool ShowCloseAlert;
        /// <summary>
        /// When false, the constructor hides buttonOK as its last step.
        /// </summary>
        private bool ShowOKFinishButton;

        //##################
        //Business Objects
        //##################

        private Account MyAccount;
        /// <summary>
        /// Business object fields whose type names match the Objectype values that CreateObjects
        /// sends to AddComboButtonPrompt.
        /// </summary>
        private Banks MyBanks;
        private CashflowCategories MyCashflowCategories;
        private CashflowAccounts MyCashflowAccounts;
        private Comments MyComments;
        private City MyCity;
        private Country MyCountry;
        private CostCentre MyCostCentre;
        private CostUnit MyCostUnit;
        private Currency MyCurrency;
        private Departments MyDepartments;
        private EmployeeDepartment MyEmployeeDepartment;
        private Gender MyGender;
        private Employee MyEmployee;
        private Item MyItem;
        private ItemsBalances MyItemsBalances;
        private Balances MyBalances;
        private ItemGroup MyItemGroup;
        private ManufacturingExecutionOrder MyManufacturingExecutionOrder;
        private Manufacturers MyManufacturers;
        private DebitorCreditor MyDebitorCreditor;
        private DebitorCreditorGroup MyDebitorCreditorGroup;
        private Organization MyOrganization;
        private Person MyPerson;
        private StockUnits MyStockUnits;
        private TransactionTypes MyTransactionTypes;
        private Users MyUsers;
        private Vehicles MyVehicles;
        private CostCentreGroup MyCostCentreGroup;

        //##############################
        // Eingefügte Listen / Tables
        //##############################

        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// DataSets wrapper and raw DataSet, both taken unchanged from the constructor arguments.
        /// </summary>
        private DataSets WizardDataSets;
        private DataSet DS;
        /// <summary>
        /// Because this counter is a field, its value carries over between CreateObjects runs. The
        /// counters for all the other prompt types are locals that restart at zero on each run.
        /// </summary>
        private int TablePromptIndex;
       
        /// <summary>
        /// dirtyTracker
        /// </summary>
        public ClassFormDirtyTracker _dirtyTracker;


        //##############################
        // FixedValues
        //##############################
        private DataTable WizardEventFields;
        /// <summary>
        /// Like WizardEventFields above, these property tables are passed in through the
        /// constructor and stored unchanged.
        /// </summary>
        private DataTable WizardTableProperties;
        private DataTable WizardTableColumnProperties;
        private DataTable WizardTableStyles;
        private DataTable WizardTableComboValues;
        private DataTable WizardTableCellColorProperties;
        private DataTable WizardTableRowColorProperties;
        private DataTable WizardTableReportProperties;
        private DataTable WizardObjectLocationSizeAnchor;

        //##############################
        // DPCC Tool Box Global Params
        //##############################
        private OA_BusinessObject.DPCC BO_DPCC;
        /// <summary>
        /// Created during field initialization, so it exists even before the constructor assigns
        /// BO_DPCC.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct = new GalmeBex.DPCCstruct();

        //##############################
        // Made by Switches
        //##############################
        bool buttonBackward_Enabled;
        bool buttonForward_Enabled;
        bool buttonOK_Enabled;

        //##############################
        // Globals
        //##############################
        int PreviousPage = -1;

        /// <summary>
        /// The active font
        /// </summary>
        System.Drawing.Font MyFont;

        /// <summary>
        ///  Can be transfer from Extern
        /// </summary>
        string InputLangName = "en-US";

        /// <summary>
        /// The active wanted master date format
        /// </summary>
        string DateFormat;

		/// <summary>
		/// Holds a Reference to the MyFormWait Form
		/// </summary>
		private FormWait MyFormWait;

        bool EnabledbuttonBackward;
        bool EnabledbuttonForward;
        bool EnabledbuttonOK;

		/// <summary>
		/// TabControl Has Autoscaling
		/// </summary>
		bool WizardFormAutoScaleMode;
		/// <summary>
		/// FormWizard are alredy loaded
		/// </summary>
		bool FormAlreadyLoaded;

        //##############################
        // Form controls
        //##############################
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, unlike the other buttons, so code outside the form can reach the close button
        /// directly.
        /// </summary>
        public System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonForward;
        /// <summary>
        /// Each tab page holds one wizard page. While CreateObjects runs, a page's Tag stores the
        /// next free y offset as a number.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button buttonBackward;

        #endregion




        #region * Constructor / Destructor


        /// <summary>
        /// Initializes a new instance of the <see cref="FormWizard"/> class.
        /// </summary>
        /// <param name="pMacroName">Macro name.</param>
        /// <param name="pActiveDatabase">Active database.</param>
        /// <param name="pMyORIS_Interface">My ORIS interface.</param>
        /// <param name="pWizardVariablesAndTablesForShow">Wizard variables and tables for show.</param>
        /// <param name="pCurrentWizardPage">Current wizard page.</param>
        /// <param name="pInputLangName">Input lang name.</param>
        /// <param name="pShowCloseAlert">If set to <c>true</c> p show close alert.</param>
        /// <param name="pShowOKFinishButton">If is set to <c>true</c> p show OK finish button.</param>
        public FormWizard(string pMacroName,
            DataBase pActiveDatabase,
            ORIS_Interface pMyORIS_Interface,
            DataTable pWizardVariablesAndTablesForShow,
            string pCurrentWizardPage,
            string pInputLangName, 
            DataSet pDS,
            DataTable pWizardEventFields,
            DataTable pWizardTableProperties,
            DataTable pWizardTableColumnProperties,
            OA_BusinessObject.DPCC pBO_DPCC,
            int pMinimumSizeWidth,
            int pMinimumSizeHeight,
            DataTable pWizardTableStyles,
            DataTable pWizardTableComboValues,
            DataTable pWizardTableCellColorProperties,
            DataTable pWizardTableRowColorProperties,
            bool pShowCloseAlert,
            DataTable pWizardTableReportProperties,
            DataTable pWizardObjectLocationSizeAnchor,
            DataSets pDataSets,
            bool pShowOKFinishButton)
        {
            // All arguments are stored before InitializeComponent, so they are already in place
            // when InitializeComponent, DetectPageCount and Init run.
            MacroName = pMacroName;
            ActiveDatabase = pActiveDatabase;
            this.WizardVariablesAndTablesForShow = pWizardVariablesAndTablesForShow;
            this.MyORIS_Interface = pMyORIS_Interface;
            this.CurrentWizardPage = pCurrentWizardPage;
            this.DS = pDS;
            this.WizardDataSets = pDataSets;
            this.InputLangName = pInputLangName;
            this.BO_DPCC = pBO_DPCC;

            // Overwrites the field defaults of 50 with the caller's minimum size.
            this.MinimumSizeWidth = pMinimumSizeWidth;
            this.MinimumSizeHeight = pMinimumSizeHeight;


            this.WizardEventFields = pWizardEventFields;
            this.WizardTableProperties = pWizardTableProperties;
            this.WizardTableColumnProperties = pWizardTableColumnProperties;
            this.WizardTableStyles = pWizardTableStyles;
            this.WizardTableComboValues = pWizardTableComboValues;
            this.WizardTableCellColorProperties = pWizardTableCellColorProperties;
            this.WizardTableRowColorProperties = pWizardTableRowColorProperties;
            this.WizardTableReportProperties = pWizardTableReportProperties;
            this.WizardObjectLocationSizeAnchor = pWizardObjectLocationSizeAnchor;
            // Only stored here; the options it controls are handled elsewhere.
            this.ShowCloseAlert = pShowCloseAlert;
            this.ShowOKFinishButton = pShowOKFinishButton;
            

            //
            // Required for Windows Form 
            //
            InitializeComponent();

            // Detect the page count
            DetectPageCount();

            // Init runs before any culture change below, so anything it parses or formats uses the
            // thread culture the constructor started with.
            Init();

            // CreateSpecificCulture turns a neutral name into a specific one, for example "de"
            // becomes "de-DE". A name it does not recognise throws CultureNotFoundException.
            CultureInfo MyCulture = CultureInfo.CreateSpecificCulture(InputLangName);

            // Set CurrentUICulture
            Thread.CurrentThread.CurrentUICulture = MyCulture;
                
            // Set input lang
            InputLanguage.CurrentInputLanguage = InputLanguage.FromCulture(MyCulture);

            // If the thread culture is not en-US, both CurrentCulture and CurrentUICulture are
            // replaced with en-US, which also overrides the UI culture just set from
            // InputLangName. Example: with InputLangName "de-DE" and a "de-DE" thread culture, the
            // UI culture ends up en-US, but the keyboard input language stays German. If the
            // thread already runs en-US, the UI culture stays "de-DE".
            if (Thread.CurrentThread.CurrentCulture.ToString() != "en-US")
            {
                // Only "english" (en-US) Decimal separators are valid in calculations
                // Set CurrentCulture
                CultureInfo enUS = new CultureInfo("en-US");
                // With en-US, numbers are parsed and formatted with '.' as the decimal separator
                // and ',' as the group separator.
                Thread.CurrentThread.CurrentCulture = enUS;
                Thread.CurrentThread.CurrentUICulture = enUS;
            }

            // This only hides the button. Its Enabled state and click handling are left as they
            // are.
            if (!this.ShowOKFinishButton)
            {
                this.buttonOK.Visible = false;
            }
        }



        /// <summary>
        /// Creates the Objects on the Tabpages
        /// </summary>
        void CreateObjects()
        {
            // A null or empty definition table makes this return before any array is allocated or
            // any control is created, so all prompt arrays stay null.
            if (this.WizardVariablesAndTablesForShow == null)
            {
                return;
            }
            if (this.WizardVariablesAndTablesForShow.Rows.Count == 0)
            {
                return;
            }
            // Reused for each DataTable.Select filter below. Each Select returns the matching
            // rows, and only their count is used here.
            DataRow[] FilteredVariablesAndTablesForShow;
            int tmpComboButtonIndex = 0;
            // Besides the business-object types and ComboButton, this filter also counts
            // OpenFileDialog and SaveFileDialog rows. The switch below sends those rows to their
            // own arrays, so this array can end up with more slots than it fills.
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Account' OR [Objectype]='Banks' OR [Objectype]='CashflowCategories' OR [Objectype]='CashFlowAccounts' OR [Objectype]='Comments' OR [Objectype]='City' OR [Objectype]='Country' OR [Objectype]='CostCentre' OR [Objectype]='CostUnit' OR [Objectype]='Currency' OR [Objectype]='Departments' OR [Objectype]='EmployeeDepartment' OR [Objectype]='Employee' OR [Objectype]='Gender' OR [Objectype]='Item' OR [Objectype]='ItemsBalances' OR [Objectype]='Balances' OR [Objectype]='ItemGroup' OR [Objectype]='ManufacturingExecutionOrder' OR [Objectype]='Manufacturers' OR [Objectype]='DebitorCreditor' OR [Objectype]='DebitorCreditorGroup' OR [Objectype]='Organization' OR [Objectype]='Person' OR [Objectype]='StockUnits' OR [Objectype]='TransactionTypes' OR [Objectype]='Users' OR [Objectype]='Vehicles' OR [Objectype]='CostCentreGroup' OR [Objectype]='OpenFileDialog' OR [Objectype]='SaveFileDialog' OR [Objectype]='ComboButton' ");
            // Allocation is skipped when the count is zero, which leaves the array null rather
            // than empty.
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucComboButtonPrompt = new OUCComboButtonPrompt[FilteredVariablesAndTablesForShow.Length];
            }


            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Table'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucTablePrompt = new OUCTablePrompt[FilteredVariablesAndTablesForShow.Length];
            }




            // Every counter declared in this block starts at zero and is passed by ref to its Add
            // method, which writes the next slot and advances the counter. That keeps the array
            // index in step with how many controls of that type exist so far.
            int LabelsIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Message'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.Labels = new OUCRichTextBox[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpProgressBarsIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='ProgressBar'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucProgressBars = new OUCProgressBar[FilteredVariablesAndTablesForShow.Length];
            }
            // 'Amount' rows get numeric text box prompts. The Objectype value is different from
            // the control name.
            int oucNumericTextBoxPromptIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Amount'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucNumericTextBoxPrompt = new OUCNumericTextBoxPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int oucTextBoxPromptIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='TextBox'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucTextBoxPrompt = new OUCTextBoxPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpDateTimePickerIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='DateTimePicker'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucDateTimePickerPrompt = new OUCDateTimePickerPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpCheckBoxIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='CheckBox'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucCheckBoxPrompt = new OUCCheckBoxPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpButtonIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Button'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucButton = new OUCButton[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpRadioButtonIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='RadioButton'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucRadioButtonPrompt = new OUCRadioButtonPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpComboBoxIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='ComboBox'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucComboBoxPrompt = new OUCComboBoxPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpDPCCLIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='DPCC'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucDPCCPrompt = new OUCDPCCPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpChartIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='Chart'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucChartPrompt = new OUCChartPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpOpenFileDialogIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='OpenFileDialog'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucOpenFileDialogPrompt = new OUCOpenFileDialogPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            int tmpSaveFileDialogIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='SaveFileDialog'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucSaveFileDialogPrompt = new OUCSaveFileDialogPrompt[FilteredVariablesAndTablesForShow.Length];
            }
            // Folder browser rows are counted only here, not in the combo-button filter above.
            int tmpFolderBrowserDialogIndex = 0;
            FilteredVariablesAndTablesForShow = this.WizardVariablesAndTablesForShow.Select("[Objectype]='FolderBrowserDialog'");
            if (FilteredVariablesAndTablesForShow.Length != 0)
            {
                this.oucFolderBrowserDialogPrompt = new OUCFolderBrowserDialogPrompt[FilteredVariablesAndTablesForShow.Length];
            }






            //############################################################
            // Erzeugung der dynamischen Objekte
            //############################################################

            ActiveDatabase.IgnoreError = true;

            // Runs before any controls are placed, so every page already has the height of page 0.
            ResizePages();

            // yPos is reloaded from the target page's Tag for each row, so the value at this point
            // only matters as a starting default.
            int yPos = 0;
            int PageCountFlag = 0;

            // Processes rows in table order. Rows for different pages can be mixed, because each
            // page keeps its own running position in its Tag.
            for (int VariablesAndTablesForShowIndex = 0; VariablesAndTablesForShowIndex < this.WizardVariablesAndTablesForShow.Rows.Count; VariablesAndTablesForShowIndex++)
            {
                // int.Parse throws FormatException when PageNumber is empty or not numeric. A page
                // number outside the tab range skips the row, which leaves its array slot null
                // even though the slot was counted above.
                PageCountFlag = int.Parse(this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["PageNumber"].ToString());
                if (PageCountFlag >= 0 && PageCountFlag < this.tabControl1.TabPages.Count)
                {
                    yPos = 0;
                    // Picks up where the previous control on the same page ended. Example: if page
                    // 2's Tag holds 40 and the next control on that page adds 25, the Tag
                    // afterwards holds 65. A page with no Tag yet starts at 0.
                    if (this.tabControl1.TabPages[PageCountFlag].Tag != null && this.tabControl1.TabPages[PageCountFlag].Tag.ToString() != "")
                    {
                        yPos = int.Parse(this.tabControl1.TabPages[PageCountFlag].Tag.ToString());
                    }

                    if (this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["Objectype"].ToString() != null)
                    {
                        // Sends each object type to the Add method that builds its control. Each
                        // call passes the row index, the page and, by ref, the type's counter and
                        // the shared yPos.
                        switch (this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["Objectype"].ToString())
                        {
                            case "Account":
                            case "Banks":
                            case "CashflowCategories":
                            case "CashFlowAccounts":
                            case "Comments":
                            case "City":
                            case "Country":
                            case "CostCentre":
                            case "CostUnit":
                            case "Currency":
                            case "Departments":
                            case "EmployeeDepartment":
                            case "Gender":
                            case "Employee":
                            case "Item":
                            case "ItemsBalances":
                            case "Balances":
                            case "ItemGroup":
                            case "ManufacturingExecutionOrder":
                            case "Manufacturers":
                            case "DebitorCreditor":
                            case "DebitorCreditorGroup":
                            case "Organization":
                            case "Person":
                            case "StockUnits":
                            case "TransactionTypes":
                            case "Users":
                            case "Vehicles":
                            case "CostCentreGroup":
                            case "ComboButton":
                                {
                                    // All business-object types and ComboButton go to one method.
                                    // The type name is passed as the last argument so that method
                                    // can tell them apart.
                                    this.AddComboButtonPrompt(VariablesAndTablesForShowIndex, 
                                        PageCountFlag, 
                                        ref tmpComboButtonIndex, 
                                        ref yPos, 
                                        this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["Objectype"].ToString());
                                }
                                break;
                            case "Table":
                                // Uses the TablePromptIndex field as its counter, not a local
                                // counter.
                                this.AddTablePrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref TablePromptIndex, ref yPos);
                                break;
                            case "Message":
                                // The row's DefaultValue is passed as a separate argument,
                                // together with the labels counter.
                                this.AddMessage(VariablesAndTablesForShowIndex, 
                                    PageCountFlag, 
                                    this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["DefaultValue"].ToString(), 
                                    ref LabelsIndex, 
                                    ref yPos);
                                break;
                            case "ProgressBar":
                                // Progress bars also receive the row's DefaultValue as a separate
                                // argument.
                                this.AddProgressBar(VariablesAndTablesForShowIndex, 
                                    PageCountFlag, 
                                    this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["DefaultValue"].ToString(), 
                                    ref tmpProgressBarsIndex, 
                                    ref yPos);
                                break;
                            case "Amount":
                                this.AddNumericTextboxPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref oucNumericTextBoxPromptIndex, ref yPos);
                                break;
                            case "TextBox":
                                // The Height column is passed as text. How it is interpreted is up
                                // to AddTextboxPrompt.
                                this.AddTextboxPrompt(VariablesAndTablesForShowIndex, 
                                    PageCountFlag, 
                                    ref oucTextBoxPromptIndex, 
                                    ref yPos,
                                    this.WizardVariablesAndTablesForShow.Rows[VariablesAndTablesForShowIndex]["Height"].ToString());
                                break;
                            case "DateTimePicker":
                                this.AddDateTimePickerPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpDateTimePickerIndex, ref yPos);
                                break;
                            case "CheckBox":
                                this.AddCheckBoxPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpCheckBoxIndex, ref yPos);
                                break;
                            case "Button":
                                this.AddButtonPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpButtonIndex, ref yPos);
                                break;
                            case "RadioButton":
                                this.AddRadioButtonPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpRadioButtonIndex, ref yPos);
                                break;
                            case "ComboBox":
                                this.AddComboBoxPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpComboBoxIndex, ref yPos);
                                break;
                            case "DPCC":
                                this.AddDPCCPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpDPCCLIndex, ref yPos);
                                break;
                            case "Chart":
                                this.AddChart(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpChartIndex, ref yPos);
                                break;
                            case "OpenFileDialog":
                                this.AddOpenFileDialogPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpOpenFileDialogIndex, ref yPos);
                                break;
                            case "SaveFileDialog":
                                this.AddSaveFileDialogPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpSaveFileDialogIndex, ref yPos);
                                break;
                            case "FolderBrowserDialog":
                                this.AddFolderBrowserDialogPrompt(VariablesAndTablesForShowIndex, PageCountFlag, ref tmpFolderBrowserDialogIndex, ref yPos);
                                break;
                            // RequiredValue rows and unknown types create no control. The code
                            // after the switch still writes the page's Tag and turns on
                            // AutoScroll.
                            case "RequiredValue":
                                break;
                            default:
                                break;
                        }
                    }
                    // Stores the advanced position so the next row on this page stacks below.
                    // AutoScroll adds scroll bars when the stacked controls grow past the page's
                    // height.
                    this.tabControl1.TabPages[PageCountFlag].Tag = yPos;
                    this.tabControl1.TabPages[PageCountFlag].AutoScroll = true;
                }
            }
            // Turned off again once every row has been processed. This line is reached only if no
            // Add method throws.
            ActiveDatabase.IgnoreError = false;

        }



        /// <summary>
        /// Resizes all pages of tabControl1
        /// </summary>
        /// <remarks>
        /// </remarks> 
        private void ResizePages()
        {
            // Starts at index 1 because page 0 is the reference. Every other page takes page 0's
            // height, and with a single page the loop does nothing.
            for (int i = 1; i < this.tabControl1.TabPages.Count; i++)
            {
                this.tabControl1.TabPages[i].Height = this.tabControl1.TabPages[0].Height;
            }
        }



        /// <summary>
        /// Adds the label.
        /// </summary>
        /// <param name="DTIndex">DT index.</param>
        /// <param name="PageNumber">Page number.</param>
        /// <param name="LabelsIndex">Labels index.</param>
        /// <remarks>
        /// </remarks> 
        private void AddLabel(int DTIndex, int PageNumber, ref int LabelsIndex, ref int yPos)
        {

            // Fills the next slot of Labels, so there must be at least LabelsIndex + 1 slots.
            // Otherwise this line throws IndexOutOfRangeException.
            Labels[LabelsIndex] = new OUCRichTextBox(false);
            // Fixed left margin of 10. The top comes from the running yPos of the page.
            Labels[LabelsIndex].Location = new Point(10, yPos);
            // Starts as wide as the whole form and 15 high. SetLocationSizeAnchor can then replace
            // these values.
            Labels[LabelsIndex].Size = new Size(this.Width, 15);
            // Reads the column named "Propmpt", spelled that way, so the definition table must use
            // that exact column name.
            Labels[LabelsIndex].Text = this.WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            // When no location/size/anchor entry applies, the label is stacked and yPos grows by
            // its height. Example: yPos 30 and Height 15 gives 45 for the next control. When an
            // entry applies, yPos is left unchanged so the label's own position creates no gap in
            // the stack.
            if (SetLocationSizeAnchor(Labels[LabelsIndex], 
                this.WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), 
                PageNumber) == false)
            {
                yPos = yPos + Labels[LabelsIndex].Height;
            }
            else
            {
                Labels[LabelsIndex].HasLocationSizeAnchor = true;
            }
            // The label is added to the page whose index is PageNumber. It is not added to the
            // form itself.
            this.tabControl1.TabPages[PageNumber].Controls.Add(Labels[LabelsIndex]);

            // Advances the caller's counter through the ref parameter, so the next label goes into
            // the following slot.
            LabelsIndex = LabelsIndex + 1;

        }


        #endregion




        //#######################################################################################
        //#######################################################################################
    }
}
