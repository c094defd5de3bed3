/*
 * Shows budget records in a tree grid, either as an MDI child or as a picker dialog, and routes
 * the grid's events to the Budget business object. The constructors store the mode and connection,
 * then Init picks the filter and sort, loads rows through ListFillData and binds them with
 * SetDataSourse. Insert and update are cancelled in the grid and sent to FormBudgetUpdate, after
 * which the edited row is reloaded from the database; deletes call Budget.Delete one row at a
 * time. Import and paste share DetectCodeAndParent and fillPropertiesFromImportRow to turn a table
 * row into a saved Budget. On closing, the filter and sort are saved and GetBudgetID reports the
 * chosen IDs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{   
    public partial class FormBudget : Form, TranslateMDI
    {   
        /// <summary>
        /// Raised from FormBudget_FormClosing with SelectedIDs and OKClicked, so a caller using the
        /// form as a picker can tell whether Choose was pressed.
        /// </summary>
        public event GetBudgetIDEventHandler GetBudgetID;
        protected virtual void OnGetBudgetID(GetBudgetIDEventArgs e)
        {
            // The event is raised on every close, so the handler list is checked before it is
            // called.
            if (GetBudgetID != null)
            {
                GetBudgetID(this, e);
            }
        }

        /// <summary>
        /// Handed to SetDataSourse as its last argument, together with the tool strips and the
        /// Tools menu.
        /// </summary>
        string TaskMenuGUID = "CA3A599A-722F-408C-AC6F-DB85BB3D8EEF";

        /// <summary>
        /// Column headers for import. ListImportData back-translates the imported headers against
        /// this list before checking them, and FormFormImportResult receives it too.
        /// </summary>
        string ColumnNamesForImport = "OA_BudgetID,Source of financing,Comment,Name,Close,Diapazon start date,Diapazon end date,Currency,Split criteria";
        /// <summary>
        /// FilterXML is the filter in the XML form the grid uses; Filter holds the WHERE text
        /// derived from it by GetWHERE_From_FilterXML. Init and AfterConstructFilter keep the two
        /// in step.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";

        string Filter = "";
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Shared Budget instance used for ViewName, IDFieldName, listing and deleting. Import,
        /// paste, copy and external synchronization create their own Budget objects instead.
        /// </summary>
        OA_BusinessObject.Budget MyBudget = new OA_BusinessObject.Budget();
        /// <summary>
        /// Filled by ListFillData in Init and replaced by RefreshGrid. The grid receives it back
        /// through the pDatatable property of the event args.
        /// </summary>
        DataTable DataTable = new DataTable();
        string DBName;
        OA_BusinessObject.DataBase ActiveDatabase;
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connection fields below gets set; the other stays null.
        /// </summary>
        bool isDBCompactEdition;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Comma-separated ID list. As input it marks the rows to preselect in FormBudget_Load; as
        /// output it is rebuilt by buttonOK_Click.
        /// </summary>
        public string SelectedIDs = "";
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Holds the ID of the last row visited by the selection loop in buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only by buttonOK_Click after a non-empty selection, and passed to GetBudgetID on
        /// close.
        /// </summary>
        bool OKClicked;
        /// <summary>
        /// Display text for SplitPeiodTypeENUM values 0 to 7. Init fills it with enum names,
        /// FormBudget_Load translates them, and CellFormatting indexes it by the stored integer.
        /// </summary>
        string[] SplitPeiodType = new string[8];

        /// <summary>
        /// This constructor sets no preselection, filter or sort, and leaves ShowChooseButton
        /// false. In dialog mode, Init therefore hides both Choose and Close.
        /// </summary>
        public FormBudget(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else { DBConnection = pActiveDatabase.DBConnection; }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Init touches the designer controls, so it must run after InitializeComponent.
            InitializeComponent();

            // An exception from Init is recorded in the database error list instead of being
            // thrown, so the form is still created.
            try { Init(); }
            catch(Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// pFilter_String is filter XML, not WHERE text: Init copies it into FilterXML and derives
        /// Filter from it.
        /// </summary>
        public FormBudget(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else { DBConnection = pActiveDatabase.DBConnection; }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            
            InitializeComponent();
            
            if (Owner == null) { ShowInTaskbar = true; }
            else { ShowInTaskbar = false; }

            try { Init(); }
            catch (Exception ex) { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Lays out controls for the show mode, enables grid features, chooses the filter and sort,
        /// loads the data, binds the grid and translates the form.
        /// </summary>
        void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode uses Cursor.Current. Dialog mode sets Application.UseWaitCursor and
                // calls DoEvents so the wait cursor appears before the load starts; both are reset
                // near the end of Init.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                // The three tool strips are hidden in the designer and are shown here only in
                // dialog mode.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Places the strips side by side from the left at the top, and starts the grid
                // just below the action strip.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // With the designer sizes (buttonOK at Y 389, height 24; action strip at Y 0,
                // height 25), the grid gets a height of 389 - 25 - 2 = 362 above the buttons.
                // Without the Choose button it gets 389 - 25 + 24 - 2 = 386, reaching the bottom
                // of the hidden buttons.
                if (!ShowChooseButton) { buttonOK.Visible = false; buttonClose.Visible = false; dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2; }
                else { dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2; }
            }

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
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            // MDI mode restores the filter and sort saved under the form name plus database name.
            // Dialog mode uses the constructor values and only falls back to a sort saved under a
            // separate "/Selection" key, so picker sorting is stored apart from MDI sorting.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") { SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true); }
            }

            // A failed load shows the collected errors but still binds the table.
            if (!MyBudget.ListFillData(ActiveDatabase, ref DataTable, 0, Filter)) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives FilterXML and SORT_String so it starts with the chosen filter and
            // sort. It also receives the Tools strip, the misc strip and the Tools menu.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBudget.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Cursor.Current = Cursors.Default; }
            else { Application.UseWaitCursor = false; }

            // These are untranslated enum names at this point; FormBudget_Load translates them.
            for (int i = 0; i < 8; i++)
            {SplitPeiodType[i] = ((SplitPeiodTypeENUM)i).ToString();}

            // Shows any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Drops the current table reference, forces a collection when EnableLaunchGCC is "1", and
        /// refills through ListRefresh with the current Filter and SORT_String. The event handlers
        /// that call this pass DataTable back to the grid.
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }

            MyBudget.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        public void TranslateMDIForm()
        {
            // LocRM is kept because BeforeStartDelete uses LocRM.BaseName when it reports errors.
            // Init calls this method, so LocRM is set before any delete can happen.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, MyDORVOTRO_Interface,null);
        }

        private void FormBudget_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); }

            // Focuses the inner grid, then marks the rows whose IDs appear in SelectedIDs.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBudget.IDFieldName);
        
            // Translates the split period names using the VELVETRO assembly's resources.
            // CellFormatting shows these strings.
            for (int i = 0; i < 8; i++)
            {SplitPeiodType[i] = MyVELVETRO_Tools.TranslateString(SplitPeiodType[i], typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface);}
        }

        private void FormBudget_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes the filter and sort under the same keys Init reads. Dialog mode saves only
            // the sort, under the "/Selection" key.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) 
            { 
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else { MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface); }
            
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Raised last so subscribers see the final SelectedIDs and OKClicked values.
            OnGetBudgetID(new GetBudgetIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Runs after the user builds a new filter. It stores the XML, derives the WHERE text,
        /// reloads the data and returns the new table through e.pDatatable.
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

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own insert; action 0 opens FormBudgetUpdate for a new record.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);                
        }

        /// <summary>
        /// Gives the grid a freshly loaded table that uses the current Filter and SORT_String.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Progress starts only when e.IsProgressStart is set. Each call deletes the Budget whose
        /// ID is in row e.RowIndex of SourceDataTable. On failure, progress ends, the grid's delete
        /// is cancelled and the errors are shown. AfterEndDelete ends the progress when the delete
        /// finishes.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) { MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, ""); }
            // int.Parse throws if the ID cell is not an integer string.
            if (!MyBudget.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBudget.IDFieldName].ToString()), ActiveDatabase))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;    
               MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            // Action 1 edits the record at the grid's current row.
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Joins the ID of each selected row with commas: selected rows with IDs 4 and 9 give
        /// SelectedIDs "4,9" and SelectedID 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyBudget.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyBudget.IDFieldName].ToString());
                }
            }

            // With no selection the grid raises its alarm and the form stays open; SelectedIDs
            // stays "" after the reset above.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0) { dataTreeGridView1.AlarmIsReaqired(); return; }

            OKClicked = true;
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// pUpdateAction 0 creates a record (ChainID 0) and 1 edits the current row; 2 returns at
        /// once. The AddChild argument is not read in this method.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) { return; }

            // Saves the column position so the cursor can be restored after the edit form closes.
            int CurColumn = dataTreeGridView1.GetGridViewColIndex();
            int CurRow = dataTreeGridView1.GetGridViewRowIndex();
            int ChainID = 0;
            // For edits, the ID comes from SourceDataTable at CurrentRowIndex.
            if (pUpdateAction > 0) { ChainID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBudget.IDFieldName].ToString()); }

            FormBudgetUpdate fo = new FormBudgetUpdate(pUpdateAction, ChainID, ActiveDatabase, MyDORVOTRO_Interface);
            fo.Owner = this;

            // Only an OK result changes the grid; a cancel leaves it untouched.
            if (fo.ShowDialog() == DialogResult.OK)
            {
                ChainID = fo.ID;

                if (pUpdateAction == 0)
                {
                    // A new record first gets a row that holds only its ID, so
                    // ListSynchronizeOneRecord can fill the remaining columns from ViewName.
                    DataRow newDR = dataTreeGridView1.SourceDataTable.NewRow();
                    newDR[MyBudget.IDFieldName] = fo.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDR);
                }
                MyBudget.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBudget.ViewName, MyBudget.IDFieldName, ChainID);

                // Finds the row again by ID, because it may sit at a different position after the
                // synchronization.
                CurRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBudget.IDFieldName, ChainID.ToString(), 0, false);

                dataTreeGridView1.SetCursor(CurColumn, CurRow);

                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Each menu item and its matching toolbar button call the same grid method.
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

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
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
        /// Works only in dialog mode; KeyPreview, set in the designer, lets the form see keys
        /// before its controls. Escape closes the form, and Return acts as Choose when that button
        /// is shown, but only while DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormBudget_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { Close(); }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The sort text from the grid is kept for RefreshGrid and saved in FormClosing.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A new style is saved right away; FormClosing saves the style again in any case.
            if (e.IsStyleNew) { dataTreeGridView1.SaveGridStyle(); }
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
        /// A ReturnValue of "-1" asks for a full grid refresh. Any other value is a comma-separated
        /// ID list: "3,7" loads the rows where IDFieldName IN (3,7) and merges each one into the
        /// grid's table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
            if (dataTreeGridView1.InvokeRequired)
            {dataTreeGridView1.Invoke((MethodInvoker) delegate { dataTreeGridView1.RefreshGrid(); });}
            return;
            }

            OA_BusinessObject.Budget ForSyncronization = new OA_BusinessObject.Budget();
            DataTable TMPDataTable = new DataTable();
            // Stops if loading the changed rows produced errors, after those errors are shown.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")"); if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName)) { return; }
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) { return; }

            // The merge into the grid's table is marshalled onto the grid's thread through Invoke.
            if (dataTreeGridView1.InvokeRequired)
            {dataTreeGridView1.Invoke((MethodInvoker)delegate
            {
                DataTable DTGV = dataTreeGridView1.SourceDataTable;
                // SynchronizeDataTableOneRecord copies the row for each ID from TMPDataTable into
                // the grid's table; Refresh then repaints.
                for (int i = 0; i < ReturnValues.Length; i++) { MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DTGV, ForSyncronization.IDFieldName, ReturnValues[i]); }
                dataTreeGridView1.Refresh();
            });}
        }

        /// <summary>
        /// A file read failure or a failed column check shows its error and stops. Rows that
        /// imported are synchronized into the grid.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Reads the file into ImportResults, saves each row, then reloads the saved rows and
            // merges them into the grid.
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportResults = new DataTable();

            VELVETRO.ImportData ImportInstance = new VELVETRO.ImportData();
            // This local shadows the MyBudget field. ListImportData saves through it, while the
            // result form below reads this.MyBudget explicitly.
            OA_BusinessObject.Budget MyBudget = new OA_BusinessObject.Budget();

            bool ImportRes = true;
            bool ImportRes2 = true;

            ImportRes = ImportInstance.ImportDataTable(MyDORVOTRO_Interface, ref ImportResults, e.ImportType, e.ImportFilePathAndName);
            if (ImportRes)
            {
                ImportRes2 = ListImportData(ActiveDatabase, ImportResults, e.InsertImportedRecords, MyBudget);
            }

            Cursor.Current = Cursors.Default;

            if (!ImportRes)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", ImportInstance.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ImportRes2) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }

            // Builds an IN list from ImportResults using the ID column and the OA_ImportSucceeded
            // column, then reloads those rows from the database.
            DataTable ImportedDBRows = MyBudget.GetDataTable(ActiveDatabase, 0, MyBudget.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportResults, MyBudget.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDBRows, ref dataTreeGridView1, MyBudget.IDFieldName))
            {
                // The result window is shown without blocking and is owned by the parent form.
                FormFormImportResult Fo = new FormFormImportResult(ImportResults, MyDORVOTRO_Interface, dataTreeGridView1, this.MyBudget.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                Fo.Owner = MyVELVETRO_Tools.GetParentForm(this);
                Fo.Show();
                // Moves the cursor to the first imported row. The catch absorbs the exception from
                // Rows[0] when no rows came back.
                try { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBudget.IDFieldName, ImportedDBRows.Rows[0][MyBudget.IDFieldName].ToString(), -1, true); }
                catch { }
            }
        }

        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.Budget ImportObject)
        {
            // Translates the headers back first, so a file with translated headers still passes
            // the column check.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) { return false; }

            int TotalRowsCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success and adds no result columns.
            if (TotalRowsCount == 0) { return true; }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ProcessOK = true;

            int RowCounter = 0;

            // Result columns are added after the check. Each row's OA_ImportSucceeded starts false
            // and is set true only after a successful save.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(RowCounter); RowCounter = RowCounter + 1;

                // The steps run in order — create or load, fill, save — and the first failure
                // skips the rest.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    // Writes the saved ID back into the row, so inserted rows carry their new IDs
                    // for the reload in the import handler.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Keeps only the last error for the row, then clears the error table.
                    // fillPropertiesFromImportRow fails whenever any error is present, so errors
                    // left over would fail every row after this one.
                    int LastErrorRowIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorRowIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorRowIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorRowIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorRowIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return ProcessOK;
        }

        /// <summary>
        /// Insert mode starts a new record with AddNew; update mode loads the existing record by
        /// the row's ID. A false return leaves the error for the caller to read.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.Budget ImportObject)
        {
            if (InsertImportedRecords) { if (!ImportObject.AddNew(ActiveDatabase)) { return false; } }
            else { if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) { return false; } }

            return true;
        }

        /// <summary>
        /// Only the ID column and Comment are required; all other import columns are optional in
        /// fillPropertiesFromImportRow.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.Budget ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Comment"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Comment</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            return true;
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the drill-down split button opens its drop-down, the same
            // as clicking the arrow.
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
        /// Reloads the selected rows from the database by ID with the current sort, rather than
        /// copying grid cells, and places a DataSet holding a copy of that table on the clipboard
        /// under the "System.Data.DataSet" format, which PasteFromClipboard reads.
        /// </summary>
        void CopyToClipboard()
        {
            DataTable SelectedData = new DataTable();
            SelectedData = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.Budget FillObject = new OA_BusinessObject.Budget();
            string TMPFilter = Filter;

            TMPFilter = FillObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedData, FillObject.IDFieldName) + ")";

            DataTable PseudoClipboardDataTable = new DataTable();
            if (!FillObject.ListFillData(ActiveDatabase, ref PseudoClipboardDataTable, 0, TMPFilter, SORT_String))
            {MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return;}
            DataSet PseudoClipboardDataSet = new DataSet { Tables = { PseudoClipboardDataTable.Copy() } };
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", PseudoClipboardDataSet));
        }

        void PasteFromClipboard()
        {
            // An empty DataObject stands in when the clipboard returns null, so the format check
            // fails and the method returns.
            IDataObject DataObject = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ClipboardDataSet;
            if (DataObject.GetDataPresent("System.Data.DataSet")) { ClipboardDataSet = (DataSet)DataObject.GetData("System.Data.DataSet"); }
            else { return; }

            // Only the first table of the pasted DataSet is used.
            DataTable ImportedDataTable = ClipboardDataSet.Tables[0];
            ListPasteData(ActiveDatabase, ImportedDataTable);
        }

        /// <summary>
        /// Every pasted row becomes a new record through AddNew. The row's ID value is only checked
        /// for presence, and the grid row is added with PasteObject.ID after the save.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int TotalRowsCount = PastedDataTable.Rows.Count;
            if (TotalRowsCount == 0) { return; }

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int RowCounter = 0;

            OA_BusinessObject.Budget PasteObject = new OA_BusinessObject.Budget();

            int SelectedColumIndex = dataTreeGridView1.CurrentColumnIndex;
            // The current row count is the index of the first pasted row: with 10 rows, the first
            // pasted row lands at index 10, where SetCurrentCell puts the cursor.
            int SelectedRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Before each row, earlier errors move into PasteErrors and the error table is
            // cleared, so fillPropertiesFromImportRow sees only that row's errors. At the end all
            // errors are merged back for one ShowErrorMessage call.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(RowCounter); RowCounter = RowCounter + 1;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Same order as import: create, fill, save, and stop at the first failure.
                if (DetectCodeAndParent(row, true, PasteObject))
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                        if (PasteObject.Update())
                        {
                            DataRow newDRGV = dataTreeGridView1.SourceDataTable.NewRow();
                            newDRGV[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(newDRGV);
                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                        }
            }

            dataTreeGridView1.SetCurrentCell(SelectedColumIndex, SelectedRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Requires a non-empty ID cell, then copies each optional column that exists, trimming the
        /// text. Row numbers in messages start at 1.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.Budget PasteObject)
        {
            if (row[PasteObject.IDFieldName].ToString() == "")
            { ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] " + "<T>Field value required!</T>" + " " + "<T>Row number</T>" + " " + "[" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor"); return false; }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name")) { PasteObject.Name = row["Name"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment")) { PasteObject.Comment = row["Comment"].ToString().Trim(); }
            // The "Close" text is converted with GetBooleanValue.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Close")) { PasteObject.Close = MyDORVOTRO_Tools.GetBooleanValue(row["Close"].ToString().Trim()); }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Source of financing")) { PasteObject.SourceOfFinancing = row["Source of financing"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Currency")) { PasteObject.Currency = row["Currency"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Split criteria")) 
            { 
                // The value must convert to a defined SplitPeiodTypeENUM member: "3" passes, while
                // "9" adds an error and returns false at once.
                if (!Enum.IsDefined(typeof(SplitPeiodTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["Split criteria"].ToString())))
                { ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Split criteria</T> [" + row["Split criteria"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2,3,4,5,6,7].", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties"); return false; }
                PasteObject.SplitCriteria = (SplitPeiodTypeENUM)MyDORVOTRO_Tools.GetIntValue(row["Split criteria"].ToString());
            }
            DateTime tmpDT;
            // A bad date adds an error but does not return, so both date columns are checked; the
            // ErrorsCount test below turns either error into a failure.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Diapazon start date"))
            { if (DateTime.TryParse(row["Diapazon start date"].ToString(), out tmpDT)) { PasteObject.PeriodStartDate = tmpDT; } 
            else { ActiveDatabase.ErrorAdd(0, "", "Diapazon start date" + "<T>Row number</T>" + " " + "[" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor"); } }

            DateTime tmpDT2; 
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Diapazon end date"))
            { if (DateTime.TryParse(row["Diapazon end date"].ToString(), out tmpDT2)) { PasteObject.PeriodEndDate = tmpDT2; }
            else { ActiveDatabase.ErrorAdd(0, "", "Diapazon end date" + "<T>Row number</T>" + " " + "[" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor"); } }

            // Fails on any error in ActiveDatabase, including errors added before this call, which
            // is why both callers clear the error table for each row.
            if (ActiveDatabase.ErrorsCount() > 0) { return false; }

            return true;
        }

        /// <summary>
        /// The grid's paste and copy requests use the same clipboard methods as the menu and
        /// toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress that BeforeStartDelete started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// FormClosing runs before this, so settings and the grid style are saved before the tools
        /// and grid are disposed.
        /// </summary>
        private void FormBudget_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyBudget.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
        }

        /// <summary>
        /// Maps the display row to its source row with GetTableIndex, greys out closed budgets, and
        /// shows Split criteria numbers as translated names. Any exception is swallowed so painting
        /// continues.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        { try
        {   int RowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
            DataRow TMPDataRow = dataTreeGridView1.SourceDataTable.Rows[RowIndex];
            // A bool cell converts to "True" through ToString, so this matches closed records.
            if (TMPDataRow["Close"].ToString() == "True") { e.CellStyle.ForeColor = Color.Gray; }
            //for Split criteria
            string ColName = ((DataGridView)dataTreeGridView1.treeGridView1).Columns[e.ColumnIndex].Name;

            int TMPInt;
            switch (ColName)
            {
                case "Split criteria":
                    TMPInt = MyDORVOTRO_Tools.GetIntValue(TMPDataRow["Split criteria"].ToString());
                    // Values outside 0 to 7 are shown unchanged.
                    if (TMPInt >= 0 && TMPInt < 8) { e.Value = SplitPeiodType[TMPInt]; }
                    break; 
                default: break;
            }
        } catch { }}
    }
}
