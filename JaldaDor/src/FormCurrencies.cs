/*
 * Shows currency records in a grid and lets the user insert, update, delete, import, copy and
 * paste them, either as an MDI child or as a selection dialog with a Choose button. The
 * constructor stores the database and interface, then Init lays out the controls, resolves the
 * filter and sort, loads the rows through the Currency object and binds them to the grid.
 * Afterwards the grid drives the form through events: refresh and filter requests reload the
 * shared DataTable field in RefreshGrid and hand it back through the event arguments, while insert
 * and update are redirected to FormCurrenciesUpdate. On closing, the filter, sort, grid style and
 * form options are saved to settings keyed by form name and database name, and GetCurrenciesID
 * reports the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using System.Resources;
using System.Reflection;
using OA_InterfaceTools;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using JaldaDor;
using System.IO;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the event raised while the form closes; the arguments carry the selected ID
    /// list and whether Choose was clicked.
    /// </summary>
    public delegate void GetCurrenciesIDEventHandler(object sender, GetCurrenciesIDEventArgs e);

    public partial class FormCurrencies : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormCurrencies_FormClosing however the form is closed, so subscribers must
        /// check the OK flag in the arguments to tell a choice from a cancel.
        /// </summary>
        public event GetCurrenciesIDEventHandler GetCurrenciesID;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnGetCurrenciesID(GetCurrenciesIDEventArgs e) { if (GetCurrenciesID != null) GetCurrenciesID(this, e); }

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private Currency MyCurrency = new Currency();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Used only in Init to parse the global period setting; just its Date is copied into
        /// MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();
        private ResourceManager LocRM;
        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill; the other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition = false;
        /// <summary>
        /// Comma-separated record IDs: on input they preselect grid rows in the Load handler, and
        /// buttonOK_Click overwrites them with the chosen rows, for example "5,9".
        /// </summary>
        public string SelectedIDs = "";
        private DORVOTRO_Interface MyORIS_Interface;
        private string DBName;
        /// <summary>
        /// Handed unchanged to the grid in SetDataSourse.
        /// </summary>
        private string TaskMenuGUID = "67adfbe6-f807-4c75-92b9-d7e72957bec2";
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Import column list: given to the grid, used to back-translate imported column headers,
        /// and passed to the import result form; fillPropertiesFromImportRow reads the Currency,
        /// Name and Image columns from it.
        /// </summary>
        private string ColumnNamesForImport = "OA_CurrenciesID,Currency,Name,Image";
        private bool ShowChooseButton = false;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose this holds the ID of the last selected row processed in the loop, so with
        /// several rows selected it is not the first one.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Set only by buttonOK_Click and passed to GetCurrenciesID subscribers.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// True once a constructor has finished Init and false again after closing starts; it gates
        /// the rate date refresh handler.
        /// </summary>
        private bool FormAlreadyActivated = false;
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// FilterXML is the stored filter definition, Filter is the WHERE text derived from it by
        /// GetWHERE_From_FilterXML; both must be updated together, as the filter event handler
        /// does.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        private DateTime TransactionDate;
        /// <summary>
        /// Current list rows; the field name hides the DataTable type inside this class.
        /// RefreshGrid replaces it and the grid event handlers pass it back to the grid.
        /// </summary>
        private DataTable DataTable = new System.Data.DataTable();

        /// <summary>
        /// Constructor without selection arguments: filter, sort, selected IDs and the DPCC
        /// structure start at their field defaults, and in MDI child mode Init reads them from
        /// settings.
        /// </summary>
        public FormCurrencies(OAFormShowModeENUM pOAFormShowMode,

                              DataBase pActiveDatabase, 
                              DORVOTRO_Interface pORIS_Interface)
        {
            // Read first because it decides which connection is copied below.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;
            // Today's date without time; this constructor is the only place that sets it.
            this.TransactionDate = System.DateTime.Now.Date;

            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            // Must run before Init, which moves, resizes and hides the designer's controls.
            InitializeComponent();
            // Any exception in Init is recorded in ActiveDatabase's error list instead of being
            // thrown, so the form still opens, possibly with an empty grid.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
            // Set only after Init, so the rate date handler does not refresh while the form is
            // still being built.
            FormAlreadyActivated = true;
        }//on constructor


        /// <summary>
        /// Constructor for selection use: the caller supplies the DPCC structure, preselected IDs,
        /// a filter definition, a sort and whether the Choose button is shown.
        /// </summary>
        public FormCurrencies(OAFormShowModeENUM pOAFormShowMode,

                              DataBase pActiveDatabase,
                              DORVOTRO_Interface pORIS_Interface,
                              GalmeBex.DPCCstruct pDPCC,
                              string pSelectedIDs = "",
                              string pFilter_String = "",
                              string pSORT_String = "",
                              bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            // Expected to hold filter XML; in non-MDI mode Init copies it to FilterXML and turns
            // Filter into WHERE text.
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.MyDPCCstruct = pDPCC;

            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            // Taskbar visibility depends on whether an owner form is already assigned while the
            // constructor runs.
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
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
            FormAlreadyActivated = true;

        }//on constructor

        /// <summary>
        /// Lays out the controls for the show mode, prepares the period header control, enables
        /// every grid feature, resolves filter and sort, loads the data and binds it to the grid,
        /// then translates the form.
        /// </summary>
        private void Init()
        {
            // MDI child mode: buttons are hidden and the header state comes from settings, with an
            // optional global period date and a start date fallback.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                // The grid takes over the space of the hidden button row, for example 359 + 24 =
                // 383 pixels with the designer sizes.
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + buttonOK.Height;

                // The key is form name, "/" and database name, so every database keeps its own
                // header state; the same key is written in oucdpcc1_OUCCDPCCChanged.
                string TmpS = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(TmpS);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // The default "true" means the global period applies unless a setting says
                // otherwise.
                bool GlobalPeriodIsSet = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                if (GlobalPeriodIsSet)
                {
                    string s = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(s);
                    // Only the date of the global period replaces the restored header date.
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
                // DateTime.MinValue means neither setting supplied a date, so the start date from
                // StartBalances is used.
                if (MyDPCCstruct.Date == DateTime.MinValue)
                {
                    OA_BusinessObject.StartBalances SB = new StartBalances();
                    MyDPCCstruct.Date = SB.GetStartDate(ActiveDatabase);
                }
            }
            else
            {
                // Dialog mode: DoEvents lets the application-wide wait cursor paint before the
                // slow load begins.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;

                // The three strips hidden in the designer are shown and placed in a row at Y 0:
                // Tools starts where Action ends, Miscellaneous where Tools ends.
                this.toolStripAction.Visible
                    = this.toolStripTools.Visible
                    = this.toolStripMiscellaneous.Visible
                    = true;
                this.toolStripAction.AutoSize
                    = this.toolStripTools.AutoSize
                    = this.toolStripMiscellaneous.AutoSize = false;
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width , 0);
                // The header control goes under the action strip and the grid right under the
                // header.
                oucdpcc1.Location = new System.Drawing.Point(0 , this.toolStripAction.Location.Y + this.toolStripAction.Height);

                dataTreeGridView1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without buttons the grid reaches the bottom of the button row; with the
                    // header at Y 25, height 25, buttonOK at Y 389 and height 24 that is 389 - 25
                    // - 25 + 24 - 2 = 361, against 337 when the buttons are shown.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }
            // Prompt and visibility flags are set before the header text is built, so the text
            // reflects them.
            INIT_MyDPCCstruct();
            this.oucdpcc1.SetStructToRichText();

            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;

            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;

            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnablePaste = true;

            // MDI mode restores filter and sort from settings; dialog mode converts the filter
            // passed in and reads the sort from the "/Selection" key only when the caller gave
            // none.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    // A separate key from the MDI one, so selection dialogs keep their own sort.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // Fills DataTable using the header structure and WHERE filter; on failure the error is
            // shown but binding still continues with whatever the table holds.
            if (!MyCurrency.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, ""))
            { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName); }
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // Both listed license types hide the same two rate columns; other license types leave
            // FieldsNotVisible as it was.
            switch (ActiveDatabase.LicenseType)
            {
                case LicenseTypeENUM.LicenseTypeENUM_SingleCurrency: dataTreeGridView1.FieldsNotVisible = "Rate2,NumberOfUnits2"; break;
                case LicenseTypeENUM.LicenseTypeENUM_MultyCurrency: dataTreeGridView1.FieldsNotVisible = "Rate2,NumberOfUnits2"; break;
            }

            // The grid uses this namespace to find the resources for translating its texts.
            dataTreeGridView1.DLL_NameForTranslate =  this.GetType().Namespace;


            // Besides the table, the grid receives the tool strips and the Tools menu to populate,
            // plus the stored FilterXML and sort so its filter and sort dialogs start from them.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCurrency.ViewName, this.Name, MyORIS_Interface, FilterXML,
                SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Reports any errors recorded on ActiveDatabase while loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        } //on function Init


        /// <summary>
        /// Sets the header options before InitOUCDPCC, which receives the structure by reference
        /// and can change it.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.PeriodDatePrompt = "Date for currency rate";
            MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate = "JaldaDor";
            MyDPCCstruct.ShowDate = true;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }


        /// <summary>
        /// Reloads DataTable from the database with the header's current structure and the WHERE
        /// filter; it does not redraw the grid, so callers pass the table back to the grid
        /// themselves.
        /// </summary>
        private void RefreshGrid()
        {
            // Dropping the old table first lets the optional GC.Collect, switched on by
            // EnableLaunchGCC "1", reclaim it.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Picks up any period or date changed in the header control since the last load.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyCurrency.ListRefresh(ref DataTable, MyDPCCstruct, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        } //on function RefreshGrid

        public void TranslateMDIForm()
        {
            // LocRM is kept because the delete handler uses its BaseName when reporting errors.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        } //on function TranslateMDIForm

        /// <summary>
        /// Restores saved form options, shows pending errors, focuses the inner grid and preselects
        /// the rows whose ID appears in SelectedIDs.
        /// </summary>
        private void FormCurrencies_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName); }

            ((Control)dataTreeGridView1.treeGridView1).Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCurrency.IDFieldName);
        }

        /// <summary>
        /// Saves filter and sort (MDI mode both, dialog mode only the sort under the "/Selection"
        /// key), then grid style and form options, and finally raises GetCurrenciesID.
        /// </summary>
        private void FormCurrencies_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // When Choose was not used, OKClicked is false and SelectedIDs still holds the value
            // given to the constructor.
            GetCurrenciesIDEventArgs GCIDEA = new GetCurrenciesIDEventArgs(SelectedIDs, OKClicked);

            OnGetCurrenciesID(GCIDEA);
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// Applies a new filter from the grid's filter dialog: stores the XML, derives the WHERE
        /// text, reloads and returns the table through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in insert mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// The grid asks for fresh data; the reloaded table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Runs for each row being deleted: the first call (IsProgressStart) starts progress with
        /// the row count, then the record is deleted through Currency by the row's ID; a failed
        /// delete finishes progress, cancels and shows the error. dataTreeGridView1_AfterEndDelete
        /// finishes progress after a full run.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            { MyORIS_Interface.ProgressStart(e.RowsForDelete.Length); }

            // int.Parse throws if the ID cell is empty or not numeric.
            if (!MyCurrency.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCurrency.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
            }
            MyORIS_Interface.Progress(-1);
        } //on dataTreeGridView1_BeforeStartDelete

        /// <summary>
        /// Cancels inline editing and opens the edit form in update mode (action 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Collects the IDs of the selected rows, e.g. rows with IDs 5 and 9 give "5,9" and
        /// SelectedID 9; with nothing selected the grid is alerted and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so IDs from the constructor or an earlier click are not kept.
            SelectedIDs = "";
            int[] Rows = dataTreeGridView1.GetSelectedRowIndexes();
            if (Rows != null)
            {
                if (Rows.Length > 0)
                {
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        if (SelectedIDs != "") { SelectedIDs += ","; }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[Rows[i]][MyCurrency.IDFieldName];
                        this.SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[Rows[i]][MyCurrency.IDFieldName].ToString());
                    }
                }
            }
            if ((Rows == null) || (Rows.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            
            OKClicked = true;
            // Setting DialogResult ends a modal dialog; Close also covers the form shown
            // modelessly.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();

        } //on fubction buttonOK_Click

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        } //on fubction buttonClose_Click

        /// <summary>
        /// Refreshes only after construction completed, so changes made during Init do not reload.
        /// </summary>
        private void dateTimePickerRateDate_ValueChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                RefreshGrid();
                dataTreeGridView1.RefreshGrid();
            }
        } //on function dateTimePickerRateDate_ValueChanged

        #region Actions Function

        /// <summary>
        /// Opens FormCurrenciesUpdate for the action code: View returns at once; actions above
        /// Insert edit the current row's record; after OK the grid row is filled from the view at
        /// the header date and the cursor moves to the record.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_View)
            {
                return;
            }
            // Captured before the dialog so the cursor can return to the same column afterwards.
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int _ID = 0;
            if (pUpdateAction > (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                // Requires a current row; with CurrentRowIndex -1 the row lookup throws.
                _ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCurrency.IDFieldName].ToString());
            }

            // The header date is passed so the edit form works with the rate for that date.
            FormCurrenciesUpdate MyFormCurrenciesUpdate = new FormCurrenciesUpdate(pUpdateAction, _ID, ActiveDatabase, MyORIS_Interface, MyDPCCstruct.Date, null);
            MyFormCurrenciesUpdate.Owner = this;
            if (MyFormCurrenciesUpdate.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _ID = MyFormCurrenciesUpdate.ID;
                // Insert is tested with the literal 0, the code dataTreeGridView1_BeforeInsert
                // passes.
                if (pUpdateAction == 0)
                {
                    // A new row holding only the ID is added so the synchronize call below has a
                    // row to fill.
                    DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[MyCurrency.IDFieldName] = MyFormCurrenciesUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                }
                MyCurrency.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCurrency.ViewName, MyCurrency.IDFieldName, _ID, MyDPCCstruct.Date);
                // The row is found again by ID because sorting can place the record anywhere.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCurrency.IDFieldName, _ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);
                ((Control)dataTreeGridView1).Focus();
            }
        } //on function CallFormUpdate

        /// <summary>
        /// Each menu item and its toolbar button forward to the same grid method, so both paths
        /// behave alike.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        } //on function addRecordToolStripMenuItem_Click

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        } //on function updateToolStripMenuItem_Click

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        } //on function deleteToolStripMenuItem_Click

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        } //on function printToolStripMenuItem_Click

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        } //on function finedToolStripMenuItem_Click

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        } //on function sortToolStripMenuItem_Click

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        } //on function filterToolStripMenuItem_Click

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        } //on function styleToolStripMenuItem_Click

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        } //on function exportToolStripMenuItem_Click

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        } //on function refreshToolStripMenuItem_Click

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        } //on function toolStripButtonAddNewRecord_Click

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        } //on function toolStripButtonUpdate_Click

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        } //on function toolStripButtonDeleteRecord_Click

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }//on function toolStripButtonPrint_Click

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        } //on function toolStripButtonFined_Click

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        } //on function toolStripButtonSort_Click

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        } //on function toolStripButtonFilter_Click

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        } //on function toolStripButtonStyle_Click

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        } //on function toolStripButtonExport_Click

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        } //on function toolStripButtonRefresh_Click

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        } //on function toolStripButtonImport_Click

        /// <summary>
        /// Reads the chosen file into TblImport, applies it through ListImportData, then either
        /// reports the read or save errors or merges the successfully imported records into the
        /// grid, shows the result form and moves the cursor to the first imported record.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Data.DataTable TblImport = new System.Data.DataTable();
            ImportData MyImportData = new ImportData();
            OA_BusinessObject.Currency ImportObject = new Currency();
            bool ReadingSuccess = true;
            bool ImportSuccess = true;

            // ImportType and ImportFilePathAndName come from the grid's import dialog.
            ReadingSuccess = MyImportData.ImportDataTable(MyORIS_Interface, ref TblImport, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);
            if (ReadingSuccess)
            {
                ImportSuccess = ListImportData(ActiveDatabase, TblImport, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (!ReadingSuccess)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!ImportSuccess)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                // The IN list is built from TblImport's ID column together with the
                // OA_ImportSucceeded column that ListImportData fills.
                DataTable ResultTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" +
                    MyVELVETRO_Tools.ConcatenateIDs(TblImport, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ResultTable, ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    FormFormImportResult MyFormImportResult = new FormFormImportResult(TblImport, MyORIS_Interface, dataTreeGridView1,
                        MyCurrency.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                    MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    MyFormImportResult.Show();
                    // If ResultTable has no rows, Rows[0] throws, the empty catch absorbs it and
                    // the cursor stays where it was.
                    try
                    {
                        dataTreeGridView1.CurrentRowIndex =
                             MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName,
                             ResultTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true);
                    }
                    catch
                    { }
                }
            }
        } //on function dataTreeGridView1_ImporFormOKClick

        /// <summary>
        /// Back-translates column headers, checks required columns, adds four status columns, then
        /// for each row loads or creates a record, fills it and saves it; results and errors are
        /// written back onto the row for the result form.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.Currency ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) { return false; }
            int RowCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success and starts no progress.
            if (RowCount == 0) { return true; }
            this.MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);


            bool ImportSuccess = true;
            int Progress = 0;
            // Added only after the column check; if the file already has a column with one of
            // these names, Add throws.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            int LastErrorNumber;

            foreach (DataRow item in ImportedDataTable.Rows)
            {
                item["OA_ImportSucceeded"] = false;
                this.MyORIS_Interface.Progress(Progress);
                Progress++;
                // Short-circuit order: filling runs only after the record was loaded or created,
                // and Update only after filling succeeded.
                if (DetectCodeAndParent(item, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(item, ImportObject)
                    && ImportObject.Update(false))
                {
                    // Writes the saved ID back, so rows inserted from the file carry their new
                    // database ID.
                    item[ImportObject.IDFieldName] = ImportObject.ID;
                    item["OA_ImportSucceeded"] = true;                       
                }
                else
                {
                    // Takes the newest error entry; clearing the error table afterwards keeps one
                    // row's errors from being charged to the next.
                    LastErrorNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorNumber > -1)
                    {
                        item["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorNumber);
                        item["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorNumber);
                        item["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorNumber);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                
            }//on cicle

           
            MyORIS_Interface.ProgressFinish();
            return ImportSuccess;
        } //on function ListImportData

        /// <summary>
        /// With InsertImportedRecords a new record is started with AddNew; otherwise the existing
        /// record is loaded by the row's ID.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.Currency ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                { return false; }            
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                { return false; }           
            }
            return true;
        } //on function DetectCodeAndParent

        /// <summary>
        /// Only the ID column and the "Currency" column are required; a missing Name or Image
        /// column is handled later.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.Currency ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Currency"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Currency</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }
            return true;
        } //on function CheckImportDataTableColumns

        /// <summary>
        /// Fails if the ID cell is empty, even when inserting, reporting the 1-based row number
        /// (the third row gives "[3]"); then copies trimmed Currency and Name and, when not DBNull,
        /// Image as byte[].
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, OA_BusinessObject.Currency ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Any exception here, such as a missing Name or Image column, is swallowed; properties
            // set before it keep their values.
            try
            {
                ImportObject.Currency_ = row["Currency"].ToString().Trim();
                ImportObject.Name = row["Name"].ToString().Trim();

                if (!System.DBNull.Value.Equals(row["Image"]))
                {
                    ImportObject.Image = (byte[])row["Image"];
                }

            }
            catch
            {
            }

            // Fails when any error is recorded on ActiveDatabase; the callers clear the error
            // table between rows, so this sees the current row's errors.
            if (ActiveDatabase.ErrorsCount() > 0)
            { return false; }
            return true;
        } //on function fillPropertiesFromImportRow

        /// <summary>
        /// Copies the string's UTF-16 code units unchanged, two bytes per character, so "AB" gives
        /// 4 bytes.
        /// </summary>
        private byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        } //on function GetBytes

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Kept for saving on closing and for ordering the records copied to the clipboard.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only in dialog mode, and only when DetectFocusOnFormControll returns true: Escape
        /// closes, Enter acts as Choose when that button is shown. KeyPreview lets the form see
        /// keys before its controls.
        /// </summary>
        private void FormCurrencies_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            { return; }
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Enter)
            {
                if ((ShowChooseButton) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
                {
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// In MDI mode the header state is saved under the key Init reads; the grid is then asked
        /// to refresh.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            dataTreeGridView1.RefreshGrid();
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved here; closing saves the style in any case.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The printout header shows the period header control's text.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        } //on function formOptionsToolStripMenuItem_Click

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        } //on function toolStripButtonFormOptions_Click

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();            
        } //on function ShowFormOptions

        /// <summary>
        /// A return value of "-1" asks for a full refresh; otherwise the listed records are
        /// reloaded and merged into the grid's table. Grid changes are made only through Invoke,
        /// that is when the handler runs on a thread other than the grid's.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate { dataTreeGridView1.RefreshGrid(); });
                }
                return;
            }
            OA_BusinessObject.Currency ForSyncronization = new OA_BusinessObject.Currency();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Keeps only the parts that parse as long, so " 4, x,7" becomes "4,7".
            string SafeIDs = string.Join(",", e.ReturnValue.Split(',').Select(x => x.Trim()).Where(x => { long n; return long.TryParse(x, out n); }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")");

            // Stops when ShowErrorMessage returns true after loading.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName)) { return; }

            // The untrimmed parts are used to find each record during synchronization.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    System.Data.DataTable DT = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DT, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Finishes the progress that dataTreeGridView1_BeforeStartDelete started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Reloads the full records of the selected rows, ordered by the current sort, and places
        /// them on the clipboard as a DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TMP = new DataTable();
            TMP = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.Currency ForCopy = new Currency();
            string Filter = this.Filter;
            // The local Filter hides the field, and the copied value is replaced at once by an ID
            // IN list.
            Filter = ForCopy.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP, ForCopy.IDFieldName, true) + ")";
            DataTable DT = new DataTable();
            if (!ForCopy.ListFillData(ActiveDatabase, ref DT, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            System.Data.DataSet DS = new DataSet();
            DS.Tables.Add(DT.Copy());
            // The format name must match the one PasteFromClipboard checks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", DS));
        }

        /// <summary>
        /// Releases the table, helpers and grid; GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormCurrencies_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyCurrency.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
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
        /// Pastes only the first table of a DataSet placed under the "System.Data.DataSet" format;
        /// any other clipboard content is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject iDataObject = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet DS;
            if (iDataObject.GetDataPresent("System.Data.DataSet"))
            {
                DS = (System.Data.DataSet)iDataObject.GetData("System.Data.DataSet");
            }
            else { return; }
            DataTable dt = DS.Tables[0];
            ListPasteData(ActiveDatabase, dt);
        }

        /// <summary>
        /// Inserts each pasted row as a new record using the import rules, adds a row holding its
        /// new ID to the grid, then refreshes, moves the cursor and shows all collected errors
        /// together.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable PastedDataTable)
        {
            int RowCount = PastedDataTable.Rows.Count;
            if (RowCount == 0) { return; }
            this.MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);


            int Progress = 0;
            OA_BusinessObject.Currency ImportObject = new OA_BusinessObject.Currency();
            int ColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // The old row count is the index of the first appended row; with 10 rows before the
            // paste the cursor goes to index 10.
            int RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Clone copies only the schema, giving an empty table to collect errors across rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow item in PastedDataTable.Rows)
            {
                this.MyORIS_Interface.Progress(Progress);
                Progress++;
                // Earlier errors are moved into PasteErrors and cleared, so
                // fillPropertiesFromImportRow's error count sees only the current row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(item, true, ImportObject))
                {
                    if (fillPropertiesFromImportRow(item, ImportObject))
                    {
                        if (ImportObject.Update(false))
                        {
                            DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                            newRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                        }
                    }

                }
            }
            dataTreeGridView1.RefreshGrid();
            dataTreeGridView1.SetCurrentCell(ColumnIndex, RowIndex);

            MyORIS_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // All collected errors are put back on ActiveDatabase so one message shows them
            // together.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
        } //on function ListPasteData

        #endregion

	}//on class FormCurrencies
}
