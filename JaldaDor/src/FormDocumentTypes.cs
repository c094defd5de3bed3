/*
 * Shows document types in a tree grid, either as an MDI child browser or as a selection dialog
 * that returns the chosen IDs. The constructors keep the connection that matches the database
 * edition, and Init then lays out the form for its mode, restores the saved filter and sort, loads
 * rows through DocumentTypes.ListFillData and binds them to the grid. Grid events send add and
 * edit to the FormDocumentTypesUpdate dialog, reload the data on refresh and filter, delete row by
 * row, and run import, copy and paste through separate DocumentTypes objects and ActiveDatabase's
 * error table. Filter, FilterXML, SORT_String and DataTable are shared by all these paths. On
 * closing, the form saves its settings per mode and raises GetDocumentTypesID with SelectedIDs and
 * whether Choose closed it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Threading;

namespace JaldaDor
{
    public partial class FormDocumentTypes : Form, TranslateMDI
    {
        /// <summary>
        /// Backing delegate for GetDocumentTypesID; it is null while no handler is attached.
        /// </summary>
        private GetDocumentTypesIDEventHandler ev;

        /// <summary>
        /// Calls every handler combined in ev and does nothing when there are none; FormClosing is
        /// the only caller.
        /// </summary>
        protected virtual void OnGetDocumentTypesID(GetDocumentTypesIDEventArgs e)
        {
            if (ev != null) ev(this, e);
        }

        /// <summary>
        /// Custom accessors that add and remove handlers with a lock-free compare-and-swap loop
        /// instead of a lock.
        /// </summary>
        public event GetDocumentTypesIDEventHandler GetDocumentTypesID
        {
            add { GetDocumentTypesIDEventHandler h = ev; GetDocumentTypesIDEventHandler p;
            // Each pass combines the handler with the snapshot p, and CompareExchange stores the
            // result only if ev still equals p; if another thread changed ev in between, h differs
            // from p and the loop retries with the new value, so concurrent subscriptions are not
            // lost.
            do { p = h; GetDocumentTypesIDEventHandler i = (GetDocumentTypesIDEventHandler)Delegate.Combine(p, value); h = Interlocked.CompareExchange(ref ev, i, p); } while (h != p); }
            remove { GetDocumentTypesIDEventHandler h = ev; GetDocumentTypesIDEventHandler p;
            // Same loop for removal; Delegate.Remove returns the list unchanged when the handler
            // is not in it, so the swap then stores the same value.
            do { p = h; GetDocumentTypesIDEventHandler i = (GetDocumentTypesIDEventHandler)Delegate.Remove(p, value); h = Interlocked.CompareExchange(ref ev, i, p); } while (h != p); }
        }

        /// <summary>
        /// Passed as the last argument of SetDataSourse together with the tool strips and the Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "F1BB8B30-3563-4EB1-B892-845A42DD6983";
        /// <summary>
        /// Column list handed to the grid for import, to BackTranslateDatatableColumns and to
        /// FormFormImportResult; CheckImportDataTableColumns requires the ID column and Name.
        /// </summary>
        private string ColumnNamesForImport = "OA_DocumentTypesID,Name";
        /// <summary>
        /// Part of every settings key, so the saved filter and sort are kept separately for each
        /// database.
        /// </summary>
        private string DBName;

        /// <summary>
        /// FilterXML holds the grid's filter definition; Filter holds the WHERE text made from it
        /// by GetWHERE_From_FilterXML, and the two must be updated together.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        /// <summary>
        /// In selection mode this first holds the filter XML passed by the caller, until Init
        /// converts it into WHERE text.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Used for the list, deletes and single-row sync; import, copy and paste each create their
        /// own DocumentTypes instance.
        /// </summary>
        private DocumentTypes MyDocumentTypes = new DocumentTypes();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Table loaded by Init and RefreshGrid; RefreshGrid replaces the reference and the new
        /// table is handed back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Set by TranslateMDIForm; BeforeStartDelete reads its BaseName, so translation must have
        /// run before a delete.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill; the other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated IDs: on entry the rows to preselect, and after Choose the IDs of the
        /// selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// After Choose, holds the ID of the last selected row.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set to true only by buttonOK_Click, so event subscribers can tell Choose apart from
        /// closing by Close, Escape or the window frame.
        /// </summary>
        bool OKClicked = false;

        /// <summary>
        /// Constructor with no preselection, filter or sort; ShowChooseButton keeps its default
        /// false, so in non-MDI mode Init hides Choose and Close. Errors thrown by Init are logged
        /// to ActiveDatabase instead of being rethrown.
        /// </summary>
        public FormDocumentTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the edition is kept; the other field stays null.
            if (isDBCompactEdition)
            { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { DBConnection = pActiveDatabase.DBConnection; }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Must run before Init, which resizes and hides the designer controls.
            InitializeComponent();
            try
            {  Init();  }
            catch (Exception err)
            {   ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);  }
        }

        /// <summary>
        /// Selection constructor. A call with only the first three arguments binds to the
        /// constructor above, because C# prefers the overload that needs no default arguments, so
        /// the Choose button then stays hidden.
        /// </summary>
        public FormDocumentTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
                                 string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
                                 bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Init reads this as filter XML and converts it with GetWHERE_From_FilterXML.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
            { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { DBConnection = pActiveDatabase.DBConnection; }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            // Sets ShowInTaskbar from whether an owner is already set while the constructor runs.
            if (Owner == null) { ShowInTaskbar = true; } else { ShowInTaskbar = false; }
            try
            {  Init();  }
            catch (Exception err)
            {   ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);  }
        }

        /// <summary>
        /// Lays out the form for its mode, enables the grid features, restores filter and sort,
        /// loads the data, binds it to the grid and translates the form.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI child: the form has no minimum size and no dialog buttons, and the grid
                // fills the whole client area.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false; ;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Dialog mode: DoEvents lets the wait cursor appear before the data loads.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                // With AutoSize off, the strips keep their designer widths and sit side by side at
                // the top: Action at X 0 with width 156, Tools at X 156 with width 322,
                // Miscellaneous at X 478, and the grid starts at Y 25.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without dialog buttons, the grid also covers the button row: with buttonOK
                    // at Y 389 and height 24, the height is 389 - 0 - 25 + 24 - 2 = 386.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons, the grid ends 2 pixels above them: 389 - 0 - 25 - 2 = 362.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }
            
            //General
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

            // The MDI browser restores both its filter and its sort from settings keyed by the
            // form name and DBName.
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
            else //Selection
            {
                // Selection mode takes the filter from the caller. The sort comes from the caller,
                // or when that is empty from a separate key, for example
                // "FormDocumentTypes/SelectionMain" for a database named Main.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // Loads with Filter and an empty sort argument; the sort reaches the grid through
            // SetDataSourse. If the load fails, the error is shown and the grid is still bound.
            if (!MyDocumentTypes.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Binds the table, the filter XML, the sort, the tool strips and the Tools menu to the
            // grid, so the strips' buttons act on this grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDocumentTypes.ViewName, Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            // Resets the cursor the same way it was set, per mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {Cursor.Current = Cursors.Default;} else { Application.UseWaitCursor = false; }
            // Shows any errors queued in ActiveDatabase, even after a successful load.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Drops the current table, optionally forces a garbage collection, and reloads with the
        /// current Filter; callers pass DataTable to the grid afterwards.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            // Forced collection runs only when the database setting is exactly the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            MyDocumentTypes.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            // Keeps the ResourceManager returned by the translation; BeforeStartDelete uses it.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Applies the saved window options, shows errors left by Init, focuses the inner grid and
        /// preselects the rows listed in SelectedIDs.
        /// </summary>
        private void FormDocumentTypes_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();

            // Rows are matched on MyDocumentTypes.IDFieldName against the IDs in SelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDocumentTypes.IDFieldName);
        }

        /// <summary>
        /// Runs on every close. The MDI browser saves filter and sort; selection mode saves only
        /// the sort, because there the filter came from the caller. The grid style and window
        /// options are saved before the event is raised.
        /// </summary>
        private void FormDocumentTypes_FormClosing(object sender, FormClosingEventArgs e)
        {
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

            // Fires on every close; after Cancel or Escape, SelectedIDs still holds the caller's
            // preselection and the flag is false.
            OnGetDocumentTypesID(new GetDocumentTypesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid has built a new filter: keep its XML, derive the WHERE text, reload, and return
        /// the new table through e.pDatatable for display.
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
        /// Cancels the grid's own insert and opens the edit dialog in add mode (0), passing on
        /// whether a child was requested.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Refresh from the grid reloads with the current filter and hands the new table back.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per row being deleted. On the first row the progress bar starts with the row
        /// count, each row is deleted in the database by its ID, and a failure ends the progress,
        /// cancels the delete and shows the error.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // int.Parse throws if the row's ID is not an integer.
            if (!MyDocumentTypes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDocumentTypes.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Advances the progress once per processed row; AfterEndDelete finishes it.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's own edit and opens the dialog in edit mode (1) for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows in order, for example rows with IDs 3 and 7
        /// give "3,7" and SelectedID 7. With no selection, SelectedIDs is left empty, the grid
        /// signals the required selection and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] selectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (selectedRowIndexes != null && selectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < selectedRowIndexes.Length; i++)
                {
                    // Adds a comma only between items, so the list has no leading or trailing
                    // comma.
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][MyDocumentTypes.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][MyDocumentTypes.IDFieldName].ToString());
                }
            }
            if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            else
            {
                OKClicked = true;
                // Closing with DialogResult OK triggers FormClosing, which raises the event with
                // OKClicked true.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Mode 0 adds and mode 1 edits; 2 returns at once. The cursor position is saved, the modal
        /// dialog runs, and on OK the one affected record is synced from the view and the cursor is
        /// put back on that record.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) return;

            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Edit mode reads the ID from SourceDataTable at CurrentRowIndex; int.Parse throws if
            // that value is not an integer.
            if (pUpdateAction > 0) ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDocumentTypes.IDFieldName].ToString());

            FormDocumentTypesUpdate main = new FormDocumentTypesUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            main.Owner = this; 

            if (main.ShowDialog() == DialogResult.OK)
            {
                // Takes the ID from the dialog, because in add mode the new record's ID only
                // exists after saving.
                ID = main.ID;

                if (pUpdateAction == 0)
                {
                    // Adds a row that has only the new ID set; the other columns are left to
                    // ListSynchronizeOneRecord, which receives the view name and this ID.
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyDocumentTypes.IDFieldName] = main.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                MyDocumentTypes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDocumentTypes.ViewName, MyDocumentTypes.IDFieldName, ID);
                // Finds the row again by ID in the displayed grid instead of reusing the old
                // index, because the record may now sit elsewhere.
                CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDocumentTypes.IDFieldName, ID.ToString(), 0);

                dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Menu items and toolbar buttons call the same grid methods, so each action behaves the
        /// same from either place.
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
            // Export is opened with an empty string as its argument.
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
            // Both import entry points open the import form with the same arguments; the work
            // happens in dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. This does nothing in MDI
        /// mode; in dialog mode Escape closes, and Enter acts as Choose when the button is shown,
        /// both only when DetectFocusOnFormControll allows it.
        /// </summary>
        private void FormDocumentTypes_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {   Close();  }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {   buttonOK_Click(null, null);  }
        }

        /// <summary>
        /// Keeps the sort built by the grid so FormClosing can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves the grid style only when a new style was created.
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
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
        /// A return value of "-1" refreshes the whole grid. Any other value is a list of IDs whose
        /// records are reloaded and synced into the grid's table. When InvokeRequired is true, the
        /// grid work is marshalled through Invoke onto the grid's thread.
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
            else
            {
                DocumentTypes ForSyncronization = new DocumentTypes();
                DataTable TMPDataTable = new DataTable();
                List<string> SafeIDs = new List<string>();
                // Only pieces that parse as integers reach the IN list: " 4, x,9" gives "IN
                // (4,9)".
                foreach (string ReturnValue in e.ReturnValue.Split(','))
                {
                    int ParsedID;
                    if (int.TryParse(ReturnValue.Trim(), out ParsedID)) SafeIDs.Add(ParsedID.ToString());
                }
                ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")", "", 0);
                // Stops if ShowErrorMessage returns true after the load.
                if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

                // The sync uses the raw split pieces as IDs, not the parsed ones.
                string[] ReturnValues = e.ReturnValue.Split(',');
                if (ReturnValues.Length == 0) return;

                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        DataTable DT = dataTreeGridView1.SourceDataTable;

                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            // Each returned ID copies its row from TMPDataTable into the grid's
                            // source table.
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DT, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                    }));
                }
            }
        }

        /// <summary>
        /// Reads the chosen file into DT, writes its rows to the database, and reports file-reading
        /// and database errors separately. It then reloads the records listed by ConcatenateIDs
        /// over the OA_ImportSucceeded column, syncs them into the grid and shows the result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable DT = new DataTable();
            ImportData MyImportData = new ImportData();
            DocumentTypes MyObject = new DocumentTypes();

            bool ReadDataTableSucceeded = true;
            bool ListImportSucceeded = true;

            ReadDataTableSucceeded = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref DT, e.ImportType, e.ImportFilePathAndName, "", true);
            if (ReadDataTableSucceeded)
            {
                ListImportSucceeded = ListImportData(ActiveDatabase, DT, e.InsertImportedRecords, MyObject);
            }

            Cursor.Current = Cursors.Default;

            // A file-reading error is shown with the import object's own description, since
            // nothing was written to the database.
            if (!ReadDataTableSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                                               MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!ListImportSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataTable ImportedDataTable = MyObject.GetDataTable(ActiveDatabase, 0,
                                                                          MyObject.IDFieldName + " IN(" +
                                                                           MyVELVETRO_Tools.ConcatenateIDs(DT, MyObject.IDFieldName,
                                                                           "OA_ImportSucceeded",
                                                                           "0", ",") + ")", "", 0);

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDataTable, ref dataTreeGridView1, MyObject.IDFieldName))
            {
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(DT, MyDORVOTRO_Interface, dataTreeGridView1,
                                                                           MyDocumentTypes.IDFieldName, e.InsertImportedRecords,
                                                                           ColumnNamesForImport, "")
                    { Owner = (Form)MyVELVETRO_Tools.GetParentForm(this) };
                MyFormFormImportResult.Show();
                try
                {
                    // Moves to the first reloaded record; any exception here, such as no reloaded
                    // rows, is ignored.
                    dataTreeGridView1.CurrentRowIndex =
                        MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                                                           MyObject.IDFieldName,
                                                           ImportedDataTable.Rows[0][MyObject.IDFieldName].ToString(), -1, true);
                }
                catch { };
            }
        }

        /// <summary>
        /// Renames translated headers back, checks the required columns, adds four status columns
        /// and saves row by row. An empty table returns true before the status columns are added.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, DocumentTypes ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;
            int RowsCount = ImportedDataTable.Rows.Count;
            if (RowsCount == 0) return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool ListImportSucceeded = true;

            int i = 0;

            // These column names are read back by name: ConcatenateIDs reads OA_ImportSucceeded,
            // and DT is passed on to FormFormImportResult.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int ErrorIndex;

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Starts each row as failed, so a row rejected early keeps false.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject))
                {
                    if (ImportObject.Update())
                    {
                        // Writes the saved record's ID back into the row; in insert mode this is
                        // the new ID.
                        row[ImportObject.IDFieldName] = ImportObject.ID;
                        row["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        // Copies only the latest error into the row and then clears the table.
                        // This is needed because fillPropertiesFromImportRow fails whenever any
                        // error is queued, so a leftover error would fail every later row.
                        ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        if (ErrorIndex > -1)
                        {
                            row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                            row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                            row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);

                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                    }
                }
                else
                {
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            } // foreach 

            MyDORVOTRO_Interface.ProgressFinish();

            return ListImportSucceeded;
        }

        /// <summary>
        /// Insert mode starts a new record with AddNew; update mode loads the record whose ID is in
        /// the row. Returns false if either call fails.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, DocumentTypes ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the ID column first and then Name; only the first missing column is logged, as
        /// error 51003, and the import stops.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, DocumentTypes ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button only opens its drop-down.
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
        /// Reads the selected records again from the database with the current sort, so the
        /// clipboard gets full view rows rather than grid cells, stored as a DataSet under the
        /// format "System.Data.DataSet".
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedDataTable = new DataTable();
            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            DocumentTypes ForCopying = new DocumentTypes();
            string copyFilter = Filter;
            copyFilter = ForCopying.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDataTable, ForCopying.IDFieldName, true) + ")";

            DataTable DT = new DataTable();
            if (!ForCopying.ListFillData(ActiveDatabase, ref DT, 0, copyFilter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet MyClipboardDataSet = new DataSet();
            MyClipboardDataSet.Tables.Add(DT.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", MyClipboardDataSet));
        }

        /// <summary>
        /// Accepts only data stored under "System.Data.DataSet" and pastes its first table; any
        /// other clipboard content is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject myDataObject = Clipboard.GetDataObject() ?? new DataObject();
            DataSet MyClipboardDataSet;

            if (myDataObject.GetDataPresent("System.Data.DataSet"))
            {
                MyClipboardDataSet = (DataSet)myDataObject.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            DataTable ClipboardDataTable = MyClipboardDataSet.Tables[0];
            ListPasteData(ActiveDatabase, ClipboardDataTable);
        }

        /// <summary>
        /// Pasting always inserts new records, even when a row carries an ID. Errors are collected
        /// per row in PasteErrors and shown together at the end, and the cursor moves to the first
        /// pasted row.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowsCount = PastedDataTable.Rows.Count;
            if (RowsCount == 0) return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + Text);

            int i = 0;

            DocumentTypes PasteObject = new DocumentTypes();
            int CurrentColIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index the first pasted row gets in
            // SourceDataTable.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // Moves errors from the previous row into PasteErrors and clears the table, so
                // they do not make fillPropertiesFromImportRow fail this row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(row, true, PasteObject) && fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                {
                    if (PasteObject.Update())
                    {
                        DataRow tmpRow = dataTreeGridView1.SourceDataTable.NewRow();
                        tmpRow[PasteObject.IDFieldName] = PasteObject.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(tmpRow);
                        PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                    }
                }
            }

            dataTreeGridView1.SetCurrentCell(CurrentColIndex, CurrentRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            // Collects the last row's errors, then puts the whole list back into ActiveDatabase so
            // one ShowErrorMessage call shows all of them.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Requires a non-empty ID; the error gives the 1-based row number, so the row at index 0
        /// is reported as "1". Name is trimmed when the column exists. Returns false if any error
        /// is queued, including ones from earlier steps for the same row.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, DocumentTypes PasteObject)
        {
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns",
                                        "JaldaDor", 0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                PasteObject.Name = row["Name"].ToString().Trim();
            }

            if (ActiveDatabase.ErrorsCount() > 0) return false;

            return true;
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // Copy and paste started from the grid go through the same methods as the menu items
            // and toolbar buttons.
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Ends the progress started in BeforeStartDelete once the whole delete run is over.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the helper objects and the grid after FormClosing has used them to save
        /// settings; forced collection follows the same database setting as RefreshGrid.
        /// </summary>
        private void FormDocumentTypes_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDocumentTypes.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
    }
}
