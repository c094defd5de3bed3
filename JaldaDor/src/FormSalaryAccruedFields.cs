/*
 * Shows salary accrued field records in a DataTreeGridView, either docked as an MDI child or as a
 * selection window with Choose and Close buttons. A constructor stores the database, connection
 * and show mode, then Init reads the filter and sort (from saved settings or from the arguments),
 * fills DataTable through SalaryAccruedFields.ListFillData and hands it to the grid. The grid's
 * insert, update and delete events are cancelled and handled here: insert and update open
 * FormSalaryAccruedFieldsUpdate and resynchronise one row, and delete confirms and removes one
 * record. On closing, filter, sort, grid style and form options are saved, and
 * GetSalaryAccruedFieldsID reports SelectedIDs and whether Choose was used.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Drawing;
using System.Reflection;
using JaldaDor;
using OA_BusinessObject;
using VELVETRO;
using GalmeBex;
using OA_InterfaceOptions;
using System.Linq;


namespace JaldaDor
{
    public partial class FormSalaryAccruedFields : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing with the chosen IDs and the OKClicked flag, so a caller learns
        /// the result whether the form was closed by Choose, Close, Escape or the window frame.
        /// </summary>
        public event GetSalaryAccruedFieldsIDEventHandler GetSalaryAccruedFieldsID;

        /// <summary>
        /// Invokes the handlers only when at least one is attached; with none, closing the form
        /// reports nothing.
        /// </summary>
        protected virtual void OnGetSalaryAccruedFieldsID(GetSalaryAccruedFieldsIDEventArgs e)
        {
            if (GetSalaryAccruedFieldsID != null)
                GetSalaryAccruedFieldsID(this, e);
        }

        /// <summary>
        /// Passed unchanged to the grid in SetDataSourse as the task menu identifier.
        /// </summary>
        private string TaskMenuGUID = "D86CF7E8-711C-42DC-9160-3A6679CC7014";

        /// <summary>
        /// Comma-separated list of the columns the grid's import dialog accepts for this table.
        /// </summary>
        private string ColumnNamesForImport = "OA_SalaryAccruedFieldsID,Name,Declaration,RepeatableField";

        /// <summary>
        /// FilterXML is the stored filter definition, while Filter holds the WHERE text that
        /// GetWHERE_From_FilterXML derives from it; both must be updated together or the saved
        /// filter and the loaded rows drift apart.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        private String DBName;

        private DataBase ActiveDatabase;

        /// <summary>
        /// Set by TranslateMDIForm; BeforeDelete reads it for translated texts and for its
        /// BaseName, so it must be set before a delete can run.
        /// </summary>
        private ResourceManager LocRM = null;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private SalaryAccruedFields MySalaryAccuredFields = new SalaryAccruedFields();
        /// <summary>
        /// Working table that ListFillData and ListRefresh fill by reference and that is then given
        /// to the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();

        private bool isDBCompactEdition;

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// Comma-separated IDs, for example "3,7,12": on entry they mark rows to preselect in Load,
        /// and after Choose they hold the selected rows' IDs.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Left false by the first constructor, so in selection mode that form hides both buttons
        /// and Enter does not choose.
        /// </summary>
        private Boolean ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Becomes true only in buttonOK_Click after at least one row was selected.
        /// </summary>
        private Boolean OKClicked = false;
        /// <summary>
        /// After Choose this holds the ID of the last index in the selection array, not the first.
        /// </summary>
        public int SelectedID;

        #region Contstructor/Init functions

        /// <summary>
        /// Builds the form without preselection, filter or sort arguments. Only one of
        /// DBCeConnection and DBConnection is set, chosen by isDBCompactEdition. Any exception from
        /// Init is recorded through ActiveDatabase.ErrorAdd instead of escaping the constructor.
        /// </summary>
        public FormSalaryAccruedFields(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;


            if (isDBCompactEdition)


                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // The controls must exist before Init, which moves, resizes and binds them.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Permission, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Selection-mode constructor: pFilter_String is filter XML (Init converts it to WHERE
        /// text), and an empty pSORT_String makes Init fall back to the saved selection sort.
        /// </summary>
        public FormSalaryAccruedFields(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", Boolean pShowChooseButton = true)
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


                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
            // Depends on whether Owner is already set when the constructor runs; with no owner the
            // window shows in the taskbar.
            if (Owner != null)
                this.ShowInTaskbar = false;
            else
                this.ShowInTaskbar = true;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Permission, this.Name, this.Name, "", "", 0);
            }
        }


        #endregion

        #region FormEvents

        /// <summary>
        /// Configures layout by show mode, enables every grid feature, resolves filter and sort,
        /// loads the data and binds it to the grid, then translates the form and restores the
        /// cursor.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode hides both buttons and fills the parent with the grid, so only the
                // parent's merged menus and toolbars drive it.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Toolbars are placed side by side on the top row. With the designer sizes, Tools
                // starts at x = 0 + 156 = 156, Miscellaneous at 156 + 322 = 478, and the grid
                // starts at y = 1 + 25 = 26.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With buttons hidden the grid also takes the button row: using designer
                    // values (button top 386, height 24, toolbar top 1, height 25) the height is
                    // 386 - 1 - 25 + 24 - 2 = 382, against 358 when the buttons stay.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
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
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            // MDI mode restores the last filter and sort saved under the key "FormName/DBName",
            // for example "FormSalaryAccruedFields/Payroll".
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                //Filter
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                //sort
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                //Filter
                FilterXML = Filter;
                // In selection mode the filter comes only from the constructor argument, and a
                // missing sort is read from the key "FormName/Selection" + DBName with no slash
                // before the database name, for example
                // "FormSalaryAccruedFields/SelectionPayroll".
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                //sort
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);

            }

            // Loads the rows matching Filter into DataTable; on failure the error is shown, but
            // Init still binds whatever the table holds.
            if (!MySalaryAccuredFields.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // The import columns and the translation namespace are given to the grid before
            // SetDataSourse binds it.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace.ToString();
            // in return sets the global variable SourceDataTable field value
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySalaryAccuredFields.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation runs after binding so that the grid and its merged toolbars exist when
            // texts are replaced.
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Mouse cursor.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Error processing
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Drops the old table reference, optionally forces a garbage collection when
        /// EnableLaunchGCC is "1", then lets ListRefresh build a new table with the current Filter.
        /// Callers must pass DataTable back to the grid through the event arguments.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();

            }

            MySalaryAccuredFields.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Applies saved form options, shows any errors left from construction, focuses the inner
        /// grid and marks the rows whose IDs are in SelectedIDs.
        /// </summary>
        private void FormSalaryAccruedFields_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySalaryAccuredFields.IDFieldName);
        }

        /// <summary>
        /// Saves state under the same keys Init reads: MDI mode keeps filter and sort, selection
        /// mode keeps only the sort, so a selection filter always comes from the caller.
        /// </summary>
        private void FormSalaryAccruedFields_FormClosing(object sender, FormClosingEventArgs e)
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
            // Raised last, after the settings are saved; with Close instead of Choose, OKClicked
            // stays false and SelectedIDs keeps its initial value.
            OnGetSalaryAccruedFieldsID(new GetSalaryAccruedFieldsIDEventArgs(SelectedIDs, OKClicked));
        }


        #endregion
        #region TreeGridViewActions


        /// <summary>
        /// Called when the user builds a filter in the grid: the XML and its WHERE text are stored,
        /// the data is reloaded with the new WHERE, and the new table is handed back through
        /// e.pDatatable.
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
        /// The grid's own insert is cancelled and replaced by the edit dialog in add mode (action
        /// 0).
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Reloads through RefreshGrid and returns the new table so the grid shows data from the
        /// current Filter.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starts the progress bar sized to the number of rows to delete when the grid asks for it,
        /// then advances it on every call; AfterEndDelete finishes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                 MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Opens the edit dialog in update mode (action 1) for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // action is canceled because we will call separate form for inputting/editing data
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        #endregion
        #region buttonClickHandlers



        /// <summary>
        /// Builds SelectedIDs from the selected grid rows, for example rows with IDs 3, 7 and 12
        /// give "3,7,12" and SelectedID = 12. With no selection the grid signals the missing choice
        /// and the form stays open; otherwise OKClicked is set and the dialog closes with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedIndexArray = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedIndexArray != null) && (SelectedIndexArray.Length > 0))
            {
                for (int i = 0; i < SelectedIndexArray.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }

                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedIndexArray[i]][MySalaryAccuredFields.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexArray[i]][MySalaryAccuredFields.IDFieldName].ToString());
                }
            }

            if ((SelectedIndexArray == null) || (SelectedIndexArray.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        #endregion

        #region CallForm
        /// <summary>
        /// pUpdateAction 0 adds, 1 edits the current row, and 2 returns at once. The dialog
        /// receives the record ID (0 when adding); on OK, a new ID gets a placeholder row holding
        /// just the ID, ListSynchronizeOneRecord fills that row from the view, and the grid cursor
        /// moves to the row with that ID in the column that was current before.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            FormSalaryAccruedFieldsUpdate MyForm;
            int ProjectID;
            if (pUpdateAction == 2)
                return;

            int tmpGridViewColIndex = dataTreeGridView1.GetGridViewColIndex();
            int tmpGridViewRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            ProjectID = 0;
            if (pUpdateAction > 0)
            {
                // Parses the ID of the row at CurrentRowIndex, so an edit needs a current row with
                // a numeric ID.
                ProjectID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySalaryAccuredFields.IDFieldName].ToString());
            }

            MyForm = new FormSalaryAccruedFieldsUpdate(pUpdateAction, ProjectID, ActiveDatabase, MyDORVOTRO_Interface);
            MyForm.Owner = this;
            if (MyForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ProjectID = MyForm.ID;
                if (pUpdateAction == 0)
                {
                    // The placeholder row only carries the ID; ListSynchronizeOneRecord must find
                    // it by that ID to fill the other columns.
                    DataRow ForSyncROW = dataTreeGridView1.SourceDataTable.NewRow();
                    ForSyncROW[MySalaryAccuredFields.IDFieldName] = MyForm.ID;

                    dataTreeGridView1.SourceDataTable.Rows.Add(ForSyncROW);
                }

                MySalaryAccuredFields.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalaryAccuredFields.ViewName, MySalaryAccuredFields.IDFieldName, ProjectID);
                // The row is searched again by ID because adding or resynchronising can change its
                // position in the grid.
                tmpGridViewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySalaryAccuredFields.IDFieldName, ProjectID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(tmpGridViewColIndex, tmpGridViewRowIndex);
            }
        }

        /// <summary>
        /// The menu and toolbar handlers below only forward to the grid, which raises the Before
        /// events handled in this form where one is wired.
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

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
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

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        #endregion

        /// <summary>
        /// Handles a comma-separated list of changed IDs. "-1" means reload the whole grid.
        /// Otherwise only integer pieces are kept, so " 4, x,9" becomes "4,9", and those records
        /// are read with the filter "ID IN (4,9)" and merged into the grid's table one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // Both the full refresh and the per-record merge run only through Invoke, that is
                // when the handler is called from a thread other than the grid's.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate ()
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            SalaryAccruedFields ForSyncronization = new SalaryAccruedFields();
            DataTable TMPDataTable = new DataTable();

            string SafeReturnValue = string.Join(",", e.ReturnValue.Split(new Char[] { ',' }).Select(s => s.Trim()).Where(s => { int tmpID; return int.TryParse(s, out tmpID); }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")", "", 0);
            // Any load error is shown and stops the merge.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // The merge loop uses the raw pieces of ReturnValue rather than the filtered list.
            string[] ReturnValues = e.ReturnValue.Split(new Char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(delegate ()
                {
                    {
                        DataTable ForSyncTable = dataTreeGridView1.SourceDataTable;

                        for (int I = 0; I < ReturnValues.Length; I++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref ForSyncTable, ForSyncronization.IDFieldName, ReturnValues[I]);
                        }
                        dataTreeGridView1.Refresh();
                    }
                }));
            }
        }

        /// <summary>
        /// Replaces the grid's delete: after an OK in the confirmation box, the record at the first
        /// index in e.RowsForDelete is deleted in the database and then removed from the grid
        /// table.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;

            if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM, "", ""), MyVELVETRO_Tools.TranslateString("This action will delete all datas in specified field from Sallary Accrued table !", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Cancel)
                return;

            if (!MySalaryAccuredFields.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[0]][MySalaryAccuredFields.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure the row stays in the grid and the stored errors are shown.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                return;
            }

            dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[0]].Delete();
            // AcceptChanges turns the row from Deleted into removed, so the table does not keep it
            // as a pending change.
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// KeyPreview lets the form see keys before its controls. In MDI mode keys are ignored;
        /// otherwise Escape closes and Enter acts like Choose when the button is shown, each only
        /// while DetectFocusOnFormControll allows it.
        /// </summary>
        private void FormSalaryAccruedFields_KeyDown(object sender, KeyEventArgs e)
        {

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);

        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Copy on the action toolbar is handled through ItemClicked because that button has no
        /// Click handler of its own.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Releases the table, helper objects and the grid after closing; the optional forced
        /// collection follows the same EnableLaunchGCC rule as RefreshGrid.
        /// </summary>
        private void FormSalaryAccruedFields_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalaryAccuredFields.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();

            }
        }
    }
}
