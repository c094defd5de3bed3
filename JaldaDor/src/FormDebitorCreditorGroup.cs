/*
 * Shows the debitor/creditor group list in a tree grid, either as an MDI child for browsing or as
 * a dialog from which the user picks one or more groups. The constructors store the database and
 * its connection, then Init loads rows through a filter that is either saved in user settings or
 * passed in, and hands them to the grid together with the tool strips and menu that it drives.
 * Inserts and edits are taken from the grid and done in FormDebitorCreditorGroupUpdate, after
 * which only the touched row is re-read. Filters, refreshes, deletes and imports arrive as grid
 * events that reload or patch the shared DataTable. On closing, filter, sort, grid style and form
 * options are saved, and GetDebitorCreditorGroupID reports the chosen IDs and whether Choose was
 * pressed.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

#endregion

namespace JaldaDor
{
    public partial class FormDebitorCreditorGroup : Form, TranslateMDI
    {
        #region Definition of DebitorCreditorGroup Event

        /// <summary>
        /// Raised once from FormClosing, so a caller that opened this form as a selection dialog
        /// learns the result whether the user chose rows or just closed the window.
        /// </summary>
        public event GetDebitorCreditorGroupIDEventHandler GetDebitorCreditorGroupID;

        /// <summary>
        /// Copies nothing and checks for subscribers first, so raising with no listener attached
        /// does nothing.
        /// </summary>
        protected virtual void OnGetDebitorCreditorGroupID(GetDebitorCreditorGroupIDEventArgs e)
        {
            if (GetDebitorCreditorGroupID != null)
            {
                GetDebitorCreditorGroupID(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse in Init; this form does not read it
        /// anywhere else.
        /// </summary>
        private readonly string TaskMenuGUID = "7B649A5C-3178-4100-BD24-D1C55EE320EF";

        //Attributes required for Import
        private readonly string
            ColumnNamesForImport = "OA_DebitorCreditorGroupID,Name";

        //Filter configuration
        private string FilterXML = "";

        //Sort configuration
        private string SORT_String = "";

        /// <summary>
        /// SQL WHERE text built from FilterXML; it is what ListFillData and ListRefresh actually
        /// filter on, while FilterXML is what gets stored in the user settings.
        /// </summary>
        private string Filter = "";

        //Types
        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// All helper objects are created with the form and disposed in
        /// FormDebitorCreditorGroup_FormClosed, so none of them may be used after the form has
        /// closed.
        /// </summary>
        private readonly DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Supplies ViewName and IDFieldName for every grid lookup and also loads, refreshes,
        /// deletes and re-reads rows; imports and button syncs use separate instances.
        /// </summary>
        private readonly DebitorCreditorGroup MyDebitorCreditorGroup = new DebitorCreditorGroup();
        /// <summary>
        /// Replaced on every refresh, so code holding the old reference sees stale data; handlers
        /// pass the new table back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        //Used to return values after closing form
        public string SelectedIDs = "";

        /// <summary>
        /// This overload leaves ShowChooseButton at its default of false, so when the form is not
        /// an MDI child, Init hides Choose and Close and stretches the grid down over them.
        /// </summary>
        public FormDebitorCreditorGroup(OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The edition flag decides which one of the two connection properties is filled; the
            // other stays null.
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
            // Designer controls must exist before Init touches the tool strips, grid and buttons,
            // so this call has to come first.
            InitializeComponent();
            try
            {
                // Failures in Init are logged into the database error list rather than thrown, and
                // FormItemGroup_Load shows them once the form appears.
                Init();
            }
            catch (Exception Ex)
            {
                // Arguments are -1 as the code and Name for both the form and source fields;
                // Ex.ToString() keeps the stack trace in the logged text.
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name);
            }
        }

        /// <summary>
        /// In a selection dialog, pSelectedIDs preselects rows when loading, pFilter_String is
        /// filter XML rather than a WHERE clause, and an empty pSORT_String makes Init fall back to
        /// the saved selection sort.
        /// </summary>
        public FormDebitorCreditorGroup(OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Comma-separated IDs that FormItemGroup_Load marks in the grid; buttonOK_Click
            // overwrites it with the user's choice.
            SelectedIDs = pSelectedIDs;
            // Stored in Filter here, but Init treats it as filter XML and converts it to a WHERE
            // clause before loading.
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
            // Owner is read while the form is still being constructed, before any caller can
            // assign it.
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
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name);
            }
        }

        /// <summary>
        /// Carries connections, error list and settings flags; every load, delete and import
        /// reports its errors into this object.
        /// </summary>
        private DataBase ActiveDatabase { get; set; }
        private string DBName { get; set; }
        /// <summary>
        /// Filled by TranslateMDIForm; its BaseName is used when reporting delete errors.
        /// </summary>
        private ResourceManager LocRM { get; set; }

        private bool isDBCompactEdition { get; set; }

        private DORVOTRO_Interface MyDORVOTRO_Interface { get; set; }

        #region  Database

        private SqlConnection DBConnection { get; set; }

        private SqlCeConnection DBCeConnection { get; set; }

        #endregion

        //Fields used in form
        private bool ShowChooseButton { get; set; }

        /// <summary>
        /// MDIChildForm means browsing inside the main window; any other value is treated as a
        /// modal or selection window for layout, key handling and which settings keys are used.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode { get; set; }

        /// <summary>
        /// After Choose, holds the ID of the last selected row only, while SelectedIDs holds all of
        /// them.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// Set only by a successful Choose, so closing by Close button, Escape or the window frame
        /// reports false.
        /// </summary>
        private bool OKClicked { get; set; }

        /// <summary>
        /// Called from both constructors after InitializeComponent: it lays out controls for the
        /// show mode, turns on every grid feature, resolves filter and sort, loads data and binds
        /// the grid.
        /// </summary>
        private void Init()
        {
            // As an MDI child the buttons are hidden and the grid fills the form; the tool strips
            // stay hidden here and are handed to the grid in SetDataSourse.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // UseWaitCursor plus DoEvents makes the wait cursor show at once for the whole
                // application, since loading happens before the dialog is displayed.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // With AutoSize off the strips keep their designer widths, which the next lines
                // use to place them side by side.
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Places the strips in a row from the top edge; with designer widths of 156 and
                // 322, Tools starts at x 156 and Miscellaneous at x 478.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // The grid starts just under the Action strip, at y 25 with the designer height.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without Choose, the grid also takes the button row: 389 - 0 - 25 + 24 - 2
                    // gives 386 with the designer values.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With Choose shown, the grid ends 2 pixels above the buttons: 389 - 0 - 25 -
                    // 2 gives 362.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }
            // Every feature flag is switched on for both show modes; only layout and the settings
            // keys differ between them.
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

            //Set Size for grid overview mode
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                //Get filter from user setings
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface);
                //Convert the FilterXML to string that will be used as a WHERE condition
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // The WHERE clause is rebuilt from the saved XML, so a filter persisted at the
                    // last close is reapplied on the next open.
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }


                //Get current sorting from user settings
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                //Filter window opened from other form (Modal or selection)
                FilterXML = Filter;
                // In selection mode the string passed to the constructor is taken as filter XML;
                // FilterXML keeps that XML for the grid while Filter becomes the WHERE clause.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // An explicit sort from the caller wins; only an empty one loads the sort saved
                // under the selection key.
                if (SORT_String == "")
                {
                    //Get current sorting from user settings
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }
            //Fills dataset with data from main table
            if (MyDebitorCreditorGroup.ListFillData(ActiveDatabase, ref DataTable, 0, Filter) == false)
            {
                //Show error if something is wrong with database
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            // The same comma list is later split by CheckImportDataTableColumns, so every name in
            // it must be present in an import file.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // The namespace names the resource assembly the grid uses to translate column
            // captions.
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            //Attach source to grig for data
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDebitorCreditorGroup.ViewName, Name,
                MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // LocRM must be set before any delete runs, because the delete error path reads
            // LocRM.BaseName.
            TranslateMDIForm();
            // Restores the cursor the same way it was set at the start of Init for each show mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            //Show error if something is wrong  with database
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        //Refresh grid
        private void RefreshGrid()
        {
            //Release memory
            DataTable = null;

            // The setting is compared as the string "1"; any other value skips the forced
            // collection.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            //Fills dataset with data from main table
            MyDebitorCreditorGroup.ListRefresh(ref DataTable, Filter, SORT_String);

            //Show error if something is wrong  with database
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }


        /// <summary>
        /// Translates captions on this form and keeps the returned ResourceManager for later error
        /// messages.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this,
                MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Runs after Init: it applies saved form options, shows any errors collected while
        /// constructing, focuses the inner grid and marks rows listed in SelectedIDs.
        /// </summary>
        private void FormItemGroup_Load(object sender, EventArgs e)
        {
            //Set forms options
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            //If some errors occupied during form initialization then show them
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Errors logged by a failing Init are shown here, once the form exists, rather
                // than from the constructor.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }


            //Gives the direct focus to grid
            dataTreeGridView1.treeGridView1.Select();

            //Set marks on grid depends on values
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDebitorCreditorGroup.IDFieldName);
        }

        //FormiClosing event
        private void FormItemGroup_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save current filter and sort to user settings variables if form opened not like a SELECT
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode saves under Name + "/" + DBName, the same key Init reads, so filter and
                // sort survive restarts.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                // Selection mode saves only the sort, under Name + "/Selection" + DBName with no
                // slash before the database name, for example
                // "FormDebitorCreditorGroup/SelectionMain" when DBName is "Main".
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            //Save grid style
            dataTreeGridView1.SaveGridStyle();

            //Save form options
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            //Raise event with selected IDs and OKClicked
            OnGetDebitorCreditorGroupID(new GetDebitorCreditorGroupIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Called when the user finishes building a filter: the new XML replaces FilterXML, is
        /// turned into Filter, data is reloaded, and the fresh table is handed back so the grid
        /// shows it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            //Set mouse pointer on WaitMouse
            Cursor.Current = Cursors.WaitCursor;

            //Get filter attributres fromfilter returns
            FilterXML = e.FilterXML;
            // FilterXML must be updated before this conversion, since FormClosing later saves
            // FilterXML and not Filter.
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            // RefreshGrid reuses the current SORT_String, so the sort stays in effect under the
            // new filter.
            RefreshGrid();

            //Reload data
            e.pDatatable = DataTable;

            //Set mouse pointer on default
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form with action 0, so new rows are
        /// always created through FormDebitorCreditorGroupUpdate.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            // e.AddChild is passed along, but CallFormUpdate works only from the action code and
            // the current row.
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// The grid asks for fresh data; the new table must be put into e.pDatatable because
        /// RefreshGrid replaced the field.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {   //get cursor and set on WaitCursor
            // Cursor.Current lasts only for this synchronous call and is reset to Default at the
            // end.
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            //get cursor and set on default
            Cursor.Current = Cursors.Default;
        }

        //Set selected rows to mark for delete
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Called once per row; only the first call of a batch has IsProgressStart set, which
            // sizes the progress bar to the number of rows being deleted.
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // The database ID is read from the source row at e.RowIndex and deleted at once; on
            // failure the progress is finished, the grid's delete of that row is cancelled and the
            // errors are shown.
            if (MyDebitorCreditorGroup.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDebitorCreditorGroup.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Advances the progress bar after each row, including a failed one.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// As with inserts, the grid's inline editing is cancelled and editing happens in the
        /// update form with action 1 on the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            //Canceling events, and start editing for record in FormUpdate
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the grid's selected row indexes; selecting rows with IDs 4 and 9
        /// gives "4,9" and leaves SelectedID at 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //Choosing of item generates result of second form and close it 
            //(used when the form is opened as a selection form)

            SelectedIDs = "";
            // These are indexes into SourceDataTable rows, not database IDs, so each is looked up
            // in the ID column below.
            int[] IDs = dataTreeGridView1.GetSelectedRowIndexes();
            if (IDs != null)
            {
                if (IDs.Length > 0)
                {
                    for (int i = 0; i < IDs.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs = SelectedIDs + ",";
                        }
                        // Appends the raw ID value to the comma list; the comma is added only
                        // between items, never at the start or end.
                        SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyDebitorCreditorGroup.IDFieldName];
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyDebitorCreditorGroup.IDFieldName].ToString());
                    }
                }
            }


            // With nothing selected the grid signals that a choice is required and the dialog
            // stays open.
            if (IDs == null || IDs.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                // OKClicked and DialogResult are set before Close so FormClosing reports true to
                // GetDebitorCreditorGroupID.
                OKClicked = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Closes without changing SelectedIDs or OKClicked, so FormClosing reports the values from
        /// construction and false.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        //Calls FormDebitorCreditorGroupUpdate for record selected in main grid
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            //pUpdateAction - type of action  Update = 1, Insert =0, Insert copy = 2

            if (pUpdateAction == 2) //Copy button
            {
                // Action 2 returns at once, so nothing on this form inserts a copy through the
                // update form.
                return;
            }

            // Remembers the current column so the cursor can be put back in the same column after
            // the edit.
            int pGridView1ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int pGridViewRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            if (pUpdateAction > 0) //If it is not new record
            {
                // For an update, the ID is read from the grid's current row; action 0 keeps ID at
                // 0 for a new record.
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditorGroup.IDFieldName].ToString());
            }

            //Calls form FormDebitorCreditorGroupUpdate for edit selected record from grid
            var Form = new FormDebitorCreditorGroupUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            // Setting Owner keeps the modal edit window tied to this form.
            Form.Owner = this;
            if (Form.ShowDialog() == DialogResult.OK)
            {
                // The edit form's ID is taken in both cases, so after an insert it holds the newly
                // created record's ID.
                ID = Form.ID;

                //if insert record then add record to main grid data
                if (pUpdateAction == 0)
                {
                    // A new row carrying only the ID is added first so ListSynchronizeOneRecord
                    // has a row to fill from the view.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyDebitorCreditorGroup.IDFieldName] = Form.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }

                // Re-reads just this ID from the view into the source table, so the grid shows
                // saved values without a full reload.
                MyDebitorCreditorGroup.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditorGroup.ViewName, MyDebitorCreditorGroup.IDFieldName, ID);

                // Finds the grid row for this ID, since sorting or tree order can place it
                // anywhere, and moves the cursor there.
                pGridViewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditorGroup.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(pGridView1ColIndex, pGridViewRowIndex);

                //Give focus on grid
                dataTreeGridView1.Focus();
            }
        }



        #region Menu strip

        /// <summary>
        /// Menu and toolbar handlers only forward to the grid; inserts and edits then come back
        /// through BeforeInsert and BeforeUpdate, which open the update form.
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
            // Goes through the grid's delete, which raises BeforeStartDelete for each marked row
            // and AfterEndDelete at the end.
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
            // The grid's refresh raises BeforeRefreshGrid, which reloads DataTable with the
            // current filter and sort.
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region Main Toolbar

        /// <summary>
        /// Toolbar buttons call the same grid methods as the matching menu items, so both paths
        /// behave alike.
        /// </summary>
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
            // The same four true flags are passed from the menu item below; the finished import
            // comes back in dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true,true,true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true,true,true);
        }

        #endregion
       
        /// <summary>
        /// KeyPreview is on, so the form sees keys before the grid; as an MDI child all keys go
        /// straight to the controls.
        /// </summary>
        private void FormItemGroup_KeyDown(object sender, KeyEventArgs e)
        {
            //Key" Filter for all events on form in the case of grid, or other controlles is in focus But Close form is early to grid
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes only when the helper reports the focus is on a form control, which
                // keeps Escape usable inside the grid's own editors.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            // Return acts as Choose only when the Choose button is meant to be shown, and under
            // the same focus check.
            if (e.KeyCode == Keys.Return)
            {
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        // Called with null arguments; buttonOK_Click does not read sender or e.
                        buttonOK_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the new sort; it is applied on the next refresh and saved at closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saves at once only when a new style was created; other style changes are saved by
        /// SaveGridStyle in FormClosing.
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
        /// Handles a value returned by an extra grid button: "-1" means reload the whole grid,
        /// otherwise it is a comma list of IDs whose rows are re-read and merged into the grid's
        /// source table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The full reload is marshalled onto the grid's thread with Invoke when the call
                // comes from another thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(
                        (MethodInvoker) delegate { dataTreeGridView1.RefreshGrid(); });
                }
                return;
            }
            var ForSyncronization = new DebitorCreditorGroup();
            var TMPDataTable = new DataTable();
            string SafeIDs = "";
            // Only parts that parse as integers go into the SQL list, so " 3, x,7" yields "3,7".
            foreach (var Value in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (int.TryParse(Value.Trim(), out ParsedID))
                {
                    SafeIDs = SafeIDs == "" ? ParsedID.ToString() : SafeIDs + "," + ParsedID;
                }
            }
            // A separate DebitorCreditorGroup reads only the returned IDs into a temporary table,
            // leaving the form's main table untouched.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")");

            //Show error if something is wrong  with database
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                // ShowErrorMessage returning true stops the merge when loading the changed rows
                // failed.
                return;
            }

            var ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            //Synchronize
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker) delegate
                {
                    DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each returned ID is matched in the temporary table and copied into the
                        // grid's source table, then the grid repaints.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
            }
        }

        #region Import

        /// <summary>
        /// Runs after the user confirms the import dialog: the file is read into a table, each row
        /// is saved, and the grid is synchronized with the saved records before a results window
        /// opens.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            var ImportedResultsDataTable = new DataTable();
            // The reader keeps its own ErrorDescription, which is shown if the file cannot be
            // read.
            var MyImportData = new ImportData();

            // A separate object is reused for every imported row so the form's main
            // DebitorCreditorGroup is left untouched.
            DebitorCreditorGroup ImportObject = new DebitorCreditorGroup();

            bool retOK = true;
            bool retLIST = true;
            retOK = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, e.ImportType,
                e.ImportFilePathAndName, "", true);
            if (retOK)
            {
                // Rows are saved only when the file was read; retLIST stays true otherwise and is
                // not checked in that case.
                retLIST = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;

            // A file that could not be read is reported with the import's own error text, and
            // nothing else is done. A missing column found by ListImportData is reported and
            // stops it as well; otherwise the grid is synchronized with the rows that were saved.
            if (retOK == false)
            {
                // File read errors come from MyImportData, not from ActiveDatabase, so they are
                // shown through the overload taking explicit text.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (retLIST == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Re-reads from the database only rows marked OA_ImportSucceeded, so failed rows never
            // reach the grid.
            DataTable ImportedResultsDataTableReduced = ImportObject.GetDataTable(ActiveDatabase, 0,
                ImportObject.IDFieldName + " IN(" +
                MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName,
                    "OA_ImportSucceeded") + ")");

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedResultsDataTableReduced, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The results window gets the full imported table, including failed rows with
                // their error columns.
                var frmResults = new FormFormImportResult(ImportedResultsDataTable,
                    MyDORVOTRO_Interface, dataTreeGridView1, MyDebitorCreditorGroup.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                frmResults.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frmResults.Show();
                try
                {
                    // Moves the cursor to the first saved record; with no saved rows, Rows[0]
                    // throws and the empty catch leaves the cursor where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        ImportObject.IDFieldName, ImportedResultsDataTableReduced.Rows[0][ImportObject.IDFieldName].ToString(),
                        -1, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Saves every imported row as a DebitorCreditorGroup, adding status columns to the table;
        /// it returns false only when a required column is missing, and failures of single rows are
        /// recorded in those columns.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, DebitorCreditorGroup ImportObject)
        {
            // Headers may arrive in the translated language; they are mapped back to the names in
            // ColumnNamesForImport before the check.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);
            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false)
            {
                return false;
            }
            // An empty file passes the column check and returns true without adding the status
            // columns.
            UInt32 importRowsCountTotal = (UInt32)ImportedDataTable.Rows.Count;
            if (importRowsCountTotal == 0)
            {
                return true;
            }

            // Progress is sized by the row count and advanced once per row with its zero-based
            // index.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool retOK = true;
            int i = 0;
            //Importing rows
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            // OA_ImportSucceeded and these text columns are read later by ConcatenateIDs and the
            // results form.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Starts as false so a row that fails at any step is left marked as not imported.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // Runs each step only if the one before it succeeded: load or create the record,
                // copy fields, then save.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportObject) &&
                    ImportObject.Update())
                {
                    // Writes the saved ID back into the row, so a newly inserted record's ID can
                    // be found by ConcatenateIDs.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Copies only the newest error into the row and then clears the whole error
                    // list, so the next row starts with no leftover errors and
                    // fillPropertiesFromImportRow is not failed by them.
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
            return retOK;
        }

        /// <summary>
        /// In insert mode every row starts a new record; otherwise the row's ID must load an
        /// existing record, and a failed load fails that row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, DebitorCreditorGroup ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // GetIntValue turns the ID cell text into an int before the lookup.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns at the first missing name, so the error lists only that column even when several
        /// are missing.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, DebitorCreditorGroup ImportObject)
        {

            string[] ColumnNames = ColumnNamesForImport.Split(',');
            for (int i = 0; i < ColumnNames.Length; i++)
            {
                // With "OA_DebitorCreditorGroupID,Name", an import file must have both columns.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnNames[i]) == false)
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnNames[i], "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the Name column into the import object after requiring a non-empty ID cell, in
        /// both insert and update mode.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DebitorCreditorGroup ImportObject)
        {
            //ID can be set empty value if it is AddingNew

            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The reported row number is one-based: the third row of the table gives "Row
                // number [3]".
                ActiveDatabase.ErrorAdd(00, "",
                    "[" + ImportObject.IDFieldName + "] " + "<T>Field value required!</T>" + " " + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() +
                    "]",
                    "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // Name is trimmed, so surrounding spaces in the import file are not stored.
            ImportObject.Name = row["Name"].ToString().Trim();
            // Any error already in the list fails the row here, which is why ListImportData clears
            // the list after each failed row.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }
        #endregion

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress bar started by BeforeStartDelete once the grid has finished the whole
        /// batch.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Copy from the toolbar and from the menu both use the grid's CopyMarkedRecords.
        /// </summary>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Runs after FormClosing has saved settings and raised the result event, so disposing the
        /// helpers and grid here no longer affects them.
        /// </summary>
        private void FormDebitorCreditorGroup_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDebitorCreditorGroup.Dispose();
            dataTreeGridView1.Dispose();
            // As in RefreshGrid, the forced collection runs only when the setting equals "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
