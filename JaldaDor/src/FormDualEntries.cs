/*
 * Lists dual accounting entries in a tree grid, either as an MDI child browser or as a selection
 * dialog that returns the chosen entry IDs. Each constructor stores the database and its
 * connection, builds the controls and calls Init. Init reads saved settings, prepares the period
 * and currency selector (oucdpcc1), loads rows through DualEntries.ListFillData and binds them to
 * dataTreeGridView1. The grid's insert, update, delete, copy, paste, log and export events are
 * taken over here and work on whole transactions, and RefreshTransactionRecords merges the rows of
 * one reloaded transaction back into SourceDataTable. Filter, FilterXML and SORT_String are shared
 * by loading, exporting and the settings saved on closing, and closing raises GetDualEntriesID
 * with SelectedIDs and OKClicked.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Drawing;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormDualEntries : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Passed as the last argument of SetDataSourse in Init. Its meaning belongs to the grid
        /// control.
        /// </summary>
        private String TaskMenuGUID = "E35F6DE6-560D-40B1-B7AE-95ABA9A33B82";

        //OPTIONS
        public string FilterXML = "";//set before open form
        /// <summary>
        /// The sort clause used by every reload. A caller may pass it to the dialog constructor,
        /// otherwise Init reads it from settings. AfterConstructSort replaces it, and FormClosing
        /// saves it.
        /// </summary>
        string SORT_String = "";//set before open form
        /// <summary>
        /// A WHERE condition built from FilterXML by GetWHERE_From_FilterXML. In dialog mode the
        /// constructor's pFilter_String is first stored here, then moved into FilterXML and
        /// converted (see Init).
        /// </summary>
        string Filter = "";

        #region ACCES PROPERTIES

        /// <summary>
        /// These helpers live as long as the form. MyVELVETRO_Tools, MyDORVOTRO_Tools and
        /// MyAccountingTools are disposed in FormEntries_FormClosed, so nothing may use them after
        /// the form has closed.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
        JaldaDorTools MyAccountingTools = new JaldaDorTools();

        //BUSINESS CLASSES
        DualEntries MyDualEntries = new DualEntries();
        /// <summary>
        /// Used to delete whole transactions in dataTreeGridView1_BeforeDelete. Its IDFieldName is
        /// also passed to the import result forms.
        /// </summary>
        OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        /// <summary>
        /// Used only in Init to parse the saved global period XML, so that its start and end dates
        /// can be copied into MyDPCCstruct.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

        //DATA FLAGS
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Holds the Image and OA_TransactionTypesID of every transaction type. It is loaded once
        /// in Init and searched by CellFormatting for each "Transaction type" cell that is painted.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();

        /// <summary>
        /// Part of every settings key, such as Name + "/" + DBName, so filter, sort and period
        /// settings are stored per database.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Forwarded unchanged to each ListFillData and ListRefresh call that fills the main list.
        /// </summary>
        private bool ReadStartBalanceRecords;
        private DataBase ActiveDatabase;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Only the second constructor sets this field, so a form built with the first constructor
        /// keeps false. In dialog mode false hides Choose and Close, and the Enter key in
        /// FormEntries_KeyDown stops acting as Choose.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose, this holds the ID of the last row index returned by GetSelectedRowIndexes.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// The current period, currency, cost centre and cost unit selection. RefreshGrid copies it
        /// again from oucdpcc1 before each reload, so changes made in the selector take effect.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Set from SelectedColumnName in Init. Load then uses it as the starting current column.
        /// </summary>
        private int SelCol;
        private int SelRow;
        /// <summary>
        /// Written by BeforeExport from the chooser dialog and read by BeforeStartExport: 0 exports
        /// whole transactions, any other value lets the grid export the entry rows.
        /// </summary>
        private int ExportTansactionOrDualEntrie;
        private string SelectedColumnName = "";
        /// <summary>
        /// Filled at the end of Init with translated texts, three for the amount calculation types
        /// and two for the actions on disbalance, taken from MyJaldaDorTools.
        /// </summary>
        private string[] AmountCalcType = new string[3];
        private string[] ActiInCaseDisb = new string[2];
        private Color NominalColor = Color.FromArgb(255, 255, 192);

        #endregion
        #region FORM AND MDI ABSTRACT BASE OVERRIDED METHODs

        //CONSTRUCTOR - use when Document add/update
        public FormDualEntries(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Must be set before the connection choice below, because only the connection that
            // matches the database edition is kept.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;            
            
            // Only one of the two connection fields is filled. The other stays null for the whole
            // life of the form.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            // This constructor leaves Filter, SORT_String and MyDPCCstruct at their defaults. In
            // MDI mode Init restores them from saved settings, and an unset start date is then
            // filled in from the full period.
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Init works on the controls, so InitializeComponent has to run first.
            InitializeComponent();
            this.ShowInTaskbar = true;           
            // Any exception from Init is logged in ActiveDatabase's error list instead of being
            // thrown. The form still opens, and FormEntries_Load shows the logged errors when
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
        //CONSTRUCTOR - use when select new account

        public event GetDualEntriesIDEventHandler GetDualEntriesID;
        /// <summary>
        /// Raised only from FormEntries_FormClosing. Subscribers therefore get the result once per
        /// close, whether or not Choose was pressed.
        /// </summary>
        protected virtual void OnGetDualEntriesID(GetDualEntriesIDEventArgs e)
        { if (GetDualEntriesID != null) GetDualEntriesID(this, e); }
        /// <summary>
        /// Input and output at once: the caller's preselection is highlighted in Load, and
        /// buttonOK_Click overwrites it with the rows chosen.
        /// </summary>
        public string SelectedIDs = "";//may be comma as separator if grid have multiselection , rightmost is last selected, this is result
        /// <summary>
        /// Becomes true only in buttonOK_Click after at least one row was selected. It travels to
        /// subscribers in GetDualEntriesIDEventArgs.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Constructor for selection use. It takes the initial selection, filter XML, sort, column
        /// to focus and whether the Choose and Close buttons appear.
        /// </summary>
        public FormDualEntries(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                    GalmeBex.DPCCstruct pDPCC,
                    string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pReadStartBalanceRecords = false, string pSelectedColumnName = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            SelectedColumnName = pSelectedColumnName;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // Dialog mode uses the caller's struct as passed. Init changes only its dates, and
            // only when no start date is set.
            MyDPCCstruct = pDPCC;            
            DBName = pActiveDatabase.DatabaseName;
            ReadStartBalanceRecords = pReadStartBalanceRecords;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            this.ShowInTaskbar = true;
            // Owner is still null at this point in the constructor, so the first branch runs. An
            // owner assigned later by the caller does not change ShowInTaskbar through this code.
            if (Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }



        //INITI
        private void Init()
        {
            
            // MDI children hide the Choose and Close buttons and take their period from saved
            // settings. Dialogs show the three tool strips and place the controls below them.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                //resize form                
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                // Gives the grid the height the hidden buttons leave free, for example 327 + 24 =
                // 351 pixels with the designer sizes.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                //update datediapazon and currency if "period aggregated on request" checked

                string SaveValue = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                // Restores the selector from the XML saved by oucdpcc1_OUCCDPCCChanged, then works
                // on the selector's struct.
                oucdpcc1.SetXML_ToDPCCstruct(SaveValue);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // The setting defaults to "true". In that case the global period replaces only the
                // start and end dates, and currency, cost centre and cost unit stay as saved.
                bool AggregatedOnReqest = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));
                if (AggregatedOnReqest)
                {
                    string GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }

            }
            else
            {
                // Sets the wait cursor for the whole application, and DoEvents lets it appear
                // before the slow load starts. The matching reset is at the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // With AutoSize off the strips keep their designer widths and are placed side by
                // side. The action strip is at X 0 with width 210, so the tools strip goes to 210,
                // and with width 354 the miscellaneous strip goes to 564.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The selector sits directly under the action strip and the grid directly under
                // the selector, so their heights set the top of the grid.
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                
                

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the designer positions (buttonOK at Y 389 and 24 high, selector at Y 25
                    // and 56 high) the grid gets 389 - 25 - 56 + 24 - 2 = 330 pixels when the
                    // buttons are hidden.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height)-2;
                }
                else
                {
                    // With the same numbers the grid gets 389 - 25 - 56 - 2 = 306 pixels and ends
                    // just above the buttons.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height) - 2; //  without resize from datend and currency not shows 
                }                
            }


            //stock contragents init diapazon as all operational days
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                // With no period given, the range runs from the start of the full period to 1
                // January of the next year. A start in year Y ends on 1 January of Y+1.
                Tools TMPTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = TMPTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year+1,1,1);
            }

            

            // Sets the selector's tab and checkbox flags first. SetStructToRichText then renders
            // the resulting struct as the selector's text.
            INIT_MyDPCCstruct();
            

            oucdpcc1.SetStructToRichText();

            #region	DATATREEGRID INIT

            //Forms Options
            dataTreeGridView1.EnableInsert = true;
            // Every grid action is switched on. Insert, update, delete, copy, paste, log, attach
            // and transaction export are taken over by the handlers below, and the rest run inside
            // the grid.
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


            //if need highlight some column tfter sort
            dataTreeGridView1.ForceRefrerGridAfterSort = true;


            //OptionRefreshMode
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode restores the last filter XML and sort saved by FormClosing for this
                // form and database.
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Dialog mode treats the constructor's filter string as filter XML. A saved sort
                // under the "/Selection" key is used only when the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            //List Fill data
            if (!MyDualEntries.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, SORT_String, ReadStartBalanceRecords))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);


            //hide Epuivalent columns if unselected in Manage program companies and currencies
            switch (ActiveDatabase.LicenseType)
            {
                // Single-currency licences hide both equivalent columns, multi-currency licences
                // hide only the second one, and other licence types leave FieldsNotVisible as it
                // was.
                case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Equivalent,Equivalent2";
                    break;
                case GalmeBex.LicenseTypeENUM.LicenseTypeENUM_MultyCurrency:
                    dataTreeGridView1.FieldsNotVisible = "Equivalent2";
                    break;
            }


            // Subscribes the empty RestoreLog handler below.
            dataTreeGridView1.BeforeRestoreLog += RestoreLog;

            //set translate for column caption and show datatree
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;

            // Binds the loaded table and hands over the tool strips and the Tools menu, together
            // with the current filter XML and sort, for the grid to use.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDualEntries.ViewName, this.Name,
                MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            #endregion
            #region INIT FLAGS

            // Loads the transaction type images once. Both connections are passed, and only the
            // one for the active edition is set.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT,
                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            
            #endregion

            // Turns the requested column name into the index that Load makes current.
            if (SelectedColumnName != "")
                SelCol = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, SelectedColumnName);

            // TranslateMDIForm sets LocRM, which the translated captions below need, so it has to
            // run first.
            TranslateMDIForm();

            AmountCalcType[0] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[0], LocRM,"","");
            AmountCalcType[1] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[1], LocRM, "", "");
            AmountCalcType[2] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.AmountCalculationType[2], LocRM, "", "");
            ActiInCaseDisb[0] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.ActionInCaseDisbalance[0], LocRM, "", "");
            ActiInCaseDisb[1] = MyVELVETRO_Tools.TranslateString(MyJaldaDorTools.ActionInCaseDisbalance[1], LocRM, "", "");

            // Undoes whichever wait cursor was set at the start of Init for this display mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)            
                Cursor.Current = Cursors.Default;
            else            
                Application.UseWaitCursor = false;
            

            // Shows any errors collected during the load, including a failed ListFillData.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
     

        /// <summary>
        /// Empty. Restoring from the log is done through the log form opened in
        /// dataTreeGridView1_BeforeShowLog and through EventMaintRestoreLog.
        /// </summary>
        void RestoreLog(object sender, VELVETRO.BeforeRestoreLogArgs e)
        {
        }

        /// <summary>
        /// Shows the period, currency, cost centre and cost unit tabs and the period itself, and
        /// turns off every optional checkbox and split before handing the struct to the selector.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            //SET OPTIONS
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

            // Passed by reference, so the selector may change the struct it receives.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            
        }

        /// <summary>
        /// Reloads the main list using the current Filter, SORT_String and selector struct. Callers
        /// return the new DataTable to the grid through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {            
            // To resolve the OutOfMemoryException
            DataTable = null;
            // Forcing a collection is controlled by the database's EnableLaunchGCC setting and
            // happens only when it is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
            // Takes the selector's latest state, so a period chosen since the last load is
            // applied.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyDualEntries.ListRefresh(ref DataTable, Filter, SORT_String, MyDPCCstruct, ReadStartBalanceRecords);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Null until TranslateMDIForm runs. Init reads it right after that call.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Always overwritten by the constructors from the database before any connection is
        /// chosen.
        /// </summary>
        private bool isDBCompactEdition = true;
        /// <summary>
        /// Implements VELVETRO.TranslateMDI. It translates the form's texts and relabels the
        /// equivalent column headers for the registered currencies and the current selection.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
            //set header text accodring to currency
            MyVELVETRO_Tools.ChangeEquivalentColumns(dataTreeGridView1.treeGridView1, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies, MyDPCCstruct);
        }
        #endregion
        #region FORM AND DATATREEGRIG EVENT's

        /// <summary>
        /// Runs after the constructor. It applies saved form options, shows errors logged by Init,
        /// then sets the current cell and highlights the rows listed in SelectedIDs.
        /// </summary>
        private void FormEntries_Load(object sender, EventArgs e)
        {
            
            //SetFormOptions
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);            

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            // SetFlags is currently empty.
            SetFlags();
            dataTreeGridView1.CurrentRowIndex = SelRow;
            dataTreeGridView1.CurrentColumnIndex = SelCol;
            dataTreeGridView1.treeGridView1.Select();
            // SelectedIDs may hold several IDs separated by commas, matched against the entries'
            // ID field.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDualEntries.IDFieldName);
        }

        /// <summary>
        /// Saves filter and sort, then grid style and form options. In dialog mode only the sort is
        /// saved, under the "/Selection" key that Init reads when a caller passes no sort.
        /// </summary>
        private void FormEntries_FormClosing(object sender, FormClosingEventArgs e)
        {         
            //FORM OPTIONS LAST SAVE
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, MyDORVOTRO_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, MyDORVOTRO_Interface);

            //Save style after closing for use next session
            dataTreeGridView1.SaveGridStyle();  
            //Save form and group options
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Raised last, so subscribers see the final SelectedIDs. Pressing Close or Escape
            // reports OKClicked false.
            OnGetDualEntriesID(new GetDualEntriesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Releases the tables and helper objects after the form is gone. Nothing may touch them
        /// afterwards.
        /// </summary>
        private void FormEntries_FormClosed(object sender, FormClosedEventArgs e)
        {              
            // To resolve the OutOfMemoryException
            DataTable = null; TransactionTypesDT = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            
            MyDualEntries.Dispose();

            MyTransaction.Dispose();
            MyAccountingTools.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }

                   
        }

        

        /// <summary>
        /// BUTTON CHOOSE
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //COLLECT IDs
            SelectedIDs = "";
            
            // The returned values are row indexes into SourceDataTable, not IDs. They are turned
            // into IDs below.
            int[] IDs = dataTreeGridView1.GetSelectedRowIndexes();
            if (IDs != null && IDs.Length > 0)
            {
                // Builds the comma list in selection order. Rows with IDs 12 and 30 give "12,30",
                // and SelectedID ends as 30.
                for (int i = 0; i < IDs.Length; i++)
                {
                    if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyDualEntries.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyDualEntries.IDFieldName].ToString());                    
                }
            }            

            // With nothing selected the grid signals that a choice is required and the dialog
            // stays open. SelectedIDs is then already cleared.
            if (IDs == null || IDs.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so that FormClosing passes true to subscribers.
            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK; Close();
        }

        /// <summary>
        /// Closes without choosing, so OKClicked stays false in the event raised on closing.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }





        /// <summary>
        /// FROM FILTER SUBMIT CLICK
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            // The filter form returns new filter XML. It is turned into a WHERE clause, the data
            // is reloaded, and the new table is handed back to the grid.
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// REFRESH BUTTON CLICK
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            // The warning appears only when the grid already holds rows, because edited rows
            // outside the period or filter may vanish after the reload.
            if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attantion!"
                    , "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!",
                    "VELVETRO", "AfterRefreshMayDisappearRecords", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            
             Cursor.Current = Cursors.WaitCursor;
             // Reloads through RefreshGrid and hands the new table back to the grid through the
             // event argument.
             RefreshGrid();
             e.pDatatable = DataTable;
             Cursor.Current = Cursors.Default;
             dataTreeGridView1.Focus();


        }

        /// <summary>
        /// PRINT 
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items and toolbar buttons call the same grid method for each tool, so the two
            // paths behave alike.
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// DTGFind button 
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// SORT BUTTON
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }        


        /// <summary>
        /// FILTER BUTTON
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// STYLE BUTTON
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();            
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }    
        

        /// <summary>
        /// EXPORT
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // The empty argument is passed on to the grid. The transaction or entry choice happens
            // in dataTreeGridView1_BeforeExport.
            dataTreeGridView1.ShowFormExport("");            
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// IMPORT
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only opens the import dialog. The import itself runs in
            // dataTreeGridView1_ImporFormOKClick when that dialog is confirmed.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);        
        }

        /// <summary>
        /// RECORD LOG
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// REFRESH GRIG
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid's own refresh. The data it reloads is supplied by the
            // dataTreeGridView1_BeforeRefreshGrid handler.
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }




        /// <summary>
        /// INSERT IS PROCESSED HERE
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // Cancels the grid's own row insert. Adding, adding a child and duplicating all go
            // through the transaction form with action 0.
            e.Cancel = true;
            CallFormUpdate(0,e.AddChild,e.Duplicate);
        }

        /// <summary>
        /// BUTTON ADD RECORD
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the grid's insert, which raises BeforeInsert and ends in CallFormUpdate.
            dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// BUTTON UPDATE RECORD 
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Starts the grid's edit, which leads to dataTreeGridView1_BeforeUpdate.
            dataTreeGridView1.StartEditing();
        }
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        ///UPDATE IS PROCESSED HERE
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Cancels in-grid editing. Updates are done in the transaction form with action 1.
            e.Cancel = true;
            CallFormUpdate(1,false,false);
        }

        /// <summary>
        /// pUpdateAction is 0 for insert and 1 for update. Value 2 returns at once, so the row list
        /// changes only through RefreshTransactionRecords.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction,bool AddChild,bool Duplicate)
        {
            #region INSERT AND UPDATE CONTROL - CANCEL AND RETURN IF STATE BARED

            if (pUpdateAction == 2) return; // Remove selected is not processed in this form override event

            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int SelectedTransactionsID = 0;
            int SelectedEntrieID = 0;
            string CurrentColumnName = "";
            // Update and duplicate need a current row. A plain insert keeps both IDs at 0 and the
            // column name empty.
            if (pUpdateAction > 0 | Duplicate == true)// If update : mast selected one record in data grid
            {
                // Without a current row, update and duplicate do nothing and give no message.
                if (dataTreeGridView1.CurrentRowIndex == -1) return;
                SelectedTransactionsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
                SelectedEntrieID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());
                // The column name of the current cell is passed to FormTransactionsUpdate.
                CurrentColumnName = this.dataTreeGridView1.treeGridView1.Columns[ColIndex].Name;
            }
            #endregion
            // Starts as the selected transaction. ShowMessageBeforeUpdateTransaction may replace
            // it through ref, and the direct refresh below then uses that value.
            int ReturnedTransactionID = SelectedTransactionsID;
                      
            // The result decides the path. 0 opens the transaction form, 1 refreshes the returned
            // transaction at once, and any other value does nothing further.
            int UpdateCanceled = MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction,ActiveDatabase, MyDORVOTRO_Interface, SelectedEntrieID, Duplicate, ref ReturnedTransactionID);

            if (UpdateCanceled == 0) // show dialog with transaction entries for add child 
            {

                // Opened modeless with this form as owner. The grid is updated only when the form
                // reports OK through GetTransactionUpdateID.
                FormTransactionsUpdate TMPTransUpdate = new FormTransactionsUpdate(pUpdateAction, SelectedTransactionsID, this.ActiveDatabase, this.MyDORVOTRO_Interface,SelectedEntrieID,CurrentColumnName, null, true);
                TMPTransUpdate.GetTransactionUpdateID += GetTransactionUpdateID;
                TMPTransUpdate.Owner = this;
                TMPTransUpdate.Show();
            }

            if (UpdateCanceled == 1)
                RefreshTransactionRecords(pUpdateAction, ReturnedTransactionID.ToString());

        }

        /// <summary>
        /// Callback from FormTransactionsUpdate. A cancelled edit leaves the grid untouched.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked == true)                           
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);             
            else
                return;          
        }

        /// <summary>
        /// Reloads all entries of one transaction and merges them into SourceDataTable instead of
        /// reloading the whole list. The current cell is restored at the end.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            
            // A separate DualEntries instance with a default struct and no start balance records.
            // The list is filtered only by transaction ID and sorted by entry ID.
            DualEntries MyDualEntries = new DualEntries();
            DataTable UpdatedTransacitionDT = new DataTable();
            // e_IDValue is placed into the filter as it is, so it must be the numeric text of a
            // transaction ID.
            if (MyDualEntries.ListFillData(ActiveDatabase, ref UpdatedTransacitionDT, new DPCCstruct(), 0, "[OA_TransactionsID]=" + e_IDValue, "OA_EntriesID", false))
            {
                // Insert appends every entry at the end. With 40 rows and a transaction of 2
                // entries, rows 40 and 41 are added and the cursor goes to row 40.
                if (e_UpdateAction == 0)
                {
                    RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
                    for (int i = 0; i < UpdatedTransacitionDT.Rows.Count; i++)
                    {
                        dataTreeGridView1.SourceDataTable.Rows.Add(new object[] { });
                        MyDORVOTRO_Tools.CopyDataTableRow(ref UpdatedTransacitionDT, i, dataTreeGridView1.SourceDataTable, (dataTreeGridView1.SourceDataTable.Rows.Count - 1));
                    }
                }
                else if (e_UpdateAction == 1)
                {
                    // For an update, grid rows of this transaction whose entry ID no longer exists
                    // are deleted first. Both lists are ordered by OA_EntriesID, so each search
                    // starts from the previous match.
                    DataRow[] PrevRows = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + e_IDValue + "'","OA_EntriesID");
                    
                    int SearchStart = 0; int CurrenRow = 0;
                    for (int j = 0; j < PrevRows.Length; j++)
                    {
                        CurrenRow = MyDORVOTRO_Tools.FindInDataTable(UpdatedTransacitionDT, "OA_EntriesID", PrevRows[j]["OA_EntriesID"].ToString(), SearchStart, false);
                        if (CurrenRow == -1)
                        {
                            // Only marks the row as deleted. AcceptChanges below removes it from
                            // the table.
                            PrevRows[j].Delete();
                        }
                        else
                        {
                            SearchStart = CurrenRow;
                        }                    
                    }

                    // DataTable.Select with no state filter returns current rows only, so the rows
                    // just marked deleted are left out.
                    DataRow[] AllRows =  dataTreeGridView1.SourceDataTable.Select("","OA_EntriesID");                    
                    int SourceSearchStart = 0;

                    for (int i = 0; i < UpdatedTransacitionDT.Rows.Count; i++)
                    {
                        // Entries already in the grid are overwritten in place, and entries not
                        // found are appended as new rows.
                        int SourceRecordIndex = MyDORVOTRO_Tools.FindInDataTable(AllRows, "OA_EntriesID", UpdatedTransacitionDT.Rows[i]["OA_EntriesID"].ToString(), SourceSearchStart, false);
                        if (SourceRecordIndex != -1)
                        {
                            SourceSearchStart = SourceRecordIndex;
                            MyDORVOTRO_Tools.CopyDataTableRow(UpdatedTransacitionDT, i, AllRows[SourceRecordIndex]);
                        }
                        else
                        {
                            dataTreeGridView1.SourceDataTable.Rows.Add(new object[] { });
                            dataTreeGridView1.treeGridView1.Refresh();
                            MyDORVOTRO_Tools.CopyDataTableRow(ref UpdatedTransacitionDT, i, dataTreeGridView1.SourceDataTable, (dataTreeGridView1.SourceDataTable.Rows.Count - 1));
                        }
                    }
                }
                
                // Commits the added, changed and deleted rows, so the table holds no pending row
                // states afterwards.
                dataTreeGridView1.SourceDataTable.AcceptChanges();
            }
            else
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            // Recounts the grid totals after the merge, then restores the saved row and column.
            // After an insert the row is the first one appended.
            dataTreeGridView1.RefreshStatistics(); 
            dataTreeGridView1.CurrentRowIndex = RowIndex;
            dataTreeGridView1.CurrentColumnIndex = ColIndex;
        }

        /// <summary>
        /// DELETE RECORD
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Deletes through the grid, which raises BeforeStartDelete, BeforeDelete and
            // AfterEndDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        /// <summary>
        /// DELETE IS PROCESSED HERE
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
            // The grid never deletes rows itself. The whole transaction of each marked entry is
            // deleted instead, after a warning whose default answer is No.
            e.Cancel = true;

            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>This action will delete transaction with all accounting and managerial entries!</T>" + "\n\n" +
                        "<T>If you want delete only selected entry, do this from transaction update form.</T>" + "\n\n" +
                        "<T>Delete entries anyway?</T>", MyDORVOTRO_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete entries.", MyDORVOTRO_Interface, "JaldaDor"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

                // Gathers distinct transaction IDs into the first n slots, with 0 marking an empty
                // slot. Rows from transactions 7, 7 and 9 give [7, 9, 0] and n = 2.
                int n = 0;
                int[] TransIDs = new int[e.RowsForDelete.Length];

                for (int i = 0; i < e.RowsForDelete.Length; i++)
                {
                    int CurrentTransID = MyDORVOTRO_Tools.GetIntValue((dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]["OA_TransactionsID"].ToString()));
                    for (int j = 0; j < e.RowsForDelete.Length; j++)
                    {
                        if (TransIDs[j] == 0)
                        {
                            TransIDs[j] = CurrentTransID; n++;
                            break;
                        }
                        else
                            if (TransIDs[j] == CurrentTransID) break;
                    }
                }

                // The progress total is the number of distinct transactions, not the number of
                // marked rows.
                MyDORVOTRO_Interface.ProgressStart(n, "");
                for (int i = 0; i < n; i++)
                {
                    MyDORVOTRO_Interface.Progress(i);
                    if (TransIDs[i] == 0) break;
                    // The first failed delete shows the errors and stops. Transactions deleted
                    // before it stay deleted and their rows stay removed.
                    if (!MyTransaction.Delete(TransIDs[i], ActiveDatabase, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        break;
                    }
                    // Removes every grid row of the deleted transaction, including entries that
                    // were not marked.
                    deleteEntriesFromList(TransIDs[i].ToString());
                }
                MyDORVOTRO_Interface.ProgressFinish();
                dataTreeGridView1.RefreshStatistics();                              
            }
        }
        /// <summary>
        /// Deletes every row of the transaction, then commits so the rows leave the table.
        /// </summary>
        private void deleteEntriesFromList(string OA_TransactionsID)
        {
            DataRow[] PrevRows = dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'");
            foreach (DataRow dr in PrevRows)
            {
                dr.Delete();
            }

            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        /// <summary>
        /// SYCHRONIZATION ADDITIONAL BUTTON
        /// </summary>        
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            // "-1" asks for a full grid refresh. That refresh, like the sync below, runs only when
            // InvokeRequired is true, that is, when the event arrives on a thread other than the
            // grid's.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)(() => dataTreeGridView1.RefreshGrid()));
                return;
            }

            
            // Loads only the returned records, with the selector's current struct. e.ReturnValue
            // is a comma list used as the IN list.
            DualEntries ForSyncronization = new DualEntries();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            // A true result from ShowErrorMessage ends the handler before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            // Each returned ID is synchronised on its own between the loaded table and the grid's
            // source table.
            string[] ReturnValues = e.ReturnValue.Split(',');//COMMA DELIMITER
            if (ReturnValues.Length == 0)
                return;
            
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    // Runs on the grid's thread through Invoke, so changing SourceDataTable and
                    // repainting happen where the control lives.
                    DataTable TMPMainDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPMainDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                })
                );
               


        }


        /// <summary>
        /// SHOW LOG
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true; //static and shared business classes not work at same time in diferent threads or more one than more as background process . Use tread syncronizacion or dedicated form
            // Stays 0 when no row is current. The log form then gets transaction ID 0.
            int OA_TransactionID = 0;
            if (e.RowIndex >= 0)
                OA_TransactionID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            // Opens the log for the OA_Transactions table of the row's transaction, modeless and
            // owned by the parent form.
            VELVETRO.FormRecordLog TmPFormRecordLog = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase,"MelroRo", "OA_Transactions", OA_TransactionID, true, "");
            // A restore chosen in the log form comes back through EventMaintRestoreLog.
            TmPFormRecordLog.BeforeFormRestoreLog += EventMaintRestoreLog;
            TmPFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            TmPFormRecordLog.Show();
        }

        /// <summary>
        /// Restores the chosen log entries with JaldaDorTools. AfterRestoreLog then reports each
        /// restored transaction to GetRestoredRecord.
        /// </summary>
        void EventMaintRestoreLog(object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools Tmpt = new JaldaDorTools();
            Tmpt.AfterRestoreLog += GetRestoredRecord; //Set Event Handler
            Tmpt.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs);
        }
        /// <summary>
        /// Uses action 0, so the restored transaction's entries are appended to the grid.
        /// </summary>
        private void GetRestoredRecord(object selder,AfterRestoreLogArgs e)
        {
            RefreshTransactionRecords(0, e.IDValue.ToString());
        }

        /// <summary>
        /// Export
        /// </summary>        
        private void dataTreeGridView1_BeforeExport(object sender, VELVETRO.BeforeExportArgs e)
        {
            // Asks whether to export whole transactions or entry rows. A result other than OK
            // cancels the export, but ExportType is still read afterwards.
            FormChooseTransactionsOrEntries FormChooseTOE = new FormChooseTransactionsOrEntries(this.MyDORVOTRO_Interface);
            if (FormChooseTOE.ShowDialog() != DialogResult.OK)
            {
                e.Cancel = true;
            }
            ExportTansactionOrDualEntrie = FormChooseTOE.ExportType;
            // For transaction export the option to export only visible columns is hidden, because
            // that export uses its own column set.
            if (ExportTansactionOrDualEntrie == 0)
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;
            }
            else
            {
                dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = true;
            }
        }
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            // Export type 0 cancels the grid's export and writes full transactions built from the
            // transaction business object.
            if (ExportTansactionOrDualEntrie == 0)
            {
                // Export Transaction
                e.Cancel = true;               
                DataTable TmpSelectedDataTable = new DataTable();
                TmpSelectedDataTable=dataTreeGridView1.GetDataTableBySelectedRows();

                OA_BusinessObject.Transaction tmpMyTransaction = new OA_BusinessObject.Transaction();
                string tmpFilter = Filter;
                //setting additional fillter for selected rows
                if (e.ExportSelectedRecords)
                {
                    // Limits the export to the transactions of the selected rows, as an IN list of
                    // their IDs.
                    tmpFilter = tmpMyTransaction.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TmpSelectedDataTable, tmpMyTransaction.IDFieldName,false) + ")";
                }
                else
                {
                    // setting view ner all current license active data
                    if (ActiveDatabase.isDBCompactEdition)
                    {
                        // SQL Server Compact has no views, so the view's stored declaration is
                        // read from OA_Views and embedded as a derived table with the current
                        // filter.
                        string ViewTable =MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_DualEntries'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout,ActiveDatabase.oCeTrans);
                        tmpFilter = tmpMyTransaction.IDFieldName + " IN (SELECT " + tmpMyTransaction.IDFieldName + " FROM (" + ViewTable + ") AS [ViewOA_DualEntries] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ")";
                    }
                    else
                        tmpFilter = tmpMyTransaction.IDFieldName + " IN (SELECT [OA_TransactionsID] FROM [ViewOA_DualEntries] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ")";
                }

                //In TMP table Full Datatable
                DataTable TMPMainDataTable = new DataTable();
                DPCCstruct TMP_DPCC = new DPCCstruct();
                Tools MyJaldaDorToolS = new Tools();
                // The end date gets one extra day so that entries on the last day of the full
                // period are included.
                TMP_DPCC.DiapazonStartDate = MyJaldaDorToolS.GetStartDate(ActiveDatabase).AddSeconds(1); //does not include start date! As in the entire reporting
                TMP_DPCC.DiapazonEndDate = MyJaldaDorToolS.FullPeriodEnd(ActiveDatabase).AddDays(1);
                if (!tmpMyTransaction.ListFillData(ActiveDatabase, ref TMPMainDataTable, TMP_DPCC, 0, tmpFilter, "", true, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                //Transaction ClassForImportExport
                ClassTransactionstImport MyImportObject = new ClassTransactionstImport();

                VELVETRO.ExportData TMPExportData = new VELVETRO.ExportData();
                // Relabels the equivalent columns of the second table of the transaction data set
                // before writing.
                MyVELVETRO_Tools.ChangeEquivalentColumns(tmpMyTransaction.ListDataSet.Tables[1],MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies);
                // Writes the whole data set with the column names of ClassTransactionstImport and
                // the relation hyperlink options chosen by the user.
                if (!TMPExportData.ExportDataSet(MyDORVOTRO_Interface, tmpMyTransaction.ListDataSet, e.ExportType, e.ExportFilePathAndName, MyImportObject.ColumnNamesForImport, true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, tmpMyTransaction.IDFieldName, "", GetType().Namespace))
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            else
            { 
                // Export Dual Entries
                MyVELVETRO_Tools.ChangeEquivalentColumns(e.DataTableForExport, MyDORVOTRO_Interface, ActiveDatabase.RegisterCurrencies);
            
            }
        }

        /// <summary>
        /// IMPORT
        /// </summary>   
        private void dataTreeGridView1_BeforeImport(object sender, VELVETRO.BeforeImportArgs e)
        {
            
        }
        
        /// <summary>
        /// ON FORM KEY DOWN
        /// </summary>
        private void FormEntries_KeyDown(object sender, KeyEventArgs e)
        {//Use MultiChangeForm for correct working all hot button
            // The designer sets KeyPreview, so the form sees keys before its controls. MDI
            // children ignore Escape and Enter here.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes the dialog only when DetectFocusOnFormControll approves the current
            // focus.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
  

            // Enter acts as Choose only when the Choose button is meant to be shown, so it follows
            // the same rules as a click.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
            
        }

        /// <summary>
        /// OUCCDPCC CHANGED 
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            // Only MDI children save the selector state. Init reads it back as the
            // "DatePeriodCurrencyCostCentreCostUnit" setting.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);

            // The grid refresh leads to RefreshGrid, which copies the changed struct from the
            // selector.
            dataTreeGridView1.RefreshGrid();
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Keeps the sort built by the grid, so later reloads, pastes and the setting saved on
            // closing use it.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Uses the grid row index directly as an index into SourceDataTable. Any exception leaves
        /// the cell formatted by default.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow RecordInPorcess = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                switch (((DataGridView)dataTreeGridView1.treeGridView1).Columns[e.ColumnIndex].Name)
                {
                    // A true flag shows the delay image, and false or DBNull shows an empty image,
                    // so the cell always gets an image.
                    case  "Delay":
                        if (!DBNull.Value.Equals(RecordInPorcess[e.ColumnIndex]) && bool.Parse(RecordInPorcess[e.ColumnIndex].ToString()))                            
                            e.Value = JaldaDor.Properties.Resources.Delay; // retun with image when need draw image or icon
                        else
                            e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        break;

                    case  "Documental confirm":
                        try
                        {
                            if (!DBNull.Value.Equals(RecordInPorcess[e.ColumnIndex]) && bool.Parse(RecordInPorcess[e.ColumnIndex].ToString()))
                                e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                            else
                                e.Value = JaldaDor.Properties.Resources.EmptyImage;
                        }
                        catch { }
                        break;

                    // Category "0" is black, "1" is coloured by item type (0, 1 or other), and "2"
                    // by whether the account is a person. Other categories keep the default
                    // colours.
                    case "Debit account":
                        switch (RecordInPorcess["Debit category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                                break;

                            case "1":
                                if (RecordInPorcess["Debit item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (RecordInPorcess["Debit item type"].ToString() == "1")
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
                                if (RecordInPorcess["Debit is person"].ToString() == "True")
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


                        // The stored value is an ARGB integer, so -256 (0xFFFFFF00) gives opaque
                        // yellow. Selection uses the same back colour, so the cell looks the same
                        // when selected.
                        if (!DBNull.Value.Equals(RecordInPorcess["Debit account back color"]))
                        {                            
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(RecordInPorcess["Debit account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        
                        break;

                    // Same rules as the debit account column, applied to the credit fields.
                    case "Credit account":
                        switch (RecordInPorcess["Credit category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                                break;

                            case "1":
                                if (RecordInPorcess["Credit item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else if (RecordInPorcess["Credit item type"].ToString() == "1")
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
                                if ( RecordInPorcess["Credit is person"].ToString() == "True")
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

                        if (!DBNull.Value.Equals(RecordInPorcess["Credit account back color"]))
                        {
                            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(int.Parse(RecordInPorcess["Credit account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        break;
                    // Looks the type up in TransactionTypesDT and sets the image only on cells of
                    // type TextBoxAndImageCell. Missing types or bad data leave the cell
                    // unchanged.
                    case "Transaction type":
                        try
                        {
                            int tTransactionTypesID = MyDORVOTRO_Tools.GetIntValue(RecordInPorcess["OA_TransactionTypesID"].ToString());
                            if (tTransactionTypesID > 0)
                            {
                                int findedIndex = MyDORVOTRO_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", tTransactionTypesID.ToString(), 0,false);
                                if (findedIndex != -1)
                                {
                                    VELVETRO.TextBoxAndImageCell tmpTextBoxAndImageCell = ((DataGridView)dataTreeGridView1.treeGridView1)[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                                    if (tmpTextBoxAndImageCell != null)
                                    {
                                        tmpTextBoxAndImageCell.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])TransactionTypesDT.Rows[findedIndex]["Image"]);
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
        /// Only a newly created style is saved at once. FormClosing saves the style in every case.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
                dataTreeGridView1.SaveGridStyle();
        }
       
        /// <summary>
        /// The printout header is the selector's text, which describes the period and currency
        /// selection.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            //Print Title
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
        /// Menu item and toolbar button both open the grid's form options through this method.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }


        /// <summary>
        /// Drill-down and the miscellaneous buttons get the selector's current struct, so they work
        /// on the period shown.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }
        #endregion

        #region TOOL STRIPES

        

        /// <summary>
        /// Called from FormEntries_Load and currently does nothing.
        /// </summary>
        private void SetFlags()
        {
           
        }

       

        /// <summary>
        /// Clicking the button part opens the same dropdown as its arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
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
        /// Loads the full transactions behind the selected rows over the whole reporting period and
        /// puts their data set on the clipboard under the format name "System.Data.DataSet".
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TmpSelectedDataTable = new DataTable();
            TmpSelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.Transaction tmpMyTransaction = new OA_BusinessObject.Transaction();
            string tmpFilter = Filter;
            //setting additional fillter for selected rows
            tmpFilter = tmpMyTransaction.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TmpSelectedDataTable, tmpMyTransaction.IDFieldName, false) + ")";


            //In TMP table Full Datatable
            DataTable TMPMainDataTable = new DataTable();
            DPCCstruct TMP_DPCC = new DPCCstruct();
            Tools MyJaldaDorToolS = new Tools();
            // The start moves forward by one second to leave out the start date, and the end by
            // one day to include the last day.
            TMP_DPCC.DiapazonStartDate = MyJaldaDorToolS.GetStartDate(ActiveDatabase).AddSeconds(1); //does not include start date! As in the entire reporting
            TMP_DPCC.DiapazonEndDate = MyJaldaDorToolS.FullPeriodEnd(ActiveDatabase).AddDays(1);
            if (!tmpMyTransaction.ListFillData(ActiveDatabase, ref TMPMainDataTable, TMP_DPCC, 0, tmpFilter, "", true, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet ClipboardData = tmpMyTransaction.ListDataSet;
            // The data set is stored under an explicit format name, and PasteFromClipboard reads
            // it through the clipboard import type.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ClipboardData));
        }

        /// <summary>
        /// Imports transactions from the clipboard, shows a result form only if some rows failed,
        /// then appends the entries of each imported transaction to the grid.
        /// </summary>
        private void PasteFromClipboard()
        {
            ClassTransactionstImport MyTransactionsImport = new ClassTransactionstImport();
            if (MyTransactionsImport.ImportData(ActiveDatabase, MyDORVOTRO_Interface, VELVETRO.ExportTypeENUM.ExportTypeToClipboard, "", true, System.Reflection.Assembly.GetExecutingAssembly().FullName, "FormDualEntrie") == false)
            {
                MyTransactionsImport.DataTableForImport = null;
                return;
            }            

            //SHOW RESULT IN FORM GRID
            if (MyDORVOTRO_Tools.FindInDataTable(MyTransactionsImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False") != -1)
            {
                // Shown modeless and owned by the parent form. It lists the import rows and their
                // success flags.
                VELVETRO.FormFormImportResult CustomeryResultForm = new VELVETRO.FormFormImportResult(MyTransactionsImport.DataTableForImport, MyDORVOTRO_Interface
                                   , dataTreeGridView1, MyTransaction.IDFieldName, true, (string[])null);
                CustomeryResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                CustomeryResultForm.Show();
            }

            // Taken before anything is appended, so the cursor lands on the first pasted row.
            int CurrCol = dataTreeGridView1.CurrentColumnIndex;
            int CurrRow = dataTreeGridView1.SourceDataTable.Rows.Count;
            DataTable newDT = new DataTable();
            DPCCstruct tmpDPCC = new DPCCstruct();
            //struct INIT
            Tools MyTools = new Tools();
            tmpDPCC.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
            // Wide date range, so entries of imported transactions are not filtered out by date.
            tmpDPCC.DiapazonEndDate = new DateTime(2099, 1, 1);
            int countInsert = 0;

            foreach (DataRow ImportedRow in MyTransactionsImport.DataTableForImport.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(countInsert);
                countInsert++;
                // One query per imported transaction. A failed query skips that transaction and
                // the others still appear.
                if (MyDualEntries.ListFillData(ActiveDatabase, ref newDT, tmpDPCC, 0, "[ViewOA_DualEntries].[OA_TransactionsID]=" + ImportedRow["OA_TransactionsID"].ToString(), SORT_String, ReadStartBalanceRecords))
                {
                    for (int i = 0; i < newDT.Rows.Count; i++)
                    {
                        DataRow newRw = dataTreeGridView1.SourceDataTable.NewRow();
                        MyDORVOTRO_Tools.CopyDataTableRow(newDT, i, newRw);
                        dataTreeGridView1.SourceDataTable.Rows.Add(newRw);
                    }
                }
            }


            // Recounts the grid totals after the rows are added and puts the cursor on the first
            // new row.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(CurrCol, CurrRow);

            MyDORVOTRO_Interface.ProgressFinish();

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

        }

        /// <summary>
        /// The grid's copy and paste events lead to the same methods as the toolbar and menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            // Duplicating through the grid raises BeforeInsert with Duplicate set, which opens the
            // transaction form.
            dataTreeGridView1.DuplicateRecord();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // The progress bar starts only when the grid flags the start. Progress(-1) is passed
            // for every row event.
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length,"");
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Uses a local SelectedID, so the field set by Choose is not changed. Without a current
        /// row nothing opens.
        /// </summary>
        private void ShowAttach()
        {
            int SelectedID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            SelectedID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
            // Modal, so the refresh below runs only after the documents form closes.
            FormBinaryDocuments TmpDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, SelectedID);
            TmpDocuments.ShowDialog();
            // Refresh pen reference after back set alarm triger in case binary document attached
            RefreshTransactionRecords(1, SelectedID.ToString());
        }

        /// <summary>
        /// The grid's attach event opens the same documents form as the toolbar and menu.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Imports from the file chosen in the import dialog. The result form is always shown,
        /// while paste shows it only on failures.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            //IMPORT DATA IN MAIN TABLE AND SHOW LOG             
            ClassTransactionstImport MyTransactionsImport = new ClassTransactionstImport();
            if (MyTransactionsImport.ImportData(ActiveDatabase, MyDORVOTRO_Interface, e.ImportType, e.ImportFilePathAndName,e.InsertImportedRecords, System.Reflection.Assembly.GetExecutingAssembly().FullName, "") == false)
            {
                MyTransactionsImport.DataTableForImport = null;
                return;
            }

            //SHOW RESULT IN FORM GRID
            VELVETRO.FormFormImportResult CustomeryResultForm = new VELVETRO.FormFormImportResult(MyTransactionsImport.DataTableForImport, MyDORVOTRO_Interface
                               , dataTreeGridView1, MyTransaction.IDFieldName, true, MyTransactionsImport.ColumnNamesForImport);
            CustomeryResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            CustomeryResultForm.Show();

            int CurrCol = dataTreeGridView1.CurrentColumnIndex;
            int CurrRow = dataTreeGridView1.SourceDataTable.Rows.Count;
            DataTable newDT = new DataTable();
            DPCCstruct tmpDPCC = new DPCCstruct();
            //struct INIT
            Tools MyTools = new Tools();
            tmpDPCC.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
            tmpDPCC.DiapazonEndDate = new DateTime(2099, 1, 1);
            int countInsert = 0;

            foreach (DataRow ImportedRow in MyTransactionsImport.DataTableForImport.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(countInsert);
                countInsert++;
                // One query per imported transaction, using the current sort and start balance
                // option.
                if (MyDualEntries.ListFillData(ActiveDatabase, ref newDT, tmpDPCC, 0, "[ViewOA_DualEntries].[OA_TransactionsID]=" + ImportedRow["OA_TransactionsID"].ToString(), SORT_String, ReadStartBalanceRecords))
                {
                    for (int i = 0; i < newDT.Rows.Count; i++)
                    {                        
                        // New records are appended. Otherwise existing grid rows with the same
                        // entry ID are overwritten, and entries not in the grid are skipped.
                        if (e.InsertImportedRecords == true)
                        {
                            DataRow newRw = dataTreeGridView1.SourceDataTable.NewRow();
                            MyDORVOTRO_Tools.CopyDataTableRow(newDT, i, newRw);
                            dataTreeGridView1.SourceDataTable.Rows.Add(newRw);
                        }
                        else
                        {
                            int psitionInSource = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_EntriesID", newDT.Rows[i]["OA_EntriesID"].ToString(), 0, false);
                            if (psitionInSource != -1)
                                MyDORVOTRO_Tools.CopyDataTableRow(ref newDT, i, dataTreeGridView1.SourceDataTable, psitionInSource);
                        }
                    }
                }
            }

            dataTreeGridView1.Refresh();
            dataTreeGridView1.RefreshStatistics();
            // Repaints and recounts, then puts the cursor on the first row that existed after the
            // old rows, where appended rows start.
            dataTreeGridView1.SetCurrentCell(CurrCol, CurrRow);

            MyDORVOTRO_Interface.ProgressFinish();

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

        }

        private void toolStripSplitGroup_ButtonClick(object sender, EventArgs e)
        {
            // Menu item and split button both open the grid's grouping form.
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        #endregion
    }
}
