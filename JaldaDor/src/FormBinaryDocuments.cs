/*
 * Lists the OA_BinaryDocuments rows linked to one owner record in a DataTreeGridView and previews
 * the selected row's stored file beside it, using a PDF viewer, a plain image or a shell preview
 * handler depending on the stored extension. The constructors store the database and owner IDs.
 * Init then builds a WHERE filter from the first nonzero owner ID, loads the rows and binds them
 * to the grid, and Load selects rows and triggers the first preview. Grid events route inserts,
 * cell edits, deletes, filtering, refresh, copy, paste and import into BinaryDocuments calls,
 * while the four side buttons read and write the Type and Image columns directly with SQL. The
 * shared DataTable, Filter and SORT_String fields carry state between handlers, and errors collect
 * in ActiveDatabase's error table until ShowErrorMessage reports them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormBinaryDocuments : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Opaque key passed unchanged to SetDataSourse together with the tool strips and the Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "D5BE9FC2-9395-40ED-B2B8-04C0EF28B43E";
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Import column headers in the grid's own naming. BackTranslateDatatableColumns maps
        /// imported headers back with this list, and the import result form receives it too.
        /// CheckImportDataTableColumns insists on two of its entries, the ID and Comment.
        /// </summary>
        private string ColumnNamesForImport = "OA_BinaryDocumentsID,Comment,Is default image,Type,OA_DebitorCreditorID,OA_ItemsID,OA_ItemGroupID,OA_TransactionsID,OA_AgreementsID,OA_DocumentsID";
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Filter XML produced by the grid's filter form. AfterConstructFilter turns it into
        /// Filter, and Init hands it to SetDataSourse.
        /// </summary>
        private string FilterXML = "";
        public int SelectedID;
        /// <summary>
        /// Sort clause read from a stored setting in Init and replaced by AfterConstructSort.
        /// CopyToClipboard uses it to order the rows it places on the clipboard.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE clause used for every load and refresh. It is built either from an owner ID in
        /// Init or from FilterXML; an empty string means no restriction.
        /// </summary>
        private string Filter = "";
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Owner IDs, where zero means "not given". Only the first nonzero one, in the order
        /// transactions, agreements, documents, items, item group, debitor/creditor, binary
        /// document, becomes the filter. CallFormUpdate stamps new records with that same ID,
        /// except the binary document one.
        /// </summary>
        int OA_TransactionsID = 0;
        int OA_AgreementsID = 0;
        int OA_DocumentsID = 0;
        int OA_ItemsID = 0;
        int OA_ItemGroupID = 0;
        int OA_DebitorCreditorID = 0;
        int OA_BinaryDocumentsID = 0;

        /// <summary>
        /// Business object shared by Init, refresh, delete, cell edits and CallFormUpdate. Handlers
        /// that change a record call Get or AddNew on it first.
        /// </summary>
        OA_BusinessObject.BinaryDocuments MyBinaryDocuments = new OA_BusinessObject.BinaryDocuments();

        /// <summary>
        /// Rows loaded in Init and replaced by RefreshGrid. The side buttons test its Rows.Count to
        /// decide whether any record exists yet.
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Comma-separated IDs that a caller may set before the form loads; Load selects the
        /// matching grid rows.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Row whose preview is on screen. Setting it to -1 makes the next SelectionChanged render
        /// a preview even if the current row has not moved.
        /// </summary>
        private int PreviousSelectedRowIndex = -1;
        /// <summary>
        /// Gates SelectionChanged, so grid events raised while binding in Init or after FormClosing
        /// do not touch the preview host.
        /// </summary>
        bool FormAlreadyActivated = false;

        /// <summary>
        /// Starts as true, so a form built with the short constructor is read-only. The long
        /// constructor takes pReadonly, and a failed load in Init sets it back to true.
        /// </summary>
        private bool Readonly = true;

        /// <summary>
        /// Opens without owner IDs, so Filter stays empty, every binary document is listed, and the
        /// form is read-only.
        /// </summary>
        public FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection field matching isDBCompactEdition is filled; the other one stays
            // null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent runs before Init, which adds the preview host to panel1 and
            // configures the designer-created grid.
            InitializeComponent();

            // Init failures are not thrown to the caller. They are stored as a warning in the
            // database error list, and Load shows them once the form is visible.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Opens filtered to one owner: pass the owner ID of interest and leave the others at 0.
        /// For example, with pOA_TransactionsID = 0 and pOA_ItemsID = 42, Init builds "WHERE
        /// OA_ItemsID = 42" and new records get OA_ItemsID = 42.
        /// </summary>
        public FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            int pOA_TransactionsID, int pOA_ItemsID = 0, int pOA_DebitorCreditorID = 0, bool pReadonly = false, int pOA_AgreementsID = 0, int pOA_DocumentsID = 0, int pOA_BinaryDocumentsID = 0, int pOA_ItemGroupID = 0)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            OA_TransactionsID = pOA_TransactionsID;
            OA_AgreementsID = pOA_AgreementsID;
            OA_DocumentsID = pOA_DocumentsID;
            OA_BinaryDocumentsID = pOA_BinaryDocumentsID;
            OA_ItemsID = pOA_ItemsID;
            OA_ItemGroupID = pOA_ItemGroupID;
            OA_DebitorCreditorID = pOA_DebitorCreditorID;
            Readonly = pReadonly;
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

            InitializeComponent();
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
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Shell preview host for files that are neither PDF nor a listed image type. It is created
        /// in Init and unloaded in FormClosing.
        /// </summary>
        private PreviewHandlerHost previewHandlerHost = null;

        /// <summary>
        /// Docks the preview host to fill panel1, where it shares the space with pdfViewer1.
        /// ShowPreview switches their Visible flags so that only one of them shows at a time.
        /// </summary>
        private void InitPreviewHandlerHost()
        {
            // Create a new PreviewHandlerHost.
            previewHandlerHost = new PreviewHandlerHost(MyORIS_Interface);
            previewHandlerHost.Dock = DockStyle.Fill;

            // Add the control to the form
            panel1.Controls.Add((Control)previewHandlerHost);
        }

        private void Init()
        {
            // The host is created first because ShowPreview and the selection handler use it
            // without a null check.
            this.InitPreviewHandlerHost();
            // As an MDI child the form only shows a wait cursor and drops its minimum size. As a
            // standalone form it turns on the tool strips and lays them out by hand.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the blocking load below.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                dataTreeGridView1.Dock = DockStyle.Fill;

                // Setting Visible to true overrides the hidden state set in the designer. Turning
                // AutoSize off keeps the current widths, so the next lines can place the strips
                // end to end.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The strips sit side by side on row 0. If Action is 156 wide, Tools starts at x =
                // 156; if Tools is then 299 wide, Miscellaneous starts at x = 455.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The split container starts right under the strips and leaves 50 pixels at the
                // bottom. For example, a form 452 high with strips 25 high gives 452 − 0 − 25 − 50
                // = 377.
                splitContainer1.Location = new System.Drawing.Point(toolStripAction.Location.X, toolStripAction.Location.Y + toolStripAction.Height);
                splitContainer1.Height = this.Height - toolStripAction.Location.Y - toolStripAction.Height - 50;
            }

            // Read-only mode switches off every grid action that writes (insert, update, delete,
            // import, paste), while the viewing actions stay on.
            dataTreeGridView1.EnableInsert = !Readonly;
            dataTreeGridView1.EnableUpdate = !Readonly;
            dataTreeGridView1.EnableDelete = !Readonly;
            dataTreeGridView1.EnableQuickSearch = false;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = !Readonly;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = !Readonly;
            // After an edit, the cursor stays on the edited row.
            dataTreeGridView1.AfterUpdateMoveCursorOnNextRow = false;

            // The Open, Delete and Edit buttons follow the same read-only rule. Save only reads
            // the stored file, so it stays enabled.
            buttonOpen.Enabled = !Readonly;
            buttonDelete.Enabled = !Readonly;
            buttonEdit.Enabled = !Readonly;
            buttonSave.Enabled = true;

            // The first nonzero owner ID decides the WHERE clause and later IDs are ignored. For
            // example, a transaction ID of 5 wins over an item ID of 42.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    if (OA_TransactionsID != 0)
                    {
                        Filter = "WHERE OA_TransactionsID = " + OA_TransactionsID;
                    }
                    else if (OA_AgreementsID != 0)
                    {
                        Filter = "WHERE OA_AgreementsID = " + OA_AgreementsID;
                    }
                    else if (OA_DocumentsID != 0)
                    {
                        Filter = "WHERE OA_DocumentsID = " + OA_DocumentsID;
                    }
                    else if (OA_ItemsID != 0)
                    {
                        Filter = "WHERE OA_ItemsID = " + OA_ItemsID;
                    }
                    else if (OA_ItemGroupID != 0)
                    {
                        Filter = "WHERE OA_ItemGroupID = " + OA_ItemGroupID;
                    }
                    else if (OA_DebitorCreditorID != 0)
                    {
                        Filter = "WHERE OA_DebitorCreditorID = " + OA_DebitorCreditorID;
                    }
                    else if (OA_BinaryDocumentsID != 0)
                    {
                        Filter = "WHERE OA_BinaryDocumentsID = " + OA_BinaryDocumentsID;
                    }
                }

                // MDI children always take the sort stored under the form name, a slash and the
                // database name.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Standalone forms build Filter with the same ID priority.
                if (OA_TransactionsID != 0)
                {
                    Filter = "WHERE OA_TransactionsID = " + OA_TransactionsID;
                }
                else if (OA_AgreementsID != 0)
                {
                    Filter = "WHERE OA_AgreementsID = " + OA_AgreementsID;
                }
                else if (OA_DocumentsID != 0)
                {
                    Filter = "WHERE OA_DocumentsID = " + OA_DocumentsID;
                }
                else if (OA_ItemsID != 0)
                {
                    Filter = "WHERE OA_ItemsID = " + OA_ItemsID;
                }
                else if (OA_ItemGroupID != 0)
                {
                    Filter = "WHERE OA_ItemGroupID = " + OA_ItemGroupID;
                }
                else if (OA_DebitorCreditorID != 0)
                {
                    Filter = "WHERE OA_DebitorCreditorID = " + OA_DebitorCreditorID;
                }
                else if (OA_BinaryDocumentsID != 0)
                {
                    Filter = "WHERE OA_BinaryDocumentsID = " + OA_BinaryDocumentsID;
                }

                // A standalone form reads its own "/Selection" sort key, and only when no sort is
                // set yet.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // Rows are loaded here without an order argument; SORT_String is passed to
            // SetDataSourse below instead.
            if (MyBinaryDocuments.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0) == false)
            {
                // If the load fails, the error is shown, the owner IDs are reset to 0 and the form
                // drops to read-only. After that, CallFormUpdate no longer links new records to an
                // owner, and no write action stays enabled.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                OA_TransactionsID = 0;
                OA_AgreementsID = 0;
                OA_DocumentsID = 0;
                OA_BinaryDocumentsID = 0;
                OA_ItemsID = 0;
                OA_ItemGroupID = 0;
                OA_DebitorCreditorID = 0;

                Readonly = true;
                dataTreeGridView1.EnableInsert = !Readonly;
                dataTreeGridView1.EnableUpdate = !Readonly;
                dataTreeGridView1.EnableDelete = !Readonly;
                dataTreeGridView1.EnableImport = !Readonly;
                dataTreeGridView1.EnablePaste = !Readonly;

                buttonOpen.Enabled = !Readonly;
                buttonDelete.Enabled = !Readonly;
                buttonEdit.Enabled = !Readonly;
            }

            // The import column names and the namespace used for translation are handed over
            // before the table is bound.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives the tool strips and the Tools menu along with the table. The
            // designer creates all of their items disabled, and this form never enables them
            // itself.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBinaryDocuments.ViewName, this.Name,
                MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation runs after binding and also sets LocRM, whose BaseName the delete and
            // insert error paths use.
            TranslateMDIForm();

            // Undoes whichever wait cursor the first branch of Init set.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Reloads DataTable through ListRefresh with the current Filter and then reports any
        /// errors. The callers hand the new table back to the grid through their event args.
        /// </summary>
        private void RefreshGrid()
        {
            // Dropping the old table first lets the optional collection below reclaim it when
            // EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
            MyBinaryDocuments.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates the form's texts and tool tips and keeps the returned resource manager in
        /// LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
        }

        /// <summary>
        /// Load runs in a set order: stored form options first, then errors collected during
        /// construction, then row selection, and only then the first preview.
        /// </summary>
        private void FormBinaryDocuments_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focus goes to the inner grid so the keyboard works at once. SelectedIDs is parsed by
            // GetStringValue and matched against the ID column.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBinaryDocuments.IDFieldName);
            PreviousSelectedRowIndex = -1; /*Prevent to delete attachment at first preview*/
            FormAlreadyActivated = true;
            // Calls the selection handler directly, so the preview appears even if no selection
            // event follows.
            dataTreeGridView1_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Releases the preview handler and saves the grid style and form options before the form
        /// goes away. Clearing FormAlreadyActivated stops late selection events from opening a
        /// preview again.
        /// </summary>
        private void FormBinaryDocuments_FormClosing(object sender, FormClosingEventArgs e)
        {
            previewHandlerHost.UnloadPreviewHandler();
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// The grid's filter form produced new filter XML. It becomes the WHERE clause, replacing
        /// any owner filter from Init, and the reloaded table goes back through e.pDatatable.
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
        /// Uses the same reload path as filtering, keeping the current Filter.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per row being deleted. The call flagged IsProgressStart sizes the progress bar
        /// to RowsForDelete.Length, and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // The record ID is read from the source row at e.RowIndex. A failed delete stops the
            // progress, cancels the remaining deletes and shows the error.
            if (MyBinaryDocuments.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBinaryDocuments.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Called after every row, whether or not its delete succeeded.
            MyORIS_Interface.Progress(-1);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

        }

        private void buttonClose_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The menu items and tool strip buttons below forward to the same grid calls, so a click
        /// and its shortcut take the same path.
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
        /// Import runs in two stages: the file is read into ImportedDataTable, then ListImportData
        /// writes each row. A read failure shows ImportData's own description, and a write failure
        /// shows the database error list.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            System.Data.DataTable ImportedDataTable = new System.Data.DataTable();
            VELVETRO.ImportData ImportData = new VELVETRO.ImportData();
            OA_BusinessObject.BinaryDocuments ImportObject = new OA_BusinessObject.BinaryDocuments();
            bool If_GetGataSuccess = true;
            bool If_ImportSuccess = true;
            //Getting data from the file....
            If_GetGataSuccess = ImportData.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            //processing import data...
            if (If_GetGataSuccess)
            {
                // e.InsertImportedRecords chooses between adding new records and updating existing
                // ones by ID.
                If_ImportSuccess = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (If_GetGataSuccess == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else
            {
                if (If_ImportSuccess == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
            }
            //condition for selection successful marked imported rows
            System.Data.DataTable SuccessfullySyncronizedTable = ImportObject.GetDataTable(ActiveDatabase, 0,
                ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            // The reloaded rows are selected by the IDs that ConcatenateIDs gathers from the
            // imported table using its OA_ImportSucceeded column. Those rows are merged into the
            // grid, and only when that succeeds is the result form shown, owned by the parent
            // form.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SuccessfullySyncronizedTable, ref this.dataTreeGridView1, ImportObject.IDFieldName))
            {
                Form ImportResult = new VELVETRO.FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MyBinaryDocuments.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                ImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                ImportResult.Show();
                try
                {
                    // The cursor moves to the first reloaded record. If none came back, Rows[0]
                    // throws and the empty catch leaves the cursor where it was.
                    this.dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, SuccessfullySyncronizedTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { ;}
            }
        }

        /// <summary>
        /// Writes each imported row through one reused BinaryDocuments object and records the
        /// outcome in four status columns added to the table. The return value reports only the
        /// column check and the empty case; failures of single rows are kept in those columns
        /// instead.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase,
            System.Data.DataTable ImportedDataTable, bool InsertImportedRecords,
            OA_BusinessObject.BinaryDocuments ImportObject)
        {
            //One of the columns has to contain an ID
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            // Headers have already been mapped back to field names, so this check sees field names
            // rather than translated headers.
            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false)
            {
                return false;
            }
            // An empty file counts as success and never starts the progress bar.
            int IterrationMax = ImportedDataTable.Rows.Count;
            if (IterrationMax == 0)
            {
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool SuccessStatus = true;
            int IterrationNumber = 0;

            // The OA_ImportSucceeded name is passed to ConcatenateIDs afterwards, and the whole
            // table goes to the result form.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int importErrorNumber;

            foreach (System.Data.DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked true only after Update succeeds.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(IterrationNumber);
                IterrationNumber += 1;
                // The short-circuit order matters: the object is reset by AddNew or loaded by Get,
                // then filled, and Update runs only if both steps passed.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) &&
                    ImportObject.Update())
                {
                    // Writing the saved ID back gives inserted rows their new IDs, which the
                    // caller uses to reload them.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The newest error in the list is taken as this row's cause, copied into the
                    // status columns, and then the whole list is cleared. Without the clear,
                    // fillPropertiesFromImportRow would fail every later row, because it rejects a
                    // row whenever any error is present. For example, with three rows where row 2
                    // fails, row 3 still imports. If no error was recorded, the status columns
                    // stay empty.
                    importErrorNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (importErrorNumber > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(importErrorNumber);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(importErrorNumber);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(importErrorNumber);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            return SuccessStatus;
        }

        /// <summary>
        /// Prepares ImportObject for one row: AddNew when inserting, or Get by the row's ID (parsed
        /// with GetIntValue) when updating. A false result skips the row.
        /// </summary>
        private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, OA_BusinessObject.BinaryDocuments ImportObject)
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
        /// Both the ID column and the Comment column must exist even when inserting, because
        /// fillPropertiesFromImportRow also needs an ID value. Each missing column adds error 51003
        /// as a warning and stops the import before any row is written.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.BinaryDocuments ImportObject)
        {
            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " +
                    ImportObject.IDFieldName, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Comment") == false)
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Comment</T>]",
                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// KeyPreview is on in the designer, so the form sees Escape before its controls do. It
        /// closes only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormBinaryDocuments_KeyDown(object sender, KeyEventArgs e)
        {
            //Funksiyu kutari taustinu nospitot bridi kad izdotos aizvert visu formu
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Keeps the grid's last sort so that clipboard copies come out in the same order.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// New styles are saved at once; other styles are saved when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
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
        /// ReturnValue is either "-1", meaning reload everything, or a comma-separated ID list such
        /// as "12,15", meaning only those records changed.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    // Grid work is marshalled onto the grid's thread with Invoke when
                    // InvokeRequired is set.
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            //Getting data about records to update them in the grid...
            OA_BusinessObject.BinaryDocuments ForSyncronization = new OA_BusinessObject.BinaryDocuments();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // For "12,15" the condition reads "<ID field> IN (12,15)". A true result from
            // ShowErrorMessage ends the handler before the grid is touched.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true) == true)
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    // Each listed ID is copied from TMPDataTable into the grid's own source table
                    // one record at a time, and then the grid repaints. For "12,15" that means two
                    // synchronize calls.
                    System.Data.DataTable DataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// A main click on the drill-down split button opens its drop-down as well.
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
        /// The IDs of the selected rows are used to reload those records through ListFillData in
        /// SORT_String order. The clipboard then gets a DataSet under the format name
        /// "System.Data.DataSet", which is the format PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            System.Data.DataTable SelectedDataTable = new System.Data.DataTable();
            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.BinaryDocuments CopyForGetSyncronization = new OA_BusinessObject.BinaryDocuments();
            string SelectString = Filter;

            SelectString = CopyForGetSyncronization.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedDataTable, CopyForGetSyncronization.IDFieldName, true) + ")";
            System.Data.DataTable CopiedDataTable = new System.Data.DataTable();
            if (CopyForGetSyncronization.ListFillData(ActiveDatabase, ref CopiedDataTable, 0, SelectString, SORT_String, 0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            else
            {
                System.Data.DataSet dataSet = new System.Data.DataSet();
                // The data set gets its own copy of the loaded table.
                dataSet.Tables.Add(CopiedDataTable.Copy());//since the table is being passed
                Clipboard.SetDataObject(new DataObject("System.Data.DataSet", dataSet));
            }
        }

        /// <summary>
        /// A missing clipboard object becomes an empty DataObject, so the format test fails and
        /// nothing is pasted. Only the first table of a pasted set is used.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject iDataObject = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet PastedDataSet;

            if (iDataObject.GetDataPresent("System.Data.DataSet") == true)
            {
                PastedDataSet = (System.Data.DataSet)iDataObject.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            System.Data.DataTable PastedDataTable = PastedDataSet.Tables[0];
            ListPasteData(ActiveDatabase, PastedDataTable);

        }


        /// <summary>
        /// Every pasted row becomes a new record and takes whatever owner ID, Type, Comment and
        /// Image columns the pasted table carries. Rows copied under another owner therefore stay
        /// linked to that owner. Rows that fail are skipped, and their errors are gathered and
        /// shown once at the end.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase,
            System.Data.DataTable PastedDataTable)
        {
            int IterrationMax = PastedDataTable.Rows.Count;
            if (IterrationMax == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int IterrationNumber = 0;

            OA_BusinessObject.BinaryDocuments PasteObject = new OA_BusinessObject.BinaryDocuments();
            //needed to set selected cell after refresh the grid
            int selectedColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            int previousLastRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // PasteErrors starts with only the error table's schema. Before each row, the errors
            // so far are moved into it and the live list is cleared, so the ErrorsCount check in
            // fillPropertiesFromImportRow sees only the current row's errors.
            System.Data.DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (System.Data.DataRow row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(IterrationNumber);
                IterrationNumber += 1;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(row, true, PasteObject) &&
                    fillPropertiesFromImportRow(PastedDataTable, row, PasteObject) &&
                    PasteObject.Update())
                {
                    // A successful row is added with just its ID and then filled from the view by
                    // ListSynchronizeOneRecord, so the grid shows it without a full refresh.
                    System.Data.DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[PasteObject.IDFieldName] = PasteObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(selectedColumnIndex, previousLastRowIndex);
            MyORIS_Interface.ProgressFinish();
            // After the loop, the last row's errors join the rest, and the live list is replaced
            // by the whole collection so that one message lists every failure.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
            return;
        }

        /// <summary>
        /// Copies the optional columns into the business object; an absent column leaves the value
        /// that AddNew or Get set. The ID cell must not be empty even for inserts, although the
        /// insert path never reads it.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataTable PastedDataTable, System.Data.DataRow row, OA_BusinessObject.BinaryDocuments ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // Row numbers are 1-based: the third row of the table is reported as "[3]".
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T>" +
                    " <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Is default image"))
            {
                ImportObject.IsDefaultImage = MyORIS_Tools.GetBooleanValue(row["Is default image"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Type"))
            {
                ImportObject.Type = row["Type"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_DebitorCreditorID"))
            {
                ImportObject.OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ItemsID"))
            {
                ImportObject.OA_ItemsID = MyORIS_Tools.GetIntValue(row["OA_ItemsID"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ItemGroupID"))
            {
                ImportObject.OA_ItemGroupID = MyORIS_Tools.GetIntValue(row["OA_ItemGroupID"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_TransactionsID"))
            {
                ImportObject.OA_TransactionsID = MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_AgreementsID"))
            {
                ImportObject.OA_AgreementsID = MyORIS_Tools.GetIntValue(row["OA_AgreementsID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_DocumentsID"))
            {
                ImportObject.OA_DocumentsID = MyORIS_Tools.GetIntValue(row["OA_DocumentsID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Image"))
            {
                ImportObject.Image = (byte[])row["Image"];
            }


            // Fails if any error is in the list, including errors from earlier calls, which is why
            // both callers clear the list between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The grid's own copy and paste commands end up here too, so every path uses the same
        /// clipboard format.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Closes the progress started by BeforeStartDelete and forces a new preview, since the
        /// record under the current row may have changed.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
            PreviousSelectedRowIndex = -1;
            dataTreeGridView1_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Saves the edited cell straight to the database: the current row's record is loaded,
        /// Comment takes e.NewValue, and a failed Update cancels the edit. "Is default image" is
        /// handled in BeforeUpdate instead.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            int DocumentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBinaryDocuments.IDFieldName].ToString());
            MyBinaryDocuments.Get(DocumentID, ActiveDatabase, true);
            switch (e.ColumnName)
            {
                case "Comment":
                    MyBinaryDocuments.Comment = e.NewValue;
                    break;
                case "Is default image":
                    break;
                default:
                    break;
            }
            if (MyBinaryDocuments.Update() == false)
            {
                e.Cancel = true;
            }
            dataTreeGridView1.Refresh();
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Decides which columns are editable: Comment edits go ahead, "Is default image" is
        /// toggled here with the grid's own edit cancelled, and every other column is refused.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            int DocumentID;
            switch (e.ColumnName)
            {
                case "Comment":
                    break;
                case "Is default image":
                    DocumentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBinaryDocuments.IDFieldName].ToString());
                    MyBinaryDocuments.Get(DocumentID, ActiveDatabase, true);
                    // A click flips the stored flag. If saving fails, the record is reloaded so
                    // the cell below shows the stored value again.
                    MyBinaryDocuments.IsDefaultImage = !MyBinaryDocuments.IsDefaultImage;

                    if (MyBinaryDocuments.Update() == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                        MyBinaryDocuments.Get(DocumentID, ActiveDatabase, true);
                    }
                    dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Is default image"] = MyBinaryDocuments.IsDefaultImage;
                    dataTreeGridView1.Refresh();
                    // Cancelled so the grid does not apply its own change after the cell was set
                    // by hand.
                    e.Cancel = true;
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Grid inserts are replaced by CallFormUpdate, which saves a new record before it appears
        /// in the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate();
        }

        /// <summary>
        /// Creates and saves an empty record linked to the form's owner, adds it to the grid and
        /// moves the cursor onto it. buttonOpen also calls it when the list is empty, so the chosen
        /// file has a row to go into.
        /// </summary>
        private void CallFormUpdate()
        {
            int columnIndex = dataTreeGridView1.GetGridViewColIndex();
            int rowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // The owner ID uses the same priority as the Filter built in Init, so the new record
            // matches the filter and appears in the list. OA_BinaryDocumentsID is left out because
            // it identifies a record, not an owner.
            MyBinaryDocuments.AddNew(ActiveDatabase);

            //Protection from Incorrect filter
            if (OA_TransactionsID != 0)
            {
                MyBinaryDocuments.OA_TransactionsID = OA_TransactionsID;
            }
            else if (OA_AgreementsID != 0)
            {
                MyBinaryDocuments.OA_AgreementsID = OA_AgreementsID;
            }
            else if (OA_DocumentsID != 0)
            {
                MyBinaryDocuments.OA_DocumentsID = OA_DocumentsID;
            }
            else if (OA_ItemsID != 0)
            {
                MyBinaryDocuments.OA_ItemsID = OA_ItemsID;
            }
            else if (OA_ItemGroupID != 0)
            {
                MyBinaryDocuments.OA_ItemGroupID = OA_ItemGroupID;
            }
            else if (OA_DebitorCreditorID != 0)
            {
                MyBinaryDocuments.OA_DebitorCreditorID = OA_DebitorCreditorID;
            }

            if (MyBinaryDocuments.Update() == false)
            {

                // LocRM is set by TranslateMDIForm during Init.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            System.Data.DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
            NewRow[MyBinaryDocuments.IDFieldName] = MyBinaryDocuments.ID;
            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
            MyBinaryDocuments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBinaryDocuments.ViewName, MyBinaryDocuments.IDFieldName, MyBinaryDocuments.ID);
            // The new row is found again by its ID in the grid, and that position replaces the row
            // index read at the start.
            rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBinaryDocuments.IDFieldName, MyBinaryDocuments.ID.ToString(), 0, false, false);
            dataTreeGridView1.SetCursor(columnIndex, rowIndex);
        }

        /// <summary>
        /// For the Comment column, offers up to ComboButtonListItemsCount comments that contain the
        /// typed text, compared in upper case and ordered by Comment, and the user must choose from
        /// the list. The typed text is escaped by CorrectForTSQLLike for the escape character
        /// declared in the clause.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            System.Data.DataTable DataTable = new System.Data.DataTable();
            switch (e.ColumnName)
            {
                case "Comment":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    OA_BusinessObject.Comments ComboComments = new OA_BusinessObject.Comments();
                    if (ComboComments.ListFillData(ActiveDatabase, ref DataTable, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0) == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (int i = 0; i < DataTable.Rows.Count; i++)
                    {
                        // Each comment fills both list columns with the same text.
                        e.ComboList.Rows.Add(new object[] { DataTable.Rows[i]["Comment"].ToString(), DataTable.Rows[i]["Comment"].ToString()});
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the comments form as a dialog and, on OK, writes the Comment text of the first
        /// selected record into the cell editor.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Comment":
                    var frm1 = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    if (frm1.ShowDialog() == DialogResult.OK)
                    {
                        string[] ReturnValues = frm1.SelectedIDs.Split(new char[] { ',' });
                        if (ReturnValues.Length >= 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + ReturnValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads a file into the current record's Type and Image columns. Insert permission is
        /// checked when the list is empty, because a record is created first; otherwise Update
        /// permission is checked.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (DataTable.Rows.Count == 0 && !ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Insert, MyBinaryDocuments.ViewName, MyBinaryDocuments.TableName, null))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return;
            }

            if (DataTable.Rows.Count != 0 && !ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Update, MyBinaryDocuments.ViewName, MyBinaryDocuments.TableName, null))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return;
            }

            // If the current record already holds a file, the user confirms before it is replaced.
            // NULL columns come back as DBNull, whose ToString is empty, so records without a file
            // skip the question.
            if (DataTable.Rows.Count != 0)
            {
                object img, ext;
                GetBodyAndExt(out img, out ext);

                if (!String.IsNullOrWhiteSpace(ext.ToString()) && !String.IsNullOrWhiteSpace(img.ToString()))
                {
                    if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!",
                        "The digital document has been linked to the existing comment record. If you want to replace it with another document, please proceed." +
                        " To save a new digital document, add the record to the comments list. Continue action?", "JaldaDor", "BinaryDocumentsOpen", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            // The dialog starts in the folder used last, or in "DataExport" under the program
            // folder.
            openFileDialog1.InitialDirectory = MyVELVETRO_Tools.GetSetting("BinaryDocuments", "Path", Application.StartupPath + "\\DataExport", MyORIS_Interface, true);

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // An empty list first gets a new linked record, which also moves the grid cursor
                // onto it for the ID lookup below.
                if (DataTable.Rows.Count == 0)
                {
                    CallFormUpdate();
                }

                string fileName = openFileDialog1.FileName;
                // Type stores the extension with its dot, for example ".pdf" for "report.pdf".
                // ShowPreview and buttonSave rely on that form.
                string ext = Path.GetExtension(openFileDialog1.FileName);
                string CommentID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBinaryDocuments.IDFieldName].ToString();

                // Both branches run the same statement: the extension and the file's bytes go in
                // as parameters, and the ID comes from the current row.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    var SqlStringForPropertiesUpdate = "UPDATE OA_BinaryDocuments SET Type = @Type,Image = @Value WHERE OA_BinaryDocumentsID = " + CommentID;
                    var SqlCommandForPropertiesUpdate = new System.Data.SqlServerCe.SqlCeCommand(SqlStringForPropertiesUpdate, ActiveDatabase.DBCeConnection);
                    SqlCommandForPropertiesUpdate.Parameters.AddWithValue("@Type", ext);
                    //Add the parameter for file types
                    SqlCommandForPropertiesUpdate.Parameters.AddWithValue("@Value", File.ReadAllBytes(fileName));
                    //Execute the command
                    SqlCommandForPropertiesUpdate.ExecuteNonQuery();
                }
                else
                {
                    //Create a Sqlcommand
                    var SqlStringForPropertiesUpdate = "UPDATE OA_BinaryDocuments SET Type = @Type,Image = @Value WHERE OA_BinaryDocumentsID = " + CommentID;
                    var SqlCommandForPropertiesUpdate = new System.Data.SqlClient.SqlCommand(SqlStringForPropertiesUpdate, ActiveDatabase.DBConnection);
                    SqlCommandForPropertiesUpdate.Parameters.AddWithValue("@Type", ext);
                    //Add the parameter for file types
                    SqlCommandForPropertiesUpdate.Parameters.AddWithValue("@Value", File.ReadAllBytes(fileName));
                    //Execute the command
                    SqlCommandForPropertiesUpdate.ExecuteNonQuery();
                }

                // The chosen folder becomes the next starting folder. The refresh and preview then
                // show the new content.
                MyVELVETRO_Tools.SetSetting("BinaryDocuments", "Path", Path.GetDirectoryName(openFileDialog1.FileName), MyORIS_Interface);
                dataTreeGridView1.RefreshGrid();
                ShowPreview();
            }

        }

        /// <summary>
        /// Clears the stored file from the current record by setting Type and Image to NULL; the
        /// record and its comment remain. It requires Delete permission and a confirmation.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (DataTable.Rows.Count == 0)
            {
                return;
            }

            if (!ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Delete, MyBinaryDocuments.ViewName, MyBinaryDocuments.TableName, null))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return;
            }

            if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!",
                "Do you want to delete this document?",
                "JaldaDor", "", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No)

            {
                return;
            }

            string CommentID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBinaryDocuments.IDFieldName].ToString();

            if (ActiveDatabase.isDBCompactEdition)
            {
                var SqlStringForPropertiesUpdate = "UPDATE OA_BinaryDocuments SET Type = NULL, Image = NULL WHERE OA_BinaryDocumentsID = " + CommentID;
                var SqlCommandForPropertiesUpdate = new System.Data.SqlServerCe.SqlCeCommand(SqlStringForPropertiesUpdate, ActiveDatabase.DBCeConnection);
                SqlCommandForPropertiesUpdate.ExecuteNonQuery();
            }
            else
            {
                //Create a Sqlcommand
                var SqlStringForPropertiesUpdate = "UPDATE OA_BinaryDocuments SET Type = NULL, Image = NULL WHERE OA_BinaryDocumentsID = " + CommentID;
                var SqlCommandForPropertiesUpdate = new System.Data.SqlClient.SqlCommand(SqlStringForPropertiesUpdate, ActiveDatabase.DBConnection);
                //Execute the command
                SqlCommandForPropertiesUpdate.ExecuteNonQuery();
            }

            // ShowPreview then finds no file and opens the preview host with an empty path.
            dataTreeGridView1.RefreshGrid();
            ShowPreview();
        }

        /// <summary>
        /// Writes the current record's file to disk. The dialog's default extension and filter come
        /// from Type; for example, ".pdf" gives the filter ".pdf|*.pdf".
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (DataTable.Rows.Count == 0)
            {
                return;
            }

            saveFileDialog1.InitialDirectory = MyVELVETRO_Tools.GetSetting("BinaryDocuments", "Path", Application.StartupPath + "\\DataExport", MyORIS_Interface, true);
            object img, ext;
            GetBodyAndExt(out img, out ext);
            saveFileDialog1.DefaultExt = ext.ToString();
            saveFileDialog1.Filter = ext.ToString() + "|*" + ext.ToString();

            // The dialog opens only when both Type and Image hold data.
            if (!String.IsNullOrWhiteSpace(ext.ToString()) && !String.IsNullOrWhiteSpace(img.ToString()) && saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                File.WriteAllBytes(fileName, (byte[])img);
                MyVELVETRO_Tools.SetSetting("BinaryDocuments", "Path", Path.GetDirectoryName(saveFileDialog1.FileName), MyORIS_Interface);
            }
        }

        /// <summary>
        /// Reads Image and Type of the current grid row's record with two scalar queries on the
        /// connection for this database edition. Image comes back as a byte array or DBNull, and
        /// Type as the extension text or DBNull.
        /// </summary>
        private void GetBodyAndExt(out object image, out object ext)
        {
            string CommentID = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBinaryDocuments.IDFieldName].ToString();
            if (ActiveDatabase.isDBCompactEdition)
            {
                //Create a Sqlcommand
                var SqlStringForPropertiesGet = "SELECT [Image] FROM OA_BinaryDocuments WHERE OA_BinaryDocumentsID = " + CommentID;
                var SqlCommandForPropertiesGet = new System.Data.SqlServerCe.SqlCeCommand(SqlStringForPropertiesGet, ActiveDatabase.DBCeConnection);
                //Execute the command
                image = SqlCommandForPropertiesGet.ExecuteScalar();

                SqlStringForPropertiesGet = "SELECT [Type] FROM OA_BinaryDocuments WHERE OA_BinaryDocumentsID = " + CommentID;
                SqlCommandForPropertiesGet = new System.Data.SqlServerCe.SqlCeCommand(SqlStringForPropertiesGet, ActiveDatabase.DBCeConnection);
                ext = SqlCommandForPropertiesGet.ExecuteScalar();
            }
            else
            {
                //Create a Sqlcommand
                var SqlStringForPropertiesGet = "SELECT [Image] FROM OA_BinaryDocuments WHERE OA_BinaryDocumentsID = " + CommentID;
                var SqlCommandForPropertiesGet = new System.Data.SqlClient.SqlCommand(SqlStringForPropertiesGet, ActiveDatabase.DBConnection);
                //Execute the command
                image = SqlCommandForPropertiesGet.ExecuteScalar();

                SqlStringForPropertiesGet = "SELECT [Type] FROM OA_BinaryDocuments WHERE OA_BinaryDocumentsID = " + CommentID;
                SqlCommandForPropertiesGet = new System.Data.SqlClient.SqlCommand(SqlStringForPropertiesGet, ActiveDatabase.DBConnection);
                ext = SqlCommandForPropertiesGet.ExecuteScalar();
            }
        }

        /// <summary>
        /// Writes the file under the program's Temp folder with a new GUID plus the stored
        /// extension as its name, then opens it with the program the shell associates with that
        /// extension. Changes made there are not written back by this method.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (DataTable.Rows.Count == 0)
            {
                return;
            }
            object image, ext;
            GetBodyAndExt(out image, out ext);

            if (!String.IsNullOrWhiteSpace(ext.ToString()) && !String.IsNullOrWhiteSpace(image.ToString()))
            {
                string tempPath = Application.StartupPath + "\\Temp\\" + Guid.NewGuid() + ext.ToString();
                File.WriteAllBytes(tempPath, (byte[])image);
                System.Diagnostics.Process.Start(tempPath);
            }

        }

        /// <summary>
        /// Ignored until Load has finished. Selecting the row already shown calls Open with an
        /// empty path; moving to another row records it and shows its preview.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                if (PreviousSelectedRowIndex == dataTreeGridView1.CurrentRowIndex)
                {
                    previewHandlerHost.Open("");
                    return;
                }
                PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
                ShowPreview();
            }

        }

        /// <summary>
        /// Picks the viewer by stored extension. Exactly ".pdf" goes to pdfViewer1 through an
        /// in-memory stream; the comparison is case-sensitive, so ".PDF" falls into the other
        /// branch.
        /// </summary>
        private void ShowPreview()
        {
            object image, ext;
            GetBodyAndExt(out image, out ext);

            //pdf situation
            if (ext.ToString() == ".pdf")
            {
                MemoryStream ms = new MemoryStream((byte[])image);
                this.pdfViewer1.LoadDocument(ms);
                pdfViewer1.Visible = true;
                previewHandlerHost.Visible = false;
            }
            else
            {
                previewHandlerHost.Visible = true;
                pdfViewer1.Visible = false;
                if (!String.IsNullOrWhiteSpace(ext.ToString()) && !String.IsNullOrWhiteSpace(image.ToString()))
                {
                    // The image check is a substring search in the upper-case list: ".jpg" becomes
                    // ".JPG" and is found, and ".tif" is found inside ".TIFF". Matches are drawn
                    // as panel1's background image, zoomed by the layout set in the designer.
                    if (ext.ToString() != "" && ".BMP,.GIF,.EXIF,.JPG,.PNG,.TIFF".IndexOf(ext.ToString().ToUpper()) != -1)
                    {
                        //Hide handler host panel
                        previewHandlerHost.Visible = false;
                        //Create and show the image
                        ShowImage(image, panel1);
                    }
                    else
                    {
                        //Unload the preview handler
                        previewHandlerHost.UnloadPreviewHandler();
                        // Other types go to the shell preview host through one fixed file name per
                        // extension under Temp. The handler is unloaded before that file is
                        // rewritten and opened again.
                        string preview = Application.StartupPath + "\\Temp\\Temp" + ext;
                        File.WriteAllBytes(preview, (byte[])image);
                        previewHandlerHost.Open(preview);
                    }
                }
                else
                {
                    // With no stored file, the host is opened with an empty path.
                    previewHandlerHost.Open("");
                }
            }
        }

        /// <summary>
        /// The stream is left open because an image read with Image.FromStream needs its stream for
        /// as long as the image is in use.
        /// </summary>
        private void ShowImage(object image, Control canvas)
        {
            //Convert the byte array into an image
            MemoryStream ms = new MemoryStream((byte[])image);
            Image img = Image.FromStream(ms);
            canvas.BackgroundImage = img;
        }

        /// <summary>
        /// Releases the data table, the tool objects and the business object, then runs a
        /// collection when EnableLaunchGCC is "1".
        /// </summary>
        private void FormBinaryDocuments_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            this.MyBinaryDocuments.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
        }

    }
}
