/*
 * Shows the items and expenses of one transaction in a tree grid, either as an MDI child or as a
 * selection dialog that hands chosen record IDs back to its caller. The constructors store the
 * database, show mode and options, then call Init, which reads saved filter, sort and date-format
 * settings, loads the data table through InvoiceItemsAndExpenses and binds it to
 * dataTreeGridView1. The transaction is picked in FormTransactions from the header button or
 * labels, and its ID drives a grid refresh whose BeforeRefreshGrid handler reloads the table and
 * the header fields. On closing, filter, sort and layout are saved and
 * GetInvoiceItemsAndExpensesID reports the selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using OA_BusinessObject;

using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormInvoiceItemsAndExpenses : Form, VELVETRO.TranslateMDI
    {
        #region UnitInvoiceItemsAndExpenses struct
        /// <summary>
        /// Raised from FormClosing with SelectedIDs and OKClicked, so subscribers learn both what
        /// was chosen and whether Choose confirmed it or the form was closed another way.
        /// </summary>
        public event GetInvoiceItemsAndExpensesIDEventHandler GetInvoiceItemsAndExpensesID;
        protected virtual void OnGetInvoiceItemsAndExpensesID(GetInvoiceItemsAndExpensesIDEventArgs e)
        {
            if (GetInvoiceItemsAndExpensesID != null)
            { GetInvoiceItemsAndExpensesID(this, e); }
        }

        #endregion

        /// <summary>
        /// Passed to SetDataSourse together with the tools menu to identify this form's task menu
        /// to the grid.
        /// </summary>
        private string TaskMenuGUID = "2371F65D-D977-4C00-B3D5-8D22EAE819D7";

        // ReSharper disable InconsistentNaming
        private Thread MacroThread;
        /// <summary>
        /// Filled in the Load handler with translated text when the inconsistency count is nonzero,
        /// then shown in the Yes/No message box.
        /// </summary>
        private string InconsistencyMessageHeade = "";
        private string InconsistencyMessageText = "";
        // ReSharper restore InconsistentNaming
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Becomes true only in buttonOK_Click after at least one row is selected; it stays false
        /// when the form closes by Close, Escape or the window button.
        /// </summary>
        private bool OKClicked;

        private string DBName;
        private DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Business object that fills and refreshes InvoiceItemsAndExpensesTable and exposes the
        /// header values (number, type, date, cost centre, seller) of the loaded transaction.
        /// </summary>
        private InvoiceItemsAndExpenses MyInvoiceItemsAndExpenses = new InvoiceItemsAndExpenses();
        /// <summary>
        /// Passed by ref to ListFillData and ListRefresh and handed to the grid as its data source,
        /// so the grid and the business object work on this one table instance.
        /// </summary>
        private DataTable InvoiceItemsAndExpensesTable = new DataTable();
        bool ShowChooseButton;
        bool isDBCompactEdition;      

        /// <summary>
        /// Filter is kept in two forms: FilterXML is what the grid and the settings store, and
        /// Filter holds the WHERE text that GetWHERE_From_FilterXML derives from it.
        /// </summary>
        private string FilterXML = "";
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private string SORT_String = "";
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        private string Filter = "";

        /// <summary>
        /// Comma-separated list of the record IDs chosen with Choose, rebuilt from scratch on each
        /// click.
        /// </summary>
        public string SelectedIDs = "";
        public int SelectedID;
        /// <summary>
        /// Date range handed to FormTransactions; the first constructor never sets it, so it starts
        /// as a default struct and Init fills the range.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Scratch object used only to parse the global period XML in button1_Click_1.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();
        /// <summary>
        /// Fallback date format, replaced in Init by the DateFormat setting when one exists.
        /// </summary>
        string TransactionDateFormat ="dd.MM.yyyy";
        /// <summary>
        /// ID of the transaction whose items are shown; nothing assigns it before the chooser
        /// returns, so Init loads with 0 until a transaction is picked.
        /// </summary>
        int OA_TransactionsID;
        #region Constructors

        /// <summary>
        /// Constructor with default options: no preselected IDs, filter or sort, and MyDPCCstruct
        /// left unset. Any exception from Init goes into the database error list instead of
        /// propagating, and the Load handler shows those errors and closes the form.
        /// </summary>
        public FormInvoiceItemsAndExpenses(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;               
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must run before Init, because Init resizes, shows and configures
            // the designer-created controls.
            InitializeComponent();
            ShowInTaskbar = false;
            try
            { this.Init(); }
            catch (Exception ex)
            { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }
        /// <summary>
        /// Constructor for selection use: pSelectedIDs preselects records, pFilter_String is
        /// treated as filter XML by Init in non-MDI mode, pSORT_String overrides the saved sort
        /// when not empty, and pShowChooseButton gates the Return-key choose shortcut.
        /// </summary>
        public FormInvoiceItemsAndExpenses(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            if (this.Owner == null)
            { ShowInTaskbar = true; }
            else
            { ShowInTaskbar = false; }
            try
            { this.Init(); }
            catch (Exception ex)
            { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }
        
        /// <summary>
        /// Prepares the form for its show mode, sets the default date range, configures grid
        /// actions, reads saved filter and sort, loads the data and binds it to the grid. Order
        /// matters: settings must be read before SetDataSourse so the grid starts with the saved
        /// filter and sort, and HideColumns needs the bound columns.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child the form drops its minimum size and the Choose and Close
                // buttons, and the grid grows by one button height to take the freed space.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height += buttonOK.Height;
                MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slower loading below blocks the
                // UI thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                // The designer leaves the three tool strips hidden; here they are shown and placed
                // in a row, each starting at the previous one's right edge. With the designer
                // widths 156 and 322, Tools starts at x 156 and Miscellaneous at x 478; AutoSize
                // is turned off first so those widths stay fixed.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);  
            }

            // A MinValue start means no range was supplied. The start comes from FullPeriodStart
            // and the end is 1 January of the following year, so a start in year Y gives an end at
            // the start of year Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools ObjSetting = new Tools();
                MyDPCCstruct.DiapazonStartDate = ObjSetting.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }
            #region Set GridActions
            // Deleting, record log and filtering are switched off for this view; the remaining
            // grid tools stay available.
            dataTreeGridView1.EnableDelete = false;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = false;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            #endregion
                    
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // MDI mode restores the filter and sort saved under the key Name + "/" + DBName,
                // the same key FormClosing writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Outside MDI mode the caller's filter is used instead of a saved one, and only
                // the sort falls back to the setting stored under Name + "/Selection" + DBName
                // when the caller passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);}
            }
            TransactionDateFormat=MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", TransactionDateFormat, MyDORVOTRO_Interface, true);
            // The picker uses the custom format read from the DateFormat setting, with dd.MM.yyyy
            // when no setting exists.
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;
            //Загрузка и размещение атрибутов объекта Транзакция
            MyInvoiceItemsAndExpenses.ListFillData(ActiveDatabase, ref InvoiceItemsAndExpensesTable, OA_TransactionsID, 0, 0);
            // SetDataSourse receives the table, the view name, the saved filter and sort, and the
            // tool strips and tools menu, so its own commands act through these controls.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridView1.SetDataSourse(InvoiceItemsAndExpensesTable, ActiveDatabase, null, "ViewInvoiceItemsAndExpenses", this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, this.toolStripTools, this.toolStripMiscellaneous,
                                       this.toolsToolStripMenuItem, TaskMenuGUID);

            // Runs after binding because the columns only exist once the grid has its data source.
            HideColumns();
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {Application.UseWaitCursor = false;}

            // Shows any errors collected by the database while loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, MethodBase.GetCurrentMethod().DeclaringType.Assembly.FullName, true);
        }

        /// <summary>
        /// Sets visibility only when the column exists, so a column name missing from the loaded
        /// view is ignored rather than causing an exception.
        /// </summary>
        private void RealHideColumns(String ColName, bool IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            { dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible; }
        }

        /// <summary>
        /// Hides currency columns by license: anything other than the multi-currency license hides
        /// the second-equivalent columns (names ending in 2), and the single-currency license also
        /// hides the first Debit and Credit equivalent columns.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                if (ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                {
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);

                    RealHideColumns("Expense2", false);
                    RealHideColumns("Prime cost2", false);

                    RealHideColumns("Unit cost2", false);
                    RealHideColumns("Register unit cost2", false);
                }
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                {
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                }
            }
            catch (Exception ex)
            { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Reloads the table for the current OA_TransactionsID and, when ShowErrorMessage returns
        /// false, copies the transaction's header values into the read-only text boxes and the date
        /// picker; when it returns true those fields keep their previous values.
        /// </summary>
        private void RefreshGrid()
        {
            //Загрузка и размещение атрибутов объекта Транзакция
            MyInvoiceItemsAndExpenses.ListRefresh(ref InvoiceItemsAndExpensesTable, OA_TransactionsID);
            // Вывод серьезных сообщений об ошибках
            if (!MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, MethodBase.GetCurrentMethod().DeclaringType.Assembly.FullName, true))
            {
                textBoxNumber.Text = MyInvoiceItemsAndExpenses.DocumentNumber;
                textBoxTransType.Text = MyInvoiceItemsAndExpenses.TransactionType;
                dateTimePickerTransactionDate.Value = MyInvoiceItemsAndExpenses.TransactionDate;
                textBoxCostCentre.Text = MyInvoiceItemsAndExpenses.CostCentreName;
                textBoxSellerCode.Text = MyInvoiceItemsAndExpenses.SellerCode;
                textBoxSeller.Text = MyInvoiceItemsAndExpenses.Seller;
            }
        }
        #endregion

        #region Translate Form

        /// <summary>
        /// Translates the form's texts and tool tips and keeps the returned resource manager in
        /// LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(MethodBase.GetCurrentMethod().DeclaringType.Assembly.FullName, this, MyDORVOTRO_Interface, toolTip1, false);
        }

        #endregion

        #region Data Grid Events

        /// <summary>
        /// The grid raises this before redrawing; the handler reloads the data, hands the table
        /// back through e.pDatatable so the grid shows the fresh rows, and reapplies HideColumns to
        /// the rebuilt columns.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = InvoiceItemsAndExpensesTable;
            HideColumns();
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Grid actions
        /// <summary>
        /// Each menu item and its tool strip button call the same grid method, so the two entry
        /// points stay in step.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowPrintPreview(); }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowPrintPreview(); }

		private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFind(); }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFind(); }

		private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFilter(); }

		private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormFilter(); }
        
		private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormSort(); }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormSort(); }

		private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormStyle(); }
        
		private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormStyle(); }

		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormExport(""); }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormExport(""); }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowRecordLog(); }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowRecordLog(); }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.RefreshGrid(); }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        { dataTreeGridView1.RefreshGrid(); }

        /// <summary>
        /// Both drill-down commands only open the split button's drop-down list.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        { toolStripButtonDrillDown.ShowDropDown(); }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        { toolStripButtonDrillDown.ShowDropDown(); }

        private void toolStripMiscellaneous_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        { dataTreeGridView1.ShowFormOptions(); }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormOptions(); }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        { dataTreeGridView1.ShowFormOptions(); }

        #endregion

        #region dataTreeGridView1 Events
        /// <summary>
        /// Passes deletion of the marked records to the grid.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        { dataTreeGridView1.DeleteMarkedRecords(); }

      
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        { }
        #endregion


        #region Form Events

        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
        }

        /// <summary>
        /// Keeps the sort built by the grid so FormClosing can save it under the show-mode key.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        { SORT_String = e.SortResult; }

        #endregion

        /// <summary>
        /// Applies saved form options, closes the form when the database holds errors from
        /// construction, and focuses the grid. It then counts entries whose account differs from
        /// the account of the entry they relate to, and on a nonzero count offers to list them.
        /// </summary>
        private void FormInvoiceItemsAndExpenses_Load_1(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                                                 MethodBase.GetCurrentMethod().DeclaringType.Assembly.FullName, true);
                Close();
            }
            dataTreeGridView1.treeGridView1.Select();
            
            //Check inconsistency
            int InconsistencyCurrentWrongItemIdentifier= MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) AS [WrongRelarions] FROM [OA_Entries] AS [ExpenseEntry] RIGHT JOIN  [OA_Entries] AS [RelatedEntry] ON [ExpenseEntry].[OA_EntriesID]=[RelatedEntry].[RelatedOA_EntriesID] WHERE [ExpenseEntry].[OA_AccountsID]<>[RelatedEntry].[OA_AccountsID]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // Any count above zero triggers the translated warning; the count itself is put in
            // brackets at the start of the message text.
            if (InconsistencyCurrentWrongItemIdentifier != 0)
            {
                InconsistencyMessageHeade = MyVELVETRO_Tools.TranslateString("Inconsistency detected in accounting entries.", MyDORVOTRO_Interface, "JaldaDor");
                InconsistencyMessageText = MyVELVETRO_Tools.TranslateString("[" +
                                                                           InconsistencyCurrentWrongItemIdentifier +
                                                                           "] <T>Account(s) in expense entry differs from the account in related entry.</T>\n<T>Update the wrong operation and recreate an entries or change the account in the expense entry.</T>\n\n<T>Show inconsistent expenditure entries?</T>",
                                                                           MyDORVOTRO_Interface, "JaldaDor");

                if (
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, InconsistencyMessageHeade, InconsistencyMessageText,
                                                   "JaldaDor", "Invoice items and expenses / account inconsistency ",
                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Stop,
                                                   MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // The list opens on a separate background thread so the Load handler returns
                    // at once; the thread is set to STA because Windows Forms dialogs need a
                    // single-threaded apartment, and IsBackground keeps it from holding the
                    // process open.
                    MacroThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.CheckItemsInconsistency));
                    MacroThread.IsBackground = true;
                    MacroThread.TrySetApartmentState(System.Threading.ApartmentState.STA);
                    MacroThread.Start();
                }
            }
        }
        /// <summary>
        /// Runs on MacroThread and blocks that thread in ShowDialog until the related-entries
        /// browser is closed.
        /// </summary>
        private void CheckItemsInconsistency()
        {
            // The filter matches the Load check. It picks rows whose OA_AccountsID differs from
            // Related OA_AccountsID; the &lt;&gt; is the XML-escaped <> operator.
            FormViewBrows formViewBrows = new FormViewBrows(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "ViewOA_EntriesRelatedItemsAnalyse", "JaldaDor", "Related entries", "371ede25-c133-4653-b1b9-4bb8018a95fd",                                    "<MainInfo SQL_WHERESring=\"[ViewOA_EntriesRelatedItemsAnalyse].[OA_AccountsID]&lt;&gt;[ViewOA_EntriesRelatedItemsAnalyse].[Related OA_AccountsID]\" SQL_WHEREManual=\"True\">  <Fields>    <Field FieldName=\"OA_AccountsID\">      <CriteriaPart Criteria=\"=\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"Related OA_AccountsID\">      <CriteriaPart Criteria=\"=\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>","");
            formViewBrows.ShowDialog();
        }
        
        /// <summary>
        /// Saves filter and sort under the same keys Init reads, so MDI mode keeps both per
        /// database while selection mode keeps only the sort, under its Selection key. Grid style
        /// and form options are saved too, and the event is raised last so subscribers get the
        /// final SelectedIDs and OKClicked.
        /// </summary>
        private void FormInvoiceItemsAndExpenses_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            #region  Save grid and form Options 
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            { MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface); }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            #endregion

            this.OnGetInvoiceItemsAndExpensesID(new GetInvoiceItemsAndExpensesIDEventArgs(this.SelectedIDs, OKClicked));
        }

        private void FormInvoiceItemsAndExpenses_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            { return; }

            // Escape closes and Return chooses only when DetectFocusOnFormControll approves the
            // current focus, and Return works only when the choose button is enabled for this
            // form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            { Close(); }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            { buttonOK_Click(null, null); }
        }

        /// <summary>
        /// Joins the OA_InvoiceItemsAndExpensesID values of the selected rows with commas;
        /// SelectedID ends as the ID of the last row in the index array. Selected rows with IDs 5
        /// and 9 give SelectedIDs "5,9" and SelectedID 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    { SelectedIDs += ","; }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]]["OA_InvoiceItemsAndExpensesID"];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]]["OA_InvoiceItemsAndExpensesID"].ToString());
                }
            }
            // With nothing selected the grid signals the user and the form stays open, with
            // SelectedIDs empty and OKClicked unchanged.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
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

        /// <summary>
        /// Opens FormTransactions so the user can choose the transaction whose items are shown.
        /// When the SetGlobalPeriod setting is true (its default), the stored global period
        /// overrides the date range first. On OK the chosen ID replaces OA_TransactionsID and
        /// RefreshGrid makes the grid raise BeforeRefreshGrid, which reloads the items and header
        /// fields for it.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            bool SetGlobalPerios = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));
            if (SetGlobalPerios)
            {
                string GlobalPeriodXml = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                TMP_DPCC.Structure=TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriodXml);
                MyDPCCstruct.DiapazonStartDate=TMP_DPCC.DiapazonStartDate;
                MyDPCCstruct.DiapazonEndDate=TMP_DPCC.DiapazonEndDate;
            }
          
            // The current OA_TransactionsID is passed as the preselected ID, so the chooser opens
            // on the transaction already shown.
            FormTransactions formTransactions = new FormTransactions(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyDPCCstruct, OA_TransactionsID.ToString(), "", "", false, true);
            if (formTransactions.ShowDialog() == DialogResult.OK)
            {
                OA_TransactionsID=formTransactions.SelectedID;
                dataTreeGridView1.RefreshGrid();
            }
        }


        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        { dataTreeGridView1.CopyMarkedRecords(); }

        /// <summary>
        /// Only the copy button reacts here; other items in the action strip are ignored by this
        /// handler.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        { if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords(); }

        /// <summary>
        /// Every header label forwards to button1_Click_1, so clicking any of them opens the
        /// transaction chooser, as their tool tips say.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            button1_Click_1(null,null);
        }

        private void label5_Click(object sender, EventArgs e)
        {
            button1_Click_1(null, null);
        }

        private void label3_Click(object sender, EventArgs e)
        {
            button1_Click_1(null, null);
        }

        private void label2_Click(object sender, EventArgs e)
        {
            button1_Click_1(null, null);
        }

        private void label4_Click(object sender, EventArgs e)
        {
            button1_Click_1(null, null);
        }


        #region DataBase FormClose override
        /// <summary>
        /// Disposes the helper objects, the business object and the grid once the form has closed,
        /// and forces a garbage collection only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormInvoiceItemsAndExpenses_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyInvoiceItemsAndExpenses.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            { GC.Collect(); }
        }

        #endregion

       
    }
}
