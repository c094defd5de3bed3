/*
 * Shows a master grid of people, loaded through Person with a saved or supplied filter and sort,
 * and below it a detail grid of the documents linked to the selected row's OA_DebitorCreditorID.
 * The form runs either as an MDI child, which hides OK and Close and persists filter and sort per
 * database, or as a selection dialog that returns the chosen IDs through the
 * GetEmployeeDocumentsID event when it closes. The detail grid never loads data itself: each
 * refresh raises BeforeRefreshGrid, whose handler queries DocuementsDT for the master's current
 * row. FormAlreadyActivated and PreviousSelectedRowIndex together decide when a master selection
 * change is allowed to reload the detail grid. Edit and attach actions open separate dialogs and
 * then re-synchronize the affected row instead of reloading the whole grid.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormEmployeeDocuments : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Raised once from FormClosing with SelectedIDs and OKClicked, so a caller can tell a
        /// confirmed choice from a plain close.
        /// </summary>
        public event GetEmployeeDocumentsIDEventHandler GetEmployeeDocumentsID;

        /// <summary>
        /// The null check lets the form close normally when no caller has subscribed.
        /// </summary>
        protected virtual void OnGetEmployeeDocumentsID(GetEmployeeDocumentsIDEventArgs e)
        {
            if (GetEmployeeDocumentsID != null)
            {
                GetEmployeeDocumentsID(this, e);
            }
        }

        string DBName;
        DataBase ActiveDatabase;
        System.Resources.ResourceManager LocRM;
        bool isDBCompactEdition;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Only one of the two connections is assigned, chosen by isDBCompactEdition in the
        /// constructors; the other stays null.
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Handed unchanged to the master grid's SetDataSourse as its last argument.
        /// </summary>
        string TaskMenuGUID = "64A9B051-3FD3-4F7A-ACE3-EDE53CABAC59";
        /// <summary>
        /// FilterXML keeps the filter description and Filter keeps the WHERE text derived from it
        /// by GetWHERE_From_FilterXML; in the selection constructor Filter first holds the caller's
        /// XML until Init converts it.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        Person MyPerson = new Person();
        Documents MyDocuments = new Documents();
        OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();

        /// <summary>
        /// Master rows; RefreshGrid replaces this table, and the grid receives the new one through
        /// e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Detail rows, refilled by GetAccrueds for each master row.
        /// </summary>
        DataTable DocuementsDT = new DataTable();
        /// <summary>
        /// Comma-separated IDs: on entry the rows to preselect in Load, on exit the rows chosen
        /// with OK.
        /// </summary>
        public string SelectedIDs = "";
        bool ShowChooseButton = false;

        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set inside the OK loop, so after a multi-row choice it holds the ID of the last selected
        /// row.
        /// </summary>
        public int SelectedID;
        bool OKClicked = false;
        /// <summary>
        /// Stays false until Load finishes and again while a sort is running; SelectionChanged does
        /// nothing while it is false.
        /// </summary>
        bool FormAlreadyActivated = false;
        /// <summary>
        /// Master row whose documents are currently shown; -1 forces the next selection change to
        /// reload them.
        /// </summary>
        int PreviousSelectedRowIndex = -1;

        string SalaryParametersYear = "";
        string SalaryParametersMonth = "";

        /// <summary>
        /// With this constructor ShowChooseButton stays false, so Enter never confirms a choice; a
        /// call with only these three arguments binds here rather than to the overload with
        /// defaults.
        /// </summary>
        public FormEmployeeDocuments(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,  OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Must come before Init, which reads and repositions the designer's controls.
            InitializeComponent();
            // Exceptions from Init are logged through ErrorAdd instead of thrown, so the form is
            // still created with whatever Init managed to set up.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Selection-dialog constructor: pFilter_String is filter XML, pSORT_String an optional
        /// sort, pSelectedIDs the rows to preselect, and pShowChooseButton defaults to true so
        /// Enter confirms the choice.
        /// </summary>
        public FormEmployeeDocuments(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            if (Owner == null) ShowInTaskbar = true; else ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Lays out the form for its mode, sets what each grid may do, loads the filter and sort,
        /// fills the master grid and binds an empty detail grid.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI children take the full client area, so OK and Close are hidden and the split
                // container fills the form.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                splitContainer1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the database load blocks the UI
                // thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                // Dialog mode shows the three tool strips side by side and places the split
                // container under them.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                splitContainer1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // The split container ends 2 pixels above OK; with the designed values, Y = 1 + 25
                // = 26 and height = 390 - 1 - 25 - 2 = 362.
                splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            // The master grid allows update, which BeforeUpdate redirects to person or
            // organization dialogs, but no insert, delete, import, copy or paste.
            dataTreeGridView1.EnableInsert = false;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = false;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = false;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = false;
            dataTreeGridView1.EnablePaste = false;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;


            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // MDI children restore the last filter and sort saved under "Name/DBName" by
                // FormClosing.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Selection mode treats the caller's filter as XML and converts it; the sort comes
                // from the "/Selection" setting only when the caller passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // A failed fill leaves DataTable as returned, and the queued database errors are
            // shown.
            if (MyPerson.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The master grid gets the Tools strip, the Miscellaneous strip and the Tools menu,
            // together with the current filter XML and sort.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPerson.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // A condition that is never true gives DocuementsDT its columns with no rows until a
            // master row is selected.
            MyDocuments.ListFillData(ActiveDatabase, ref DocuementsDT, 0, "1=2", "", 0, false);
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableAttach = true;
            dataTreeGridView2.EnableRefresh = true;
            dataTreeGridView2.ReflectEnablesOnToolsAndMenus = false;
            dataTreeGridView2.AfterUpdateMoveCursorOnNextRow = false;

            dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;
            // The detail grid is bound only to toolStripTools2, with no menu, and its settings
            // name is kept apart from the master grid's.
            dataTreeGridView2.SetDataSourse(DocuementsDT, ActiveDatabase, null, "", this.Name + "/DataTableEmployeeDocuments", MyDORVOTRO_Interface, "", "", toolStripTools2, null, null, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo");
            // Translation runs after both grids are bound.
            TranslateMDIForm();

            // The cursor is restored in the same way it was set for the mode at the start of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Reloads the master rows with the current Filter and SORT_String; used by the filter and
        /// refresh hooks, which then hand DataTable to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyPerson.ListRefresh(ref DataTable, Filter, SORT_String);
            // Resetting to -1 makes the next selection change reload the detail grid even when the
            // row index is the same as before.
            PreviousSelectedRowIndex = -1;
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        public void TranslateMDIForm()
        {
            // LocRM keeps the resource manager returned by the translation; the method is public
            // as the TranslateMDI member.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// The order matters: rows from SelectedIDs are selected while FormAlreadyActivated is
        /// still false, so they load no details, then the flag is set and the detail grid refreshes
        /// once for the resulting current row.
        /// </summary>
        private void FormEmployeeDocuments_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPerson.IDFieldName);
            FormAlreadyActivated = true;
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// MDI children save filter and sort; selection dialogs save only the sort, under the
        /// "/Selection" key read by Init, because their filter comes from the caller.
        /// </summary>
        private void FormEmployeeDocuments_FormClosing(object sender, FormClosingEventArgs e)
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
            dataTreeGridView2.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // After Close, OKClicked is false and SelectedIDs still holds what it held before,
            // normally the caller's preselection.
            OnGetEmployeeDocumentsID(new GetEmployeeDocumentsIDEventArgs(SelectedIDs, OKClicked));
            // Clearing the flag keeps SelectionChanged from loading details while the grids are
            // torn down.
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// Runs when the filter dialog builds a filter: both filter forms are updated, the rows
        /// reloaded, and the new table returned to the grid.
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
        /// The master grid asks for fresh data before each refresh; RefreshGrid reloads from the
        /// database and the result goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds SelectedIDs from the ID column of the selected rows; rows with IDs 12 and 30 give
        /// "12,30" and SelectedID 30.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int IDsLp = 0; IDsLp < SelectedRowIndexes.Length; IDsLp++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[IDsLp]][MyPerson.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[IDsLp]][MyPerson.IDFieldName].ToString());
                }
            }
            // With nothing selected the grid signals the missing choice, SelectedIDs stays empty
            // and the form stays open.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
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
        /// The menu items and the tool strip buttons below forward to the master grid, except
        /// Update, which looks at focus.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// F2 edits the detail grid when its inner grid has focus and the master grid otherwise;
        /// both edits are redirected by BeforeUpdate handlers.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
            {
                dataTreeGridView2.StartEditing();
            }
            else
            {
                dataTreeGridView1.StartEditing();
            }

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
            dataTreeGridView1.ShowFormImport("");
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

        /// <summary>
        /// After a delete, an empty master grid also empties the detail table; otherwise the
        /// selection handler is called directly so the details follow the new current row.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
            if (dataTreeGridView1.SourceDataTable.Rows.Count == 0)
            {
                dataTreeGridView2.SourceDataTable.Clear();
            }
            else dataTreeGridView1_SelectionChanged(null, null);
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
            dataTreeGridView1.ShowFormImport("");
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

        /// <summary>
        /// Handles values returned by the grid's additional button: "-1" asks for a full refresh,
        /// anything else is a comma-separated ID list whose rows are re-synchronized.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {

            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh is issued only on the InvokeRequired path, marshalled onto the
                // grid's thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            Employee ForSyncronization = new Employee();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Each entry is trimmed and parsed, and anything non-numeric becomes 0, so "5, x ,7"
            // gives "5,0,7" for the IN list.
            string SafeIDs = string.Join(",", e.ReturnValue.Split(',').Select(ReturnID => { int ParsedID; return int.TryParse(ReturnID.Trim(), out ParsedID) ? ParsedID.ToString() : "0"; }));
            // Loads the current Employee rows for those IDs into a temporary table used as the
            // source for synchronization.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")");
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName) == true)
            {
                return;
            }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            // Each returned ID's row is copied from TMPDataTable into the grid's own source table
            // on the grid's thread, then the grid repaints.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable NewDataTable = dataTreeGridView1.SourceDataTable;
                    for (int RowIndex = 0; RowIndex < ReturnValues.Length; RowIndex++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref NewDataTable, ForSyncronization.IDFieldName, ReturnValues[RowIndex]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }

        }

        /// <summary>
        /// Reloads the detail grid only after Load, outside a sort, and only when the current row
        /// index differs from the one already shown.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                if (PreviousSelectedRowIndex == dataTreeGridView1.CurrentRowIndex) return;
                PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
                RefreshGridAccrueds();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");

            }
        }
        /// <summary>
        /// Public entry point; refreshing the detail grid raises its BeforeRefreshGrid, which runs
        /// GetAccrueds.
        /// </summary>
        public void RefreshGridAccrueds()
        {
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Fills DocuementsDT with the documents linked to the current master row through
        /// OA_DocumentLinkedPersons; with no current row it returns and the previous table stays.
        /// </summary>
        private void GetAccrueds()
        {
            int CurrentRow = dataTreeGridView1.CurrentRowIndex;
            if (CurrentRow == -1) return;
            // Reads the OA_DebitorCreditorID cell of the displayed row; being an int, it puts only
            // a number into the query, such as "= 42" for ID 42.
            int DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.treeGridView1.Rows[CurrentRow].Cells["OA_DebitorCreditorID"].Value.ToString());
            // When the fill fails, the detail grid is cleared instead of showing the previous
            // employee's documents.
            if (!MyDocuments.ListFillData(ActiveDatabase, ref DocuementsDT, 0, " [OA_DocumentsID] IN (SELECT [OA_DocumentsID] FROM [OA_DocumentLinkedPersons] WHERE [OA_DebitorCreditorID] = " + DebitorCreditorID + ")")) dataTreeGridView2.ClearGridView();
            PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;

        }

        /// <summary>
        /// Supplies the detail grid's data: GetAccrueds reloads DocuementsDT, which then goes back
        /// through e.pDatatable.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            GetAccrueds();
            e.pDatatable = DocuementsDT;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Only a newly created detail style is saved at once; other styles are saved when the form
        /// closes.
        /// </summary>
        private void dataTreeGridView2_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
            {
                dataTreeGridView2.SaveGridStyle();
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        /// <summary>
        /// The handlers below serve the detail grid's own tool strip.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripSplitButton4_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Saves the new sort for RefreshGrid and FormClosing, and clears the flag so selection
        /// changes during re-sorting don't each reload the details.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// Once sorting ends the flag is restored and the detail grid reloads once for the new
        /// current row.
        /// </summary>
        private void dataTreeGridView1_AfterSort(object sender, AfterSortArgs e)
        {
            FormAlreadyActivated = true;
            RefreshGridAccrueds();
        }

        /// <summary>
        /// KeyPreview lets the form see keys first; in dialog mode Escape closes and Enter confirms
        /// when ShowChooseButton is set, both only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormEmployeeDocuments_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Drops both tables and disposes the helpers, business objects and grids; a collection is
        /// forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormEmployeeDocuments_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            DocuementsDT = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyPerson.Dispose();
            MyDocuments.Dispose();
            MyDebitorCreditor.Dispose();
            dataTreeGridView1.Dispose();
            dataTreeGridView2.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Opens the detail row's document in a non-modal update form; nothing happens without a
        /// current detail row.
        /// </summary>
        private void toolStripButtonDocument_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.CurrentRowIndex == -1) return;
            int ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex][MyDocuments.IDFieldName].ToString());
            FormDocumentsUpdate frmUpdate = new FormDocumentsUpdate(1, ID, ActiveDatabase, MyDORVOTRO_Interface);
            frmUpdate.Show();

        }

        /// <summary>
        /// Opens the binary attachments of the current detail row.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            ShowAttachDoc();
        }
        /// <summary>
        /// Takes the ID from the master row's MyDebitorCreditor ID column with int.Parse, which
        /// throws on a non-numeric value, shows the attachments modally, then re-synchronizes that
        /// ID in the master table.
        /// </summary>
        void ShowAttach()
        {
            int documentID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            documentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditor.IDFieldName].ToString());
            FormBinaryDocuments MyBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, 0, false, 0, documentID, 0, 0);
            MyBinaryDocuments.ShowDialog();
            MyDocuments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, documentID);

        }

        /// <summary>
        /// Same flow for the current detail row, using the documents ID column and view for the
        /// re-synchronization.
        /// </summary>
        void ShowAttachDoc()
        {
            int documentID = 0;
            if (dataTreeGridView2.CurrentRowIndex == -1) return;
            documentID = int.Parse(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex][MyDocuments.IDFieldName].ToString());
            FormBinaryDocuments MyBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, 0, false, 0, documentID, 0, 0);
            MyBinaryDocuments.ShowDialog();
            MyDocuments.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView2.SourceDataTable, MyDocuments.ViewName, MyDocuments.IDFieldName, documentID);

        }

        /// <summary>
        /// Cancels the grid's built-in edit and opens the document update form instead.
        /// </summary>
        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            toolStripButtonDocument_Click(null, null);
        }

        /// <summary>
        /// Attach requests from either grid go to the dialog for that grid's current row.
        /// </summary>
        private void dataTreeGridView2_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttachDoc();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();

        }


        /// <summary>
        /// Cancels the built-in edit and opens the organization or person dialog according to the
        /// row's IsPerson value.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            // The column is captured before the dialog, because re-synchronizing may move the row
            // and the cursor should return to the same column.
            int columnIndex = dataTreeGridView1.GetGridViewColIndex();
            int rowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int debCredID = 0;
            bool isPerson = false;
            debCredID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditor.IDFieldName].ToString());
            isPerson = MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["IsPerson"].ToString());
            if (isPerson == false)
            {
                FormOrganizationsUpdate MyOrganizationsUpdate = new FormOrganizationsUpdate(1, debCredID, ActiveDatabase, MyDORVOTRO_Interface, 0, -1, -1, -1);
                if (MyOrganizationsUpdate.ShowDialog() == DialogResult.OK)
                {

                }
            }
            else
            {
                FormPersonUpdate MyPersonUpdate = new FormPersonUpdate(1, debCredID, ActiveDatabase, MyDORVOTRO_Interface, 0, -1, -1, -1, -1, null, -1);
                MyPersonUpdate.ShowDialog();
            }
            // After the dialog closes, whatever its result, the row is re-synchronized, found
            // again by its ID, and the cursor and focus are put back on it.
            MyDebitorCreditor.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, debCredID);
            rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditor.IDFieldName, debCredID.ToString(), 0);
            dataTreeGridView1.SetCursor(columnIndex, rowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Tool strip button and menu item both open the master row's attachments.
        /// </summary>
        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
        }


    }
}
