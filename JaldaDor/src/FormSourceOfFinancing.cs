/*
 * Shows source-of-financing records in a DataTreeGridView, either as an MDI child or as a dialog
 * from which the user picks one or more records. The constructors store the mode, database and
 * host interface, then Init reads the saved filter and sort, fills DataTable through the
 * SourceOfFinancing object and binds it to the grid together with the tool strips and Tools menu.
 * Grid events come back into this form: insert and update open FormSourceOfFinancingUpdate, delete
 * goes through the business object, and filter or refresh reload DataTable through RefreshGrid.
 * Import and paste share DetectCodeAndParent and fillPropertiesFromImportRow, and rely on the
 * database error list being cleared between rows. On closing, filter and sort are saved and
 * GetSourceOfFinancingID reports the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using OA_InterfaceOptions;
using OA_InterfaceTools;
using GalmeBex;
using OA_BusinessObject;

using VELVETRO;

namespace JaldaDor
{
    public partial class FormSourceOfFinancing : Form, TranslateMDI
    {
        /// <summary>
        /// Raised once, from FormClosing, with the comma-separated SelectedIDs and whether Choose
        /// was pressed, so a caller can read the selection after the form has closed.
        /// </summary>
        public event GetSourceOfFinancingIDEventHandler GetSourceOfFinancingID;

        /// <summary>
        /// Raises GetSourceOfFinancingID only when a handler is attached; with no subscribers the
        /// selection stays only in the public SelectedID and SelectedIDs fields.
        /// </summary>
        protected virtual void OnGetSourceOfFinancingID(GetSourceOfFinancingIDEventArgs e)
        {
            if (GetSourceOfFinancingID != null)
            {
                GetSourceOfFinancingID(this, e);
            }
        }
        /// <summary>
        /// Database name that forms part of the settings keys for filter and sort, so each database
        /// keeps its own saved values.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Passed to the grid in SetDataSourse along with the tool strips and the Tools menu; the
        /// value is used as given.
        /// </summary>
        string TaskMenuGUID = "25DCA357-D350-499D-A121-17894F904530";

        /*---------------------------------------------------------------------------------------------*/

        string ColumnNamesForImport = "OA_SourceOfFinancingID,Name";

        /// <summary>
        /// Shared by every query, update, import and error report; errors gathered in its
        /// ErrorDataTable are what ShowErrorMessage displays.
        /// </summary>
        DataBase ActiveDatabase;

        //For Using Resources or translate
        ResourceManager LocRM;

        //For VELVETRO methods
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        //For User functions and variables
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Decides which of the two connection fields the constructors fill; the other stays null.
        /// </summary>
        bool isDBCompactEdition;

        /// <summary>
        /// Host interface used for settings, translation, progress reporting and error display
        /// throughout the form.
        /// </summary>
        DORVOTRO_Interface MyORIS_Interface;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Filter in XML form as produced by the grid's filter dialog; GetWHERE_From_FilterXML
        /// turns it into the WHERE text kept in Filter.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Sort expression handed to the grid and to ListRefresh; replaced by AfterConstructSort
        /// and saved to settings on closing.
        /// </summary>
        string SORT_String = "";

        /// <summary>
        /// WHERE text used to load rows. In dialog mode it first holds the filter given to the
        /// constructor, which Init treats as filter XML and converts.
        /// </summary>
        string Filter = "";

        //For object
        SourceOfFinancing MySourceOfFinancing = new SourceOfFinancing();
        
        /// <summary>
        /// Rows shown in the grid; RefreshGrid replaces it and FormClosed sets it to null.
        /// </summary>
        System.Data.DataTable DataTable = new DataTable();

        /// <summary>
        /// When false, dialog mode hides Choose and Close, lets the grid take the button row, and
        /// Enter no longer chooses.
        /// </summary>
        bool ShowChooseButton;

        /// <summary>
        /// MDIChildForm selects the embedded layout and per-database filter settings; any other
        /// value gives the dialog layout.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Set inside the Choose loop for each selected row, so with several rows selected it ends
        /// up holding the last one's ID.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// Set only by buttonOK_Click just before closing; closing by Escape, Close or the window
        /// box leaves it false in the event.
        /// </summary>
        bool OKClicked;

        /// <summary>
        /// On input, the IDs preselected on Load; after Choose, rebuilt from the grid selection,
        /// for example "4,9".
        /// </summary>
        public string SelectedIDs = "";

        //Constructor for use as modal form
        public FormSourceOfFinancing(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            //Set Connection if Compact edition
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            // Mode and database are stored before InitializeComponent and Init because Init
            // branches on the mode and reads the database.
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            DBName = pActiveDatabase.DatabaseName;

            // Only the connection matching the database edition is copied.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyORIS_Interface = pORIS_Interface;

            // Must run before Init, which resizes, moves and hides the controls created here.
            InitializeComponent();

            try
            {
                // Any exception from Init is logged into the database error list instead of being
                // thrown, so the form still opens; Load shows such errors when ErrorsCount is
                // above zero.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }

        /// <summary>
        /// Dialog-oriented constructor: besides the shared setup it takes preselected IDs, a filter
        /// in XML form, a sort string and whether the Choose button is shown.
        /// </summary>
        public FormSourceOfFinancing(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            //Set Connection if Compact edition
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            // Used on Load to preselect the matching grid rows.
            SelectedIDs = pSelectedIDs;

            // Filter is XML here; Init converts it to WHERE text and keeps the XML in FilterXML.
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

            this.MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // Taskbar visibility is chosen from whether an owner is set at the moment of
            // construction.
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
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }
        /// <summary>
        /// Lays out the form for its mode, turns on the grid features, loads filter and sort, fills
        /// DataTable and binds it to the grid, then translates the form. The cursor set at the
        /// start is restored at the end by the matching branch.
        /// </summary>
        void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Clears the designer minimum size of 500 by 452 so the child can shrink inside
                // its MDI parent.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                // Without the buttons, the grid fills the whole client area.
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Application-wide wait cursor for the dialog; DoEvents lets it appear before the
                // data load blocks the thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // The three strips are hidden in the designer and only shown in dialog mode.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;

                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // Lines the strips up in one row at the top: Tools starts where Action ends, and
                // Miscellaneous where Tools ends.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // The grid starts directly below the Action strip.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;

                    // With no buttons the grid also covers the button row. With the designer
                    // values, strip at Y 0 and height 25, button at Y 389 and height 24, this
                    // gives 389 - 0 - 25 + 24 - 2 = 386.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With buttons, the grid stops above them: 389 - 0 - 25 - 2 = 362 with the
                    // designer values.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }

            // Every grid feature is switched on before the data source is set.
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
                this.MinimumSize = new System.Drawing.Size(0, 0);

                // MDI mode reads filter XML and sort from settings keyed by form name and database
                // name.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // The saved XML becomes the WHERE text that ListFillData uses below.
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName , "", MyORIS_Interface);
            }
            else
            {
                // Dialog mode keeps the caller's filter as XML and derives the WHERE text from it;
                // the saved filter is not read here.
                FilterXML = Filter;

                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // The saved dialog sort, under the "/Selection" key, is used only when the caller
                // gave no sort.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface);
                }
            }

            // On failure the errors are shown, but Init still binds whatever DataTable holds.
            if (!MySourceOfFinancing.ListFillData(ActiveDatabase, ref this.DataTable, 0, Filter))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // Column list the grid's import form works with; ListImportData and the result form
            // use the same list.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            // Namespace the grid uses to look up translations.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Hands the grid the data, database, view name, form name, host interface, filter XML,
            // sort and the strips and Tools menu.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySourceOfFinancing.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Sets LocRM, which BeforeStartDelete uses when reporting a failed delete, so this
            // must happen before any delete.
            this.TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors gathered during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Rebuilds DataTable from ListRefresh with the current Filter and SORT_String; the grid
        /// event handlers then return the new table through e.pDatatable.
        /// </summary>
        void RefreshGrid()
        {
            // The old table is released first, and a collection is forced only when
            // EnableLaunchGCC is "1".
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MySourceOfFinancing.ListRefresh(ref DataTable, Filter, SORT_String);
            // Shows any errors ListRefresh recorded.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
        /// <summary>
        /// Translates the form's controls and keeps the ResourceManager for later messages.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }
        //FormLoad
        private void FormSourceOfFinancing_Load(object sender, EventArgs e)
        {
            //Set Positions and Sizes from UI Database
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors left from the constructor, including any that Init threw.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // Gives the inner grid focus so that keyboard commands work at once.
            this.dataTreeGridView1.treeGridView1 .Select();

            // Selects the rows whose IDs appear in SelectedIDs.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MySourceOfFinancing.IDFieldName);
        }

        /// <summary>
        /// MDI mode saves both filter and sort per database; dialog mode saves only the sort, under
        /// the "/Selection" key, so a filter passed in by a caller is not stored.
        /// </summary>
        private void FormSourceOfFinancing_FormClosing(object sender, FormClosingEventArgs e)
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

            // Grid style and form position are saved on every close.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised last, after the settings are saved, with OKClicked showing whether Choose
            // closed the form.
            OnGetSourceOfFinancingID(new GetSourceOfFinancingIDEventArgs(SelectedIDs, OKClicked));

        }

        /// <summary>
        /// Called when the grid's filter dialog finishes: stores the new XML, derives the WHERE
        /// text, reloads the rows and hands the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            this.FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in add mode, action 0.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(0,e.AddChild);
        }

        /// <summary>
        /// Refresh from the grid reloads the rows with the current filter and sort and gives the
        /// new table back.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Called for each row being deleted. Progress starts on the row flagged IsProgressStart; a
        /// failed delete finishes progress, cancels, and shows the errors.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length);
            }

            // The ID comes from SourceDataTable at e.RowIndex and is parsed with int.Parse, so a
            // non-numeric value throws.
            if (!MySourceOfFinancing.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MySourceOfFinancing.IDFieldName].ToString()), ActiveDatabase))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
            }

            // Advances progress one step; AfterEndDelete finishes it.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's inline edit and opens the edit form in update mode, action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Collects the IDs of the selected rows, then closes with OK, or keeps the form open when
        /// nothing is selected.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";

            int[] SelectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();

            // Selected rows with IDs 4 and 9 give SelectedIDs "4,9" and SelectedID 9.
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }

                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MySourceOfFinancing.IDFieldName];

                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MySourceOfFinancing.IDFieldName].ToString());
                }
            }

            // With no selection the grid signals a required choice and the form stays open, with
            // SelectedIDs left empty.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            this.OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Action 0 adds, 1 updates, and 2 returns at once. It keeps the cursor column, opens
        /// FormSourceOfFinancingUpdate modally, and on OK reloads the one record into the grid and
        /// moves the cursor onto it.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            //=========================================================

            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            // Replaced after the dialog by the row found for the saved ID.
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Updates read the ID of the grid's current row; adds keep ID 0 until the dialog
            // returns the new one.
            if (pUpdateAction > 0) //update
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySourceOfFinancing.IDFieldName].ToString());
            }

            //Show Detail
            FormSourceOfFinancingUpdate f = new FormSourceOfFinancingUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface);
            // Owned by this form so the dialog stays above it.
            f.Owner = this;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Takes the ID from the edit form, which for an add is the new record's ID.
                ID = f.ID;

                // An added record first gets a row holding only its ID, so that
                // ListSynchronizeOneRecord has a row to fill in.
                if (pUpdateAction == 0) //Add new
                {
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MySourceOfFinancing.IDFieldName] = f.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }
                //Synchronize Datatable with Database              
                MySourceOfFinancing.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySourceOfFinancing.ViewName, MySourceOfFinancing.IDFieldName, ID);
                //Find new record row
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySourceOfFinancing.IDFieldName, ID.ToString(), 0, false, false);
                //Set grid cursor
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }

        }
        /// <summary>
        /// The menu items and tool strip buttons below call the same grid methods, so each command
        /// behaves alike from either place.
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
            // Export is opened with an empty string argument.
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
            // Import opens with an empty string and four true flags; the menu item uses the same
            // call.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// KeyPreview lets the form see keys before its controls. MDI mode ignores them; in dialog
        /// mode Escape closes and Enter chooses, each only when DetectFocusOnFormControll returns
        /// true.
        /// </summary>
        private void FormSourceOfFinancing_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            // Enter chooses only when the Choose button is shown; buttonOK_Click does not use its
            // arguments, so nulls are passed.
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// Only stores the sort; it is saved to settings on closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created style is saved to the database straight away.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {  //save the style back to database!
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
        /// A return value of "-1" asks for a full grid refresh. Any other value is a comma list of
        /// IDs whose records are reloaded and merged into the grid rows.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    // The refresh is marshalled to the grid's thread through Invoke when the event
                    // comes from another thread.
                    this.dataTreeGridView1.Invoke((MethodInvoker)(() => this.dataTreeGridView1.RefreshGrid()));
                }

                return;
            }

            SourceOfFinancing ForSyncronization = new SourceOfFinancing();
            DataTable TMPDataTable = new DataTable();

            // Each trimmed part goes through GetIntValue and the results are rejoined, so " 5, 8"
            // becomes an IN list built from those two integers.
            string SafeReturnValue = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(','), s => MyORIS_Tools.GetIntValue(s.Trim()).ToString()));

            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")");

            // When this call returns true the handler stops before touching the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // The raw values, not the converted ones, are the keys matched during synchronisation.
            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            // The merge runs inside Invoke when the event comes from another thread.
            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    System.Data.DataTable TMPDataTable1 = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Copies the reloaded record for each ID from TMPDataTable into the grid's
                        // source table.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPDataTable1, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    // Repaints the grid so the merged values show.
                    this.dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Reads the chosen file into a table, writes its rows to the database, then reloads the
        /// records built from the OA_ImportSucceeded column into the grid and shows a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedResultsDataTable = new DataTable();

            VELVETRO.ImportData MyVELVETRO_ImportDate = new VELVETRO.ImportData();

            SourceOfFinancing ImportObject = new OA_BusinessObject.SourceOfFinancing();

            bool Result_Import = true; //assume suceeded

            bool Result_List = true; //assume suceeded

            // The file type and path come from the import form's event arguments.
            Result_Import = MyVELVETRO_ImportDate.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName);

            // Rows are written to the database only when the file was read.
            if (Result_Import)
            {
                Result_List = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            // A file that could not be read stops here, and so does a failed column check after
            // its errors are shown.
            if (Result_Import == false)
            {
                // Read errors come from the ImportData object, not from the database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyVELVETRO_ImportDate.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (Result_List == false)
            {
                // Column-check and row errors recorded in the database list are shown here.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Builds an ID list from the imported table using its OA_ImportSucceeded column and
            // loads those records.
            DataTable ImportedResultsObjectDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");

            // The result form opens only when the grid synchronisation returns true; it is
            // non-modal and owned by the parent form.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedResultsObjectDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult FormFormImportResult = new VELVETRO.FormFormImportResult(ImportedResultsDataTable, MyORIS_Interface, dataTreeGridView1, MySourceOfFinancing.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResult.Show();

                try
                {
                    // Moves the cursor to the first reloaded record; with no reloaded rows,
                    // Rows[0] throws and the empty catch leaves the cursor where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ImportedResultsObjectDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Checks the required columns, then for each row gets or adds a record, copies the values
        /// in, saves it and records the outcome in four status columns. An empty table returns true
        /// with no status columns added.
        /// </summary>
        bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, SourceOfFinancing ImportObject)
        {
            /*
            * ListImportData(True)                                     InsertImportedRecords
            *  +-> DetectCodeAndParent(False)                          Get or Add new
            *       'IF CODE EXIST THEN GET ELSE START ADD NEW!
            *       +->fillPropertiesFromImportRow(!IsNewRow)          InsertImportedRecords
            *      -> Import.Update()                                  InsertImportedRecords
            */

            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            // A missing column stops the import with its error already recorded.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int ImportedDataTableCount = ImportedDataTable.Rows.Count;
            if (ImportedDataTableCount == 0)
            {
                return true;
            }

            // Progress runs over the row count, labelled with the form's caption.
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool rv = true;

            int i = 0;
            //=============================================
            //FOR ALL ROWS (START)                ~~~~~~~~
            //=============================================          
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            // Status columns read later by ConcatenateIDs and by the import result form.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int l;
            foreach (DataRow row1 in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is only marked true after a successful Update.
                row1["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(i);
                i++;

                //Get or add the object, put values from the imported row and update the object
                if (DetectCodeAndParent(row1, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row1, ImportObject) && ImportObject.Update())
                {
                    // Writes the saved record's ID back into the row; in insert mode this is the
                    // new ID.
                    row1[ImportObject.IDFieldName] = ImportObject.ID;
                    row1["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Copies the last recorded error into the row, then clears the list so that
                    // the next row's ErrorsCount check in fillPropertiesFromImportRow starts
                    // clean.
                    l = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (l > -1)
                    {
                        row1["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(l);
                        row1["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(l);
                        row1["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(l);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }//end for every row
            }

            MyORIS_Interface.ProgressFinish();
            return rv;
        }

        /// <summary>
        /// In insert mode starts a new record with AddNew; otherwise loads the existing record
        /// whose ID is in the row, read through GetIntValue.
        /// </summary>
        bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, SourceOfFinancing ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }

                return true;
            }
            else
            {  // Get Object From DB (Import Object)
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both the ID column and Name must be present; the first missing one is recorded as error
        /// 51003 and the check stops.
        /// </summary>
        bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, SourceOfFinancing ImportObject)
        {

            //Check for compatible data structure

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // The main part of the split button opens its drop-down as well.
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
        /// Reloads the full records of the selected rows, with the current sort, and puts them on
        /// the clipboard as a DataSet under the "System.Data.DataSet" format.
        /// </summary>
        void CopyToClipboard()
        {
            System.Data.DataTable SelectedDataTable = new System.Data.DataTable();
            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            SourceOfFinancing CopyObject = new OA_BusinessObject.SourceOfFinancing();

            string TMPFilter = Filter;
            // The filter is an IN list of the selected rows' IDs.
            TMPFilter = CopyObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedDataTable, CopyObject.IDFieldName, true) + ")";

            System.Data.DataTable TMPDatatable = new DataTable();
            if (!CopyObject.ListFillData(ActiveDatabase, ref TMPDatatable, 0, TMPFilter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            DataSet CopyDataSet = new DataSet();

            // A copy of the table goes into the DataSet, leaving TMPDatatable itself unattached.
            CopyDataSet.Tables.Add(TMPDatatable.Copy());

            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", CopyDataSet));
        }

        /// <summary>
        /// A null clipboard object is replaced by an empty DataObject, so GetDataPresent returns
        /// false and nothing is pasted.
        /// </summary>
        void PasteFromClipboard()
        {
            IDataObject ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet PasteDataSet;

            if (ClipboardData.GetDataPresent("System.Data.DataSet"))
            {
                PasteDataSet = (System.Data.DataSet)ClipboardData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            System.Data.DataTable PastedDataTable = new DataTable();
            // Only the first table of the pasted DataSet is used.
            PastedDataTable = PasteDataSet.Tables[0];

            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        /// <summary>
        /// Always inserts: each pasted row becomes a new database record, gets an appended grid row
        /// and is synchronised from the view. Rows that fail are skipped, and their errors are
        /// shown together at the end.
        /// </summary>
        void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int PastedDataTableCount = PastedDataTable.Rows.Count;
            if (PastedDataTableCount == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int i = 0;

            SourceOfFinancing PasteObject = new OA_BusinessObject.SourceOfFinancing();

            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // Index of the first appended row; with 10 rows before pasting, the current cell moves
            // to row 10.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Each pass moves the errors so far into PasteErrors and clears the list, so
            // ErrorsCount in fillPropertiesFromImportRow sees only the current row's errors.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            //FOR ALL ROWS (START)
            foreach (DataRow row1 in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(i);
                i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Passing true makes every pasted row a new record, although
                // fillPropertiesFromImportRow still needs a non-empty ID cell.
                if (DetectCodeAndParent(row1, true, PasteObject))	//Detect r and Add new row, Get Object From DB and Update Fileds
                {
                    if (fillPropertiesFromImportRow(PastedDataTable,row1, PasteObject)) //PUT VALUES FROM PASTED ROW REFERING
                    {

                        if (PasteObject.Update()) //Update Object
                        {

                            // The pasted row's ID is replaced by the new record's ID.
                            row1[PasteObject.IDFieldName] = PasteObject.ID;

                            //Add datatable row and synchronize row
                            System.Data.DataRow NewNumberingRow = dataTreeGridView1.SourceDataTable.NewRow();
                            // The new grid row holds only the ID until ListSynchronizeOneRecord
                            // fills its other columns from the view.
                            NewNumberingRow[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(NewNumberingRow);
                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                        }

                    }
                }
                //end for every row
            }  //FOR ALL ROWS (END)
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);
            MyORIS_Interface.ProgressFinish();

            // All collected errors go back into the database list so ShowErrorMessage reports them
            // in one go.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Requires a non-empty ID cell, copies the trimmed Name when that column exists, and fails
        /// if the database error list holds any error.
        /// </summary>
        bool fillPropertiesFromImportRow(DataTable PastedDataTable,DataRow row, SourceOfFinancing PasteObject)
        {
            //Check primay key
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based, so the third row is reported as [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row)+1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                PasteObject.Name = row["Name"].ToString().Trim();
            }
            
            // Counts every error in the list, which is why both callers clear it before each row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Paste and copy started from the grid use the same routines as the menu and tool strip.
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

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Ends the progress started in BeforeStartDelete.
            MyORIS_Interface.ProgressFinish();
        }

        private void FormSourceOfFinancing_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Releases the table, helper objects, business object and grid; a collection is forced
            // only when EnableLaunchGCC is "1".
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            MySourceOfFinancing.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

        }

       
    }
}
