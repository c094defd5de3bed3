/*
 * Shows two linked grids for matching entries against open amounts. The left tree grid holds
 * top-level rows, with child rows tied to them through ParentID; the right grid lists entries for
 * one debtor/creditor, normally the one on the current left row. Links are made with the link
 * button, by auto-matching on debtor/creditor, amount and currency, or by dragging a right row
 * onto a left row; each goes through PaymentAnalize.SetLink and then a left-grid refresh. Deleting
 * left rows removes links, not records. Init runs in the constructor, Load enables selection
 * handling, and FormClosing saves filter, sort and options and raises GetPaymentAnalizeID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
	public partial class FormPaymentAnalize : Form, TranslateMDI
	{
	    /// <summary>
	    /// Raised once, from FormClosing, with the comma-separated SelectedIDs and whether Choose
	    /// closed the form; a caller that opens the form as a selection dialog reads the result
	    /// here.
	    /// </summary>
	    public event GetPaymentAnalizeIDEventHandler GetPaymentAnalizeID;
        protected virtual void OnGetPaymentAnalizeID(GetPaymentAnalizeIDEventArgs e)
        {
            // The event is raised only when a handler is attached, so closing a form nobody
            // listens to does nothing extra.
            if (GetPaymentAnalizeID != null) GetPaymentAnalizeID(this, e);
        }

	    /// <summary>
	    /// Passed to the left grid's SetDataSourse with the toolstrips and Tools menu;
	    /// SetdataTreeGridView2 declares its own local value for the right grid.
	    /// </summary>
	    string TaskMenuGUID = "5F8D0C12-68DB-41B6-8892-D2AD971FE287";

        /// <summary>
        /// FilterXML holds the filter definition and Filter holds the WHERE fragment made from it
        /// by GetWHERE_From_FilterXML. In dialog mode the constructor's filter argument is first
        /// stored in Filter, and Init then treats it as XML.
        /// </summary>
        string FilterXML = ""; 
        string SORT_String = "";
        string Filter = "";

		/// <summary>
		/// Helper objects created with the form; FormClosed disposes each of them.
		/// </summary>
		VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
		DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		/// <summary>
		/// Supplies the data for both grids. Its OA_DebitorCreditorIDForPayments is compared
		/// against CurrenctOA_DebitorCreditorID before the payments table is reloaded, and this
		/// form sets it to -1 whenever a reload must be forced.
		/// </summary>
		PaymentAnalize MyPaymentAnalize = new PaymentAnalize();
        /// <summary>
        /// Used only in Init, to parse the global period XML and copy its start and end dates.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        ClassTransactionstImport MyClassTransactionstImport = new ClassTransactionstImport();

        /// <summary>
        /// Filled once in Init with the image bytes of each transaction type, keyed by
        /// OA_TransactionTypesID, for the right grid's "Transaction type" cells.
        /// </summary>
        DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Reused by every combo lookup in oucComboButtonDebCredCode_OUCComboButtonChanged;
        /// ListFillData refills it by ref.
        /// </summary>
        DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Background used by the right grid for cells of "Main entry" rows.
        /// </summary>
        Color NominalColor = Color.FromArgb(255, 255, 192);

        /// <summary>
        /// Source table of the left grid; RefreshGrid replaces it on every reload and hands it back
        /// through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
		/// <summary>
		/// Source table of the right grid; it is replaced only when the debtor/creditor key
		/// changes.
		/// </summary>
		DataTable PaymentsDataTable = new DataTable();
		/// <summary>
		/// Input: IDs to preselect in Load. Output: the comma-separated IDs built by buttonOK_Click
		/// and reported on closing.
		/// </summary>
		public string SelectedIDs = "";
		
		string[] ColumnNamesForImport;

        /// <summary>
        /// Set only by buttonOK_Click; reported in the closing event so the caller can tell Choose
        /// from Close or Escape.
        /// </summary>
        bool OKClicked = false;
        string DBName;
        bool ReadStartBalanceRecord = false;
        DataBase	    ActiveDatabase;
        System.Resources.ResourceManager LocRM;

	    /// <summary>
	    /// Set only by the second constructor, so the first one leaves it false. It decides whether
	    /// Choose and Close are shown in dialog mode and whether Return triggers Choose.
	    /// </summary>
	    bool ShowChooseButton;

        bool isDBCompactEdition;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// MDIChildForm against any other mode decides the layout, where filter and sort settings
        /// are read and saved, and whether KeyDown does anything.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// After Choose it holds the ID of the last selected row.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Date range and related options for the left grid; RefreshGrid copies it back from
        /// oucdpcc1 before each reload.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Blocks SelectionChanged until Load has run, so selection events raised while Init binds
        /// the grid do not load payments; FormClosing sets it back to false.
        /// </summary>
        bool FormAlreadyActivated = false;
        /// <summary>
        /// Debtor/creditor whose entries the right grid shows, 0 for none. It is set from the
        /// current left row or by hand through the combo, and it is the filter used by auto link.
        /// </summary>
        int CurrenctOA_DebitorCreditorID = 0;
        /// <summary>
        /// ID list built by FillCashAccounts and passed to GetDataTablePayments. It is only
        /// appended to, so it relies on FillCashAccounts running once.
        /// </summary>
        string CashAccounts = "";
        /// <summary>
        /// Left row index for which the right grid was last refreshed. SelectionChanged returns
        /// early when the index has not changed; setting it to -1 forces a full pass.
        /// </summary>
        int dataTreeGridView1_SelectionChangedRowIndex = -1;

        /// <summary>
        /// Set when a drag starts in the right grid and read when the drop lands on the left grid;
        /// the two BeforeDragDrop handlers reset both indexes.
        /// </summary>
        int MouseDragPaymentRowIndex = -1;
        int MouseDragOperRowIndex = -1;

        /// <summary>
        /// Used for MDI-child display: filter, sort and SelectedIDs start empty, ShowChooseButton
        /// stays false, and the date range comes from settings in Init.
        /// </summary>
        public FormPaymentAnalize(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Every field that Init reads is stored before InitializeComponent and Init run.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception e)
            {
                // Init failures are logged through ErrorAdd rather than rethrown, so the form is
                // still created, possibly only partly set up.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Used for dialog display. pFilter_String is filter XML, pSelectedIDs are preselected in
        /// Load, and pSORT_String overrides the saved sort when it is not empty.
        /// </summary>
        public FormPaymentAnalize(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                            DPCCstruct pDPCC,
                            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
                            bool pReadStartBalanceRecord = false, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            ReadStartBalanceRecord = pReadStartBalanceRecord;
            MyDPCCstruct = pDPCC;
			DBName = pActiveDatabase.DatabaseName;
			ShowChooseButton = pShowChooseButton;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            ShowInTaskbar = false;
            // No owner can have been assigned yet in the constructor, so this check sets
            // ShowInTaskbar from the state at construction time.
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
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

	    /// <summary>
	    /// The order matters: layout and the date range come first, because both grids' data, the
	    /// left grid's filter and sort, and translation depend on them.
	    /// </summary>
	    private void Init()
        {
    	    if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
	        {
                // MDI branch: Choose and Close are hidden and their height goes to the split
                // container, and the last saved date/period XML is restored from the "<form
                // name>/<database>" key.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
          
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                splitContainer1.Height = splitContainer1.Height + buttonOK.Height;

                string DateDPCC = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                this.oucdpcc1.SetXML_ToDPCCstruct(DateDPCC);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // The setting defaults to "true", so when it is missing the global period applies.
                // Only the start and end dates are copied; the other saved DPCC fields stay as
                // loaded.
                bool SetGlobalPeriod = (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface)));
                if (SetGlobalPeriod)
                {
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Dialog branch: all three toolstrips are shown side by side at the top, with the
                // date control below them and the split container below that.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // AutoSize is off, so the designer widths stay fixed. toolStripAction is 179 wide,
                // so toolStripTools starts at X=179 and toolStripMiscellaneous at 179+322=501.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                splitContainer1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                
                // The date control sits at Y=25, under the 25-pixel-high action strip, and is 28
                // high. With Choose shown the height is 389-25-28-2=334; without it the button
                // height is added, giving 358.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    splitContainer1.Height = (buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height) + buttonOK.Height - 2;
                }
                else
                {
                    splitContainer1.Height = (buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height) - 2;
                }
            }

            // When no start date was set, the range starts at FullPeriodStart and ends on the
            // first of January of the next year, so a start in year Y ends at January 1 of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools tools = new Tools();
                MyDPCCstruct.DiapazonStartDate = tools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            ColumnNamesForImport = MyClassTransactionstImport.ColumnNamesForImport;

            // The struct is configured before SetStructToRichText so that the control's summary
            // text reflects the restricted tabs.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();
            // The value is restored from the setting saved in FormClosing. When it turns the box
            // on, CheckedChanged fires and resets the payments cache key.
            checkBoxShowAllPayments.Checked = (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "ShowAllPayments/" + DBName, "", MyDORVOTRO_Interface)));

            // The right grid is configured and given its first table before the left grid loads.
            SetdataTreeGridView2();

            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableDragDrop = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            
            // After an update, the cursor stays on the edited row.
            dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;

            // In MDI mode filter and sort come from the "<form>/<database>" settings. In dialog
            // mode the constructor's filter is XML, and the sort falls back to the Name +
            // "/Selection" + DBName key that FormClosing writes.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
               
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) Filter = (MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML));
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
            }

            // If loading fails, the error is shown and Init carries on with whatever DataTable
            // holds.
            if (!MyPaymentAnalize.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // These columns are hidden from the filter dialog; most are keys or calculated
            // amounts.
            dataTreeGridView1.FieldsNotVisibleInFilter = "ParentID,ID,SequenceNumber,Level,Paid amount,Amount to be paid,Days overdue";

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the left grid to the loaded table together with the saved filter XML, sort,
            // toolstrips, Tools menu and task GUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPaymentAnalize.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Image column and type ID only; the right grid's CellFormatting looks rows up here by
            // ID.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]",
                                                    TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            TranslateMDIForm();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            
            // Shows any errors gathered during Init in one place.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reads a comma-separated list of account codes from the "Payment analize"/"Cash accounts"
        /// setting, maps the codes to IDs, and lets GetProgeny add each ID's descendants to
        /// CashAccounts.
        /// </summary>
        void FillCashAccounts()
        {
            string CashAccountsStr = MyDORVOTRO_Tools.GetSetting("Payment analize", "Cash accounts", 0, "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, true);
            // Quotes are doubled and commas become "','", so the setting "50,51" gives IN
            // ('50','51'), and a code O'K becomes 'O''K'.
            string SQLCommand = "SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] IN ('" + CashAccountsStr.Replace("'", "''").Replace(",", "','") + "')";
            DataTable CashAccountsDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase(SQLCommand, CashAccountsDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            foreach (DataRow r in CashAccountsDT.Rows)
            {
                MyDORVOTRO_Tools.GetProgeny(ref CashAccounts, "OA_Accounts", "OA_AccountsID", r[0].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
            }
        }

        /// <summary>
        /// Loads the entries for one debtor/creditor. The "0" account list and false flag are used
        /// only for the first table, built before any row is selected.
        /// </summary>
        void FillPayments(int DebitorCreditorID)
        {
            PaymentsDataTable = MyPaymentAnalize.GetDataTablePayments(ActiveDatabase, DebitorCreditorID, "0", false);
        }

        /// <summary>
        /// The right grid gets read-only tools, with no update or delete. It is given no
        /// toolstrips, and its style is stored under "&lt;form&gt;/ViewOA_Entries"; FormClosing
        /// saves that style.
        /// </summary>
        void SetdataTreeGridView2()
        {
            FillCashAccounts();
            FillPayments(0);

            dataTreeGridView2.EnableQuickSearch = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableSort = true;
            dataTreeGridView2.EnableFilter = true;
            dataTreeGridView2.EnableRefresh = true;
            dataTreeGridView2.EnableFormOptions = true;
            dataTreeGridView2.EnableDrillDown = true;
            dataTreeGridView2.EnableDragDrop = true;
            dataTreeGridView2.exportCheckBoxAddRelationHyperlinks = true;

            string TaskMenuGUID = "371ede25-c133-4653-b1b9-4bb8018a95fd";
            dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridView2.SetDataSourse(PaymentsDataTable, ActiveDatabase, null, "ViewOA_Entries", this.Name + "/ViewOA_Entries", MyDORVOTRO_Interface, "", "", null, null, null, TaskMenuGUID);
        }

        /// <summary>
        /// Only the date range tab and the zero-results checkbox are offered. InitOUCDPCC takes the
        /// struct by ref, so the control can adjust it.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;

            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowConsolidateCurrencies = false;
            MyDPCCstruct.ChooseOneCurrency = false;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Called from BeforeRefreshGrid and AfterConstructFilter, which pass the new DataTable
        /// back through e.pDatatable. The old table is dropped first, so its memory can be
        /// collected when EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // The current choice in oucdpcc1 is copied in before reloading, so a date change takes
            // effect on the next refresh.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyPaymentAnalize.ListRefresh(ref DataTable, Filter, MyDPCCstruct);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
	
		/// <summary>
		/// Keeps the resource manager returned by the translation call and hands toolTip1 over so
		/// that tooltips are translated too.
		/// </summary>
		public void TranslateMDIForm()
		{
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);
		}

		/// <summary>
		/// Focuses the grid and selects the rows whose IDFieldName matches SelectedIDs. Only after
		/// that is FormAlreadyActivated set, so the preselection itself does not trigger payment
		/// loads; Shown makes the first load.
		/// </summary>
		private void FormPaymentAnalize_Load(object sender, EventArgs e)
		{
			dataTreeGridView1.treeGridView1.Select();
			MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPaymentAnalize.IDFieldName);		
            FormAlreadyActivated = true;
		}

		/// <summary>
		/// Saves filter and sort under the keys Init reads for the current mode, plus the checkbox,
		/// the right grid's style and the form options. It then reports SelectedIDs and OKClicked
		/// to listeners.
		/// </summary>
		void FormTransactions_FormClosing(object sender, FormClosingEventArgs e)
		{
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            // Saved as "True"/"False"; Init reads it back through GetBooleanValue.
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "ShowAllPayments/" + DBName, checkBoxShowAllPayments.Checked.ToString(), MyDORVOTRO_Interface);
            
            dataTreeGridView2.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

			OnGetPaymentAnalizeID(new GetPaymentAnalizeIDEventArgs(SelectedIDs, OKClicked));
            FormAlreadyActivated = false;
		}
		
		/// <summary>
		/// The grid asks for fresh data here; the reloaded table goes back through e.pDatatable.
		/// </summary>
		private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			RefreshGrid();
			e.pDatatable = DataTable;
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Collects IDFieldName from each selected source row. Rows with IDs 7 and 12 give
		/// SelectedIDs "7,12" and SelectedID 12. With no selection the grid shows its alarm and the
		/// form stays open with SelectedIDs empty.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			SelectedIDs = "";
			int[] i = dataTreeGridView1.GetSelectedRowIndexes();

			if (i != null && i.Length > 0)
			{
				for (int j = 0; j < i.Length; j++)
				{
					if (SelectedIDs != "") SelectedIDs += ",";
					SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[i[j]][MyPaymentAnalize.IDFieldName];
					SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[i[j]][MyPaymentAnalize.IDFieldName].ToString());
				}
			}
			
			// Runs after SelectedIDs has already been cleared, so an empty Choose also wipes the
			// preselection that closing will report.
			if (i == null || i.Length == 0)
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
		/// Callback for an edit form. UpdateAction 0 means a new record, so a row holding only the
		/// ID is added first; ListSynchronizeOneRecord then fills that row from the view, and the
		/// cursor returns to the same column on the row with the ID.
		/// </summary>
		private void GetPaymentAnalizeUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
		{
			if (e.OKClicked)
			{
				int preCursorPosition = dataTreeGridView1.GetGridViewColIndex();

				if (e.UpdateAction == 0)
				{
					DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
					NewRow[MyPaymentAnalize.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
					dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
				}
				
				MyPaymentAnalize.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPaymentAnalize.ViewName,
						            MyPaymentAnalize.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));

				int rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPaymentAnalize.IDFieldName, e.IDValue, 0, false, false);
				dataTreeGridView1.SetCursor(preCursorPosition, rowIndex);
				dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.Focus();
			}
		}
		
		/// <summary>
		/// The new filter XML is kept so that FormClosing can save it in MDI mode; its WHERE
		/// fragment drives the reload.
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
		/// Each menu item and its toolbar twin below call the same DataTreeGridView command.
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

        /// <summary>
        /// Removes every row with the given OA_TransactionsID. AcceptChanges then drops them from
        /// the table instead of leaving them in the Deleted state.
        /// </summary>
        void deleteTransactionFromList(int OA_TransactionsID)
        {
            DataRow[] RowsToDelete = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID.ToString() + "'");
            foreach (DataRow dr in RowsToDelete)
            {
                dr.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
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
		/// Opens the grid's import dialog; the column names come from ColumnNamesForImport, given
		/// to the grid in Init.
		/// </summary>
		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormImport("", true, true, true, true);	
		}

		private void toolStripButtonImport_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormImport("", true, true, true, true);	
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form first. In MDI mode nothing is handled;
		/// otherwise Escape closes the form and Return acts as Choose, each only when
		/// DetectFocusOnFormControll allows it.
		/// </summary>
		private void FormTransactions_KeyDown(object sender, KeyEventArgs e)
		{
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;

			if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

			if (e.KeyCode == Keys.Return)
			{
				if (ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
				{
					// buttonOK_Click does not use its arguments, so nulls are enough.
					buttonOK_Click(null, null);
                } 
			}
		}

		/// <summary>
		/// In MDI mode the new date XML is saved under the key Init restores. The left refresh then
		/// reaches RefreshGrid, which reads the new struct from oucdpcc1.
		/// </summary>
		private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
		{
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
			dataTreeGridView1.RefreshGrid();
		}

		/// <summary>
		/// Kept only so that FormClosing can save the sort.
		/// </summary>
		private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
		{
			SORT_String = e.SortResult;
		}

		/// <summary>
		/// Maps the visible row to its source row, paints overdue rows red, and colours top-level
		/// rows from the signs of Amount and "Amount to be paid". Any exception is swallowed, so a
		/// missing column only leaves a cell unstyled.
		/// </summary>
		private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
                int SourceRowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow dr = dataTreeGridView1.SourceDataTable.Rows[SourceRowIndex];

                // Any nonzero "Days overdue", positive or negative, gives red text.
                if (MyDORVOTRO_Tools.GetDoubleValue(dr["Days overdue"].ToString(), 8) != 0)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.MistyRose;
                }

                // Only top-level rows (ParentID 0) are coloured here. When Amount and "Amount to
                // be paid" share a sign, the row is pink; for example Amount 100 and 40 to pay. A
                // 0 to pay gives light grey.
                if (MyDORVOTRO_Tools.GetIntValue(dr["ParentID"].ToString()) == 0)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) > 0)
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount to be paid"].ToString(), 8) > 0)
                        {
                            e.CellStyle.BackColor = Color.FromArgb(255, 192, 192);
                        }
                        else if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount to be paid"].ToString(), 8) < 0)
                        {
                            // Opposite signs, such as Amount 100 and -10 to pay, paint only the
                            // "Amount to be paid" cell with teal text; the other cells get the
                            // light grey background.
                            if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Amount to be paid")
                            {
                                e.CellStyle.ForeColor = Color.FromArgb(0, 128, 128);
                                e.CellStyle.SelectionForeColor = Color.FromArgb(128, 255, 128);
                            }
                            else
                            {
                                e.CellStyle.BackColor = Color.FromArgb(247, 247, 247);
                            }
                        }
                        else
                        {
                            e.CellStyle.BackColor = Color.FromArgb(247, 247, 247);
                        }
                    }
                    else if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) < 0)
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount to be paid"].ToString(), 8) < 0)
                        {
                            e.CellStyle.BackColor = Color.FromArgb(255, 192, 192);
                        }
                        else if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount to be paid"].ToString(), 8) > 0)
                        {
                            if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Amount to be paid")
                            {
                                e.CellStyle.ForeColor = Color.FromArgb(0, 128, 128);
                                e.CellStyle.SelectionForeColor = Color.FromArgb(128, 255, 128);
                            }
                            else
                            {
                                e.CellStyle.BackColor = Color.FromArgb(247, 247, 247);
                            }
                        }
                        else
                        {
                            e.CellStyle.BackColor = Color.FromArgb(247, 247, 247);
                        }
                    }
                }

                // The column name is read from the source table at the grid column's index, and
                // the stored flag becomes an image.
                if (dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
				{
					if (MyDORVOTRO_Tools.GetBooleanValue(dr[e.ColumnIndex].ToString()))
						e.Value = JaldaDor.Properties.Resources.Delay;
					else
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
				}

                string ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (ColumnName)
                {
                    case "Account":
                        if (!DBNull.Value.Equals(dr["Account back color"]))
                        {
                            // The stored integer is a packed ARGB value. The selection background
                            // is set to the same colour, so the account colour stays visible while
                            // the row is selected.
                            e.CellStyle.BackColor = Color.FromArgb(int.Parse(dr["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }
                        break;
                }
			}
			catch
			{
			}
		}

		/// <summary>
		/// The style is saved only when the grid reports it as new.
		/// </summary>
		private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
		{
			if (e.IsStyleNew)
			{	dataTreeGridView1.SaveGridStyle();	}
		}

		/// <summary>
		/// Printouts carry the date period text shown in oucdpcc1 as their header.
		/// </summary>
		private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
		{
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
		/// Drill-down and miscellaneous actions use the period chosen in oucdpcc1, not the copy
		/// made at the last refresh.
		/// </summary>
		private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
		{
			e.DPCC = oucdpcc1.MyDPCCstruct;
		}

		private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
		{
			e.DPCC = oucdpcc1.MyDPCCstruct;
		}

		/// <summary>
		/// A click on the main part of the split button opens its drop-down as well.
		/// </summary>
		private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
		{
			toolStripButtonDrillDown.ShowDropDown();
		}

		private void toolStripButtonCopy_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.CopyMarkedRecords();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.CopyMarkedRecords();
		}

		private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.DuplicateRecord();
		}

		private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.DuplicateRecord();
		}

		private void toolStripButtonAttach_Click(object sender, EventArgs e)
		{
            ShowAttach();
		}
      
        /// <summary>
        /// Opens the attachments dialog modally for the current row's ID and then re-reads that one
        /// row from the view. It returns at once when there is no current row, and int.Parse throws
        /// on a non-numeric ID.
        /// </summary>
        void ShowAttach()
        {
            // This local hides the public SelectedID, so attaching leaves the chosen ID unchanged.
            int SelectedID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            SelectedID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPaymentAnalize.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, SelectedID, 0, 0, false);
            MyFormBinaryDocuments.ShowDialog();

            MyPaymentAnalize.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPaymentAnalize.ViewName,
                    MyPaymentAnalize.IDFieldName, SelectedID);
        }

		private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowAttach();
		}

        /// <summary>
        /// The grid's own attach request opens the same dialog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
		{
			ShowAttach();
		}

        /// <summary>
        /// Restores saved form options and then runs the selection handler once, which loads
        /// entries for the row that is current after Load.
        /// </summary>
        private void FormPaymentAnalize_Shown(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            dataTreeGridView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// Keeps the debtor/creditor fields and the right grid in line with the current left row.
        /// An empty table clears them, an unchanged row index returns early, and a deleted row
        /// keeps the previous debtor/creditor but still refreshes.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated == false) return;
            if (dataTreeGridView1.SourceDataTable == null) return;
            if (dataTreeGridView1.SourceDataTable.Rows.Count == 0)
            {
                CurrenctOA_DebitorCreditorID = 0;
                this.oucComboButtonDebCredCode.textBox1.Text = "";
                this.textBoxDebCredName.Text = "";
            }
            else
            {
                if (dataTreeGridView1_SelectionChangedRowIndex == dataTreeGridView1.CurrentRowIndex) return;
                if (dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex].RowState != DataRowState.Deleted)
                {
                    CurrenctOA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
                    this.oucComboButtonDebCredCode.textBox1.Text = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["DebitorCreditor code"].ToString();
                    this.textBoxDebCredName.Text = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["DebitorCreditor"].ToString();
                }
            }
            // The right grid's BeforeRefreshGrid reloads only when the debtor/creditor differs
            // from the cache key; the row index is recorded last for the early-return check.
            dataTreeGridView2.RefreshGrid();
            dataTreeGridView1_SelectionChangedRowIndex = dataTreeGridView1.CurrentRowIndex;
        }

        /// <summary>
        /// Reloads only when CurrenctOA_DebitorCreditorID differs from the PaymentAnalize cache
        /// key; otherwise it hands back the existing table. This reload is where the checkbox and
        /// the cash account list take effect.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (CurrenctOA_DebitorCreditorID != MyPaymentAnalize.OA_DebitorCreditorIDForPayments)
            {
                PaymentsDataTable = MyPaymentAnalize.GetDataTablePayments(ActiveDatabase, CurrenctOA_DebitorCreditorID, CashAccounts, checkBoxShowAllPayments.Checked);
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
            
            e.pDatatable = PaymentsDataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Uses e.RowIndex as the source row directly, unlike the left grid. It sets background,
        /// then per-column icons and colours, then an AlreadyUsed background; exceptions are
        /// swallowed.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow dr = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex];

                // -- Фон --
                if (dr["Account nonbalance"].ToString() == "True")
                {
                    Color NewBackColor = Color.FromArgb(230, 230, 230);
					if (e.CellStyle.BackColor != NewBackColor) e.CellStyle.BackColor = NewBackColor;
                }
				else
				{
                    switch (dataTreeGridView2.treeGridView1.Columns[e.ColumnIndex].Name)
                    {
                        case "Debit amount":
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
                            break;
                        default:
                            if (dr["Main entry"].ToString() == "True")
                            {
                                if (e.CellStyle.BackColor != NominalColor) e.CellStyle.BackColor = NominalColor;
                            }
                            else
                            {
                                if (e.CellStyle.BackColor != Color.White) e.CellStyle.BackColor = Color.White;
                            }
                            break;
                    }
                }

                // Flag columns show one of two images. "Account" text is coloured by category: "1"
                // splits on "Item type" 0, 1 or other, "2" splits on "Is person", and any other
                // category keeps the default colour.
                switch (dataTreeGridView2.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Delay":
                        if (MyDORVOTRO_Tools.GetBooleanValue(dr[e.ColumnIndex].ToString()))
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        else
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        break;

                    case "Documental confirm":
                        if (!MyDORVOTRO_Tools.GetBooleanValue(dr[e.ColumnIndex].ToString()))
                        {
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        }
                        else
                            e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                        break;

                    case "Account":
                        switch (dr["Category"].ToString())
                        {
                            case "0": //aсет
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            case "1": //товар                   
                                if (dr["Item type"].ToString() == "0")
                                { //ТМЦ
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (dr["Item type"].ToString() == "1")
                                { //ОС
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                }
                                else
                                { //ХОББЗН
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                }
                                break;
                            case "2": //партнер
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
                        if (!DBNull.Value.Equals(dr["Account back color"]))
                        {
                            e.CellStyle.BackColor = Color.FromArgb(int.Parse(dr["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }
                        break;

                    // Shows the transaction type's image from TransactionTypesDT. An ID of 0 or
                    // less, an unknown ID, a different cell type or a failed conversion leaves the
                    // cell without an image.
                    case "Transaction type":
                        try
                        {
                            int TransactionType = MyDORVOTRO_Tools.GetIntValue(dr["OA_TransactionTypesID"].ToString());
                            if (TransactionType > 0)
                            {
                                int Index = MyDORVOTRO_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionType.ToString());
                                if (Index != -1)
                                {
                                    VELVETRO.TextBoxAndImageCell textBoxAndImageCell = dataTreeGridView2.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                    if (textBoxAndImageCell != null)
                                    {
                                        textBoxAndImageCell.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[Index]["Image"]);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        break;
                }

                // Runs last and sets the background of every cell, so it overrides the
                // off-balance, main-entry and account colours set above.
                if (MyDORVOTRO_Tools.GetBooleanValue(dr["AlreadyUsed"].ToString()))
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorAlreadyUsed;
                }
                else
                {
                    e.CellStyle.BackColor = Color.White;
                }
			}
			catch
			{
			}
        }

        /// <summary>
        /// Resetting the cache key makes the next refresh reload with the new flag, even for the
        /// same debtor/creditor.
        /// </summary>
        private void checkBoxShowAllPayments_CheckedChanged(object sender, EventArgs e)
        {
            MyPaymentAnalize.OA_DebitorCreditorIDForPayments = -1;
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Needs a current row in both grids. It links all selected right-grid entries to the
        /// top-level OA_TransactionsID of the current left row, which for a child row is its
        /// parent's, and then refreshes everything.
        /// </summary>
        private void buttonLink_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView1.CurrentRowIndex == -1 || dataTreeGridView2.CurrentRowIndex == -1) return;
            string OA_TransactionsIDs = "";
            // The return value is ignored; the loop that follows reads SelectedRows.
            dataTreeGridView2.GetSelectedRowIndexes();
            for (int i = 0; i < dataTreeGridView2.SelectedRows.Length; i++)
            {
                int RowIndex = dataTreeGridView2.SelectedRows[i];
                OA_TransactionsIDs = OA_TransactionsIDs + "," + dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_TransactionsID"].ToString();
            }
            // Entries with OA_TransactionsID 5 and 9 build ",5,9", and Substring(1) trims it to
            // "5,9".
            if (OA_TransactionsIDs.Length != 0) OA_TransactionsIDs = OA_TransactionsIDs.Substring(1);

            int PaymentOA_TransactionsID = GetPaymentOA_TransactionsID(0, dataTreeGridView1.CurrentRowIndex);

            MyPaymentAnalize.SetLink(OA_TransactionsIDs, PaymentOA_TransactionsID, ActiveDatabase);
            FullRefresh();
        }

        /// <summary>
        /// The grid's own delete is cancelled and links are removed instead. Each selected child
        /// row gives "parentOA_TransactionsID,childOA_TransactionsID", for example "100,205", and
        /// each top-level row gives "0,0".
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            e.Cancel = true;

            dataTreeGridView1.GetSelectedRowIndexes();
            int OperParentID = 0;
            string[] OA_TransactionsIDs = new string[dataTreeGridView1.SelectedRows.Length];
            int ArrIndex = 0;
            string PaymentID = "";

            MyDORVOTRO_Interface.ProgressStart(dataTreeGridView1.SelectedRows.Length, "");

            for (int i = 0; i < dataTreeGridView1.SelectedRows.Length; i++)
            {
                MyDORVOTRO_Interface.Progress();
                
                int RowIndex = dataTreeGridView1.SelectedRows[i];
                int ParentID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex]["ParentID"].ToString());
                if (ParentID > 0)
                {
                    // The parent lookup runs again only when ParentID changes, so a run of
                    // siblings reuses PaymentID. If the parent row is missing, the handler returns
                    // before DeleteLink.
                    if (OperParentID != ParentID)
                    {
                        OperParentID = ParentID;
                        int OperRowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "ID", ParentID.ToString());
                        if (OperRowIndex == -1) return;
                        PaymentID = dataTreeGridView1.SourceDataTable.Rows[OperRowIndex]["OA_TransactionsID"].ToString();
                    }
                    OA_TransactionsIDs[ArrIndex] = PaymentID.ToString() + "," + dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_TransactionsID"].ToString();
                    ArrIndex++;
                }
                else
                {
                    OA_TransactionsIDs[ArrIndex] = "0,0";
                    ArrIndex++;
                }
            }

            MyPaymentAnalize.DeleteLink(OA_TransactionsIDs, ActiveDatabase);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

            MyDORVOTRO_Interface.ProgressFinish();

            FullRefresh();
        }

        /// <summary>
        /// Refreshing the left grid is enough: AfterRefreshGrid then forces the right grid to
        /// reload.
        /// </summary>
        private void FullRefresh()
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Handles three cases: filling the drop-down list, the browse button, and Return or Tab.
        /// The last two set CurrenctOA_DebitorCreditorID by hand and refresh only the right grid.
        /// </summary>
        private void oucComboButtonDebCredCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Typing "AB" lists debtor/creditors whose upper-cased code starts with AB or
                // whose name contains AB, escaped with CorrectForTSQLLike, capped at
                // ComboButtonListItemsCount and sorted by Code.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonDebCredCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonDebCredCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Each list row holds the display text "Code - Name", the code and the ID, in that
                // order.
                for (int i = 0; i < ListForBrows.Rows.Count; i++) e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
            }
            else
            {
                if (e.ButtonClicked)
                {                    
                    FormDebitorCreditors MyFormDebitorCreditors = new FormDebitorCreditors(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CurrenctOA_DebitorCreditorID.ToString(), "", "", true);
                    if (MyFormDebitorCreditors.ShowDialog() == DialogResult.OK)
                    {
                        // Only the first ID returned by the dialog is used, and it must resolve
                        // through GetByID.
                        string[] DebitorCreditorIDs = MyFormDebitorCreditors.SelectedIDs.Split(new char[] { ',' });
                        if (DebitorCreditorIDs.Length >= 0 && MyDebitorCreditor.GetByID(int.Parse(DebitorCreditorIDs[0]), ActiveDatabase, true) == true)
                        {
                            CurrenctOA_DebitorCreditorID = int.Parse(DebitorCreditorIDs[0]);
                            this.oucComboButtonDebCredCode.textBox1.Text = MyDebitorCreditor.Code;
                            this.textBoxDebCredName.Text = MyDebitorCreditor.Name;
                            
                            dataTreeGridView2.RefreshGrid();
                            // Records the current left row so that the next selection event for
                            // that row returns early instead of overwriting the manual choice.
                            dataTreeGridView1_SelectionChangedRowIndex = dataTreeGridView1.CurrentRowIndex;
                        }
                    }
                }
                else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The combo's Tag is treated as the chosen ID; an empty Tag clears the
                    // debtor/creditor so the right grid shows no partner.
                    if (oucComboButtonDebCredCode.Tag != "")
                    {
                        if (MyDebitorCreditor.GetByID(int.Parse(oucComboButtonDebCredCode.Tag), ActiveDatabase, true) == true)
                        {
                            CurrenctOA_DebitorCreditorID = int.Parse(oucComboButtonDebCredCode.Tag);
                            this.oucComboButtonDebCredCode.textBox1.Text = MyDebitorCreditor.Code;
                            this.textBoxDebCredName.Text = MyDebitorCreditor.Name;
                        }
                    }
                    else
                    {
                        CurrenctOA_DebitorCreditorID = 0;
                        this.oucComboButtonDebCredCode.textBox1.Text = "";
                        this.textBoxDebCredName.Text = "";
                    }
                    
                    dataTreeGridView2.RefreshGrid();
                    dataTreeGridView1_SelectionChangedRowIndex = dataTreeGridView1.CurrentRowIndex;
                }
            }
        }

        /// <summary>
        /// For each selected right entry, finds the first top-level left row with the current
        /// debtor/creditor, the same currency and "Amount to be paid" equal to the entry's amount,
        /// and links the two. The left grid is refreshed only if at least one link was made.
        /// </summary>
        private void buttonAutoLink_Click(object sender, EventArgs e)
        {
            bool allSets = false;
            string OA_TransactionsIDs = "";
            dataTreeGridView2.GetSelectedRowIndexes();

            MyDORVOTRO_Interface.ProgressStart(dataTreeGridView2.SelectedRows.Length, "");
            
            for (int Index = 0; Index < dataTreeGridView2.SelectedRows.Length; Index++)
            {
                MyDORVOTRO_Interface.Progress(Index);
                
                int RowIndex = dataTreeGridView2.SelectedRows[Index];

                string DebCredID = CurrenctOA_DebitorCreditorID.ToString();
                // Amount is Credit minus Debit, negated when the entry has no debtor/creditor. A
                // debit of 150 gives -150, or 150 when OA_DebitorCreditorID is empty.
                double Amount = MyDORVOTRO_Tools.GetDoubleValue(dataTreeGridView2.SourceDataTable.Rows[RowIndex]["Credit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(dataTreeGridView2.SourceDataTable.Rows[RowIndex]["Debit amount"].ToString(), 8);
                if (dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_DebitorCreditorID"].ToString() == "")
                    Amount = -1 * Amount;
                string CurrencyID = dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_CurrenciesID"].ToString();

                // The amount is formatted with the invariant culture so that the DataTable filter
                // always sees a decimal point.
                DataRow[] AutoLinkRows = dataTreeGridView1.SourceDataTable.Select("[ParentID]=0 AND [OA_DebitorCreditorID]=" + DebCredID +
                                                            " AND [Amount to be paid]=" + Amount.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                                            " AND [OA_CurrenciesID]=" + CurrencyID);
                if (AutoLinkRows.Length != 0)
                {
                    // Zeroing the matched row in memory means a second selected entry with the
                    // same amount matches a different open row.
                    AutoLinkRows[0]["Amount to be paid"] = 0;
                    OA_TransactionsIDs = dataTreeGridView2.SourceDataTable.Rows[RowIndex]["OA_TransactionsID"].ToString();
                    int PaymentOA_TransactionsID = MyDORVOTRO_Tools.GetIntValue(AutoLinkRows[0]["OA_TransactionsID"].ToString());
                    MyPaymentAnalize.SetLink(OA_TransactionsIDs, PaymentOA_TransactionsID, ActiveDatabase);
                    allSets = true;
                }
            }
            if (allSets == true) FullRefresh();

            MyDORVOTRO_Interface.ProgressFinish();
        }

        // drag and drop
        private void dataTreeGridView2_BeforeDragDrop(object sender, BeforeDragDropArgs e)
        {
            this.MouseDragPaymentRowIndex = -1;
            this.MouseDragOperRowIndex = -1;
            MouseDragPaymentRowIndex = e.GridRowIndexFromMouseDown;
        }

        /// <summary>
        /// Drops inside the right grid are cancelled.
        /// </summary>
        private void dataTreeGridView2_AfterDragDrop(object sender, AfterDragDropArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Returns the top-level OA_TransactionsID for a left row: a child row is replaced by its
        /// parent, found by matching ID. It returns 0 when the row index is -1 or the parent is
        /// missing; a nonzero GridRowIndex is first converted with GetTableIndex.
        /// </summary>
        int GetPaymentOA_TransactionsID(int GridRowIndex, int TableRowIndex)
        {
            if (TableRowIndex == -1) return 0;
            int Index = TableRowIndex;
            if (GridRowIndex != 0)
            {
                Index = dataTreeGridView1.GetTableIndex(GridRowIndex);
            }
            int PaymentOA_TransactionsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[Index]["OA_TransactionsID"].ToString());
            int ParentID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[Index]["ParentID"].ToString());
            if (ParentID != 0)
            {
                int RowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "ID", ParentID.ToString());
                if (RowIndex == -1) return 0;
                PaymentOA_TransactionsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_TransactionsID"].ToString());
            }

            return PaymentOA_TransactionsID;
        }

        /// <summary>
        /// The grid's own move is cancelled. The drop row is turned into a table index when a tree
        /// column exists, and the dragged right-grid entry is linked to that row's top-level
        /// OA_TransactionsID.
        /// </summary>
        private void dataTreeGridView1_AfterDragDrop(object sender, AfterDragDropArgs e)
        {
            e.Cancel = true;
            if (e.GridRowIndexOfItemUnderMouseToDrop == -1) return;
            string OperOA_TransactionsID = "";
            int PaymentOA_TransactionsID = GetPaymentOA_TransactionsID(0, dataTreeGridView1.ExistsTreeColumn ? dataTreeGridView1.GetTableIndex(e.GridRowIndexOfItemUnderMouseToDrop) : e.GridRowIndexOfItemUnderMouseToDrop);
            if (MouseDragPaymentRowIndex != -1)
            {
                OperOA_TransactionsID = dataTreeGridView2.SourceDataTable.Rows[MouseDragPaymentRowIndex]["OA_TransactionsID"].ToString();
            }

            MyPaymentAnalize.SetLink(OperOA_TransactionsID, PaymentOA_TransactionsID, ActiveDatabase);
            FullRefresh();
        }

        /// <summary>
        /// Drags that start in the left grid are cancelled, and both drag indexes are cleared so
        /// that no stale right-grid row is carried over.
        /// </summary>
        private void dataTreeGridView1_BeforeDragDrop(object sender, BeforeDragDropArgs e)
        {
            e.Cancel = true;
            this.MouseDragPaymentRowIndex = -1;
            this.MouseDragOperRowIndex = -1;
        }

        /// <summary>
        /// Only "Paid amount" on child rows can be edited. Any other edit is cancelled and the
        /// drill-down menu opens instead.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (e.ColumnName == "Paid amount" && MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["ParentID"].ToString()) > 0)
            {
                return;
            }
            else
            {
                e.Cancel = true;
                dataTreeGridView1.ShowDrillDownMenue();
            }
        }

        /// <summary>
        /// The grid's own save is cancelled. The new "Paid amount" is written straight into the
        /// OA_TransactionLinks row keyed by the parent's OA_TransactionsID and this row's
        /// OA_TransactionsID, and the grid is then reloaded.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            e.Cancel = true;
            if (e.ColumnName != "Paid amount") return;
            int PaymentOA_TransactionsID = GetPaymentOA_TransactionsID(0, e.RowIndex);
            string OperOA_TransactionsID = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString();
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_TransactionLinks] SET [PaidAmount]=" + MyDORVOTRO_Tools.SQLNumber(MyDORVOTRO_Tools.GetDoubleValue(e.NewValue, 8).ToString()) + " WHERE [OA_TransactionsID]=" + PaymentOA_TransactionsID + " AND [OA_TransactionsIDLink]=" + OperOA_TransactionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Both the cache key and the last row index are reset, so the selection pass and the
        /// refresh after it reload the right grid even when the debtor/creditor has not changed.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            MyPaymentAnalize.OA_DebitorCreditorIDForPayments = -1;
            dataTreeGridView1_SelectionChangedRowIndex = -1;
            dataTreeGridView1_SelectionChanged(null, null);
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Drops the tables, disposes the helper objects and the left grid, and runs a collection
        /// when EnableLaunchGCC is "1".
        /// </summary>
        private void FormPaymentAnalize_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            ListForBrows = null;
            PaymentsDataTable = null;
            TransactionTypesDT = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyPaymentAnalize.Dispose();
            TMP_DPCC.Dispose();
            MyDebitorCreditor.Dispose();
            MyClassTransactionstImport.Dispose();
            
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
	}
}
