/*
 * Shows Comments records in a tree grid, either as an MDI child window or as a dialog that returns
 * the IDs the user chose. The constructor stores the display mode and the database connection,
 * then Init lays out the form and reads the saved filter and sort settings. It fills the DataTable
 * field through the Comments business object and binds it to dataTreeGridView1. After that the
 * grid drives the form through events: insert and update open FormCommentsUpdate, delete calls
 * Comments.Delete, and filter and refresh query the database again. Import, copy and paste all
 * fill a Comments object row by row through DetectCodeAndParent and fillPropertiesFromImportRow
 * and save it with Update, collecting failures in the ActiveDatabase error table. On closing, the
 * filter and sort settings are written under the same keys Init read, and GetCommentsID reports
 * the selection.
 */
namespace JaldaDor
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.Reflection;
    using System.Resources;
    using System.IO;
    using OA_InterfaceOptions;
    using GalmeBex;
    using System.Data.SqlClient;
    using OA_BusinessObject;
    using System.Data.SqlServerCe;
    using VELVETRO;

    /// <summary>
    /// Comments list form
    /// </summary>
    public partial class FormComments : Form, TranslateMDI
    {

        #region Public Event's Delegates
        /// <summary>
        /// Raised from FormComments_FormClosing with the comma-separated SelectedIDs and whether
        /// Choose was used, so a caller of a non-modal selection window can still get the result.
        /// </summary>
        public event GetCommentsIDEventHandler GetCommentsID;

        protected virtual void OnGetCommentsID(GetCommentsIDEventArgs e)
        {
            // The event is raised only when someone has subscribed. Closing without a subscriber
            // does nothing extra.
            if (GetCommentsID != null)
                GetCommentsID(this, e);
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Passed as the last argument of SetDataSourse when the grid is bound in Init.
        /// </summary>
        string TaskMenuGUID = "9cc18385-bb7e-421d-9bd7-4f1cfbb3be1d";
        /// <summary>
        /// Comma-separated list of the columns an import file is matched against.
        /// BackTranslateDatatableColumns uses it to map the file's headers back to these names, and
        /// FormFormImportResult receives it as well.
        /// </summary>
        string ColumnNamesForImport = "OA_CommentsID,Comment"; //Column name which will be used in import
        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        /// <summary>
        /// Copied from the DataBase object in the constructor. It decides whether DBCeConnection or
        /// DBConnection is filled; the other stays null.
        /// </summary>
        private bool isDBCompactEdition;     // Boolean value to detetect is database SQL Server or Local database
        DORVOTRO_Interface MyORIS_Interface;             // DORVOTRO_Interface(source of interface events etc.)
        /// <summary>
        /// The filter in XML form, as the grid's filter dialog produces it. Filter is always
        /// recomputed from it with GetWHERE_From_FilterXML, so change the two together.
        /// </summary>
        private string FilterXML = "";              // Variable to store Filter string passed to Datatable function
        /// <summary>
        /// Sort expression handed to the grid and to ListFillData in CopyToClipboard. It is updated
        /// by AfterConstructSort and saved on closing.
        /// </summary>
        private string SORT_String = "";              // Variable to store Sort string passed to Datatable function
        /// <summary>
        /// The WHERE text actually passed to ListFillData and ListRefresh. In selection mode it
        /// first holds the caller's filter XML, which Init then converts in place.
        /// </summary>
        private string Filter = "";              // Variable to store Filter string passed to Datatable function
        SqlConnection DBConnection;           // connection with Enterprise Database
        SqlCeConnection DBCeConnection;         //connection with local (CETools) Database

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Comments MyComments = new Comments();  //Business Object.
        /// <summary>
        /// Grid source table for this form. RefreshGrid replaces it through a ref parameter, and
        /// the grid gets the new instance through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable(); //For Comments list

        /// <summary>
        /// Comma-separated IDs, for example "4,9". On opening, these rows are preselected in Load,
        /// and buttonOK_Click rebuilds the value from the rows selected in the grid.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Holds the ID of the last row in the selection order. With selected IDs 4 then 9 it ends
        /// as 9.
        /// </summary>
        public int SelectedID;               // In this variable is returned last selected item ID while form is open in Selection mode

        /// <summary>
        /// Only the second constructor sets this. Through the first one it keeps its default of
        /// false, so in selection mode the Choose and Close buttons are hidden and Enter does not
        /// choose.
        /// </summary>
        bool ShowChooseButton; //Show or not "Choose" button in Form while form is open in Selection mode
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set only by buttonOK_Click just before closing; closing by any other path reports false
        /// through GetCommentsID.
        /// </summary>
        bool OKClicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Short form of the constructor. No preselected IDs, filter or sort is passed in, and
        /// ShowChooseButton stays false.
        /// </summary>
        public FormComments(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            //If it is Local or Enterprise Database
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection matching the database type is kept, so code using the other
            // field would find null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before Init because Init repositions and configures the
            // designer's controls.
            InitializeComponent();

            // An exception from Init does not stop construction. It is logged into
            // ActiveDatabase's error list, and FormComments_Load shows it when the form opens.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // The error number -1 and the form name are used as the error's identity and trace
                // names.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                                                                 this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FormComments(
                          OAFormShowModeENUM pOAFormShowMode,
                          DataBase pActiveDatabase,
                          DORVOTRO_Interface pORIS_Interface,
                          string pSelectedIDs = "",
                          string pFilter_String = "",
                          string pSORT_String = "",
                          bool pShowChooseButton = true
                         )
        {
            //If it is Local or Enterprise Database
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
            // All state is stored before InitializeComponent and Init, because Init reads Filter,
            // SORT_String, ShowChooseButton and the connection fields.
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // The window gets its own taskbar entry when it has no owner at this point, and none
            // when it has one.
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                                                                 this.Name, "", "", 0);
            }
        }
        #endregion

        #region Init and Main procedures

        /// <summary>
        /// Main
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the whole client area and the dialog buttons are
            // hidden; only the thread cursor changes. In dialog mode the application-wide wait
            // cursor is used and DoEvents lets it show right away.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;

                // In dialog mode the three tool strips become visible and are placed side by side
                // with fixed sizes, because the designer leaves them hidden and undocked.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // With the designer widths, toolStripAction is 156 wide, so toolStripTools starts
                // at x 156, and toolStripMiscellaneous at 156 + 322 = 478.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts directly under the action tool strip, 25 pixels down with the
                // designer height.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the Choose button the grid also takes the button row. With the
                    // designer values, 389 - 0 - 25 + 24 - 2 gives a height of 386 instead of 362.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y
                                             - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // Leaves a two-pixel gap above the buttons: 389 - 0 - 25 - 2 = 362 with the
                    // designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y
                                             - toolStripAction.Height - 2;
                }
            }

            //dataTreeGridView1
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

            // Settings keys are the form name plus database name. For a database named Main, MDI
            // mode uses "FormComments/Main" and selection mode uses "FormComments/SelectionMain",
            // with no slash after Selection. FormComments_FormClosing writes to the same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                // An MDI child ignores any filter from the caller and starts from the last saved
                // filter XML.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    //If Filter is provided from calling object use it, otherwise use last used filter
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In selection mode the caller's filter string is taken as filter XML. It is kept
                // as FilterXML for the grid, and its WHERE form replaces Filter.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort supplied by the caller wins. Only an empty one falls back to the saved
                // selection-mode sort.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            // Loads the list rows matching Filter into DataTable. On failure the error is shown,
            // but the grid is still bound to whatever the table holds.
            if (!MyComments.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Binds the loaded table and passes the grid the filter XML, the sort, the tool
            // strips, the Tools menu and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyComments.ViewName, Name, MyORIS_Interface,
                                        FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            //if GridForm starts in form.ShowDialog() mode then GUI has to be translated in the opened form's contsructor
            //if in form.Show() mode then GUI has to be translated after control transfer to called window via 
            //System.Windows.Forms.Application.OnFormOpened which is wrapped in VELVETRO object.
            TranslateMDIForm();
            // Undoes whichever wait cursor the first branch of Init set for this mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors that the settings, load and binding steps added to ActiveDatabase.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Collect GCC so that we are sure it is cleared from memory
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before ListRefresh builds a new one through the ref
            // parameter. When the database's EnableLaunchGCC setting is "1", a full garbage
            // collection runs in between.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyComments.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Solve MDI child form transalation
        /// </summary>
        public void TranslateMDIForm()
        {
            // Stores the ResourceManager returned by the translation. BeforeStartDelete reads its
            // BaseName when it reports errors, so LocRM must be set before any delete.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        #region

        /// <summary>
        /// Restores the saved size and state, then shows errors left from the constructor, for
        /// example an exception caught around Init.
        /// </summary>
        private void FormComments_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            
            //If called in selection mode select items which should be already selected
            dataTreeGridView1.treeGridView1.Select();
            // Focuses the grid and preselects the rows whose IDs are in SelectedIDs, so a
            // selection dialog opens showing the caller's current choice.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyComments.IDFieldName);
        }

        /// <summary>
        /// In MDI mode both the filter XML and the sort are saved; in selection mode only the sort
        /// is saved, under the "/Selection" key that Init reads.
        /// </summary>
        private void FormComments_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save filter settings.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                //Sorting by last used clumn and in last used order
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                //Sorting by last used clumn and in last used order
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            //save grid style on --> on closing from UC GUI
            dataTreeGridView1.SaveGridStyle();

            //save last used form option proerties: size, state..
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised on every close. OKClicked tells the subscriber whether SelectedIDs came from
            // the Choose button or is just the value the form was opened with.
            OnGetCommentsID(new GetCommentsIDEventArgs(this.SelectedIDs, OKClicked));
        }
        #endregion

        #region DataGridView events

        /// <summary>
        /// The grid has built a new filter. It is stored in both forms, the data is queried again
        /// with the new WHERE, and the new table is handed back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;  //access FilterXML Property
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); //access Filter Property
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The grid's own insert is cancelled, and the new record is entered in FormCommentsUpdate
        /// instead. Action 0 means insert.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Runs on each grid refresh. It reloads from the database with the current Filter and
        /// gives the grid the new table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once for each row being deleted. The progress bar starts only when the grid flags
        /// the first call, and it is sized to RowsForDelete.Length.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // Deletes by the ID in the source row at e.RowIndex. On failure the progress bar is
            // closed, the grid's delete is cancelled and the error is shown.
            if (!MyComments.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyComments.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Advances the progress bar after each row. AfterEndDelete closes it.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// The grid's inline edit is cancelled, and the current record opens in FormCommentsUpdate
        /// with action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs in grid selection order. For example, rows holding IDs 4 and 9 give
        /// "4,9", and SelectedID becomes 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] rowindex = dataTreeGridView1.GetSelectedRowIndexes();

            if (rowindex != null && rowindex.Length > 0)
            {
                for (int i = 0; i < rowindex.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[rowindex[i]][MyComments.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rowindex[i]][MyComments.IDFieldName].ToString());
                }
            }

            // With nothing selected the form stays open and the grid shows its alarm, so OK never
            // returns an empty selection.
            if (rowindex == null || rowindex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            else
            {
                // OKClicked is set before Close, because FormClosing reads it when it raises
                // GetCommentsID.
                OKClicked = true;
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Grid update

        /// <summary>
        /// CallFormUpdate
        /// </summary>
        /// <param name="pUpdateAction"></param>
        /// <param name="AddChild"></param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            //pUpdateAction= 0 then_Insert, else Update
            if (pUpdateAction == 2) return;

            // The grid column and row are read before the dialog opens, so the column can be
            // restored afterwards.
            int CurentColumnindex = dataTreeGridView1.GetGridViewColIndex();
            int CurentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int CommentsID = 0;
            // Any action above 0 edits an existing record, so its ID comes from the current source
            // row. An insert opens the dialog with ID 0.
            if (pUpdateAction > 0)
            {
                CommentsID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]
                                                                        [MyComments.IDFieldName].ToString());
            }

            // FormCommentsUpdate is modal and owned by this form. The grid changes only when it
            // returns OK.
            FormCommentsUpdate frmupdate = new FormCommentsUpdate(pUpdateAction, CommentsID, ActiveDatabase, MyORIS_Interface);
            frmupdate.Owner = this;
            if (frmupdate.ShowDialog() == DialogResult.OK)
            {
                CommentsID = frmupdate.ID;
                // After an insert the grid has no row for the new record yet, so a row holding
                // only the new ID is added first. ListSynchronizeOneRecord then fills it from the
                // view.
                if (pUpdateAction == 0)
                {
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyComments.IDFieldName] = frmupdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }

                // Re-reads this single record from MyComments.ViewName into the source table
                // instead of reloading the whole list.
                MyComments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyComments.ViewName, MyComments.IDFieldName, CommentsID);
                // Finds the row by ID because sorting can move it. For example, after inserting ID
                // 42 the cursor goes to the row holding 42, in the column remembered earlier.
                CurentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyComments.IDFieldName, CommentsID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(CurentColumnindex, CurentRowIndex);
                dataTreeGridView1.Focus();
            }
        }
        #endregion

        #region Menu items click events
        /// <summary>
        /// The menu items and the toolbar buttons below only forward to the grid. The grid then
        /// raises its Before* events, which send insert and update back to CallFormUpdate and
        /// delete to BeforeStartDelete.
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
            // Starts the grid's refresh, which raises BeforeRefreshGrid and reloads through
            // RefreshGrid.
            dataTreeGridView1.RefreshGrid();
        }

        #endregion

        #region Toolbar click events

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

        #endregion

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
            // The import dialog's OK comes back through ImporFormOKClick, where the file is
            // actually processed.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Keyboard shortcuts apply only in dialog mode. KeyPreview is on, so the form sees keys
        /// before its controls do.
        /// </summary>
        private void FormComments_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes only when DetectFocusOnFormControll returns true for this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            // Enter acts like Choose only when the Choose button is shown.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's latest sort so FormComments_FormClosing can save it.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved immediately. Other styles are saved on closing.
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

        /// <summary>
        /// Both the Form options menu item and its toolbar button use this method.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            #region "Refresh grid because as returned value has come -1"
            // A return value of "-1" only asks for a full refresh. The refresh is marshalled to
            // the grid's thread when needed.
            if (e.ReturnValue.Trim() == "-1")
            {
                //Refresh grid and return
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                return;
            }
            #endregion

            #region "Fill values to grid"
            // Loads only the returned records into a separate table. Each comma-separated piece is
            // parsed as an integer, and a piece that fails to parse becomes 0, so " 12,x,7" gives
            // the filter "IN (12,0,7)".
            Comments ForSyncronization = new Comments();
            DataTable TMPDataTable = new DataTable();
            string SafeReturnIDs = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(','), id =>
            {
                int value;
                int.TryParse(id, out value);
                return value.ToString();
            }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnIDs + ")", "", 0);
            // When loading errors are shown, the method returns and the grid is left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;

            //Comments records in the grid for editing have to be
            //updated with the returned IDs
            //"Refreshing" after will update all grid and that is very slow process at the moment
            
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    // Copies each returned record from the temporary table into the grid's source
                    // table by ID, then repaints. This avoids reloading the whole list.
                    DataTable DT = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DT,
                            ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                }));
            #endregion

        }

        /// <summary>
        /// Handles the import dialog's OK. The file is read into a table, each row is saved, and
        /// then only the imported records are merged into the grid.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedResultsDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            Comments ImportObject = new Comments();

            bool DataTableIsImported = true;
            bool ResultIsImported = true;

            //Get datatable with results from either Excel or XML file
            DataTableIsImported = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

            // Rows are saved only when the file could be read. A read failure is reported using
            // MyImportData's description, because the error did not come from the database.
            if (DataTableIsImported)
            {
                ResultIsImported = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!DataTableIsImported)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0,
                                /*ModuleName */"ImportData",
                                Class: "",
                                EntryPoint: "Import",
                                DLL_Name: "VELVETRO");

                return;
            }
            if (!ResultIsImported)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Queries the database again for the imported records. The IN list is built from the
            // ID column of the imported table, using the OA_ImportSucceeded column that
            // ListImportData added.
            DataTable TMP_DataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" 
                                                  + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // When the grid is updated, a non-modal result window opens. It is owned by the parent
            // form returned by GetParentForm and gets the per-row results.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMP_DataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(ImportedResultsDataTable, MyORIS_Interface,
                                                                     dataTreeGridView1, MyComments.IDFieldName,
                                                                     e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();

                //Make the row with last imported record the first visible row
                //or imported records will be ordered so that on may locate last imported row
                try
                {
                    // Moves the current row to the first fetched record. The empty catch means a
                    // failed lookup, for example when no rows came back and Rows[0] throws, leaves
                    // the grid where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TMP_DataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Translated column headers are mapped back to the names in ColumnNamesForImport first,
        /// because the column check and the row copy look up columns by those names.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Comments ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, this.MyORIS_Interface,
                                                                   this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            // An empty table returns true right away, before the result columns are added.
            int Count = ImportedDataTable.Rows.Count;
            if (Count == 0)
                return true;

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);
            bool ResultIsImported = true;
            int Progresscounter = 0;

            // Four columns record each row's result for the result window. OA_ImportSucceeded
            // starts false for each row and is set true only after a successful save.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(Progresscounter);
                Progresscounter++;

                // The three steps run in order and stop at the first failure: create or load the
                // record, copy the fields, then save.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                 && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject)
                 && ImportObject.Update())
                {
                    // Writes the ID the database assigned back into the row. This lets the caller
                    // fetch and locate the imported records afterwards.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the most recent error is copied to the row. For example, with three
                    // errors logged the one at index 2 is used. The error table is then cleared,
                    // so the next row starts without old errors.
                    int ExceptionIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ExceptionIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ExceptionIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ExceptionIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ExceptionIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();
            return ResultIsImported;
        }

        /// <summary>
        /// With insert chosen, a new empty record is created. Otherwise the record with the row's
        /// ID is loaded, and a missing or unreadable ID makes the row fail.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Comments ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                return false;
            return true;
        }

        //Can not import where column for detecting current element (and Parent) does not exist
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords,
                                                                            Comments ImportObject)
        {
            // Both the ID column and the Comment column must exist, even when inserting. Each
            // missing column adds error 51003 and stops the import before any row is touched.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" +
                                        ImportObject.IDFieldName + "]",
                    /*SubjectName*/"", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        /*TraceClassName*/GetType().Name,
                                        /*TraceProcedureName*/"CheckImportDataTableColumns",
                                        /*TraceModuleName*/"JaldaDor", 0);
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Comment"))
            {
                
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Comment</T>]", 
                                        /*SubjectName*/"", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        /*TraceClassName*/GetType().Name,
                                        /*TraceProcedureName*/"CheckImportDataTableColumns",
                                        /*TraceModuleName*/"JaldaDor", 0);
                return false;
            }

            return true;
        }        

        #region Paste
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, so both parts act
            // the same.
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
        /// Copies the records behind the selected grid rows by querying them again from the
        /// database with an ID IN filter and the current sort, rather than taking the grid's
        /// values.
        /// </summary>
        private void CopyToClipboard()
        {
            //should be exported from SQL database, not from grid source dataview
            DataTable TMP_DataTable = new DataTable();
            TMP_DataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            // A new Comments instance is used here. It hides the field of the same name inside
            // this method.
            Comments MyComments = new Comments();
            string localFilter = Filter;

            localFilter = MyComments.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMP_DataTable, MyComments.IDFieldName, true) + ")";

            DataTable ExportedDataTable = new DataTable();
            if (!MyComments.ListFillData(ActiveDatabase, ref ExportedDataTable, 0, localFilter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            IDataObject ida = new DataObject();
            DataSet DS = new DataSet();
            // The table is placed in a DataSet on the clipboard. PasteFromClipboard reads only
            // data of DataSet type, and only its first table.
            DS.Tables.Add(ExportedDataTable.Copy());

            ida.SetData(DS);
            // Passing false means the data is not kept on the clipboard after the application
            // exits.
            System.Windows.Forms.Clipboard.SetDataObject(ida, false);

        }

        private void PasteFromClipboard()
        {
            // An empty DataObject replaces a null clipboard result, so the type check below works
            // either way.
            IDataObject ClipboardData = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();

            DataSet ClipboardDataSet;
            // Anything on the clipboard other than a DataSet is ignored and nothing is pasted.
            if (ClipboardData.GetDataPresent(typeof(DataSet)))
            {
                ClipboardDataSet = (DataSet)ClipboardData.GetData(typeof(DataSet));
            }
            else
            {
                return;
            }
            DataTable ClipboardDataTable = ClipboardDataSet.Tables[0];
            ListPasteData(ActiveDatabase, ClipboardDataTable);
        }

        /// <summary>
        /// Each pasted row is always inserted as a new record and appended to the grid. It reuses
        /// the import steps with insert forced on.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int Count = PastedDataTable.Rows.Count;
            if (Count == 0)
                return;
            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + Text);

            int Progresscounter = 0;
            Comments PasteObject = new Comments();
            int CurentColumnindex = dataTreeGridView1.CurrentColumnIndex;
            // Remembers the old row count, which is the index of the first appended row. With 5
            // existing rows, the cursor goes to row 5 after pasting.
            int CurentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // PasteErrors is an empty copy of the error table's structure. Errors are moved into
            // it before each row, so the error check in fillPropertiesFromImportRow sees only the
            // current row's errors.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(Progresscounter);
                Progresscounter++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(row, true, PasteObject)
                 && fillPropertiesFromImportRow(PastedDataTable, row, PasteObject)
                 && PasteObject.Update())
                {
                    // A placeholder row holding only the new ID is added, then filled from the
                    // view by ListSynchronizeOneRecord.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[PasteObject.IDFieldName] = PasteObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
            }

            dataTreeGridView1.SetCurrentCell(CurentColumnindex, CurentRowIndex);
            MyORIS_Interface.ProgressFinish();
            // The errors collected from all rows go back into the database error table, so one
            // message at the end shows every failed row.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, Comments PasteObject)
        {
            // The row must have a value in the ID field, even for an insert. For example, the
            // first data row with an empty ID reports row number 1.
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                    /*SubjectName*/"", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        /*TraceClassName*/GetType().Name,
                                        /*TraceProcedureName*/"CheckImportDataSetColumns",
                                        /*TraceModuleName*/"JaldaDor", 0);
                return false;
            }

            // Comment is copied, trimmed, only when the column exists. Otherwise the object keeps
            // the value that AddNew or Get gave it.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                PasteObject.Comment = row["Comment"].ToString().Trim();
            }

            // Any error in ActiveDatabase fails the row, including errors added before this call.
            // That is why both callers clear the error table between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }
        #endregion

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
        /// Closes the progress bar that BeforeStartDelete opened for a multi-row delete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();


        }

        /// <summary>
        /// Releases the table, the helper objects, the business object and the grid after the form
        /// has closed. When EnableLaunchGCC is "1", a full garbage collection follows.
        /// </summary>
        private void FormComments_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyComments.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
#endregion
