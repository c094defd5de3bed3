/*
 * Shows a list of cities in a grid and lets the user add, edit, delete, copy, paste, import,
 * filter and sort them, and optionally choose one or more cities. In MDI-child mode the grid fills
 * the form, and the filter and sort are loaded from saved settings and saved again on closing. In
 * other modes the tool strips are shown, with an optional Choose button. The constructor runs
 * Init, which loads rows through the City business object and binds them to the grid. Most grid
 * commands go through grid events back to this form. On closing, the GetCityID event passes the
 * chosen IDs and whether Choose was pressed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OA_BusinessObject;
using VELVETRO;
using OA_InterfaceOptions;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormCity : Form, VELVETRO.TranslateMDI
    {
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Business object that loads, deletes and synchronizes the grid's rows; its IDFieldName
        /// and ViewName name the key column and the source view used throughout the form.
        /// </summary>
        OA_BusinessObject.City MyCity = new OA_BusinessObject.City();

        /// <summary>
        /// Rows loaded by Init and RefreshGrid; the filter and refresh handlers pass it back to the
        /// grid through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();

        string DBName;
        OA_BusinessObject.DataBase ActiveDatabase;
        ResourceManager LocRM;
        bool isDBCompactEdition;
        DORVOTRO_Interface MyORIS_Interface;

        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// Only the second constructor sets this. With the first constructor it stays false, so in
        /// non-MDI mode Init hides the Choose and Close buttons.
        /// </summary>
        bool ShowChooseButton;
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Passed unchanged to the grid in SetDataSourse.
        /// </summary>
        string TaskMenuGUID = "D5BE9FC2-9395-40ED-B2B8-04C0EF28B43E";
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last selected row in the loop, so with several
        /// rows selected only the last ID is kept here.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Comma-separated chosen IDs. A value passed in preselects rows in FormCity_Load, and
        /// buttonOK_Click rebuilds it from the selection.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// The columns an import file may hold. The grid receives it, and ListImportData uses it to
        /// back-translate column headers.
        /// </summary>
        string ColumnNamesForImport = "OA_CityID,Name,Country";

        /// <summary>
        /// Set only by buttonOK_Click, so the GetCityID subscriber can tell a Choose from any other
        /// close.
        /// </summary>
        bool OKClicked = false;

        /// <summary>
        /// FilterXML holds the filter as the grid's filter dialog builds it, and Filter holds the
        /// WHERE text derived from it by GetWHERE_From_FilterXML. SORT_String is the current sort,
        /// which is saved between sessions.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        #region EVENTS

        /// <summary>
        /// Raised from FormCity_FormClosing with SelectedIDs and OKClicked; the null check lets the
        /// form close with no subscriber.
        /// </summary>
        public event GetCityIDEventHandler GetCityID;
        protected virtual void OnGetCityID(GetCityIDEventArgs e)
        {
            if (this.GetCityID != null)
            {
                this.GetCityID(this, e);
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// This overload takes no selection, filter or sort. An exception from Init is logged with
        /// ErrorAdd and is not rethrown, so the form still gets built with whatever Init finished.
        /// </summary>
        public FormCity(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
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
            MyORIS_Interface = pORIS_Interface;
            // Must come before Init, because Init sets properties on the controls created here.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception Err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
                return;
            }
        }

        /// <summary>
        /// Used when the form is opened for choosing. pFilter_String is treated as filter XML by
        /// Init, and an empty pSORT_String makes Init fall back to the saved selection sort.
        /// </summary>
        public FormCity(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface
            , string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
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
            catch (Exception Err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
                return;
            }
        }
        #endregion

        #region INIcIALIZE

        /// <summary>
        /// Sets up the layout for the show mode, works out the filter and sort, loads rows with
        /// ListFillData and binds them to the grid. Errors from loading are shown, but setup goes
        /// on either way.
        /// </summary>
        void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {                
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor show before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = false;
                this.toolStripTools.AutoSize = false;
                this.toolStripMiscellaneous.AutoSize = false;
                // The strips sit side by side. With the designer widths, Action is 156 wide at X
                // 0, so Tools starts at 156, and Tools is 322 wide, so Miscellaneous starts at
                // 478.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the designer sizes (button at Y 389 and height 24, strip at Y 0 and
                    // height 25), the grid is 389 - 0 - 25 + 24 - 2 = 387 tall here, taking over
                    // the space of the hidden buttons, and 362 in the else branch.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - (toolStripAction.Height)) + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - (toolStripAction.Height)) - 2;
                }
            }

            // These flags control which commands the grid offers. The insert, update, delete, copy
            // and paste commands come back as the Before* events handled below.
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
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // MDI mode keeps filter and sort under the key form name plus "/" plus database
                // name. For example "FormCity/Main" for a database named Main.
                // FormCity_FormClosing writes the same keys.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // The constructor's filter string is taken as XML and turned into WHERE text. Only
                // the sort uses the separate "/Selection" key, so a choosing dialog does not
                // change the MDI list's saved filter.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }
            // Loads the rows with the WHERE text and no sort. The sort string goes to the grid
            // through SetDataSourse instead.
            if (MyCity.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "") == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the data and the filter and sort state, together with the tool strips
            // and the Tools menu item, so its commands can be reached from them.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCity.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors that built up during setup, including those from translation.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the rows through ListRefresh using the current Filter. Callers then give the
        /// grid the new table. GC.Collect runs only when the database setting EnableLaunchGCC is
        /// "1".
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyCity.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, MyORIS_Interface, null, false);
        }

        #endregion

        #region FORMs EVENTs

        /// <summary>
        /// Applies the saved form options. It then focuses the inner grid and marks the rows whose
        /// IDs are listed in SelectedIDs.
        /// </summary>
        private void FormCity_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCity.IDFieldName);
        }

        /// <summary>
        /// Saves filter and sort under the same keys Init reads: both for MDI mode, only the sort
        /// for the selection mode. Then it saves the grid style and form options.
        /// </summary>
        private void FormCity_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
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

            // Raised last, after the settings are saved, so the subscriber sees the final
            // SelectedIDs and OKClicked.
            OnGetCityID(new GetCityIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid raises this after its filter dialog builds new XML. The WHERE text is derived
        /// again, the rows are reloaded, and the new table is returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in insert mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The grid calls this for each row it deletes. The first call, with IsProgressStart set,
        /// starts a progress bar sized to the number of rows. A failed Delete closes the progress
        /// bar, cancels the rest and shows the error, and AfterEndDelete closes the progress bar
        /// after a normal run.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // The city ID is read from the source table row at e.RowIndex and parsed as an
            // integer, so the key column must hold a number.
            if (MyCity.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCity.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's own editing and opens the edit form in update mode (action 1) for the
        /// current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected grid rows in selection order. For example, rows
        /// with IDs 5 and 9 give "5,9" and SelectedID 9.
        /// </summary>
        void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] dataTreeGridViewSelectedRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (dataTreeGridViewSelectedRows != null && dataTreeGridViewSelectedRows.Length > 0)
            {
                for (int i = 0; i < dataTreeGridViewSelectedRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[dataTreeGridViewSelectedRows[i]][MyCity.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridViewSelectedRows[i]][MyCity.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid is asked to signal that a choice is required, and
            // the form stays open.
            if (dataTreeGridViewSelectedRows == null || dataTreeGridViewSelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Setting DialogResult before Close lets a ShowDialog caller read OK, and
            // FormCity_FormClosing then reports OKClicked as true.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormCityUpdate as a modal dialog. Action 0 adds a record and action 1 edits the
        /// current one, and action 2 returns at once. After OK, the record is synchronized into the
        /// grid's source table and the cursor moves to it, in the column that was current before.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }
            int Col = dataTreeGridView1.GetGridViewColIndex();
            int Row = dataTreeGridView1.GetGridViewRowIndex();

            int tmpID = 0;
            // Only updates need an existing ID. An insert passes 0 and reads the new ID back from
            // MyForm.ID.
            if (pUpdateAction > 0)
            {
                tmpID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCity.IDFieldName].ToString());
            }
            FormCityUpdate MyForm = new FormCityUpdate(pUpdateAction, tmpID, ActiveDatabase, MyORIS_Interface);
            MyForm.Owner = this;
            if (MyForm.ShowDialog() == DialogResult.OK)
            {
                tmpID = MyForm.ID;
                // A new record has no grid row yet, so a row holding only its ID is added first.
                // ListSynchronizeOneRecord then gets that ID and the view name.
                if (pUpdateAction == 0)
                {
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyCity.IDFieldName] = MyForm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }
                MyCity.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCity.ViewName, MyCity.IDFieldName, tmpID);
                // The row is found again by ID, because synchronizing may put the record at a
                // different grid position.
                Row = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCity.IDFieldName, tmpID.ToString(), 0, false);
                dataTreeGridView1.SetCursor(Col, Row);
                dataTreeGridView1.Focus();
            }

        }

        /// <summary>
        /// The menu items and tool buttons below only forward to the matching grid command. The
        /// grid then raises its Before* events back to this form where needed.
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
        /// Reads the file chosen in the grid's import dialog into a table, then writes each row
        /// through ListImportData. On success it reloads the stored records into the grid and shows
        /// a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.City ImportObject = new OA_BusinessObject.City();
            bool BackTrSuccesed = true;
            bool ImportSuccesed = true;
            // Two flags are kept. If the file cannot be read, the handler stops with the reader's
            // message, and a missing column with its error. Otherwise the grid is brought up to
            // date with the rows that were stored.
            BackTrSuccesed = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            // The import into the database runs only if the file was read.
            if (BackTrSuccesed == true)
            {
                ImportSuccesed = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords
                , ImportObject
                );
            }
            Cursor.Current = Cursors.Default;
            // A read failure shows the reader's ErrorDescription. A write failure shows the errors
            // collected on ActiveDatabase.
            if (BackTrSuccesed == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else if (ImportSuccesed == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // Reloads from the database the records whose IDs ConcatenateIDs gathers from the
            // result table. It is passed OA_ImportSucceeded and "0" as its column and value
            // arguments.
            DataTable ShowingDataTable = ImportObject.GetDataTable(ActiveDatabase, 0
                , ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")"
                , "");
            // The result form is shown without a modal loop. Its owner is the form's parent form,
            // as returned by GetParentForm.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ShowingDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedResultsDataTable
                    , MyORIS_Interface, dataTreeGridView1, MyCity.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormImportResult.Show();
                try
                {
                    // If ShowingDataTable has no rows, Rows[0] throws, and the empty catch leaves
                    // the current row as it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ShowingDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes each imported row as a City and notes the outcome in service columns added to the
        /// table. It returns false only when a required column is missing. Errors on single rows
        /// are stored in the rows, not returned.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords
            , OA_BusinessObject.City ImportObject
            )
        {

            //Перетворюємо назви колонок в імпортованій таблиці з перекладених в внутрішні назви
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport
                , MyORIS_Interface, GetType().Namespace, ImportedDataTable);
            // The header check runs before the empty-table check, so even an empty file must have
            // the ID and Name columns.
            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords
                , ImportObject
                ) == false)
            {
                return false;
            }
            int ListCount = ImportedDataTable.Rows.Count;

            // An empty file counts as success, and no progress bar or service columns are added.
            if (ListCount == 0)
            {
                return true;
            }
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool ListSucceeded = true;
            //Дописуємо в таблицю колонки для сервісної інформації по імпорту
            int row_counter = 0;
            // The service columns are added here. OA_ImportSucceeded starts as false for each row
            // and is set to true only after Update succeeds.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow cRow in ImportedDataTable.Rows)
            {
                cRow["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(row_counter);
                row_counter++;

                // Each row first gets a fresh record (when inserting) or loads the existing one by
                // ID (when updating). Then its fields are filled in and it is saved.
                if (DetectCodeAndParent(cRow, InsertImportedRecords
                    , ImportObject
                    ) == true)
                {
                    if (fillPropertiesFromImportRow(ImportedDataTable, cRow
                        , ImportObject
                        ) && ImportObject.Update())
                    {
                        // After an insert, the new ID is written back into the row, so the grid
                        // reload later can find the stored records.
                        cRow[ImportObject.IDFieldName] = ImportObject.ID;
                        cRow["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        //Записуємо результати імпорту в таблицю результатів
                        int ErrorsCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        // Only the last error is copied into the row. For example, with 3 errors
                        // ErrorsCount is 2, so the third one is kept. Clearing the table then
                        // keeps it from failing the next row's ErrorsCount check in
                        // fillPropertiesFromImportRow.
                        if (ErrorsCount > -1)
                        {
                            cRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorsCount);
                            cRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorsCount);
                            cRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorsCount);

                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                    }
                }
                else
                {
                    //Записуємо результати імпорту в таблицю результатів
                    int ErrorsCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorsCount > -1)
                    {
                        cRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorsCount);
                        cRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorsCount);
                        cRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorsCount);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            return ListSucceeded;
        }

        /// <summary>
        /// Gets ImportObject ready for one row. With InsertImportedRecords it calls AddNew, and
        /// otherwise it loads the record whose ID is in the row. A false result from either call
        /// ends the row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords
            , OA_BusinessObject.City ImportObject
            )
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
                if (ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requires the ID column and Name in the import table, logging error 51003 for the first
        /// one missing. Country is optional.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords
            , OA_BusinessObject.City ImportObject
            )
        {
            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", ""
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name") == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", ""
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the controls do. Escape closes the form,
        /// and Enter acts as Choose when that button is enabled. Both keys need
        /// DetectFocusOnFormControll to return true, and both are ignored in MDI mode.
        /// </summary>
        private void FormCity_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if ((e.KeyCode == (Keys.Escape)) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                Close();
            }
            if ((e.KeyCode == (Keys.Enter)) && (ShowChooseButton == true) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the sort built by the grid, so FormCity_FormClosing saves it and CopyToClipboard
        /// uses it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved right away. FormCity_FormClosing saves the style in
        /// every case.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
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
        /// A trimmed return value of "-1" reloads the whole grid. Any other value is taken as a
        /// comma-separated list of city IDs, and those records are reloaded from the database into
        /// the grid's source table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            // Both the refresh here and the row update below run through Invoke, and only when
            // InvokeRequired is true.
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
            City ForSyncronization = new City();
            DataTable TMPDataTable = new DataTable();
            // For example, a value of "3,7" gives the filter ID field IN (3,7) and loads those two
            // records into TMPDataTable.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            // When ShowErrorMessage returns true, the handler stops before changing the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            // Each ID from the split list is copied from TMPDataTable into the grid's source
            // table, and then the grid is redrawn.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable ForUpdate = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable
                            , ref ForUpdate
                            , ForSyncronization.IDFieldName
                            , ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// A click on the main part of the split button opens its drop-down, the same as clicking
        /// the arrow.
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
        /// Copies the selected cities to the clipboard as a DataSet under the "System.Data.DataSet"
        /// format that PasteFromClipboard reads. The rows are reloaded from the database, not taken
        /// from the grid cells.
        /// </summary>
        void CopyToClipboard()
        {
            DataTable SelectedRows_DataTable = new DataTable();
            SelectedRows_DataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            City MyCity = new City();
            string tmpFilter = Filter;
            // The IN list holds the IDs of the selected rows, and the reload is sorted by the
            // current SORT_String.
            tmpFilter = MyCity.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedRows_DataTable, MyCity.IDFieldName, true) + ")";
            DataTable SourceDataTable_City = new DataTable();
            if (MyCity.ListFillData(ActiveDatabase, ref SourceDataTable_City, 0, tmpFilter, SORT_String) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // A copy of the table is put on the clipboard, so it does not stay tied to
            // SourceDataTable_City.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", new DataSet() { Tables = { SourceDataTable_City.Copy() } }));
        }

        void PasteFromClipboard()
        {
            // A null clipboard object is replaced with an empty DataObject, so the format check
            // below simply returns.
            IDataObject MyClipboardDataObjecte = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;
            if (MyClipboardDataObjecte.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)MyClipboardDataObjecte.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }
            // Only the first table of the DataSet is pasted.
            DataTable PastedData = ds.Tables[0];
            ListPasteData(ActiveDatabase, PastedData);
        }

        /// <summary>
        /// Pastes each clipboard row as a new City, always through AddNew, and adds each saved
        /// record to the grid. Errors from all rows are shown together at the end.
        /// </summary>
        void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int ListCount = PastedDataTable.Rows.Count;
            if (ListCount == 0)
            {
                return;
            }
            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int row_counter = 0;

            OA_BusinessObject.City tmpObject = new OA_BusinessObject.City();
            int Col = dataTreeGridView1.CurrentColumnIndex;
            // The source row count before the paste is the index of the first pasted row. For
            // example, with 10 rows the cursor goes to row 10 afterwards.
            int Row = dataTreeGridView1.SourceDataTable.Rows.Count;
            // PasteErrors collects each row's errors, while the live error table is cleared before
            // every row, so errors from earlier rows do not fail later ones through the
            // ErrorsCount check.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow cRow in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(row_counter);
                row_counter++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // The true argument forces an insert, so each pasted row becomes a new record even
                // though it still needs its ID column filled in.
                if (DetectCodeAndParent(cRow, true
                    , tmpObject
                    ) == true)
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, cRow
                        , tmpObject
                        ) && tmpObject.Update())
                    {

                        // As in CallFormUpdate, a row holding only the ID is added, and then
                        // ListSynchronizeOneRecord is called for that ID.
                        DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                        NewRow[tmpObject.IDFieldName] = tmpObject.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                        tmpObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, tmpObject.ViewName, tmpObject.IDFieldName, tmpObject.ID);
                    }
                }
            }
            dataTreeGridView1.SetCurrentCell(Col, Row);
            MyORIS_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // The collected errors are put back into the live table, so ShowErrorMessage reports
            // the errors from every row at once.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies Name and Country from the row into the object when those columns exist. Name is
        /// trimmed and Country is not. It returns false if the ID cell is empty or any error is
        /// already logged.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row
            , OA_BusinessObject.City ImportObject
            )
        {
            // The row number in the message is 1-based. For example, the first row is reported as
            // row 1.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", ""
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name") == true)
            {
                ImportObject.Name = row["Name"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Country") == true)
            {
                ImportObject.CountryName = row["Country"].ToString();
            }
            // This also catches errors already logged before this call, such as ones logged by
            // AddNew or Get.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The grid's copy and paste commands are routed to the same clipboard methods as the menu
        /// and tool buttons.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Drops the row table and disposes the helper objects, the business object and the grid.
        /// The GC.Collect call is under the same EnableLaunchGCC setting as in RefreshGrid.
        /// </summary>
        private void FormCity_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyCity.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        #endregion

    }
}
