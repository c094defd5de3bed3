/*
 * Shows two grids: a macro list on top and a transaction list below, filtered by the date range
 * chosen in the oucdpcc1 control and by a saved filter and sort. Clicking a macro cell, pressing
 * Return or asking to update a macro row calls callingMacro. That method loads IxsaLor.dll by
 * reflection, subscribes MyEventHandlerMethod to the macro's completion event and invokes
 * RunMacro. When the macro completes, ReflectResultToGrid turns the returned add, update and
 * delete codes into single-row synchronisations of the transaction grid. Filter, sort and period
 * settings are stored under keys built from the form name and the database name, and are written
 * back when the form closes. Init must run after InitializeComponent because it configures the
 * designer's controls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using System.Resources;
using System.Reflection;
using System.Security.Principal;
using GalmeBex;


namespace JaldaDor
{
    public partial class FormMacroTransactions : Form, TranslateMDI
    {
        #region Define Variables
        /// <summary>
        /// Runner instance created anew by each callingMacro; MyEventHandlerMethod reads the
        /// returned IDs from whichever instance was stored last.
        /// </summary>
        object InstanceRunMacro;
        /// <summary>
        /// Assembly loaded by callingMacro and null until the first macro runs;
        /// MyEventHandlerMethod scans every type in it for the result property.
        /// </summary>
        Assembly AssemblyRunMacro;

        /// <summary>
        /// Passed as the last argument to both SetDataSourse calls.
        /// </summary>
        private string TaskMenuGUID = "23b9296e-2b7d-4154-90e8-866cc7ba2efd";
        /// <summary>
        /// Transaction grid state: FilterXML is the filter dialog's XML, Filter is the SQL WHERE
        /// text derived from it, and SORT_String is the sort passed to ListRefresh. FormClosing
        /// persists FilterXML and SORT_String.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        /// <summary>
        /// Macro grid state, used by RefreshGrid; MacroFilter starts as a fixed condition in Init
        /// and is replaced when the user builds a filter on the macro grid.
        /// </summary>
        private string MacroFilterXML = "";
        private string MacroSORT_String = "";
        private string MacroFilter = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.Macros MyMacros = new OA_BusinessObject.Macros();
        OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Appended to every setting key, so each database keeps its own filter, sort and period,
        /// e.g. "FormMacroTransactions/" + DBName.
        /// </summary>
        private string DBName;
        OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// Source table of the macro grid; RefreshGrid sets it to null and lets ListRefresh build a
        /// new one, so never hold on to an older reference.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Image and ID of every transaction type, loaded once in Init and looked up per cell in
        /// dataTreeGridView2_CellFormatting.
        /// </summary>
        DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Source table of the transaction grid, replaced on every RefreshGrid2.
        /// </summary>
        DataTable DataTableTransaction = new DataTable();

        /// <summary>
        /// Set by TranslateMDIForm; the delete handler uses its BaseName, so TranslateMDIForm must
        /// have run (Init calls it) before rows are deleted.
        /// </summary>
        ResourceManager LocRM;

        /// <summary>
        /// Chooses which of the two connections the constructors copy from the database object.
        /// </summary>
        bool isDBCompactEdition = false;
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        
        SqlConnection DBConnection;           // Now for Personal 
        SqlCeConnection DBCeConnection;       // and Mobile versions 

        /// <summary>
        /// Built once at the end of Init from the macro grid's font, so cell formatting reuses them
        /// instead of creating a font per cell.
        /// </summary>
        private Font BoldFont;
        private Font RegularFont;

        /// <summary>
        /// MDIChildForm keeps filter and sort under "Name/DBName" keys and persists the period; any
        /// other mode uses "Name/Selection" + DBName for sort only and takes its filter from the
        /// caller.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Period and display flags for the transaction list; the first constructor never assigns
        /// it, so Init fills in defaults wherever a date is still unset.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;
        #endregion Define Variables

        public event GetFormMacroTransactionsIDEventHandler GetFormMacroTransactionsID;

        protected virtual void OnGetFormMacroTransactionsFormMacroTransactionsID(GetFormMacroTransactionsIDEventArgs e)
        {
            if (GetFormMacroTransactionsID != null)
            {
                GetFormMacroTransactionsID(this, e);
            }
        }

        /// <summary>
        /// Comma-separated macro IDs; the Load handler selects the matching rows of the macro grid.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Constructor without a period: connections are copied before InitializeComponent, and
        /// Init runs after it because Init works on the designer controls. An exception from Init
        /// is logged to ActiveDatabase rather than thrown, so the form can still open partly
        /// loaded.
        /// </summary>
        public FormMacroTransactions(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;

            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();
            this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception errmessage)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", errmessage.ToString(), "", ErrorTypeENUM.ErrorType_Error , this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor used with a period and caller state. In non-MDI modes Init treats
        /// pFilter_String as filter XML (FilterXML = Filter, then converts it to WHERE text), and
        /// pSORT_String takes precedence over the saved sort when it is not empty.
        /// </summary>
        public FormMacroTransactions(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "")
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;

            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            this.ShowInTaskbar = false;
            // No owner has been assigned by the time this runs in the constructor, so this branch
            // sets ShowInTaskbar to true.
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
            catch (Exception errmessage)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", errmessage.ToString(), "", ErrorTypeENUM.ErrorType_Error , this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Builds the form's state in a fixed order. It sets a default period, loads the macro
        /// list, lets the saved period and then the global period override the dates, falls back to
        /// the database's full period, loads and binds the transactions, loads the type images, and
        /// finally translates the form.
        /// </summary>
        private void Init()
        {
            // An unset DateTime has year 1; the default range runs from 1 January of the current
            // year to 1 January of the next.
            if (MyDPCCstruct.DiapazonStartDate.Year == 1)
            {
                MyDPCCstruct.DiapazonStartDate = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
            }

            if (MyDPCCstruct.DiapazonEndDate.Year == 1)
            {
                MyDPCCstruct.DiapazonEndDate = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            }

            // An empty currency list becomes "0" before the struct is handed to the control.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // First initialisation of the control with the defaults; it is repeated after the
            // saved and global periods have replaced the dates, so the control shows the final
            // values.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;


            // Keeps macro types 0 and -1 (and anything lower) and hides rows flagged Hide,
            // treating NULL as not hidden; only type 0 rows are run by callingMacro.
            MacroFilter = "[ViewOA_Macros].[Macro type]<=0 AND ([ViewOA_Macros].[Hide]=0 OR [ViewOA_Macros].[Hide] IS NULL)";
            MacroSORT_String = "[SequenceNumber]";

            // On failure the error is shown, but Init still goes on and binds whatever the table
            // holds.
            if (!MyMacros.ListFillData(ActiveDatabase, ref DataTable, 0, MacroFilter, MacroSORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);  // Execute Delegate
            }
            // Must run before SetDataSourse so the grid shows translated comments from the start.
            TranslateMacroComments();

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The macro grid gets no toolstrips or menu, so the toolbars and the Tools menu are
            // bound only to the transaction grid; the "/MacroList" suffix keeps its style separate
            // from the form's.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyMacros.ViewName, this.Name + "/MacroList", MyORIS_Interface, MacroFilterXML, SORT_String, null, null, null, TaskMenuGUID);

            dataTreeGridView1.CollapsAll();

            string FormOptionsString;
            // Period XML saved by oucdpcc1_OUCCDPCCChanged for this form and database; an empty
            // default leaves the control to apply its own handling.
            FormOptionsString = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            oucdpcc1.SetXML_ToDPCCstruct(FormOptionsString);
            // Takes the struct back from the control, so the values set earlier survive only where
            // the saved XML did not replace them.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            // With no stored value the default "true" applies, and only the start and end dates
            // are copied from the global period; other fields keep the form's values.
            bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod" + "/" + DBName, "true", MyORIS_Interface, true));

            if (SetGlobalPeriod)
            {
                string GlobalPeriodXML;
                GlobalPeriodXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod" + "/" + DBName, "", MyORIS_Interface, true);

                TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXML);

                MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
            }

            // Fallback when no source gave a start date: the end is 1 January of the year after
            // the start, so a start in month M of year Y gives a range ending on 1 January of Y+1,
            // which can be shorter than a year.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools Tools = new OA_BusinessObject.Tools();

                MyDPCCstruct.DiapazonStartDate = Tools.FullPeriodStart(this.ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnableDelete = true;
            dataTreeGridView2.EnableQuickSearch = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableImport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableRecordLog = true;
            dataTreeGridView2.EnableSort = true;
            dataTreeGridView2.EnableFilter = true;
            dataTreeGridView2.EnableRefresh = true;
            dataTreeGridView2.EnableFormOptions = true;
            dataTreeGridView2.EnableDrillDown = true;
            dataTreeGridView2.EnableAttach = true;
            dataTreeGridView2.ForceRefrerGridAfterSort = true;


            // MDI mode removes the designer's minimum size and restores the last filter XML and
            // sort for this form and database, deriving the WHERE text from the XML.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);

            }
            else    // When SelectionForm
            {
                // Selection mode: the caller's filter string is the XML. The sort key has no slash
                // before the database name, e.g. "FormMacroTransactions/Selection" + DBName, and
                // it is read only when the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }

            }

            // Loads transactions for MyDPCCstruct's period plus Filter and SORT_String; on failure
            // the error is shown and Init goes on.
            if (!MyTransaction.ListFillData(ActiveDatabase, ref DataTableTransaction, MyDPCCstruct, 0, Filter, SORT_String, false, false, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);  // Execute Delegate
            }


            // Single-currency licences hide both currency columns; every other licence type keeps
            // them visible.
            switch (ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                 
                    dataTreeGridView2.FieldsNotVisible = "Currency,OA_CurrenciesID";
                    break;
            }


                dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;
            // Binding the toolbars and the Tools menu lets the grid drive those items; FilterXML
            // is passed so the filter dialog opens on the current filter.
            dataTreeGridView2.SetDataSourse(DataTableTransaction, ActiveDatabase, null, MyTransaction.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Both connections are passed and the helper is left to use whichever one is set; the
            // images are read once and never refreshed while the form is open.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            this.TranslateMDIForm();

            Cursor.Current = Cursors.Default;
            // Shows any errors collected during Init in one place.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);  // Execute Delegate

            BoldFont = new Font(this.dataTreeGridView1.Font, System.Drawing.FontStyle.Bold);
            RegularFont = new Font(this.dataTreeGridView1.Font, System.Drawing.FontStyle.Regular);

        }
        /// <summary>
        /// Replaces each Comment value in place with its translation; it must run again after every
        /// reload because ListRefresh returns untranslated rows.
        /// </summary>
        private void TranslateMacroComments()
        {
            foreach (DataRow DataRow in DataTable.Rows)
            {
                string Text = DataRow["Comment"].ToString();
                DataRow["Comment"] = MyVELVETRO_Tools.TranslateString(Text, MyORIS_Interface, "JaldaDor");
            }
                
        }

        /// <summary>
        /// Shows only the date-range tab and hides the currency, cost-centre and cost-unit tabs.
        /// The struct is passed by ref so the control can work on the same values.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;

            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Reloads the macro list using the current MacroFilter and MacroSORT_String. Nulling
        /// DataTable first makes ListRefresh allocate a fresh table, and the garbage collection
        /// runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
            MyMacros.ListRefresh(ref DataTable, MacroFilter, MacroSORT_String);
            TranslateMacroComments();
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);  // Execute Delegate
            HideColumns();
        }

        private void HideColumns()
        {
        }


        /// <summary>
        /// Public because of the TranslateMDI interface; also stores LocRM, which the delete error
        /// path needs.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }
               
        
       
        /// <summary>
        /// Selects the macro rows named in SelectedIDs first, then moves focus to the transaction
        /// grid, so that grid has the focus when the form appears.
        /// </summary>
        private void FormMacroTransactions_Load(object sender, EventArgs e)
        {

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyMacros.IDFieldName);

            dataTreeGridView2.treeGridView1.Select();
        }

        /// <summary>
        /// MDI mode saves both filter XML and sort; other modes save only the sort under the
        /// Selection key, so a filter passed in by a caller is never stored. Both grid styles and
        /// the form options are saved in every mode.
        /// </summary>
        private void FormMacroTransactions_FormClosing(object sender, FormClosingEventArgs e)
        {
            //------- Save State to Database
            if (OAFormShowMode==OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            
            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// The period is persisted only in MDI mode; RefreshGrid raises BeforeRefreshGrid, whose
        /// handler RefreshGrid2 reads the new period from the control.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
        
            dataTreeGridView2.RefreshGrid();
            HideColumns();
        }



        /// <summary>
        /// The macro grid asks for data: the list is rebuilt and handed back through e.pDatatable,
        /// which the grid then displays.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The filter arrives as XML and is converted to WHERE text here, unlike the transaction
        /// grid, whose event supplies both.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MacroFilterXML = e.FilterXML;
            MacroFilter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(MacroFilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }




        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndexes != null)
            {
                if (SelectedRowIndexes.Length > 0)
                {
                    for (int i = 0; i < SelectedRowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                        SelectedIDs = SelectedIDs + DataTable.Rows[SelectedRowIndexes[i]][MyMacros.IDFieldName];
                    }
                }
            }
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        

        
        /// <summary>
        /// Menu items and toolbar buttons come in pairs and act on the transaction grid, never on
        /// the macro list.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The style dialog can change columns, so HideColumns runs afterwards, as it does
            // after every reload.
            dataTreeGridView2.ShowFormStyle();
            HideColumns();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
            HideColumns();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }


        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            
        }

        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle SplitPosition = toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle SplitPosition = drillDownToolStripMenuItem.Bounds;
        }



        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            // The chosen sort comes back through dataTreeGridView2_AfterConstructSort.
            dataTreeGridView2.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormSort();
        }

        private void dataTreeGridView1_AfterLoadStyle(object sender, AfterLoadStyleArgs e)
        {
            
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Stored only; it takes effect on the next RefreshGrid of the macro grid.
            MacroSORT_String = e.SortResult;
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Return pressed in any child control, including the
        /// transaction grid, runs the macro on the current macro row.
        /// </summary>
        private void FormMacroTransactions_KeyDown(object sender, KeyEventArgs e)
        {

            Keys key = e.KeyCode;
            if (e.KeyCode == Keys.Return)
            {
                callingMacro();
            }
            
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is saved at once rather than waiting for the form to close.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            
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

            // Form options belong to the transaction grid, which was given the Miscellaneous
            // toolstrip in Init.
            dataTreeGridView2.ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down from the macro grid uses the period currently shown in the control, not
            // the one loaded at startup.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
        }

        private void dataTreeGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                callingMacro();
            }
        }

        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            
            // Any mouse click on the macro grid calls callingMacro, which itself returns without
            // doing anything when there is no current row, the name is empty or the type is not 0.
            callingMacro();
            
        }

        /// <summary>
        /// Runs the macro under the current row through IxsaLor.dll, loaded by reflection from
        /// the application folder. Only rows whose "Macro type" is "0" are run. Rows of type -1,
        /// which the list shows in regular font, and rows with an empty name do nothing.
        /// </summary>
        private void callingMacro()
        {
           
            // CurrentRowIndex is -1 when no row is current, which is the value the designer sets
            // at start.
            if (dataTreeGridView1.CurrentRowIndex < 0)
            {
                return;
            }
            else
            {
                string MacroName = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Name"].ToString();
                if (MacroName != "")
                {
                    if (dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Macro type"].ToString() == "0")
                    {
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            string BinDirectory = System.Windows.Forms.Application.StartupPath;
                            // The full path is built from the application's startup folder; a
                            // missing file or type throws here and is reported by the catch below.
                            AssemblyRunMacro = Assembly.LoadFile(BinDirectory + "\\IxsaLor.dll");
                            Type RunMacroType = AssemblyRunMacro.GetType("IxsaLor.ClassRunMacro");
                            MethodInfo methodInfo = RunMacroType.GetMethod("RunMacro");
                            // A fresh instance for each run, stored in the field so
                            // MyEventHandlerMethod reads results from it.
                            InstanceRunMacro = Activator.CreateInstance(RunMacroType);

                            // The event handler type is known only at run time, so the handler is
                            // bound through reflection. CreateDelegate fails unless
                            // MyEventHandlerMethod's signature fits that type, and the lookup
                            // finds the method by name with NonPublic|Instance flags, so renaming
                            // it breaks this call.
                            EventInfo completeEvent
                              = RunMacroType.GetEvent("MacroCompleteEvent");
                            Type evHandlerType = completeEvent.EventHandlerType;

                            MethodInfo eventHandler = typeof(FormMacroTransactions).GetMethod(
                                "MyEventHandlerMethod",
                                BindingFlags.Instance | BindingFlags.NonPublic
                                );
                            Delegate ev = Delegate.CreateDelegate(
                                evHandlerType,
                                this,
                                eventHandler);
                            MethodInfo addHandler = completeEvent.GetAddMethod();
                            Object[] addHandlerArgs = { ev };
                            addHandler.Invoke(InstanceRunMacro, addHandlerArgs);

                            // Empty tables and a new DPCC are passed. The order of the array must
                            // match RunMacro's parameters exactly: database, interface, macro
                            // name, two tables, DPCC, two false flags, an info table and an empty
                            // string.
                            DataTable DT1 = new DataTable();
                            DataTable DT2 = new DataTable();
                            DataTable DTInfo = new DataTable();

                            DPCC MyDPCC = new OA_BusinessObject.DPCC();

                            Object[] param2 =
                                                {
                                                    ActiveDatabase, MyORIS_Interface, MacroName, DT1,
                                                    DT2, MyDPCC, false, false, DTInfo, ""
                                                };

                            // The wait cursor covers only loading and wiring; it is restored
                            // before the macro itself runs.
                            this.Cursor = Cursors.Default;
                            methodInfo.Invoke(InstanceRunMacro, param2);

                        }
                        catch (Exception Ex)
                        {
                            this.Cursor = Cursors.Default;
                            // Exceptions raised inside RunMacro reach here wrapped in a
                            // TargetInvocationException, whose own Message is generic rather than
                            // the macro's error.
                            System.Windows.Forms.MessageBox.Show("ERROR: Can't call IxsaLor.RunMacro.\r\n" + Ex.Message);
                        }
                    }
                }
            }

            
        }

        /// <summary>
        /// Completion handler bound by name in callingMacro. It searches every type of the loaded
        /// assembly for a property named ReturnTransactionIDs and reads it from InstanceRunMacro.
        /// It returns after the first match whether or not a value was applied, and any exception
        /// while reading or applying is swallowed.
        /// </summary>
        private void MyEventHandlerMethod(object sender, EventArgs e)
        {
            string RetValue = "";

            foreach (Type type in AssemblyRunMacro.GetTypes())
            {
                foreach (var propertyInfo in type.GetProperties())
                {
                    if (propertyInfo.Name == "ReturnTransactionIDs")
                    {
                        try
                        {
                            MethodInvoker Inv = null;
                            RetValue = propertyInfo.GetValue(InstanceRunMacro, null).ToString();

                            if (RetValue != "")
                            {
                                // The event may fire off the UI thread, so the update is
                                // marshalled to the grid's thread with a synchronous Invoke.
                                if (dataTreeGridView2.InvokeRequired)
                                {
                                    dataTreeGridView2.Invoke(Inv = delegate { 
                                        this.ReflectResultToGrid(dataTreeGridView2, RetValue); 
                                    });
                                }
                                else
                                {
                                    this.ReflectResultToGrid(dataTreeGridView2, RetValue);
                                }
                            }
                        }
                        catch { }
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Each comma-separated token is an action letter followed by an ID. "A12,U7,D3" adds row
        /// 12, re-reads row 7 and removes row 3 through ListSynchronizeOneRecord with action 0, 1
        /// or 2. Any other first character, including a leading space, is ignored, and an empty
        /// token throws on Substring, which the caller's catch absorbs.
        /// </summary>
        private void ReflectResultToGrid(VELVETRO.DataTreeGridView DTGW, string ResultIDs)
        {
            string[] AllGridDelIDs = ResultIDs.Split(',');
            for (int i = 0; i < AllGridDelIDs.Length; i++)
            {
                int GridID = MyORIS_Tools.GetIntValue(AllGridDelIDs[i].Substring(1));
                switch (AllGridDelIDs[i].Substring(0, 1))
                {
                    case "A":
                        this.ListSynchronizeOneRecord(DTGW, 0, GridID);
                        break;
                    case "U":
                        this.ListSynchronizeOneRecord(DTGW, 1, GridID);
                        break;
                    case "D":
                        this.ListSynchronizeOneRecord(DTGW, 2, GridID);
                        break;
                }
            }
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Updating a macro row cancels the grid's own edit and runs that macro instead.
            e.Cancel = true;
           
            callingMacro();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Starting an edit raises dataTreeGridView2_BeforeUpdate, which opens the transaction
            // form rather than editing in the grid.
            dataTreeGridView2.StartEditing();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }




        /// <summary>
        /// Turns the Delay and Documental confirm flags into icons and adds the type icon to
        /// Transaction type cells. Boolean.Parse throws on values that are not "True" or "False",
        /// such as an empty DBNull string, and the catch then leaves the cell as it was.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
                {
                    if (Boolean.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Delay;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }

                }




                if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Documental confirm")
                {
                    if (Boolean.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }

                }


              



                if (dataTreeGridView2.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Transaction type")
                {
                    // IDs of zero or below mean no type and get no icon; a type not found in
                    // TransactionTypesDT gives -1 and is skipped too.
                    int TransactionTypeID = MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_TransactionTypesID"].ToString());

                    if (TransactionTypeID > 0)
                    {
                        int TT_Index = MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionTypeID.ToString(), 0, false);

                        if (TT_Index != -1)
                        {
                            TextBoxAndImageCell tbaicell = dataTreeGridView2.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                            if (tbaicell != null)
                            {
                                // A NULL image fails the byte[] cast and is absorbed by the outer
                                // catch.
                                tbaicell.Image = MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[TT_Index]["Image"]);
                            }
                        }
                    }

                }


            }
            catch { }

        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }



        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // The built-in edit is cancelled and the transaction form opens with action 1
            // (update).
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Action codes: 0 adds, 1 updates, and 2 returns at once because deletes go through
        /// BeforeStartDelete. Only actions above 0 read the ID from the current row. A message
        /// result of 0 opens the edit form, 1 refreshes RetValue directly (the call may change it
        /// through ref), and any other value does nothing.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            int ColL = dataTreeGridView2.GetGridViewColIndex();
            int Ros = dataTreeGridView2.GetGridViewRowIndex();

            int pIDField = 0;
            if (pUpdateAction > 0)
            {
                pIDField = int.Parse(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex][MyTransaction.IDFieldName].ToString());
            }

            int RetValue = pIDField;
            int TheMessage = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, ActiveDatabase, MyORIS_Interface, -1, Duplicate, ref RetValue);

            if (TheMessage == 0)
            {
                // The form is shown modeless with this form as owner, so its result comes back
                // later through the GetTransactionUpdateID event.
                FormTransactionsUpdate frmTransactionUpdate = new FormTransactionsUpdate(pUpdateAction, pIDField, ActiveDatabase, MyORIS_Interface, 0, "", null, true);
                frmTransactionUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                frmTransactionUpdate.Owner = this;
                frmTransactionUpdate.Show();
            }
            else if (TheMessage == 1)
            {
                RefreshTransactionRecords(pUpdateAction, RetValue.ToString());
            }
        }

        void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
           // Cancelled edits leave the grid untouched.
           if (e.OKClicked == true)
            {
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            }
        }

        /// <summary>
        /// Syncs the single changed row, then recomputes the grid statistics so totals match.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            ListSynchronizeOneRecord(dataTreeGridView2, e_UpdateAction, MyORIS_Tools.GetIntValue(e_IDValue));
            dataTreeGridView2.RefreshStatistics();
        }

        /// <summary>
        /// Action 0 adds a row holding only the ID, and ListSynchronizeOneRecord fills it from the
        /// view; action 1 re-reads the existing row; both then move the cursor to that row, keeping
        /// the current column. Action 2 finds the row by ID and calls DataRow.Delete, which drops a
        /// newly added row and marks any other row as deleted. Example: action 0 with ID 12 adds a
        /// row, fills it and places the cursor on it.
        /// </summary>
        private void ListSynchronizeOneRecord(VELVETRO.DataTreeGridView DTGW, int UpdateAction, int ID)
        {
            int ColL = DTGW.GetGridViewColIndex();

            if (UpdateAction == 0)
            {
                DataRow DR = DTGW.SourceDataTable.NewRow();
                DR[MyTransaction.IDFieldName] = ID;
                DTGW.SourceDataTable.Rows.Add(DR);
            }

            if (UpdateAction < 2)
            {
                MyTransaction.ListSynchronizeOneRecord(ActiveDatabase, DTGW.SourceDataTable, MyTransaction.ViewName, MyTransaction.IDFieldName, ID);
                int Ros = MyVELVETRO_Tools.FindInDataGridView(DTGW.treeGridView1, MyTransaction.IDFieldName, ID.ToString(), 0, false);
                DTGW.SetCursor(ColL, Ros);
            }

            if (UpdateAction == 2)
            {
                int Ros = MyVELVETRO_Tools.FindInDataGridView(DTGW.treeGridView1, MyTransaction.IDFieldName, ID.ToString(), 0, false);
                if (Ros != -1) { DTGW.SourceDataTable.Rows[Ros].Delete(); }
            }
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The warning appears only when rows are already shown; an empty grid reloads
            // silently.
            if(dataTreeGridView2.SourceDataTable.Rows.Count!=0)
            {
            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attantion!"
                        , "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!", "VELVETRO", "AfterRefreshMayDisappearRecords"
                        , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid2();
            // The reloaded table is handed back through e.pDatatable, and focus returns to the
            // grid after the message box.
            e.pDatatable = DataTableTransaction;
            Cursor.Current = Cursors.Default;
            dataTreeGridView2.Focus();
        }

        private void dataTreeGridView2_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The event supplies both the XML and the WHERE text, so no conversion is needed here.
            FilterXML = e.FilterXML;
            Filter = e.SQL_WHERESring;
            RefreshGrid2();
            e.pDatatable = DataTableTransaction;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the period from the control each time, so a changed range applies even when the
        /// reload comes from the grid rather than from oucdpcc1_OUCCDPCCChanged.
        /// </summary>
        private void RefreshGrid2()
        {
            DataTableTransaction = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }

            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyTransaction.ListRefresh(ref DataTableTransaction, Filter, SORT_String, MyDPCCstruct, false, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);  // Execute Delegate
            HideColumns();
        }

        private void dataTreeGridView2_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Printouts carry the period text from the control and the form title as header.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
            e.PrintHeaderText = this.Text;
        }

        private void dataTreeGridView2_BeforeImport(object sender, BeforeImportArgs e)
        {
            // Importing into this grid is always refused, with a translated message pointing to
            // the menu path for transaction export and import.
            e.Cancel = true;
            System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For Export/import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].", MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Import", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Called per row to delete: the first call starts the progress with the row count. The
        /// transaction is deleted in the database by its ID, a failure cancels the delete and shows
        /// the collected error, and progress advances either way.
        /// </summary>
        private void dataTreeGridView2_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            if (!MyTransaction.Delete(int.Parse(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][MyTransaction.IDFieldName].ToString()), ActiveDatabase, true))
            {
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);  // Execute Delegate
            }
            MyORIS_Interface.Progress(-1);

        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }


        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            // Keeps the macro tree collapsed after every reload, as after the first binding in
            // Init.
            dataTreeGridView1.CollapsAll();
        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            
            try
            {
                // Maps the displayed row to its row in the source table before reading Macro type.
                int SourceIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow Row = dataTreeGridView1.SourceDataTable.Rows[SourceIndex];


                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Comment":
                        
                        // Type -1 comments use the regular font; every other type, including
                        // runnable type 0, is bold. Errors, such as a missing column, leave the
                        // default style.
                        if (Row["Macro type"].ToString()=="-1")
                        {
                            e.CellStyle.Font = RegularFont;
                        }
                        else
                        {
                            e.CellStyle.Font = BoldFont;
                        }
                        break;
                }
            }
            catch { }

          
        }


        private void FormMacroTransactions_Shown(object sender, EventArgs e)
        {
            // Restores the form options saved by SaveFormOptionsInToUI in FormClosing, once the
            // form is on screen.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

        }


        /// <summary>
        /// For the macro grid only progress is shown; no database delete is made here.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyORIS_Interface.Progress(-1);
  
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
       
            
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void dataTreeGridView2_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
         

        }

        private void dataTreeGridView2_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView2_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Does nothing without a current row. Otherwise it opens the binary documents dialog
        /// modally for the transaction's ID, then re-reads that row from the view so any change
        /// made in the dialog is shown.
        /// </summary>
        private void ShowAttach()
        {

            int RelatedToID = 0;
            if (dataTreeGridView2.CurrentRowIndex == -1) { return; }

                RelatedToID = int.Parse(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex][MyTransaction.IDFieldName].ToString());

                FormBinaryDocuments FormBinaryFiles = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, RelatedToID, 0, 0, false, 0,0,0,0);
                FormBinaryFiles.ShowDialog();

                MyTransaction.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView2.SourceDataTable, MyTransaction.ViewName, MyTransaction.IDFieldName, RelatedToID);
        }

        private void dataTreeGridView2_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Stored for the next RefreshGrid2 and saved when the form closes.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Drops the three tables and disposes the helpers and the macro grid after the form has
        /// closed; the collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormMacroTransactions_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            TransactionTypesDT = null;
            DataTableTransaction = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyMacros.Dispose();
            MyTransaction.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
        }


    }
}
