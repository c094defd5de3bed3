/*
 * Shows item balances in a tree grid, with a parameter control above it for date, currency, cost
 * centre and cost unit. When the form is an MDI child, it reads its parameters, filter, sort and
 * unit checkbox from per-database settings and saves them again. In any other mode it works as a
 * chooser dialog: the caller passes in parameters, filter, sort and preselected IDs, and gets the
 * chosen IDs back through the GetItemsBalancesItemsID event raised on closing. Each refresh goes
 * the same way: the grid raises BeforeRefreshGrid, the private RefreshGrid re-queries
 * ItemsBalances into DataTable, and AfterRefreshGrid then runs ReorganizeColumns to format, title
 * and order the result columns. MyDPCCstruct, Filter, FilterXML, SORT_String and DataTable are
 * shared by all these handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using VELVETRO;
using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormItemsBalances : Form, TranslateMDI, RefreshGridMDIForm 
    {
        #region FormItemsBalancesEventHandler
        /// <summary>
        /// Raised once from FormClosing, however the form closes. It carries SelectedIDs, whether
        /// Choose completed, and the grid's source table. OKClicked stays false when the user
        /// closes with Close or Escape.
        /// </summary>
        public event GetItemsBalancesItemsIDEventHandler GetItemsBalancesItemsID;
        /// <summary>
        /// With no subscribers the null check makes raising the event do nothing.
        /// </summary>
        protected virtual void OnGetItemsBalancesItemsID(GetItemsBalancesItemsIDEventArgs e)
        {
            if (GetItemsBalancesItemsID != null)
            {
                GetItemsBalancesItemsID(this, e);
            }
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Task menu identifier, passed unchanged to SetDataSourse.
        /// </summary>
        private string TaskMenuGUID = "4B561F02-EE11-4B3C-9623-F4F6C0574966";
        /// <summary>
        /// FilterXML is the filter as XML. Filter is the WHERE text that GetWHERE_From_FilterXML
        /// derives from it. Init and AfterConstructFilter update both together.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text from the grid's sort form. FormClosing saves it under a key that depends on
        /// the show mode.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// In dialog mode the constructor's pFilter_String lands here first. Init then treats it as
        /// filter XML: it copies it to FilterXML and replaces this field with the derived WHERE
        /// text.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// These helper objects live as long as the form and are disposed in
        /// FormItemsBalances_FormClosed.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        ItemsBalances MyItemsBalances = new ItemsBalances();
        /// <summary>
        /// Used only to parse the global period XML so that its Date can be copied into
        /// MyDPCCstruct.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();
        Tools MyTools = new Tools();

        /// <summary>
        /// Number formats for stock and finance columns. Init reads them from settings with
        /// defaults; SetFormatAndColorForResultFelds applies them.
        /// </summary>
        string StockValueFormat = "";
        string FinanceValueFormat = "";
        /// <summary>
        /// Both arrays have three slots, filled in Init with enum names for codes 0 to 2.
        /// FormItemsBalances_Load translates them, and CellFormatting shows them in place of the
        /// raw codes.
        /// </summary>
        string[] VATTypesItem = new string[3];
        string[] ItemTypes = new string[3];
        /// <summary>
        /// Passed by ref to ListFillData and ListRefresh so that they can supply the table.
        /// RefreshGrid nulls it before each query.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Left empty. It is only handed to SetDataSourse.
        /// </summary>
        private DataTable FieldDescription = new DataTable();

        /// <summary>
        /// Initial checkbox state. Only the dialog branch of Init uses it; the MDI branch restores
        /// the checkbox from settings.
        /// </summary>
        private bool ShowResultsInSaleUnit;
        /// <summary>
        /// Reaches only the first query in Init. RefreshGrid always passes false in that position.
        /// </summary>
        private bool ShowOnlyTotalRezults;
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which of the two connections is kept. The other one stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private String DBName;
        private DataBase ActiveDatabase;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;

        /// <summary>
        /// Switches every mode-dependent step: layout, where settings are read and saved, and
        /// keyboard handling.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose, holds the ID of the last selected row, parsed to an int.
        /// </summary>
        public int    SelectedID = 0;
        /// <summary>
        /// Set to true only when Choose ends with at least one row selected.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// The query parameters. RefreshGrid copies the control's oucdpcc1.MyDPCCstruct back into
        /// this field before each query, so changes made in the control take effect.
        /// </summary>
        public DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Read in Init and before every refresh. CellFormatting compares expiration dates against
        /// its date part.
        /// </summary>
        private DateTime ServerDate;

        #endregion

        #region Public Properties
        /// <summary>
        /// Comma-separated row IDs. The value passed in decides which rows Init preselects;
        /// buttonOK_Click rebuilds it from the selection.
        /// </summary>
        public string SelectedIDs = "";
        #endregion

        #region Constructors and Private methods
        ///////////////////////////////////////////////////////////////////////////
        ///Constructors and Private methods
        ///////////////////////////////////////////////////////////////////////////
        public FormItemsBalances( OAFormShowModeENUM pOAFormShowMode,
                                  DataBase pActiveDatabase,
                                  DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // This constructor leaves MyDPCCstruct, filter, sort and SelectedIDs at their
            // defaults. In MDI mode Init then loads parameters, filter and sort from saved
            // settings.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            
            // Only the connection that matches the database edition is stored.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must run before Init, because Init moves, resizes and reads the
            // designer controls.
            InitializeComponent();
            this.ShowInTaskbar = false;

            // Init errors are logged in the database error list instead of being thrown, so the
            // form still opens. FormItemsBalances_Load shows them when ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception exp)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exp.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// The dialog constructor. pDPCC supplies the initial parameters and pFilter_String is
        /// filter XML. In MDI mode Init still replaces MyDPCCstruct with the saved parameters.
        /// </summary>
        public FormItemsBalances( OAFormShowModeENUM pOAFormShowMode, 
                                  DataBase pActiveDatabase,
                                  DORVOTRO_Interface pDORVOTRO_Interface, 
                                  DPCCstruct pDPCC,
                                  string pSelectedIDs = "",
                                  string pFilter_String = "",
                                  string pSORT_String = "",
                                  bool pShowChooseButton = true,
                                  bool pShowResultsInSaleUnit = false,
                                  bool pShowOnlyTotalRezults = false)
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
            ShowResultsInSaleUnit = pShowResultsInSaleUnit;
            ShowOnlyTotalRezults = pShowOnlyTotalRezults;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception exp)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exp.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// The order matters: mode-specific layout and parameters first, then normalising the date
        /// and currency, the filter and sort, parameter setup, the first query and data binding.
        /// After that it preselects rows, translates the form and, last of all, organises the
        /// result columns.
        /// </summary>
        private void Init()
        {
            // Loaded before any rows are bound, because CellFormatting uses it for the expiration
            // colouring.
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            String DLLXML;

            bool HasGlobalPeriod;
            String GlobalPeriod;

            // MDI branch: the buttons are hidden and parameters come from stored settings.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid takes over the space the hidden buttons leave.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;
                // Saved parameter XML, keyed by form name and database. It is empty when nothing
                // has been saved, and the check further down depends on that.
                DLLXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit",
                                                    this.Name + "/" + DBName, "",
                                                    MyDORVOTRO_Interface, true);

                // The control parses the XML, and its resulting struct becomes this form's
                // parameters.
                oucdpcc1.SetXML_ToDPCCstruct(DLLXML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // The default "true" means the global period applies unless the setting turns it
                // off. Only the Date is taken from it.
                HasGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                                          "SetGlobalPeriod/" + DBName,
                                                                                          "true",
                                                                                          MyDORVOTRO_Interface, true));
                if (HasGlobalPeriod)
                {
                    GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                              "GlobalPeriod/" + DBName, "",
                                                              MyDORVOTRO_Interface, true);

                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }

                // With no saved parameters, both stock and finance columns are shown.
                if (DLLXML == "")
                {
                    MyDPCCstruct.ShowStockValues = true;
                    MyDPCCstruct.ShowFinanceValues = true;
                }
                // The unit checkbox is restored from the value that FormClosing saved in MDI mode.
                checkBoxShowInSaleUnit.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                                                          this.Name + "/ShowRezultsInSaleUnit/" + DBName,
                                                                                                          "false",
                                                                                                          MyDORVOTRO_Interface, true));
            }
            else
            {
                // The wait cursor is switched on for the whole application and switched off again
                // at the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;

                // The toolstrips start hidden in the designer. Here they are shown with fixed
                // sizes and placed side by side, and the other controls are stacked below them.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // With designer sizes, toolStripAction at x=2 and 156 wide puts toolStripTools at
                // x=158. Its width of 276 then puts toolStripMiscellaneous at x=434.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);

                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The stacking goes as follows. The control lands at y=0+25=25, the checkbox at
                // 25+56=81, and the grid at 81+24=105.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                checkBoxShowInSaleUnit.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                dataTreeGridView1.Location = new Point(0, checkBoxShowInSaleUnit.Location.Y + checkBoxShowInSaleUnit.Height);

                // Without a Choose button, the grid also covers the button strip. With designer
                // values the height is 465-81-24+24-2=382, against 465-81-24-2=358 when the
                // buttons are shown.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - checkBoxShowInSaleUnit.Location.Y - checkBoxShowInSaleUnit.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - checkBoxShowInSaleUnit.Location.Y - checkBoxShowInSaleUnit.Height - 2;
                }
                // In dialog mode the caller decides the unit checkbox.
                checkBoxShowInSaleUnit.Checked = ShowResultsInSaleUnit;
                // Finance visibility comes from the value FormClosing saved in dialog mode,
                // default false. It overrides whatever pDPCC carried.
                MyDPCCstruct.ShowFinanceValues = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                                                          this.Name + "/ShowFinanceValues/" + DBName,
                                                                                                          "false",
                                                                                                          MyDORVOTRO_Interface, true));
            }

            // Year 1 is DateTime's default, meaning no date was set. The date then becomes the
            // first day of the next calendar year.
            if (MyDPCCstruct.Date.Year == 1)
            {
                MyDPCCstruct.Date = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            }

            // An empty currency list becomes "0". SetFormatAndColorForResultFelds colours cost
            // columns for this value with EquivalentColor.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Turns on every grid feature. The grid works the toolbars and menu that SetDataSourse
            // hands it below.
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

            // MDI mode takes filter and sort from saved settings. Dialog mode takes the filter
            // from the constructor.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                FilterXML = this.Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

                // A caller-supplied sort wins. Only without one does the dialog fall back to its
                // saved sort, whose key "/Selection" is joined straight to the database name.
                if (this.SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }

            }

            // A single-currency license forces the register currency, whatever was requested or
            // saved.
            if(ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if(MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // For multi-currency licenses the "-1" currency choice is turned into "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency && this.MyDPCCstruct.CurrenciesIDs == "-1")
            {
                this.MyDPCCstruct.CurrenciesIDs = "0";
            }



            // Must run before SetStructToRichText and before the first query. It gives the control
            // its display flags and writes the AdditionalParameters that go with the parameters.
            INIT_MyDPCCstruct();

            oucdpcc1.SetStructToRichText();

            // Format settings are keyed with a "DB_" prefix before the database name, unlike the
            // other keys of this form.
            StockValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                 this.Name + "/StockValueFormat/DB_" + DBName,
                                                                 "#,##0.0000;-#,##0.0000;#",
                                                                 MyDORVOTRO_Interface, true);

            FinanceValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                                 this.Name + "/FinanceValueFormat/DB_" + DBName,
                                                                 "#,##0.00;-#,##0.00;#",
                                                                 MyDORVOTRO_Interface, true);


            // The first load, which passes the caller's total-only flag. A false return only shows
            // the error message; binding goes ahead with whatever DataTable then holds.
            if (!MyItemsBalances.ListFillData(ActiveDatabase,
                                              ref DataTable,
                                              MyDPCCstruct,
                                              0,
                                              Filter,
                                              "",
                                              false,
                                              checkBoxShowInSaleUnit.Checked,
                                              ShowOnlyTotalRezults))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Worked out from the loaded table and the count of base columns. RefreshGrid
            // recomputes it after each query.
            dataTreeGridView1.FieldsNotVisibleInFilter = MyVELVETRO_Tools.GetFieldsNotVisibleInFilter(DataTable,
                                                                                                          MyItemsBalances.BaseTableColumnsCount); ;
            // Binds the table and hands over the filter, the sort and the Tools toolstrips and
            // menu, so the grid drives their buttons and shows its own forms.
            dataTreeGridView1.SetDataSourse(DataTable,
                                                 ActiveDatabase,
                                                 FieldDescription,
                                                 MyItemsBalances.ViewName,
                                                 this.Name,
                                                 MyDORVOTRO_Interface, 
                                                 FilterXML,
                                                 SORT_String,
                                                 toolStripTools , 
                                                 toolStripMiscellaneous , 
                                                 toolsToolStripMenuItem, 
                                                 TaskMenuGUID);

            // Preselection runs only when IDs were given and rows exist. The current row moves to
            // the first ID, or to row 0 when that ID is not found. Then the cell in the current
            // column is selected for each ID that is found. For "12,40", where 40 is absent, only
            // the row for 12 ends up selected.
            if (MyDORVOTRO_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                dataTreeGridView1.treeGridView1.ClearSelection();
                String[] TmpSelectedIDs = SelectedIDs.Split(new Char[] { ',' });
                int FirstSelectedRowIndex = dataTreeGridView1.FindInTreeGridView(MyItemsBalances.IDFieldName, TmpSelectedIDs[0], 0, false);
                dataTreeGridView1.CurrentRowIndex = Math.Max(FirstSelectedRowIndex, 0);
                // Read after CurrentRowIndex is set, so it takes the column of the new current
                // cell.
                int SelectedColumnIndex = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                for (int ti = 0; ti < TmpSelectedIDs.Length; ti++)
                {
                    int SelectedRowIndex = dataTreeGridView1.FindInTreeGridView(MyItemsBalances.IDFieldName, TmpSelectedIDs[ti], 0, false);
                    if (SelectedRowIndex >= 0)
                    {
                        dataTreeGridView1.treeGridView1.Rows[SelectedRowIndex].Cells[SelectedColumnIndex].Selected = true;
                    }
                }
            }
            
            // Translation runs after binding, so that the result columns already exist for
            // SetTranslatedHeaderForResultFelds.
            TranslateMDIForm();

            // Only the enum names are stored here. Translating them needs LocRM, which
            // TranslateMDIForm has just set, and FormItemsBalances_Load does that step.
            for (int ti = 0; ti < 3; ti++)
            {
                VATTypesItem[ti] = ((VATTypeItemENUM)ti).ToString();
            }

            for (int ti = 0; ti < 3; ti++)
            {
                ItemTypes[ti] = ((ItemTypeENUM)ti).ToString();
            }

            // Runs after translation, so that headers, formats and column order are applied to the
            // bound columns.
            ReorganizeColumns(true);

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else{
                Application.UseWaitCursor = false;
            }

            // Shows any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Called by Init and through the TranslateMDI interface. It keeps the returned resource
        /// manager in LocRM for FormItemsBalances_Load, then sets the result column headers.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName,
                                                    this,
                                                    MyDORVOTRO_Interface, null, false);
            SetTranslatedHeaderForResultFelds();
        }

        /// <summary>
        /// Called through the RefreshGridMDIForm interface. Unlike Init, it takes the Date from the
        /// global period without checking SetGlobalPeriod. It then reloads the control with the
        /// updated struct and starts a grid refresh.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                                                      "GlobalPeriod/" + DBName, "",
                                                      MyDORVOTRO_Interface, true);

            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
            MyDPCCstruct.Date = TMP_DPCC.Date;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.RefreshGrid();
        }
        

        /// <summary>
        /// Sets which tabs and checkboxes the parameter control offers, then hands the struct to
        /// the control by ref.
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
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowFinanceValuesCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);

            // Passes the checkbox state to the query as a small XML element. bool.ToString gives
            // "<ShowInSaleUnit>True</ShowInSaleUnit>" when checked.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ShowInSaleUnit>" + checkBoxShowInSaleUnit.Checked + "</ShowInSaleUnit>";
        }

        /// <summary>
        /// Re-queries the data into DataTable without touching the grid. BeforeRefreshGrid and
        /// AfterConstructFilter hand the result to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            // A forced collection runs only when the database setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // The checkbox state is written into the control's struct first, and that struct is
            // copied back. The query therefore gets the current parameters and unit choice
            // together.
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ShowInSaleUnit>" + checkBoxShowInSaleUnit.Checked + "</ShowInSaleUnit>";
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            // The return value is not checked. Failures show up through the ShowErrorMessage call
            // at the end.
            MyItemsBalances.ListRefresh(ref DataTable,
                                             Filter,
                                             "",
                                             MyDPCCstruct,
                                             false,
                                             checkBoxShowInSaleUnit.Checked,
                                             false);

            dataTreeGridView1.FieldsNotVisibleInFilter = MyVELVETRO_Tools.GetFieldsNotVisibleInFilter(DataTable,
                                                                                                MyItemsBalances.BaseTableColumnsCount); ;

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Saved form options are applied at load time. Errors logged by the constructor are shown
        /// here.
        /// </summary>
        private void FormItemsBalances_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Translates the enum texts that Init stored, using the LocRM that TranslateMDIForm
            // set.
            for (int ti = 0; ti < 3; ti++)
            {
                VATTypesItem[ti] = MyVELVETRO_Tools.TranslateString(VATTypesItem[ti], LocRM);
            }

            for (int ti = 0; ti < 3; ti++)
            {
                ItemTypes[ti] = MyVELVETRO_Tools.TranslateString(ItemTypes[ti], LocRM);
            }
            // Focus goes to the inner grid, so keys reach it at once.
            dataTreeGridView1.treeGridView1.Select();
        }

        /// <summary>
        /// Saves the settings that the matching Init branch reads back, then the grid style and the
        /// form options. The event is raised last, so subscribers see the final SelectedIDs and
        /// OKClicked.
        /// </summary>
        private void FormItemsBalances_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI mode the parameter XML is not saved here; oucdpcc1_OUCCDPCCChanged saves
                // it each time it changes.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowRezultsInSaleUnit/" + DBName, checkBoxShowInSaleUnit.Checked.ToString(), MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode keeps only the sort and the finance visibility. Filter and unit
                // choice come from the caller each time.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowFinanceValues/" + DBName, MyDPCCstruct.ShowFinanceValues.ToString(), MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            OnGetItemsBalancesItemsID(new GetItemsBalancesItemsIDEventArgs(SelectedIDs, OKClicked, dataTreeGridView1.SourceDataTable));
        }

        /// <summary>
        /// Builds a comma-separated list of IDs from the selected rows. Rows with IDs 5 and 9 give
        /// "5,9", and SelectedID ends as 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedIndexes != null) && (SelectedIndexes.Length > 0))
            {
                for (int ti = 0; ti < SelectedIndexes.Length; ti++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[ti]][MyItemsBalances.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[ti]][MyItemsBalances.IDFieldName].ToString());
                }
            }

            // With no selection the grid signals an alarm and the form stays open. SelectedIDs is
            // left as "".
            if ((SelectedIndexes == null) || (SelectedIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;

            // Setting DialogResult before Close lets the ShowDialog caller see OK. Close then runs
            // FormClosing, which raises the event with OKClicked true.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A return value of "-1" asks for a full grid refresh. Any other value is a
        /// comma-separated ID list: the matching Turnover rows are fetched and synchronised one by
        /// one into the grid's source table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Both the full refresh here and the synchronisation below run only inside Invoke,
            // that is, when the event arrives off the UI thread.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }
            Turnover ForSyncronization = new Turnover();
            DataTable TMPDataTable = new DataTable();
            List<string> SafeReturnIDs = new List<string>();
            // Only pieces that parse as integers reach the filter. " 7, x,12" gives "7" and "12",
            // so the condition becomes the ID field name followed by " IN (7,12)".
            foreach (string ReturnID in e.ReturnValue.Split(new Char[] { ',' }))
            {
                int ParsedReturnID;
                if (Int32.TryParse(ReturnID.Trim(), out ParsedReturnID))
                {
                    SafeReturnIDs.Add(ParsedReturnID.ToString());
                }
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + String.Join(",", SafeReturnIDs) + ")", "" ,"");
            // Returns early when ShowErrorMessage returns true after the fetch.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            };
            // The raw split pieces, not the parsed ones, are what each synchronisation call is
            // given.
            string[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable DataToSYNCHRONY = dataTreeGridView1.SourceDataTable;
                    for (int ti = 0; ti < ReturnValues.Length; ti++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DataToSYNCHRONY, ForSyncronization.IDFieldName, ReturnValues[ti]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }
 
        /// <summary>
        /// Keeps the new filter XML and its WHERE text, re-queries, passes the new table back
        /// through the event args, and then asks the grid to refresh.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Kept only so that FormClosing can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A new style is saved at once, and the result columns are re-formatted because a style
        /// can change them.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }

        /// <summary>
        /// The order matters: formats and colours first, then translated headers, then column order
        /// and visibility. The last step hides and re-shows result columns.
        /// </summary>
        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            SetFormatAndColorForResultFelds();
            SetTranslatedHeaderForResultFelds();
            SetDisplayIndexForResultFelds();
        }

        /// <summary>
        /// Returns the position of the "HasResult" column in the source table, or 0 when there is
        /// none.
        /// </summary>
        private int HasResultColumnIndex()
        {
            for (int ti = 0; ti < dataTreeGridView1.SourceDataTable.Columns.Count; ti++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[ti].ColumnName == "HasResult")
                {
                    return ti;
                }
            }
            return 0;
        }

        /// <summary>
        /// Hides grid columns from the HasResult position to the end of the source table's columns.
        /// An index that fails on the grid is ignored by the empty catch.
        /// </summary>
        private void HideDisplayResultColumns()
        {
            for (int ti = HasResultColumnIndex(); ti < dataTreeGridView1.SourceDataTable.Columns.Count; ti++)
            {
                String TMPColumName = dataTreeGridView1.treeGridView1.Columns[ti].Name;
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[ti].Visible = false;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fixed backgrounds. Stock columns use StockColor. Cost columns use one of the two
        /// equivalent colours depending on CurrenciesIDs.
        /// </summary>
        private Color StockColor = Color.FromArgb(0xE0, 0xE0, 0xE0);
        private Color EquivalentColor = Color.FromArgb(0xE0, 0xFF, 0xFF);
        private Color Equivalent2Color = Color.FromArgb(0xE8, 0xFF, 0xFF);

        /// <summary>
        /// Total columns "Stock", "Unit cost" and "Cost" are formatted for the flags that are on,
        /// then the same is done per cost centre. Only the total "Stock" lines have no try, so a
        /// missing "Stock" column throws when ShowStockValues is set.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            if (MyDPCCstruct.ShowStockValues)
            {

                dataTreeGridView1.treeGridView1.Columns["Stock"].DefaultCellStyle.BackColor = StockColor;
                dataTreeGridView1.treeGridView1.Columns["Stock"].DefaultCellStyle.Format = StockValueFormat;
                dataTreeGridView1.treeGridView1.Columns["Stock"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            if (MyDPCCstruct.ShowFinanceValues)
            {
                try
                {
                    dataTreeGridView1.treeGridView1.Columns["Unit cost"].DefaultCellStyle.Format = FinanceValueFormat;
                    dataTreeGridView1.treeGridView1.Columns["Unit cost"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                catch 
                {
                }
                try
                {
                    dataTreeGridView1.treeGridView1.Columns["Cost"].DefaultCellStyle.Format = FinanceValueFormat;
                    // "0" gives EquivalentColor and "-1" gives Equivalent2Color. Any other value,
                    // such as a single currency ID, gives white.
                    if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView1.treeGridView1.Columns["Cost"].DefaultCellStyle.BackColor = EquivalentColor;
                    }
                    else if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView1.treeGridView1.Columns["Cost"].DefaultCellStyle.BackColor = Equivalent2Color;
                    }
                    else
                    {
                        dataTreeGridView1.treeGridView1.Columns["Cost"].DefaultCellStyle.BackColor = Color.White;
                    }
                    dataTreeGridView1.treeGridView1.Columns["Cost"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                catch
                {
                }
            }

            // Per cost-centre column names are the prefix, a space and the cost centre's Name. A
            // centre called "North" gives "Stock North", "Cost North" and "Unit cost North". A
            // missing column is skipped by its catch.
            for (int ti = 0; ti < MyItemsBalances.CostCentre.Rows.Count; ti++)
            {
                String TMPName = MyItemsBalances.CostCentre.Rows[ti]["Name"].ToString();

                if (MyDPCCstruct.ShowStockValues)
                {
                    try
                    {
                        dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].DefaultCellStyle.Format = StockValueFormat;
                        dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].DefaultCellStyle.BackColor = StockColor;
                        dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                    }
                    catch
                    {
                    }
                }

                if (MyDPCCstruct.ShowFinanceValues)
                {
                    try
                    {
                        dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DefaultCellStyle.Format = FinanceValueFormat;
                        dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        if (MyDPCCstruct.CurrenciesIDs == "0")
                        {
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DefaultCellStyle.BackColor = EquivalentColor;
                        }
                        else if (MyDPCCstruct.CurrenciesIDs == "-1")
                        {
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DefaultCellStyle.BackColor = Equivalent2Color;
                        }
                        else
                        {
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DefaultCellStyle.BackColor = Color.White;
                        }

                    }
                    catch
                    {
                    }
                    try
                    {
                        dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].DefaultCellStyle.Format = FinanceValueFormat;
                        dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Translates the three total headers. Per cost centre it writes two-line headers such as
        /// "Stock\n[North]", reusing the translated words. Per-centre headers are set only under
        /// the same flags that filled those words.
        /// </summary>
        private void SetTranslatedHeaderForResultFelds()
        {
            String StockTRStr = "";
            String CostTRStr = "";
            String UnitCostTRStr = "";

            if (MyDPCCstruct.ShowStockValues)
            {
                StockTRStr = MyVELVETRO_Tools.TranslateString("Stock",MyDORVOTRO_Interface, "JaldaDor");
                dataTreeGridView1.treeGridView1.Columns["Stock"].HeaderText = StockTRStr;
            }

            if (MyDPCCstruct.ShowFinanceValues)
            {
                CostTRStr = MyVELVETRO_Tools.TranslateString("Cost", MyDORVOTRO_Interface, "JaldaDor");
                dataTreeGridView1.treeGridView1.Columns["Cost"].HeaderText = CostTRStr;
                UnitCostTRStr = MyVELVETRO_Tools.TranslateString("Unit cost",MyDORVOTRO_Interface, "JaldaDor");
                dataTreeGridView1.treeGridView1.Columns["Unit cost"].HeaderText = UnitCostTRStr;
            }

            for (int ti = 0; ti < MyItemsBalances.CostCentre.Rows.Count; ti++)
            {
                String TMPName = MyItemsBalances.CostCentre.Rows[ti]["Name"].ToString();

                if (MyDPCCstruct.ShowStockValues)
                {
                    try
                    {
                        dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].HeaderText = StockTRStr + "\n" + "[" + TMPName + "]";
                    }
                    catch
                    {
                    }
                }

                if (MyDPCCstruct.ShowFinanceValues)
                {
                    try
                    {
                        dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].HeaderText = CostTRStr + "\n" + "[" + TMPName + "]";
                        dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].HeaderText = UnitCostTRStr + "\n" + "[" + TMPName + "]";
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Hides every grid column from BaseTableColumnsCount to the end, walking backwards. With
        /// 10 columns and a base count of 6, columns 9, 8, 7 and 6 are hidden. The next step shows
        /// again only those that are wanted.
        /// </summary>
        private void RemoveValueColumns()
        {
            int dataTreeGridViewColumnsCount = dataTreeGridView1.treeGridView1.Columns.Count;

            for (int ti = MyItemsBalances.BaseTableColumnsCount, tj = dataTreeGridViewColumnsCount - 1; tj >= ti; tj--)
            {
                dataTreeGridView1.treeGridView1.Columns[tj].Visible = false;
            }

        }

        /// <summary>
        /// Result columns are placed from BaseTableColumnsCount onward: each centre's Stock, Unit
        /// cost and Cost, then the totals. With centres A and B, both flags set and a base count of
        /// 6, the positions are Stock A 6, Unit cost A 7, Cost A 8, Stock B 9, Unit cost B 10, Cost
        /// B 11, Stock 12, Unit cost 13 and Cost 14.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            int dataTreeGridViewColumnsCount = dataTreeGridView1.treeGridView1.Columns.Count;

            RemoveValueColumns();

            int TheColumnDisplayIndex = MyItemsBalances.BaseTableColumnsCount;

            // With one cost centre or none, per-centre columns stay hidden and only the totals
            // start at the base position.
            if (MyItemsBalances.CostCentre.Rows.Count > 1)
            {
                for (int ti = 0; ti < MyItemsBalances.CostCentre.Rows.Count; ti++)
                {
                    string TMPName = MyItemsBalances.CostCentre.Rows[ti]["Name"].ToString();
                    if (MyDPCCstruct.ShowStockValues)
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].DisplayIndex = TheColumnDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].Visible = true;
                            // The counter moves on only after a successful placement, so a missing
                            // column leaves no gap.
                            TheColumnDisplayIndex++;
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Stock " + TMPName].Visible = false;
                        }
                        catch
                        {
                        }
                    }
                    if (MyDPCCstruct.ShowFinanceValues)
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].DisplayIndex = TheColumnDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].Visible = true;
                            TheColumnDisplayIndex++;
                        }
                        catch
                        {
                        }
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].DisplayIndex = TheColumnDisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].Visible = true;
                            TheColumnDisplayIndex++;
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Unit cost " + TMPName].Visible = false;
                            dataTreeGridView1.treeGridView1.Columns["Cost " + TMPName].Visible = false;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // The total "Stock", "Unit cost" and "Cost" lines have no try. These columns must
            // exist whenever their flag is read.
            if (MyDPCCstruct.ShowStockValues)
            {
                dataTreeGridView1.treeGridView1.Columns["Stock"].DisplayIndex = TheColumnDisplayIndex;
                dataTreeGridView1.treeGridView1.Columns["Stock"].Visible = true;
                TheColumnDisplayIndex++;
            }
            else
            {
                dataTreeGridView1.treeGridView1.Columns["Stock"].Visible = false;
            }
            if (MyDPCCstruct.ShowFinanceValues)
            {
                dataTreeGridView1.treeGridView1.Columns["Unit cost"].DisplayIndex = TheColumnDisplayIndex;
                dataTreeGridView1.treeGridView1.Columns["Unit cost"].Visible = true;
                // Cost goes directly after Unit cost. The counter is not moved on because these
                // are the last result columns.
                dataTreeGridView1.treeGridView1.Columns["Cost"].DisplayIndex = TheColumnDisplayIndex + 1;
                dataTreeGridView1.treeGridView1.Columns["Cost"].Visible = true;
            }
            else
            {
                dataTreeGridView1.treeGridView1.Columns["Unit cost"].Visible = false;
                dataTreeGridView1.treeGridView1.Columns["Cost"].Visible = false;
            }
        }

        #endregion

        #region dataTreeGridView1

        /// <summary>
        /// The printed header shows the parameter summary text from the control.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Refreshes ServerDate and re-queries. It then tells the grid where the result columns
        /// start and which table to show.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            RefreshGrid();
            e.RedundantColumnsFirstIndex = MyItemsBalances.BaseTableColumnsCount;
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Drill-down and the miscellaneous buttons both get the control's current parameters.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        #endregion

        #region oucdpcc1

        /// <summary>
        /// In MDI mode each parameter change is saved at once under the key Init reads. Either way
        /// the grid is then refreshed with the new parameters.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit",
                                           this.Name + "/" + DBName,
                                           oucdpcc1.GetXML_FromDPCCstruct(),
                                           MyDORVOTRO_Interface);
            }
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region  Button 
        /// <summary>
        /// Shared by the toolbar button and the F12 menu item.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Print, Filter, Style and Sort are split buttons. These handlers react to the main part
        /// only, not to the drop-down arrow.
        /// </summary>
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
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        /// <summary>
        /// A grid refresh raises BeforeRefreshGrid and AfterRefreshGrid, which re-query and
        /// re-format.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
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

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle Rect = drillDownToolStripMenuItem.Bounds;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        #endregion

        #region Set functions

        /// <summary>
        /// Re-applies formats, headers and column order after every refresh, because a new table
        /// brings new result columns.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. MDI children ignore them.
        /// In dialog mode Escape closes, and Return acts as Choose only when the Choose button is
        /// in use. Both act only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormItemsBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if(ShowChooseButton == true)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                    {
                        // Null arguments are fine, because buttonOK_Click does not read them.
                        buttonOK_Click(null,null);
                    }
                }
            }
        }

        /// <summary>
        /// Item and VAT type codes 0 to 2 are shown as translated names, and Code is coloured by
        /// item type. Row backgrounds mark status, and negative stock turns red. Any failure, such
        /// as a missing column, a null cell or an unparsable value, is swallowed and leaves default
        /// formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow TMPRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                String FeldName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;

                switch (FeldName)
                {
                    case "Code":
                        Color DefaultForeColor = Color.Black;
                        // Item type "0" and "1" each have their own colour pair. Every other
                        // value, including an empty one, gets the service colours.
                        if (TMPRow.Cells["Item type"].Value.ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (TMPRow.Cells["Item type"].Value.ToString() == "1")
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

                    case "Item type":
                        int ItemTypeIndex = MyDORVOTRO_Tools.GetIntValue(TMPRow.Cells["Item type"].Value.ToString());
                        if ((ItemTypeIndex >= 0) && (ItemTypeIndex <= 2))
                        {
                            e.Value = ItemTypes[ItemTypeIndex];
                        }
                        break;

                    case "VAT type":
                        int VATTypesItemIndex = MyDORVOTRO_Tools.GetIntValue(TMPRow.Cells["VAT type"].Value.ToString());
                        if ((VATTypesItemIndex >= 0) && (VATTypesItemIndex <= 2))
                        {
                            e.Value = VATTypesItem[VATTypesItemIndex];
                        }
                        break;
                }

                // The status checks form one chain, so only the first match applies. A row that is
                // both written off and has a close date gets the written-off colours.
                if (TMPRow.Cells["Written off"].Value.ToString() == "True")
                {
                    Color TMPColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = TMPColor;
                    e.CellStyle.ForeColor = Color.FromArgb(190, 0, 0);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(252, 220, 222);
                }
                else if (!System.DBNull.Value.Equals(TMPRow.Cells["Close date"].Value) )
                {
                    Color TMPColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = TMPColor;
                }
                else if (!System.DBNull.Value.Equals(TMPRow.Cells["Date of expiration"].Value) &&
                         MyDORVOTRO_Tools.GetDateTimeValue((DateTime)TMPRow.Cells["Date of expiration"].Value, true) < ServerDate.Date)
                {
                    // Reached only when an expiration date is set and lies strictly before
                    // ServerDate's date. An item that expires on the server's current day is not
                    // coloured.
                    Color TMPColor = Color.FromArgb(215, 255, 215);
                    e.CellStyle.BackColor = TMPColor;
                }
                else if (TMPRow.Cells["Closed by desintegration"].Value.ToString() == "True")
                {
                    Color TMPColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = TMPColor;
                    e.CellStyle.ForeColor = Color.Navy;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(215, 215, 255);
                }
                else if (TMPRow.Cells["Closed by integration"].Value.ToString() == "True")
                {
                    Color TMPColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = TMPColor;
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(185, 255, 185);
                }

                if ((FeldName.StartsWith("Stock ")) || (FeldName == "Stock"))
                {
                    // The displayed value is parsed as text. An empty or non-numeric stock cell
                    // throws, and the catch leaves the formatting done so far.
                    if (Double.Parse(e.Value.ToString()) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The unit choice reaches the query through RefreshGrid, which reads the checkbox during
        /// the refresh started here.
        /// </summary>
        private void checkBoxShowInSaleUnit_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region BinaryDocument
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the attached-documents dialog for the current row's ID. With no current row it
        /// does nothing. Int32.Parse throws if the ID cell is not an integer.
        /// </summary>
        private void ShowAttach()
        {
            int RecordID = 0;
            if(dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            RecordID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemsBalances.IDFieldName].ToString());
            FormBinaryDocuments TMPForm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, 
                                                                   ActiveDatabase, 
                                                                   MyDORVOTRO_Interface,
                                                                   0,
                                                                   RecordID);
            TMPForm.ShowDialog();
        }

        /// <summary>
        /// The grid's own attach request goes down the same path as the button and the menu item.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        #endregion

        #region Copy
        /// <summary>
        /// Copies the rows the grid has marked, with the same action as the Ctrl+C menu item.
        /// </summary>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }
        #endregion

        /// <summary>
        /// Runs after FormClosing has finished using the helpers and the grid, so they can be
        /// disposed here. A forced collection follows only when the database setting is "1".
        /// </summary>
        private void FormItemsBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyItemsBalances.Dispose();
            MyTools.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // The export file name is the view name followed by "Balances".
            e.ExportFileName = MyItemsBalances.ViewName + "Balances";
        }

    }
}
