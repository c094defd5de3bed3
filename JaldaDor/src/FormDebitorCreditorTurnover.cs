/*
 * Shows debtor and creditor turnover per account in a tree grid and runs either as an MDI child,
 * which restores its period, currency, filter and sort from settings saved per form and database,
 * or as a dialog with its own toolbars and a Choose button that returns the selected IDs. Init
 * fills the period and currency structure, loads rows through DebitorCreditorTurnover.ListFillData
 * and binds them to the grid. After that the grid drives reloads: its BeforeRefreshGrid and
 * AfterConstructFilter events call RefreshGrid, and AfterRefreshGrid reapplies column formats. The
 * Compressed and Expanded radio buttons switch between one column and a '+'/'-' pair per result
 * column. Closing writes the filter, sort, style and report type back to settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormDebitorCreditorTurnover : Form, TranslateMDI, RefreshGridMDIForm
    {

        #region GetDebitorCreditorTurnoverAccountsID event
        /// <summary>
        /// Backing delegate for the event below; null until a handler subscribes.
        /// </summary>
        private GetDebitorCreditorTurnoverAccountsIDEventHandler gt = null;
        public event GetDebitorCreditorTurnoverAccountsIDEventHandler GetDebitorCreditorTurnoverAccountsID
        {
            // Lock-free subscribe: combine with the current delegate and publish it only if gt has
            // not changed since it was read. Otherwise retry with the newer value, so concurrent
            // adds are not lost.
            add
            {
                GetDebitorCreditorTurnoverAccountsIDEventHandler gt1 = gt;
                GetDebitorCreditorTurnoverAccountsIDEventHandler gt2;
                do
                {
                    gt2 = gt1;
                    GetDebitorCreditorTurnoverAccountsIDEventHandler gt3 = (GetDebitorCreditorTurnoverAccountsIDEventHandler)Delegate.Combine(gt2, value);
                    gt1 = System.Threading.Interlocked.CompareExchange(ref gt, gt3, gt2);
                }
                while (gt1 != gt2);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
            // not subscribed leaves gt unchanged.
            remove
            {
                GetDebitorCreditorTurnoverAccountsIDEventHandler gt1 = gt;
                GetDebitorCreditorTurnoverAccountsIDEventHandler gt2;
                do
                {
                    gt2 = gt1;
                    GetDebitorCreditorTurnoverAccountsIDEventHandler gt3 = (GetDebitorCreditorTurnoverAccountsIDEventHandler)Delegate.Remove(gt2, value);
                    gt1 = System.Threading.Interlocked.CompareExchange(ref gt, gt3, gt2);
                }
                while (gt1 != gt2);
            }
        }
        /// <summary>
        /// Raises the event with this form as sender; with no subscribers it does nothing.
        /// </summary>
        protected virtual void OnGetDebitorCreditorTurnoverAccountsID(GetDebitorCreditorTurnoverAccountsIDEventArgs e)
        {
            //if the event is used outside of PersonBalance form
            if (gt != null)
            {
                gt(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Handed to the grid with the toolbars in SetDataSourse; this form uses it nowhere else.
        /// </summary>
        private string TaskMenuGUID = "B2C6C1EE-BA4B-411B-BA41-CD4EF641624B";
        /// <summary>
        /// Serialized filter as built by the grid's filter form; saved under CurrentFilter in MDI
        /// mode.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text received from AfterConstructSort and saved on closing under a key that depends
        /// on the show mode.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML through GetWHERE_From_FilterXML and passed to
        /// ListFillData and ListRefresh.
        /// </summary>
        private string Filter = "";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Data source for the grid; it also supplies ViewName, IDFieldName, ResultColumns and
        /// BaseTableColumnsCount, which the column and selection code rely on.
        /// </summary>
        DebitorCreditorTurnover MyDebitorCreditorTurnover = new DebitorCreditorTurnover();
        DPCC TMP_DPCC = new DPCC(); //defined in order to get the globaly change date
        //messages VAT types to appear non represented
        string ParentAccounts = "";
        /// <summary>
        /// Numeric format for every amount column, read from settings in Init.
        /// </summary>
        string ValueFormat = "";
        /// <summary>
        /// Translated VAT type labels, indexed by the VAT type value plus one, so values -1 to 2
        /// use slots 0 to 3.
        /// </summary>
        string[] VATTypes = new string[4];
        /// <summary>
        /// Turnover rows; set to null before each reload so ListRefresh fills it again through ref.
        /// </summary>
        DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();

        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        DPCCstruct MyDPCCstruct;
        private bool ShowChooseButton;//needed when New retailer button is clicked in formPeopleList
        public string SelectedIDs=""; //needed when Choose button mode
        public int SelectedID; //needed when Choose button mode
        private bool OKClicked = false;

        #region The colors of the cells
        /// <summary>
        /// Background for amount columns when CurrenciesIDs is "-1"; the next color is used when it
        /// is "0", and any other currency ID gets white.
        /// </summary>
        private Color EquivalentColor = Color.FromArgb(0xE0, 0xFF, 0xFF);
        private Color Equivalent2Color = Color.FromArgb(0xE8, 0xFF, 0xFF);
        #endregion

        #region Constructors
        /// <summary>
        /// Overload that leaves MyDPCCstruct to Init: in MDI mode it is read from settings, and in
        /// every mode a missing start date is filled from the full period start.
        /// </summary>
        public FormDebitorCreditorTurnover(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // The compact edition and server databases use different connection types, so only the
            // matching one is stored.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Controls must exist before Init, which reads and repositions them.
            InitializeComponent();
            ShowInTaskbar = false;
            // Any failure in Init is logged through ErrorAdd instead of thrown, so the form still
            // opens; Load later shows the logged errors.
            try
            {
                Init();
            }
            catch (Exception f)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", f.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, Name, "", "", 0);
            }
        }
        /// <summary>
        /// Overload for use as a selection dialog. pSelectedIDs is a comma-separated list to
        /// preselect, and pFilter_String is read as filter XML in Init, not as a WHERE clause.
        /// </summary>
        public FormDebitorCreditorTurnover(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC,
                                  string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception f)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", f.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, Name, "", "", 0);
            }
        }
        #endregion Constructors

        /// <summary>
        /// Order matters here: settings, period structure, filter and sort, currency rules, data
        /// load, grid binding, preselection, translation, and column layout last, because
        /// ReorganizeColumns and the VAT labels need the LocRM set by TranslateMDIForm.
        /// </summary>
        void Init()
        {
            // The report type defaults to "true", so the first open is compressed. Changing
            // Checked here raises the radio buttons' CheckedChanged handlers before the grid has a
            // data source.
            radioButtonCompressed.Checked = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("ReprtType", this.Name + "/" + DBName, "true", MyDORVOTRO_Interface));

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The hidden button row's height is given to the grid.
                dataTreeGridView1.Height += buttonOK.Height;
                // Restores the period and currency structure saved by oucdpcc1_OUCCDPCCChanged_1
                // and copies it back from the control.
                string TMPstructXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                oucdpcc1.SetXML_ToDPCCstruct(TMPstructXML);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // When the global period setting is on, which is the default, its date and range
                // replace the ones restored from this form's settings.
                bool SetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface));
                if (SetGlobalPeriod)
                {
                    string structXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(structXML);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                    MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
                    MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                // Dialog mode: the three toolbars are shown side by side at the top, and the
                // selector, the group box and the grid are stacked below them.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                groupBox1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                dataTreeGridView1.Location = new Point(0, groupBox1.Location.Y + groupBox1.Height + 1);
                // Without the Choose button the grid also takes the button row's height.
                if (!ShowChooseButton)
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

            // No saved range: it starts at the database's full period start and ends on January 1
            // of the following year, so a start in year Y gives an end on January 1 of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools tls = new Tools();
                MyDPCCstruct.DiapazonStartDate = tls.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // An empty currency list becomes "0", which also picks the second equivalent color in
            // SetFormatAndColorForResultFelds.
            if (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0"; //Calculated in original currencies
            }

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

            // In MDI mode the filter and sort come from settings. The inner check repeats the
            // outer condition, so Filter is always derived here.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // In dialog mode the constructor's filter argument is the XML. Sort falls back to
                // the "/Selection" key that FormDebitorCreditorTurnover_FormClosing writes.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
            }

            #region Currencies
            // A single-currency license forces the register currency. The structure is changed
            // only when it differs from that currency.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }
            // With a multi-currency license, "-1" is replaced by "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                    MyDPCCstruct.CurrenciesIDs = "0"; //If you have Multi currency license and do not have DORVOTRO_Currencies table     
            }
            #endregion Currencies

            // The structure must be pushed into oucdpcc1 before SetStructToRichText renders its
            // summary.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();
            ParentAccounts = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ParentAccounts/DB_" + DBName, "", MyDORVOTRO_Interface);
            // The default format has positive, negative and zero sections, so 1234.5 shows as
            // "1,234.50", -7 as "-7.00", and zero as blank.
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyDORVOTRO_Interface);
            // A false return means the load failed, and the accumulated database errors are shown;
            // binding still goes ahead with whatever the table holds.
            if (!MyDebitorCreditorTurnover.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, radioButtonCompressed.Checked, 0, Filter, "", false, 0, ParentAccounts))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid gets the toolbars and the Tools menu as well as the data, so it can drive
            // their items itself.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription, MyDebitorCreditorTurnover.ViewName, this.Name, MyDORVOTRO_Interface,
                                            FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Preselection: the row of the first ID becomes current, or row 0 if that ID is not
            // found. Then, for each ID found, its cell in the current column is selected. For
            // "5,9" both rows end up selected, and IDs with no row are skipped.
            if (MyDORVOTRO_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                dataTreeGridView1.treeGridView1.ClearSelection();
                string[] IDs = SelectedIDs.Split(',');
                int FirstRowIndex = dataTreeGridView1.FindInTreeGridView(MyDebitorCreditorTurnover.IDFieldName, IDs[0], 0, false);
                dataTreeGridView1.CurrentRowIndex = FirstRowIndex >= 0 ? FirstRowIndex : 0;
                int ColumnIndex = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                for (int i = 0; i < IDs.Length; i++)
                {
                    int RowIndex = dataTreeGridView1.FindInTreeGridView(MyDebitorCreditorTurnover.IDFieldName, IDs[i], 0, false);
                    if (RowIndex >= 0)
                    {
                        dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells[ColumnIndex].Selected = true;
                    }
                }
            }
          
            TranslateMDIForm();

            // i from 0 to 3 casts to enum values -1 to 2, so each label is stored at value plus
            // one, matching the lookup in dataTreeGridView1_CellFormatting.
            for (int i = 0; i < 4; i++)
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM, "", "");
            ReorganizeColumns(true);
            // Undoes whichever wait indicator the mode set at the top of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else Application.UseWaitCursor = false;

            // Shows any errors collected during Init that were not already shown.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }//End void Init()

        /// <summary>
        /// Sets which tabs and check boxes the selector offers, then initializes it by ref. The
        /// compressed flag is written into AdditionalParameters afterwards, on the control's own
        /// copy.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = true;

            MyDPCCstruct.ShowDate = false;                                        // in case of SP with parameters

            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;   // sp does not have CostUnitID and CreditorDebitorTip
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;  	//since CalcDCTurnovers.AccumulateInCurrency doe not work properly
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;  	//since CalcDCTurnovers.AccumulateInCurrency doe not work properly
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            // bool.ToString gives "True" or "False", so the result is, for example,
            // "<Compressed>True</Compressed>".
            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Compressed>" + radioButtonCompressed.Checked.ToString() + "</Compressed>";
        }
        /// <summary>
        /// Reloads the rows for the grid's refresh and filter events. It takes the structure from
        /// oucdpcc1 so user edits are used, and the caller passes the new DataTable back to the
        /// grid.
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            // Forced collection only when the database setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Compressed>" + radioButtonCompressed.Checked.ToString() + "</Compressed>";
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyDebitorCreditorTurnover.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct, radioButtonCompressed.Checked, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Runs after every grid refresh and style change so that translation, number formats,
        /// colors and column order are applied again, in that order.
        /// </summary>
        void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            MyVELVETRO_Tools.TranslateDataTreeGridView(dataTreeGridView1, LocRM);
            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }
        /// <summary>
        /// Hides every column from the HasResult column onward. If HasResult is absent,
        /// HasResultColumnIndex gives 0 and every column is hidden; failures on single columns are
        /// ignored.
        /// </summary>
        void HideDisplayResultColumns()
        {
            for (int i = HasResultColumnIndex(); i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                string s1 = dataTreeGridView1.treeGridView1.Columns[i].Name;
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[i].Visible = false;
                }
                catch { }
            }
        }
        /// <summary>
        /// Position of HasResult in the source table, or 0 when there is no such column.
        /// </summary>
        int HasResultColumnIndex()
        {
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult")
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Expects the columns HasResult, Start balance and Balance, plus one column per
        /// ResultColumns row named after its Description when compressed, or a "+" and a "-" column
        /// for each when expanded, for example "Sales+" and "Sales-". A missing name is not guarded
        /// here.
        /// </summary>
        void SetFormatAndColorForResultFelds()
        {
            dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
            dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.Format = this.ValueFormat;
            dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.Alignment
               = DataGridViewContentAlignment.MiddleRight;
            // Color rule shared by every amount column: "-1" gives EquivalentColor, "0" gives
            // Equivalent2Color, and any other currency ID gives white.
            if (MyDPCCstruct.CurrenciesIDs == "-1")
            {
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = this.EquivalentColor;
            }
            else
                if (MyDPCCstruct.CurrenciesIDs == "0")
            {
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = this.Equivalent2Color;
            }
            else
            {
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DefaultCellStyle.BackColor = Color.White;
            };

            if (radioButtonCompressed.Checked == true)
            {
                for (int i = 0; i < MyDebitorCreditorTurnover.ResultColumns.Rows.Count; i++)
                {
                    DataRow row = MyDebitorCreditorTurnover.ResultColumns.Rows[i];
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DefaultCellStyle.Format = this.ValueFormat;
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DefaultCellStyle.Alignment
                       = DataGridViewContentAlignment.MiddleRight;
                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DefaultCellStyle.BackColor = this.EquivalentColor;
                    }
                    else
                        if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DefaultCellStyle.BackColor = this.Equivalent2Color;
                    }
                    else
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DefaultCellStyle.BackColor = Color.White;
                    };
                }
            }
            else
            {
                for (int i = 0; i < MyDebitorCreditorTurnover.ResultColumns.Rows.Count; i++)
                {
                    DataRow row = MyDebitorCreditorTurnover.ResultColumns.Rows[i];
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DefaultCellStyle.Format = this.ValueFormat;
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DefaultCellStyle.Format = this.ValueFormat;
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DefaultCellStyle.Alignment
                       = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DefaultCellStyle.Alignment
                       = DataGridViewContentAlignment.MiddleRight;
                    if (MyDPCCstruct.CurrenciesIDs == "-1")
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DefaultCellStyle.BackColor = this.EquivalentColor;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DefaultCellStyle.BackColor = this.EquivalentColor;
                    }
                    else
                        if (MyDPCCstruct.CurrenciesIDs == "0")
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DefaultCellStyle.BackColor = this.Equivalent2Color;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DefaultCellStyle.BackColor = this.Equivalent2Color;
                    }
                    else
                    {
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DefaultCellStyle.BackColor = Color.White;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DefaultCellStyle.BackColor = Color.White;
                    };
                }
            }
            dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.Format = this.ValueFormat;
            dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.Alignment
               = DataGridViewContentAlignment.MiddleRight;
            if (MyDPCCstruct.CurrenciesIDs == "-1")
            {
                dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = this.EquivalentColor;
            }
            else
                if (MyDPCCstruct.CurrenciesIDs == "0")
            {
                dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = this.Equivalent2Color;
            }
            else
            {
                dataTreeGridView1.treeGridView1.Columns["Balance"].DefaultCellStyle.BackColor = Color.White;
            };
        }
        /// <summary>
        /// Places the amount columns right after the base columns. With BaseTableColumnsCount 6 and
        /// two result rows, compressed gives Start balance 6, results 7 and 8, Balance 9; expanded
        /// gives 6, then 7 to 10, and Balance 11. A missing column stops the reordering there with
        /// no message.
        /// </summary>
        void SetDisplayIndexForResultFelds()
        {
            try
            {
                int DisplayIndex = MyDebitorCreditorTurnover.BaseTableColumnsCount;//hide the rest of the columns
                dataTreeGridView1.treeGridView1.Columns["Start balance"].DisplayIndex = DisplayIndex;
                dataTreeGridView1.treeGridView1.Columns["Start balance"].Visible = true;
                DisplayIndex++;

                if (radioButtonCompressed.Checked == true)
                {
                    for (int i = 0; i < MyDebitorCreditorTurnover.ResultColumns.Rows.Count; i++)
                    {
                        DataRow row = MyDebitorCreditorTurnover.ResultColumns.Rows[i];
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].DisplayIndex = DisplayIndex;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString()].Visible = true;
                        DisplayIndex++;
                    }
                }
                else
                {
                    for (int i = 0; i < MyDebitorCreditorTurnover.ResultColumns.Rows.Count; i++)
                    {
                        DataRow row = MyDebitorCreditorTurnover.ResultColumns.Rows[i];
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].DisplayIndex = DisplayIndex;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "+"].Visible = true;
                        DisplayIndex++;

                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].DisplayIndex = DisplayIndex;
                        dataTreeGridView1.treeGridView1.Columns[row["Description"].ToString() + "-"].Visible = true;
                        DisplayIndex++;
                    }
                }

                dataTreeGridView1.treeGridView1.Columns["Balance"].DisplayIndex = DisplayIndex;
                dataTreeGridView1.treeGridView1.Columns["Balance"].Visible = true;
                DisplayIndex++;
            }
            catch
            {
            }
        }

        #region Common form functions
        /// <summary>
        /// Keeps the resource manager returned by the translation, which the column and VAT label
        /// translations use later.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, MyDORVOTRO_Interface, null);
        }
        /// <summary>
        /// Called through RefreshGridMDIForm when the global period changes. It copies only the
        /// range, not the date, then re-initializes the selector and lets the grid refresh through
        /// BeforeRefreshGrid.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string structXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(structXML);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();
            dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// Restores the saved form options, shows errors logged earlier (for example by a failed
        /// Init) and puts focus on the grid.
        /// </summary>
        private void FormDebitorCreditorTurnover_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.treeGridView1.Select();
        }
        /// <summary>
        /// Persists filter and sort under keys that depend on the mode, then grid style, form
        /// options and the report type that Init reads back.
        /// </summary>
        private void FormDebitorCreditorTurnover_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReprtType", this.Name + "/" + DBName, radioButtonCompressed.Checked.ToString(), MyDORVOTRO_Interface);

        }

        /// <summary>
        /// Builds a comma-separated ID list from the grid's source rows. SelectedID ends up holding
        /// the last selected row's ID, and an empty selection raises the grid's alarm and keeps the
        /// form open.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedrowsIndex = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedrowsIndex != null)
                if (SelectedrowsIndex.Length > 0)
                {
                    for (int i = 0; i < SelectedrowsIndex.Length; i++)
                    {
                        if (SelectedIDs != "") SelectedIDs += ",";
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedrowsIndex[i]][MyDebitorCreditorTurnover.IDFieldName].ToString();
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedrowsIndex[i]][MyDebitorCreditorTurnover.IDFieldName].ToString());
                    }
                }

            if (SelectedrowsIndex == null)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            if (SelectedrowsIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// The grid built a new filter: store its XML, derive the WHERE text, reload, and hand the
        /// new table back in the event args.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter_1(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Menu items and toolbar buttons below forward to the same grid dialogs. Style changes are
        /// followed by ReorganizeColumns so formats and order are applied again.
        /// </summary>
        private void printToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void filterToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void styleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The style dialog can change the columns, so formats and order are reapplied after it
            // closes.
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }
        private void exportToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonPrint_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonFined_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonFilter_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonStyle_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }
        private void toolStripButtonExport_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void toolStripButtonRefresh_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void sortToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        /// <summary>
        /// Only stored here; the sort is saved when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort_1(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }
        private void Turnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;
            if (e.KeyCode == Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            if (e.KeyCode == Keys.Enter)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
        }
        /// <summary>
        /// The grid asks the form for fresh data. RedundantColumnsFirstIndex tells it where the
        /// columns after the base table start.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid_1(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;
            e.RedundantColumnsFirstIndex = MyDebitorCreditorTurnover.BaseTableColumnsCount;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }
        /// <summary>
        /// Choose button: collects the IDs of the selected rows from DataTable by row index (for
        /// example "12,40"), then closes with OK so the caller can read SelectedIDs. No selection
        /// raises the grid's alarm and keeps the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedrowsIndex = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedrowsIndex != null)
                if (SelectedrowsIndex.Length > 0)
                {
                    for (int i = 0; i < SelectedrowsIndex.Length; i++)
                    {
                        if (SelectedIDs != "") SelectedIDs += ",";
                        SelectedIDs += DataTable.Rows[SelectedrowsIndex[i]][MyDebitorCreditorTurnover.IDFieldName].ToString();
                    }
                }

            if (SelectedrowsIndex == null)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            if (SelectedrowsIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }
        private void drillDownToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            Rectangle rect = drillDownToolStripMenuItem.Bounds;
        }
        /// <summary>
        /// Only a newly created style is saved and followed by column reformatting.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle_1(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }
        /// <summary>
        /// The printout header carries the selector's rich-text summary of the period and currency.
        /// </summary>
        private void dataTreeGridView1_BeforePrint_1(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }
        void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void formOptionsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();       }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();

        }

        /// <summary>
        /// Drill-down and miscellaneous actions receive the selector's current structure so they
        /// use the same period and currency.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick_1(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }
        private void dataTreeGridView1_MisceleniousButtonClick_1(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }
        /// <summary>
        /// A return value of "-1" requests a full refresh. Otherwise only the returned IDs are
        /// reloaded and merged into the grid's table; each step runs only when the call comes from
        /// a thread other than the grid's.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)// meandatory!
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }
            DebitorCreditorTurnover ForSyncronization = new DebitorCreditorTurnover();
            DataTable TMPDataTable = new DataTable();
            // Each comma-separated piece is trimmed and passed through GetIntValue before going
            // into the IN list, so " 7, 12" becomes "7,12".
            string SafeIDs = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(','), s => MyDORVOTRO_Tools.GetIntValue(s.Trim()).ToString()));
            // Loads just those rows, with the same structure and compressed flag as the grid but
            // without parent account settings, into a temporary table.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, radioButtonCompressed.Checked, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", false, 0, "");
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName))
                return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;
            if (dataTreeGridView1.InvokeRequired)// meandatory!
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable MainDT = dataTreeGridView1.SourceDataTable;
                for (int i = 0; i < ReturnValues.Length; i++)
                    {
                    // Merges one record, matched by IDFieldName, from the temporary table into the
                    // grid's source table.
                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MainDT, ForSyncronization.IDFieldName, ReturnValues[i]);
                }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Saves the selector's structure under the key that Init restores in MDI mode, then
        /// reloads the grid with it.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged_1(object sender, OUCCDPCCEventArgs e)
        {
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
            dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// Second toolbar handler for form options; it is the one wired in the designer.
        /// </summary>
        private void toolStripButtonFormOptions_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }
        private void toolStripButtonSort_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        /// <summary>
        /// With KeyPreview on, this sees keys before child controls. MDI mode ignores them; Escape
        /// closes, and Enter chooses only when the Choose button is offered, each only when
        /// DetectFocusOnFormControll allows it.
        /// </summary>
        private void FormDebitorCreditorTurnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;
            if (e.KeyCode == Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            if (e.KeyCode == Keys.Enter)
                if (ShowChooseButton)
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
        }
        /// <summary>
        /// Colors the Code column by the "Is person" flag and shows VAT type values -1 to 2 as the
        /// labels from VATTypes. For example, value 1 displays VATTypes[2]. Any exception, such as
        /// a missing column or null cell, leaves the default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow Row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        Color PersonColor = Color.Black;
                        if (Row.Cells["Is person"].Value.ToString() == "True")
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
                    case "VAT type":
                        int VatTypeIndex = MyDORVOTRO_Tools.GetIntValue(Row.Cells["VAT type"].Value.ToString());
                        // Values outside -1 to 2 keep their raw number.
                        if (VatTypeIndex >= -1 && VatTypeIndex <= 2)
                        {
                            e.Value = this.VATTypes[VatTypeIndex + 1];
                        }
                        break;
                }
            }
            catch
            {
            }
        }
        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Opens the binary documents dialog for the current row's ID and returns at once when
        /// there is no current row. Int32.Parse throws if the ID cell is not an integer.
        /// </summary>
        private void ShowAttach()
        {
            int CurrencyEntryID = 0;
            if (this.dataTreeGridView1.CurrentRowIndex == -1)
                return;
            CurrencyEntryID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditorTurnover.IDFieldName].ToString());
            FormBinaryDocuments BinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, CurrencyEntryID);
            BinaryDocuments.ShowDialog();
        }
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Every completed refresh reapplies translation, formats and column order.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns();
        }
        /// <summary>
        /// Switching raises CheckedChanged on both radio buttons, one unchecking and one checking,
        /// and each handler asks the grid to refresh; RefreshGrid then reads the compressed flag.
        /// </summary>
        private void radioButtonCompressed_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void radioButtonExpanded_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// Of the action toolbar's items, only Copy is handled here.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }
        /// <summary>
        /// Drops the tables and disposes of the helpers and the grid after the form has closed;
        /// collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDebitorCreditorTurnover_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            FieldDescription = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDebitorCreditorTurnover.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
        /// <summary>
        /// The export file name is the view name followed by "Turnover".
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            e.ExportFileName = MyDebitorCreditorTurnover.ViewName + "Turnover";
        }
    }
}
