/*
 * Shows trial-balance active-account records in a tree grid, either as an MDI child or as a
 * selection dialog with a Choose button. The constructors store the database, its connection and
 * the show mode, then Init lays out the form for that mode, works out the filter and sort, fills
 * DataTable through the business object and binds it to the grid. After that the grid drives the
 * form through events: insert and update open FormTrialBalanceActiveAccountsUpdate, while filter
 * and refresh reload DataTable via RefreshGrid and hand it back through the event args. Delete,
 * import and row moves write through the business object. On closing, filter and sort are stored
 * under keys built from the form name and database name, and GetActiveTrialBalanceAccountsID
 * reports the chosen IDs and whether Choose was clicked.
 */
namespace JaldaDor
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using OA_BusinessObject;
    using OA_InterfaceOptions;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using VELVETRO;
    using System.IO;
    using GalmeBex;
    using System.Drawing.Printing;

    public partial class FormTrialBalanceActiveAccounts : System.Windows.Forms.Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Passed as the last argument to SetDataSourse in Init and not read anywhere else in this
        /// class.
        /// </summary>
        private string TaskMenuGUID = "d2799c82-eb70-496e-94ea-24cb7e5d6eb1";

        /// <summary>
        /// Column list handed to the grid for import, to BackTranslateDatatableColumns and to the
        /// import result form. CheckImportDataTableColumns requires only the ID, Account, Comment1
        /// and Comment2 columns from it.
        /// </summary>
        private string ColumnNamesForImport = "OA_TrialBalanceAccountsID,Account,Comment1,Comment2,SequenceNumber";

        /// <summary>
        /// Filter definition in XML form. Init sets it from settings or from the constructor
        /// argument, AfterConstructFilter replaces it, and in MDI child mode FormClosing saves it
        /// under "CurrentFilter".
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// Sort string passed to the grid and updated by AfterConstructSort. In selection mode Init
        /// replaces an empty value with the stored "/Selection" setting.
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// WHERE text built from FilterXML by GetWHERE_From_FilterXML and used by ListFillData and
        /// ListRefresh. In selection mode the constructor first stores filter XML here, and Init
        /// converts it in place.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Business object that loads, refreshes, deletes and reorders records, and supplies the
        /// ViewName and IDFieldName used throughout the form.
        /// </summary>
        private OA_BusinessObject.TrialBalanceActiveAccounts MyActiveTrialBalanceAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();
        /// <summary>
        /// Filled by reference by the business object. RefreshGrid sets it to null before refilling
        /// it, and the filter and refresh handlers return it to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private ResourceManager LocRM;
        /// <summary>
        /// Created in Init from the grid font. CellFormatting applies it to rows whose
        /// OA_AccountsID is empty.
        /// </summary>
        private Font BoldFont;
        /// <summary>
        /// Decides which connection the constructors copy: the SqlCeConnection when true and the
        /// SqlConnection otherwise.
        /// </summary>
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Only the second constructor sets this, so with the first it stays false. In dialog mode
        /// that hides Choose and Close and stops Enter from choosing.
        /// </summary>
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last row in the order GetSelectedRowIndexes
        /// returns.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only after a successful Choose and is reported with SelectedIDs when the
        /// form closes, so subscribers can tell Choose from a plain close.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Raised from FormClosing on every close, in both show modes.
        /// </summary>
        public event GetActiveTrialBalanceAccountsIDEventHandler GetActiveTrialBalanceAccountsID;

        /// <summary>
        /// Comma-separated IDs. On the way in, Load preselects these rows. On the way out,
        /// buttonOK_Click rebuilds it from the selection, so rows with IDs 4 and 9 give "4,9".
        /// </summary>
        public string SelectedIDs = "";

        protected virtual void OnGetActiveTrialBalanceAccountsID(GetActiveTrialBalanceAccountsIDEventArgs e)
        {
            // With no subscribers the event is skipped and nothing happens.
            if (this.GetActiveTrialBalanceAccountsID != null)
            {
                this.GetActiveTrialBalanceAccountsID(this, e);
            }
        }

        /// <summary>
        /// Leaves SelectedIDs, Filter and SORT_String empty and ShowChooseButton false. A call with
        /// only these three arguments binds here rather than to the overload with optional
        /// parameters, because C# prefers the candidate that needs no defaulted arguments.
        /// </summary>
        public FormTrialBalanceActiveAccounts(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connection fields is assigned; the other stays null.
            if (isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Must run before Init, which reads and resizes the designer-created controls and
            // would otherwise find them null.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Exceptions from Init are added to the database error list instead of being
                // thrown, so the form still opens and Load later shows the queued error.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, String.Empty, String.Empty, 0);
            }
        }

        /// <summary>
        /// pFilter_String is filter XML, not a WHERE clause; Init converts it. pSORT_String is used
        /// as given unless it is empty.
        /// </summary>
        public FormTrialBalanceActiveAccounts(
            OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            // Reads Owner as it stands during construction, so an owner the caller assigns
            // afterwards does not change the taskbar choice made here.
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
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, String.Empty, String.Empty, 0);
            }
        }

        /// <summary>
        /// Builds only the controls. Init is not called, so no data is loaded and the database and
        /// interface fields stay null.
        /// </summary>
        public FormTrialBalanceActiveAccounts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs in this order: layout for the show mode, grid feature flags, filter and sort, data
        /// load, binding, translation and finally display of any collected errors.
        /// </summary>
        private void Init()
        {
            BoldFont = new Font(this.dataTreeGridView1.Font, FontStyle.Bold);

            // In MDI child mode the buttons are hidden and the grid fills the client area. The
            // three tool strips keep the Visible = false set by the designer.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the data load blocks the UI thread.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Places the strips side by side at their designer widths. Action sits at X -6
                // with width 202, so Tools starts at 196, and with its width of 322 Miscellaneous
                // starts at 518.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // Puts the grid directly under the Action strip: 0 + 25 gives a top of 25.
                this.dataTreeGridView1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons the grid also covers their row. With the designer values
                    // this is 395 - 0 - 25 + 24 - 2 = 392, compared with 368 when Choose is shown.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            // Turns on every grid feature, including tree moves and drag and drop, whose results
            // AfterMoveRow persists.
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
            dataTreeGridView1.EnableTreeMoveUp = true;
            dataTreeGridView1.EnableTreeMoveDown = true;
            dataTreeGridView1.EnableDragDrop = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Reads filter and sort under the key "form name/database name", the same key
                // FormClosing writes in this mode.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode Filter still holds the XML from the constructor: it is kept as
                // FilterXML and then turned into WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // The selection key has no slash before the database name, so the database "Books"
                // gives "FormTrialBalanceActiveAccounts/SelectionBooks".
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // A failed load shows the error list but does not stop Init, so the grid is still
            // bound to whatever DataTable holds.
            if (!MyActiveTrialBalanceAccounts.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // The namespace name is given to the grid as the resource name it uses for
            // translation.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Besides the table and view name, the grid receives the filter XML, the sort string,
            // two tool strips and the Tools menu item.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyActiveTrialBalanceAccounts.ViewName,
                this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Sets LocRM, which BeforeStartDelete reads. If Init throws before reaching this line,
            // LocRM stays null.
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                System.Windows.Forms.Application.UseWaitCursor = false;
            // Shows any errors collected during Init, including those from the data load.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads with the current Filter and does not touch the grid itself. Callers pass
        /// DataTable back through their event args.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // Forces a garbage collection only when the database setting is the text "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            // Unlike ListFillData in Init, ListRefresh receives no database argument here.
            MyActiveTrialBalanceAccounts.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Restores saved form options, shows errors queued during construction (including those
        /// caught from Init), focuses the inner grid and preselects the rows listed in SelectedIDs.
        /// </summary>
        private void FormActiveTrialBalanceAccounts_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, MyActiveTrialBalanceAccounts.IDFieldName);
        }

        /// <summary>
        /// The grid supplies new filter XML. The form converts it, reloads from the database and
        /// returns the fresh table in e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.FilterXML = e.FilterXML;
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the update dialog in insert mode instead,
        /// passing whether a child was requested.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// pUpdateAction 0 inserts and 1 updates; 2 returns without doing anything. AddChild is
        /// accepted but not read in this method.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
                return;
            int viISCurColIndex = 0;
            int viISCurRowIndex = 0;
            viISCurColIndex = dataTreeGridView1.GetGridViewColIndex();
            viISCurRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int viID = 0;
            int SequenceNumber = 0;
            // For an update the ID comes from the grid's current row. int.Parse throws if that
            // cell is empty.
            if (pUpdateAction > 0)
                viID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyActiveTrialBalanceAccounts.IDFieldName].ToString());
            // Takes the current row's sequence number. An insert proposes the next one, so 7
            // becomes 8, while an update passes 7 unchanged.
            if (viISCurRowIndex < dataTreeGridView1.SourceDataTable.Rows.Count)
            {
                SequenceNumber = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["SequenceNumber"].ToString());
                if (pUpdateAction == 0)
                    SequenceNumber++;   //to propose next sequence number                
            }
            FormTrialBalanceActiveAccountsUpdate fAR = new FormTrialBalanceActiveAccountsUpdate(pUpdateAction, viID, this.ActiveDatabase, MyDORVOTRO_Interface, SequenceNumber);
            // Only an OK result changes the grid; Cancel leaves rows and cursor as they were.
            if (fAR.ShowDialog() == DialogResult.OK)
            {
                viID = fAR.ID;
                // An insert first adds a row holding only the new ID, so that
                // ListSynchronizeOneRecord has a row to fill. For an update the row already
                // exists.
                if (pUpdateAction == 0)
                {
                    DataRow MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyRow[MyActiveTrialBalanceAccounts.IDFieldName] = fAR.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                }
                dataTreeGridView1.RefreshGrid();
                MyActiveTrialBalanceAccounts.ListSynchronizeOneRecord(this.ActiveDatabase, dataTreeGridView1.SourceDataTable, MyActiveTrialBalanceAccounts.ViewName, MyActiveTrialBalanceAccounts.IDFieldName, viID);
                // Finds the saved record by ID so the cursor can return to it in the same column
                // it was in before the dialog.
                viISCurRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, MyActiveTrialBalanceAccounts.IDFieldName, viID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(viISCurColIndex, viISCurRowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Same reload path as the filter handler, without changing Filter.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per deleted row. Progress starts when the grid flags the first row, a failed
        /// delete closes progress, cancels the grid's delete and shows the error, and
        /// AfterEndDelete closes progress after a normal finish.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            if (!MyActiveTrialBalanceAccounts.DeleteByID(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyActiveTrialBalanceAccounts.IDFieldName].ToString()), this.ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Reached after both a successful and a failed row delete.
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancels in-grid editing; changes go through the update dialog instead.
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Joins the IDs of the selected rows. With no selection it only alerts through the grid,
        /// and the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] viIntArray = dataTreeGridView1.GetSelectedRowIndexes();
            if (viIntArray != null && viIntArray.Length > 0)
                for (int i = 0; i < viIntArray.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[viIntArray[i]][MyActiveTrialBalanceAccounts.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[(viIntArray[i])][MyActiveTrialBalanceAccounts.IDFieldName].ToString());
                }
            if (viIntArray == null || viIntArray.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so that FormClosing reports it together with the new SelectedIDs.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each menu handler from here on forwards to the same grid method as its toolbar button
        /// counterpart.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both export entry points pass an empty string to ShowFormExport.
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Both import entry points call ShowFormImport with identical arguments.
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Reads the chosen file into a table, writes each row through ListImportData, reloads the
        /// stored rows and merges them into the grid, then opens a result form listing each row's
        /// outcome.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();

            ImportData MyImport = new ImportData();
            TrialBalanceActiveAccounts ImportObject = new TrialBalanceActiveAccounts();
            bool ImportOK = true;
            bool ListOK = true;

            ImportOK = MyImport.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, "", true);
            if (ImportOK)
            {
                ListOK = this.ListImportData(this.ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;

            // A file read failure is shown from the ImportData object's description, not from the
            // database error list.
            if (!ImportOK) //fail
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImport.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            // Per-row failures do not reach this branch; only a failed column check does, since
            // ListImportData otherwise returns true.
            if (!ListOK) //fail
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Builds an IN list from the ID column of the imported table with ConcatenateIDs,
            // using the OA_ImportSucceeded column that ListImportData filled.
            DataTable ResultDataTable = ImportObject.GetDataTable(this.ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ResultDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult F = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyActiveTrialBalanceAccounts.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                F.Owner = MyVELVETRO_Tools.GetParentForm(this);
                F.Show();
                // If ResultDataTable has no rows, Rows[0] throws, and the empty catch leaves the
                // cursor where it was.
                try
                {
                    this.dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ResultDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Column headers are translated back to internal names before the check. An empty file
        /// returns true without adding the status columns. Each row then gets a success flag, and
        /// on failure an error code, description and resource name.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, TrialBalanceActiveAccounts ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, this.MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            int RowCount = ImportedDataTable.Rows.Count;
            if (RowCount == 0) return true;
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool ListOK = true;
            int CurrentRowIndex = 0;

            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(CurrentRowIndex);
                CurrentRowIndex++;

                // Short-circuits in order: create or load the record, copy the row's values, then
                // Update. A failure at any step skips the remaining steps.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update())
                {
                    // Writes the stored ID back into the row, so inserted rows gain their new ID
                    // for the reload.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Copies the most recent error into the row and clears the error table.
                    // Without clearing, the ErrorsCount check in fillPropertiesFromImportRow would
                    // fail every later row.
                    int viIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (viIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(viIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(viIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(viIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return ListOK;
        }

        /// <summary>
        /// Insert mode starts a new record. Otherwise the record whose ID is in the row is loaded,
        /// and a failed load makes the row fail.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, TrialBalanceActiveAccounts ImportObject)
        {
            if (InsertImportedRecords)  // Insert new record
            {
                if (!ImportObject.AddNew(ActiveDatabase))                
                    return false;
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }


            return true;
        }

        /// <summary>
        /// The import file must contain the ID column and the columns every row reads. Without one,
        /// error 51003 is logged and the whole import stops.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, TrialBalanceActiveAccounts ImportObject)
        {
            // The loop stops at the first missing column, so the message names only that one.
            foreach (string ColumnName in new string[] { ImportObject.IDFieldName, "Account", "Comment1", "Comment2" })
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ColumnName))
                {
                    this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ColumnName, ""
                        , ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",
                        "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Requires an ID value even in insert mode. A blank ID in the third data row is reported
        /// with row number [3].
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, TrialBalanceActiveAccounts ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", ""
                , ErrorTypeENUM.ErrorType_Error,
                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns",
                "JaldaDor", 0);
                return false;
            }

            // Finds OA_AccountsID in OA_Accounts whose [Account] equals the row's Account text
            // after trimming and GetIntValue. Both connections are passed to the lookup.
            string viCode = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]='" + MyDORVOTRO_Tools.GetIntValue(row["Account"].ToString().Trim()) + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
            ImportObject.OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(viCode);
            
            ImportObject.Comment1 = row["Comment1"].ToString();
            ImportObject.Comment2 = row["Comment2"].ToString();

            // Any error logged during this row, including one from the lookup, fails the row. This
            // depends on ListImportData clearing the errors left by the previous row.
            if (this.ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees keys first. Keys are handled only in
        /// dialog mode: Escape closes, and Enter chooses when the Choose button is shown.
        /// </summary>
        private void FormActiveTrialBalanceAccounts_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Kept so that FormClosing can save it under the key for the current show mode.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A new style is saved at once; FormClosing saves the style again in every case.
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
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
        /// A return value of "-1" means a full grid refresh. Otherwise the comma list is parsed and
        /// non-numeric parts are dropped, so "5, x,12" queries IDs 5 and 12. The listed records are
        /// then synchronized into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                    this.dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }
            TrialBalanceActiveAccounts ForSyncronization = new TrialBalanceActiveAccounts();
            DataTable TMPDataTable = new DataTable();
            string viIDs = "";
            foreach (string viValue in e.ReturnValue.Split(','))
            {
                int viParsedID;
                if (int.TryParse(viValue.Trim(), out viParsedID))
                    viIDs += (viIDs == "" ? "" : ",") + viParsedID.ToString();
            }
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + viIDs + ")", "", 0);
            // If loading the records raised errors, they are shown and the grid is left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // Grid changes are marshalled to the UI thread through Invoke.
            if (this.dataTreeGridView1.InvokeRequired)
                this.dataTreeGridView1.Invoke(new MethodInvoker(delegate
            {
                DataTable viDataTable = this.dataTreeGridView1.SourceDataTable;
                for (int i = 0; i < ReturnValues.Length; i++)
                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref viDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                this.dataTreeGridView1.Refresh();
            }));
        }

        /// <summary>
        /// Saves filter and sort for the show mode, the grid style and the form options, then
        /// raises the result event. After a plain close the event carries the IDs passed in and
        /// OKClicked as false.
        /// </summary>
        private void FormActiveTrialBalanceAccounts_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            this.OnGetActiveTrialBalanceAccountsID(new GetActiveTrialBalanceAccountsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Rows with no OA_AccountsID are drawn bold. Any exception, for example an index outside
        /// the source table, leaves the default style in place.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow viDataRow = this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                string viCompany_NameID = viDataRow["OA_AccountsID"].ToString();
                if (viCompany_NameID == "")
                    e.CellStyle.Font = BoldFont;
            }
            catch
            {
            }
        }

        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            // Reloads from the database once a delete has finished.
            this.dataTreeGridView1.RefreshGrid();
        }

        private void dataTreeGridView1_AfterMoveRow(object sender, AfterMoveRowArgs e)
        {
            // After a row move, the tree order in the grid's table is written back. A failure
            // shows the error list without undoing the move.
            if (!MyActiveTrialBalanceAccounts.UpdateTreeStructure(e.pDatatable))
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, string.Empty, true);
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, the same as clicking
            // its arrow.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress that BeforeStartDelete opened for a run that completed.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The copy button has no Click handler of its own and is handled here through the
            // strip's ItemClicked event.
            if (e.ClickedItem == this.toolStripButtonCopy) this.dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowUp();
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowDown();
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowUp();
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.MoveRowDown();
        }

        /// <summary>
        /// Releases the tools, the business object and the grid after the form has closed, then
        /// forces a collection if the database setting is "1".
        /// </summary>
        private void FormTrialBalanceActiveAccounts_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyActiveTrialBalanceAccounts.Dispose();
            this.dataTreeGridView1.Dispose();
            if (this.ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
    }
}
