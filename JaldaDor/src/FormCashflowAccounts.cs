/*
 * Shows cash-flow account records in a tree grid, either as an MDI child list or as a dialog for
 * choosing records. A constructor stores the database connection and calls Init. Init lays out the
 * toolbars, works out the filter and sort, fills DataTable through a CashflowAccounts business
 * object and binds it to the grid. From then on the grid raises events that call back into this
 * form. Insert and update open FormCashFlowAccountsUpdate and then resync one row. Filter and
 * refresh rebuild DataTable and hand it back to the grid. Import reads a file, writes each row
 * through a separate business object and then syncs the grid. Filter, FilterXML and SORT_String
 * are shared between these handlers and are saved when the form closes. Closing always raises
 * GetCashFlowAccountsID with the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormCashFlowAccounts : Form, VELVETRO.TranslateMDI
    {
        #region Private scope
            /// <summary>
            /// Passed only to SetDataSourse, together with the toolbars and the Tools menu.
            /// </summary>
            private string TaskMenuGUID = "646217a5-3aca-4a8a-940c-768880383e0c";
            /// <summary>
            /// Comma-separated list of import columns. It goes to the grid, to
            /// BackTranslateDatatableColumns before the column checks, and to FormFormImportResult.
            /// </summary>
            private string ColumnNamesForImport = "OA_CashFlowAccountsID,Account,Not money account";
            /// <summary>
            /// Filter definition kept as XML. It is given to the grid, saved on closing in MDI
            /// mode, and converted into the WHERE text held in Filter.
            /// </summary>
            private string FilterXML = "";
            /// <summary>
            /// Sort text that RefreshGrid uses. It is loaded from settings or the constructor,
            /// replaced in AfterConstructSort, and saved when the form closes.
            /// </summary>
            private string SORT_String = "";
            /// <summary>
            /// WHERE condition passed to ListFillData and ListRefresh. In the chooser constructor
            /// it first holds the caller's filter XML, and Init converts that into WHERE text.
            /// </summary>
            private string Filter = "";

            /// <summary>
            /// Appended to the setting keys, so each database keeps its own saved filter and sort.
            /// </summary>
            private string DBName = "";
            private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
            private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
            private OA_BusinessObject.DataBase ActiveDatabase;
            private OA_BusinessObject.CashflowAccounts MyCashFlowAccounts = new OA_BusinessObject.CashflowAccounts();
            /// <summary>
            /// Rows behind the grid. RefreshGrid replaces this table, and the filter and refresh
            /// handlers pass the new one back through their event args.
            /// </summary>
            private DataTable DataTable = new DataTable();
            /// <summary>
            /// Filled by TranslateMDIForm. The delete handler reads its BaseName, so Init must have
            /// run before any delete.
            /// </summary>
            private ResourceManager LocRM;
            private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
            private Boolean isDBCompactEdition;
            private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
            /// <summary>
            /// Only one of DBConnection and DBCeConnection is assigned, chosen by
            /// isDBCompactEdition.
            /// </summary>
            private SqlConnection DBConnection;
            private SqlCeConnection DBCeConnection;
            /// <summary>
            /// The chooser constructor defaults this to true. The MDI constructor leaves it false,
            /// which hides Choose and Close and makes Enter do nothing.
            /// </summary>
            private Boolean ShowChooseButton = false;
            /// <summary>
            /// Comma-separated IDs. The caller can preset them to mark rows on load, Choose
            /// rebuilds them, and FormClosing sends them with GetCashFlowAccountsID.
            /// </summary>
            public string SelectedIDs = "";
            /// <summary>
            /// After Choose this holds the ID of the last selected row handled.
            /// </summary>
            public int SelectedID = 0;
            /// <summary>
            /// Only buttonOK_Click sets this. It lets listeners tell a choice apart from a plain
            /// close.
            /// </summary>
            private bool OKClicked = false;
        #endregion

        #region Public scope
            /// <summary>
            /// Raised from FormClosing on every close, whether or not Choose was clicked.
            /// </summary>
            public event GetCashFlowAccountsIDEventHandler GetCashFlowAccountsID;
            protected virtual void OnGetCashFlowAccountsID(GetCashFlowAccountsIDEventArgs e)
            {
                if (GetCashFlowAccountsID != null)
                    GetCashFlowAccountsID(this, e);
            }
        #endregion

        #region Public Methods
            /// <summary>
            /// Constructor for MDI use. The caller gives no preselection, filter or sort, and
            /// ShowChooseButton stays false.
            /// </summary>
            public FormCashFlowAccounts(
                OAFormShowModeENUM pOAFormShowMode,
                DataBase pActiveDatabase,                
                DORVOTRO_Interface pORIS_Interface)
            {
                // The connection fields are set before InitializeComponent and Init because Init
                // loads data at once.
                isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
                OAFormShowMode = pOAFormShowMode;
                ActiveDatabase = pActiveDatabase;
                DBName = pActiveDatabase.DatabaseName;
                if (isDBCompactEdition)
                    DBCeConnection = pActiveDatabase.DBCeConnection;
                else
                    DBConnection = pActiveDatabase.DBConnection;
                MyORIS_Interface = pORIS_Interface;

                // Errors from Init are added to ActiveDatabase's error list instead of being
                // thrown, so the form still opens. Load shows them if any are queued.
                InitializeComponent();
                try
                {
                    Init();
                }
                catch (Exception ex)
                {
                    ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
                }
            }
            /// <summary>
            /// Constructor for chooser use. The caller supplies preselected IDs, filter XML, a sort
            /// and whether the Choose button shows.
            /// </summary>
            public FormCashFlowAccounts(
                OAFormShowModeENUM pOAFormShowMode,
                DataBase pActiveDatabase,                
                DORVOTRO_Interface pORIS_Interface,
                string pSelectedIDs = "",
                string pFilter_String = "",
                string pSORT_String = "",
                Boolean pShowChooseButton = true)
            {
                isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
                OAFormShowMode = pOAFormShowMode;
                ActiveDatabase = pActiveDatabase;
                SelectedIDs = pSelectedIDs;
                // Holds filter XML at this point. Init later replaces it with the WHERE text made
                // from that XML.
                Filter = pFilter_String;
                SORT_String = pSORT_String;
                DBName = pActiveDatabase.DatabaseName;
                ShowChooseButton = pShowChooseButton;
                if (isDBCompactEdition)
                    DBCeConnection = pActiveDatabase.DBCeConnection;
                else
                    DBConnection = pActiveDatabase.DBConnection;
                MyORIS_Interface = pORIS_Interface;

                InitializeComponent();
                // A form without an owner gets its own taskbar button; an owned form does not.
                if (this.Owner == null)
                    this.ShowInTaskbar = true;
                else
                    this.ShowInTaskbar = false;
                try
                {
                    Init();
                }
                catch (Exception ex)
                {
                    ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
                }
            }
        #endregion

        #region Private Methods
            /// <summary>
            /// Steps run in this order: layout, enable grid features, resolve the filter and sort,
            /// load the data, bind it to the grid, translate, restore the cursor and show queued
            /// errors. SetDataSourse needs the filled table and the finished filter and sort
            /// values, so those steps must come first.
            /// </summary>
            private void Init()
            {
                // As an MDI child the grid fills the form, both buttons are hidden and the minimum
                // size is removed.
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.MinimumSize = new Size(0, 0);
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Dock = DockStyle.Fill;
                }
                else
                {
                    // UseWaitCursor followed by DoEvents lets the wait cursor appear before the
                    // data load blocks the UI thread.
                    Application.UseWaitCursor = true;
                    Application.DoEvents();

                    this.MinimizeBox = false;
                    // Puts the three toolbars in a row: Tools starts where Action ends, and
                    // Miscellaneous starts where Tools ends. If Action is 156 wide, Tools starts
                    // at x=156.
                    this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                    toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                    toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                    toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                    // The grid starts just below the toolbar row.
                    dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                    if (ShowChooseButton == false)
                    {
                        buttonOK.Visible = false;
                        buttonClose.Visible = false;
                        // Without the buttons the grid also covers the button row. With buttonOK
                        // at y=389, 24 high, and a 25-high toolbar at y=0, the height is
                        // 389-25+24-2 = 386; the else branch gives 362.
                        dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                    }
                    else { dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2; }
                }
                // Every grid feature is turned on in both show modes.
                this.dataTreeGridView1.EnableInsert = true;
                this.dataTreeGridView1.EnableUpdate = true;
                this.dataTreeGridView1.EnableDelete = true;
                this.dataTreeGridView1.EnableCopy = true;
                this.dataTreeGridView1.EnableQuickSearch = true;
                this.dataTreeGridView1.EnablePrint = true;
                this.dataTreeGridView1.EnableFined = true;
                this.dataTreeGridView1.EnableExport = true;
                this.dataTreeGridView1.EnableImport = true;
                this.dataTreeGridView1.EnableStyle = true;
                this.dataTreeGridView1.EnableRecordLog = true;
                this.dataTreeGridView1.EnableSort = true;
                this.dataTreeGridView1.EnableFilter = true;
                this.dataTreeGridView1.EnableRefresh = true;
                this.dataTreeGridView1.EnableFormOptions = true;
                this.dataTreeGridView1.EnableDrillDown = true;

                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // MDI mode restores the filter XML and sort saved at the last close under the
                    // key "form name/database name".
                    FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                    if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    {
                        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                    }
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                }
                else
                {
                    // Chooser mode uses the caller's filter and never saves it. Only the sort is
                    // saved, under a separate key with no separator, such as
                    // "FormCashFlowAccounts/SelectionMain" for a database named Main.
                    FilterXML = Filter;
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                    // A sort passed in by the caller takes precedence over the saved one.
                    if (SORT_String == "")
                    {
                        SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                    }
                }
            
                // Loads the rows that match Filter into DataTable. If the load fails the error is
                // shown and Init goes on to bind whatever DataTable holds.
                if (MyCashFlowAccounts.ListFillData(
                        ActiveDatabase,
                        ref DataTable,
                        0,
                        this.Filter
                    ) == false)
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

                this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
                this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
                // Hands the grid the table, the view name, the form name, the filter XML, the sort
                // text, and the toolbars and Tools menu it works with.
                this.dataTreeGridView1.SetDataSourse(
                    DataTable,
                    ActiveDatabase,
                    null,
                    MyCashFlowAccounts.ViewName,
                    this.Name,
                    MyORIS_Interface,
                    FilterXML,
                    SORT_String,
                    toolStripTools,
                    toolStripMiscellaneous,
                    toolsToolStripMenuItem,
                    TaskMenuGUID
                    );

                // Fills LocRM, which the delete handler reads later.
                TranslateMDIForm();

                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    Application.UseWaitCursor = false;
                }
                // Shows any errors queued during Init.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            /// <summary>
            /// Rebuilds DataTable from the current Filter and SORT_String. Callers then give the
            /// new table to the grid through their event args. The old reference is dropped first
            /// so that the forced collection can reclaim it when EnableLaunchGCC is "1".
            /// </summary>
            private void RefreshGrid()
            {
                DataTable = null;
                if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); };
                MyCashFlowAccounts.ListRefresh(ref DataTable, Filter, SORT_String);
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            /// <summary>
            /// Public because the form implements TranslateMDI. The result is kept in LocRM.
            /// </summary>
            public void TranslateMDIForm()
            {
                LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
            }
        #endregion
            
        #region Events
            #region FormLoad()
            /// <summary>
            /// Builds only the controls. No database, interface or data are set, because Init is
            /// not called.
            /// </summary>
            public FormCashFlowAccounts()
            {
                InitializeComponent();
            }
            /// <summary>
            /// Restores the saved form options and shows any errors queued during construction. It
            /// then focuses the inner grid and marks the rows whose IDs are listed in SelectedIDs:
            /// a preset of "3,7" marks the rows with IDs 3 and 7.
            /// </summary>
            private void FormCashFlowAccounts_Load(object sender, EventArgs e)
            {
                MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
                this.dataTreeGridView1.treeGridView1.Select();
                MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyCashFlowAccounts.IDFieldName);           
            }
            #endregion

            #region FormClosing()            
            /// <summary>
            /// In MDI mode both the filter XML and the sort are saved; in chooser mode only the
            /// sort is saved. The event is raised last with SelectedIDs and OKClicked, so a plain
            /// close sends the preset IDs with false.
            /// </summary>
            private void FormCashFlowAccounts_FormClosing(object sender, FormClosingEventArgs e)
            {
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface); 
                    MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);                    
                }
                else { MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface); }
                dataTreeGridView1.SaveGridStyle();
                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
                this.OnGetCashFlowAccountsID(new GetCashFlowAccountsIDEventArgs(SelectedIDs, OKClicked));
            }
            #endregion

            #region dataTreeGridView1     
                #region AfterConstructFilter
                    /// <summary>
                    /// Result of the filter dialog. It stores the XML, derives the WHERE text,
                    /// reloads the data and gives the new table back through e.pDatatable.
                    /// </summary>
                    private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        FilterXML = e.FilterXML;

                        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                        RefreshGrid();
                        e.pDatatable = this.DataTable;

                        Cursor.Current = Cursors.Default;
                    }
                #endregion

                #region BeforeInsert
                    /// <summary>
                    /// Cancelling stops the grid's own insert. The record is added through the
                    /// update dialog instead, with action code 0.
                    /// </summary>
                    private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
                    {
                        e.Cancel = true;
                        CallFormUpdate(0, e.AddChild);
                    }
                    /// <summary>
                    /// Action code 0 adds a record, 1 edits the current row, and 2 returns at once.
                    /// For an edit, the ID comes from the SourceDataTable row at CurrentRowIndex,
                    /// and Int32.Parse throws on an empty or non-numeric value. On OK, an add first
                    /// appends a row that holds only the new ID, for example 42.
                    /// ListSynchronizeOneRecord then fills that row from the view, and the cursor
                    /// moves to the row found by that ID.
                    /// </summary>
                    private void CallFormUpdate(int pUpdateAction, Boolean AddChild)
                    {
                        if (pUpdateAction == 2)
                        {
                            return;
                        }
                        // The column index is kept so the cursor returns to the same column. The
                        // row index is looked up again by ID after the sync.
                        int pColIndex = dataTreeGridView1.GetGridViewColIndex();
                        int pRowIndex = dataTreeGridView1.GetGridViewRowIndex();
                        int ID = 0;
                        if (pUpdateAction > 0)
                        {
                            ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashFlowAccounts.IDFieldName].ToString());
                        }
                        FormCashFlowAccountsUpdate MyFormUpdate = new FormCashFlowAccountsUpdate(
                                    pUpdateAction,
                                    ID,
                                    ActiveDatabase,
                                    MyORIS_Interface);
                        if (MyFormUpdate.ShowDialog() == DialogResult.OK)
                        {
                            ID = MyFormUpdate.ID;
                            if (pUpdateAction == 0)
                            {
                                DataRow dr = dataTreeGridView1.SourceDataTable.NewRow();
                                dr[MyCashFlowAccounts.IDFieldName] = MyFormUpdate.ID;
                                dataTreeGridView1.SourceDataTable.Rows.Add(dr);
                            }
                            // Reloads a single record by ID from the view into SourceDataTable. In
                            // the add case this fills the row that was just appended.
                            MyCashFlowAccounts.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCashFlowAccounts.ViewName, MyCashFlowAccounts.IDFieldName, ID);
                            pRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCashFlowAccounts.IDFieldName, ID.ToString(), 0, false);
                            dataTreeGridView1.SetCursor(pColIndex, pRowIndex);
                            dataTreeGridView1.Focus();
                        }
                    }                
                #endregion

                #region BeforeRefreshGrid
                    /// <summary>
                    /// Reloads the data with the current Filter and SORT_String, the same way the
                    /// filter handler does.
                    /// </summary>
                    private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        RefreshGrid();
                        e.pDatatable = this.DataTable;
                        Cursor.Current = Cursors.Default;
                    }
                #endregion

                #region BeforeStartDelete
                    /// <summary>
                    /// Runs for each row being deleted. Progress starts when IsProgressStart is
                    /// true, with the count in RowsForDelete. The record is deleted by the ID in
                    /// SourceDataTable at e.RowIndex. On failure the handler finishes progress,
                    /// shows the error and cancels. Progress(-1) runs after every row, including
                    /// failed ones.
                    /// </summary>
                    private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
                    {
                        if (e.IsProgressStart == true)
                            MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
                        if (MyCashFlowAccounts.DeleteByID(
                                Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCashFlowAccounts.IDFieldName].ToString()),
                                ActiveDatabase,
                                true) == false)
                        {
                            MyORIS_Interface.ProgressFinish();
                            // Reads LocRM, so TranslateMDIForm must have run before any delete.
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                            e.Cancel = true;
                        }                    
                        MyORIS_Interface.Progress(-1);
                    }
                #endregion

                #region BeforeUpdate
                    /// <summary>
                    /// Cancels the grid's own editing and opens the update dialog with action code
                    /// 1.
                    /// </summary>
                    private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
                    {
                        e.Cancel = true;
                        CallFormUpdate(1, false);
                    }
                #endregion
            #endregion

            #region buttonOK
                /// <summary>
                /// Builds SelectedIDs from the selected rows in the order GetSelectedRowIndexes
                /// returns them. Rows with IDs 5 and 9 give "5,9" and SelectedID 9. An empty
                /// selection raises AlarmIsReaqired and keeps the form open. OKClicked is set
                /// before Close so that FormClosing passes true.
                /// </summary>
                private void buttonOK_Click(object sender, EventArgs e)
                {
                    SelectedIDs = "";
                    int[] a = dataTreeGridView1.GetSelectedRowIndexes();
                    if (!(a == null || a.Length == 0))
                    {
                        for (int i = 0; i < a.Length; i++)
                        {
                            // Adds a comma only between IDs, never before the first one.
                            if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                            SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[a[i]][MyCashFlowAccounts.IDFieldName];
                            SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[a[i]][MyCashFlowAccounts.IDFieldName].ToString());
                        }
                    }
                    if (a == null || a.Length == 0)
                    {
                        dataTreeGridView1.AlarmIsReaqired();
                    }
                    else
                    {
                        OKClicked = true;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }  
                }
            #endregion

            #region buttonClose
                /// <summary>
                /// Closing here still raises GetCashFlowAccountsID, with OKClicked false.
                /// </summary>
                private void buttonClose_Click(object sender, EventArgs e)
                {
                    this.Close();
                }
            #endregion

            #region menuStrip1

                #region addRecordToolStripMenuItem
                /// <summary>
                /// Each menu item here has a matching toolbar button below, and both call the same
                /// grid method.
                /// </summary>
                private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.InsertNewRecord();
                }
                #endregion

                #region updateToolStripMenuItem
                private void updateToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.StartEditing();
                }
                #endregion

                #region deleteToolStripMenuItem
                private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.DeleteMarkedRecords();
                }
                #endregion

                #region printToolStripMenuItem
                private void printToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowPrintPreview();
                }
                #endregion
            
                #region finedToolStripMenuItem
                private void finedToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormFind();
                }
                #endregion
            
                #region sortToolStripMenuItem
                private void sortToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormSort();
                }
                #endregion

                #region filterToolStripMenuItem
                private void filterToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormFilter();
                }
                #endregion

                #region styleToolStripMenuItem
                private void styleToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormStyle();
                }
                #endregion

                #region exportToolStripMenuItem
                private void exportToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormExport();
                }
                #endregion

                #region refreshToolStripMenuItem
                /// <summary>
                /// Calls the grid's RefreshGrid, not the form's private one. The form's version
                /// runs from the BeforeRefreshGrid handler.
                /// </summary>
                private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.RefreshGrid();
                }
                #endregion
            #endregion

            #region toolStripAction

                #region toolStripButtonAddNewRecord
                /// <summary>
                /// Toolbar counterparts of the menu handlers above.
                /// </summary>
                private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.InsertNewRecord();
                }
                #endregion

                #region toolStripButtonUpdate
                private void toolStripButtonUpdate_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.StartEditing();
                }
                #endregion

                #region toolStripButtonDeleteRecord
                private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.DeleteMarkedRecords();
                }
                #endregion

                #region toolStripButtonPrint
                private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowPrintPreview();
                }                    
                #endregion

                #region toolStripButtonFined
                private void toolStripButtonFined_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormFind();
                }
                #endregion

                #region toolStripButtonSort
                private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormSort();
                }
                #endregion
            
                #region toolStripButtonFilter
                private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormFilter();
                }
                #endregion

                #region toolStripButtonStyle
                private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormStyle();
                }
                #endregion

                #region toolStripButtonExport
                private void toolStripButtonExport_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowFormExport();
                }
                #endregion

                #region toolStripButtonRefresh
                private void toolStripButtonRefresh_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.RefreshGrid();
                }
                #endregion
            #endregion

            #region toolStripTools
                #region recordLogToolStripMenuItem
                /// <summary>
                /// The menu item and the toolbar button both open the record log for the grid.
                /// </summary>
                private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowRecordLog();
                }
                #endregion

                #region toolStripButtonRecordLog
                private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
                {
                    dataTreeGridView1.ShowRecordLog();
                }
                #endregion

                #region toolStripButtonImport
                    /// <summary>
                    /// The confirmation step of the import is handled in
                    /// dataTreeGridView1_ImporFormOKClick.
                    /// </summary>
                    private void toolStripButtonImport_Click(object sender, EventArgs e)
                    {
                        dataTreeGridView1.ShowFormImport();
                    }
                #endregion
                    #region importToolStripMenuItem
                    private void importToolStripMenuItem_Click(object sender, EventArgs e)
                    {
                        dataTreeGridView1.ShowFormImport();
                    }
                    #endregion
                    #region ImporFormOKClick
                    /// <summary>
                    /// Reads the file into ImportDataTable using the grid's ImportType and file
                    /// path. ListImportData then writes the rows through a separate
                    /// CashflowAccounts object. Next, the records whose IDs ConcatenateIDs collects
                    /// from the result table are reloaded and merged into the grid. Finally the
                    /// result form opens without blocking, owned by the parent form.
                    /// </summary>
                    private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        DataTable ImportDataTable = new DataTable();
                        ImportData MyImportData = new ImportData();
                        OA_BusinessObject.CashflowAccounts ForImport = new OA_BusinessObject.CashflowAccounts();

                        bool ImportSucceeded = true;
                        bool ImportSucceeded1 = true;
                        // A file read failure is shown with the description from ImportData, not
                        // from the ActiveDatabase error list.
                        ImportSucceeded = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportDataTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, "", true);
                        if (ImportSucceeded == true)
                        {
                            ImportSucceeded1 = ListImportData(
                                                        ActiveDatabase,
                                                        ImportDataTable,
                                                        e.InsertImportedRecords,
                                                        ForImport);                    
                        }
                        Cursor.Current = Cursors.Default;
                        if (ImportSucceeded == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                            return;
                        }
                        // A missing column shows its error and stops before the grid is touched.
                        if (ImportSucceeded1 == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
            
                        // Loads the records named in the IN list built from ImportDataTable's ID
                        // and OA_ImportSucceeded columns.
                        DataTable TMPDataTable = ForImport.GetDataTable(ActiveDatabase, 0, ForImport.IDFieldName + " IN(" +
                                                    MyVELVETRO_Tools.ConcatenateIDs(ImportDataTable, ForImport.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
                        if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ForImport.IDFieldName))
                        {
                            FormFormImportResult MyFormFormImportResult = new FormFormImportResult(
                                ImportDataTable,
                                MyORIS_Interface,
                                dataTreeGridView1,
                                MyCashFlowAccounts.IDFieldName,
                                e.InsertImportedRecords, this.ColumnNamesForImport, "");
                            MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                            MyFormFormImportResult.Show();
                            // If TMPDataTable has no rows, Rows[0] throws and the empty catch
                            // leaves the cursor where it was.
                            try
                            {
                                dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ForImport.IDFieldName, TMPDataTable.Rows[0][ForImport.IDFieldName].ToString(), -1, true);
                            }
                            catch { }
                        }
                    }

                    /// <summary>
                    /// Writes every imported row; a failure in one row does not stop the rest. An
                    /// empty table returns true with no progress and no extra columns. Otherwise
                    /// four status columns are added. Each row is first marked unsucceeded. It
                    /// becomes true, with its ID written back, only when AddNew or Get, the
                    /// property fill and Update all succeed.
                    /// </summary>
                    private Boolean ListImportData(
                        DataBase pActiveDatabase,
                        DataTable ImportedDataTable,
                        Boolean InsertImportedRecords,
                        OA_BusinessObject.CashflowAccounts ImportObject)
                    {
                        // Runs before the column checks, which look for the untranslated column
                        // names.
                        MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
                        if (CheckImportDataTableColumns(
                                ImportedDataTable,
                                InsertImportedRecords,
                                ImportObject)
                             == false)
                            return false;
                        if (ImportedDataTable.Rows.Count == 0)
                        {
                            return true;
                        }
                        MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
                        Boolean result = true;
                        int RowNumber = 0;
                        // These columns are added after the empty check. FormFormImportResult and
                        // ConcatenateIDs receive the table that carries them.
                        ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
                        ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(String));
                        ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(String));
                        ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));
                        foreach (DataRow row in ImportedDataTable.Rows)
                        {
                            row["OA_ImportSucceeded"] = false;
                            MyORIS_Interface.Progress(RowNumber);
                            RowNumber++;
                            if (DetectCodeAndParent(
                                        row,
                                        InsertImportedRecords,
                                        ImportObject)
                                && fillPropertiesFromImportRow(
                                    row,
                                    ImportObject)
                                && ImportObject.Update())
                            {
                                row[ImportObject.IDFieldName] = ImportObject.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            else
                            {
                                // Only the latest queued error is copied into the failed row.
                                int LastErrorID = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                                if (LastErrorID > -1)
                                {
                                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorID);
                                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorID);
                                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorID);
                                    // Clearing the list is needed because
                                    // fillPropertiesFromImportRow fails whenever any error is
                                    // queued. Without it, one failure would make every later row
                                    // fail too.
                                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                                }
                            }
                        }
                        MyORIS_Interface.ProgressFinish();
                        return result;
                    }

                    /// <summary>
                    /// In insert mode a new record is started with AddNew. Otherwise the existing
                    /// record is loaded by the row's ID, converted with GetIntValue. On failure the
                    /// error stays queued in ActiveDatabase for the caller to copy.
                    /// </summary>
                    private bool DetectCodeAndParent(
                            DataRow row,
                            Boolean InsertImportedRecords,
                            OA_BusinessObject.CashflowAccounts ImportObject)
                    {
                        if (InsertImportedRecords == true)
                        {
                            if (ImportObject.AddNew(ActiveDatabase) == false)
                                return false;
                        }
                        else
                        {
                            if (ImportObject.Get(
                                    MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()),
                                    ActiveDatabase,
                                    true)
                                == false)
                                return false;
                        }
                        return true;
                    }

                    /// <summary>
                    /// Checks in this order: the ID field, "Not money account", then "Account". It
                    /// stops at the first missing column and queues error 51003 naming that column.
                    /// </summary>
                    private Boolean CheckImportDataTableColumns(
                        DataTable ImportedResultsDataTable,
                        Boolean InsertImportedRecords,
                        OA_BusinessObject.CashflowAccounts ImportObject)
                     {
                        if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
                        {
                            ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name,
                                "CheckImportDataTableColumns", "JaldaDor");
                            return false;
                        }

                        if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Not money account") == false)
                        {
                            ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Not money account</T>]", "", ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name,
                                "CheckImportDataTableColumns", "JaldaDor");
                            return false;
                        }

                        if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Account") == false)
                        {
                            ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Account</T>]", "", ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name,
                                "CheckImportDataTableColumns", "JaldaDor");
                            return false;
                        }
                        return true;
                    }      

                    /// <summary>
                    /// The ID column must not be empty, even in insert mode. The error gives a
                    /// 1-based row number, so the third row reports [3].
                    /// </summary>
                    private Boolean fillPropertiesFromImportRow(
                            DataRow row,
                            OA_BusinessObject.CashflowAccounts ImportObject)
                    {
                        if (row[ImportObject.IDFieldName].ToString() == "")
                        {
                            ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name,
                                "CheckImportDataSetColumns", "JaldaDor");
                            return false;
                        }

                        // Looks up OA_AccountsID in OA_Accounts where [Account] equals the trimmed
                        // "Account" value passed through GetIntValue. A value of " 1200 " gives
                        // the condition [Account]='1200'.
                        String Result = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts",
                                                   "[Account]='" + MyORIS_Tools.GetIntValue(row["Account"].ToString().Trim()) +
                                                   "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        ImportObject.OA_AccountsID = MyORIS_Tools.GetIntValue(Result);
                        ImportObject.NotMoneyAccount = MyORIS_Tools.GetBooleanValue(row["Not money account"].ToString());
                        // Catches errors queued by the lookup or conversions above. It relies on
                        // the list having been cleared after the previous failed row.
                        if (ActiveDatabase.ErrorsCount() > 0) { return false; }
                        return true;
                    }
                #endregion
            #endregion

            #region Form KeyDown
                /// <summary>
                /// Only acts outside MDI mode, and only when DetectFocusOnFormControll approves.
                /// KeyPreview is on, so the form sees keys before its controls. Escape closes the
                /// form, and Enter chooses when the Choose button is in use.
                /// </summary>
                private void FormCashFlowAccounts_KeyDown(object sender, KeyEventArgs e)
                {
                    if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
                    if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        this.Close();
                    }
                    if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
                }
            #endregion

            #region AfterConstructSort
                /// <summary>
                /// Stores the sort only. It takes effect on the next RefreshGrid and is saved when
                /// the form closes.
                /// </summary>
                private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
                {
                    this.SORT_String = e.SortResult;
                }
            #endregion

            #region AfterSetStyle
                /// <summary>
                /// The grid style is saved only when IsStyleNew is true.
                /// </summary>
                private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
                {
                    if (e.IsStyleNew == true)
                    {
                        dataTreeGridView1.SaveGridStyle();
                    }
                }
            #endregion

            #region formOptionsToolStripMenuItem, toolStripButtonFormOptions
                private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
                {
                    ShowFormOptions();
                }
                private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
                {
                    ShowFormOptions();
                }
                /// <summary>
                /// Shared by the menu item and the toolbar button.
                /// </summary>
                private void ShowFormOptions()
                {
                    dataTreeGridView1.ShowFormOptions();
                }
            #endregion

            #region dataTreeGridView1

                #region AdditionalButtonReturnsValue
                    /// <summary>
                    /// A return value of "-1" asks for a full grid refresh. Any other value is a
                    /// comma-separated list of IDs: those records are loaded into TMPDataTable and
                    /// synced one by one into SourceDataTable, then the grid repaints. The grid
                    /// work runs inside Invoke, under the InvokeRequired check.
                    /// </summary>
                    private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
                    {
                        if (e.ReturnValue.Trim() == "-1")
                        {
                            if (dataTreeGridView1.InvokeRequired)
                                dataTreeGridView1.Invoke(new MethodInvoker(delegate { this.dataTreeGridView1.RefreshGrid(); })); 
                            return;
                        }

                        OA_BusinessObject.CashflowAccounts ForSyncronization = new OA_BusinessObject.CashflowAccounts();
                        DataTable TMPDataTable = new DataTable();
                        ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable,
                            0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
                        // A true result from ShowErrorMessage ends the handler before the grid is
                        // touched.
                        if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) { return; }
                        // For "4,8" the loop below syncs two records, first ID 4 and then ID 8.
                        String[] ReturnValues = e.ReturnValue.Split(',');
                        if (ReturnValues.Length == 0) { return; }
                        if (dataTreeGridView1.InvokeRequired)
                            dataTreeGridView1.Invoke(new MethodInvoker(delegate {
                                DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                                for (int i = 0; i < ReturnValues.Length; i++)
                                {
                                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                                }
                                dataTreeGridView1.Refresh();
                                }
                            ));
                    }
                #endregion

                #region toolStripButtonDrillDown
                    /// <summary>
                    /// Clicking the main part of the split button opens its drop-down, the same as
                    /// clicking its arrow.
                    /// </summary>
                    private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
                    {
                        toolStripButtonDrillDown.ShowDropDown();
                    }
                #endregion

                #region BeforeDelete
                    private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
                    {

                    }
                #endregion

                #region AfterEndDelete
                    /// <summary>
                    /// Finishes the progress started in BeforeStartDelete once the whole delete run
                    /// ends.
                    /// </summary>
                    private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
                    {
                        MyORIS_Interface.ProgressFinish();
                    }
                #endregion

                #region copyToolStripMenuItem, toolStripButtonCopy
                    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
                    {
                        dataTreeGridView1.CopyMarkedRecords();
                    }
                    /// <summary>
                    /// The copy button has no Click handler, so it is handled through the strip's
                    /// ItemClicked event.
                    /// </summary>
                    private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
                    {
                        if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
                    }
                #endregion
            #endregion


            /// <summary>
            /// Runs after FormClosing, so the settings, the grid style and the event have already
            /// been handled. It drops the table and disposes the helpers, the business object and
            /// the grid. A collection is forced when EnableLaunchGCC is "1".
            /// </summary>
            private void FormCashFlowAccounts_FormClosed(object sender, FormClosedEventArgs e)
            {
                DataTable = null;
                MyVELVETRO_Tools.Dispose();
                this.MyORIS_Tools.Dispose();
                this.MyCashFlowAccounts.Dispose();
                dataTreeGridView1.Dispose();
                if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); };
            }
        #endregion  
    }
}
