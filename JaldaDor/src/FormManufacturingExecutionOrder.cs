/*
 * Shows manufacturing execution orders in a tree grid, either as an MDI child or as a dialog for
 * choosing orders, and returns the chosen IDs through the GetExecutionOrderID event. The
 * constructors store the database and show mode. Init then lays out the controls, works out the
 * WHERE filter and the sort string, loads the list and binds it to dataTreeGridView1. After that
 * the grid drives the work through its Before/After events: adds and edits open
 * FormManufacturingExecutionOrderUpdate, deletes, refreshes, filters and sorts reload DataTable,
 * and import and paste write records one row at a time through a ManufacturingExecutionOrder
 * object. Filter XML and sort are saved as settings when the form closes and read back in Init,
 * keyed by form name and database name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;


namespace JaldaDor
{
    public partial class FormManufacturingExecutionOrder : Form, TranslateMDI
    {
        // Get an Execution Order ID event
        public event GetExecutionOrderIDEventHandler GetExecutionOrderID;

        /// <summary>
        /// Raises GetExecutionOrderID; FormExecutionOrder_FormClosing calls it once per close with
        /// the current SelectedIDs and OKClicked flag.
        /// </summary>
        protected virtual void OnGetExecutionOrderID(GetExecutionOrderIDEventArgs e)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot make the invocation hit null.
            GetExecutionOrderIDEventHandler handler = GetExecutionOrderID;
            if (handler != null) handler(this, e);
        }

        // IN
        private readonly string TaskMenuGUID = "47f2df77-9d3d-4ccc-a77f-94184f44f495";
        /// <summary>
        /// Comma-separated column names handed to the grid's import form, to the back-translation
        /// of imported headers and to the import result form; fillPropertiesFromImportRow reads
        /// these same names, so a rename must be made in both places.
        /// </summary>
        private readonly string ColumnNamesForImport = "OA_ManufacturingExecutionOrderID,Date,Document number,Comment,Work in process account";
        /// <summary>
        /// Used as part of the settings keys for filter and sort, so each database keeps its own
        /// saved view of this form.
        /// </summary>
        private readonly string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        private readonly bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;

#pragma warning disable 169, 1591
        #region for compatibility
        // ReSharper disable once InconsistentNaming
        private readonly System.Data.SqlClient.SqlConnection DBConnection;
        // ReSharper disable once InconsistentNaming
        private readonly System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        #endregion
#pragma warning restore 169, 1591

        /// <summary>
        /// Filter as XML from the grid's filter form; this is the form that is persisted, while
        /// Filter holds the WHERE text derived from it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause passed to every list load; updated by dataTreeGridView1_AfterConstructSort
        /// and saved on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML; in dialog mode the
        /// constructor stores the incoming filter XML here first and Init converts it.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// When false in dialog mode, Init hides Choose and Close and stretches the grid down to
        /// the bottom edge; the three-argument constructor leaves it false.
        /// </summary>
        private readonly bool ShowChooseButton;
        private readonly OAFormShowModeENUM OAFormShowMode;

        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private readonly DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Business object shared by list loading, deletes and row sync; import, paste and copy
        /// create their own instances instead.
        /// </summary>
        private readonly ManufacturingExecutionOrder MyExecutionOrder = new ManufacturingExecutionOrder();
        /// <summary>
        /// Table bound to the grid; RefreshGrid replaces it and the refresh and filter handlers
        /// pass the new one back to the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();

        // OUT
        public string SelectedIDs = "";
        /// <summary>
        /// After Choose, holds the ID of the last selected row in selection order.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only by buttonOK_Click, so the close event can tell a Choose from Close, Escape or
        /// the window button.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// A call with exactly three arguments binds to this overload rather than the one with
        /// optional parameters, so SelectedIDs, Filter and SORT_String start empty and
        /// ShowChooseButton is false.
        /// </summary>
        public FormManufacturingExecutionOrder(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Exceptions from Init are logged to the database error list and not rethrown, so the
            // form still opens even if layout or loading fails.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        /// <summary>
        /// pFilter_String is taken as filter XML, not WHERE text: Init converts it. pSelectedIDs
        /// preselects rows in Load, and an empty pSORT_String falls back to the saved selection
        /// sort.
        /// </summary>
        public FormManufacturingExecutionOrder(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            ShowInTaskbar = Owner == null;

            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        /// <summary>
        /// initialize taskform
        /// </summary>
        private void Init()
        {
            // MDI mode hides both buttons and docks the grid to fill the form; dialog mode shows
            // the three tool strips and places the grid under them.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else //OAFormShowModeENUM.ShowDialog, OAFormShowModeENUM.ShowDialog
            {
                MinimizeBox = false;

                // AutoSize is switched off so each strip keeps its designer width, and those
                // widths are then used to set the strips side by side.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The Tools strip starts where the Action strip ends, e.g. 6 + 156 = 162 with the
                // designer sizes, and Miscellaneous follows Tools the same way.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);

                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just below the strips, at Y = 1 + 25 = 26 with the designer
                // values.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // Without buttons the grid also covers the button row: 389 - 1 - 25 + 24 - 2 = 385
                // high, ending at 411; with buttons it is 361 high and ends at 387, just above the
                // buttons at 389.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            // Turns on every grid feature; the grid then calls back into the Before/After handlers
            // below instead of doing the edits itself.
            dataTreeGridView1.EnableInsert = true;

            dataTreeGridView1.EnableUpdate = true;

            dataTreeGridView1.EnableDelete = true;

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

            // The grid reloads after a sort change; the new sort text reaches SORT_String through
            // dataTreeGridView1_AfterConstructSort.
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // MDI mode restores the filter XML and sort saved under Name + "/" + DBName; the inner
            // mode test is always true at this point.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Dialog mode uses the filter handed in by the caller and does not read the saved
                // MDI filter.
                FilterXML = Filter;

                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort passed by the caller wins; otherwise the sort saved under the separate
                // key Name + "/Selection" + DBName is used, so dialog and MDI sorts do not
                // overwrite each other.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }
            // If loading fails, the errors are shown but the grid is still bound to whatever
            // DataTable holds, so the form opens with a possibly empty list.
            if (!MyExecutionOrder.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;

            // Binds the table and hands the grid the tool strips and Tools menu, so the grid can
            // drive those controls.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyExecutionOrder.ViewName, Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            
            TranslateMDIForm();

            // Clears the wait cursor: MDI mode set Cursor.Current itself at the start of Init,
            // while dialog mode clears Application.UseWaitCursor.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors still pending from settings, filter conversion or translation.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String; callers must then give the
        /// new table back to the grid through the event args.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped first so that the optional GC.Collect below can reclaim it
            // before the new one is built.
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            // ListRefresh is given the table by ref and puts the reloaded table there.
            MyExecutionOrder.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Restores saved form options, reports errors collected during construction, then focuses
        /// the inner grid so keys go to it.
        /// </summary>
        private void FormExecutionOrder_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();

            // Preselects the rows whose IDs are in SelectedIDs, so a dialog reopens with the
            // caller's current choice marked.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyExecutionOrder.IDFieldName);
        }

        /// <summary>
        /// Runs on every close path. Settings are written before the event is raised, so the saved
        /// sort always reflects the last sort used.
        /// </summary>
        private void FormExecutionOrder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only MDI mode persists the filter; dialog mode saves just the sort, under its own
            // "/Selection" key.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            // Subscribers get SelectedIDs even when OKClicked is false; in that case it is still
            // the value passed to the constructor, or "".
            OnGetExecutionOrderID(new GetExecutionOrderIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid hands over the new filter XML; the WHERE text is rebuilt, the list is reloaded
        /// and the new table goes back through e.pDatatable.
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

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in add mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The grid raises this once per row being deleted; IsProgressStart marks the first call,
        /// which opens a progress bar sized to all rows.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The record ID is read from the source table at e.RowIndex, so the grid row index
            // must match the source table row.
            if (!MyExecutionOrder.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyExecutionOrder.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure the progress bar is closed here and e.Cancel stops the grid; LocRM
                // was set by TranslateMDIForm during Init.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Advances the bar once per row, also after a failure;
            // dataTreeGridView1_AfterEndDelete closes it on the normal path.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Edits also go through the edit form, in update mode (action 1), for the grid's current
        /// row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds the comma-separated ID list from the grid selection, closes with DialogResult.OK,
        /// and lets FormClosing raise the event.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            // Rows are given as indexes into the grid's source table, e.g. rows holding IDs 5 and
            // 9 give SelectedIDs "5,9" and SelectedID 9.
            int[] simpleArray = dataTreeGridView1.GetSelectedRowIndexes();
            if (simpleArray?.Length > 0)
                for (int i = 0; i < simpleArray.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[simpleArray[i]][MyExecutionOrder.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[simpleArray[i]][MyExecutionOrder.IDFieldName].ToString());
                }

            // With nothing selected the grid signals that a choice is required and the form stays
            // open; SelectedIDs is then left empty.
            if (simpleArray == null || simpleArray.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Flag and DialogResult are set before Close so that the FormClosing handler sees
            // OKClicked as true.
            OKClicked = true;

            DialogResult = DialogResult.OK;

            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormManufacturingExecutionOrderUpdate modally; action 0 adds a record, action 1
        /// edits the current one, and action 2 returns at once.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
                return;

            int currentColumn = dataTreeGridView1.GetGridViewColIndex();
            int currentRow = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;

            // For an edit, the ID comes from the source table row at CurrentRowIndex; for an add
            // it stays 0 and the edit form gives the new ID back.
            if (pUpdateAction > 0)
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyExecutionOrder.IDFieldName].ToString());

            FormManufacturingExecutionOrderUpdate f = new FormManufacturingExecutionOrderUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);

            f.Owner = this;
            if (f.ShowDialog() == DialogResult.OK)
            {
                ID = f.ID;

                // A new record first gets a placeholder row carrying only its ID, so the sync
                // below finds a row to fill.
                if (pUpdateAction == 0)
                {
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    
                    row[MyExecutionOrder.IDFieldName] = f.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                // Reloads this one record from the view into the grid's table, so the new or
                // changed values show without a full refresh.
                MyExecutionOrder.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyExecutionOrder.ViewName, MyExecutionOrder.IDFieldName, ID);

                // The row is found again by ID because sorting may have moved it; the column the
                // user was in is kept.
                currentRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyExecutionOrder.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(currentColumn, currentRow);

                //set the focus in the list
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Each menu item and its matching toolbar button call the same grid method, so both paths
        /// behave the same.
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
        /// Reads the chosen file into a table, writes each row through ListImportData, then merges
        /// the saved records into the grid and shows a result form listing each row's outcome.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable importedTable = new DataTable();

            ImportData myImportData = new ImportData();

            ManufacturingExecutionOrder MyManufacturingExecutionOrder = new ManufacturingExecutionOrder();

            bool isSucceeded = true;

            bool importEnded = true;

            // Uses the file type and path that the grid's import form collected.
            isSucceeded = myImportData.ImportDataTable(MyDORVOTRO_Interface, ref importedTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            if (isSucceeded)
                importEnded = ListImportData(ActiveDatabase, importedTable, e.InsertImportedRecords, MyManufacturingExecutionOrder);

            Cursor.Current = Cursors.Default;

            // A file read error comes from ImportData itself, so it is shown with that object's
            // description instead of from the database error list.
            if (!isSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", myImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!importEnded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Loads the imported records back from the database using an IN list that
            // ConcatenateIDs builds from the status column added during import.
            DataTable forSynch = MyManufacturingExecutionOrder.GetDataTable(ActiveDatabase, 0, MyManufacturingExecutionOrder.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(importedTable, MyManufacturingExecutionOrder.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(forSynch, ref dataTreeGridView1, MyManufacturingExecutionOrder.IDFieldName))
            {
                FormFormImportResult f2 = new FormFormImportResult(importedTable, MyDORVOTRO_Interface, dataTreeGridView1, MyExecutionOrder.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                f2.Owner = MyVELVETRO_Tools.GetParentForm(this);
                f2.Show();

                // Any exception here is swallowed, including the case where forSynch has no rows
                // and Rows[0] throws, so only the cursor placement is skipped.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyManufacturingExecutionOrder.IDFieldName, forSynch.Rows[0][MyManufacturingExecutionOrder.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Returns false only when the column check fails; per-row failures are written into the
        /// row's status columns and do not change the result.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, ManufacturingExecutionOrder ImportObject)
        {
            // Turns translated column headers back into the internal names listed in
            // ColumnNamesForImport, so the lookups by name below work.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            // An empty file counts as success; no progress bar is shown and no status columns are
            // added.
            int RowCount = ImportedDataTable.Rows.Count;
            if (RowCount == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool importEnded = true;
            int iteration = 0;

            // Status columns read later by the result form and by the IN list built after import.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(iteration);
                iteration++;

                // Each row loads the shared object with AddNew or Get, sets fields from the row,
                // then saves it; any failing step falls through to the error capture.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject))
                    if (fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject))
                        if (ImportObject.Update(false))
                        {
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                            continue;
                        }

                // Only the last logged error is kept for the row. The error list is then cleared
                // so that the ErrorsCount check in fillPropertiesFromImportRow starts fresh for
                // the next row.
                int lastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                if (lastErrorIndex > -1)
                {
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastErrorIndex);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastErrorIndex);
                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastErrorIndex);

                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            return importEnded;
        }

        /// <summary>
        /// Prepares the object for one row: a fresh record for insert imports, or the existing
        /// record whose ID is in the row for update imports.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ManufacturingExecutionOrder ImportObject)
        {
            // if new record is imported
            if (InsertImportedRecords == true)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else
            {
                // A non-numeric ID goes through GetIntValue before the lookup; if Get fails the
                // row is skipped.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the ID column is tested, on every pass; the other import columns are optional and
        /// are applied only when present.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, ManufacturingExecutionOrder ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                // Error 51003 is logged and false stops the whole import before any row is
                // written.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// KeyPreview is on in the designer, so these keys reach the form first; MDI mode ignores
        /// them.
        /// </summary>
        private void FormExecutionOrder_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes and Return acts as Choose, each only when the focus check passes and,
            // for Return, when the Choose button is shown.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Only stores the sort; the grid reloads by itself and the value is saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves the grid layout at once only when the style form reports a new style; other
        /// layouts are saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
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
        /// Handles a value sent back by another window: "-1" asks for a full refresh, while a list
        /// of IDs asks for those records to be reloaded into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Both UI updates run only through Invoke when the call comes from another thread; a
            // "-1" raised on the UI thread takes neither branch.
            if (e.ReturnValue.Trim() == "-1" && dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(
                                delegate {
                                    dataTreeGridView1.RefreshGrid();
                                }
                            ));
            }
            else if (e.ReturnValue.Trim() != "-1")
            {
                ManufacturingExecutionOrder ForSyncronization = new ManufacturingExecutionOrder();
                DataTable TMPDataTable = new DataTable();
                // Keeps only tokens that parse as integers before they go into SQL, e.g. " 4, x,7"
                // becomes "4,7".
                string safeReturnValue = string.Join(",", e.ReturnValue.Split(',').Select(v => v.Trim()).Where(v => { int id; return int.TryParse(v, out id); }));
                ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + safeReturnValue + ")", "", 0);
                // Stops before touching the grid when ShowErrorMessage reports true for errors
                // from the reload.
                if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                    return;

                // Syncing works on the raw tokens, one call per token, copying each matching
                // record from TMPDataTable into the grid's table.
                string[] ReturnValues = e.ReturnValue.Split(',');
                if (ReturnValues.Length == 0)
                    return;

                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => {
                        DataTable currentTable = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref currentTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                        dataTreeGridView1.Refresh();
                    }));
                }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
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
        /// Reloads the selected records from the database with the current sort and puts them on
        /// the clipboard as a DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedTable = new DataTable();
            SelectedTable = dataTreeGridView1.GetDataTableBySelectedRows();

            ManufacturingExecutionOrder MyManufacturingExecutionOrder = new ManufacturingExecutionOrder();

            string filter = Filter;
            // The filter is replaced by an IN list of the selected IDs, so the current grid filter
            // does not limit what is copied.
            filter = MyManufacturingExecutionOrder.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedTable, MyManufacturingExecutionOrder.IDFieldName, true) + ")";

            DataTable copiedDataTable = new DataTable();
            // The "System.Data.DataSet" format name set below equals typeof(DataSet).FullName,
            // which is what PasteFromClipboard asks for.
            if (!MyManufacturingExecutionOrder.ListFillData(ActiveDatabase, ref copiedDataTable, 0, filter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // put the DataSet onto the clipboard
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", new DataSet() {Tables = {copiedDataTable.Copy()}}));
        }

        /// <summary>
        /// Pastes only data put there as a DataSet, as CopyToClipboard does; any other clipboard
        /// content is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            // A null clipboard object is replaced by an empty one, so the format check fails and
            // the method returns.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject(); // retrieves the datastored in clipboard

            DataSet ds;
            if (iData.GetDataPresent(typeof(DataSet))) // Checks if the data object contains data in a specified format or not
                ds = (DataSet)iData.GetData(typeof(DataSet)); // returning a native representation of 
            else
                return;

            // Only the first table is used; CopyToClipboard always stores exactly one.
            DataTable dt = ds.Tables[0];
            ListPasteData(ActiveDatabase, dt);
        }

        /// <summary>
        /// Inserts every pasted row as a new record, with the same fill and save steps as import,
        /// and adds each new row to the grid.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowCount = PastedDataTable.Rows.Count;
            if (RowCount == 0)
                return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + Text);

            int iteration = 0;

            ManufacturingExecutionOrder ImportObject = new ManufacturingExecutionOrder();

            int currentColumn = dataTreeGridView1.CurrentColumnIndex;

            // Points at where the first new row is added, e.g. with 10 rows already present the
            // cursor goes to row index 10.
            int currentRow = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Collects errors from all rows, because the live error list is cleared at the start
            // of each row.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(iteration);
                iteration++;
                // Moving the previous row's errors out here keeps ErrorsCount in
                // fillPropertiesFromImportRow limited to the current row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Always true for insert: copied rows keep their old ID column, which satisfies
                // the required-ID check, while AddNew gives each one a new ID.
                if (DetectCodeAndParent(row, true, ImportObject))
                    if (fillPropertiesFromImportRow(PastedDataTable, row, ImportObject))
                        if (ImportObject.Update(false))
                        {
                            DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                            newRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(newRow);

                            ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                        }
            }

            // Cursor placement happens after the loop, so the grid is not moved while rows are
            // being added.
            dataTreeGridView1.SetCurrentCell(currentColumn, currentRow);
            
            MyDORVOTRO_Interface.ProgressFinish();

            // Puts all collected errors back into the database list so one ShowErrorMessage call
            // reports every failed row.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the optional columns into the object; it fails if the ID is empty or if any error
        /// is in the database list afterwards.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, ManufacturingExecutionOrder ImportObject)
        {
            // Check Field ID
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based, e.g. the third row shows as [3]; the ID is required
                // even for inserts, where AddNew has already given the object a new ID.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // A date that cannot be parsed logs an error but does not stop the other fields; the
            // final ErrorsCount check then rejects the row.
            DateTime someDate;

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date"))
                if (DateTime.TryParse(row["Date"].ToString(), out someDate))
                    ImportObject.Date = someDate;
                else
                    ActiveDatabase.ErrorAdd(0, "", "Date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);

            // Document number is converted with GetIntValue after trimming.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number"))
                ImportObject.DocumentNumber = MyDORVOTRO_Tools.GetIntValue(row["Document number"].ToString().Trim());

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
                ImportObject.Comment = row["Comment"].ToString().Trim();

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Work in process account"))
                ImportObject.WorkInProcess_Account = row["Work in process account"].ToString().Trim();

            // Counts every error in the list; import clears it after a failed row and paste clears
            // it at the start of each row.
            if ((ActiveDatabase.ErrorsCount() > 0))
                return false;

            return true;
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar opened in dataTreeGridView1_BeforeStartDelete on the first
        /// deleted row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Drops the table and disposes the helpers and the grid after settings and style were
        /// saved in FormClosing; GC runs only when the database setting is "1".
        /// </summary>
        private void FormManufacturingExecutionOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyExecutionOrder.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
    }
}
