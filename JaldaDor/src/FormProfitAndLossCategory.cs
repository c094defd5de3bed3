/*
 * Lists profit and loss categories in a tree grid loaded from the database, and edits them through
 * a separate update dialog instead of in-place grid editing. The constructor stores the database
 * connection and runs Init, which lays out the form for its show mode, loads the table with the
 * current filter and hands it to the grid. The grid then raises events that this form answers:
 * inserts and updates open the dialog, deletes go to the database row by row, filters and
 * refreshes reload the table, and imports are checked and written row by row. On close the filter,
 * sort and grid style are saved, and GetProfitAndLossCategoryID reports the chosen IDs.
 */
namespace JaldaDor
{
    using VELVETRO;
    using OA_BusinessObject;
    using OA_InterfaceOptions;
    using GalmeBex;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the profit and loss category tree. It also serves as a chooser that reports the picked
    /// IDs through GetProfitAndLossCategoryID, or is embedded in another form without its own
    /// buttons.
    /// </summary>
    public class FormProfitAndLossCategory : Form, TranslateMDI
    {
        /// <summary>
        /// Backing field for the GetProfitAndLossCategoryID event. It is null while no handler is
        /// attached, and the add and remove accessors replace it as a whole rather than changing
        /// it.
        /// </summary>
        private GetProfitAndLossCategoryIDEventHandler getProfitAndLossCategoryIDHandler;
        /// <summary>
        /// Holds the loaded category rows. Init fills it through ListFillData, and RefreshGrid
        /// drops and rebuilds it. The filter and refresh handlers hand the new instance to the grid
        /// through e.pDatatable, and FormClosed sets it to null.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Taken from the database object at construction and used only as part of the setting
        /// keys, so each database keeps its own saved filter and sort.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;
        /// <summary>
        /// Stays null until TranslateMDIForm runs near the end of Init. An exception earlier in
        /// Init therefore leaves the add-child warning and the delete error message without it.
        /// </summary>
        private ResourceManager LocRM;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private ProfitAndLossCategory MyProfitAndLossCategory = new ProfitAndLossCategory();
        /// <summary>
        /// Decides which of DBConnection and DBCeConnection the constructors fill. The other one
        /// stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyORIS_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Passed unchanged to the grid as the last argument of SetDataSourse.
        /// </summary>
        private string TaskMenuGUID = "2b2d57ef-5069-422e-9f1d-0a473a85c80d";
        /// <summary>
        /// Import file headers. The row readers look up "Account", "Profit and loss category" and
        /// "Parent category" by these exact names, and the grid and the result form get the same
        /// list.
        /// </summary>
        private string ColumnNamesForImport = "OA_ProfitAndLossCategoriesID,Account,Profit and loss category,Parent category";
        /// <summary>
        /// Set only by the second constructor, where it defaults to true. When it is false, Init
        /// hides Choose and Close and stretches the grid, and the Enter key no longer acts as
        /// Choose.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Chosen by the caller. MDIChildForm is the embedded mode; any other value gives the
        /// standalone chooser layout with the tool strips and the Choose and Close buttons.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// The filter in XML form. This is the form that is saved in settings and passed to the
        /// grid, while Filter holds the WHERE clause derived from it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text given by the caller, read from settings, or set by AfterConstructSort. It is
        /// passed to the grid in SetDataSourse and saved in FormClosing.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// In the second constructor this first receives the caller's filter XML. Init moves that
        /// into FilterXML and replaces this field with the derived WHERE clause, so after Init it
        /// holds SQL text.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Comma-separated IDs: on entry the rows to preselect, on exit the rows chosen with OK.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last selected row as an int, for callers that
        /// need a single ID.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only in buttonOK_Click after at least one row was chosen. Nothing resets
        /// it, and FormClosing passes it to the event.
        /// </summary>
        private bool OKClicked;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonImport;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private Button buttonClose;
        private Button buttonOK;
        /// <summary>
        /// The tree grid handles display, filter, sort, style, import and export itself. This form
        /// only answers its events and keeps the data table the grid shows.
        /// </summary>
        private DataTreeGridView dataTreeGridView1;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;

        /// <summary>
        /// The accessors swap the handler with CompareExchange and retry if another thread changed
        /// it between the read and the swap, so concurrent adds or removes are not lost. Combine
        /// and Remove return new delegates and never change the stored one.
        /// </summary>
        public event GetProfitAndLossCategoryIDEventHandler GetProfitAndLossCategoryID
        {
            add
            {
                // The field is read once before the loop, and later rounds reuse what
                // CompareExchange returned. For example, if another thread adds handler B after
                // this read, the exchange fails and returns the list that holds B. The next round
                // then combines the new value into that list.
                GetProfitAndLossCategoryIDEventHandler handler = this.getProfitAndLossCategoryIDHandler;
                while (true)
                {
                    GetProfitAndLossCategoryIDEventHandler previous = handler;
                    GetProfitAndLossCategoryIDEventHandler combined = (GetProfitAndLossCategoryIDEventHandler) Delegate.Combine(previous, value);
                    handler = Interlocked.CompareExchange<GetProfitAndLossCategoryIDEventHandler>(ref this.getProfitAndLossCategoryIDHandler, combined, previous);
                    if (ReferenceEquals(handler, previous))
                    {
                        return;
                    }
                }
            }
            remove
            {
                GetProfitAndLossCategoryIDEventHandler handler = this.getProfitAndLossCategoryIDHandler;
                while (true)
                {
                    GetProfitAndLossCategoryIDEventHandler previous = handler;
                    GetProfitAndLossCategoryIDEventHandler remaining = (GetProfitAndLossCategoryIDEventHandler) Delegate.Remove(previous, value);
                    handler = Interlocked.CompareExchange<GetProfitAndLossCategoryIDEventHandler>(ref this.getProfitAndLossCategoryIDHandler, remaining, previous);
                    if (ReferenceEquals(handler, previous))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves SelectedIDs, the filter and the sort empty, and ShowChooseButton false. Errors
        /// from Init are logged as critical rather than thrown, and Load shows them when the error
        /// count is above zero.
        /// </summary>
        public FormProfitAndLossCategory(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Fields are copied from the database object before InitializeComponent and Init run,
            // because Init reads DBName and ActiveDatabase while loading.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            // The controls must exist before Init, which positions and hides them and binds the
            // grid.
            this.InitializeComponent();
            try
            {
                this.Init();
            }
            catch (Exception exception)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", exception.ToString(), "", ErrorTypeENUM.ErrorType_Error, base.Name, base.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Raised from FormClosing with the chosen IDs and whether OK was pressed.
        /// </summary>
        protected virtual void OnGetProfitAndLossCategoryID(GetProfitAndLossCategoryIDEventArgs e)
        {
            // Without subscribers the call is skipped, so closing a form that nobody listens to
            // does nothing more here.
            if (this.getProfitAndLossCategoryIDHandler != null)
            {
                this.getProfitAndLossCategoryIDHandler(this, e);
            }
        }

        /// <summary>
        /// pFilter_String is filter XML, which Init turns into a WHERE clause. A non-empty
        /// pSORT_String is used instead of the stored sort.
        /// </summary>
        public FormProfitAndLossCategory(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            // Kept until Load, where these IDs are preselected in the grid. buttonOK_Click later
            // overwrites the field with the chosen IDs.
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            this.InitializeComponent();
            if (base.Owner == null)
            {
                base.ShowInTaskbar = true;
            }
            else
            {
                base.ShowInTaskbar = false;
            }
            try
            {
                this.Init();
            }
            catch (Exception exception)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", exception.ToString(), "", ErrorTypeENUM.ErrorType_Error, base.Name, base.Name, "", "", 0);
            }
        }

        /// <summary>
        /// A child under an account row is refused with a warning. Otherwise the grid is asked for
        /// a child insert, which dataTreeGridView1_BeforeInsert turns into the update dialog with
        /// the current row as the parent.
        /// </summary>
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.CheckAccountExistence())
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!", this.MyVELVETRO_Tools.TranslateString("Adding child category under account is not allowed !", this.LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
                this.dataTreeGridView1.InsertNewRecord(true);
            }
        }

        /// <summary>
        /// A plain insert. CallFormUpdate then gives the new record the ParentID of the current
        /// row, or 0 when there is no current cell.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Closing this way leaves OKClicked false, so FormClosing still raises the event but with
        /// the flag unset.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Builds a comma-separated list from the selected rows. For example, IDs 4, 7 and 12 give
        /// "4,7,12", and SelectedID keeps the last one, 12. With nothing selected, the grid signals
        /// the missing choice and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Clearing first means a choice with no selected rows also drops the preselected IDs,
            // so a later close reports an empty list.
            this.SelectedIDs = "";
            // The returned indexes are used directly on SourceDataTable.Rows, so each one
            // addresses a row of the source table.
            int[] selectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();
            if ((selectedRowIndexes != null) && (selectedRowIndexes.Length > 0))
            {
                for (int i = 0; i < selectedRowIndexes.Length; i++)
                {
                    if (this.SelectedIDs != "")
                    {
                        this.SelectedIDs = this.SelectedIDs + ",";
                    }
                    this.SelectedIDs = this.SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyProfitAndLossCategory.IDFieldName];
                    this.SelectedID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyProfitAndLossCategory.IDFieldName].ToString());
                }
            }
            if ((selectedRowIndexes == null) || (selectedRowIndexes.Length == 0))
            {
                this.dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                // OKClicked is read in FormClosing, where it is sent together with SelectedIDs
                // through the GetProfitAndLossCategoryID event.
                this.OKClicked = true;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Opens the edit dialog for the current row. Callers pass 0 to insert and 1 to update; 2
        /// does nothing. The grid is refreshed from the database only when the dialog ends with OK.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction != 2)
            {
                // Column and row positions are taken before the dialog opens, since the current
                // cell can change while the dialog is shown. The column is reused after the
                // synchronize.
                int gridViewColIndex = this.dataTreeGridView1.GetGridViewColIndex();
                int gridViewRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
                int iD = 0;
                int parentID = 0;
                // On insert the ID stays 0, so the dialog creates a new record.
                if (pUpdateAction > 0)
                {
                    // Update reads the current record's ID. int.Parse throws if the cell is empty
                    // or not a number.
                    iD = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyProfitAndLossCategory.IDFieldName].ToString());
                }
                // For both insert and update the parent starts as the current row's ParentID, so a
                // plain insert becomes a sibling of the current row. With no current cell it stays
                // 0 and the record is top-level.
                if (gridViewColIndex >= 0 && this.dataTreeGridView1.CurrentRowIndex >= 0)
                {
                    parentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
                }
                // Add child makes the current row the parent. With a current ID of 15, the new
                // record gets ParentID 15.
                if ((pUpdateAction == 0) && AddChild)
                {
                    parentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyProfitAndLossCategory.IDFieldName].ToString());
                }
                // This form is the owner, so the modal dialog stays above it.
                FormProfitAndLossCategoryUpdate formUpdate = new FormProfitAndLossCategoryUpdate(pUpdateAction, iD, parentID, this.ActiveDatabase, this.MyORIS_Interface) {
                    Owner = this
                };
                if (formUpdate.ShowDialog() == DialogResult.OK)
                {
                    // For an insert this is the ID the dialog created, which the new grid row and
                    // the synchronize below use.
                    iD = formUpdate.ID;
                    if (pUpdateAction == 0)
                    {
                        // An insert adds a row holding only ID and ParentID.
                        // ListSynchronizeOneRecord then fills the other columns from the view by
                        // that ID.
                        DataRow row = this.dataTreeGridView1.SourceDataTable.NewRow();
                        row[this.MyProfitAndLossCategory.IDFieldName] = formUpdate.ID;
                        row["ParentID"] = formUpdate.ParentID;
                        this.dataTreeGridView1.SourceDataTable.Rows.Add(row);
                    }
                    // Fills or refreshes only the row with that ID from ViewName, so the whole
                    // table is not reread.
                    this.MyProfitAndLossCategory.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyProfitAndLossCategory.ViewName, this.MyProfitAndLossCategory.IDFieldName, iD);
                    // The record is found again by its ID because its grid position is not kept
                    // through the synchronize. The saved column index is reused.
                    gridViewRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyProfitAndLossCategory.IDFieldName, iD.ToString(), 0, false, false);
                    this.dataTreeGridView1.SetCursor(gridViewColIndex, gridViewRowIndex);
                    this.dataTreeGridView1.Focus();
                }
            }
        }

        /// <summary>
        /// A current row with a positive OA_AccountsID is an account, and no child category may be
        /// added under it. Any failure to read the cell, such as no current row or an empty value,
        /// counts as 0 and allows the add.
        /// </summary>
        private bool CheckAccountExistence()
        {
            int intValue = 0;
            try
            {
                intValue = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.treeGridView1.Rows[this.dataTreeGridView1.treeGridView1.CurrentRow.Index].Cells["OA_AccountsID"].Value.ToString());
            }
            catch
            {
            }
            // For example, a cell holding 37 gives true and blocks the add, while a category row
            // holding 0 gives false.
            return (intValue > 0);
        }

        /// <summary>
        /// Returns false and queues error 51003 when the imported table has no column with the ID
        /// field's name. ListImportData then stops before any row is touched.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, ProfitAndLossCategory ImportObject)
        {
            for (int i = 0; i < this.ColumnNamesForImport.Length; i++)
            {
                if (!this.MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Prepares ImportObject for one row and returns false at the first failure, leaving the
        /// reason in the database error list for ListImportData to copy onto the row. The same
        /// ImportObject serves every row, so each row starts with AddNew or Get on it before its
        /// fields are set.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ProfitAndLossCategory ImportObject)
        {
            if (InsertImportedRecords)
            {
                // In insert mode a new record is started under the parent named in the file, and
                // the row's ID is not looked up.
                if (!ImportObject.AddNew(row["Parent category"].ToString().Trim(), this.ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // In update mode the record must already exist under the row's ID, otherwise the
                // row fails.
                if (!ImportObject.Get(this.MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), this.ActiveDatabase, true))
                {
                    return false;
                }
                if (this.MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent category"))
                {
                    string parentIDValue;
                    // If the file has a parent column, a blank name makes the category top-level
                    // with parent 0. Without the column, the parent loaded by Get is kept.
                    ImportObject.ProfitAndLossCategoryParentID = 0;
                    if (row["Parent category"].ToString().Trim() != "")
                    {
                        // Single quotes are doubled so the name stays one SQL string literal. For
                        // example, Rent's becomes 'Rent''s'. The match is on the exact Name.
                        parentIDValue = this.MyORIS_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName, "WHERE [Name]='" + row["Parent category"].ToString().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
                        // A name with no match yields 0, and the row fails with error 51001.
                        if (this.MyORIS_Tools.GetIntValue(parentIDValue) > 0)
                        {
                            ImportObject.ProfitAndLossCategoryParentID = this.MyORIS_Tools.GetIntValue(parentIDValue);
                        }
                        else
                        {
                            this.ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + row["Parent category"].ToString().Trim() + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "DetectCodeAndParent", "JaldaDor", 0);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The return value is either "-1", meaning reload the whole grid, or a comma-separated ID
        /// list whose records are read back and merged one by one. Grid changes go through Invoke
        /// so they run on the control's thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            MethodInvoker method = null;
            // For example, "-1 " is trimmed and takes the reload branch, while "4,7" takes the
            // merge branch.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    DataTreeGridView dataTreeGridView = this.dataTreeGridView1;
                    if (method == null)
                    {
                        method = () => {
                            // Reloads the whole grid on the control's thread.
                            this.dataTreeGridView1.RefreshGrid();
                        };
                    }
                    // Invoke waits until the delegate has finished on the control's thread before
                    // this handler continues.
                    dataTreeGridView.Invoke(method);
                }
            }
            else
            {
                // A separate instance is used so that the read does not touch
                // MyProfitAndLossCategory, which the edit and delete handlers use.
                ProfitAndLossCategory ForSyncronization = new ProfitAndLossCategory();
                DataTable TMPDataTable = new DataTable();
                // For "4,7" the condition is the ID field IN (4,7), so all changed records come
                // back in one query.
                ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
                // Merging happens only when the read raised no error.
                if (!this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                {
                    // Splitting "4,7" gives "4" and "7". Each ID is merged from TMPDataTable into
                    // the grid's source table on its own, and a single Refresh follows the loop.
                    string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
                    if (ReturnValues.Length != 0)
                    {
                        if (this.dataTreeGridView1.InvokeRequired)
                        {
                            this.dataTreeGridView1.Invoke(new MethodInvoker(() => {
                                DataTable sourceDataTable = this.dataTreeGridView1.SourceDataTable;
                                for (int i = 0; i < ReturnValues.Length; i++)
                                {
                                    // The property value is copied into a local first, because C#
                                    // cannot pass a property by ref.
                                    this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref sourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                                }
                                this.dataTreeGridView1.Refresh();
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the user builds a filter in the grid. The new FilterXML is the value that
        /// FormClosing saves in the embedded mode.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Filter must be set before RefreshGrid, which reads it. The new table goes back to
            // the grid through e.pDatatable.
            this.FilterXML = e.FilterXML;
            this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only records the sort text. FormClosing saves it under the key for the current mode, and
        /// the next Init passes it to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// Ends the progress that BeforeStartDelete started. The failure path there ends it itself.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyORIS_Interface.ProgressFinish();
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a new style is saved here; FormClosing saves the style on every close anyway.
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancelling stops the grid's own in-place insert, and the dialog in CallFormUpdate
            // does the work instead.
            e.Cancel = true;
            // e.AddChild tells CallFormUpdate to use the current row's ID as the parent of the new
            // record.
            this.CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// The form's own RefreshGrid reloads with the current WHERE clause in Filter, so a filter
        /// set earlier stays in force after the grid receives the new table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Does the database delete itself for the row the grid is about to remove. Progress starts
        /// only when the grid flags it. A failed delete cancels the grid's delete, ends the
        /// progress and shows the queued error. On normal completion, AfterEndDelete ends the
        /// progress.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // The ID comes from the source row at e.RowIndex. When Delete returns false, the
            // reason is left in the database error list, which the message below shows.
            if (!this.MyProfitAndLossCategory.Delete(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][this.MyProfitAndLossCategory.IDFieldName].ToString()), this.ActiveDatabase, true))
            {
                this.MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
            }
            // This call runs after every row, whether the delete succeeded or was cancelled.
            this.MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Edits always go through CallFormUpdate with action 1, which rereads the current row's
        /// ID.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancelling stops in-place editing; the change is made through the dialog instead.
            e.Cancel = true;
            this.CallFormUpdate(1, false);
        }

        /// <summary>
        /// Reads the chosen file into a DataTable, then checks it and writes it row by row through
        /// ListImportData. The import type and the file path come from the grid. ImportObject is
        /// one instance shared by all rows.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable table = new DataTable();
            ImportData data = new ImportData();
            ProfitAndLossCategory ImportObject = new ProfitAndLossCategory();
            bool flag = true;
            bool pSuccess = true;
            // ImportDataTable fills table through ref. A false result means the file could not be
            // read, and ListImportData is skipped.
            flag = data.ImportDataTable(this.MyORIS_Interface, ref table, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, "", true);
            if (flag)
            {
                pSuccess = this.ListImportData(this.ActiveDatabase, table, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            // A file that could not be read is reported with the importer's own description.
            // Per-row errors are shown only after a successful read.
            if (!flag)
            {
                // This overload takes the error details directly, because a read failure is
                // described by the importer and not by the database error list.
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, -1, "Import error!", data.ErrorDescription, this.MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!pSuccess)
                {
                    // Returning here skips the grid merge and the result form, so the user sees
                    // only the error message.
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                // The records named by the imported IDs are read back from the database and merged
                // into the grid before the result form opens.
                DataTable table2 = ImportObject.GetDataTable(this.ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(table, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
                // The result form opens only when merging the reloaded records into the grid
                // succeeds.
                if (this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(table2, ref this.dataTreeGridView1, ImportObject.IDFieldName))
                {
                    // The result form gets the table with its status columns, so it can list each
                    // row's success flag and error. Its owner is the form that holds this one.
                    new FormFormImportResult(table, this.MyORIS_Interface, this.dataTreeGridView1, this.MyProfitAndLossCategory.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "") { Owner = this.MyVELVETRO_Tools.GetParentForm(this) }.Show();
                    try
                    {
                        // The empty catch covers a reload that returned no rows, where Rows[0]
                        // throws. In that case the cursor stays where it was.
                        this.dataTreeGridView1.CurrentRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, table2.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Disposes the components container when disposing is true. The helpers and the grid are
        /// disposed in FormClosed instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Copies Account and the category name onto ImportObject, each only when the file has that
        /// column. A missing column leaves the property as it was after DetectCodeAndParent.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, ProfitAndLossCategory ImportObject)
        {
            // The ID column must hold a value on every row, in insert mode as well as update mode.
            // Row numbers are 1-based, so the first data row is reported as [1].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            if (this.MyVELVETRO_Tools.IsColumnExists(row.Table, "Account"))
            {
                ImportObject.Account = this.MyORIS_Tools.GetStringValue(row["Account"].ToString());
            }
            if (this.MyVELVETRO_Tools.IsColumnExists(row.Table, "Profit and loss category"))
            {
                ImportObject.ProfitAndLossCategoryName = row["Profit and loss category"].ToString();
            }
            // The row passes only if the shared error list is empty. Any error already queued
            // fails it, not only an error raised here.
            return (this.ActiveDatabase.ErrorsCount() <= 0);
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Disposal waits until FormClosed because FormClosing still uses the grid and the helpers
        /// to save the style, options and settings.
        /// </summary>
        private void FormProfitAndLossCategory_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DataTable = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyORIS_Tools.Dispose();
            this.MyProfitAndLossCategory.Dispose();
            this.dataTreeGridView1.Dispose();
            // A full collection runs only when EnableLaunchGCC is "1".
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// For example, with Name FormProfitAndLossCategory and DBName Books, the embedded key is
        /// FormProfitAndLossCategory/Books. The other modes use
        /// FormProfitAndLossCategory/SelectionBooks, with no slash before the database name.
        /// </summary>
        private void FormProfitAndLossCategory_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The setting keys here must match the reads in Init. The embedded mode keeps filter
            // and sort under Name/DBName; the other modes keep only the sort under Name/Selection
            // followed by DBName.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentFilter", base.Name + "/" + this.DBName, this.FilterXML, this.MyORIS_Interface);
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", base.Name + "/" + this.DBName, this.SORT_String, this.MyORIS_Interface);
            }
            else
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", base.Name + "/Selection" + this.DBName, this.SORT_String, this.MyORIS_Interface);
            }
            // Style and form options are saved on every close in both modes. Load restores the
            // form options with SetFormOptionsFromUI.
            this.dataTreeGridView1.SaveGridStyle();
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, base.Name, this.MyORIS_Interface);
            // Raised on every close, whether OK was pressed or not. Listeners tell the two cases
            // apart by the OK flag, not by SelectedIDs.
            this.OnGetProfitAndLossCategoryID(new GetProfitAndLossCategoryIDEventArgs(this.SelectedIDs, this.OKClicked));
        }

        /// <summary>
        /// KeyPreview lets the form see keys before the grid does. In the embedded mode keys are
        /// left to the host. Enter acts as Choose only when the Choose button is meant to be shown.
        /// </summary>
        private void FormProfitAndLossCategory_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OAFormShowMode != OAFormShowModeENUM.MDIChildForm)
            {
                // Escape closes through FormClosing, so the event is still raised, with OKClicked
                // false unless OK had already been pressed.
                if ((e.KeyCode == Keys.Escape) && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    base.Close();
                }
                if (((e.KeyCode == Keys.Return) && this.ShowChooseButton) && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // The handler does not use its arguments, so nulls are passed.
                    this.buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Runs after the constructor. Errors still queued at this point, such as an exception the
        /// constructor caught from Init, are shown here.
        /// </summary>
        private void FormProfitAndLossCategory_Load(object sender, EventArgs e)
        {
            // Restores the options that SaveFormOptionsInToUI wrote in FormClosing under the same
            // form Name.
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, base.Name, this.MyORIS_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            this.dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDs came in through SelectedIDs.
            this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyORIS_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyProfitAndLossCategory.IDFieldName);
        }

        /// <summary>
        /// The chosen file is processed in dataTreeGridView1_ImporFormOKClick once the user
        /// confirms.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// The embedded mode hides Choose and Close and lets the grid fill the form. Otherwise the
        /// three tool strips are laid out side by side above the grid.
        /// </summary>
        private void Init()
        {
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Removing the minimum size lets the host shrink the form below the 500 by 452 set
                // in InitializeComponent.
                base.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // The wait cursor applies to the whole application, and DoEvents lets it appear
                // before the slow load. It is reset near the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                // The standalone chooser window cannot be minimized.
                base.MinimizeBox = false;
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // With the designer widths, Tools starts at 0 + 156 = 156 and Miscellaneous at 156
                // + 322 = 478. AutoSize is off so these widths stay fixed.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                // The grid starts just under the Action strip: with the strip at Y 0 and a height
                // of 25, the grid starts at Y 25.
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                // Without the buttons, the grid also takes the button row. With OK at Y 386, a
                // strip height of 25 and a button height of 24, the height is 386 - 25 + 24 - 2 =
                // 383 instead of 359.
                if (!this.ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    this.dataTreeGridView1.Height = ((this.buttonOK.Location.Y - this.toolStripAction.Location.Y) - this.toolStripAction.Height) + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = ((this.buttonOK.Location.Y - this.toolStripAction.Location.Y) - this.toolStripAction.Height) - 2;
                }
            }
            // Every grid feature is enabled in both modes, after the layout above and before
            // SetDataSourse binds the data.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableInsertChild = true;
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
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            // The embedded mode ignores the caller's filter and sort, and uses the ones saved
            // under Name/DBName, which FormClosing writes.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                base.MinimumSize = new Size(0, 0);
                this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", base.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
                if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                }
                this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", base.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
            }
            else
            {
                // Outside the embedded mode, the caller's filter is taken as XML. The stored sort
                // is used only when the caller gave none.
                this.FilterXML = this.Filter;
                this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
                if (this.SORT_String == "")
                {
                    this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", base.Name + "/Selection" + this.DBName, "", this.MyORIS_Interface, true);
                }
            }
            // A failed load reports the error, but the form still opens with whatever the table
            // holds.
            if (!this.MyProfitAndLossCategory.ListFillData(this.ActiveDatabase, ref this.DataTable, 0, this.Filter, "", 0))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // The import column list and the namespace used for translation are given to the grid
            // before SetDataSourse. SetDataSourse also receives the tool strips, the Tools menu
            // and TaskMenuGUID.
            this.dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = base.GetType().Namespace;
            this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyProfitAndLossCategory.ViewName, base.Name, this.MyORIS_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
            // Sets LocRM, which the add-child warning and the delete error messages use.
            this.TranslateMDIForm();
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // This final call shows any error still queued from the steps above, even when the
            // load succeeded.
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Builds the controls. Every menu item and tool button starts disabled, and the menu strip
        /// and the three tool strips start hidden; Init makes the strips visible outside the
        /// embedded mode. The grid's events are wired here to the handlers in this class, and
        /// KeyPreview is turned on for FormProfitAndLossCategory_KeyDown. The Copy button has no
        /// Click handler of its own and is handled through toolStripAction_ItemClicked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(JaldaDor.FormProfitAndLossCategory));
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new ToolStripMenuItem();
            this.addChildToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.finedToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.drillDownToolStripMenuItem = new ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripAction = new ToolStrip();
            this.toolStripButtonAddNewRecord = new ToolStripButton();
            this.toolStripButtonAddChild = new ToolStripButton();
            this.toolStripButtonUpdate = new ToolStripButton();
            this.toolStripButtonDeleteRecord = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.toolStripButtonCopy = new ToolStripButton();
            this.toolStripButtonPaste = new ToolStripButton();
            this.toolStripTools = new ToolStrip();
            this.toolStripButtonPrint = new ToolStripSplitButton();
            this.toolStripButtonFined = new ToolStripButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripButtonImport = new ToolStripButton();
            this.toolStripButtonRecordLog = new ToolStripButton();
            this.toolStripButtonAttach = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripMiscellaneous = new ToolStrip();
            this.toolStripButtonFormOptions = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.buttonClose = new Button();
            this.buttonOK = new Button();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            base.SuspendLayout();
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.editToolStripMenuItem, this.toolsToolStripMenuItem });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(0x1e4, 0x18);
            this.menuStrip1.TabIndex = 0x23;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.addRecordToolStripMenuItem, this.addChildToolStripMenuItem, this.updateToolStripMenuItem, this.deleteToolStripMenuItem, this.toolStripSeparator12, this.copyToolStripMenuItem, this.pasteToolStripMenuItem });
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(0x27, 20);
            this.editToolStripMenuItem.Text = "Edit";
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new EventHandler(this.addRecordToolStripMenuItem_Click);
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = (Keys.Insert | Keys.Control);
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new EventHandler(this.addChildToolStripMenuItem_Click);
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new EventHandler(this.updateToolStripMenuItem_Click);
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            this.toolStripSeparator12.MergeAction = MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(0xdb, 6);
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = (Keys.C | Keys.Control);
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = (Keys.V | Keys.Control);
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(0xde, 0x16);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 
                this.printToolStripMenuItem, this.finedToolStripMenuItem, this.filterToolStripMenuItem, this.sortToolStripMenuItem, this.styleToolStripMenuItem, this.exportToolStripMenuItem, this.importToolStripMenuItem, this.recordLogToolStripMenuItem, this.AttachtoolStripMenuItem, this.toolStripSeparator1, this.refreshToolStripMenuItem, this.toolStripSeparator4, 
                this.drillDownToolStripMenuItem, this.formOptionsToolStripMenuItem
             });
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(0x2e, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = (Keys.P | Keys.Control);
            this.printToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new EventHandler(this.printToolStripMenuItem_Click);
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = (Keys.F | Keys.Control);
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new EventHandler(this.finedToolStripMenuItem_Click);
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = (Keys.T | Keys.Control);
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new EventHandler(this.filterToolStripMenuItem_Click);
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new EventHandler(this.styleToolStripMenuItem_Click);
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new EventHandler(this.recordLogToolStripMenuItem_Click);
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = (Keys.X | Keys.Alt);
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(0xf9, 0x16);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new EventHandler(this.formOptionsToolStripMenuItem_Click);
            this.toolStripAction.Dock = DockStyle.None;
            this.toolStripAction.Items.AddRange(new ToolStripItem[] { this.toolStripButtonAddNewRecord, this.toolStripButtonAddChild, this.toolStripButtonUpdate, this.toolStripButtonDeleteRecord, this.toolStripSeparator11, this.toolStripButtonCopy, this.toolStripButtonPaste });
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(0x9c, 0x19);
            this.toolStripAction.TabIndex = 36;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            this.toolStripAction.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStripAction_ItemClicked);
            this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new EventHandler(this.toolStripButtonAddNewRecord_Click);
            this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonAddChild.Click += new EventHandler(this.toolStripButtonAddChild_Click);
            this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new EventHandler(this.toolStripButtonUpdate_Click);
            this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new EventHandler(this.toolStripButtonDeleteRecord_Click);
            this.toolStripSeparator11.MergeAction = MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 0x19);
            this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] { 
                this.toolStripButtonPrint, this.toolStripButtonFined, this.toolStripButtonFilter, this.toolStripButtonSort, this.toolStripButtonStyle, this.toolStripButtonExport, this.toolStripButtonImport, this.toolStripButtonRecordLog, this.toolStripButtonAttach, this.toolStripSeparator5, this.toolStripButtonRefresh, this.toolStripSeparator6, 
                this.toolStripButtonDrillDown
             });
            this.toolStripTools.Location = new System.Drawing.Point(0x91, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(0x142, 0x19);
            this.toolStripTools.TabIndex = 37;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(0x20, 0x16);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new EventHandler(this.toolStripButtonPrint_ButtonClick);
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new EventHandler(this.toolStripButtonFined_Click);
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(0x20, 0x16);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new EventHandler(this.toolStripButtonFilter_ButtonClick);
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(0x20, 0x16);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(0x20, 0x16);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            this.toolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonImport.MergeAction = MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new EventHandler(this.toolStripButtonImport_Click);
            this.toolStripButtonRecordLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new EventHandler(this.toolStripButtonRecordLog_Click);
            this.toolStripButtonAttach.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAttach.MergeAction = MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 0x19);
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 0x19);
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(0x20, 0x16);
            this.toolStripButtonDrillDown.Text = "Drill down";
            this.toolStripButtonDrillDown.ButtonClick += new EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            this.toolStripMiscellaneous.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[] { this.toolStripButtonFormOptions, this.toolStripSeparator9 });
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(0x1a3, 0);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(0x42, 0x19);
            this.toolStripMiscellaneous.TabIndex = 38;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(0x17, 0x16);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new EventHandler(this.toolStripButtonFormOptions_Click);
            this.toolStripSeparator9.MergeAction = MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 0x19);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(0x186, 0x182);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 0x18);
            this.buttonClose.TabIndex = 41;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Image = Properties.Resources.Choose;
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(288, 0x182);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(0x65, 0x18);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.dataTreeGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataTreeGridView1.BackColor = Color.Transparent;
            this.dataTreeGridView1.BorderStyle = BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(0x1e3, 0x17f);
            this.dataTreeGridView1.TabIndex = 0x27;
            this.dataTreeGridView1.BeforeInsert += new BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.AfterSetStyle += new AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x1e4, 414);
            base.Controls.Add(this.toolStripAction);
            base.Controls.Add(this.menuStrip1);
            base.Controls.Add(this.toolStripTools);
            base.Controls.Add(this.buttonClose);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.dataTreeGridView1);
            base.Controls.Add(this.toolStripMiscellaneous);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MinimumSize = new System.Drawing.Size(500, 0x1c4);
            base.Name = "FormProfitAndLossCategory";
            this.Text = "Profit and loss categories";
            base.FormClosing += new FormClosingEventHandler(this.FormProfitAndLossCategory_FormClosing);
            base.FormClosed += new FormClosedEventHandler(this.FormProfitAndLossCategory_FormClosed);
            base.Load += new EventHandler(this.FormProfitAndLossCategory_Load);
            base.KeyDown += new KeyEventHandler(this.FormProfitAndLossCategory_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// This calls the grid's RefreshGrid, not the private method of the same name in this form.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// ListRefresh replaces the table through ref. Dropping the old one first, with the
        /// optional collection, lets its memory go before the new one is built. Callers hand
        /// this.DataTable to the grid afterwards.
        /// </summary>
        private void RefreshGrid()
        {
            this.DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            // Only the WHERE clause in Filter is passed. The sort is not part of this call.
            this.MyProfitAndLossCategory.ListRefresh(ref this.DataTable, this.Filter, "");
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// A missing ID column stops the import with false before any row is read. Each row's
        /// outcome is kept in the status columns added below, which the result form shows.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, ProfitAndLossCategory ImportObject)
        {
            // Column headers are translated back to the names in ColumnNamesForImport first. The
            // column checks and row lookups below then work whatever language the file headers
            // were written in.
            this.MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport, this.MyORIS_Interface, base.GetType().Namespace, ImportedDataTable);
            if (!this.CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }
            int count = ImportedDataTable.Rows.Count;
            // An empty file returns success without adding the status columns.
            if (count == 0)
            {
                return true;
            }
            this.MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool flag = true;
            int pProgresStep = 0;
            // The status columns are added before the loop, and every row starts as not succeeded.
            // A row that fails at any step keeps false, so the result form can list it with its
            // error.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                // Progress counts from 0, and ProgressStart was given the row count. For 3 rows
                // the loop reports 0, 1 and 2, each before that row is processed.
                this.MyORIS_Interface.Progress(pProgresStep);
                pProgresStep++;
                // Steps run in this order and stop at the first failure: the record is located or
                // started, its fields are filled, and only then is it written with Update. A row
                // that fails an earlier step is never written.
                if (this.DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && this.fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update())
                {
                    // The new ID is written back for inserted rows so the reload in
                    // ImporFormOKClick and the result form can find those records.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest queued error is copied onto the row. The whole list is then
                    // cleared so the next row's checks start from an empty list, which
                    // fillPropertiesFromImportRow relies on.
                    int errorIndex = this.ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (errorIndex > -1)
                    {
                        // All three reads use the same last index, so the code, the text and the
                        // translation source describe one error.
                        row["OA_ImportErrorCode"] = this.ActiveDatabase.ErrorNumber(errorIndex);
                        row["OA_ImportErrorDescriprion"] = this.ActiveDatabase.ErrorComment(errorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = this.ActiveDatabase.ResourceDLL_ForTranslation(errorIndex);
                        this.ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            // Progress ends after the loop, whether the rows succeeded or not.
            this.MyORIS_Interface.ProgressFinish();
            return flag;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Only the Copy button is handled here. Most other buttons on this strip have their own
        /// Click handlers.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.toolStripButtonCopy) this.dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Same check and insert as addChildToolStripMenuItem_Click, for the tool strip button.
        /// </summary>
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            if (this.CheckAccountExistence())
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyORIS_Interface, "Attention!", this.MyVELVETRO_Tools.TranslateString("Adding child category under account is not allowed !", this.LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
                this.dataTreeGridView1.InsertNewRecord(true);
            }
        }

        /// <summary>
        /// Same as the Add record menu item: a plain insert under the current row's parent.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// The database delete itself is done in dataTreeGridView1_BeforeStartDelete.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// A click on the button part opens the same drop-down as the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// The change is made in the dialog opened by dataTreeGridView1_BeforeUpdate, not in the
        /// grid cell.
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Required by TranslateMDI and also called by Init. Each call replaces LocRM with the
        /// manager that TranslateForm returns.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, null, false);
        }

        /// <summary>
        /// Same as toolStripButtonUpdate_Click, for the menu item.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }
    }
}
