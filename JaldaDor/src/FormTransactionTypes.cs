/*
 * Shows the transaction-type records in a tree grid, either docked as an MDI child or as a dialog
 * from which the user picks one or more records. The constructor stores the database, connection
 * and options, then Init loads rows through the TransactionTypes business object with the current
 * filter and hands them to the grid. The grid raises events back to this form for insert, update,
 * delete, refresh, filter, sort, style and import, and the form answers by reloading data, opening
 * the update form or writing imported rows. Filter and sort are saved per form and database when
 * the form closes, and the GetTransactionTypesID event reports the chosen IDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormTransactionTypes : Form, TranslateMDI
    {
        #region DELEGATES

        public delegate void GetTransactionTypesIDEventHandler(object sender, GetTransactionTypesIDEventArgs e);
        public event GetTransactionTypesIDEventHandler GetTransactionTypesID;
        /// <summary>
        /// Raises GetTransactionTypesID only when a handler is attached; FormClosing calls this on
        /// every close, so subscribers also hear about cancelled selections through the OKClicked
        /// flag in the arguments.
        /// </summary>
        protected virtual void OnGetTransactionTypesID(GetTransactionTypesIDEventArgs e)
        { if (GetTransactionTypesID != null) GetTransactionTypesID(this, e); }
        #endregion DELEGATES


        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse together with the toolstrips and Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "dc49f7c1-39a2-43c7-b0fc-116126d81bd4";

        /// <summary>
        /// Part of every settings key below, so filter and sort are remembered separately for each
        /// database.
        /// </summary>
        private string DBName = "";
        
        /// <summary>
        /// FilterXML is the filter as the grid builds and stores it; Filter is the WHERE text
        /// derived from it and used for queries; SORT_String is kept only to be saved on close.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";


        #region OA_Variability

        OA_BusinessObject.DataBase ActiveDatabase = null;

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        OA_BusinessObject.TransactionTypes MyTransactionTypes = new TransactionTypes();
        System.Resources.ResourceManager LocRM = null;

        /// <summary>
        /// Decides which of the two connection fields the constructors fill; the other stays null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private DORVOTRO_Interface MyORIS_Interface = null;
        System.Data.SqlClient.SqlConnection DBConnection = null;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;
        System.Data.DataTable DataTable = new System.Data.DataTable();

        /// <summary>
        /// Three-argument constructor: SelectedIDs, Filter, SORT_String stay empty and
        /// ShowChooseButton stays false, so in dialog mode the Choose and Close buttons are hidden.
        /// </summary>
        public FormTransactionTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;

            // The controls must exist before Init, which reads and moves them.
            InitializeComponent();


            // An exception from Init is logged into the database error list instead of thrown;
            // FormTransactionTypes_Load shows it because ErrorsCount is then above zero.
            try
            {
                Init();
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        private OAFormShowModeENUM OAFormShowMode = OAFormShowModeENUM.ShowDialog;

        public int SelectedID = 0;
        public string SelectedIDs = "";
        bool ShowChooseButton = false;
        private bool OKClicked = false;
        /// <summary>
        /// Selection constructor: pFilter_String is treated as filter XML by Init, and a non-empty
        /// pSORT_String takes priority over the saved sort.
        /// </summary>
        public FormTransactionTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface,
                                string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;

            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            // Checked right after InitializeComponent, so the result depends on whether Owner is
            // already set at that point.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "",
                    ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Sets the layout for the show mode, turns on grid features, reads filter and sort, loads
        /// the rows and binds them to the grid, then translates the form; it must run after the
        /// fields set by the constructor.
        /// </summary>
        private void Init()
        {

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // The MDI branch uses Cursor.Current and fills the parent with the grid; the
                // dialog branch uses Application.UseWaitCursor and DoEvents so the cursor appears
                // before the slow load. Both are reset near the end of Init.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                this.MinimizeBox = false;

                // With AutoSize off the designer widths are kept, so the strips line up in a row:
                // toolStripTools starts at 0 + 156 = 156 and toolStripMiscellaneous at 156 + 322 =
                // 478.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts directly under the action strip.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the buttons hidden the grid also takes the button row; with the
                    // designer sizes that is 389 - 0 - 25 + 24 - 2 = 386 instead of 362 in the
                    // else branch.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }


            // Insert and delete are enabled only when LicenseProgramming equals 1; every other
            // grid feature below is enabled in both modes.
            if (ActiveDatabase.LicenseProgramming == 1)
            {
                dataTreeGridView1.EnableInsert = true;
                dataTreeGridView1.EnableDelete = true;
            }

            dataTreeGridView1.EnableUpdate = true;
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

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // MDI mode restores the last saved filter XML and sort under the key form name +
                // "/" + DBName, the same keys FormTransactionTypes_FormClosing writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Dialog mode takes the filter passed to the constructor as XML and converts it to
                // a WHERE clause; the saved sort under the "/Selection" key is used only when the
                // caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // A failed load still continues to bind the (possibly empty) table, after showing the
            // database errors.
            if (!MyTransactionTypes.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }


            // Binds the table and lets the grid manage toolStripTools, toolStripMiscellaneous and
            // the Tools menu items, together with the stored filter XML and sort.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyTransactionTypes.ViewName, this.Name, MyORIS_Interface,
                                            FilterXML, SORT_String, 
                                            toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            //insert translation 
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            else
                System.Windows.Forms.Application.UseWaitCursor = false;

            // Shows any errors queued during Init, such as those from SetDataSourse or
            // translation.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }


        /// <summary>
        /// Reloads the rows with the current Filter into the DataTable field; callers pass the new
        /// table back to the grid through the event arguments.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A forced garbage collection runs only when EnableLaunchGCC is the string "1", both
            // here and on FormClosed.
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            MyTransactionTypes.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        //###################################  INTERFACE TO MDI [START]  ###################################
        public void TranslateMDIForm()
        {
            // LocRM is set here and later read by the delete handler when it reports an error.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
        //###################################  INTERFACE TO MDI [END]  ###################################

        private void FormTransactionTypes_Load(object sender, EventArgs e)
        {
            // Applies saved form options, then shows any errors left from the constructor or Init.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focuses the inner grid so keyboard input such as Return goes to it.
            dataTreeGridView1.treeGridView1.Select();

            // Preselects the rows whose IDs appear in the comma-separated SelectedIDs passed by
            // the selection constructor.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyTransactionTypes.IDFieldName);
        }

        /// <summary>
        /// Saves filter and sort under the keys Init reads (MDI mode saves both, dialog mode only
        /// the sort under "/Selection"), saves grid style and form options, then raises
        /// GetTransactionTypesID.
        /// </summary>
        private void FormTransactionTypes_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            OnGetTransactionTypesID(new GetTransactionTypesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Keeps the new filter XML so it is saved on close, rebuilds the WHERE clause, reloads,
        /// and returns the new table to the grid in e.pDatatable.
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


        /// <summary>
        /// Cancels the grid's own insert and opens the update form for a new record instead (action
        /// 0).
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called for each row of a delete; the progress bar is started only on the call where
        /// IsProgressStart is set, sized to the number of marked rows.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // Deletes through the business object by the row's ID; on failure the progress is
            // finished and Cancel stops the grid's delete, otherwise the progress bar advances.
            if (!MyTransactionTypes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyTransactionTypes.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's own editing and opens the update form on the current record (action
        /// 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs as a comma-separated list of the selected rows' IDs; e.g. rows with
        /// IDs 4 and 9 give "4,9", and SelectedID holds the last one, 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyTransactionTypes.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyTransactionTypes.IDFieldName].ToString());
                }

            
            // With nothing selected the grid alerts the user and the form stays open; otherwise
            // OKClicked is set before Close so FormClosing reports the choice as confirmed.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                OKClicked = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens FormTransactionTypesUpdate modally for a new record (0) or the current record (1);
        /// action 2 does nothing.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) return;

            int rowIndex = dataTreeGridView1.GetGridViewColIndex();
            int colIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;

            // Only for updates is the ID read from the grid's current row; for inserts 0 is passed
            // and the new ID comes back from the update form.
            if (pUpdateAction > 0)
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyTransactionTypes.IDFieldName].ToString());

            FormTransactionTypesUpdate FormUpdate = new FormTransactionTypesUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface);
            FormUpdate.Owner = this;
            if (FormUpdate.ShowDialog() == DialogResult.OK)                
            {
                ID = FormUpdate.ID;

                // A new record first gets an empty row holding only its ID, so the synchronisation
                // below has a row to fill from the view.
                if (pUpdateAction == 0)
                {
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyTransactionTypes.IDFieldName] = FormUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                // Reloads that one record from the view into the grid's source table, then finds
                // it in the grid by ID and moves the cursor to it.
                MyTransactionTypes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyTransactionTypes.ViewName, MyTransactionTypes.IDFieldName, ID);
                colIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyTransactionTypes.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(rowIndex, colIndex);

                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// The menu items and toolbar buttons below all forward to the same grid methods, so either
        /// route gives the same behaviour.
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

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        /// <summary>
        /// Reads the chosen import file into a table, writes its rows through a separate
        /// TransactionTypes object, then merges the results into the grid and shows a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            System.Data.DataTable ImportedResultsDataTable = new System.Data.DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.TransactionTypes ImportObject = new OA_BusinessObject.TransactionTypes();


            bool succ_list = true;
            bool succ_saveCzk = true;

            // File type and path come from the grid; a read failure is reported from the import
            // object's own error text, not the database error list.
            succ_list = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType,
                                                     dataTreeGridView1.ImportFilePathAndName, "", true);
            if (succ_list)
                succ_saveCzk = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (!succ_list)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                                                 MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!succ_saveCzk)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor", true);
                return;
            }

            // The result form opens non-modally, owned by the parent form returned by
            // GetParentForm, only when the grid synchronisation reports success.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedResultsDataTable, ref dataTreeGridView1, MyTransactionTypes.IDFieldName))
            {
                VELVETRO.FormFormImportResult MyFormImportResult =
                    new VELVETRO.FormFormImportResult(ImportedResultsDataTable, MyORIS_Interface, dataTreeGridView1, MyTransactionTypes.IDFieldName,
                                                     e.InsertImportedRecords, "", "");

                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);

                MyFormImportResult.Show();
            }
        }

        /// <summary>
        /// Returns false only when required columns are missing; individual row failures do not
        /// change the return value but are recorded in the added result columns.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable,
            bool InsertImportedRecords, OA_BusinessObject.TransactionTypes ImportObject)
        {

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            int RowCount = ImportedDataTable.Rows.Count;
            if (RowCount == 0)
                return true; //return, nie je co spracovavat


            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool ReturnValue = true;
            int LocRowIndex = 0;
            
            // These four columns carry the per-row outcome to the grid synchronisation and the
            // result form.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked succeeded only after all three steps
                // pass; && skips Update when loading or filling fails.
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(LocRowIndex);
                LocRowIndex++;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportObject) &&
                    ImportObject.Update())
                {
                    // The ID assigned by Update is written back into the row so inserted records
                    // can be matched in the grid.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Copies the most recent database error into the row, then clears the error
                    // table; without the clear, fillPropertiesFromImportRow would fail every later
                    // row because it checks ErrorsCount.
                    int LocErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LocErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LocErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LocErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LocErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();
            return ReturnValue;
        }

        /// <summary>
        /// In insert mode prepares a new record; otherwise loads the existing record whose ID is in
        /// the row, failing when it cannot be found.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords,
                                        OA_BusinessObject.TransactionTypes ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }
            
            return true;
        }
        /// <summary>
        /// Requires the ID column, "Name" and "Comment" in both insert and update mode; only the
        /// first missing column is reported before returning false.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords,
                                    OA_BusinessObject.TransactionTypes ImportObject)
        {
            foreach (string ColumnName in new string[] { ImportObject.IDFieldName, "Name", "Comment" })
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName, "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        private bool fillPropertiesFromImportRow(System.Data.DataRow row, OA_BusinessObject.TransactionTypes ImportObject)
        {
            // The ID cell must be non-empty even in insert mode; the reported row number is
            // 1-based, so the first data row is row 1.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                                ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            ImportObject.Name = row["Name"].ToString().Trim();
            ImportObject.Comment = row["Comment"].ToString().Trim();

            // Fails when any error is queued in the database, not only errors raised by this row.
            return ActiveDatabase.ErrorsCount() > 0 ? false : true;
        }

        /// <summary>
        /// KeyPreview lets the form see keys first; in MDI mode keys are left to the grid.
        /// </summary>
        private void FormTransactionTypes_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes and Return acts as Choose only when DetectFocusOnFormControll allows
            // it, and Return only when the Choose button is shown.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) this.Close();

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
        }


        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Stored so FormTransactionTypes_FormClosing saves the latest sort.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved at once; other styles are saved on close.
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles IDs returned by another form: "-1" asks for a full refresh, otherwise the listed
        /// records are reloaded and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh is sent through Invoke so it runs on the grid's own thread.
                if (this.dataTreeGridView1.InvokeRequired)
                    this.dataTreeGridView1.Invoke(new MethodInvoker(delegate { this.dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            // Only entries that parse as integers reach the IN list; e.g. "3, x,7" gives "IN
            // (3,7)".
            List<string> SafeIDs = new List<string>();
            foreach (string Value in e.ReturnValue.Split(new char[] { ',' }))
            {
                int LocID;
                if (int.TryParse(Value.Trim(), out LocID))
                    SafeIDs.Add(LocID.ToString());
            }

            OA_BusinessObject.TransactionTypes ForSyncronization = new OA_BusinessObject.TransactionTypes();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")", "", 0);
            // ShowErrorMessage returning true stops before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor", true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
                return;

            // Each raw returned value is merged from TMPDataTable into the grid's source table on
            // the grid's thread, then the grid is redrawn.
            if (this.dataTreeGridView1.InvokeRequired)
                this.dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    System.Data.DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable,
                                ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    this.dataTreeGridView1.Refresh();
                }));
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, like clicking the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Ends the progress bar started in dataTreeGridView1_BeforeStartDelete once the whole
        /// delete has finished.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the table, helper tools, business object and grid after closing; FormClosing
        /// has already used them to save settings.
        /// </summary>
        private void FormTransactionTypes_FormClosed(object sender, FormClosedEventArgs e)
        {

            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            MyTransactionTypes.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

        #endregion OA_Variability

    }
}
