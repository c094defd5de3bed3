using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormWriteOffOperations : Form, VELVETRO.TranslateMDI
    {

        /// <summary>
        /// Raised once from FormWriteOffOperations_FormClosing with SelectedIDs and OKClicked. A
        /// caller that opened the form as a picker subscribes here to learn what was chosen.
        /// </summary>
        public event GetWriteOffOperationsIDEventHandler GetWriteOffOperationsID;

        /// <summary>
        /// Raises GetWriteOffOperationsID only when there is at least one subscriber.
        /// </summary>
        protected virtual void OnGetWriteOffOperationsID(GetWriteOffOperationsIDEventArgs e)
        {
            if (GetWriteOffOperationsID != null)
            {
                GetWriteOffOperationsID(this, e);
            }
        }

        /// <summary>
        /// Passed unchanged to SetDataSourse together with the tool strips and the Tools menu.
        /// </summary>
        string TaskMenuGUID = "73719d41-55a3-4a70-9b15-a9b0517d1092";

        /// <summary>
        /// Two comma-separated column lists: index 0 for the header table and index 1 for the line
        /// table. Import back-translates file columns with them, CheckImportDataSetColumns requires
        /// the file to have exactly as many tables as there are entries (two), and export and the
        /// import result form receive the same array.
        /// </summary>
        string[] ColumnNamesForImport = new string[2] {
            "OA_TransactionsID,Document date,Comment,Document number,Cost centre,Has entries,Has entries,Status",
            "OA_TransactionsID,OA_ManagerialEntriesID,OA_ItemsID,Unit,Quantity,Quantity in register unit,Cost centre,Item write-off expense account,Comment,Cost unit"
        };

        /// <summary>
        /// FilterXML holds the filter definition the grid builds, and Filter holds the WHERE text
        /// that GetWHERE_From_FilterXML derives from it. SORT_String is the sort expression. All
        /// three feed every reload, so they must be updated together.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        /// <summary>
        /// Helper instances for settings, messages and value conversion.
        /// FormWriteOffOperations_FormClosed disposes them.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// The instance used for the list: ListFillData, IDFieldName, ViewName, Delete and
        /// single-row sync. Import, export, copy and paste each create their own WriteOffOperation
        /// instead.
        /// </summary>
        OA_BusinessObject.WriteOffOperation MyWriteOffOperation = new OA_BusinessObject.WriteOffOperation();
        private DataBase ActiveDatabase;
        System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which of DBConnection or DBCeConnection the constructors store. The other one
        /// stays null.
        /// </summary>
        bool isDBCompactEdition;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        string DBName;
        bool ShowChooseButton;

        /// <summary>
        /// Chooses the layout in Init, the settings keys for filter and sort, and whether KeyDown
        /// reacts at all.
        /// </summary>
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Filled by ListFillData in Init and by ListRefresh in RefreshGrid. The grid gets it
        /// through SetDataSourse or through e.pDatatable.
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// SelectedIDs is a comma-joined ID list, used both as input (rows to preselect on Load)
        /// and as output (rows chosen with the Choose button). SelectedID keeps only the last ID
        /// that buttonOK_Click reads.
        /// </summary>
        public int SelectedID = 0;
        public string SelectedIDs = "";
        /// <summary>
        /// Set to true only in buttonOK_Click before Close. Every other way of closing reports
        /// false through the closing event.
        /// </summary>
        bool OKClicked = false;
        /// <summary>
        /// FistrQuesTionInPaste is set to true at the start of each paste, so the entries question
        /// is asked at most once for that paste. CreateEntriesInCasePaste keeps the answer and is
        /// reset to false after the paste loop.
        /// </summary>
        bool FistrQuesTionInPaste = false;
        bool CreateEntriesInCasePaste = false;

        /// <summary>
        /// Short constructor. SelectedIDs, Filter and SORT_String stay empty and ShowChooseButton
        /// stays false. A call with exactly these three arguments binds here rather than to the
        /// overload with optional parameters, because C# prefers the candidate that needs no
        /// defaults.
        /// </summary>
        public FormWriteOffOperations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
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
            // Must run before Init, which moves, resizes and hides the designer controls.
            InitializeComponent();
            // An exception in Init is logged into ActiveDatabase's error table instead of being
            // thrown, so the form is still created. The Load handler then shows those errors.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Selection-dialog constructor. pFilter_String is treated as filter XML, not WHERE text:
        /// Init copies it into FilterXML and converts it. An empty pSORT_String makes Init fall
        /// back to the stored selection sort.
        /// </summary>
        public FormWriteOffOperations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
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
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays out the form for its mode, turns on the grid features, settles filter and sort,
        /// loads the rows and binds them, then translates the form. The order matters: Filter and
        /// SORT_String must be final before ListFillData and SetDataSourse read them.
        /// </summary>
        void Init()
        {
            // As an MDI child the form has no Choose/Close buttons, and the grid fills the whole
            // client area.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
                
            }
            else
            {
                // UseWaitCursor plus DoEvents lets the wait cursor show before the slower load
                // starts. It is switched back at the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;
                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off first so that the strip widths used for placement below
                // stay at their designer sizes.
                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;
                // The three strips are placed side by side, each at the previous one's right edge.
                // With the designer widths, Tools starts at X 179 and Miscellaneous at 179 + 354 =
                // 533. The grid starts right under the Action strip.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the Choose button, the grid also takes the button row. With the
                    // designer values (button at Y 389 and 24 high, strip 25 high at Y 0), the
                    // height is 389 − 25 + 24 − 2 = 386, against 389 − 25 − 2 = 362 when the
                    // buttons stay.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }
            // Turns on every grid feature. The designer leaves the matching menu items and buttons
            // disabled, and they are passed to the grid in SetDataSourse below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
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
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                // The MDI list keeps its filter XML and sort per form name and database name
                // ("Name/DBName"). FormClosing writes them back under the same keys.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the caller's filter is the XML and is converted here. The sort
                // is read from the separate "Name/Selection"+DBName key only when the caller
                // passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }
            // A failed load only shows the errors. The grid is still bound below with whatever
            // DataTable holds.
            if (!MyWriteOffOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            //----DATATREE
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the data, the view name, the filter and sort state, and the strips
            // and Tools menu it manages.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyWriteOffOperation.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors collected during Init itself.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. The grid event handlers then
        /// pass the new table back through e.pDatatable. GC.Collect runs only when EnableLaunchGCC
        /// is the string "1".
        /// </summary>
        void RefreshGrid()
        {
            //Don't use "DataGridView.DataSource = null;" it cause metadate error in C/E
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyWriteOffOperation.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Part of the TranslateMDI contract. It stores LocRM, whose BaseName the delete handler
        /// uses when it reports a failure, so LocRM is set only once this has run from Init.
        /// </summary>
        public void TranslateMDIForm()
        {
            //---Translete and Restore...
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        /// <summary>
        /// Restores saved form options, shows errors left over from construction, focuses the inner
        /// grid, and selects the rows whose IDs came in through SelectedIDs.
        /// </summary>
        void FormWriteOffOperations_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyWriteOffOperation.IDFieldName);
        }
        /// <summary>
        /// Saves state under the same keys Init reads. The MDI list saves both filter and sort,
        /// while selection mode saves only the sort under its "Selection" key. Grid style and form
        /// options are saved next, and then the selection event is raised. Because this happens on
        /// closing, the event also fires when the form is closed without Choose, with OKClicked
        /// false.
        /// </summary>
        void FormWriteOffOperations_FormClosing(object sender, FormClosingEventArgs e)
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
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            OnGetWriteOffOperationsID(new GetWriteOffOperationsIDEventArgs(SelectedIDs, OKClicked));
        }
        //---GRID
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            // Stores the filter XML the grid just built, derives the WHERE text, reloads, and
            // hands the new table back to the grid.
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own insert and opens the edit form instead. The AddChild and
            // Duplicate flags are passed on.
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild, e.Duplicate);
        }
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Reloads with the current filter and sort and returns the table to the grid.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Deletes the database record behind grid row e.RowIndex, read from SourceDataTable.
            // On failure the delete is cancelled so the grid keeps the row, and the errors are
            // shown.
            if (!MyWriteOffOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyWriteOffOperation.IDFieldName].ToString()), ActiveDatabase))
            {
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }
        }
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // The grid's inline update is cancelled. Editing always goes through the separate
            // update form.
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false, false);
        }
        /// <summary>
        /// Builds SelectedIDs from the selected rows in selection order. Rows with IDs 5 and 9 give
        /// "5,9" and SelectedID 9. With nothing selected the grid shows its required-selection
        /// alarm and the form stays open. Otherwise the dialog closes with OK.
        /// </summary>
        void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowsIndeces = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowsIndeces != null && SelectedRowsIndeces.Length > 0)
            {
                for (int i = 0; i < SelectedRowsIndeces.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndeces[i]][MyWriteOffOperation.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowsIndeces[i]][MyWriteOffOperation.IDFieldName].ToString());
                }
            }
            if (SelectedRowsIndeces == null || SelectedRowsIndeces.Length == 0)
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
        void buttonClose_Click(object sender, EventArgs e)
        {
            // Close still runs FormClosing, which reports the previous SelectedIDs with OKClicked
            // false.
            this.Close();
        }
        /// <summary>
        /// Opens FormWriteOffOperationUpdate without blocking, owned by this form, and listens for
        /// its result in GetUpdateID. A Delete action returns at once. Any action numbered above
        /// ActionType_Insert, and any duplicate, needs the current row's ID. Without a current row
        /// (index −1) nothing opens. A plain insert passes ID 0.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                return;
            }
            int SelectedColNumb = dataTreeGridView1.GetGridViewColIndex();
            int SelectedRowNumb = dataTreeGridView1.GetGridViewRowIndex();
            int RecordID = 0;
            if (pUpdateAction > (int)GalmeBex.ActionTypeENUM.ActionType_Insert || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyWriteOffOperation.IDFieldName].ToString());
            }
            FormWriteOffOperationUpdate MyFormWriteOffOperationsUpdate = new FormWriteOffOperationUpdate(pUpdateAction, RecordID, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormWriteOffOperationsUpdate.GetWriteOffOperationUpdateID += new GetWriteOffOperationUpdateIDEventHandler(GetUpdateID);
            MyFormWriteOffOperationsUpdate.Owner = this;
            MyFormWriteOffOperationsUpdate.Show();
        }
        /// <summary>
        /// Runs when the update form reports back, and acts only if OK was clicked there. An insert
        /// first gets an empty row holding just the new ID. ListSynchronizeOneRecord then fills or
        /// refreshes that row from the view. The cursor moves to the record's row and keeps the
        /// previous column.
        /// </summary>
        void GetUpdateID(object selder, GetWriteOffOperationUpdateIDEventArgs e)
        {
            if (e.OKClicked == true)
            {
                int SelectedColNumb = dataTreeGridView1.GetGridViewColIndex();

                if (e.UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    DataRow MyNewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyNewRow[MyWriteOffOperation.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyNewRow);
                }
                MyWriteOffOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyWriteOffOperation.ViewName, MyWriteOffOperation.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                int NewRowNumber = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyWriteOffOperation.IDFieldName, e.IDValue, 0, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(SelectedColNumb, NewRowNumber);
                dataTreeGridView1.Focus();
            }
        }
        /// <summary>
        /// Each menu item below and its tool-strip twin call the same grid method, so both must be
        /// changed together.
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
            dataTreeGridView1.ShowFormImport("");
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("");
        }
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // One fresh WriteOffOperation is reused for every imported row. DetectCodeAndParent
            // resets it per row with AddNew or Get.
            System.Data.DataSet ImportedDataSet = new System.Data.DataSet();
            ImportData ImportDataObject = new ImportData();
            OA_BusinessObject.WriteOffOperation ImportObject = new OA_BusinessObject.WriteOffOperation();

            bool Result = true;
            bool Result1 = true;
            // A file read failure stops here, before any record is touched. A failed column check
            // is shown and stops as well.
            Result = ImportDataObject.ImportDataSet(MyDORVOTRO_Interface, ref ImportedDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);
            // Rows are processed only if the file was read.
            if (Result)
            {
                Result1 = ListImportData(ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!Result)
            {
                // A file read failure is reported from ImportDataObject's own description, not
                // from the database error table.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ImportDataObject.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!Result1)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            // Reloads from the database the records whose IDs ConcatenateIDs collects from the
            // header table, using its OA_ImportSucceeded column. The grid is then synchronised
            // with stored values rather than the file's.
            System.Data.DataTable AlteredTMPListFillDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN("
                + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(AlteredTMPListFillDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // After a successful sync, a non-modal result form lists each imported row's
                // outcome, using the same column lists.
                FormFormImportResult TMPFormFormImportResult = new FormFormImportResult(ImportedDataSet, MyDORVOTRO_Interface,
                    dataTreeGridView1, MyWriteOffOperation.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                TMPFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                TMPFormFormImportResult.Show();
                try
                {
                    // Moves the grid cursor to the first reloaded record.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        ImportObject.IDFieldName, AlteredTMPListFillDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true);
                }
                catch
                {
                    // In case if import file conaintas deleted records.
                }
            }
        }
        /// <summary>
        /// Imports every header row of table 0 with its lines from table 1, inserting or updating
        /// according to InsertImportedRecords. Each row records its own outcome in added result
        /// columns that the caller and the result form read.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, System.Data.DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.WriteOffOperation ImportObject)
        {
            // Column names are turned back into the internal names, so the lookups by name in the
            // checks and in fillPropertiesFromImportRow find them. Table 1 is translated only when
            // present, and a single-table file is then rejected by the table-count check.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }

            int RowCount = ImportedDataSet.Tables[0].Rows.Count;
            // An empty header table counts as success with nothing to do.
            if (RowCount == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Result = true;
            int ProgressPosition = 0;
            // The result columns must exist before the loop, because fillPropertiesFromImportRow
            // already writes OA_ImportErrorCode and OA_ImportErrorDescriprion when a header has no
            // lines.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));
            int ErrorIndex;
            foreach (System.Data.DataRow dr in ImportedDataSet.Tables[0].Rows)
            {
                // A row counts as failed until all three steps succeed.
                dr["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(ProgressPosition);
                ProgressPosition += 1;
                // Short-circuit order: load or create the record, fill it from the row, then save.
                // Update runs only if filling found no errors.
                if (DetectCodeAndParent(dr, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(dr, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // The saved ID is written back into the row, so ConcatenateIDs can find new
                    // records by their database ID afterwards.
                    dr[ImportObject.IDFieldName] = ImportObject.ID;
                    dr["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the latest error is copied onto the failed row. The error table is then
                    // cleared, so the next row's IsError check in fillPropertiesFromImportRow does
                    // not see this row's errors.
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        dr["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        dr["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        dr["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return Result;
        }
        /// <summary>
        /// Prepares the shared ImportObject for one row. In insert mode AddNew starts a new record.
        /// Otherwise Get loads the record whose ID is in the row's ID column, converted with
        /// GetIntValue. Returns false when either call fails.
        /// </summary>
        private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, OA_BusinessObject.WriteOffOperation ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The file must have exactly as many tables as ColumnNamesForImport, that is two. A file
        /// with only headers gives "Wrong number of tables [1]. Must be [2]". Each table is then
        /// checked for its key columns.
        /// </summary>
        private bool CheckImportDataSetColumns(System.Data.DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count.ToString() + "]. <T>Must be</T> ["
                    + ColumnNamesForImport.Length.ToString() + "].",
                MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "",
                OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                {
                    return false;
                }
            }
            return true;
        }
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords,
            int pTableNumber, string[] ColumnNamesForImport)
        {
            foreach (string ColumnName in pTableNumber == 0 ? new string[] { "OA_TransactionsID", "Has entries" } : new string[] { "OA_TransactionsID" })
            {
                // Each table must contain OA_TransactionsID, the key that joins lines to headers
                // and records to rows, and the header table "Has entries", which every header row
                // reads.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    // Stops at the first missing column, so only that column is named in error
                    // 51003.
                    ActiveDatabase.ErrorAdd(51003, "",
                        "<T>Following columns have to be in import file:</T> " + ColumnName, "",
                        OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// KeyPreview lets the form see keys before the grid. The MDI list ignores them. In dialog
        /// mode, Escape closes the form and Enter acts as Choose, but only when the Choose button
        /// is shown and DetectFocusOnFormControll accepts the focused control.
        /// </summary>
        private void FormWriteOffOperations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }
        //---GRID
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's new sort for later reloads, export, copy and the settings saved on
            // close.
            SORT_String = e.SortResult;
        }
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // The style is saved only when the grid reports it as new.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        /// <summary>
        /// A return value of "-1" asks for a full grid refresh. Any other value is a comma list of
        /// IDs whose rows are reloaded and merged into SourceDataTable. Both paths change the grid
        /// only through Invoke, that is when the event arrives on a thread other than the grid's.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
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
            // Get changed values from Data base
            OA_BusinessObject.WriteOffOperation ForSyncronization = new WriteOffOperation();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Fetches only the returned IDs. "12,15" becomes the filter "ID IN (12,15)" with the
            // real ID field name.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            // Stops without touching the grid when ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }
            //Syncronise DataTreeGrid
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    System.Data.DataTable TMPSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each ID's row is copied from TMPDataTable into the grid's source table.
                        // The cursor then goes to the first ID in the list, 12 in the example
                        // above.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.SetCurrentCellByID(MyDORVOTRO_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                }));
            }
        }
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A click on the main part of the split button only opens its drop-down.
            toolStripButtonDrillDown.ShowDropDown();
        }
        /// <summary>
        /// Replaces the grid's export. Records are loaded fresh from the database together with
        /// their lines, by the selected rows' IDs or else by the current Filter, in the current
        /// sort. Both tables of ListDataSet go to ExportDataSet with the import column lists.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            WriteOffOperation ForExport = new WriteOffOperation();
            string TMPFilter = Filter;
            if (e.ExportSelectedRecords)
            {
                TMPFilter = ForExport.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ForExport.IDFieldName) + ")";
            }
            System.Data.DataTable dt = new System.Data.DataTable();
            // Unlike the grid load, this call passes true, and the result is read from
            // ListDataSet, whose Tables[0] and Tables[1] are used below.
            if (!ForExport.ListFillData(ActiveDatabase, ref dt, 0, TMPFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            ExportData ExportDataObject = new ExportData();
            // For a visible-columns export, the header table follows the grid's column order and
            // visibility. The line table follows the stored style of the update form's line grid
            // and always keeps the ID, OA_ManagerialEntriesID and OA_ItemsID columns.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ForExport.ListDataSet.Tables[0], ForExport.IDFieldName, dataTreeGridView1.treeGridView1);
                string TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormWriteOffOperationUpdate/WriteOffOperation/MDI", MyDORVOTRO_Interface,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] MyColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                string[] MyNotVisibleColumn = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ForExport.ListDataSet.Tables[1],
                    ForExport.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, MyColumnsByDisplayIndex, MyNotVisibleColumn);
            }
            if (!ExportDataObject.ExportDataSet(MyDORVOTRO_Interface, ForExport.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true,
                e.AdddRelationHyperlins, ForExport.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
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
        /// Reloads the selected records with their lines (the same fill call as export) and puts
        /// the resulting DataSet on the clipboard under the format name "System.Data.DataSet".
        /// PasteFromClipboard finds it by that name, because GetDataPresent with a Type looks up
        /// the type's full name.
        /// </summary>
        private void CopyToClipboard()
        {
            System.Data.DataTable TMPDataTabel = new System.Data.DataTable();
            TMPDataTabel = dataTreeGridView1.GetDataTableBySelectedRows();
            WriteOffOperation ForCopy = new WriteOffOperation();
            string TMPFilter = Filter;
            TMPFilter = ForCopy.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TMPDataTabel, ForCopy.IDFieldName) + ")";
            System.Data.DataTable dt = new System.Data.DataTable();
            if (!ForCopy.ListFillData(ActiveDatabase, ref dt, 0, TMPFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            System.Data.DataSet dataSet = ForCopy.ListDataSet;

            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", dataSet));
        }
        private void PasteFromClipboard()
        {
            // An empty clipboard becomes an empty DataObject, so the format check below fails and
            // the paste ends quietly.
            System.Windows.Forms.IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet dataSet;
            if (iData.GetDataPresent(typeof(System.Data.DataSet)))
            {
                dataSet = (System.Data.DataSet)iData.GetData(typeof(System.Data.DataSet));
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, dataSet);
        }
        /// <summary>
        /// Inserts every pasted header row as a new record, with IsImport false: Status is not
        /// copied, and entry creation follows the paste question. Errors from all rows are
        /// collected and shown once at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, System.Data.DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            int RowCount = PastedDataSet.Tables[0].Rows.Count;
            if (RowCount == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int ProgressPosition = 0;

            OA_BusinessObject.WriteOffOperation ImportObject = new WriteOffOperation();

            // The column and the old row count let the cursor land after the loop on the first
            // appended row. With 40 rows before the paste, that is row 40.
            int SelectedColNumb = dataTreeGridView1.CurrentColumnIndex;
            int TMPSourceDataTableOldRows = dataTreeGridView1.SourceDataTable.Rows.Count;
            FistrQuesTionInPaste = true;
            // Clone copies only the error table's schema, giving an empty table to collect errors
            // in.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (System.Data.DataRow dr in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(ProgressPosition);
                ProgressPosition += 1;
                // The previous row's errors move into PasteErrors, and the live table is cleared.
                // fillPropertiesFromImportRow checks IsError, so without this step one bad row
                // would make every later row fail.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(dr, true, ImportObject) && fillPropertiesFromImportRow(dr, PastedDataSet, ImportObject, true, false) && ImportObject.Update())
                {
                    // A placeholder row with the new ID and document number is added, then
                    // ListSynchronizeOneRecord fills it from the view.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[ImportObject.IDFieldName] = ImportObject.ID;
                    NewRow["Document number"] = ImportObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(SelectedColNumb, TMPSourceDataTableOldRows);
            // The answer to the entries question is not carried over to the next paste.
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();
            // The last row's errors are added to the collection. The live table is then refilled
            // with all of them, so ShowErrorMessage shows every row's errors at once.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }
        /// <summary>
        /// Copies one header row and its lines into ImportObject, for import (IsImport true) and
        /// for paste (false). Returns false when any error was added, so the caller skips Update.
        /// Header fields are copied only for columns the header table contains.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataRow row, System.Data.DataSet ImportedDataSet,
            OA_BusinessObject.WriteOffOperation ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // An empty ID cell fails the row at once. The message gives the 1-based row
                // number, so the third row reads "Row number [3]".
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            DateTime TMPDateTime;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                if (DateTime.TryParse(row["Document date"].ToString(), out TMPDateTime))
                {
                    ImportObject.DocumentDate = TMPDateTime;
                }
                else
                {
                    // A date that will not parse only adds an error. The row goes on through the
                    // line handling and is then rejected by the IsError check below.
                    ActiveDatabase.ErrorAdd(0, "", "Document date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentre = row["Cost centre"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }
            // "Checked" marks which lines to keep. It is added to ItemsView when missing, and
            // every existing line is unmarked below.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(System.Boolean));
            }
            if (IsImport && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
            {
                ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
            }

            // Read before the lines are handled. On import it decides between creating and
            // clearing accounting entries.
            bool HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            int CurrentRowIndex;
            for (int iiii = 0; iiii < ImportObject.ItemsView.Rows.Count; iiii++)
            {
                ImportObject.ItemsView.Rows[iiii]["Checked"] = false;
            }
            //Table1
            if (InsertImportedRecords)
            {
                // New records find their lines through the row's OA_TransactionsID value from the
                // file. For a header without lines, an import logs warning 51195 on the row and
                // clears it from the error table, so the row can still be saved. A paste skips the
                // warning.
                System.Data.DataRow[] TMPDataRow1 = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                if (TMPDataRow1.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                // Each file line becomes a new marked ItemsView row. Each field is copied in its
                // own try, so a column missing from the file skips only that field. Quantity in
                // register unit is copied only when its GetDoubleValue result is nonzero, so zero
                // or blank leaves the line's default.
                for (int i = 0; i < TMPDataRow1.Length; i++)
                {
                    ImportObject.ItemsView.Rows.Add();
                    CurrentRowIndex = ImportObject.ItemsView.Rows.Count - 1;
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Checked"] = true;
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["OA_ItemsID"] = TMPDataRow1[i]["OA_ItemsID"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Quantity"] = TMPDataRow1[i]["Quantity"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Unit"] = TMPDataRow1[i]["Unit"];
                    }
                    catch { };
                    try
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow1[i]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[CurrentRowIndex]["Quantity in register unit"] = TMPDataRow1[i]["Quantity in register unit"];
                        }
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Cost centre"] = TMPDataRow1[i]["Cost centre"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Item write-off expense account"] = TMPDataRow1[i]["Item write-off expense account"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Comment"] = TMPDataRow1[i]["Comment"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Cost unit"] = TMPDataRow1[i]["Cost unit"];
                    }
                    catch { };
                }
            }
            else
            {
                // Existing records find their lines by the loaded record's ID, which Get took from
                // this same row.
                System.Data.DataRow[] TMPDataRow1 = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                if (TMPDataRow1.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.",
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (int i = 0; i < TMPDataRow1.Length; i++)
                {
                    int OA_ManagerialEntriesID = MyDORVOTRO_Tools.GetIntValue(TMPDataRow1[i]["OA_ManagerialEntriesID"].ToString());
                    // A file line updates the existing line with the same OA_ManagerialEntriesID.
                    // A line whose ID is not found (−1) is appended instead, for example one with
                    // ID 0.
                    CurrentRowIndex = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString());
                    if (CurrentRowIndex == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        CurrentRowIndex = ImportObject.ItemsView.Rows.Count - 1;
                    }
                    ImportObject.ItemsView.Rows[CurrentRowIndex]["Checked"] = true;
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["OA_TransactionsID"] = TMPDataRow1[i]["OA_TransactionsID"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["OA_ItemsID"] = TMPDataRow1[i]["OA_ItemsID"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["OA_StockUnitsID"] = TMPDataRow1[i]["OA_StockUnitsID"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Quantity"] = TMPDataRow1[i]["Quantity"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Unit"] = TMPDataRow1[i]["Unit"];
                    }
                    catch { };
                    try
                    {

                        if (MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow1[i]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[CurrentRowIndex]["Quantity in register unit"] = TMPDataRow1[i]["Quantity in register unit"];
                        }
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Cost centre"] = TMPDataRow1[i]["Cost centre"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Item write-off expense account"] = TMPDataRow1[i]["Item write-off expense account"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Comment"] = TMPDataRow1[i]["Comment"];
                    }
                    catch { };
                    try
                    {
                        ImportObject.ItemsView.Rows[CurrentRowIndex]["Cost unit"] = TMPDataRow1[i]["Cost unit"];
                    }
                    catch { };
                }
            }
            // Lines still unmarked were not in the file and are deleted. A record with three lines
            // updated from a file listing two keeps two. AcceptChanges then removes the deleted
            // rows from ItemsView.
            for (int k = 0; k < ImportObject.ItemsView.Rows.Count; k++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[k]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[k].Delete();
                }
            }
            ImportObject.ItemsView.AcceptChanges();
            // Any error from this row, including a bad date, stops it before entries are built and
            // before Update.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (IsImport)
            {

                // On import, the row's "Has entries" value decides whether accounting entries are
                // built or cleared.
                if (HasEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // Paste only. A record with ReflectInformationInEntries gets entries. Otherwise the
                // question is asked once per paste. If the user chose not to see it again, the
                // stored "Always create accounting entries" setting decides instead.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        bool DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormWriteOffOperationUpdate-CreateEntries", "False", MyDORVOTRO_Interface, true));
                        if (!DoNotShowThisMessage)
                        {
                            FormManagerialEntryQuestion TMPQuesF = new FormManagerialEntryQuestion("FormWriteOffOperationUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            // Only DialogResult.OK turns entry creation on. Any other result
                            // leaves CreateEntriesInCasePaste false for the rest of this paste.
                            System.Windows.Forms.DialogResult TMPRQuesF = TMPQuesF.ShowDialog();
                            if (TMPRQuesF == System.Windows.Forms.DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            // The second setting key, with the "Always create accounting entries."
                            // suffix, holds the remembered answer.
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormWriteOffOperationUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                        }

                    }
                    FistrQuesTionInPaste = false;
                }
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }
            // Also catches errors raised while building the entries.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }
        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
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
        /// Needs a current row, and does nothing at index −1. It opens the binary documents dialog
        /// modally for that record's ID, then resyncs the row so the grid shows the changes made
        /// there.
        /// </summary>
        private void ShowAttach()
        {
            int RecordID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyWriteOffOperation.IDFieldName].ToString());
            FormBinaryDocuments AttachForm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, RecordID);
            AttachForm.ShowDialog();
            MyWriteOffOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyWriteOffOperation.ViewName, MyWriteOffOperation.IDFieldName, RecordID);
        }
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            // Cancels the grid's own log window. A negative e.RowIndex leaves the ID at 0,
            // otherwise the row's OA_TransactionsID is used. The log form opens without blocking,
            // owned by the parent form, and sends restore requests to EventMaintRestoreLog.
            e.Cancel = true;
            int CurrentRecordID = 0;
            if (e.RowIndex >= 0)//If show log from Drop Down button then flag = -1 ForAddLines It's needs for GetCurrentRecordID inside function.
            {
                CurrentRecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions",
                CurrentRecordID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            // JaldaDorTools does the restore and reports the restored record's ID through
            // AfterRestoreLog.
            JaldaDorTools Restore = new JaldaDorTools();
            // The handler is attached before the restore call, so an ID reported during
            // RestoreOperationFromLog reaches GetRestoredRecord.
            Restore.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            Restore.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "WriteOffOperation");
        }
        /// <summary>
        /// Puts the restored record back into the grid the same way an insert does: an empty row
        /// with the ID, a sync from the view, then the cursor on that row with the previous column
        /// kept.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int SelectedColNumb = dataTreeGridView1.GetGridViewColIndex();
            System.Data.DataRow MyNewRow = dataTreeGridView1.SourceDataTable.NewRow();
            MyNewRow[MyWriteOffOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(MyNewRow);
            MyWriteOffOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyWriteOffOperation.ViewName, MyWriteOffOperation.IDFieldName, 
                e.IDValue);
            int NewRowNumber = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyWriteOffOperation.IDFieldName, e.IDValue.ToString(), 0, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(SelectedColNumb, NewRowNumber);
            dataTreeGridView1.Focus();
        }
        private void FormWriteOffOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            //-----Don't use "dataTreeGridView1.SourceDataTable = null;" due to data set cleans.
            DataTable = null;
            // Runs after FormClosing has already saved settings and grid style. Only then are the
            // helpers, the list object and the grid disposed. GC.Collect runs only when
            // EnableLaunchGCC is "1".
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyWriteOffOperation.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
