/*
 * Shows, in a tree grid, the entries of one fixed asset over the period, currency, cost centre and
 * cost unit chosen in the oucdpcc1 control. The constructors store the database, connection and
 * show mode, build the controls, then call Init. Init lays the controls out for the show mode,
 * restores saved settings, fills DataTable through the statement business object and binds it to
 * the grid. After that, every grid refresh raises BeforeRefreshGrid: RefreshGrid rebuilds the rows
 * from oucdpcc1's current struct and FixedAssetsID, and HideColumns reapplies column visibility
 * for the currency. Insert and update open the transaction form, delete removes whole
 * transactions, and closing saves settings and raises GetFixedAssetsStatementDetailedID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using VELVETRO;
using OA_BusinessObject;


namespace JaldaDor
{
    public partial class FormFixedAssetsStatementDetailed : Form,TranslateMDI
    {
        
        /// <summary>
        /// Raised from FormClosed with SelectedIDs and OKClicked, so a caller that showed the form
        /// without waiting on it can still learn which rows were chosen.
        /// </summary>
        public event GetFixedAssetsStatementDetailedIDEventHandler GetFixedAssetsStatementDetailedID;
        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnGetFixedAssetsStatementDetailedID(GetFixedAssetsStatementDetailedIDEventArgs e)
        {
            GetFixedAssetsStatementDetailedIDEventHandler handler = GetFixedAssetsStatementDetailedID;
            if (handler != null)
            {
                handler(this, e);
            }
		}
		
		// Меню
		private string TaskMenuGUID = "C9EC59A6-DED2-4E16-85BA-BE8EFF4773E4";

		//Локальные классы общего назначения
        private string FilterXML = "";
        /// <summary>
        /// Sort clause handed to the grid in Init, replaced by AfterConstructSort and written back
        /// to settings in FormClosed.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text built from FilterXML by GetWHERE_From_FilterXML; in selection mode Init first
        /// copies its current value into FilterXML before converting it.
        /// </summary>
        private string Filter = "";
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Second JaldaDorTools instance, used by CallFormUpdate to ask
        /// ShowMessageBeforeUpdateTransaction before a transaction is inserted or changed.
        /// </summary>
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        /// <summary>
        /// Fills and refreshes the statement rows, and supplies the ViewName and IDFieldName that
        /// the grid binding and row selection rely on.
        /// </summary>
        private OA_BusinessObject.FixedAssetsStatementDetailed MyFormFixedAssetsStatementDetailed = new OA_BusinessObject.FixedAssetsStatementDetailed();
        /// <summary>
        /// Used only in BeforeDelete, where whole transactions are deleted by their ID.
        /// </summary>
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        /// <summary>
        /// Holds the currently chosen asset: its Code and Name go into the combo text and the
        /// label, and its ID seeds the picker dialog opened from the combo button.
        /// </summary>
        private OA_BusinessObject.FixedAssets MyFixedAssets = new OA_BusinessObject.FixedAssets();
        /// <summary>
        /// Scratch object that parses the global period XML in Init; only its start and end dates
        /// are copied into MyDPCCstruct.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

        //Локальный дататэйбл для списков
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Buffer that receives the fixed asset rows offered as combo suggestions while the user
        /// types.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Image and ID of each transaction type, read once in Init; CellFormatting looks up the
        /// image for the Transaction type cell here.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();

        //Переменные для возврата
        public string SelectedIDs = "";

        /// <summary>
        /// Back colour given in RowPrePaint to rows whose Main entry cell is True.
        /// </summary>
        private Color NominalColor = Color.FromArgb(255, 255, 192);
        /// <summary>
        /// Last row index RowPrePaint styled; a repeated paint of the same index returns early. The
        /// start value of -1 lets row 0 be styled on its first paint.
        /// </summary>
        private int PrevRowIndex = -1;

        /// <summary>
        /// Set only in buttonOK_Click once at least one row is selected; FormClosed reports it to
        /// the event handlers.
        /// </summary>
        private bool OKClicked;
        private string DBName;
        private bool ReadStartBalanceRecords;

        /// <summary>
        /// Passed to every business call; failures are collected in it through ErrorAdd and shown
        /// later by ShowErrorMessage.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Asset whose entries RefreshGrid lists, or 0 when none is chosen. Set by Init from the
        /// caller's item ID and changed by the combo picker or Return/Tab in the combo.
        /// </summary>
        private int FixedAssetsID;
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Only one of these two connections is assigned, depending on isDBCompactEdition.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Set only by the second constructor, where it defaults to true; false hides Choose and
        /// Cancel and stops Return from choosing. With the first constructor it stays false.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Decides the layout in Init, the settings keys read and written, and whether KeyDown
        /// reacts at all.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Ends up holding the ID of the last selected row processed in buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Period, currencies, cost centre, cost unit and display options. In MDI mode it comes
        /// from saved settings, otherwise from the caller; RefreshGrid replaces it with oucdpcc1's
        /// copy before each reload.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Asset ID given by the caller; it stays 0 with the first constructor, so no asset is
        /// preselected and ListFillData gets 0.
        /// </summary>
        private int FixedAssetsItemIDForStatement;


		#region FORM CONSTRUCT
        /// <summary>
        /// Menu entry point: no DPCC and no asset are passed, so Init reads the DPCC from settings
        /// when the mode is MDIChildForm.
        /// </summary>
        public FormFixedAssetsStatementDetailed(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
			// The compact-edition flag decides which of the two connection fields is filled.
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.DBName = pActiveDatabase.DatabaseName;
			if (isDBCompactEdition)this.DBCeConnection = pActiveDatabase.DBCeConnection;
			else this.DBConnection = pActiveDatabase.DBConnection;
			this.MyORIS_Interface = pORIS_Interface;
			// Has to run before Init, because Init moves, resizes and hides the designer's
			// controls.
			InitializeComponent();
			// На главную форму
			this.ShowInTaskbar = true;
			// An exception in Init is recorded in ActiveDatabase instead of escaping, so the form
			// is still built; Load shows the recorded errors when ErrorsCount is above zero.
			try{this.Init();}catch(Exception Exp){this.ActiveDatabase.ErrorAdd(-1, "Error!", Exp.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);}
		}
		//Из других классов
        public FormFixedAssetsStatementDetailed(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, int pItemID, bool pReadStartBalanceRecords = false, bool pShowChooseButton = true)
        {
			// Used by other forms: the caller supplies the DPCC struct and the asset to list; the
			// optional flags default to not reading start balance records and showing the Choose
			// button.
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.MyDPCCstruct = pDPCC;
			this.FixedAssetsItemIDForStatement = pItemID;
			this.DBName = pActiveDatabase.DatabaseName;
			this.ReadStartBalanceRecords = pReadStartBalanceRecords;
			this.ShowChooseButton = pShowChooseButton;
			if (isDBCompactEdition)this.DBCeConnection = pActiveDatabase.DBCeConnection;
			else this.DBConnection = pActiveDatabase.DBConnection;
			this.MyORIS_Interface = pORIS_Interface;
			InitializeComponent();
			// На главную форму
			this.ShowInTaskbar = true;
			
			if (this.Owner == null)
				this.ShowInTaskbar = true ;
			else
				this.ShowInTaskbar = false ;
			
			try{this.Init();}catch(Exception Exp){this.ActiveDatabase.ErrorAdd(-1, "Error!", Exp.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);}
		}
		
		/// <summary>
		/// Prepares layout, DPCC, filter and sort for the show mode, loads the first rows and binds
		/// them to the grid. Every error path reports through ShowErrorMessage and continues
		/// instead of aborting.
		/// </summary>
		private void Init()
		{
			string LocDPCCstructXML;
			// MDI child: the wait cursor is set, the Choose and Cancel buttons are hidden and the
			// DPCC comes from saved settings.
			if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				this.MinimumSize = new System.Drawing.Size(0,0);
				this.buttonOK.Visible = false;
				this.buttonClose.Visible = false;
				// The grid grows by one button height to fill the space the hidden buttons leave.
				this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + buttonOK.Height;
				
				//Получаем период, валюты, центры затрат, единицы измерения при вызове формы из меню
				LocDPCCstructXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit",this.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
				oucdpcc1.SetXML_ToDPCCstruct(LocDPCCstructXML);
				MyDPCCstruct = oucdpcc1.MyDPCCstruct;
				
				//Переустановить период по первоначальной загрузке программы
				bool LocIsGlobalPeriodEnabled = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings","SetGlobalPeriod/" + this.DBName, "true", this.MyORIS_Interface, true)) ;
				if (LocIsGlobalPeriodEnabled == true)
				{
					string LocGlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings","GlobalPeriod/" + this.DBName, "", this.MyORIS_Interface, true);
					// Only the dates of the global period replace the saved ones; currencies and
					// cost centres keep their saved values.
					TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(LocGlobalPeriod);
					MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
					MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
				}
			}
			else
			{
				// Dialog or selection mode: DoEvents lets the wait cursor appear before the slow
				// load that follows.
				System.Windows.Forms.Application.UseWaitCursor = true;
				System.Windows.Forms.Application.DoEvents();
				this.MinimizeBox = false;
				this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
				// With AutoSize off the toolstrips keep their designer widths, so the chained X
				// positions below stay predictable.
				this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
				// Toolstrips sit side by side: Action at X 2 and width 156 puts Tools at 158, and
				// Tools' width of 253 puts Miscellaneous at 411.
				this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
				this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // Controls are stacked under the toolstrips: oucdpcc1 at Y 25, splitContainer1 at
                // 25 + 56 = 81, and the grid at 81 + 28 + 1 = 110.
                oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
				this.splitContainer1.Location = new System.Drawing.Point(this.splitContainer1.Location.X,this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
				this.dataTreeGridView1.Location = new System.Drawing.Point(0, splitContainer1.Location.Y + this.splitContainer1.Height + 1);
				if (!ShowChooseButton)
				{
					this.buttonOK.Visible = false;
					this.buttonClose.Visible = false;
					// Without buttons the grid reaches the buttons' bottom edge: 389 − 110 + 24 −
					// 2 = 301 pixels high with the designer positions.
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y + this.buttonOK.Height - 2;
				}
				else
				{
					// With buttons the grid stops one pixel above them: 389 − 110 − 1 = 278
					// pixels.
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.dataTreeGridView1.Location.Y - 1;
				}
			}
			// MinValue means no period was ever chosen; the range then starts at FullPeriodStart
			// and ends on January 1 of the following year.
			if(MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
			{
				// При первом включении программы не далано ни одного действия в меню выбора периода. Поэтому в системе отстается дефолтная дата.
				OA_BusinessObject.Tools LocTools = new OA_BusinessObject.Tools();
				MyDPCCstruct.DiapazonStartDate = LocTools.FullPeriodStart(this.ActiveDatabase);
				MyDPCCstruct.DiapazonEndDate = new System.DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
			}
			
			//Установка свойств для грида в зависимости от доступности функций в данной форме
			this.dataTreeGridView1.EnableInsert = true;
			this.dataTreeGridView1.EnableUpdate = true;
			this.dataTreeGridView1.EnableDelete = true;
			this.dataTreeGridView1.EnableCopy = true;
			this.dataTreeGridView1.EnableQuickSearch = true;
			this.dataTreeGridView1.EnablePrint = true;
			this.dataTreeGridView1.EnableFined = true;
			this.dataTreeGridView1.EnableExport = true;
			this.dataTreeGridView1.EnableImport = true;
			this.dataTreeGridView1.EnableStyle = true;
			this.dataTreeGridView1.EnableRecordLog = true;
			this.dataTreeGridView1.EnableSort = false;
			this.dataTreeGridView1.EnableRefresh = true;
			this.dataTreeGridView1.EnableFormOptions = true;
			this.dataTreeGridView1.EnableDrillDown = true;
			// Comma-separated column names whose visibility the grid ties to the DPCC options;
			// they match the names HideColumns toggles.
			this.dataTreeGridView1.FieldsManagedFromDPCC = "Debit stock,Credit stock,Stock balance,Debit balance,Credit balance,Debit amount,Credit amount,Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";

			// Single-currency licence: all equivalent columns are hidden, and a currency list
			// other than the register currency is forced back to it with equivalents switched off.
			if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency) 
			{
			  this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent balance,Credit equivalent balance,Debit equivalent,Credit equivalent,Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
			  if(MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString()) 
			  {
				MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString() ;
				MyDPCCstruct.ShowEquivalent = false ;
				MyDPCCstruct.ShowEquivalent = false ;
			  }
			} 

			// Multi-currency licence: only the second equivalent columns are hidden, and a
			// currency list of "-1" becomes "0".
			if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency) 
			{
			  this.dataTreeGridView1.FieldsNotVisible = "Debit equivalent2 balance,Credit equivalent2 balance,Debit equivalent2,Credit equivalent2";
			  if (MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0"; 
			}   

			// An empty currency list also becomes "0", which makes HideColumns show only the first
			// equivalent columns.
			if (MyDPCCstruct.CurrenciesIDs.Trim() == "") MyDPCCstruct.CurrenciesIDs = "0";

			//Доступность разделов меню в компоненте дата-период-валюта-центрфинотвестветственности-единица измерения. Порядок сквозной, от 1 до N в соотвествии с версткой меню
			this.INIT_MyDPCCstruct();

			//Текст в сожержимом меню выбора периода
			oucdpcc1.SetStructToRichText();
			// MDI mode restores filter and sort under the form/database key that FormClosed
			// writes.
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				this.MinimumSize = new System.Drawing.Size(0, 0);
				this.FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
				if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
			}
			else
			{
				// Selection mode turns whatever Filter holds into FilterXML, and reads the sort
				// only when none is set yet.
				this.FilterXML = this.Filter;
				this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				// Here "/Selection" is joined to the database name without a slash, the same key
				// FormClosed writes in this mode.
				if (this.SORT_String == "") this.SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyORIS_Interface, true);
			}
			
			// On failure the queued error is shown, but Init goes on and binds whatever DataTable
			// holds.
			if (!this.MyFormFixedAssetsStatementDetailed.ListFillData(ActiveDatabase, ref this.DataTable, MyDPCCstruct, this.FixedAssetsItemIDForStatement))
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
			// A preselected asset fills the combo and the label and sets FixedAssetsID, so later
			// refreshes keep listing it; if GetByID fails, FixedAssetsID stays 0.
			if (this.FixedAssetsItemIDForStatement != 0)
			{
				if (this.MyFixedAssets.GetByID(FixedAssetsItemIDForStatement, this.ActiveDatabase, true))
				{
					this.oucComboButton1.textBox1.Text = MyFixedAssets.Code;
					this.LabelFixedAssetsName.Text = MyFixedAssets.Name;
					this.FixedAssetsID = this.FixedAssetsItemIDForStatement;
				}
			}
			// Начинается загрузка данных в показатель
			this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
			// The grid receives the table together with the view name, filter, sort, toolstrips,
			// Tools menu and menu GUID, and manages those controls from then on.
			this.dataTreeGridView1.SetDataSourse(this.DataTable, ActiveDatabase, null, this.MyFormFixedAssetsStatementDetailed.ViewName, this.Name, this.MyORIS_Interface, FilterXML, SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
			// Called after binding, because the columns exist only then; RealHideColumns skips any
			// name that is missing.
			this.HideColumns();

			// Read once per form; CellFormatting finds each type's image here by its ID.
			this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]" , TransactionTypesDT 
													, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
			// Перевод формы на другие языки согласно настройкам
			this.TranslateMDIForm();
			// Runs after the form translation so the translated text of the first and last rows is
			// set on the freshly loaded table.
			this.TranslateStartAndFinalRecord();
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				Cursor.Current = Cursors.Default;
			}
			else
			{
				Application.UseWaitCursor = false;
			}
			// Shows any error queued during Init, including ones from the type table load and the
			// translation.
			MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}
		
		/// <summary>
		/// Chooses which tabs and check boxes the DPCC control offers, then passes the struct by
		/// ref to InitOUCDPCC, which may adjust it.
		/// </summary>
		private void INIT_MyDPCCstruct()
		{
			MyDPCCstruct.ShowDiapazonTab = true;
			MyDPCCstruct.ShowCurrencyTab = true;
			MyDPCCstruct.ShowCostCentreTab = true;
			MyDPCCstruct.ShowCostUnitTab = true;
			MyDPCCstruct.ShowDiapazon = true;
			MyDPCCstruct.ShowDiapazonSplit = false;
			MyDPCCstruct.ShowConsolidateCurrencies = true;
			// Limits the currency tab to a single currency choice, which keeps CurrenciesIDs to
			// one value for HideColumns to test.
			MyDPCCstruct.ChooseOneCurrency = true;
			MyDPCCstruct.ShowCrossRateCheckBox = false;
			MyDPCCstruct.ShowZeroResultsCheckBox = true;
			MyDPCCstruct.ShowStockValuesCheckBox = true;
			MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = true;
			MyDPCCstruct.ShowShowableUnitsCheckBox = false;
			MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
			MyDPCCstruct.ShowEquivalentCheckBox = true;
			MyDPCCstruct.ShowEquivalentCheckBox2 = true;
			// Must run after all the flags above are set, since the control reads them during
			// initialization.
			oucdpcc1.InitOUCDPCC(ActiveDatabase, this.MyORIS_Interface, ref MyDPCCstruct);
		}
		#endregion
		
		/// <summary>
		/// Called from BeforeRefreshGrid and AfterConstructFilter. DataTable is set to null so
		/// ListRefresh builds a new table by ref for the current DPCC and asset.
		/// </summary>
		private void RefreshGrid()
		{
			this.DataTable = null;
			// The forced collection runs only when the database option EnableLaunchGCC is "1".
			if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
			// Начинается загрузка данных в показатель
			this.MyDPCCstruct = oucdpcc1.MyDPCCstruct;
			this.MyFormFixedAssetsStatementDetailed.ListRefresh(ref this.DataTable, this.MyDPCCstruct, this.FixedAssetsID);
			MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			// Fresh rows carry untranslated text, so the first and last rows are translated again.
			TranslateStartAndFinalRecord();
			this.HideColumns();
		}

		#region Translate_MDIForm
		/// <summary>
		/// The first and last rows are the start and final records; only their Correspondent
		/// account text is passed through TranslateString. With fewer than two rows nothing
		/// changes.
		/// </summary>
		private void TranslateStartAndFinalRecord()
		{
			if (this.DataTable.Rows.Count >= 2)
			{
				this.DataTable.Rows[0]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(this.DataTable.Rows[0]["Correspondent account"].ToString(), this.MyORIS_Interface, "JaldaDor");
				this.DataTable.Rows[DataTable.Rows.Count-1]["Correspondent account"] = MyVELVETRO_Tools.TranslateString(this.DataTable.Rows[DataTable.Rows.Count - 1]["Correspondent account"].ToString(), this.MyORIS_Interface, "JaldaDor");
			}
		}
		
		/// <summary>
		/// Keeps the ResourceManager in LocRM, whose BaseName later error displays use, then
		/// adjusts the equivalent column headers for the register currencies and the DPCC.
		/// </summary>
		public void TranslateMDIForm()
		{
			this.LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, null);
			MyVELVETRO_Tools.ChangeEquivalentColumns(this.dataTreeGridView1.treeGridView1,this.MyORIS_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
		}
		#endregion
		#region ON FORM METHODS
        /// <summary>
        /// Shows errors recorded by the constructor or Init, focuses the grid and reselects the
        /// rows whose ID field appears in SelectedIDs.
        /// </summary>
        private void FormFixedAssetsStatementDetailed_Load(object sender, EventArgs e)
        {
            //Error
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            //Select some row
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyFormFixedAssetsStatementDetailed.IDFieldName);
        }

		/// <summary>
		/// In MDI mode the new DPCC is saved at once; the grid refresh then raises
		/// BeforeRefreshGrid, which reloads the rows through RefreshGrid.
		/// </summary>
		private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
		{
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
			}
			this.dataTreeGridView1.RefreshGrid();
			// Runs after the refresh, when MyDPCCstruct already holds the control's new values.
			HideColumns();
		}
		
		/// <summary>
		/// The grid asks the form for data; the form rebuilds DataTable and hands it back through
		/// e.pDatatable.
		/// </summary>
		private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.RefreshGrid();
			e.pDatatable = this.DataTable;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Keeps the new filter XML for saving on close; the WHERE text is derived only in MDI mode
		/// before the rows are reloaded.
		/// </summary>
		private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.FilterXML = e.FilterXML;
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
			this.RefreshGrid();
			e.pDatatable = this.DataTable;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Builds a comma-separated list of the ID field of each selected row. For selected rows
		/// with IDs 7 and 12 SelectedIDs becomes "7,12" and SelectedID 12. With no selection the
		/// grid alarm is raised and the form stays open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
            this.SelectedIDs = "";
            int[] Indexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (Indexes != null && Indexes.Length > 0)
            {
                for (int i = 0; i < Indexes.Length; i++)
                {
                    if (this.SelectedIDs != "") this.SelectedIDs += ",";
                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[Indexes[i]][this.MyFormFixedAssetsStatementDetailed.IDFieldName];
                    this.SelectedID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[Indexes[i]][this.MyFormFixedAssetsStatementDetailed.IDFieldName].ToString());
                }
            }
            if (Indexes == null || Indexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            this.OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
		}

		/// <summary>
		/// Closes without setting OKClicked, so the closing event reports false.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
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

		private void styleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The style dialog can change column visibility, so HideColumns reapplies the
			// DPCC-driven rules afterwards.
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

		private void toolStripButtonFined_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFind();
		}

		private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowPrintPreview();
		}

		private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFilter();
		}

		private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
		{
			// Same as the Style menu item: the DPCC column rules are reapplied after the dialog.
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

		private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
		{
            Rectangle ControlRectangle = this.toolStripButtonDrillDown.Bounds;
        }

		private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
		{
            Rectangle ControlRectangle = this.drillDownToolStripMenuItem.Bounds;
		}

		private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}
		
		private void sortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}
		
		/// <summary>
		/// Only stores the sort clause; it is handed to the settings in FormClosed.
		/// </summary>
		private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
		{
			this.SORT_String = e.SortResult ;
		}

		/// <summary>
		/// KeyPreview is on, so the form sees keys before its controls. In MDI mode keys are
		/// ignored; otherwise Escape closes and Return chooses, each only when
		/// DetectFocusOnFormControll returns true.
		/// </summary>
		private void FormFixedAssetsStatementDetailed_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
			if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
				this.Close();
			}
			// Return chooses only when the Choose button is shown, through the same path as
			// clicking it.
			if (e.KeyCode == Keys.Return && this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
				buttonOK_Click(null, null);
			}
		}

		/// <summary>
		/// Only a new style is saved; the columns are then re-hidden because the saved style can
		/// change their visibility.
		/// </summary>
		private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
		{
			if (e.IsStyleNew)
			{
				this.dataTreeGridView1.SaveGridStyle();
				this.HideColumns();
			}
		}

		/// <summary>
		/// The print header is the DPCC text followed by the link caption, the asset code and its
		/// name, e.g. "...Fixed asset: A-01 Lathe".
		/// </summary>
		private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
		{
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text + linkLabel1.Text + ": " + this.oucComboButton1.textBox1.Text.Trim() + " " + this.LabelFixedAssetsName.Text.Trim();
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
			this.dataTreeGridView1.ShowFormOptions();
		}
		
		/// <summary>
		/// Passes the control's current DPCC rather than MyDPCCstruct, which is only updated on the
		/// next RefreshGrid.
		/// </summary>
		private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
		{
			e.DPCC = this.oucdpcc1.MyDPCCstruct;
		}

		/// <summary>
		/// Same as drill-down: the control's current DPCC goes to the grid's miscellaneous action.
		/// </summary>
		private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
		{
			e.DPCC = this.oucdpcc1.MyDPCCstruct;
		}

		/// <summary>
		/// e.ReturnValue is a comma-separated list of entry IDs. Those entries are read with the
		/// current DPCC into TMPDataTable; on error the method stops. Each ID is then synchronized
		/// into the grid's source table through a delegate built once and reused.
		/// </summary>
		private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
		{
			OA_BusinessObject.Entries ForSyncronization = new OA_BusinessObject.Entries();
			DataTable TMPDataTable = new DataTable();
			ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false);
			if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;
			string[] ReturnValues = e.ReturnValue.Split(',');
			if (ReturnValues.Length == 0) return;
			MethodInvoker mi = null;
			for (int i = 0; i < ReturnValues.Length; i++)
			{

				// Synchronization runs only through Invoke, that is when the event arrives on a
				// thread other than the grid's.
				if (this.dataTreeGridView1.InvokeRequired)
				{
					if (mi == null)
					{
						mi = delegate
						{
							DataTable LocSourceDataTable = this.dataTreeGridView1.SourceDataTable;
							// Invoke is synchronous, so on each call the delegate reads
							// ReturnValues at the current value of i.
							MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref LocSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
						};
					}
					this.dataTreeGridView1.Invoke(mi);

				}
			}
		}

		/// <summary>
		/// Cancels the grid's own row deletion; after confirmation it deletes whole transactions,
		/// because a row here is one entry of a transaction.
		/// </summary>
		private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
		{
			e.Cancel = true;
			
			if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all entries!</T>\n\n<T>If you want delete only selected entry, do this from transaction update form.</T>\n\n<T>Delete transaction with all entries anyway?</T>"	, this.MyORIS_Interface, "JaldaDor"),
															MyVELVETRO_Tools.TranslateString("Delete transaction"	, this.MyORIS_Interface, "JaldaDor")
															,MessageBoxButtons.YesNo
															,MessageBoxIcon.Exclamation
															,MessageBoxDefaultButton.Button2)== DialogResult.Yes)
			{
				//Проверка неповторяющихся ID. Потребуется в тех случаях если pRowsForDelete содержит несколько одинаковых ID
				int[] IDForDelete = new int[e.RowsForDelete.Length];
				// Collects distinct transaction IDs into the first free slots, with 0 marking the
				// end. Rows for transactions 5, 5 and 8 give [5, 8, 0], so 5 and 8 are deleted and
				// the loop below stops at the 0.
				for (int i = 0; i < e.RowsForDelete.Length; i++)
				{
					int TMP_ID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString());
					for (int x = 0; x < e.RowsForDelete.Length; x++)
					{
						if (IDForDelete[x] == 0)
						{
							IDForDelete[x] = TMP_ID;
							break;
						}
						if (IDForDelete[x] == TMP_ID) break; 
					}
				}
				// The progress bar is sized by row count, so with duplicate transactions it stops
				// before reaching the end.
				this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
				for (int i = 0; i < e.RowsForDelete.Length; i++)
				{
					this.MyORIS_Interface.Progress(i);
					if (IDForDelete[i] == 0) break;
					// The first failed delete shows its error and stops the loop; transactions
					// deleted before it stay deleted.
					if (!this.MyTransaction.Delete(IDForDelete[i], this.ActiveDatabase, true))
					{
						MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
						break;
					}
					// Removes the deleted transaction's rows from the grid table right away; the
					// full refresh follows after the loop.
					this.deleteEntriesFromList(IDForDelete[i].ToString());
				}
				this.MyORIS_Interface.ProgressFinish();
				this.dataTreeGridView1.RefreshGrid();
			}
		}
		
		/// <summary>
		/// Deletes every source row of the given transaction. AcceptChanges removes the rows from
		/// the table instead of leaving them marked Deleted.
		/// </summary>
		void deleteEntriesFromList(string OA_TransactionsID)
        {
            foreach ( DataRow Row in this.dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'"))
            {
                Row.Delete();
            }
            this.dataTreeGridView1.SourceDataTable.AcceptChanges();
        }


		/// <summary>
		/// Import is cancelled here; the message tells the user where transactions are imported
		/// instead.
		/// </summary>
		private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
		{
			e.Cancel = true;
			System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>]."	, this.MyORIS_Interface, "JaldaDor"),
															   MyVELVETRO_Tools.TranslateString("Import"	, this.MyORIS_Interface, "JaldaDor"),
															   MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
        
		/// <summary>
		/// Cancels the grid's own insert and opens the transaction form in insert mode (action 0).
		/// </summary>
		private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
		{
			e.Cancel = true;
			CallFormUpdate(0, e.AddChild, e.Duplicate);
		}
		
		/// <summary>
		/// Callers pass 0 for insert and 1 for update; 2 returns at once. For update the
		/// transaction ID, entry ID and current column name come from the current row.
		/// ShowMessageBeforeUpdateTransaction returns which case below runs and can change
		/// LocTransactionID.
		/// </summary>
		private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
		{
			if (pUpdateAction == 2) return;
			
			int LocColIndex = this.dataTreeGridView1.GetGridViewColIndex();
			int LocRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
			int TransactionsID = 0;
			int EntriesID = 0;
			string LocColName = "";
			if (pUpdateAction > 0)
			{
				// int.Parse throws when the current row's ID cells are empty or DBNull.
				TransactionsID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
				EntriesID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
				LocColName = this.dataTreeGridView1.treeGridView1.Columns[LocColIndex].Name;
			}
			int LocTransactionID = TransactionsID;
			int ReturnState = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, this.ActiveDatabase, this.MyORIS_Interface, EntriesID, Duplicate, ref LocTransactionID);

			switch (ReturnState)
			{
				// Продолжить выполнение операции
				case 0:
				{
					// Shown without waiting; the result comes back through GetTransactionUpdateID
					// when that form closes.
					FormTransactionsUpdate frmT = new FormTransactionsUpdate(pUpdateAction, TransactionsID, this.ActiveDatabase, this.MyORIS_Interface, EntriesID, LocColName, null, true);
					frmT.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(this.GetTransactionUpdateID);
					frmT.Show();	
					break;
				}
				// Отменить выполнение операции и обновить сетку без вызова формы
				case 1:
				{
					// Uses LocTransactionID, which ShowMessageBeforeUpdateTransaction may have
					// replaced.
					this.RefreshTransactionRecords(pUpdateAction, LocTransactionID.ToString());
					break;
				}
				// Ничего не делать. Текущая операция уже отменена в вызывающем методе ShowMessageBeforeUpdateTransaction
				case 2:
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Ignored while no asset code is in the combo; otherwise an OK result from the transaction
		/// form refreshes the grid.
		/// </summary>
		private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
		{
            if (this.oucComboButton1.textBox1.Text == "") return;
			if(e.OKClicked)
			{
				RefreshTransactionRecords(e.UpdateAction, e.IDValue);
			}
		}
		
		/// <summary>
		/// Reads the changed transaction's entries; if the read succeeds and the action is 0 or 1
		/// the whole grid is refreshed. Otherwise the previous cell position is put back.
		/// </summary>
		private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
		{
			int LocColIndex = (int)this.dataTreeGridView1.GetGridViewColIndex();
			int LocRowIndex = (int)this.dataTreeGridView1.GetGridViewRowIndex();

			OA_BusinessObject.Entries ReadEntries = new OA_BusinessObject.Entries();
			DataTable ReadDataTable = new DataTable();
			if (ReadEntries.ListFillData(ActiveDatabase, ref ReadDataTable, new GalmeBex.DPCCstruct(), 0, "[OA_TransactionsID]=" + e_IDValue, "", false))
			{
                if (e_UpdateAction == 0)
                {
                    this.dataTreeGridView1.RefreshGrid();
                    return;
                }
                else if (e_UpdateAction == 1)
                {
                    this.dataTreeGridView1.RefreshGrid();
                    return;
                }
			}
			this.dataTreeGridView1.CurrentRowIndex = LocRowIndex;
			this.dataTreeGridView1.CurrentColumnIndex = LocColIndex;
		}
		
		/// <summary>
		/// Opens the change log of the row's transaction; for a row index below 0 the ItemID stays
		/// 0. The log window's owner is the parent form.
		/// </summary>
		private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
		{
			e.Cancel = true;
			int ItemID = 0;
			if (e.RowIndex >= 0)
			{
				ItemID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
			}
			VELVETRO.FormRecordLog RL = new VELVETRO.FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", ItemID, false, "");
			RL.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
			RL.Show();
		}

		/// <summary>
		/// Cancels the grid's own editing; the start and final record rows are skipped because they
		/// belong to no transaction.
		/// </summary>
		private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
		{
			e.Cancel = true; 
			// Проверка на начальную и конечную запись
			if (this.dataTreeGridView1.CurrentRowIndex == 0 || this.dataTreeGridView1.CurrentRowIndex == this.dataTreeGridView1.SourceDataTable.Rows.Count - 1) return;

			CallFormUpdate(1, false, false);
		}
		
		/// <summary>
		/// Every exception is swallowed, so a bad index or missing column leaves the cell's default
		/// formatting. The grid row index is used directly as the source table row index.
		/// </summary>
		private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			
			try
			{
				DataRow LocSourceDataTableRow;
				LocSourceDataTableRow = this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
				string ColumnName;
				ColumnName = this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;

				Color LocOldCellForeColor;
				switch(ColumnName)
				{
					case "Delay":
                    {
                        // A non-null value of "True" shows the flag image; DBNull or False shows
                        // the empty image so the cell never holds the raw boolean.
                        if (!DBNull.Value.Equals(LocSourceDataTableRow[e.ColumnIndex]) && bool.Parse(LocSourceDataTableRow[e.ColumnIndex].ToString()))
                            e.Value = JaldaDor.Properties.Resources.Delay;
                        else e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        break;
                    }
					case "Documental confirm":
                    {
                        if (!DBNull.Value.Equals(LocSourceDataTableRow[e.ColumnIndex]) && bool.Parse(LocSourceDataTableRow[e.ColumnIndex].ToString()))
                            e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
						else e.Value = JaldaDor.Properties.Resources.EmptyImage;
						break;
                    }
					case "Correspondent account":
                    {
                        LocOldCellForeColor = Color.Black;
                        // Category "0" is black, "1" is coloured by Item type 0, 1 or other, and
                        // "2" by whether Is person is "True"; any other category keeps the default
                        // style.
                        switch (LocSourceDataTableRow["Category"].ToString())
                        {
                            //Пустая строка
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            //Имущество
                            case "1":
                                if (LocSourceDataTableRow["Item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = this.MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (LocSourceDataTableRow["Item type"].ToString() == "1")
                                {
                                    e.CellStyle.ForeColor = this.MyVELVETRO_Tools.FixedAssetsForeColor;
                                    e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                }
                                else
                                {
                                    e.CellStyle.ForeColor = this.MyVELVETRO_Tools.ServiceForeColor;
                                    e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.ServiceSelectionForeColor;
                                }
                                break;
                            //Субконто
                            case "2":
                                if (LocSourceDataTableRow["Is person"].ToString() == "True")
                                {
                                    e.CellStyle.ForeColor = this.MyVELVETRO_Tools.PersonForeColor;
                                    e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.PersonSelectionForeColor;
                                }
                                else
                                {
                                    e.CellStyle.ForeColor = this.MyVELVETRO_Tools.OrganzationForeColor;
                                    e.CellStyle.SelectionForeColor = this.MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                }
                                break;
                        }
                        break;
                    }
					case "Transaction type":
                    {
                        try
                        {
                            int TransactionTypesID = this.MyORIS_Tools.GetIntValue(LocSourceDataTableRow["TransactionTypesID"].ToString());
                            // Only positive type IDs are looked up; FindInDataTable returns -1
                            // when the type is missing, and the cell then keeps no image.
                            if (TransactionTypesID > 0)
                            {
                                int rindex = this.MyORIS_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", TransactionTypesID.ToString(), 0, false);
                                if (rindex != -1)
                                {
                                    TextBoxAndImageCell TB = this.dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                                    if (TB != null)
                                    {
                                        TB.Image = this.MyORIS_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[rindex]["Image"]);
                                    }
                                }
                            }
                        }
                        catch { }
                        break;
                    }
                }
            }
			catch{}
		}

		/// <summary>
		/// Rows whose Main entry is True get NominalColor; the first and last rows, the start and
		/// final records, are drawn bold.
		/// </summary>
		private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
            // RowPrePaint fires repeatedly; the guard skips restyling when the same row index
            // comes in again.
            if (this.PrevRowIndex == e.RowIndex) return;
            this.PrevRowIndex = e.RowIndex;
			DataGridViewRow row = this.dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
			if (row.Cells["Main entry"].Value.ToString() == "True")
			{
                row.DefaultCellStyle.BackColor = this.NominalColor;
			}
			if (e.RowIndex == 0 || e.RowIndex == this.dataTreeGridView1.treeGridView1.Rows.Count - 1)
			{
                row.DefaultCellStyle.Font = new Font(this.dataTreeGridView1.Font, FontStyle.Bold);
			}
		}

		/// <summary>
		/// Handles three combo requests: filling suggestions while typing, the browse button, and
		/// Return or Tab after choosing a suggestion. Each path that changes the asset ends in a
		/// grid refresh.
		/// </summary>
		private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
		{
			if (e.FillComboListValueNeeded)
			{
				// Without this, rows from the previous keystroke would stay in the list.
				e.ComboList.Clear();//Обязательно

				// Lists Item type 1 assets whose code starts with, or whose name contains, the
				// typed text in upper case, at most ComboButtonListItemsCount rows sorted by Code.
				// Typing "ab" matches codes starting with "AB" and names containing "AB".
				if (!this.MyFixedAssets.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, "[Item type]=1 AND (UPPER([Code]) LIKE N'" + this.MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + this.MyORIS_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Code]", 0, false))
				{
					this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
					return;
				}
				else
				{
					// Each suggestion row holds the display text "Code Name", the code, and the
					// OA_ItemsID.
					for (int x = 0; x < this.ListForBrows.Rows.Count; x++)
					{
						e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[x]["Code"].ToString() + " " + this.ListForBrows.Rows[x]["Name"].ToString(),
															this.ListForBrows.Rows[x]["Code"].ToString(), 
															this.ListForBrows.Rows[x]["OA_ItemsID"].ToString() });
					}
				}
			}
			else if (e.ButtonClicked)
			{
				// Opens the fixed asset picker modally, starting at the current asset. OK with ID
				// 0 clears the combo and label; any other ID reloads the asset and shows its code
				// and name.
				FormFixedAssets frm = new FormFixedAssets(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyORIS_Interface, this.MyFixedAssets.ID.ToString());
				if (frm.ShowDialog() == DialogResult.OK)
				{
					this.FixedAssetsID = frm.SelectedID;
					if (this.FixedAssetsID == 0)
					{
						this.oucComboButton1.textBox1.Text = "";
						this.LabelFixedAssetsName.Text = "";
					}
					else
					{
						this.MyFixedAssets.GetByID(this.FixedAssetsID, this.ActiveDatabase, true);
						if (this.ActiveDatabase.IsError()) MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, LocRM.BaseName, true);
						else
						{
							this.oucComboButton1.textBox1.Text = this.MyFixedAssets.Code;
							this.LabelFixedAssetsName.Text = this.MyFixedAssets.Name;
						}
					}
					// Refreshes after any OK, including a clearing one, so the list always matches
					// FixedAssetsID.
					this.dataTreeGridView1.RefreshGrid();
				}
			}
			else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
			{
				// An empty Tag means no suggestion was chosen, and nothing changes.
				if (this.oucComboButton1.Tag == "") return;

				this.MyFixedAssets.Get(int.Parse(this.oucComboButton1.Tag), this.ActiveDatabase, true);
				if (this.ActiveDatabase.IsError()) MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, LocRM.BaseName, true);
				else
				{
					// An ID of 0 from Get clears both fields; otherwise the name and code are
					// shown before the refresh.
					this.FixedAssetsID = this.MyFixedAssets.ID;
                    if (this.FixedAssetsID == 0)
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
				// Focus returns to the grid whether or not loading the asset succeeded.
				this.dataTreeGridView1.Focus(); 
			}
		}
		#endregion
		#region MENU METHODS
		private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.InsertNewRecord();
		}

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

		private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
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
		/// Saves settings by mode, the grid style and form options, raises the result event, then
		/// releases tables and helpers. The order matters: SaveGridStyle needs the grid before it
		/// is disposed.
		/// </summary>
		private void FormFixedAssetsStatementDetailed_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				// MDI mode keeps filter, sort and DPCC per form and database; selection mode below
				// keeps only the sort under the "/Selection" key.
				MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyORIS_Interface);
				MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyORIS_Interface);
				MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit",this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyORIS_Interface);
			}
			else
			{
				MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyORIS_Interface);
			}
			this.dataTreeGridView1.SaveGridStyle();
			MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
			// Raised after the settings are saved and before the helpers are disposed, carrying
			// SelectedIDs and OKClicked.
			OnGetFixedAssetsStatementDetailedID(new GetFixedAssetsStatementDetailedIDEventArgs(SelectedIDs, OKClicked));
			this.DataTable = null;
			this.ListForBrows = null; 
			this.TransactionTypesDT = null;
			MyVELVETRO_Tools.Dispose();
			MyORIS_Tools.Dispose();
			MyFormFixedAssetsStatementDetailed.Dispose();
			MyTransaction.Dispose();
			TMP_DPCC.Dispose();
			this.dataTreeGridView1.Dispose();
			if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
		}

		#endregion
		#region Из фугги

		
		/// <summary>
		/// Sets a column's visibility only if it exists, so names missing from the current view are
		/// ignored.
		/// </summary>
		private void RealHideColumns(string ColName, bool IsVisible)
		{
			if (MyVELVETRO_Tools.IsColumnExists(this.dataTreeGridView1.treeGridView1, ColName))
			{
				this.dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;
			}
		}
		/// <summary>
		/// Stock columns follow ShowStockValues. Currency "0" shows only the first equivalent
		/// columns; "-1" hides amounts and first equivalents and shows the second ones; a specific
		/// currency shows amounts and sets equivalents by ShowEquivalent and ShowEquivalent2.
		/// Exceptions are recorded, not thrown.
		/// </summary>
		private void HideColumns()
		{
			try
			{
				this.RealHideColumns("Debit stock",					this.MyDPCCstruct.ShowStockValues);
				this.RealHideColumns("Credit stock",					this.MyDPCCstruct.ShowStockValues);
				this.RealHideColumns("Stock balance",					this.MyDPCCstruct.ShowStockValues);

				if (this.MyDPCCstruct.CurrenciesIDs == "0")
				{
					this.RealHideColumns("Debit balance",				false);
					this.RealHideColumns("Credit balance",				false);
					this.RealHideColumns("Debit amount",				false);
					this.RealHideColumns("Credit amount",				false);
					this.RealHideColumns("Debit equivalent balance",	true);
					this.RealHideColumns("Credit equivalent balance",	true);
					this.RealHideColumns("Debit equivalent",			true);
					this.RealHideColumns("Credit equivalent",			true);
					this.RealHideColumns("Debit equivalent2 balance",	false);
					this.RealHideColumns("Credit equivalent2 balance",	false);
					this.RealHideColumns("Debit equivalent2",			false);
					this.RealHideColumns("Credit equivalent2",			false);
				}
                else if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    this.RealHideColumns("Debit balance", false);
                    this.RealHideColumns("Credit balance", false);
                    this.RealHideColumns("Debit amount", false);
                    this.RealHideColumns("Credit amount", false);
                    this.RealHideColumns("Debit equivalent balance", false);
                    this.RealHideColumns("Credit equivalent balance", false);
                    this.RealHideColumns("Debit equivalent", false);
                    this.RealHideColumns("Credit equivalent", false);
                    this.RealHideColumns("Debit equivalent2 balance", true);
                    this.RealHideColumns("Credit equivalent2 balance", true);
                    this.RealHideColumns("Debit equivalent2", true);
                    this.RealHideColumns("Credit equivalent2", true);
                }
				else
				{
					this.RealHideColumns("Debit balance",				true);
					this.RealHideColumns("Credit balance",				true);
					this.RealHideColumns("Debit amount",				true);
					this.RealHideColumns("Credit amount",				true);
					this.RealHideColumns("Debit equivalent balance",	this.MyDPCCstruct.ShowEquivalent);
					this.RealHideColumns("Credit equivalent balance",	this.MyDPCCstruct.ShowEquivalent);
					this.RealHideColumns("Debit equivalent",			this.MyDPCCstruct.ShowEquivalent);
					this.RealHideColumns("Credit equivalent",			this.MyDPCCstruct.ShowEquivalent);
					this.RealHideColumns("Debit equivalent2 balance",	this.MyDPCCstruct.ShowEquivalent2);
					this.RealHideColumns("Credit equivalent2 balance",	this.MyDPCCstruct.ShowEquivalent2);
					this.RealHideColumns("Debit equivalent2",			this.MyDPCCstruct.ShowEquivalent2);
					this.RealHideColumns("Credit equivalent2",			this.MyDPCCstruct.ShowEquivalent2);
				}
			}
			catch (Exception Exp)
			{
				this.ActiveDatabase.ErrorAdd(-1, "Error!", Exp.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
			}
		}
        
			
		/// <summary>
		/// Opens the edit form for the chosen asset without waiting; with no asset chosen the link
		/// does nothing.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.FixedAssetsID != 0)
			{
				FormFixedAssetsUpdate FUPD = new FormFixedAssetsUpdate(1, FixedAssetsID, ActiveDatabase,MyORIS_Interface,null);
				FUPD.Show();
			}
		}
		
		/// <summary>
		/// The split button's main part just opens its own drop-down.
		/// </summary>
		private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
		{
            this.toolStripButtonDrillDown.ShowDropDown();
		}
		
		/// <summary>
		/// Starts the progress bar only when the grid asks for it, then reports progress with -1 on
		/// every call.
		/// </summary>
		private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
		{
			if (e.IsProgressStart)this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
			this.MyORIS_Interface.Progress(-1);
		}
		
		/// <summary>
		/// Closes the progress bar started in BeforeStartDelete.
		/// </summary>
		private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
		{
			this.MyORIS_Interface.ProgressFinish();
		}
		
		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.CopyMarkedRecords();
		}
		
		private void toolStripButtonCopy_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.CopyMarkedRecords();
		}
		
		/// <summary>
		/// Applies saved form options once the form is displayed; FormClosed saves them back with
		/// SaveFormOptionsInToUI.
		/// </summary>
		private void FormFixedAssetsStatementDetailed_Shown(object sender, EventArgs e)
		{
			MyVELVETRO_Tools.SetFormOptionsFromUI(this,this.Name,MyORIS_Interface);
		}

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
			// The exported table gets the same equivalent-column adjustment that TranslateMDIForm
			// applies to the grid.
			MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, this.MyORIS_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);

        }

        #endregion
    }
}
