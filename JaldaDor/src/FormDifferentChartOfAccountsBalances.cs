/*
 * Shows account balances for one chosen "different chart of accounts" type in a tree grid, loaded
 * through the OA_BusinessObject DifferentChartOfAccountsBalances list object and limited by the
 * settings held in the oucdpcc1 control. A constructor stores the database, its connection and the
 * show mode, builds the designer controls, then calls Init. Init restores saved settings (MDI
 * child) or lays out the tool strips and the Choose button (dialog), loads the rows and binds them
 * to dataTreeGridView1. Later reloads go through the grid's events: its BeforeRefreshGrid and
 * AfterConstructFilter handlers call RefreshGrid, which re-reads the list with the current Filter,
 * sort, type ID and MyDPCCstruct, and then HideColumns sets column visibility from the currency
 * choice. On closing, an MDI child saves its filter, sort and type name under keys built from the
 * form name and database name; in dialog mode the Choose button writes the selected row IDs to
 * SelectedIDs and returns DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;
using OA_InterfaceTools;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing.Printing;

namespace JaldaDor
{ 
    public partial class FormDifferentChartOfAccountsBalances : Form, TranslateMDI, RefreshGridMDIForm
    {
        /// <summary>
        /// Region: Variable declarations 
        /// </summary>
        #region Region
        
        private string TaskMenuGUID = "49a6113a-a9c4-485a-a3de-245256e236ae";
        /// <summary>
        /// XML form of the current filter. Filter holds the WHERE text produced from it by
        /// GetWHERE_From_FilterXML, and it is this XML, not the WHERE text, that FormClosing saves
        /// and the grid receives in SetDataSourse.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause used by every list load. CorrectSORT_String may prepend [Level] to it and
        /// store the result back here, and AfterConstructSort replaces it with the grid's new sort.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// In dialog mode the constructor's pFilter_String is stored here first, and Init treats
        /// that value as filter XML before turning it into WHERE text.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Shared helper for settings, translation, error display and grid column work; FormClosed
        /// disposes it.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();


        /// Action events

        public event GetDifferentChartOfAccountsBalancesAccountsIDEventHandler GetDifferentChartOfAccountsBalancesAccountsID;

        /// <summary>
        /// Raises GetDifferentChartOfAccountsBalancesAccountsID only when at least one handler is
        /// attached, passing this form as sender.
        /// </summary>
        protected virtual void OnGetDifferentChartOfAccountsBalancesAccountsID(GetDifferentChartOfAccountsBalancesAccountsIDEventArgs e)
        {
            if (GetDifferentChartOfAccountsBalancesAccountsID != null)
                GetDifferentChartOfAccountsBalancesAccountsID(this, e);
        }

        #endregion

        /// <summary>
        /// Region: Task variables 
        /// </summary>
        #region Region

        DataBase ActiveDatabase;
        /// <summary>
        /// Appended to every settings key (for example Name + "/" + DBName), so the saved filter,
        /// sort, type and period are kept separately for each database.
        /// </summary>
        string DBName;
        /// <summary>
        /// Assigned by TranslateMDIForm. Init calls that before filling the translated label
        /// arrays, which pass LocRM to TranslateString.
        /// </summary>
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connection fields below the constructors fill; the other one
        /// stays null.
        /// </summary>
        bool isDBCompactEdition;

        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Loads and reloads the balance rows. The grid handlers also read its IDFieldName for
        /// selection and its Statistics table for the totals row.
        /// </summary>
        OA_BusinessObject.DifferentChartOfAccountsBalances MyDifferentChartOfAccountsBalances = new OA_BusinessObject.DifferentChartOfAccountsBalances();
        /// <summary>
        /// Used both to suggest and look up type names in the type combo and to load the type
        /// picked in the browse dialog.
        /// </summary>
        OA_BusinessObject.DifferentChartOfAccountsType MyDifferentChartOfAccountsType = new OA_BusinessObject.DifferentChartOfAccountsType();
        /// <summary>
        /// Scratch object for parsing the global period XML; only its Date is copied into
        /// MyDPCCstruct.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();

        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// Receives the type-name suggestions for the combo and is set to null in FormClosed.
        /// </summary>
        DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Holds the last loaded rows. RefreshGrid sets it to null before ListRefresh fills it by
        /// ref, and the grid event handlers return it through e.pDatatable.
        /// </summary>
        public DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();

        /// <summary>
        /// Mode that selects the MDI child or dialog behaviour in Init, KeyDown, FormClosing and
        /// the oucdpcc1 change handler.
        /// </summary>
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Comma-separated record IDs. On entry they are used to preselect rows when the form
        /// loads; on exit buttonOK_Click rebuilds them from the selected grid rows.
        /// </summary>
        public string SelectedIDs = "";

        string DifferentChartOfAccountsTypeName = "";
        /// <summary>
        /// When false in dialog mode, Init hides the OK and Close buttons and the Return key no
        /// longer triggers a choice.
        /// </summary>
        bool ShowChooseButton;
        /// <summary>
        /// ID of the selected type. Init looks it up by name, the type combo updates it, and every
        /// balance load receives it as its last argument.
        /// </summary>
        int OA_DifferentChartOfAccountsTypeID;

        /// <summary>
        /// Settings struct (date, currencies, equivalent flags, visible tabs) passed to the balance
        /// loads. RefreshGrid reads oucdpcc1.MyDPCCstruct back into it before each load, so edits
        /// made in the control take effect.
        /// </summary>
        DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Label tables indexed by the integer value of each enum and filled with translated names
        /// in Init. CellFormatting reads AccountTypes for the Type column.
        /// </summary>
        string[] AccountTypes = new string[4];
        string[] AccountCategory = new string[3];
        string[] AccountWriteOffMethod = new string[4];
        string[] ItemType = new string[3];
        /// <summary>
        /// Passed to the grid in Init before SetDataSourse; the second constructor lets the caller
        /// set it.
        /// </summary>
        bool ShowTreeStructure = true;

        #endregion

        /// <summary>
        /// Region: Default constructors 
        /// </summary>
        #region Region

        public FormDifferentChartOfAccountsBalances( OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                                    DataBase pActiveDatabase,
                                                    OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            
            // This overload takes no type name, filter, sort or selection, so those fields start
            // empty. Init fills them from saved settings only when the mode is MDIChildForm.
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
            // The controls must exist before Init changes their layout and binds data, so
            // InitializeComponent runs after the fields are set and before Init.
            InitializeComponent();
            this.ShowInTaskbar = false;
            
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            
            // An exception in Init is recorded in ActiveDatabase's error list instead of
            // propagating, so the form is still created; Load displays recorded errors when
            // ErrorsCount is above zero.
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
        /// Overload used to pick records. It carries the period struct, type name, preselected IDs,
        /// filter XML and sort; the optional arguments default to empty strings, a tree layout and
        /// a visible Choose button.
        /// </summary>
        public FormDifferentChartOfAccountsBalances(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                                    DataBase pActiveDatabase,
                                                    OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                                                    GalmeBex.DPCCstruct pDPCC,
                                                    string pDifferentChartOfAccountsTypeName,
                                                    string pSelectedIDs = "",
                                                    string pFilter_String = "",
                                                    string pSORT_String = "",
                                                    bool pShowTreeStructure = true,
                                                    bool pShowChooseButton = true)
        {
            
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Init reads this value as filter XML, not as WHERE text.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            this.ShowTreeStructure = pShowTreeStructure;
            this.ShowChooseButton = pShowChooseButton;
            DifferentChartOfAccountsTypeName = pDifferentChartOfAccountsTypeName;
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
            // No owner has been assigned at this point, so the first branch runs and the form gets
            // a taskbar entry.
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
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion

        /// <summary>
        /// Region: Internal functions
        /// </summary>
        #region Region

        private void Init()
        {
            // MDI child path: hides the dialog buttons, gives their height to the grid and
            // restores the saved type name and control XML, keyed by form name and database.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid grows by exactly one button height; with the designer sizes that is 379
                // + 24 = 403.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                // Only the MDI path replaces the type name from settings; the dialog path keeps
                // the constructor argument.
                DifferentChartOfAccountsTypeName = MyVELVETRO_Tools.GetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                string TMP_XML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(TMP_XML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // The setting defaults to "true", so the global period is applied unless it has
                // been switched off for this database.
                bool SetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue
                (
                    MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true)
                );
                if (SetGlobalPeriod)
                {
                    // Only the Date of the global period replaces the restored one; currencies and
                    // the other options stay as restored from this form's own setting.
                    var itemTmp_DPCCstr = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(itemTmp_DPCCstr);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
            }
            else
            {
                // Dialog path: the three tool strips are shown side by side and the other controls
                // are stacked below them.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                MinimizeBox = false;
                
                toolStripAction.Visible =
                toolStripTools.Visible =
                toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize =
                toolStripTools.AutoSize =
                toolStripMiscellaneous.AutoSize = false;

                // Each strip starts where the previous one ends. With the designer values
                // (toolStripAction at x 3, width 156; toolStripTools width 276), toolStripTools
                // lands at x 159 and toolStripMiscellaneous at x 435.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // oucdpcc1 goes just under the action strip and the grid just under oucdpcc1; with
                // the designer sizes that gives y 25 and y 81.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                // The grid height fills the space from the bottom of oucdpcc1 down to the buttons,
                // leaving a 2-pixel gap. With buttonOK at y 464, oucdpcc1 at y 25 and height 56:
                // 464 - 25 - 56 - 2 = 381, or 405 when the buttons are hidden and their 24-pixel
                // height is added back.
                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // Looks up the type ID by its trimmed name. Single quotes are doubled so that a name
            // containing an apostrophe stays inside the N'...' literal, and the returned value
            // goes through GetIntValue.
            OA_DifferentChartOfAccountsTypeID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DifferentChartOfAccountsTypeID", "OA_DifferentChartOfAccountsType", "Name=N'" + DifferentChartOfAccountsTypeName.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // Shows the type name in the combo box without raising its change handling through
            // this code path.
            oucComboButtonType.textBox1.Text = DifferentChartOfAccountsTypeName;


            // Year 1 is the year of a default DateTime, meaning no date was restored. It is
            // replaced by January 1 of the following year; running in year N gives January 1 of
            // year N+1.
            if (MyDPCCstruct.Date.Year == 1) MyDPCCstruct.Date = new DateTime(System.DateTime.Now.Year + 1, 1, 1);
            // An empty currency list becomes "0", which HideColumns treats as the case that shows
            // only the first equivalent pair.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "") MyDPCCstruct.CurrenciesIDs = "0";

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

            dataTreeGridView1.FieldsManagedFromDPCC =
            "Stock balance,Unit,Debit balance,Credit balance,Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost,Unit cost by equivalent";
            
            // Single-currency licence: the equivalent columns are hidden, and a currency other
            // than the registered one is replaced by it, which also clears both equivalent flags.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost by equivalent,Unit cost by equivalent2";

                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent2 = false;
                }
            }

            // Multi-currency licence: only the second equivalent columns are hidden, and "-1" is
            // turned into "0", so HideColumns never sees "-1" coming from this step.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2,Credit equivalent2,Unit cost by equivalent2";

                if (MyDPCCstruct.CurrenciesIDs == "-1") MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Configures the struct and passes it to oucdpcc1 before SetStructToRichText renders
            // it as text.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // MDI child: the filter XML and sort come from settings saved by FormClosing under the
            // same keys.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Dialog: the caller's filter argument is used as XML. The sort falls back to the
                // "/Selection" setting only when the caller passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // A failed load shows the collected error, but binding continues with whatever
            // DataTable holds.
            if (!MyDifferentChartOfAccountsBalances.ListFillData(ActiveDatabase, 
                                                          ref DataTable, 
                                                          MyDPCCstruct, 
                                                          0, 
                                                          Filter, 
                                                          CorrectSORT_String(),
                                                          false, 0, OA_DifferentChartOfAccountsTypeID))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the rows, view name, form name, filter XML and sort for its own
            // dialogs, plus the tool strips and the Tools menu it uses to host its commands.
            dataTreeGridView1.SetDataSourse(DataTable,
                                            ActiveDatabase,
                                            null,
                                            MyDifferentChartOfAccountsBalances.ViewName,
                                            this.Name,
                                            MyDORVOTRO_Interface,
                                            FilterXML,
                                            SORT_String,
                                            toolStripTools,
                                            toolStripMiscellaneous,
                                            toolsToolStripMenuItem,
                                            TaskMenuGUID);

            // Must run before the label arrays below, because it assigns LocRM, which
            // TranslateString uses.
            TranslateMDIForm();

            #region Array AccountTypes
            // Each enum value is cast to int and used as the array index; the arrays are sized 4,
            // 3, 4 and 3 in the field declarations.
            AccountTypes[(int)OA_BusinessObject.AccountTypeENUM.Active] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Active.ToString(), LocRM, "", "");
            AccountTypes[(int)OA_BusinessObject.AccountTypeENUM.Passive] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountTypeENUM.Passive.ToString(), LocRM, "", "");
            #endregion
             
            #region Array AccountCategory    
            AccountCategory[(int)OA_BusinessObject.AccountCategoryENUM.Financial] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Financial.ToString(), LocRM, "", "");
            AccountCategory[(int)OA_BusinessObject.AccountCategoryENUM.Item] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.Item.ToString(), LocRM, "", "");
            AccountCategory[(int)OA_BusinessObject.AccountCategoryENUM.DebitorCreditor] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountCategoryENUM.DebitorCreditor.ToString(), LocRM, "", "");
            #endregion

            #region Array AccountWriteOffMethod
            AccountWriteOffMethod[(int)OA_BusinessObject.AccountWriteOffMethodENUM.FIFO] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.FIFO.ToString(), LocRM, "", "");
            AccountWriteOffMethod[(int)OA_BusinessObject.AccountWriteOffMethodENUM.LIFO] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.LIFO.ToString(), LocRM, "", "");
            AccountWriteOffMethod[(int)OA_BusinessObject.AccountWriteOffMethodENUM.Avarage] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.Avarage.ToString(), LocRM, "", "");
            AccountWriteOffMethod[(int)OA_BusinessObject.AccountWriteOffMethodENUM.LIFO] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.AccountWriteOffMethodENUM.LIFO.ToString(), LocRM, "", "");
            #endregion

            #region Array ItemType
            ItemType[(int)OA_BusinessObject.ItemTypeENUM.Commodity] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Commodity.ToString(), LocRM, "", "");
            ItemType[(int)OA_BusinessObject.ItemTypeENUM.Service] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.Service.ToString(), LocRM, "", "");
            ItemType[(int)OA_BusinessObject.ItemTypeENUM.FixedAsset] = MyVELVETRO_Tools.TranslateString(OA_BusinessObject.ItemTypeENUM.FixedAsset.ToString(), LocRM, "", "");
            #endregion

            // Runs after binding because it finds grid columns by name and changes only the ones
            // that exist.
            HideColumns();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // Displays any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// When the grid has a tree column and the sort does not mention LEVEL (in any letter
        /// case), [Level] is put first and the result is stored back in SORT_String. Examples:
        /// "[Name]" becomes "[Level],[Name]", and "" becomes "[Level]". A sort naming any column
        /// whose name contains LEVEL is left unchanged.
        /// </summary>
        private String CorrectSORT_String()
        {
            if ((dataTreeGridView1.ExistsTreeColumn) && (SORT_String.ToUpper().IndexOf("[LEVEL]") == -1)  && (SORT_String.ToUpper().IndexOf("LEVEL") == -1)) 
                SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + SORT_String : "");
            return SORT_String;
        }

        private void INIT_MyDPCCstruct()
        {
          

                // Chooses which tabs and check boxes oucdpcc1 offers: a single date instead of a
                // range, one currency, and equivalent and zero-result options, but no stock,
                // internal-turn or unit options.
                MyDPCCstruct.ShowDiapazonTab        = true;
                MyDPCCstruct.ShowCurrencyTab        = true;

                MyDPCCstruct.ShowCostCentreTab      = true;
                MyDPCCstruct.ShowCostUnitTab        = true;
      
      
      
      
                MyDPCCstruct.ShowDiapazon                           = false;
                MyDPCCstruct.ShowDiapazonSplit                      = false;
                MyDPCCstruct.ShowDate                               = true;
                MyDPCCstruct.ShowConsolidateCurrencies              = true;
                MyDPCCstruct.ChooseOneCurrency                      = true;

                MyDPCCstruct.ShowCrossRateCheckBox                  = true;
                MyDPCCstruct.ShowZeroResultsCheckBox                = true;
                MyDPCCstruct.ShowStockValuesCheckBox                = false;
                MyDPCCstruct.ShowIncludeInternalTurnsCheckBox       = false;
                MyDPCCstruct.ShowShowableUnitsCheckBox              = false;
                MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
                MyDPCCstruct.ShowEquivalentCheckBox                 = true;
                MyDPCCstruct.ShowEquivalentCheckBox2                = true;

                // The struct is passed by ref, so InitOUCDPCC may write changes back into
                // MyDPCCstruct.
                this.oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            
        }

        /// <summary>
        /// Reload order: drop the old table, optionally collect garbage, pull the latest settings
        /// from oucdpcc1, refill DataTable by ref with the current filter, sort and type, show
        /// errors, then reapply column visibility.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A forced collection runs only when the database setting EnableLaunchGCC is exactly
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyDifferentChartOfAccountsBalances.ListRefresh(ref DataTable, Filter, CorrectSORT_String(), MyDPCCstruct, false, OA_DifferentChartOfAccountsTypeID);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            HideColumns();
        }

        /// <summary>
        /// Sets visibility only for a column that exists in the grid; a missing name is ignored.
        /// </summary>
        private void RealHideColumns(String ColName, bool IsVisible)
        {
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            {
                dataTreeGridView1.treeGridView1.Columns[ColName].Visible = IsVisible;

            }
        }

        /// <summary>
        /// Chooses visibility by CurrenciesIDs. A specific currency shows the balances and each
        /// equivalent pair according to its flag; "0" shows only the first equivalent pair; "-1"
        /// shows only the second. For example, "5" with ShowEquivalent true and ShowEquivalent2
        /// false shows the balances and the first pair. Errors are logged, not thrown.
        /// </summary>
        private void HideColumns()
        {
            try
            {
                if (MyDPCCstruct.CurrenciesIDs != "-1" && MyDPCCstruct.CurrenciesIDs != "0")
                {
                    RealHideColumns("Debit balance", true);
                    RealHideColumns("Credit balance", true);
                    RealHideColumns("Debit equivalent", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Credit equivalent", MyDPCCstruct.ShowEquivalent);
                    RealHideColumns("Debit equivalent2", MyDPCCstruct.ShowEquivalent2);
                    RealHideColumns("Credit equivalent2", MyDPCCstruct.ShowEquivalent2);
                }

                if (MyDPCCstruct.CurrenciesIDs == "0")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent", true);
                    RealHideColumns("Credit equivalent", true);
                    RealHideColumns("Debit equivalent2", false);
                    RealHideColumns("Credit equivalent2", false);
                }

                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    RealHideColumns("Debit balance", false);
                    RealHideColumns("Credit balance", false);
                    RealHideColumns("Debit equivalent", false);
                    RealHideColumns("Credit equivalent", false);
                    RealHideColumns("Debit equivalent2", true);
                    RealHideColumns("Credit equivalent2", true);
                }
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion

        /// <summary>
        /// Region: Task inplement events
        /// </summary>
        #region Region
        // Translate

        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned resource manager for the enum
            // labels.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            // Passes the grid columns, the registered currencies and the current struct to
            // ChangeEquivalentColumns; BeforeStartExport does the same for exported tables.
            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }

        /// <summary>
        /// Called from outside through RefreshGridMDIForm. It takes only the Date from the global
        /// period setting, re-initialises and redraws oucdpcc1, then asks the grid to refresh; the
        /// BeforeRefreshGrid handler below is where this form reloads its data.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string TMP_XML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMP_XML);
            MyDPCCstruct.Date = TMP_DPCC.Date;
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            dataTreeGridView1.RefreshGrid();
        }

        private void DifferentChartOfAccountsBalances_Load(object sender, EventArgs e)
        {
            // Restores the saved window options before any errors from construction are shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();
            // Preselects the grid rows whose IDFieldName value appears in SelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDifferentChartOfAccountsBalances.IDFieldName);
        }

        private void DifferentChartOfAccountsBalances_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI child: saves the filter XML, sort and type name under the keys Init reads on the
            // next open. Dialog: saves only the sort, under the "/Selection" key read by Init's
            // dialog path.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            
                MyVELVETRO_Tools.SetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + DBName, DifferentChartOfAccountsTypeName, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            // The grid style and window options are saved in both modes.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the new filter XML, converts it to WHERE text, reloads the data and returns the
        /// new table to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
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
        /// Reapplies the currency-driven column visibility after the style dialog, since a style
        /// can change which columns are shown.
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
            // Same as the menu item: column visibility is reapplied after the style dialog closes.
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
            Rectangle MyButtonBounds = toolStripButtonDrillDown.Bounds;
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle MyButtonBounds = drillDownToolStripMenuItem.Bounds;
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Only stores the new sort; the next RefreshGrid passes it through CorrectSORT_String.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// The form has KeyPreview set, so it sees keys before the focused control does. An MDI
        /// child ignores keys here; a dialog closes on Escape and chooses on Return when the Choose
        /// button is enabled and DetectFocusOnFormControll returns true.
        /// </summary>
        private void DifferentChartOfAccountsBalances_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.buttonOK_Click(null, null);
            }
        }


        /// <summary>
        /// The grid's refresh hook: reload through RefreshGrid, hand the new table back through
        /// e.pDatatable, then return focus to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Builds SelectedIDs by reading IDFieldName from the source table row at each selected
        /// index. For example, indexes {2, 5} whose rows hold IDs 17 and 40 give "17,40".
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] indexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (indexes != null && indexes.Length > 0)
            {
                for (int i = 0; i < indexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[indexes[i]][MyDifferentChartOfAccountsBalances.IDFieldName].ToString();
                }
            }

            // With nothing selected, the grid shows its alarm and the form stays open, with
            // SelectedIDs already cleared.
            if (indexes == null || indexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void drillDownToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Rectangle MyButtonBounds = drillDownToolStripMenuItem.Bounds;
        }

        /// <summary>
        /// Cancels the grid's own totals and copies row 0 of the business object's Statistics into
        /// row 0 of e.Statistics, column by column and matched by name, so both tables need the
        /// same column names.
        /// </summary>
        private void dataTreeGridView1_BeforeFillStatistics(object sender, VELVETRO.BeforeFillStatisticsArgs e)
        {
            e.Cancel = true;
            for (int ii = 0; ii < MyDifferentChartOfAccountsBalances.Statistics.Columns.Count; ii++)
            {
                e.Statistics.Rows[0][MyDifferentChartOfAccountsBalances.Statistics.Columns[ii].ColumnName] = MyDifferentChartOfAccountsBalances.Statistics.Rows[0][ii];
            }
        }

        /// <summary>
        /// Only a newly created style is saved and followed by a new visibility pass.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                HideColumns();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The printed header shows the text summary of the current oucdpcc1 settings.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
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
        /// Drill-down and miscellaneous actions receive the settings currently held by oucdpcc1,
        /// not the copy last used to load the data.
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
        /// A return value of "-1" asks for a full grid refresh, run on the grid's UI thread through
        /// Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            
            
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                    {
                    dataTreeGridView1.RefreshGrid();
                    }));

                }
                return;
            }

            // Keeps only the parts that parse as integers, re-joined with commas; for example "
            // 12, x,7" gives "12,7".
            string SafeIDs = "";
            foreach (string ReturnedID in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (int.TryParse(ReturnedID.Trim(), out ParsedID))
                    SafeIDs += (SafeIDs != "" ? "," : "") + ParsedID.ToString();
            }
            
            // Reloads only the returned records as a Turnover list into a temporary table, using
            // the current oucdpcc1 settings.
            Turnover ForSyncronization = new Turnover();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(ActiveDatabase,
                                    ref TMPDataTable,
                                    oucdpcc1.MyDPCCstruct,
                                    0,
                                    ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")",
                                    "");



            // Returns without syncing when ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                                ActiveDatabase,
                                                System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                                true)) return;

            System.Data.DataTable SourceDataTable;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            // On the UI thread, each returned ID's row is synchronised from the temporary table
            // into the grid's source table by the Turnover ID field, and the grid is then
            // repainted.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                {
                    SourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// An MDI child saves the control's XML under the key Init reads; both modes then refresh
        /// the grid and reapply column visibility.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            }

            dataTreeGridView1.RefreshGrid();
            HideColumns();
            
        }

        #endregion

        /// <summary>
        /// Region: Obsolete functions
        /// </summary>
        #region Region

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Maps the grid row to its source table row through GetTableIndex before reading values.
        /// Any exception, such as a non-numeric or empty value, leaves the cell with its default
        /// formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int TableRowIndex;
            DataRow RowObject = null;
            try
            {
                TableRowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                RowObject = dataTreeGridView1.SourceDataTable.Rows[TableRowIndex];

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                { 
                    case "Account":
                        // Rows whose Nonbalance field reads "True" get a light grey Account cell.
                        if (RowObject["Nonbalance"].ToString() == "True")
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
                        break;
                    case "Type":
                            // Only Type values 0 and 1 are replaced with their translated labels;
                            // any other value keeps its raw display.
                            int AccountTypeID = int.Parse(RowObject["Type"].ToString());
                            if (AccountTypeID >= 0 && AccountTypeID <= 1)                            
                                e.Value = AccountTypes[AccountTypeID];
                        break;
                    case "Debit balance":
                    case "Debit equivalent":
                    case "Debit equivalent2":
                        // A non-zero debit amount on a Type 1 row, or a non-zero credit amount on
                        // a Type 0 row, is shown in red. For example, a Type 0 row with a Credit
                        // balance of 150 turns red, while the same row with 0 does not.
                        if (RowObject["Type"].ToString() == "1" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;
                    case "Credit balance":
                    case "Credit equivalent":
                    case "Credit equivalent2":
                        if (RowObject["Type"].ToString() == "0" && double.Parse(e.Value.ToString()) != 0)
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        break;
                    }
            }
            catch { }
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down list, the same as
        /// clicking the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// The first call of a delete run starts the progress bar with the number of rows to
        /// delete; every call then advances it one step, and AfterEndDelete finishes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyDORVOTRO_Interface.Progress();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();

        }

        /// <summary>
        /// Needs a current row. It reads that row's debtor/creditor and item IDs and opens the
        /// binary documents dialog only when at least one of them is non-zero, passing 0 as the
        /// first ID.
        /// </summary>
        void ShowAttach()
        {
            if (dataTreeGridView1.CurrentRowIndex != -1)
            {
                int OA_DebitorCreditorID;
                int OA_ItemsID;

                OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
                OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
                if (OA_DebitorCreditorID != 0 || OA_ItemsID != 0)
                {
                    FormBinaryDocuments MyForm = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                                                    ActiveDatabase,
                                                                                    MyDORVOTRO_Interface,
                                                                                    0,
                                                                                    OA_ItemsID,
                                                                                    OA_DebitorCreditorID);
                    MyForm.ShowDialog();
                }
            }
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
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
        /// Disposes the helpers, business objects and grid, and drops the table references; a
        /// forced garbage collection follows only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDifferentChartOfAccountsBalances_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDifferentChartOfAccountsBalances.Dispose();
            MyDifferentChartOfAccountsType.Dispose();
            TMP_DPCC.Dispose();
            dataTreeGridView1.Dispose();


            DataTable = null;
            FieldDescription = null;
            ListForBrows = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        /// <summary>
        /// Handles three cases: filling the suggestion list, the browse button, and Return/Tab in
        /// the text box.
        /// </summary>
        private void oucComboButtonType_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Select text if exists

            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                // Suggests type names that contain the typed text, compared in upper case after
                // CorrectForTSQLLike, capped at ComboButtonListItemsCount rows and ordered by
                // Name. Each name fills both columns of a combo row.
                if (!MyDifferentChartOfAccountsType.ListFillData(ActiveDatabase,
                                             ref ListForBrows,
                                             ActiveDatabase.ComboButtonListItemsCount,
                                             "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonType.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                             "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                }
                return;
            }
            #endregion

            #region Browse Button Clicked - Show choose form
            if (e.ButtonClicked)
            {
                // The browse dialog opens with the current type ID preselected; on OK the chosen
                // type is loaded, stored and the grid refreshed.
                FormDifferentChartOfAccountsType MyForm = new FormDifferentChartOfAccountsType(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                          ActiveDatabase,
                                          MyDORVOTRO_Interface,
                                          OA_DifferentChartOfAccountsTypeID.ToString());
                if (MyForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    MyDifferentChartOfAccountsType.Get(MyForm.SelectedID, ActiveDatabase);
                    oucComboButtonType.textBox1.Text = MyDifferentChartOfAccountsType.Name;
                    DifferentChartOfAccountsTypeName = MyDifferentChartOfAccountsType.Name;
                    OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                    dataTreeGridView1.RefreshGrid();
                }
            }
            #endregion
            else
            {
                switch (e.PressedKey)
                {
                    #region Try to find selected or exact text if exists
                    // Looks up the type by the exact text typed. On a database error the ID and
                    // text are cleared and no refresh happens; otherwise the name is normalised to
                    // the stored one and the grid reloads with the new type.
                    case Keys.Return:
                    case Keys.Tab:
                        MyDifferentChartOfAccountsType.Get(oucComboButtonType.textBox1.Text, ActiveDatabase);
                        if (ActiveDatabase.IsError())
                        {
                            OA_DifferentChartOfAccountsTypeID = 0;
                            oucComboButtonType.textBox1.Text = "";
                            return;
                        }
                        oucComboButtonType.textBox1.Text = MyDifferentChartOfAccountsType.Name;
                        DifferentChartOfAccountsTypeName = MyDifferentChartOfAccountsType.Name;
                        OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                        dataTreeGridView1.RefreshGrid();
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// The exported table gets the same equivalent-column treatment that TranslateMDIForm
        /// applies to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(Object sender, VELVETRO.BeforeStartExportArgs e)
        {
            MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }
    }
}
