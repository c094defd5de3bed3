/*
 * Shows document records in a tree grid, either as an MDI child or as a selection dialog, and
 * carries out the grid's edit, copy, paste, import and export requests through the Documents
 * business object. The constructors store the database and connection and then call Init. Init
 * picks the filter and sort, fills DataTable with ListFillData and binds it to the grid with
 * SetDataSourse. The grid then raises Before/After events. Most handlers cancel the grid's default
 * action, do the work against the database, and pull single changed records back into the grid's
 * SourceDataTable by ID. Errors pile up in ActiveDatabase's error table and are shown through
 * ShowErrorMessage. On closing, the filter and sort are saved and GetDocumentsID reports the
 * chosen IDs.
 */
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormDocuments : Form, TranslateMDI
    {
        /// <summary>
        /// Raised only from FormDocuments_FormClosing, so subscribers hear about every close,
        /// whether by Choose, Close, Escape or the window frame; the OKClicked flag in the event
        /// args tells them which.
        /// </summary>
        public event GetDocumentsIDEventHandler GetDocumentsID;
        /// <summary>
        /// The null check means raising the event with no subscribers does nothing instead of
        /// throwing.
        /// </summary>
        protected virtual void OnGetDocumentsID(GetDocumentsIDEventArgs e)
        {
            if (GetDocumentsID != null)
            {
                GetDocumentsID(this, e);
            }
        }
        /// <summary>
        /// Fixed identifier string handed to dataTreeGridView1.SetDataSourse together with the tool
        /// strips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "98350FDB-7828-4474-8578-C8039D1A5938";

        /// <summary>
        /// Column lists by table index: entry 0 describes the documents table (Tables[0]) and entry
        /// 1 the linked persons table (Tables[1]). The import code back-translates headers with
        /// them and loops over their count in CheckImportDataSetColumns, and export and the import
        /// result form also receive them, so the order must match the table order.
        /// </summary>
        public string[] ColumnNamesForImport = { "OA_DocumentsID,Date,Number,Subject,Description,Document type,Term of validity from,Term of validity to,Comment",
                                                 "OA_DocumentsID,OA_DocumentLinkedPersonsID,Identity number"};

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private Documents MyDocuments = new Documents();
        /// <summary>
        /// List data for the grid. RefreshGrid replaces it and event handlers hand the new instance
        /// back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Part of the settings keys under which the current filter and sort are stored, so each
        /// database keeps its own.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        private bool isDBCompactEdition;
        /// <summary>
        /// Passed to nearly every helper call for settings, translation, progress display and error
        /// dialogs.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned, chosen by isDBCompactEdition.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// The first constructor never sets this, so it stays false there; in dialog mode that
        /// hides Choose and Close and disables Return-to-choose in FormDocuments_KeyDown.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// After Choose this holds the ID of the last entry in the selected row index list, not a
        /// count or the first ID.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Comma-separated IDs: on input they are the rows to preselect in FormDocuments_Load, and
        /// after Choose they are rebuilt from the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// FilterXML is the grid's filter definition that gets saved to settings; Filter is the
        /// WHERE text produced from it by GetWHERE_From_FilterXML and used for database queries.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Set only by buttonOK_Click after at least one row is selected; passed out through
        /// GetDocumentsID.
        /// </summary>
        private bool OKClicked = false;
        private bool FistrQuesTionInPaste;

        /// <summary>
        /// Constructor without preselection, filter or sort. InitializeComponent must run before
        /// Init because Init changes controls. Exceptions from Init are recorded in the database
        /// error list instead of being thrown, so the form is still created.
        /// </summary>
        public FormDocuments(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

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
                // The error is only stored here; FormDocuments_Load shows it when ErrorsCount() is
                // above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }
        /// <summary>
        /// Constructor that also takes preselected IDs, a filter and a sort. In dialog mode Init
        /// treats pFilter_String as filter XML, not as WHERE text.
        /// </summary>
        public FormDocuments(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
                                                OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "",
                                                string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            // Taskbar visibility follows whether an owner form is set at this point in
            // construction.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }
        /// <summary>
        /// Lays out the form for its show mode, enables all grid features, picks the filter and
        /// sort, loads the data and binds it to the grid. Every step after the layout depends on
        /// the controls created by InitializeComponent.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI mode only the current cursor changes. The dialog branch instead sets the
                // application-wide wait cursor and pumps messages so the cursor shows before the
                // slow load starts.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Clears the designer's 500x452 minimum so the MDI child can be sized freely; the
                // grid fills the client area instead of leaving room for the hidden buttons.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // The three tool strips are hidden in the designer and are shown only in dialog
                // mode.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // AutoSize is switched off first so the widths stay fixed, then the strips are
                // packed left to right on row 0. For example, an Action strip 156 wide at X=0 puts
                // Tools at X=156, and a Tools strip 322 wide puts Miscellaneous at X=478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts right below the Action strip.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // Without the Choose button, the grid stretches down over the button row. With the
                // designer values (buttonOK at Y=389, height 24, strip at Y=0, height 25), the
                // height is 389-0-25+24-2=386. With the buttons it is 389-25-2=362.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Turns on every grid feature; the grid decides from these which of the disabled
            // designer menu items and buttons it may use.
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
            dataTreeGridView1.EnableAttach = true;

            // MDI mode restores both the filter and the sort from settings under the key Name +
            // "/" + DBName. Dialog mode takes the filter from the constructor and loads the sort
            // only when none was passed, under a separate key. For a database named Main the keys
            // are "FormDocuments/Main" and "FormDocuments/SelectionMain", with no slash after
            // Selection.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // The constructor argument is stored as FilterXML, and Filter is then recomputed
                // as its WHERE form.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // A failed load shows the errors but does not stop Init; the grid is still bound to
            // whatever DataTable holds.
            if (MyDocuments.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0, false) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the loaded table and passes the view name, form name, saved filter and sort,
            // the tool strips and the Tools menu, so the grid can work with those items.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDocuments.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML,
                                                        SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Runs after binding, and also sets LocRM, which the delete handler later uses for
            // error display.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors still pending after loading and binding.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Reloads the list with the current Filter into a fresh DataTable. Callers must then pass
        /// DataTable to the grid through e.pDatatable, because the old instance is dropped here.
        /// Garbage collection is forced only when the database setting EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }

            MyDocuments.ListRefresh(ref DataTable, Filter, "", false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// TranslateMDI implementation. It translates the form's texts and keeps the returned
        /// resource manager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        /// <summary>
        /// Applies saved form options and shows errors left from construction. It then focuses the
        /// inner grid and selects the rows whose ID appears in SelectedIDs, matched on
        /// MyDocuments.IDFieldName.
        /// </summary>
        private void FormDocuments_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDocuments.IDFieldName);
        }
        /// <summary>
        /// Persists state before the form goes away. MDI mode saves both filter and sort, dialog
        /// mode only the sort under the Selection key, matching what Init reads. The grid style and
        /// form options are saved too, and GetDocumentsID is raised last so it carries the final
        /// SelectedIDs and OKClicked.
        /// </summary>
        private void FormDocuments_FormClosing(object sender, FormClosingEventArgs e)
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

            OnGetDocumentsID(new GetDocumentsIDEventArgs(SelectedIDs, OKClicked));
        }
        /// <summary>
        /// The grid built a new filter: keep its XML for saving, turn it into WHERE text, reload,
        /// and give the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }
        /// <summary>
        /// Cancels the grid's own insert and opens the edit dialog in add mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }
        /// <summary>
        /// The grid asked for a refresh, so the list is reloaded with the current Filter and the
        /// new table is handed back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Raised once per row being deleted. Progress starts on the flagged first call with the
        /// total row count, and each row is deleted in the database by the ID read from
        /// SourceDataTable at e.RowIndex. On failure the progress is closed, e.Cancel stops the
        /// grid's delete run and the errors are shown. dataTreeGridView1_AfterEndDelete closes the
        /// progress on the normal path.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (MyDocuments.Delete(int.Parse((dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDocuments.IDFieldName]).ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);

        }
        /// <summary>
        /// Cancels the grid's own editing and opens the edit dialog for the current row (action 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        /// <summary>
        /// Builds SelectedIDs from the selected rows in the order GetSelectedRowIndexes returns.
        /// For rows with IDs 7 and 12 the result is "7,12" and SelectedID ends as 12. With nothing
        /// selected the grid shows its required-value alarm and the form stays open. Otherwise
        /// OKClicked and DialogResult.OK are set before Close, so FormClosing reports the choice.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] rowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (rowIndexes != null && rowIndexes.Length > 0)
            {
                for (int r = 0; r < rowIndexes.Length; r++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[rowIndexes[r]][MyDocuments.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rowIndexes[r]][MyDocuments.IDFieldName].ToString());
                }
            }
            // An empty or null index list returns here, leaving OKClicked false and SelectedIDs
            // cleared to "".
            if (rowIndexes == null || rowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;

            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Opens FormDocumentsUpdate modally, with action 0 to add and 1 to edit the current row;
        /// action 2 returns at once. After OK, a new record gets a placeholder row holding only its
        /// ID, which ListSynchronizeOneRecord then fills from the view. The cursor returns to the
        /// remembered column on the record's row.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            // The column is remembered so the cursor keeps the same column after the dialog.
            int fColIndex = dataTreeGridView1.GetGridViewColIndex();
            int fRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Only edit mode reads an ID from the current row; add mode passes 0.
            if (pUpdateAction > 0)
            {
                ID = int.Parse((dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDocuments.IDFieldName]).ToString());
            }
            FormDocumentsUpdate MyForm = new FormDocumentsUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            MyForm.Owner = this;
            if (MyForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog's ID is used from here on, which for an add is the newly created
                // record.
                ID = MyForm.ID;

                // The placeholder row must exist before ListSynchronizeOneRecord, which fills a
                // row found by ID in SourceDataTable.
                if (pUpdateAction == 0)
                {
                    System.Data.DataRow MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyRow[MyDocuments.IDFieldName] = MyForm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                }

                MyDocuments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDocuments.ViewName, MyDocuments.IDFieldName, ID);
                // The row is looked up by ID in the displayed grid instead of reusing the earlier
                // index, so the cursor lands on the record itself.
                fRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDocuments.IDFieldName, ID.ToString(), 0, false, false);

                dataTreeGridView1.SetCursor(fColIndex, fRowIndex);

                dataTreeGridView1.Focus();
            }
        }
        /// <summary>
        /// The menu items and the matching tool strip buttons below call the same grid methods, so
        /// both routes behave the same.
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
        /// Receives keys before the focused control because KeyPreview is set in the designer. It
        /// does nothing in MDI mode. Escape closes and Return acts like Choose, but only when the
        /// helper confirms focus on one of this form's controls, and Return also needs
        /// ShowChooseButton.
        /// </summary>
        private void FormDocuments_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // buttonOK_Click does not use its arguments, so nulls are passed.
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// The stored sort is saved on closing and also orders the rows loaded for copy and export.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }
        /// <summary>
        /// The style is saved right away only when the grid reports a new style; other style
        /// changes are saved on closing.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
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
        /// ReturnValue "-1" reloads the whole grid. Any other value is a comma-separated ID list,
        /// for example "5,9", which becomes the filter IDFieldName + " IN (5,9)". Those records are
        /// loaded into a temporary table, and each ID is merged into the grid's SourceDataTable.
        /// The grid is changed only inside Invoke, which the code reaches when InvokeRequired is
        /// true.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            Documents ForSyncronization = new Documents();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0, false);
            // ShowErrorMessage returns true here when it displayed errors, and then nothing is
            // merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            String[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Each ID from the split list is merged from TMPDataTable into SourceDataTable on the
            // grid's thread, followed by one repaint.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    System.Data.DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();

                }));
            }

        }
        /// <summary>
        /// Reads the chosen import file into a DataSet, then writes its rows to the database
        /// through ListImportData. A file read error and a database error are reported through
        /// different ShowErrorMessage overloads. Afterwards it loads the records listed by
        /// ConcatenateIDs over Tables[0] and its OA_ImportSucceeded column, merges them into the
        /// grid, and shows the result form without blocking.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            System.Data.DataSet ImportedResultsDataSet = new System.Data.DataSet();

            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            Documents ImportObject = new Documents();
            bool ImportResult = true;
            bool DataImportResult = true;

            ImportResult = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (ImportResult)
            {
                DataImportResult = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (ImportResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (DataImportResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // OA_ImportSucceeded exists only because ListImportData added it; this query relies on
            // that method having run over Tables[0].
            DataTable SynchroDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0],
                                                                                ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SynchroDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                System.Windows.Forms.Form Importform = new VELVETRO.FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyDocuments.IDFieldName,
                                                         e.InsertImportedRecords, ColumnNamesForImport);
                // The result form is owned by the parent form found by GetParentForm, not by this
                // form.
                Importform.Owner = MyVELVETRO_Tools.GetParentForm(this);
                Importform.Show();

                // Moves the cursor to the first synchronized record. If SynchroDataTable has no
                // rows, Rows[0] throws and the empty catch leaves the cursor where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName,
                                                    SynchroDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {

                }
            }

        }
        /// <summary>
        /// Writes each row of Tables[0] as a new record or as an update of an existing one. Headers
        /// of both tables are first translated back to internal names, so the data set must hold at
        /// least two tables. Four status columns are added to Tables[0], and each row records
        /// success, or else the last error's code, text and resource DLL. It returns false only
        /// when the ID column check fails or short-circuits; per-row failures stay in the status
        /// columns.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, System.Data.DataSet ImportedDataSet, bool InsertImportedRecords, Documents ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, "JaldaDor", ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, "JaldaDor", ImportedDataSet.Tables[1]);
            if (CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords, ImportObject) == false)
            {
                return false;
            }

            // An empty first table counts as success and skips the progress display.
            int tmp = ImportedDataSet.Tables[0].Rows.Count;
            if (tmp == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Result = true;
            int i = 0;

            // Added after the checks, and needed by fillPropertiesFromImportRow, the
            // ConcatenateIDs query and the import result form.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (System.Data.DataRow row in ImportedDataSet.Tables[0].Rows)
            {

                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(i);
                i++;

                // The checks short-circuit in order: set up the object (AddNew or Get), fill its
                // properties, then Update. A failure at any step leaves the row marked false.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // On success the row's ID column is overwritten with the database ID, so the
                    // grid can be synchronized from it.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    int IndexOfErrorInErrorTable;
                    IndexOfErrorInErrorTable = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (IndexOfErrorInErrorTable > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(IndexOfErrorInErrorTable);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(IndexOfErrorInErrorTable);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(IndexOfErrorInErrorTable);
                        // The error table is cleared after each failed row because
                        // fillPropertiesFromImportRow fails whenever ErrorsCount() is above zero;
                        // a leftover error would make every later row fail.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                    continue;
                }

            }

            MyDORVOTRO_Interface.ProgressFinish();
            return Result;
        }
        /// <summary>
        /// Checks that each of the tables covered by ColumnNamesForImport (two) has the ID column.
        /// It adds error 51003 and stops at the first table without it.
        /// </summary>
        private bool CheckImportDataSetColumns(System.Data.DataSet ImportedResultsDataSet, bool InsertImportedRecords, Documents ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataSet.Tables[i], ImportObject.IDFieldName) == false)
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Prepares the shared Documents object for one row: AddNew in insert mode, or Get by the
        /// row's ID (converted with GetIntValue) in update mode. It runs first for every row, so
        /// properties are always filled into an object set up for that row.
        /// </summary>
        private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, Documents ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (ImportObject.AddNew(ActiveDatabase) == false)
                {
                    return false;
                }
            }
            else
            {
                if (ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
                {
                    return false;
                }
            }

            return true;

        }
        /// <summary>
        /// Checks a single table for the ID column and then for a Comment column, adding error
        /// 51003 for the first one missing.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, Documents ImportObject)
        {
            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Comment") == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Comment</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Clicking the main part of the split button opens its drop-down as well.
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
        /// Loads full records for the selected rows, filtered as IDFieldName IN (ids) and ordered
        /// by SORT_String, and puts the resulting ListDataSet on the clipboard. The format name
        /// "System.Data.DataSet" equals typeof(DataSet).FullName, which is what PasteFromClipboard
        /// checks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable GridData = new DataTable();
            GridData = dataTreeGridView1.GetDataTableBySelectedRows();
            Documents ForCopy = new Documents();

            String NewFilter = Filter;
            NewFilter = ForCopy.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(GridData, ForCopy.IDFieldName, true) + ")";

            System.Data.DataTable TMP = new System.Data.DataTable();
            if (ForCopy.ListFillData(ActiveDatabase, ref TMP, 0, NewFilter, SORT_String, 0, true) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Relies on ListFillData, called with true as its last argument, having filled
            // ForCopy.ListDataSet; TMP itself is not copied.
            DataSet Tmp = ForCopy.ListDataSet;
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", Tmp));
        }
        /// <summary>
        /// A null clipboard object is replaced by an empty DataObject, so the presence check fails
        /// and nothing is pasted.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject ClipboardData;
            ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet PastedResultsDataSet;

            if (ClipboardData.GetDataPresent(typeof(DataSet)))
            {
                PastedResultsDataSet = (DataSet)ClipboardData.GetData(typeof(DataSet));
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, PastedResultsDataSet);

        }
        /// <summary>
        /// Inserts every row of the pasted Tables[0] as a new record, through the same steps as
        /// import but with IsImport false. Each success is appended to the grid as a placeholder
        /// row and filled from the view. Afterwards the cursor goes to the first pasted row and all
        /// collected errors are shown once.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, System.Data.DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            int tmp = PastedDataSet.Tables[0].Rows.Count;
            if (tmp == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int i = 0;
            Documents PastedObject = new Documents();

            // The row count before pasting is the index of the first row to be added; with 10 rows
            // already present the cursor later goes to row 10.
            int CurMaxColIndex = dataTreeGridView1.CurrentColumnIndex;
            int CurMaxRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            FistrQuesTionInPaste = true;

            // PasteErrors has the error table's structure and collects errors across rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (System.Data.DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // Moving earlier errors aside before each row keeps the ErrorsCount() check in
                // fillPropertiesFromImportRow limited to the current row. For example, if row 2 of
                // 3 has a bad Date, its error moves here at the start of row 3, and row 3 can
                // still succeed.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // A pasted row's ID is used by fillPropertiesFromImportRow only as a required
                // value and to find its persons in Tables[1]; the new record gets the ID assigned
                // during Update.
                if (DetectCodeAndParent(row, true, PastedObject) && fillPropertiesFromImportRow(row, PastedDataSet, PastedObject, true, false) && PastedObject.Update())
                {
                    System.Data.DataRow MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyRow[PastedObject.IDFieldName] = PastedObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                    PastedObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PastedObject.ViewName, PastedObject.IDFieldName, PastedObject.ID);
                }
            }

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(CurMaxColIndex, CurMaxRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            // All collected errors, including those from the last row, are put back into the
            // database error table so ShowErrorMessage can display them together.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

        }
        /// <summary>
        /// Copies one import or paste row into the Documents object and returns false if any error
        /// is in the error table at the end. The ID cell must be non-empty; row numbers in messages
        /// are 1-based, so the third row reports [3]. Dates go through DateTime.TryParse, and a bad
        /// date adds an error but the other fields are still filled. Text fields are trimmed and
        /// set only when their column exists, so a missing column leaves the object's value as it
        /// was.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataRow row, System.Data.DataSet ImportedDataSet, Documents ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            DateTime DateTMP;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date"))
            {
                if (DateTime.TryParse(row["Date"].ToString(), out DateTMP))
                {
                    ImportObject.Date = DateTMP;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            DateTime DateTermOfValidityFrom;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Term of validity from"))
            {
                if (DateTime.TryParse(row["Term of validity from"].ToString(), out DateTermOfValidityFrom))
                {
                    ImportObject.TermOfValidityFrom = DateTermOfValidityFrom;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Term of validity from<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            DateTime DateTermOfValidityTO;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Term of validity to"))
            {
                if (DateTime.TryParse(row["Term of validity to"].ToString(), out DateTermOfValidityTO))
                {
                    ImportObject.TermOfValidityTo = DateTermOfValidityTO;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Term of validity to<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }


            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Number"))
            {
                ImportObject.Number = row["Number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Subject"))
            {
                ImportObject.Subject = row["Subject"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document type"))
            {
                ImportObject.DocumentType = row["Document type"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Description"))
            {
                ImportObject.Description = row["Description"].ToString().Trim();
            }

            // The persons list is cleared for every row, so persons from a previous row never
            // carry over.
            ImportObject.PersonsView.Rows.Clear();

            System.Data.DataTable LocalDataTable = new System.Data.DataTable();
            if (ImportedDataSet.Tables.Count > 1)
            {
                // Matches persons on the literal OA_DocumentsID column. A row with ID 17 selects
                // Tables[1] rows where OA_DocumentsID='17'.
                if (ImportedDataSet.Tables[1].Select("OA_DocumentsID='" + row["OA_DocumentsID"] + "'").Length > 0)
                {
                    LocalDataTable = (ImportedDataSet.Tables[1].Select("OA_DocumentsID='" + row["OA_DocumentsID"] + "'")).CopyToDataTable();
                }
            }

            if (LocalDataTable.Rows.Count == 0)
            {
                // Only for import: warning 51195 is written into the row's status columns and then
                // removed from the error table, so a document without persons still imports. Paste
                // skips this because its tables lack those columns.
                if (IsImport)
                {
                    ActiveDatabase.ErrorAdd(51195, "", "[OA_DocumentsID]= " + row["OA_DocumentsID"] + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                    ActiveDatabase.ErrorDataTable.Rows.RemoveAt(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                }
            }

            LocalDataTable.AcceptChanges();

            // One PersonsView row is added per matched person; only "Identity number" is copied,
            // and only if that column exists.
            for (int j = 0; j < LocalDataTable.Rows.Count; j++)
            {
                System.Data.DataRow newRow = ImportObject.PersonsView.NewRow();
                ImportObject.PersonsView.Rows.Add(newRow);

                if (MyVELVETRO_Tools.IsColumnExists(LocalDataTable, "Identity number"))
                {
                    newRow["Identity number"] = LocalDataTable.Rows[j]["Identity number"];
                }
            }
            ImportObject.PersonsView.AcceptChanges();

            // Counts every error in the table, not just this row's, so callers clear the table
            // between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The grid's own copy and paste requests use the same clipboard routines as the menu items
        /// and buttons.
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
        /// Closes the progress display that dataTreeGridView1_BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        /// <summary>
        /// Drops the list table, disposes the helper objects, the Documents object and the grid,
        /// and forces garbage collection when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDocuments_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDocuments.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }
        /// <summary>
        /// Replaces the grid's export. Rows come from the database with the current Filter, or only
        /// the selected IDs, ordered by SORT_String, and are written with ColumnNamesForImport, the
        /// same layout the import reads.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {

            e.Cancel = true;

            Documents ForExport = new Documents();

            String NewFilter = Filter;
            if (e.ExportSelectedRecords)
            {
                NewFilter = ForExport.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ForExport.IDFieldName, true) + ")";
            }

            System.Data.DataTable TMP = new System.Data.DataTable();
            if (ForExport.ListFillData(ActiveDatabase, ref TMP, 0, NewFilter, SORT_String, 0, true) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            VELVETRO.ExportData MyExportData = new VELVETRO.ExportData();

            // With visible columns only, table 0 follows the grid's columns, and table 1 follows
            // the saved style stored under the given style key. The ID and
            // OA_DocumentLinkedPersonsID columns are passed to the reorder call for table 1.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ForExport.ListDataSet.Tables[0], ForExport.IDFieldName, dataTreeGridView1.treeGridView1);

                String ColumnSettings = dataTreeGridView1.GetGridStyleXML("FormDocumentsUpdate/DocumentsItems/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);

                string[] ColumnsOrder = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(ColumnSettings);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(ColumnSettings);

                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ForExport.ListDataSet.Tables[1], ForExport.IDFieldName + ",OA_DocumentLinkedPersonsID", null, ColumnsOrder, NotVisibleColumns);
            }

            if (MyExportData.ExportDataSet(MyDORVOTRO_Interface, ForExport.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ForExport.IDFieldName, "", this.GetType().Namespace) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

        }
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        /// <summary>
        /// Needs a current row and returns when CurrentRowIndex is -1. It opens the binary
        /// documents dialog for that record's ID, then re-reads the record into the grid whatever
        /// the dialog returned.
        /// </summary>
        private void ShowAttach()
        {
            int selID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            selID = int.Parse((dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDocuments.IDFieldName]).ToString());

            FormBinaryDocuments childForm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, 0, false, 0, selID);
            childForm.ShowDialog();

            MyDocuments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDocuments.ViewName, MyDocuments.IDFieldName, selID);
        }
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
    }
}
