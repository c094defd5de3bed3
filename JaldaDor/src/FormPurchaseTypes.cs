/*
 * Shows purchase-type records in a tree grid, either as an MDI child window or as a pop-up
 * chooser, and routes the grid's insert, update, delete, copy, paste, import and refresh requests
 * to the PurchaseTypes business object. The constructors capture the database and its connection,
 * then Init loads the list with the current filter and binds it to the grid. The filter and sort
 * fields are shared: grid events rewrite them, RefreshGrid reloads with the filter, and
 * FormClosing saves them as settings keyed by form name and database name. On closing, the chosen
 * IDs and whether Choose was clicked are raised through GetPurchaseTypesID.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;

using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormPurchaseTypes : Form, TranslateMDI
    {
        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse call in Init, together with the toolstrips
        /// and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "E790C7C4-84A2-4E70-B123-4345A43D2662";
        /// <summary>
        /// Comma-separated column list. The grid receives it for its import form, ListImportData
        /// back-translates imported headers with it, and the import result form gets it too;
        /// CheckImportDataTableColumns requires both of these columns.
        /// </summary>
        private string ColumnNamesForImport = "OA_PurchaseTypesID,Name";
        /// <summary>
        /// FilterXML keeps the filter in the grid's XML form, and Filter keeps the WHERE text that
        /// GetWHERE_From_FilterXML derives from it. In pop-up mode the constructor first puts the
        /// caller's filter XML into Filter, and Init moves it into FilterXML before converting it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text, read from settings or set by AfterConstructSort. It goes to the grid and to
        /// CopyToClipboard's query, but RefreshGrid and Init reload the list with an empty sort
        /// argument.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.PurchaseTypes MyPurchaseTypes = new OA_BusinessObject.PurchaseTypes();
        /// <summary>
        /// Working list table. Init fills it by ref and binds it, RefreshGrid sets it to null and
        /// refills it, and FormClosed drops it.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private string DBName = "";
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        /// <summary>
        /// Decides which of DBConnection or DBCeConnection the constructors take from the database
        /// object.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Read only in pop-up mode. When false, Init hides the OK and Close buttons and stretches
        /// the grid, and KeyDown ignores Enter.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Set in buttonOK_Click inside the loop, so it ends up holding the ID of the last selected
        /// row. SelectedIDs holds all the selected IDs joined by commas.
        /// </summary>
        public int SelectedID;
        public string SelectedIDs = "";
        /// <summary>
        /// Becomes true only after buttonOK_Click gets past its empty-selection check. FormClosing
        /// reports it together with SelectedIDs, so subscribers can tell a choice from a plain
        /// close.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// Raised once from FormClosing, whatever way the form is closed (Choose, Close, Escape or
        /// the window frame).
        /// </summary>
        public event GetPurchaseTypesIDEventHandler GetPurchaseTypesID;

        /// <summary>
        /// Raises GetPurchaseTypesID when it has subscribers and does nothing otherwise.
        /// </summary>
        protected virtual void OnGetPurchaseTypesID(GetPurchaseTypesIDEventArgs e)
        {
            if (GetPurchaseTypesID != null)
            {
                GetPurchaseTypesID(this, e);
            }
        }

        //Init conscructor for MDIForm
        public FormPurchaseTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // This constructor sets no preselection, filter or sort; Init reads the filter and
            // sort from settings because this mode is expected to be MDIChildForm.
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

            // InitializeComponent must come first, because Init reconfigures the controls it
            // creates. Any exception from Init is logged through ErrorAdd under the form name and
            // is not rethrown, so the form still opens, possibly with an empty grid.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }

        }

        //Init conscructor for PopUp form
        public FormPurchaseTypes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // pSelectedIDs is preselected in the grid on Load. pFilter_String is filter XML that
            // Init converts to WHERE text. A non-empty pSORT_String takes the place of the saved
            // selection sort.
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
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }

        }

        /// <summary>
        /// Lays out the form for its show mode, turns on the grid's features, picks the filter and
        /// sort, loads the list, binds it to the grid and translates the form. It finishes by
        /// showing any errors logged along the way.
        /// </summary>
        private void Init()
        {
            //ovo se mora uraditi ovde. Nesto se desava sa dataTreeGridView kad se ucitaju podaci.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode only changes Cursor.Current. Pop-up mode sets the application-wide wait
                // cursor and pumps messages with DoEvents so the cursor appears before the load
                // starts. Both are reset near the end of Init.
                Cursor.Current = Cursors.WaitCursor;

                MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;

                // The three toolstrips are hidden in the designer and are shown only in pop-up
                // mode. AutoSize is turned off so each strip keeps its designer width for the
                // chaining below.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Chains the strips along the top edge. With the designer widths, toolStripAction
                // at X 0 and width 156 puts toolStripTools at X 156, and toolStripTools' width of
                // 322 puts toolStripMiscellaneous at X 478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Puts the grid directly under the action strip, at Y 0 + 25 = 25 with the
                // designer height.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the buttons hidden, the grid reaches down over the button row. With the
                    // designer values the height is 389 - 0 - 25 + 24 - 2 = 386, so the grid runs
                    // from Y 25 to 411.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons shown, the height is 389 - 0 - 25 - 2 = 362, so the grid
                    // ends at Y 387, just above the buttons at Y 389.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            //DataTreeGridView component properties
            dataTreeGridView1.EnableInsert = true;
            // These flags switch on the grid's own commands. The grid's Before/After events, wired
            // in the designer, route the data work back to the handlers below.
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

            //obtinem setari Filter, Sort pentru forma
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new System.Drawing.Size(0, 0);
                // MDI mode restores the last filter and sort saved by FormClosing under the form
                // name, "/" and the database name.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // Pop-up mode uses only the filter passed by the caller and never saves one. The
                // sort falls back to a setting whose key is the form name, "/Selection" and the
                // database name joined together, and FormClosing writes that same key.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }

            //Preuzimanje liste
            if(!MyPurchaseTypes.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName,true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the table, the view name, the form name, the filter XML and sort, and
            // the toolstrips and Tools menu whose items the grid is given to work with.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPurchaseTypes.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;

            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors logged while Init ran, such as from translation or binding.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,System.Reflection.Assembly.GetExecutingAssembly().FullName,true);
        }

        /// <summary>
        /// Reloads the list with the current WHERE text into a fresh table. Callers then hand
        /// DataTable back to the grid through e.pDatatable. The old table is released first, and it
        /// is garbage-collected when EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MyPurchaseTypes.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,System.Reflection.Assembly.GetExecutingAssembly().FullName,true);
        }

        /// <summary>
        /// Public through TranslateMDI. It stores LocRM, and BeforeStartDelete later uses
        /// LocRM.BaseName when it reports errors.
        /// </summary>
        public void TranslateMDIForm()
        {
            // TranslateForm works on this form and returns the resource manager kept in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Restores the form options saved at closing, shows any errors still pending, and focuses
        /// the inner tree grid. It then selects the cells whose ID appears in SelectedIDs; for the
        /// MDI constructor that value is empty.
        /// </summary>
        private void FormPurchaseTypes_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPurchaseTypes.IDFieldName);
        }

        /// <summary>
        /// Saves the filter and sort under the same keys that Init reads for this mode, then saves
        /// the grid style and form options. Last, it raises the selection event.
        /// </summary>
        private void FormPurchaseTypes_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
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

            OnGetPurchaseTypesID(new GetPurchaseTypesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Runs after the user builds a filter in the grid. It stores the new XML, derives the
        /// WHERE text, reloads, and returns the new table to the grid through e.pDatatable. In MDI
        /// mode the XML is saved on close.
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
        /// Cancels the grid's own insert and opens the edit form in insert mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Cancels nothing, but gives the grid a freshly loaded table through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Deletes one grid row per call. A progress bar is started only when IsProgressStart is
        /// set, sized to RowsForDelete, and AfterEndDelete closes it. The record ID is read from
        /// SourceDataTable at RowIndex and parsed with int.Parse.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // If the delete fails, the progress bar is closed, the grid's delete is cancelled, and
            // the logged errors are shown.
            if (!MyPurchaseTypes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPurchaseTypes.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Progress(-1) is called after every row, whether its delete succeeded or failed.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels the grid's own editing and opens the edit form for the current row (action 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows in the order the grid returns them. For
        /// example, rows with IDs 3 and 7 give "3,7" and SelectedID 7.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            //provera datatable Zaglavlja
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyPurchaseTypes.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyPurchaseTypes.IDFieldName].ToString());
                }
            }

            // With nothing selected, the grid raises its alarm, SelectedIDs stays empty and the
            // form stays open.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            DialogResult = DialogResult.OK;
            // Closing here triggers FormClosing, which raises GetPurchaseTypesID with OKClicked
            // true.
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Action codes: 0 inserts, 1 updates the current row, and 2 returns at once. It remembers
        /// the grid cursor, shows FormPurchaseTypesUpdate modally, and on OK refreshes that one
        /// record in the grid and puts the cursor back on it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            #region Update/Insert/Copy/View
            if (pUpdateAction == 2)//View
            {
                return;
            }

            int SelectedGridViewCol = dataTreeGridView1.GetGridViewColIndex();
            int SelectedGridViewRow = dataTreeGridView1.GetGridViewRowIndex();

            int PrimaryKeyValue = 0;
            if (pUpdateAction > 0)
            {
                // The key comes from SourceDataTable at CurrentRowIndex. Int32.Parse throws when
                // that cell is empty or not numeric.
                PrimaryKeyValue = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPurchaseTypes.IDFieldName].ToString());
            }

            FormPurchaseTypesUpdate MyForm = new FormPurchaseTypesUpdate(pUpdateAction, PrimaryKeyValue, ActiveDatabase, MyDORVOTRO_Interface);
            MyForm.Owner = this;
            if (MyForm.ShowDialog() == DialogResult.OK)
            {
                PrimaryKeyValue = MyForm.ID;
                if (pUpdateAction == 0)
                {
                    // A new record needs a grid row first. The row is added holding only the ID,
                    // and ListSynchronizeOneRecord then fills its other columns from the view.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[MyPurchaseTypes.IDFieldName] = MyForm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                }

                MyPurchaseTypes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPurchaseTypes.ViewName, MyPurchaseTypes.IDFieldName, PrimaryKeyValue);
                // The row position can change after the sync, so the row is found again by ID and
                // paired with the remembered column.
                SelectedGridViewRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPurchaseTypes.IDFieldName, PrimaryKeyValue.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(SelectedGridViewCol, SelectedGridViewRow);
                dataTreeGridView1.Focus();
            }
            #endregion
        }

        /// <summary>
        /// Each menu item and its matching toolbar button calls the same grid method. Add and
        /// update go through BeforeInsert and BeforeUpdate, which open the edit form.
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
            // The grid drives the delete and calls BeforeStartDelete once per row, then
            // AfterEndDelete.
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
            // The grid asks for data through BeforeRefreshGrid, which calls this form's
            // RefreshGrid.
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
            dataTreeGridView1.ShowFormImport("", true, true, true, true);   // pMenuVisible = true, pMenuStripVisible = true, pToolStripVisible = true, pToolStripMiscellaneousVisible = true
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);   // pMenuVisible = true, pMenuStripVisible = true, pToolStripVisible = true, pToolStripMiscellaneousVisible = true
        }

        /// <summary>
        /// KeyPreview is on in the designer, so the form sees these keys before its controls do.
        /// MDI mode ignores them.
        /// </summary>
        private void FormPurchaseTypes_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape closes the form only when DetectFocusOnFormControll returns true for this
            // form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }


            // Enter acts as Choose only when the button is shown. buttonOK_Click does not use its
            // arguments, so passing null is fine.
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the grid's latest sort for saving on close and for the query in CopyToClipboard.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved at once. Existing styles are saved by
            // FormClosing.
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
        /// A ReturnValue of "-1" asks for a full grid refresh. Any other value is read as a
        /// comma-separated list of IDs: those records are reloaded and merged one by one into the
        /// grid's SourceDataTable.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // When called off the grid's thread, the refresh runs through Invoke on the grid's
                // thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            OA_BusinessObject.PurchaseTypes ForSyncronization = new OA_BusinessObject.PurchaseTypes();
            DataTable TMPDataTable = new DataTable();
            // The value goes straight into an IN clause, so "4,9" reloads the records with IDs 4
            // and 9 into TMPDataTable.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            // The method stops when ShowErrorMessage returns true after the reload.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // When called off the grid's thread, the merge and repaint run through Invoke.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable MyDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MyDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Reads the chosen file into a table with ImportData, then saves each row through
        /// ListImportData. File errors come from MyImportData.ErrorDescription, and save errors
        /// from the database error list. After a successful run the imported records are reloaded
        /// into the grid and a result window is shown.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            OA_BusinessObject.PurchaseTypes ImportObject = new OA_BusinessObject.PurchaseTypes();
            bool ImportInputFile = true;
            bool ImportListProcess = true;

            //Podaci se iscitavaju iz ulaznog fajla
            ImportInputFile = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

            if (ImportInputFile)
            {
                ImportListProcess = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords,ImportObject);
            }
            Cursor.Current = Cursors.Default;


            if (!ImportInputFile)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else if (!ImportListProcess)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Collects IDs from the imported table with ConcatenateIDs, which is given the
            // OA_ImportSucceeded column that ListImportData filled, and reloads those records for
            // the grid.
            DataTable dtForSyncronisation = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "");

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dtForSyncronisation, ref this.dataTreeGridView1, ImportObject.IDFieldName))
            {
                //Prikazuje se samo jedna poruka za cijeli import kod InsertImportedRecords.
                FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, this.dataTreeGridView1, MyPurchaseTypes.IDFieldName,e.InsertImportedRecords, ColumnNamesForImport, "") { Owner = MyVELVETRO_Tools.GetParentForm(this) };
                // The result window is shown modelessly and owned by the parent form.
                MyFormImportResult.Show();
                try
                {
                    // Moves to the first reloaded record. The empty catch covers the case where
                    // dtForSyncronisation has no rows and Rows[0] throws.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, dtForSyncronisation.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns false only when the column check fails. Otherwise it returns true, even when
        /// some rows fail, and the result of each row is kept in the OA_ImportSucceeded, error code
        /// and description columns added here. The same ImportObject is reused for every row.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.PurchaseTypes ImportObject)
        {
            int RowsCount = 0;
            int i = 0;
            bool CheckImportedData = true;

			// Turns translated column headers back into field names, so the column checks and the
			// Name lookup below can find them.
			MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            //Provjeravam da li je prazan importovani dokument
            RowsCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success, and no result columns are added.
            if (RowsCount == 0)
            {
                return true;
            }
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            i = 0;
            // These columns are added after the checks and are read later by ConcatenateIDs and
            // FormFormImportResult.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));

            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (DataRow MyImportedDataRow in ImportedDataTable.Rows)
            {
                MyImportedDataRow["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;

                // DetectCodeAndParent, provjera i proracun ulaznih vrijednosti, snimanje rekorda
                if (DetectCodeAndParent(MyImportedDataRow, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(ImportedDataTable, MyImportedDataRow, ImportObject)
                    && ImportObject.Update())
                {
                    //stvari koje se desavaju samo ako je proslo sve 
                    MyImportedDataRow[ImportObject.IDFieldName] = ImportObject.ID;
                    MyImportedDataRow["OA_ImportSucceeded"] = true;
                }
                else
                {
                    //ivice za error ako je nesto puklo
                    int ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        MyImportedDataRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        MyImportedDataRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        MyImportedDataRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        // The list is cleared because fillPropertiesFromImportRow fails whenever
                        // any error is pending. Without clearing, one bad row would make every
                        // later row fail too.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();

            return CheckImportedData;
        }

        /// <summary>
        /// When inserting, it starts a new record on ImportObject. Otherwise it loads the existing
        /// record whose ID is in the row. It returns false if either call fails.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords,OA_BusinessObject.PurchaseTypes ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails with error 51003 when the ID column or the Name column is missing. The ID column
        /// is required even when importing as inserts.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.PurchaseTypes ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // A plain click on the split button opens its drop-down as well, instead of running a
            // separate action.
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
        /// Turns the selected grid rows into an IN filter on their IDs and re-reads those records,
        /// sorted by SORT_String. It then puts them on the clipboard as a DataSet under the format
        /// name "System.Data.DataSet", which is the format PasteFromClipboard reads.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedRowsTable = new DataTable();
            SelectedRowsTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.PurchaseTypes ComboObject = new OA_BusinessObject.PurchaseTypes();
            string mFilterString = Filter;

            mFilterString = ComboObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedRowsTable, ComboObject.IDFieldName, true) + ")";

            DataTable MyDataTable = new DataTable();
            if (!ComboObject.ListFillData(ActiveDatabase, ref MyDataTable, 0, mFilterString, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,System.Reflection.Assembly.GetExecutingAssembly().FullName,true);
                return;
            }

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(MyDataTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", dataSet));
        }

        private void PasteFromClipboard()
        {
            IDataObject ClipboardData;
            // An empty clipboard gives an empty DataObject, so the format check below fails and
            // paste does nothing.
            ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (ClipboardData.GetDataPresent("System.Data.DataSet"))
            {
                PastedDataSet = (DataSet)ClipboardData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            // Only the first table of the pasted DataSet is used.
            DataTable PastedDataTable = PastedDataSet.Tables[0];
            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        /// <summary>
        /// Inserts each pasted row as a new record and appends it to the grid. Rows that fail are
        /// skipped, and the errors of all rows are shown together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowsCount = 0;
            int i = 0;

            //Provjeravam da li je prazan kopirani objekat
            RowsCount = PastedDataTable.Rows.Count;
            if (RowsCount == 0)
            {
                return;
            }
            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            i = 0;
            OA_BusinessObject.PurchaseTypes PasteObject = new OA_BusinessObject.PurchaseTypes();
            // PasteErrors has the same columns as the error table and collects each row's errors.
            // Before each row the live error list is merged in and cleared, so each row starts
            // with no pending errors.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // The old row count is the index of the first appended row. A grid with 10 rows puts
            // the first pasted record at index 10, and the cursor moves there after the loop.
            int CurrentGridRowCount = dataTreeGridView1.SourceDataTable.Rows.Count;
            foreach (DataRow MyPastedDataRow in PastedDataTable.Rows)//petlja kroz rekorde
            {

                MyDORVOTRO_Interface.Progress(i);
                i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // DetectCodeAndParent
                if (!DetectCodeAndParent(MyPastedDataRow, true, PasteObject)) //insert = true
                {
                    continue;
                }

                // Sve ulazne vrijednosti se provjeravaju i proracunavaju
                if (!fillPropertiesFromImportRow(PastedDataTable, MyPastedDataRow, PasteObject))
                {
                    continue;
                }

                // pokusavamo da snimimo rekord
                if (PasteObject.Update())
                {
                    // The grid row is added with only the new ID, then filled from the view.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[PasteObject.IDFieldName] = PasteObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                }
                else
                {
                    continue;
                } 

            }
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentGridRowCount);
            MyDORVOTRO_Interface.ProgressFinish();

            // Collects the errors of the last row, then loads every collected error back into the
            // live list so one ShowErrorMessage call reports the whole paste.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Requires a non-empty ID cell and copies Name, trimmed, when that column exists. The row
        /// number in the message is the row's index plus one, so the third row (index 2) is
        /// reported as row 3.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.PurchaseTypes PasteObject)
        {

            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // Name - OPCIONO
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                PasteObject.Name = row["Name"].ToString().Trim();
            }

            // Fails when any error is pending in the database object, not only those logged here.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The grid's own copy and paste commands go through the same clipboard methods as the menu
        /// and toolbar.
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

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened for a multi-row delete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Drops the table, disposes the helpers, the business object and the grid, and runs
        /// garbage collection when EnableLaunchGCC is "1".
        /// </summary>
        private void FormPurchaseTypes_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            //Final cleaning
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyPurchaseTypes.Dispose();
            this.dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
