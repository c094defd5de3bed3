/*
 * Shows transaction records in a tree grid for the date range chosen in oucdpcc1, either as an MDI
 * child or as a selection window with a Choose button. A constructor stores the database, show
 * mode, filter, sort and period, and then Init sets the layout, reads saved settings, fills
 * DataTable through MyTransaction.ListFillData and binds it to dataTreeGridView1. Most grid
 * actions come back to this form through the grid's Before/After events. Insert and update open
 * FormTransactionsUpdate and then re-sync one row, delete goes through MyTransaction.Delete, and
 * filter, sort or period changes refill the list through RefreshGrid. Closing saves filter, sort
 * and grid style under keys built from the form name and database name, then raises
 * GetTransactionID with the chosen IDs.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.Windows.Forms;
using SolteLix;
using System.Drawing;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormTransactions : Form, TranslateMDI
    {
        #region Defaults

        /// <summary>
        /// Set by buttonOK_Click to the ID of the last row in the selection loop, so a caller that
        /// needs one ID reads this and a caller that needs all of them reads SelectedIDs.
        /// </summary>
        public int SelectedID = 0;
        
        /// <summary>
        /// Copied in Init from MyClassTransactionstImport and used in four places: the grid's
        /// import column list, the export call, and the import-result forms opened by import and
        /// paste.
        /// </summary>
        private string[] ColumnNamesForImport;
        /// <summary>
        /// Raised from FormClosing on every close, so subscribers hear about cancelled closes too;
        /// they tell the two apart by the OKClicked flag in the event arguments.
        /// </summary>
        public event GetTransactionIDEventHandler GetTransactionID;
        protected virtual void OnGetTransactionID(GetTransactionIDEventArgs e)
        {
            // The null check lets the form close without error when nobody has subscribed to the
            // event.
            if (GetTransactionID != null)
            {
                GetTransactionID(this, e);
            }
        }

        /// <summary>
        /// Handed to the grid in SetDataSourse together with the tool strips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "e43d5c83-9215-47a9-b110-5f369e4b8d43";
        /// <summary>
        /// The filter in the XML form that the grid's filter dialog builds. Filter below holds the
        /// WHERE text made from it with GetWHERE_From_FilterXML, and the two must be updated
        /// together, as AfterConstructFilter does.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Set by AfterConstructSort, used by every list fill and by export, and saved on close.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Turns true only after buttonOK_Click finds at least one selected row; closing by any
        /// other way reports false.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Part of every settings key, so each database keeps its own filter, sort and period for
        /// this form.
        /// </summary>
        private string DBName = "";
        /// <summary>
        /// Passed only to the first ListFillData in Init; RefreshGrid goes through ListRefresh,
        /// which takes no such flag.
        /// </summary>
        private bool ReadStartBalanceRecord = false;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Scratch object used only in Init, to parse the global period XML and lift its start and
        /// end dates.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        private ClassTransactionstImport MyClassTransactionstImport = new ClassTransactionstImport();
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// The list shown in the grid. RefreshGrid replaces it, the refresh handlers hand the new
        /// one back to the grid through e.pDatatable, and FormClosed sets it to null.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Period settings. After Init the copy held by oucdpcc1 is the one that counts:
        /// RefreshGrid, drill-down and the additional-button handler read oucdpcc1.MyDPCCstruct.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Image bytes and ID of each transaction type, loaded once in Init and searched by
        /// CellFormatting for each "Transaction type" cell.
        /// </summary>
        private DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// The first constructor leaves this false; the second defaults it to true. It decides
        /// whether the buttons show and whether Enter acts as Choose.
        /// </summary>
        private bool ShowChooseButton = false;
        /// <summary>
        /// Comma-separated IDs. On the way in, Load preselects these rows; on the way out,
        /// buttonOK_Click rebuilds the list from the selection.
        /// </summary>
        public string SelectedIDs = "";
        private bool isDBCompactEdition = false;
        
        
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Picks the layout in Init, the settings keys for filter and sort, and whether KeyDown
        /// handles Esc and Enter; any mode other than MDIChildForm gets the dialog-style treatment.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Used without a preset period, filter or sort. In MDI mode Init reads the period and
        /// filter from saved settings; otherwise an empty start date falls back to the full-period
        /// start.
        /// </summary>
        public FormTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Fields are assigned before InitializeComponent, and Init runs after it because Init
            // moves and resizes the designer's controls.
            InitializeComponent();
            this.ShowInTaskbar = false;

            // A failure inside Init is recorded with ActiveDatabase.ErrorAdd instead of being
            // thrown, so the form is still created; Load then shows the recorded errors when
            // ErrorsCount is above zero.
            try
            {
                this.Init();
            }
            catch (Exception e)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// pFilter_String is read as filter XML: Init copies it into FilterXML and builds the WHERE
        /// text from it. pSelectedIDs marks the rows to preselect when the form loads.
        /// </summary>
        public FormTransactions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pReadStartBalanceRecord = false, bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.ReadStartBalanceRecord = pReadStartBalanceRecord;
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
            this.ShowInTaskbar = false;
            // No caller can have set Owner yet inside the constructor, so this test sees null and
            // the window gets a taskbar entry.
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
                this.Init();
            }
            catch (Exception e)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

        }

        #endregion Defaults
        /// <summary>
        /// Two layouts. MDI mode hides both buttons, lets the grid take their height and reads the
        /// saved period. Dialog mode shows the three tool strips in a row, with oucdpcc1 under them
        /// and the grid under that. Both then set defaults, filter and sort, fill the list, bind it
        /// and translate the form.
        /// </summary>
        void Init()
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode uses Cursor.Current and dialog mode uses Application.UseWaitCursor; the
                // matching reset sits at the end of Init and is chosen by the same mode test.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                // установки для режима OADashboard
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                // глобальные установки
                string GlobalDPCCstruct_SETTING = this.MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                // The saved XML is parsed by the control itself and its struct is copied back, so
                // the form and oucdpcc1 start from the same period values.
                this.oucdpcc1.SetXML_ToDPCCstruct(GlobalDPCCstruct_SETTING);
                this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

                // A missing setting counts as "true". When it is on, only the start and end dates
                // are replaced by the global period; the other fields keep the values saved for
                // this form.
                bool SetGlobalPeriod = this.MyDORVOTRO_Tools.GetBooleanValue(this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + this.DBName, "true", this.MyDORVOTRO_Interface, true));
                if (SetGlobalPeriod)
                {
                    string GlobalPeriod = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                    this.TMP_DPCC.Structure = this.TMP_DPCC.SetXML_ToDPCCstruct(GlobalPeriod);
                    this.MyDPCCstruct.DiapazonStartDate = this.TMP_DPCC.DiapazonStartDate;
                    this.MyDPCCstruct.DiapazonEndDate = this.TMP_DPCC.DiapazonEndDate;
                }
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                // One chained assignment sets all three strips; the designer leaves them hidden,
                // and MDI mode never shows them here.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // AutoSize is off, so the strips keep their designer widths and can be placed edge
                // to edge. The Action strip at X 0 with width 179 puts the Tools strip at X 179.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // With designer sizes, oucdpcc1 goes to Y 25 under the 25-pixel strip, and the
                // grid goes to Y 53 under the 28-pixel control.
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);

                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // With designer positions this gives 389 - 25 - 28 + 24 - 2 = 358, so the grid
                    // also covers the area of the hidden buttons. The else branch gives 389 - 25 -
                    // 28 - 2 = 334, ending two pixels above the buttons.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height - 2;
                }


            }


            // An unset start date means no period came from the caller or from settings. It then
            // runs from FullPeriodStart to January 1 of the following year, so a start in year Y
            // ends at the first day of Y+1.
            if (this.MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                this.MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(this.ActiveDatabase);
                this.MyDPCCstruct.DiapazonEndDate = new DateTime(this.MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // Инициализация массива имен колонок для импорта
            this.ColumnNamesForImport = this.MyClassTransactionstImport.ColumnNamesForImport;

            // Runs after the date defaulting so oucdpcc1 receives a complete struct, and before
            // SetStructToRichText so the text describes these values.
            this.INIT_MyDPCCstruct();

            // That text is also used later as the print header in BeforePrint.
            this.oucdpcc1.SetStructToRichText();

            // добавить в грид навороты для форм верхнего уровня
            this.dataTreeGridView1.EnableInsert = true;
            // Turns on every grid feature for this list. Insert, update, delete, copy, paste,
            // export, log and attach are each caught again by the grid events handled below.
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;

            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // Установки фильтра и  сортировки в гриде
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Filter and sort are read back from the keys that FormClosing writes in MDI mode,
                // so the list reopens as it was left.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                }
                this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
            }
            else
            {
                // In dialog mode the filter comes only from the caller and is not saved on close.
                // The sort falls back to the key made of the form name, "/Selection" and the
                // database name with no separator, the same key FormClosing writes.
                this.FilterXML = this.Filter;
                this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                {
                    this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                }
            }


            // A failed fill shows the recorded errors and still goes on to bind the table in
            // whatever state ListFillData left it.
            if (!this.MyTransaction.ListFillData(this.ActiveDatabase, ref this.DataTable, this.MyDPCCstruct, 0, this.Filter, this.SORT_String, false, this.ReadStartBalanceRecord))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }


            this.dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;

            this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // Set to this form's namespace, so the grid translates its texts against this
            // assembly.
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives the table, the view name, the form name for its own settings, the
            // filter XML and sort, and the Tools strip, Miscellaneous strip and Tools menu.
            this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyTransaction.ViewName, this.Name, this.MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);

            // Loaded once, through either the compact or the server connection, so CellFormatting
            // can draw type images without querying per cell.
            string SQL = "SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]";
            this.MyDORVOTRO_Tools.FillDataTableFromDatabase(SQL, this.TransactionTypesDT, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);

            // Also sets LocRM, whose BaseName BeforeDelete passes when it reports a failed delete.
            this.TranslateMDIForm();

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors recorded during Init, after the cursor has been reset.
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Only the date-range tab and range selector are turned on; the other tabs and every
        /// option checkbox are off. The struct is passed by ref so the control works on these
        /// settings.
        /// </summary>
        void INIT_MyDPCCstruct()
        {
            this.MyDPCCstruct.ShowDiapazonTab = true;
            this.MyDPCCstruct.ShowCurrencyTab = false; // не используется
            this.MyDPCCstruct.ShowCostCentreTab = false; // не используется
            this.MyDPCCstruct.ShowCostUnitTab = false; // не используется

            this.MyDPCCstruct.ShowDiapazon = true;
            this.MyDPCCstruct.ShowDiapazonSplit = false;
            this.MyDPCCstruct.ShowConsolidateCurrencies = false; // Отвечает за доступность показа CheckBox
            this.MyDPCCstruct.ChooseOneCurrency = false;

            this.MyDPCCstruct.ShowCrossRateCheckBox = false;
            this.MyDPCCstruct.ShowZeroResultsCheckBox = false;
            this.MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            this.MyDPCCstruct.ShowStockValuesCheckBox = false;
            this.MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            this.MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox = false;
            this.MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            this.oucdpcc1.InitOUCDPCC(this.ActiveDatabase, this.MyDORVOTRO_Interface, ref this.MyDPCCstruct);
        }
        /// <summary>
        /// Drops the old table, runs a collection when EnableLaunchGCC is "1", takes the current
        /// period from oucdpcc1 and refills DataTable through ListRefresh with the current Filter
        /// and SORT_String. It uses the same MyTransaction instance that Init filled and takes no
        /// database argument. Callers pass the new table to the grid.
        /// </summary>
        void RefreshGrid()
        {
            // Подчищаем то что накопилось, чтоб не кушало память 

            this.DataTable = null;

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            this.MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

            this.MyTransaction.ListRefresh(ref this.DataTable, this.Filter, this.SORT_String, this.MyDPCCstruct);

            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Returns the resource manager from TranslateForm and keeps it in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface);
        }
        /// <summary>
        /// Runs after the constructor, so errors caught there are shown now. Focus goes to the
        /// inner grid, and rows whose ID appears in SelectedIDs are selected.
        /// </summary>
        private void FormTransactions_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);

            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            this.dataTreeGridView1.treeGridView1.Select();

            this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyTransaction.IDFieldName);
        }
        /// <summary>
        /// MDI mode saves filter and sort under the keys Init reads; dialog mode saves only the
        /// sort under the "/Selection" key. The grid style and form options are saved next, and the
        /// event is raised last so subscribers see the final SelectedIDs and OKClicked.
        /// </summary>
        private void FormTransactions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            }
            else
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            }

            this.dataTreeGridView1.SaveGridStyle();

            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);

            this.OnGetTransactionID(new GetTransactionIDEventArgs(this.SelectedIDs, this.OKClicked));
        }
        /// <summary>
        /// When the grid holds rows, a notice first warns that rows outside the period or filter
        /// may leave the view; the refill then runs and the new table goes back through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)

        {
            if (this.dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {
                this.MyVELVETRO_Tools.ShowMessageBox(
                                                        this.MyDORVOTRO_Interface,
                                                        "Attantion!",
                                                        "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!",
                                                        "VELVETRO",
                                                        "AfterRefreshMayDisappearRecords",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk,
                                                        MessageBoxDefaultButton.Button1
                                                    );

            }

            Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Builds SelectedIDs from the source rows at the selected indexes. Selected rows with IDs
        /// 5 and 9 give "5,9", and SelectedID ends as 9. With nothing selected the grid raises its
        /// alarm and the form stays open with SelectedIDs empty.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";
            int[] SelectedRows;
            SelectedRows = this.dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRows != null && SelectedRows.Length > 0)
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    if (this.SelectedIDs != "")
                    {
                        this.SelectedIDs += ",";
                    }
                    // The selected indexes are used directly as indexes into SourceDataTable.Rows.
                    this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][this.MyTransaction.IDFieldName];
                    this.SelectedID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][this.MyTransaction.IDFieldName].ToString());
                }
            }
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            this.OKClicked = true;
            // OKClicked is set before Close, so GetTransactionID, raised from FormClosing, reports
            // it as true.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #region DataTreeGridView you can not change
        /// <summary>
        /// pUpdateAction 0 inserts and 1 updates, and a value of 2 returns at once. Update or
        /// duplicate needs a current row and reads its ID. ShowMessageBeforeUpdateTransaction
        /// returns Outcome: 0 opens the edit form without blocking, 1 re-syncs the row directly,
        /// and any other value does nothing.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;

            int GridViewColIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int GridViewRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();

            int OA_TransactionsID = 0;

            if (pUpdateAction > 0 || Duplicate == true)
            {
                // Nothing happens without a current row, since there is no ID to edit or copy.
                if (this.dataTreeGridView1.CurrentRowIndex == -1)
                    return;

                OA_TransactionsID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyTransaction.IDFieldName].ToString());
            }

            // Copied because the ref call may change it. The edit form still gets the original ID,
            // while Outcome 1 re-syncs the ID that the call returns.
            int OA_TransactionsIDInput = OA_TransactionsID;

            int Outcome = this.MyAccountingTools.ShowMessageBeforeUpdateTransaction(pUpdateAction, this.ActiveDatabase, this.MyDORVOTRO_Interface, -1, Duplicate, ref OA_TransactionsIDInput);


            if (Outcome == 0)
            {
                FormTransactionsUpdate MyFormTransactionsUpdate =
                    new FormTransactionsUpdate(
                                                    pUpdateAction,
                                                    OA_TransactionsID,
                                                    this.ActiveDatabase,
                                                    this.MyDORVOTRO_Interface,
                                                    0,
                                                    "",
                                                    null,
                                                    true
                                                    );
                // The form is shown without blocking and owned by this form. Its result comes back
                // through GetTransactionUpdateID, which updates only when OK was clicked.
                MyFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetTransactionUpdateID);
                MyFormTransactionsUpdate.Owner = this;
                MyFormTransactionsUpdate.Show();
            }
            else
                if (Outcome == 1)
                {
                    this.RefreshTransactionRecords(pUpdateAction, OA_TransactionsIDInput.ToString());
                }
        }
        private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            if (e.OKClicked == true)
            {
                this.RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            }
        }
        /// <summary>
        /// For an insert (0), an empty row holding only the new ID is added first, so
        /// ListSynchronizeOneRecord has a row to fill from the view. For ID "57" that is a blank
        /// row with ID 57. The row is then found in the visible grid and the cursor moved to it,
        /// keeping the column.
        /// </summary>
        private void RefreshTransactionRecords(int e_UpdateAction, string e_IDValue)
        {
            int GridViewColIndex = this.dataTreeGridView1.GetGridViewColIndex();

            if (e_UpdateAction == 0)
            {
                DataRow NewRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                NewRow[this.MyTransaction.IDFieldName] = this.MyDORVOTRO_Tools.GetIntValue(e_IDValue);
                this.dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
            }

            this.MyTransaction.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyTransaction.ViewName, this.MyTransaction.IDFieldName, this.MyDORVOTRO_Tools.GetIntValue(e_IDValue));

            int Index = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyTransaction.IDFieldName, e_IDValue, 0, false);


            this.dataTreeGridView1.SetCursor(GridViewColIndex, Index);

            this.dataTreeGridView1.RefreshStatistics();

            this.dataTreeGridView1.Focus();


        }
        /// <summary>
        /// Keeps FilterXML and the WHERE text in step, refills the list and returns it to the grid
        /// through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The menu items and toolbar buttons that follow call the same grid methods in pairs, so a
        /// change to one action should be made in both handlers.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancelling stops the grid's own insert; the record is created through the edit form
            // opened by CallFormUpdate.
            e.Cancel = true;
            this.CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        /// <summary>
        /// After a Yes on a prompt that defaults to No, the marked rows are deleted last to first.
        /// Each is removed from the database and then from the table. The first failure shows the
        /// errors and stops, so rows already handled stay deleted.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            if (MessageBox.Show(this.MyVELVETRO_Tools.TranslateString("<T>Delete transaction</T>\n\n<T>Are you sure?</T>", this.MyDORVOTRO_Interface, "JaldaDor"), this.MyVELVETRO_Tools.TranslateString("Delete transaction", this.MyDORVOTRO_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
                // AcceptChanges in deleteTransactionFromList shifts the indexes of later rows.
                // With RowsForDelete 2 and 5, doing 5 first leaves row 2 where it was; doing 2
                // first would move 5 to 4.
                for (int i = e.RowsForDelete.Length - 1; i >= 0; i--)
                {
                    int OA_TransactionsID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]][this.MyTransaction.IDFieldName].ToString());

                    // Progress counts down with the loop index.
                    this.MyDORVOTRO_Interface.Progress(i);

                    if (!this.MyTransaction.Delete(OA_TransactionsID, this.ActiveDatabase, true))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                        break;
                    }
                    this.deleteTransactionFromList(OA_TransactionsID);
                }
                this.MyDORVOTRO_Interface.ProgressFinish();

                this.dataTreeGridView1.RefreshStatistics();

            }
        }
        /// <summary>
        /// Selects by the literal column OA_TransactionsID, so an ID of 57 becomes the filter
        /// "OA_TransactionsID='57'". AcceptChanges then removes rows marked Deleted from the table,
        /// so they leave the grid and its statistics.
        /// </summary>
        private void deleteTransactionFromList(int OA_TransactionsID)
        {

            DataRow[] Rows = this.dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID.ToString() + "'");
            foreach (DataRow Row in Rows)
            {
                Row.Delete();
            }
            this.dataTreeGridView1.SourceDataTable.AcceptChanges();
        }
        /// <summary>
        /// Cancels the grid's own edit and opens the edit form in update mode for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            this.CallFormUpdate(1, false, false);
        }
        #endregion
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        /// <summary>
        /// Runs the import first, and on failure clears the import table and stops. Imported IDs
        /// are then read back over the full database period, not the form's period, so the grid can
        /// be synced with every imported record. The result form opens only when the grid sync
        /// returns true.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {

            if(!this.MyClassTransactionstImport.ImportData(this.ActiveDatabase, this.MyDORVOTRO_Interface, e.ImportType, e.ImportFilePathAndName, e.InsertImportedRecords, System.Reflection.Assembly.GetExecutingAssembly().FullName))
            {
                this.MyClassTransactionstImport.DataTableForImport = null;
                return;
            }

            DataSet MyTMPDataSet = new DataSet();
            OA_BusinessObject.Transaction MyTMPTransaction = new OA_BusinessObject.Transaction();
            Cursor.Current = Cursors.WaitCursor;


            OA_BusinessObject.DPCC MyTMPDPCC_FullPeriod = new DPCC();
            Tools MyTools = new Tools();
            MyTMPDPCC_FullPeriod.DiapazonStartDate = MyTools.FullPeriodStart(this.ActiveDatabase);
            MyTMPDPCC_FullPeriod.DiapazonEndDate = MyTools.FullPeriodEnd(this.ActiveDatabase);

            DataTable DataTableForControllGrid = MyTMPTransaction.GetDataTable(
                                                                               this.ActiveDatabase,
                                                                               MyTMPDPCC_FullPeriod,
                                                                               0,
                                                                               MyTMPTransaction.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(this.MyClassTransactionstImport.DataTableForImport.Tables[0], MyTMPTransaction.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")",
                                                                               "",
                                                                               false
                                                                              );

            if (this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTableForControllGrid, ref this.dataTreeGridView1, MyTMPTransaction.IDFieldName))
            {
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(this.MyClassTransactionstImport.DataTableForImport, this.MyDORVOTRO_Interface, this.dataTreeGridView1, this.MyTransaction.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "");
                MyFormFormImportResult.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();
            }
            this.dataTreeGridView1.RefreshStatistics();
            // Cleared on both paths, so the next import starts without the previous result set.
            this.MyClassTransactionstImport.DataTableForImport = null;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Cancels the grid's export and builds its own. Records are fetched again from the
        /// database: all rows matching the current filter, or, when only selected records are
        /// exported, just their IDs. The resulting ListDataSet holds Tables[0] with the
        /// transactions and Tables[1] with rows that also carry OA_EntriesID.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;

            OA_BusinessObject.Transaction MyTMPTransaction = new OA_BusinessObject.Transaction();
            string TMPFilter = this.Filter;

            if (e.ExportSelectedRecords)
            {
                TMPFilter = MyTMPTransaction.IDFieldName + " IN (" + this.MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyTMPTransaction.IDFieldName, true) + ")";
            }

            DataTable TMPDataTable = new DataTable();

            if (!MyTMPTransaction.ListFillData(this.ActiveDatabase, ref TMPDataTable, this.MyDPCCstruct,0, TMPFilter, this.SORT_String, true, false))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            VELVETRO.ExportData CurrentExportData = new VELVETRO.ExportData();

            // Tables[0] is reordered and trimmed to match the visible grid. Tables[1] follows the
            // style saved for "FormTransactionsUpdate/Entries/MDI", read for its column order and
            // hidden columns.
            if (e.ExportVisibleColumns)
            {

                //  Перестановка, Удаление колонок в DataSet
                this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyTMPTransaction.ListDataSet.Tables[0], MyTMPTransaction.IDFieldName, this.dataTreeGridView1.treeGridView1);

                string tmpGridStyleXML = "";
                tmpGridStyleXML = this.dataTreeGridView1.GetGridStyleXML("FormTransactionsUpdate/Entries/MDI", this.MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);

                string[] ColumnsByDisplayIndexFromStyle = this.MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(tmpGridStyleXML);

                string[] ColumnsNotVisibleFromStyle = this.MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(tmpGridStyleXML);

                this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyTMPTransaction.ListDataSet.Tables[1], MyTMPTransaction.IDFieldName + ",OA_EntriesID", null, ColumnsByDisplayIndexFromStyle, ColumnsNotVisibleFromStyle);

            }

            // The hyperlink flag from the dialog is passed for two arguments, and the import
            // column names are passed so the file uses the same columns an import expects.
            if (!CurrentExportData.ExportDataSet(this.MyDORVOTRO_Interface,
                                                 MyTMPTransaction.ListDataSet,
                                                 e.ExportType,
                                                 e.ExportFilePathAndName,
                                                 this.ColumnNamesForImport,
                                                 true,
                                                 false,
                                                 e.AdddRelationHyperlins,
                                                 e.AdddRelationHyperlins,
                                                 MyTMPTransaction.IDFieldName,
                                                 "",
                                                 this.GetType().Namespace))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        /// <summary>
        /// KeyPreview is on in the designer, so these keys reach the form before its controls. Esc
        /// closes and Enter works as Choose only when DetectFocusOnFormControll returns true, and
        /// Enter does so only when the Choose button is used.
        /// </summary>
        private void FormTransactions_KeyDown(object sender, KeyEventArgs e)
        {
            // Если вызов из рабочего стола или это дети главной формы, то закрывать ее не нужно совсем
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return)
            {
                if (this.ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // buttonOK_Click does not read its arguments, so passing nulls is enough.
                    this.buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// In MDI mode the new period is saved under the same key Init reads, and then the grid is
        /// asked to refresh.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), this.MyDORVOTRO_Interface);
            }

            this.dataTreeGridView1.RefreshGrid();
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stored here; it is used in the next fill and saved when the form closes.
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// Replaces cell values with images by source column name. e.ColumnIndex and e.RowIndex are
        /// used directly as SourceDataTable indexes. Any exception is swallowed, so an empty or
        /// unparsable flag text, which makes bool.Parse throw, leaves the cell unchanged.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {

                if (this.dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
                {
                    // A "True" value shows the icon and any other parsable value shows the empty
                    // image, so the column shows no text either way.
                    if (bool.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = global::JaldaDor.Properties.Resources.Delay;
                    }
                    else
                        e.Value = global::JaldaDor.Properties.Resources.EmptyImage;
                }

                if (this.dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Documental confirm")
                {
                    if (bool.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = global::JaldaDor.Properties.Resources.Documentaconfirm;
                    }
                    else
                        e.Value = global::JaldaDor.Properties.Resources.EmptyImage;
                }

                // The image comes from the row's OA_TransactionTypesID, not from the cell's value.
                // It goes on the cell's Image and leaves the text as it is, and only when the cell
                // is a TextBoxAndImageCell.
                if (this.dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Transaction type")
                {
                    int ValueInt = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionTypesID"].ToString());
                    // IDs not above zero, and IDs missing from TransactionTypesDT, leave the cell
                    // without a type image.
                    if (ValueInt > 0)
                    {
                        int IndexForTransactionTypesDT = this.MyDORVOTRO_Tools.FindInDataTable(this.TransactionTypesDT, "OA_TransactionTypesID", ValueInt.ToString(), 0, false);
                        if (IndexForTransactionTypesDT != -1)
                        {
                            TextBoxAndImageCell TmpCell = this.dataTreeGridView1.treeGridView1[e.ColumnIndex, e.RowIndex] as TextBoxAndImageCell;
                            if (TmpCell != null)
                            {
                                TmpCell.Image = this.MyDORVOTRO_Tools.byteArrayToImage((byte[])this.TransactionTypesDT.Rows[IndexForTransactionTypesDT]["Image"]);
                            }
                        }
                    }
                }

            }
            catch
            {
            }

        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only new styles are saved here; FormClosing saves the style on every close.
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // The print header is the period text that oucdpcc1 shows.
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down runs with the period now set in oucdpcc1, not with a copy taken when the
            // form opened.
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// A trimmed value of "-1" asks for a full grid refresh, run through Invoke when
        /// InvokeRequired is true, and no row sync follows. Any other value is read as a
        /// comma-separated ID list to load and sync row by row.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }


            OA_BusinessObject.Transaction ForSyncronization = new OA_BusinessObject.Transaction();
            DataTable TMPDataTable = new DataTable();
            // Each part is trimmed and parsed as an int, and anything else becomes "0". The value
            // " 12, abc,7" becomes "12,0,7", so the IN clause holds numbers only.
            string SafeReturnIDs = string.Join(",", e.ReturnValue.Split(',').Select(ReturnID =>
            {
                int ParsedID;
                return int.TryParse(ReturnID.Trim(), out ParsedID) ? ParsedID.ToString() : "0";
            }));
            // The records are loaded for the period currently set in oucdpcc1; a record outside it
            // is not found.
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnIDs + ")", "", false, false);
            // When ShowErrorMessage returns true the sync is skipped.
            if (this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // The sync writes into the grid's own source table and runs inside Invoke when
            // InvokeRequired is true; each returned ID is copied from TMPDataTable by
            // SynchronizeDataTableOneRecord.
            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable TMPDataTable_to = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPDataTable_to, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    this.dataTreeGridView1.Refresh();
                }));
            }


        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the split button opens the drop-down, the same as
            // clicking its arrow.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }


        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            this.PasteFromClipboard();
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PasteFromClipboard();
        }

        /// <summary>
        /// Re-reads the selected transactions from the database and puts the full DataSet on the
        /// clipboard under the format name "System.Data.DataSet". The period is widened, so every
        /// selected record is fetched.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedDataTable = new DataTable();
            SelectedDataTable = this.dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.Transaction TMPTransaction = new OA_BusinessObject.Transaction();
            string TMPFilter = this.Filter;
            // Replaces the current filter with an ID list taken from the selected rows.
            TMPFilter = TMPTransaction.IDFieldName + " IN (" + this.MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDataTable, TMPTransaction.IDFieldName, true) + ")";

            DataTable TMPDataTable = new DataTable();

            DPCCstruct _MyDPCCstruct = new DPCCstruct();
            Tools MyTools = new Tools();
            // The range runs from one second after GetStartDate to one day after FullPeriodEnd,
            // not over the form's period.
            _MyDPCCstruct.DiapazonStartDate = MyTools.GetStartDate(this.ActiveDatabase).AddSeconds(1);
            _MyDPCCstruct.DiapazonEndDate = MyTools.FullPeriodEnd(this.ActiveDatabase).AddDays(1);


            if (!TMPTransaction.ListFillData(this.ActiveDatabase, ref TMPDataTable, _MyDPCCstruct, 0, TMPFilter, "", true, false))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMPTransaction.ListDataSet));
        }
        /// <summary>
        /// Uses a new local ClassTransactionstImport, not the field the file import uses, so a
        /// paste does not disturb that state. It then follows the import path: read the pasted IDs
        /// back over the full period and sync the grid.
        /// </summary>
        private void PasteFromClipboard()
        {
            ClassTransactionstImport MyClassTransactionstImport = new ClassTransactionstImport();
            if(!MyClassTransactionstImport.ImportData(this.ActiveDatabase, this.MyDORVOTRO_Interface, ExportTypeENUM.ExportTypeToClipboard, "", true, System.Reflection.Assembly.GetExecutingAssembly().FullName, "FormTransactions"))
            {
                MyClassTransactionstImport.DataTableForImport = null;
                return;
            }
            
            // Taken before the sync. With 40 rows before the paste, the cursor ends at row index
            // 40, the first row after the old ones.
            int TMPCurrentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            int TMPDataSourceRowCount = this.dataTreeGridView1.SourceDataTable.Rows.Count;

            DataSet MyTMPDataSet = new DataSet();
            OA_BusinessObject.Transaction MyTMPTransaction = new OA_BusinessObject.Transaction();
            Cursor.Current = Cursors.WaitCursor;


            OA_BusinessObject.DPCC MyTMPDPCC_FullPeriod = new DPCC();
            Tools MyTools = new Tools();
            MyTMPDPCC_FullPeriod.DiapazonStartDate = MyTools.FullPeriodStart(this.ActiveDatabase);
            MyTMPDPCC_FullPeriod.DiapazonEndDate = MyTools.FullPeriodEnd(this.ActiveDatabase);

            DataTable DataTableForControllGrid = MyTMPTransaction.GetDataTable(
                                                                               this.ActiveDatabase,
                                                                               MyTMPDPCC_FullPeriod,
                                                                               0,
                                                                               MyTMPTransaction.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(MyClassTransactionstImport.DataTableForImport.Tables[0], MyTMPTransaction.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")",
                                                                               "",
                                                                               false
                                                                              );

            if (this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTableForControllGrid, ref this.dataTreeGridView1, MyTMPTransaction.IDFieldName))
            {
                // The result form opens only when some row's OA_ImportSucceeded is "False"; a
                // paste where every row succeeded shows nothing.
                if (this.MyDORVOTRO_Tools.FindInDataTable(MyClassTransactionstImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1)
                {

                    FormFormImportResult MyFormFormImportResult = new FormFormImportResult(MyClassTransactionstImport.DataTableForImport, this.MyDORVOTRO_Interface, this.dataTreeGridView1, this.MyTransaction.IDFieldName, true, this.ColumnNamesForImport, "");
                    MyFormFormImportResult.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
                    MyFormFormImportResult.Show();
                }
            }
            this.dataTreeGridView1.RefreshStatistics();
            MyClassTransactionstImport.DataTableForImport = null;
            Cursor.Current = Cursors.Default;
            this.dataTreeGridView1.SetCurrentCell(TMPCurrentColumnIndex, TMPDataSourceRowCount);
        }


        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DuplicateRecord();
        }
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Progress starts only when the grid marks this as the first step, sized to the rows being
        /// deleted, and each call then advances it with -1; AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            this.MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyDORVOTRO_Interface.ProgressFinish();
        }


        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            this.ShowAttach();
        }
        /// <summary>
        /// Nothing happens without a current row. The binary documents form opens modally for that
        /// transaction, and when it closes the row is re-synced so it shows what the view now
        /// returns for it.
        /// </summary>
        private void ShowAttach()
        {
            int OA_TransactionsID = 0;
            if (this.dataTreeGridView1.CurrentRowIndex == -1)
                return;

            OA_TransactionsID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyTransaction.IDFieldName].ToString());

            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(
                                              OAFormShowModeENUM.ShowDialog,
                                              this.ActiveDatabase,
                                              this.MyDORVOTRO_Interface,
                                              OA_TransactionsID,
                                              0,
                                              0,
                                              false
                                              );
            MyFormBinaryDocuments.ShowDialog();
            this.MyTransaction.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyTransaction.ViewName, this.MyTransaction.IDFieldName, OA_TransactionsID);
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            this.ShowAttach();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            this.CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            this.PasteFromClipboard();
        }

        /// <summary>
        /// Cancels the grid's own log view. With no row, RowIndex below zero, the ID stays 0. The
        /// log form is owned by the parent form and opens without blocking; restores from it come
        /// back through EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int OA_TransactionssID = 0;
            if (e.RowIndex >= 0)
            {
                OA_TransactionssID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            VELVETRO.FormRecordLog MyFormRecordLog = new VELVETRO.FormRecordLog(this.MyDORVOTRO_Interface,
                                                                   this.ActiveDatabase,
                                                                    "MelroRo", "OA_Transactions",
                                                                    OA_TransactionssID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(this.EventMaintRestoreLog);
            MyFormRecordLog.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }
        /// <summary>
        /// Each restore uses a new JaldaDorTools, and the handler is attached before
        /// RestoreOperationFromLog so the restored ID reaches GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        { 
            JaldaDorTools MyAccountingTools = new JaldaDorTools();
            MyAccountingTools.AfterRestoreLog += new AfterRestoreLogEventHandler(this.GetRestoredRecord);
            MyAccountingTools.RestoreOperationFromLog(this.ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");
        }
        /// <summary>
        /// Follows the insert path of RefreshTransactionRecords. A row holding only the restored ID
        /// is added, filled from the view, located in the visible grid, and the cursor moves there
        /// in the same column.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int GridViewColIndex = this.dataTreeGridView1.GetGridViewColIndex();

            DataRow RestoderdRow = this.dataTreeGridView1.SourceDataTable.NewRow();
            RestoderdRow[this.MyTransaction.IDFieldName] = e.IDValue;
            this.dataTreeGridView1.SourceDataTable.Rows.Add(RestoderdRow);
            this.MyTransaction.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyTransaction.ViewName, this.MyTransaction.IDFieldName, e.IDValue);
            int Index = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyTransaction.IDFieldName, e.IDValue.ToString(), 0, false);

            this.dataTreeGridView1.RefreshStatistics();

            this.dataTreeGridView1.SetCursor(GridViewColIndex, Index);

            this.dataTreeGridView1.Focus();
        }

        #region Сворачивание памяти при выходе

        /// <summary>
        /// FormClosing runs before this, so the grid style is saved and GetTransactionID raised
        /// before the grid and the helper objects are disposed. A collection runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormTransactions_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            this.TransactionTypesDT = null;

            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyTransaction.Dispose();
            this.MyClassTransactionstImport.Dispose();

            this.dataTreeGridView1.Dispose();

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only base.Dispose
        /// does any work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Сворачивание памяти при выходе
    }
}
