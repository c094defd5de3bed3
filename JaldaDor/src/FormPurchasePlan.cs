/*
 * Shows purchase plan records in a DataTreeGridView, either as an MDI child window or as a dialog
 * for choosing records. Either constructor stores the database and interface objects and then
 * calls Init. Init reads the saved or passed-in filter and sort, loads the list through
 * PurchasePlan.ListFillData and binds it to the grid. Insert and update requests from the grid are
 * cancelled and sent to FormPurchasePlanUpdate, and afterwards only the affected row is
 * synchronized. Import, paste and copy go through DetectCodeAndParent and
 * fillPropertiesFromImportRow, which fill a PurchasePlan object and call Update. On closing, the
 * filter, sort and layout are saved and GetPurchasePlanID reports the chosen IDs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using JaldaDor.Properties;
using GalmeBex;
using OA_BusinessObject;
using System.Reflection;
using System.Resources;
using System.IO;
namespace JaldaDor
{
    public partial class FormPurchasePlan : Form, TranslateMDI
    {
        #region Event constructor
        /// <summary>
        /// Raised from FormPurchasePlan_FormClosing on every close. It carries SelectedIDs and
        /// OKClicked, so subscribers can tell a Choose from a plain close.
        /// </summary>
        public event GetPurchasePlanIDEventHandler GetPurchasePlanID;
        /// <summary>
        /// The null check means nothing happens and no exception is thrown when nobody has
        /// subscribed.
        /// </summary>
        protected virtual void OnGetPurchasePlanID(GetPurchasePlanIDEventArgs e)
        {
            if (GetPurchasePlanID != null)
            {
                GetPurchasePlanID(this, e);
            }
        }
        #endregion

        #region Class variables section
        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse together with the tool strips and the Tools
        /// menu item.
        /// </summary>
        private string TaskMenuGUID = "9D7E22BB-A245-44CF-A904-2762D2235991";
        /// <summary>
        /// Comma-separated column list used in three places: the grid's import setup, the
        /// back-translation of imported headers in ListImportData, and FormFormImportResult.
        /// </summary>
        private string ColumnNamesForImport = "OA_PurchasePlanID,Year,Name,Close,Purchase type,Purchase mean,Comment";

        /// <summary>
        /// FilterXML is the filter as the grid builds it, and Filter is the WHERE text that
        /// GetWHERE_From_FilterXML derives from it for ListFillData and ListRefresh. Keep the two
        /// in step; AfterConstructFilter always updates both.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        
        PurchasePlan MyPurchasePlan = new PurchasePlan();
        /// <summary>
        /// Holds the table loaded by ListFillData. RefreshGrid replaces it, event handlers pass it
        /// back to the grid through e.pDatatable, and it is set to null in FormClosed.
        /// </summary>
        DataTable DataTable = new DataTable();

        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned, chosen by isDBCompactEdition;
        /// the other stays null.
        /// </summary>
        string DBName;
        DataBase ActiveDatabase;
        ResourceManager LocRM;
        bool isDBCompactEdition;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;        
        #endregion

        #region Properties
        /// <summary>
        /// The three-argument constructor never sets this, so it stays false there. In dialog mode
        /// that hides Choose and Close, and the Return key does nothing.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// SelectedIDs is a comma-separated list of IDs. SelectedID receives the ID of the last row
        /// in the loop in buttonOK_Click.
        /// </summary>
        public int SelectedID;
        public string SelectedIDs = "";
        /// <summary>
        /// Set to true only after Choose succeeds, just before Close, so the closing event can
        /// report it.
        /// </summary>
        bool OKClicked = false;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Opens with no preselected rows, no passed-in filter or sort, and ShowChooseButton left
        /// false. Any exception from Init is logged through ErrorAdd and not rethrown, so the form
        /// is still created and Load shows the error.
        /// </summary>
        public FormPurchasePlan(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // These fields are set before InitializeComponent and Init because Init reads the
            // mode, the database name and the filter and sort values.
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

            // Must come before Init, which resizes, hides and moves the controls created here.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception exp)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exp.ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// With only three arguments, C# overload resolution picks the other constructor, because
        /// it needs no optional parameters. pFilter_String is filter XML: Init copies it into
        /// FilterXML and derives the WHERE text from it.
        /// </summary>
        public FormPurchasePlan(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", 
            bool pShowChooseButton = true)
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
            // Shows the form in the taskbar when it has no owner form.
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
            catch (Exception exp)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exp.ToString(),
                        "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays out the form for its mode, turns on every grid feature, works out the filter and
        /// sort, loads and binds the data, translates the form, restores the cursor and reports any
        /// errors that were gathered.
        /// </summary>
        private void Init()
        {
            // In MDI mode the grid fills the whole form, the Choose and Close buttons are hidden
            // and the minimum size is removed.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Application.DoEvents lets the wait cursor paint before the data load blocks the
                // UI thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // The three tool strips are shown and placed side by side. toolStripTools starts
                // at the right edge of toolStripAction, and toolStripMiscellaneous starts at the
                // right edge of toolStripTools. With the designer widths of 156 and 322, that
                // gives X = 156 and X = 478.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X +
                    this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X +
                    this.toolStripTools.Width, 0);

                // The grid starts just below the action strip, at Y = 0 + 25 = 25 with the
                // designer height.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y +
                    this.toolStripAction.Height);

                // Without the buttons the grid also covers the button row. With the designer
                // values the height is 389 - 0 - 25 + 24 - 2 = 386. With the buttons it is 389 -
                // 25 - 2 = 362, which ends just above them.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.toolStripAction.Location.Y -
                        this.toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.toolStripAction.Location.Y -
                        this.toolStripAction.Height - 2;
                }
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

            // MDI mode restores the filter and sort saved under the key "form name/database name",
            // so each database keeps its own view. FormPurchasePlan_FormClosing writes the same
            // keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", 
                    MyDORVOTRO_Interface, true);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Dialog mode takes its filter from the caller. It loads a saved sort only when
                // the caller passed none, and it uses a separate key with "/Selection" directly
                // before the database name, so a dialog never overwrites the MDI window's sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "",
                        MyDORVOTRO_Interface, true);
                }
            }

            // If the load fails, the error is shown but the grid is still bound below with
            // whatever DataTable holds.
            if (!MyPurchasePlan.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName,
                    true);
            }
            // ListImportData back-translates imported headers with this same namespace, so the two
            // have to stay the same.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the loaded table. It also hands the grid the current filter XML and sort
            // string, and the tool strips and Tools menu item that the grid uses for its commands.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPurchasePlan.ViewName,
            this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous,
            toolsToolStripMenuItem, TaskMenuGUID);

            // This sets LocRM, which dataTreeGridView1_BeforeStartDelete reads as LocRM.BaseName
            // when a delete fails.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Reports any errors gathered during the load.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Drops the current table, runs a garbage collection when the database's EnableLaunchGCC
        /// setting is "1", and reloads with the current Filter. Callers pass the new DataTable to
        /// the grid afterwards.
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyPurchasePlan.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Public as part of TranslateMDI, so the form can be translated again after construction.
        /// Each call replaces LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        #endregion

        #region Controll events
        /// <summary>
        /// Restores the saved form options and shows any errors left from construction. It then
        /// focuses the inner tree grid and preselects the rows whose IDs appear in SelectedIDs.
        /// </summary>
        private void FormPurchasePlan_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPurchasePlan.IDFieldName);
        }

        /// <summary>
        /// Saves the filter and sort under the same keys Init reads; dialog mode saves only the
        /// sort. It then saves the grid style and form options and raises GetPurchasePlanID. A
        /// close by Escape or Close reports OKClicked as false, with SelectedIDs still holding the
        /// value passed to the constructor.
        /// </summary>
        private void FormPurchasePlan_FormClosing(object sender, FormClosingEventArgs e)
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
            OnGetPurchasePlanID(new GetPurchasePlanIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid has built a new filter. Both filter fields are updated, the list is reloaded,
        /// and the new table is handed back through e.pDatatable.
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
        /// Cancelling stops the grid from adding a row of its own. The record is created in
        /// FormPurchasePlanUpdate in add mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Reloads with the current Filter and returns the fresh table to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// When IsProgressStart is set, progress is started with the number of rows to delete. The
        /// row at e.RowIndex in SourceDataTable is then deleted in the database. If that fails,
        /// progress is finished, the grid's delete is cancelled and the error is shown; otherwise
        /// dataTreeGridView1_AfterEndDelete finishes the progress.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // int.Parse throws if the row's ID field is empty or not numeric.
            if (!MyPurchasePlan.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]
                [MyPurchasePlan.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                    LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's own in-place editing and opens the edit dialog (action 1) for the
        /// current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows of SourceDataTable. For selected rows with IDs
        /// 4 and 9, the result is "4,9" and SelectedID is 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // SelectedIDs is cleared before the empty-selection check, so a Choose with nothing
            // selected leaves it as "" while the form stays open.
            SelectedIDs = "";
            int[] IDs;
            IDs = dataTreeGridView1.GetSelectedRowIndexes();
            if ((IDs != null) && (IDs.Length > 0))
            {
                for (int i = 0; i < IDs.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyPurchasePlan.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[IDs[i]][MyPurchasePlan.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid signals the problem and the dialog is neither
            // confirmed nor closed.
            if ((IDs == null) || (IDs.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked must be set before Close, because FormClosing reads it when it raises
            // GetPurchasePlanID.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// pUpdateAction 0 adds a record and 1 edits the current one; 2 returns at once. On OK the
        /// changed record is copied from the database into SourceDataTable. The grid cursor is then
        /// moved to that record, in the column that was current before the dialog.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            int j;
            int ii = dataTreeGridView1.GetGridViewColIndex();
            int i = dataTreeGridView1.GetGridViewRowIndex();
            j = 0;

            // Only edit mode reads an ID. Add mode passes 0, and the dialog reports the new ID in
            // its ID property.
            if (pUpdateAction > 0)
            {
                j = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPurchasePlan.IDFieldName].ToString());
            }

            FormPurchasePlanUpdate MyFormPurchasePlanUpdate = new FormPurchasePlanUpdate(pUpdateAction, j, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormPurchasePlanUpdate.Owner = this;
            if (MyFormPurchasePlanUpdate.ShowDialog() == DialogResult.OK)
            {
                j = MyFormPurchasePlanUpdate.ID;
                // For a new record, a row holding only the new ID is appended.
                // ListSynchronizeOneRecord then fills that row from the view using the same ID.
                if (pUpdateAction == 0)
                {
                    DataRow ChangedDataRow;
                    ChangedDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    ChangedDataRow[MyPurchasePlan.IDFieldName] = MyFormPurchasePlanUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(ChangedDataRow);
                }

                MyPurchasePlan.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPurchasePlan.ViewName,
                    MyPurchasePlan.IDFieldName, j);
                // The row is looked up again by ID in the displayed tree grid, and its index
                // replaces the one saved before the dialog.
                i = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPurchasePlan.IDFieldName,
                    j.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ii, i);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Each menu item and its tool strip button call the same grid method, so a change made to
        /// one of the pair should also be made to the other.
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
        /// KeyPreview lets the form see keys before its controls; MDI mode ignores them all. Escape
        /// closes the form and Return acts as Choose, each only when DetectFocusOnFormControll
        /// returns true. Return also needs ShowChooseButton.
        /// </summary>
        private void FormPurchasePlan_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        // buttonOK_Click does not read its arguments, so passing nulls is fine.
                        buttonOK_Click(null, null);
                    }
                }
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Kept so that FormClosing can save the sort and CopyToClipboard can order the copied
            // rows.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is saved at once, not only when the form closes.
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
        /// The form options menu item and the tool strip button both call this, so they always
        /// behave the same.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }
        #endregion
        //=========================== 
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" means no record was added. The grid is only refreshed,
            // through Invoke when the event arrives off the UI thread.
            if (e.ReturnValue.Trim() == "-1")
            {
                // No record added, only refresh
                if (dataTreeGridView1.InvokeRequired == true)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            // Any other return value is a comma-separated ID list, placed directly into an IN
            // clause to load those records into a temporary table. If ShowErrorMessage returns
            // true, the handler stops there.
            PurchasePlan ForSyncronization = new PurchasePlan();
            DataTable TMPDataTable = new DataTable();

            // Select added records
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable,
                0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            String[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Each returned ID is synchronized from the temporary table into the grid's source
            // table on the UI thread. For "12,15", that means two calls, with "12" and with "15",
            // then one repaint.
            if (dataTreeGridView1.InvokeRequired == true)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        DataTable DestinationDataTable = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DestinationDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                    }));
            }
        }

        /// <summary>
        /// Reads the chosen file into a table and writes each row through ListImportData. It then
        /// loads the records named by ConcatenateIDs, using the OA_ImportSucceeded column, and
        /// merges them into the grid. If that merge succeeds, a non-modal result window opens and
        /// the cursor goes to the first of those records.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            PurchasePlan ImportObject = new PurchasePlan();
            bool Result = true;
            bool ResultIsListed = true;

            Result = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, e.ImportType,
                e.ImportFilePathAndName, "", true);
            if (Result)
            {
                ResultIsListed = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords,
                    ImportObject);
            }

            // The cursor is restored before any error dialog, so the wait cursor does not stay
            // over the message.
            Cursor.Current = Cursors.Default;

            // A failed file read is reported from the ImportData object's own error text. Errors
            // from writing the rows are reported from ActiveDatabase instead.
            if (!Result)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                    -1, "Import error!", MyImportData.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!ResultIsListed)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataTable ImportResultDataTable = ImportObject.GetDataTable(ActiveDatabase,
                0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName,
                "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportResultDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface,
                    dataTreeGridView1, MyPurchasePlan.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormImportResult.Show();
                // If no records came back, Rows[0] throws and the empty catch just skips moving
                // the cursor.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName,
                        ImportResultDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Translates the headers back to the names the code checks and verifies the required
        /// columns. It then writes each row and records its outcome in four status columns. Row
        /// failures never make it return false; only a missing column does. An empty table returns
        /// true without starting progress.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords,
            PurchasePlan ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }
            int count = ImportedDataTable.Rows.Count;
            if (count == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool Result = true;
            int k = 0;
            // Adding these columns throws if the imported file already contains a column with one
            // of these names.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(k++);
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject))
                {
                    if (fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject))
                    {
                        if (ImportObject.Update())
                        {
                            // Writing the new ID back to the row lets the follow-up IN query find
                            // records that were just inserted.
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                            continue;
                        }
                    }
                }
                // Only the most recent error is copied into the row. The error table is then
                // cleared so the next row's fillPropertiesFromImportRow does not see it and fail.
                int ErrorsCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                if (ErrorsCount > -1)
                {
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorsCount);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorsCount);
                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorsCount);
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return Result;
        }

        /// <summary>
        /// In insert mode this starts a new record; otherwise it loads the record whose ID is in
        /// the row. A failed load or create returns false and leaves its error in ActiveDatabase.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords,
            PurchasePlan ImportObject)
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
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()),
                    ActiveDatabase, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both the ID column and the Name column are required in every mode, because
        /// fillPropertiesFromImportRow rejects rows with an empty ID.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable,
            bool InsertImportedRecords, PurchasePlan ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]",
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                            "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]",
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                            "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        #region ToolStrip functions
        /// <summary>
        /// Clicking the button part of the split button opens its drop-down, as the arrow does.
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
        /// Reads the IDs of the selected rows and loads those complete records from the database,
        /// ordered by SORT_String. They go on the clipboard as a DataSet under the format name
        /// "System.Data.DataSet", which PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable CopiedRowsDataTable = new DataTable();

            CopiedRowsDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            PurchasePlan CopyObject = new PurchasePlan();
            string MyFilter;
            MyFilter = Filter;

            MyFilter = CopyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(CopiedRowsDataTable, CopyObject.IDFieldName, true) + ")";

            DataTable CompleteCopiedRowsDataTable = new DataTable();
            if (!CopyObject.ListFillData(ActiveDatabase, ref CompleteCopiedRowsDataTable, 0,
                MyFilter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet MyDataSet = new DataSet();
            // Copy() gives the DataSet its own table, because a DataTable can belong to only one
            // DataSet.
            MyDataSet.Tables.Add(CompleteCopiedRowsDataTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", MyDataSet));
        }

        private void PasteFromClipboard()
        {
            // An empty DataObject takes the place of a null clipboard, so the format check below
            // still works. Only data in the DataSet format is pasted, and only its first table.
            IDataObject ido = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;
            if (ido.GetDataPresent("System.Data.DataSet"))
            {
                ds = (DataSet)ido.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            DataTable sourceTable;
            sourceTable = ds.Tables[0];

            ListPasteData(ActiveDatabase, sourceTable);

        }

        /// <summary>
        /// Each pasted row is inserted as a new record, and successful ones are appended to the
        /// grid and synchronized from the view. The cursor then goes to the first appended row:
        /// with 10 rows already present, RowIndex is 10.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int count = PastedDataTable.Rows.Count;
            if (count == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int k = 0;
            PurchasePlan PasteObject = new PurchasePlan();
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            int ColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            int RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(k++);
                // Errors so far are moved into PasteErrors and the shared table is cleared. This
                // way the ErrorsCount check in fillPropertiesFromImportRow sees only the current
                // row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                    {
                        if (PasteObject.Update())
                        {
                            DataRow tmpDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                            tmpDataRow[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(tmpDataRow);
                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                                PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                        }
                    }
                }
            }
            dataTreeGridView1.SetCurrentCell(ColumnIndex, RowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            // The collected errors are put back into ActiveDatabase and shown together in one
            // message.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, PurchasePlan PasteObject)
        {
            // Rows without an ID value are rejected. The message gives a 1-based row number, so
            // the table's first row is reported as "1".
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" +
                    (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                            "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                            "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            // Only columns present in the table are copied. Missing ones keep whatever value the
            // object already had: the stored value when updating, or the AddNew default when
            // inserting.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                PasteObject.Name = row["Name"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Year"))
            {
                PasteObject.Year = MyDORVOTRO_Tools.GetIntValue(row["Year"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Close"))
            {
                PasteObject.Close = MyDORVOTRO_Tools.GetBooleanValue(row["Close"].ToString().Trim());
            }
            
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                PasteObject.Comment = MyDORVOTRO_Tools.GetStringValue(row["Comment"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Purchase Type"))
            {
                PasteObject.PurchaseTypes = MyDORVOTRO_Tools.GetStringValue(row["Purchase Type"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Purchase mean"))
            {
                PasteObject.PurchaseMeans = MyDORVOTRO_Tools.GetStringValue(row["Purchase mean"].ToString().Trim());
            }

            // Any error in ActiveDatabase causes a false return, including errors left from
            // earlier work. That is why both callers clear the error table before each row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        #endregion ToolStrip functions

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
        /// Ends the progress that dataTreeGridView1_BeforeStartDelete started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the table, the helper objects, the business object and the grid, then
        /// optionally forces a garbage collection, as RefreshGrid does.
        /// </summary>
        private void FormPurchasePlan_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            MyPurchasePlan.Dispose();

            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Shows closed plans in grey. The grid row is mapped to its SourceDataTable index, and a
        /// boolean true in the Close column becomes "True" through ToString. Failures, such as a
        /// row that cannot be mapped or a missing Close column, are ignored so that painting
        /// continues.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int TableIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[TableIndex];

                if (row["Close"].ToString() == "True")
                {
                    e.CellStyle.ForeColor = System.Drawing.Color.Gray;
                }
            }
            catch
            {
            }
        }
    }
}
