/*
 * Shows calendar records in a tree grid, either as an MDI child or as a selection dialog with
 * Choose and Close buttons. The constructors store the mode and database connection. Init then
 * loads the rows with a filter and sort, either restored from saved settings or passed in, and
 * binds them to the grid. Closing saves those settings back and raises GetCalendarsID with the
 * chosen IDs. Insert and update go to a modal FormCalendarsUpdate, while delete, copy, paste,
 * import and export are driven by the grid's events. Import and export share ColumnNamesForImport
 * and turn the WorkingDays byte into seven true/false day columns and back.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraPdfViewer;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormCalendars : Form, TranslateMDI
    {
        /// <summary>
        /// Backing delegate for GetCalendarsID. It stays null until a handler is added, which is
        /// why OnGetCalendarsID checks it before calling.
        /// </summary>
        private GetCalendarsIDEventHandler GetCalendarsIDEvent;
        /// <summary>
        /// Raised once from FormCalendars_FormClosing on every close, with SelectedIDs and whether
        /// Choose was used. A subscriber should check the OK flag before trusting the IDs.
        /// </summary>
        public event GetCalendarsIDEventHandler GetCalendarsID
        {
            add { GetCalendarsIDEvent += value; }
            remove { GetCalendarsIDEvent -= value; }
        }
        /// <summary>
        /// Calls the subscribers synchronously on the closing thread. With no subscriber it does
        /// nothing.
        /// </summary>
        protected virtual void OnGetCalendarsID(GetCalendarsIDEventArgs e)
        {
            if (GetCalendarsIDEvent != null) GetCalendarsIDEvent(this, e);
        }
        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse together with the Tools strips and menu.
        /// </summary>
        private string TaskMenuGUID = "77E579E8-C984-40B6-A377-84C7F844C583";
        /// <summary>
        /// One comma-separated column list per imported or exported table, in table order:
        /// calendars, dedicated days, week working days. The length of this array is the exact
        /// table count that import demands.
        /// </summary>
        private string[] ColumnNamesForImport = { "OA_CalendarsID,Name",
                                                  "OA_CalendarsID,OA_CalendarsDedicatedDaysID,Date,Comment",
                                                  "OA_CalendarsWeekWorkingDaysID,OA_CalendarsID,WorkingDays" };

        /// <summary>
        /// Filter in its XML form, as the grid's filter dialog produces it. Filter below is the
        /// WHERE text derived from it, and the two must be updated together.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text from the grid. It is saved on close and used when filling copy and export
        /// data.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        private OA_BusinessObject.DataBase ActiveDatabase;
        private string DBName;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Calendars MyCalendars = new Calendars();
        private DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Table the grid is bound to. RefreshGrid replaces it, so the grid has to be handed the
        /// new instance each time.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Stays false unless the second constructor sets it. In dialog mode false hides Choose and
        /// Close and stops Enter from choosing.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Comma-separated calendar IDs. They are passed in for preselection, rebuilt by Choose,
        /// and sent out through GetCalendarsID.
        /// </summary>
        public string SelectedIDs = "";
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// ID of the last selected row when Choose was pressed.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only by a successful Choose, so GetCalendarsID can tell a choice from a plain close.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Three-argument calls bind to this constructor rather than the one with optional
        /// parameters. It leaves SelectedIDs, Filter and SORT_String empty and ShowChooseButton
        /// false.
        /// </summary>
        public FormCalendars(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode= pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connection fields is filled, depending on whether the database
            // is the compact edition.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            // Controls must exist before Init, because Init resizes and binds them.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                // Failures are only logged into the database's error list. FormCalendars_Load
                // shows them once the form appears.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// Dialog constructor. pFilter_String is kept in Filter but Init treats it as filter XML,
        /// and an empty pSORT_String lets Init restore the last saved selection sort.
        /// </summary>
        public FormCalendars(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode= pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            if (this.Owner == null) this.ShowInTaskbar = true; else this.ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// Lays out the form for its mode, switches on every grid feature, loads the rows and binds
        /// them. Errors during loading are reported here, and exceptions reach the caller's catch.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the form and the buttons are hidden. The toolbars
            // stay hidden here, since the strips are handed to the grid in SetDataSourse.
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Dialog mode uses the application-wide wait cursor. DoEvents lets it show before
                // the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Lays the three strips end to end: Tools starts where Action ends, and
                // Miscellaneous where Tools ends.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // With no buttons the grid runs down to the buttons' bottom edge. With the
                    // designer values (strip at Y 0, 25 high, Choose at Y 389, 24 high) the height
                    // is 389 - 0 - 25 + 24 - 2 = 386.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else 
                { 
                    // With buttons the grid stops 2 pixels above them. With the designer values
                    // the height is 389 - 0 - 25 - 2 = 362.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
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

            //*** Refresh Datatable ***//
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // Settings keys are the form name plus database name, so each database keeps its
                // own filter and sort. FormCalendars_FormClosing writes to the same keys.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);   //Get last saved Filtr 
                if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);    //Get last saved SORT
            }
            else
            {
                // In dialog mode the caller's filter is taken as XML and turned into WHERE text.
                // The only setting restored is the sort, under a separate "/Selection" key.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);    //Get last saved SORT
            }
            // Fills DataTable with the current WHERE text and no sort. The sort reaches the grid
            // through SetDataSourse instead.
            if (!MyCalendars.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            //*** Set data source ***//
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and gives the grid the strips and Tools menu to drive. It also
            // passes the filter XML and sort, so the grid shows the restored state.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCalendars.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors still queued on the database, including ones from the load above.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Reloads DataTable with the current WHERE text. Callers must pass the new table to the
        /// grid through their event args, because the old reference is dropped here.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A forced collection runs only when the database setting EnableLaunchGCC is the text
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            MyCalendars.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        public void TranslateMDIForm()
        {
            // Keeps the returned ResourceManager. BeforeStartDelete uses its BaseName when
            // reporting errors.
            this.LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }

        private void FormCalendars_Load(object sender, EventArgs e)
        {
            // Applies the saved form options before the grid gets focus.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0) {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDs appear in SelectedIDs, so a dialog opens on the
            // caller's current choice.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), dataTreeGridView1, MyCalendars.IDFieldName);

        }

        /// <summary>
        /// Saves the filter and sort to the same keys Init reads. Only the sort is saved in dialog
        /// mode, because a dialog's filter comes from its caller.
        /// </summary>
        private void FormCalendars_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm)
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
            // Fires for every close path, including Close, Escape and MDI closing. OKClicked is
            // true only after Choose.
            OnGetCalendarsID(new GetCalendarsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid built a new filter: keep the XML and WHERE forms in step, reload, and hand the
        /// fresh table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's inline insert and opens the edit form instead. e.AddChild is passed
        /// on but CallFormUpdate does not use it.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles the row at e.RowIndex. The call with IsProgressStart set opens a progress bar
        /// sized to RowsForDelete, and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            //Delete
            if (e.IsProgressStart) MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // Deletes by the ID read from the source table row, not from the visible grid row.
            if (!MyCalendars.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCalendars.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure the progress bar is closed here and the grid's delete is cancelled.
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
            }
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows, for example "4,9" for rows with IDs 4 and 9,
        /// leaving SelectedID at 9. Then it closes with DialogResult.OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so after an empty selection SelectedIDs stays empty even though the
            // form stays open.
            SelectedIDs = "";
            int[] CurentRowIndex = dataTreeGridView1.GetSelectedRowIndexes();
            if (CurentRowIndex != null && CurentRowIndex.Length > 0)
            {
                for (int i = 0; i < CurentRowIndex.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[CurentRowIndex[i]][MyCalendars.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[CurentRowIndex[i]][MyCalendars.IDFieldName].ToString());
                }
            }
            if (CurentRowIndex == null || CurentRowIndex.Length == 0)
            {
                // With no row selected the grid signals that a choice is required and the form
                // stays open.
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// pUpdateAction 0 inserts, 1 edits the current row, and 2 returns at once. After an OK
        /// from FormCalendarsUpdate it refreshes only the affected row and puts the cursor back on
        /// it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction== 2) return;

            //*** Save Cursor position ***// 
            int RelativeToOwner_ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RelativeToOwner_RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ActiveID = 0;
            // Only edits need an ID. An insert passes 0 and gets the new ID back from the edit
            // form.
            if (pUpdateAction > 0) ActiveID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCalendars.IDFieldName].ToString());
            ////**************************// 

            FormCalendarsUpdate frmCalendarsUpdate = new FormCalendarsUpdate(pUpdateAction, ActiveID, ActiveDatabase, MyORIS_Interface);
            frmCalendarsUpdate.Owner = this;
            if (frmCalendarsUpdate.ShowDialog()== System.Windows.Forms.DialogResult.OK)
            {
                ActiveID = frmCalendarsUpdate.ID;

                //Insert
                if (pUpdateAction == 0)
                {
                    // A new record gets a placeholder row holding only its ID.
                    // ListSynchronizeOneRecord below then fills in the rest from the view.
                    DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newDataRow[MyCalendars.IDFieldName] = frmCalendarsUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
                }

                //*** Synchronize SourceDataTable and Grid ***//
                MyCalendars.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCalendars.ViewName, MyCalendars.IDFieldName, ActiveID);
                // Looks up the row by ID again, because the synchronized or inserted row may sit
                // at a different grid position. The saved column is kept.
                RelativeToOwner_RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCalendars.IDFieldName, ActiveID.ToString());
                dataTreeGridView1.SetCursor(RelativeToOwner_ColIndex, RelativeToOwner_RowIndex);
                dataTreeGridView1.Focus();
                ////**********************************// 
            }
        }

        /// <summary>
        /// The menu and toolbar handlers below only call the matching grid method. The grid then
        /// raises the Before events handled in this class.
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
        /// KeyPreview is on, so the form sees keys before its controls. An MDI child ignores them,
        /// leaving Escape and Enter to the grid.
        /// </summary>
        private void FormCalendars_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm) return;
            // Escape closes the dialog only when DetectFocusOnFormControll approves the current
            // focus.
            if (e.KeyCode== Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            // Enter acts as Choose only when the Choose button is enabled for this dialog.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's new sort, which is saved on close and applied to copy and export
            // fills.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is saved straight away instead of waiting for the form to
            // close.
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
        /// A ReturnValue of "-1" asks for a full grid refresh. Any other value is a comma-separated
        /// ID list whose rows are reloaded and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            { 
                // The refresh goes through Invoke, and it runs only when InvokeRequired is true.
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(() => dataTreeGridView1.RefreshGrid()));
                return;
            }
            Calendars ForSyncronization = new Calendars(); DataTable TMPDataTable = new DataTable();
            // Loads just the returned IDs into a temporary table with an IN filter.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0, false);
            // Stops without touching the grid if ShowErrorMessage reports that it showed errors
            // from the load.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName)) return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;
            // As with the refresh, the merge runs through Invoke only when InvokeRequired is true.
            // Each returned ID is copied from the temporary table into the grid's source table.
            if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(() =>
            {
                DataTable tmpSourceDataTable = dataTreeGridView1.SourceDataTable;
                for (int i = 0; i < ReturnValues.Length; i++) MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref tmpSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                dataTreeGridView1.Refresh();
            }));
        }

        /// <summary>
        /// Reads the chosen file into a DataSet, writes each calendar to the database, and then
        /// shows the imported rows and a result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedData = new DataSet();
            ImportData ORISImportData = new ImportData();
            Calendars Calendar = new Calendars();
            bool ImportSuccedeed = true;
            bool ListImportSuccedeed = true;
            ImportSuccedeed = ORISImportData.ImportDataSet(MyORIS_Interface, ref ImportedData, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);
            // The third table carries seven true/false day columns from export. They are folded
            // back into WorkingDays before any checks run.
            if (ImportSuccedeed && ImportedData.Tables.Count > 2) ConvertWorkingDaysBool2Int(ImportedData.Tables[2]);
            if (ImportSuccedeed)
            {
                ListImportSuccedeed = ListImportData(ActiveDatabase, ImportedData, e.InsertImportedRecords);
            }
            Cursor.Current = Cursors.Default;
            if (!ImportSuccedeed)
            {
                // A file read failure is shown with the importer's own description, not the
                // database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ORISImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ListImportSuccedeed)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            // Reads the imported calendars back from the database by the IDs ConcatenateIDs
            // collects from the first table, using its OA_ImportSucceeded column.
            DataTable ImportedResultDataTable = Calendar.GetDataTable(ActiveDatabase, 0, Calendar.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedData.Tables[0], Calendar.IDFieldName, "OA_ImportSucceeded", "0") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedResultDataTable, ref dataTreeGridView1, Calendar.IDFieldName))
            {
                // The result form gets the whole imported DataSet with its per-row success and
                // error columns, and it is shown without blocking.
                FormFormImportResult frmFormImportResult = new FormFormImportResult(ImportedData, MyORIS_Interface, dataTreeGridView1, MyCalendars.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                frmFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frmFormImportResult.Show();
                // Moves to the first imported record. The catch also covers an empty result table,
                // where Rows[0] throws.
                try { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, Calendar.IDFieldName, ImportedResultDataTable.Rows[0][Calendar.IDFieldName].ToString(), -1, true); }
                catch { }
            }
        }

        /// <summary>
        /// Turns the seven day columns at indices 3 to 9 into one WeekDays value and writes it as a
        /// byte into WorkingDays. It then removes the seven columns.
        /// </summary>
        private void ConvertWorkingDaysBool2Int(DataTable calendarsWeekWorkingDaysTable)
        {
            Array weekDaysArray = Enum.GetValues(typeof(WeekDays));
            OA_BusinessObject.WeekDays weekDays;
            int j, pow2;
            bool boolDay;
            foreach(DataRow row in calendarsWeekWorkingDaysTable.Rows)
            {
                weekDays = 0;
                // Bits go 2, 4, 8, 16, 32, 64 for the first six day columns and 1 for the seventh,
                // because pow2 resets after j reaches 6. For example, only the first five ticked
                // gives 2+4+8+16+32 = 62. The loop runs once per WeekDays value.
                for (j = 1, pow2=2; j <= weekDaysArray.Length; j++)
                {
                    // Empty or unparsable cells count as not ticked.
                    if(bool.TryParse(row[2+j].ToString(), out boolDay) && boolDay) weekDays = weekDays | (WeekDays)pow2;
                    pow2 = pow2 * 2;
                    pow2 = j == 6 ? 1 : pow2;
                }
                // A row with no day ticked is stored as the working days Monday to Friday, not as none.
                if (weekDays == 0) weekDays = WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday;
                row["WorkingDays"] = (byte)weekDays;
            }
            DeleteWorkingDaysBoolFields(calendarsWeekWorkingDaysTable);

        }

        /// <summary>
        /// Removing index 3 seven times deletes columns 3 to 9, because each removal shifts the
        /// next column left.
        /// </summary>
        private void DeleteWorkingDaysBoolFields(DataTable calendarsWeekWorkingDaysTable)
        {
            for (int i = 0; i < 7; i++) calendarsWeekWorkingDaysTable.Columns.RemoveAt(3);
        }

        /// <summary>
        /// Writes each row of the first table as a calendar, either new or an update of an existing
        /// ID. Each row is marked with success or the last database error.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords)
        {
            // With the wrong table count, the check logs the error and returns false before any
            // table is indexed.
            if (ColumnNamesForImport.Length != ImportedDataSet.Tables.Count) return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            // Turns translated column headers back into field names so the checks and lookups
            // below match.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[2], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[2]);
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;
            int RecordCount = ImportedDataSet.Tables[0].Rows.Count;
            if (RecordCount == 0) return true; //nothing to import
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool ListImportSuccedeed = true;
            int i = 0;
            // Result columns read later by ConcatenateIDs and FormFormImportResult.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            Calendars CalendarsItem;
            int lastErrorIndex;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                CalendarsItem = new Calendars();
                MyORIS_Interface.Progress(i);
                i++;
                // Child rows are looked up by the file's OA_CalendarsID before the ID is
                // overwritten below. Reversing that order would break the link to dedicated and
                // working-day rows.
                if (AddChangeItem(out CalendarsItem, InsertImportedRecords, row) 
                    && fillPropertiesFromImportRow_Items(row, ImportedDataSet, CalendarsItem, true, InsertImportedRecords)
                    && CalendarsItem.Update())
                {
                    // Replaces the file's ID with the ID the database assigned.
                    row[CalendarsItem.IDFieldName] = CalendarsItem.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else 
                {
                    // Only the newest error is copied to the row. The error list is then cleared
                    // so later rows are not failed by ErrorsCount.
                    lastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (lastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            // Row failures live only in the result columns, so this stays true once the loop has
            // run.
            return ListImportSuccedeed;
        }

        /// <summary>
        /// A new calendar when inserting, otherwise the one with the row's ID. Any error logged on
        /// the database, including earlier ones, makes it fail.
        /// </summary>
        private bool AddChangeItem(out Calendars NewObject, bool InsertImportedRecords, DataRow row)
        {
            NewObject = new Calendars();
            if (InsertImportedRecords) { 
                NewObject.AddNew(ActiveDatabase);
            }
            else
            {
                if (!NewObject.Get(MyORIS_Tools.GetIntValue(row[NewObject.IDFieldName].ToString()), ActiveDatabase)) return false;
            }
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        }

        /// <summary>
        /// Same add-or-load step as AddChangeItem, but Get is called with an extra true argument
        /// and logged errors are not checked.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Calendars ImportObject)
        {
            //*** Add / Detect object ***//
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly as many tables as ColumnNamesForImport. For example, two tables logs
        /// "[2]" against "[3]". Empty child tables are skipped, but the first table is always
        /// checked.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            for (int TableNo = 0; TableNo < ColumnNamesForImport.Length; TableNo++)
            {
                if (TableNo > 0 && MyORIS_Tools.IsDataTableEmpty(ImportedResultsDataSet.Tables[TableNo])) continue;
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[TableNo], InsertImportedRecords, TableNo, ColumnNamesForImport)) return false;
            }
            return true;
        }
        /// <summary>
        /// Each pass repeats the same test, so a table passes only if it has an OA_CalendarsID
        /// column. The error is logged with code 51003.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int ColumnNo = 0; ColumnNo < ColumnNamesForImport.Length; ColumnNo++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_CalendarsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_CalendarsID", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies Name and the matching child rows onto the calendar object. Child tables are
        /// linked to the parent through the text of OA_CalendarsID.
        /// </summary>
        private bool fillPropertiesFromImportRow_Items(DataRow row, DataSet ImportedDataSet, Calendars ImportObject, bool IsImport = true, bool InsertImportedRecords = true)
        {
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
            {
                ImportObject.Name = row["Name"].ToString();
            }
            DataRow[] rows; 
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "OA_CalendarsDedicatedDaysID"))
            {
                // The ID is quoted, so DataTable.Select compares it as text against the column.
                rows = ImportedDataSet.Tables[1].Select("[OA_CalendarsID]= '" + row["OA_CalendarsID"].ToString() + "'");
                MyORIS_Tools.ImportDataTable(rows,ImportObject.ViewCalendarsDedicatedDays, "OA_CalendarsDedicatedDaysID", InsertImportedRecords, "Date,Comment");
            };

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[2], "OA_CalendarsWeekWorkingDaysID"))
            {
                rows = ImportedDataSet.Tables[2].Select("[OA_CalendarsID]= '" + row["OA_CalendarsID"].ToString() + "'");
                // A calendar with no working-days row is rejected whenever the working-days table
                // is present.
                if (rows.Count() == 0) return false;
                MyORIS_Tools.ImportDataTable(rows, ImportObject.ViewCalendarsWeekWorkingDays, "OA_CalendarsWeekWorkingDaysID", InsertImportedRecords, "WorkingDays");
            }
            // Also fails on errors logged by ImportDataTable or by earlier steps.
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        }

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
        /// Reloads the selected calendars with their related tables and the current sort. The
        /// resulting DataSet goes on the clipboard under the "System.Data.DataSet" format.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable DataTableToCopy = new DataTable(); DataTableToCopy = dataTreeGridView1.GetDataTableBySelectedRows();
            Calendars ListExequteObject = new Calendars(); string ListFilter = Filter;
            // Replaces the starting filter completely, so only the selected IDs are copied.
            ListFilter = ListExequteObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(DataTableToCopy, ListExequteObject.IDFieldName, true) + ")";
            DataTable DataTableAllData = new DataTable();
            if (!ListExequteObject.ListFillData(ActiveDatabase, ref DataTableAllData, 0, ListFilter, SORT_String, 0, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            DataSet DataSetToCopy = ListExequteObject.ListDataSet;
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", DataSetToCopy));
        }

        private void PasteFromClipboard()
        {
            // An empty clipboard becomes an empty DataObject, so the format check below fails and
            // nothing is pasted.
            IDataObject ClipboardDataSet = Clipboard.GetDataObject() ?? new DataObject();
            DataSet DataSetToPaste;
            if (ClipboardDataSet.GetDataPresent("System.Data.DataSet"))
                DataSetToPaste = (System.Data.DataSet)ClipboardDataSet.GetData("System.Data.DataSet");
            else return;
            ListPasteData(ActiveDatabase, DataSetToPaste);
        }

        /// <summary>
        /// Inserts every pasted calendar as a new record and appends it to the grid. All errors are
        /// collected and shown once at the end.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0) return;
            int RecordCount = PastedDataSet.Tables[0].Rows.Count;
            if (RecordCount == 0) return; //nothing to import
            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int i = 0;
            Calendars CalendarsItem = new Calendars();
            int RelativeToOwner_ColIndex = dataTreeGridView1.CurrentColumnIndex;
            // The first pasted row's index: with 10 rows before pasting, the cursor lands on row
            // 10.
            int RelativeToOwner_RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            DataRow PasteDataRow;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(i);
                i++;
                // Errors so far are moved into PasteErrors and cleared, so AddChangeItem's
                // ErrorsCount check judges each row alone.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // The true argument always creates a new record, so a paste makes copies with new
                // IDs instead of updating the originals.
                if (AddChangeItem(out CalendarsItem, true, row)
                    && fillPropertiesFromImportRow_Items(row, PastedDataSet, CalendarsItem, false, true)
                    && CalendarsItem.Update())
                {
                    PasteDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    PasteDataRow[CalendarsItem.IDFieldName] = CalendarsItem.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(PasteDataRow);
                    CalendarsItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, CalendarsItem.ViewName, CalendarsItem.IDFieldName, CalendarsItem.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(RelativeToOwner_ColIndex, RelativeToOwner_RowIndex);
            MyORIS_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // Puts every error collected during the paste back on the database so ShowErrorMessage
            // shows them together.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");

        }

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
            // Closes the progress bar opened by BeforeStartDelete once the grid has finished
            // deleting.
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Drops the table and disposes the helpers and the grid after closing. GC runs under the
        /// same setting as in RefreshGrid.
        /// </summary>
        private void FormCalendars_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyCalendars.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        /// <summary>
        /// Cancels the grid's own export and writes a DataSet with all three tables instead. The
        /// selected records or the current filter are used, ordered by the current sort.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            Calendars ListExequteObject = new Calendars(); string ListFilter = Filter;
            if (e.ExportSelectedRecords) ListFilter = ListExequteObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, ListExequteObject.IDFieldName, true) + ")";
            DataTable DataTableAllData = new DataTable();
            if (!ListExequteObject.ListFillData(ActiveDatabase, ref DataTableAllData, 0, ListFilter, SORT_String, 0, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            ExportData ORISExportData = new ExportData();
            if (e.ExportVisibleColumns)
            {
                // Limits the main table to the grid's visible columns in display order. The
                // dedicated-days table follows the style saved under the key given below.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExequteObject.ListDataSet.Tables[0], ListExequteObject.IDFieldName, dataTreeGridView1.treeGridView1);
                string styleXML = dataTreeGridView1.GetGridStyleXML("FormCalendarsUpdate/CalendarsDedicatedDays/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] columnsByDisplayIndexArray = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(styleXML);
                string[] notVisibleColumnArray = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(styleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExequteObject.ListDataSet.Tables[1], ListExequteObject.IDFieldName + ",OA_CalendarsDedicatedDaysID", null, columnsByDisplayIndexArray, notVisibleColumnArray);
            }
            // Splits WorkingDays into seven true/false columns. ImporFormOKClick reverses this
            // with ConvertWorkingDaysBool2Int.
            ConvertWorkingDaysInt2Bool(ListExequteObject.ListDataSet.Tables[2]);
            // Writes the tables with the ColumnNamesForImport headers, matching what import
            // checks.
            if (!ORISExportData.ExportDataSet(MyORIS_Interface, ListExequteObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ListExequteObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
        }

        /// <summary>
        /// For each row, sets the seven new day columns from the bits of WorkingDays. With three
        /// leading columns these are indices 3 to 9, Monday to Sunday.
        /// </summary>
        private void ConvertWorkingDaysInt2Bool(DataTable calendarsWeekWorkingDaysTable)
        {
            AddWorkingDaysBoolFields(calendarsWeekWorkingDaysTable);
            Array weekDaysArray = Enum.GetValues(typeof(WeekDays));
            OA_BusinessObject.WeekDays weekDays;
            int j, pow2;
            foreach (DataRow row in calendarsWeekWorkingDaysTable.Rows)
            {
                weekDays = (WeekDays)byte.Parse(row["WorkingDays"].ToString());
                j = 0;
                pow2 = 2;
                while (j<7)
                {
                    // Tests bits 2, 4, 8, 16, 32 and 64 for the first six columns and 1 for the
                    // seventh. For example, 62 sets Monday to Friday true and Saturday and Sunday
                    // false.
                    row[3 + j] = (byte)((byte)weekDays & (byte)pow2) == (byte)pow2;
                    j++;
                    pow2 = pow2 * 2;
                    pow2 = j == 6 ? 1 : pow2;
                }
            }

        }

        /// <summary>
        /// Appends the day columns in Monday-to-Sunday order. That order is the one both
        /// conversions rely on.
        /// </summary>
        private void AddWorkingDaysBoolFields(DataTable calendarsWeekWorkingDaysTable)
        {
            string[] columns = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
            foreach (string column in columns) calendarsWeekWorkingDaysTable.Columns.Add(column, typeof(bool));
        }
    }
}
