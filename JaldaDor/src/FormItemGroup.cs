/*
 * Shows item groups in a tree grid, either as an MDI child for maintaining them or as a picker
 * that hands chosen IDs back to the caller. A constructor stores the database and its connection,
 * builds the controls and runs Init. Init lays out the form for its mode, restores the saved
 * filter and sort, loads the list through ItemGroup.ListFillData and binds it to the grid. Insert
 * and update requests from the grid are cancelled and handled in FormItemGroupUpdate, deletes go
 * through ItemGroup.Delete, and changed rows are re-read one at a time by ID. An import turns each
 * file row into a saved ItemGroup and records a result per row. On closing, the filter and sort
 * are saved under the same keys Init reads, and GetItemGroupID reports SelectedIDs and whether OK
 * was used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor {
    /// <summary>
    /// TranslateMDIForm is the TranslateMDI member. Init calls it after the grid is bound, and the
    /// ResourceManager it returns is kept in LocRM, which the delete error path later reads.
    /// </summary>
    public class FormItemGroup : Form, TranslateMDI {

        #region > members

        /// <summary>
        /// Carries the comma-separated chosen IDs, and whether the form was closed through OK.
        /// </summary>
        public class GetItemGroupIDEventArgs : EventArgs {
            /// <summary>
            /// Both values are stored as given. pSelectedIDes is the comma-separated text built in
            /// buttonOK_Click, or the value passed to the form's constructor when OK was not used.
            /// </summary>
            public GetItemGroupIDEventArgs(string pSelectedIDes, bool pDialogResultClicked) {
                SelectedIDes = pSelectedIDes;
                DialogResultClicked = pDialogResultClicked;
            }
            /// <summary>
            /// Means nothing was chosen and OK was not clicked.
            /// </summary>
            public GetItemGroupIDEventArgs() : this("", false) { }

            /// <summary>
            /// Odd spelling kept as declared. It holds the same comma-separated text as the form's
            /// SelectedIDs at the moment of closing.
            /// </summary>
            public string SelectedIDes { get; set; }
            /// <summary>
            /// True only when buttonOK_Click reached its Close call after a non-empty selection.
            /// </summary>
            public bool DialogResultClicked { get; set; }
        }
        public delegate void GetItemGroupIDEventHandler(object sender, GetItemGroupIDEventArgs e);
        /// <summary>
        /// Raised once per close, from FormItemGroup_FormClosing through OnGetItemGroupID, after
        /// settings and grid style have been saved.
        /// </summary>
        public  event GetItemGroupIDEventHandler GetItemGroupID;
        /// <summary>
        /// With no handlers attached nothing is raised.
        /// </summary>
        protected virtual void OnGetItemGroupID(GetItemGroupIDEventArgs e) {
            if (GetItemGroupID != null) {
                GetItemGroupID(this, e);
            }
        }

        /// <summary>
        /// Passed unchanged as the last argument of SetDataSourse in Init.
        /// </summary>
        private string TaskMenuGUID = "9cc18385-bb7e-421d-9bd7-4f1cfbb3be1d";
        /// <summary>
        /// These headers map import columns to fields. The parent is named by "Parent Item Group"
        /// together with "Parent Code".
        /// </summary>
        private string ColumnNamesForImport= "OA_ItemGroupID,Name,Parent Item Group,CPV code,Parent Code";
        /// <summary>
        /// Filter in XML form. It is read from settings or the constructor, replaced in
        /// AfterConstructFilter, and saved on close in child mode.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Part of every settings key, so each database keeps its own filter and sort for this
        /// form.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Comes from the constructor, from settings in Init, or from AfterConstructSort. It is
        /// handed to the grid in SetDataSourse and saved in FormClosing.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML. Init and
        /// AfterConstructFilter keep it in step with FilterXML before any load.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Both helper objects live as long as the form and are disposed in
        /// FormItemGroup_FormClosed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private ResourceManager LocRM;
        /// <summary>
        /// Besides the connection, this object collects errors through ErrorAdd. ShowErrorMessage
        /// and ErrorsCount read that list, and ListImportData clears it after each failed row.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// The table the grid is first bound to. RefreshGrid replaces it, and the grid handlers
        /// pass the new one back through their event args.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Chooses which of the two connection fields below is filled. The other stays null.
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Shared by list loading, deleting, per-record sync and attachments, and is the source of
        /// IDFieldName and ViewName. It is disposed in FormClosed.
        /// </summary>
        private ItemGroup MyItemGroup = new ItemGroup();
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// False when the three-argument constructor is used. In the longer constructor it defaults
        /// to true.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Set only in buttonOK_Click, just before Close, so FormClosing can report it.
        /// </summary>
        private bool OKClicked;
        
        #endregion

        /// <summary>
        /// Decides the layout in Init, which settings keys are read and written, and whether
        /// KeyDown handles Escape and Enter.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Used as input and output. On Load it preselects rows, and after OK it holds the chosen
        /// IDs joined by commas.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// After OK it holds the ID of the last selected row. Otherwise it keeps its default of 0.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// This overload leaves ShowChooseButton false. Outside child mode the OK and Close buttons
        /// are hidden and Enter does not choose.
        /// </summary>
        public FormItemGroup(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface) {
            // This is read first because it decides which connection is copied below.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent has to run before Init, because Init resizes, hides and binds
            // the designer controls.
            InitializeComponent();
            // A failure in Init is logged as critical and the form is still created.
            try {
                Init();
            }
            catch (Exception ex) {
                // The exception text goes into the database error list, which FormItemGroup_Load
                // shows because ErrorsCount is then above 0.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// A call that passes only the first three arguments binds to the three-parameter
        /// constructor, not this one. So the true default of pShowChooseButton applies only when at
        /// least one optional argument is given.
        /// </summary>
        public FormItemGroup(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs="", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true) {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Stored unchanged here. Init copies it into FilterXML and replaces Filter with the
            // WHERE text derived from it.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            // Owner is checked during construction, so a caller that sets Owner afterwards does
            // not change ShowInTaskbar.
            if (Owner == null) {
                ShowInTaskbar = true;
            }
            else {
                ShowInTaskbar = false;
            }

            try {
                Init();
            }
            catch (Exception ex) {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Both constructors call this inside a try. The order is layout, grid features, filter and
        /// sort, data load, binding, translation, then cursor reset.
        /// </summary>
        void Init(){
            // As a child form the OK and Close buttons are hidden, the grid fills the form, and
            // the minimum size is dropped so the container can shrink it.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm){
                // Child mode uses Cursor.Current, which is reset at the end of Init. The other
                // mode uses Application.UseWaitCursor instead.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else{
                // UseWaitCursor plus DoEvents makes the wait cursor show before the data load
                // blocks the UI thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                // Outside child mode the form cannot be minimized.
                MinimizeBox = false;
                // The designer hides all three tool strips. Only this branch shows them, so in
                // child mode they stay hidden.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // The three tool strips are laid side by side using their fixed widths. With the
                // designer sizes, Tools starts at 0 + 156 = 156 and Miscellaneous at 156 + 322 =
                // 478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // The grid is placed just below the action strip. With the designer sizes it
                // starts at y = 0 + 25 = 25.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton) {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons the grid also takes their row. With the designer sizes
                    // this gives 389 - 0 - 25 + 24 - 2 = 386 instead of 362.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else {
                    // With the buttons kept, the grid stops two pixels above them: 389 - 0 - 25 -
                    // 2 = 362.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // The same full set of grid features is enabled in both modes.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableInsertChild = true;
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
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm){
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // Child mode restores both filter and sort under the key "<form name>/<DBName>".
                // The filter is stored as XML and turned into a WHERE clause here.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);   

            }
            else{
                // In picker mode the filter passed to the constructor is treated as filter XML. A
                // sort passed by the caller wins, and the sort saved under "<form
                // name>/Selection<DBName>" is used only when none was given.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") { SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true); }
            }

            // A failed load reports the error, but the grid is still bound to whatever the table
            // holds.
            if (!MyItemGroup.ListFillData(ActiveDatabase, ref DataTable,0, Filter, "", 0)) {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The same header list is used again by ListImportData and handed to the import result
            // window.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // The namespace of this type. The same value is passed to
            // BackTranslateDatatableColumns during import.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // FilterXML and SORT_String go to the grid along with this form's tool strips and
            // Tools menu, and are passed even in child mode, where those strips stay hidden.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyItemGroup.ViewName, this.Name,  MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation runs after binding, and it sets LocRM.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                Cursor.Current = Cursors.Default;
            }
            else {
                // This undoes the application-wide wait cursor set at the start of Init.
                Application.UseWaitCursor = false;
            }
            // This is called once more at the end, whether or not ListFillData failed.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        
        /// <summary>
        /// This reloads with the current Filter. The handlers that call it hand the new table back
        /// to the grid.
        /// </summary>
        void RefreshGrid() {
            // ListRefresh fills the table by ref. The grid handlers pass the new table back
            // through e.pDatatable. GC.Collect runs only when the database setting is "1".
            DataTable = null;
            // DataTable is set to null first, so the form no longer holds the old table when
            // GC.Collect runs.
            if (ActiveDatabase.EnableLaunchGCC == "1"){GC.Collect();}
            MyItemGroup.ListRefresh(ref DataTable,Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        public void TranslateMDIForm(){
            // The returned ResourceManager is kept, and BeforeStartDelete reads its BaseName.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        private void FormItemGroup_Load(object sender, EventArgs e){
            // Restores the form options that FormClosing saves with SaveFormOptionsInToUI under
            // the same form name.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);    
            // This shows errors gathered during construction, including an exception from Init
            // that the constructor logged.
            if (ActiveDatabase.ErrorsCount() > 0) {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Focus goes to the inner grid before the preselection.
            dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDs the caller passed in.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyItemGroup.IDFieldName);
        }
        /// <summary>
        /// Runs on every close path. The steps are settings, grid style, form options, then the
        /// event, so a subscriber runs after everything is saved.
        /// </summary>
        private void FormItemGroup_FormClosing(object sender, FormClosingEventArgs e) {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm){
                // These keys must match the ones read in Init. In picker mode only the sort is
                // kept, so a filter built there is not restored next time.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort",   this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            // Saves the style in both modes. A style that AfterSetStyle already saved is saved
            // again here.
            dataTreeGridView1.SaveGridStyle();
            // Counterpart of SetFormOptionsFromUI in FormItemGroup_Load.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // The event is raised on every close, including Close and Escape. DialogResultClicked
            // is true only after OK. Without OK, SelectedIDs still holds the value given to the
            // constructor.
            OnGetItemGroupID(new GetItemGroupIDEventArgs(SelectedIDs, OKClicked));
        }

        #region > Grid events

        /// <summary>
        /// The grid raises this after the user builds a filter. The data is reloaded at once and
        /// the new table is given back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            // FilterXML is kept so that FormClosing can save it in child mode.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The grid's own insert is cancelled, and the group is created in FormItemGroupUpdate
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e) {
            e.Cancel = true;
            // e.AddChild decides in CallFormUpdate whether the current row becomes the parent of
            // the new group.
            CallFormUpdate(0, e.AddChild);
        }
        /// <summary>
        /// The grid asks the form for fresh data. RefreshGrid reloads with the current Filter, and
        /// the table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            this.RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e) {
            // The progress bar starts only once, on the row flagged IsProgressStart. It is
            // finished in AfterEndDelete, or right away when a delete fails and the rest are
            // cancelled.
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // The ID is read from the source table at e.RowIndex. int.Parse throws if that cell
            // does not hold an integer.
            if (!MyItemGroup.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyItemGroup.IDFieldName].ToString()), ActiveDatabase, true)) {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                // LocRM must already be set, which TranslateMDIForm does at the end of Init.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // This step is taken for every row, including one whose delete failed.
            MyDORVOTRO_Interface.Progress(-1);
        }
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e) {
            // The grid's own edit is cancelled, and the current row is edited in
            // FormItemGroupUpdate.
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        /// <summary>
        /// Opens FormItemGroupUpdate as a modal dialog owned by this form. After OK it updates the
        /// grid's source table in place instead of reloading the whole list.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild){
            // Action 2 returns without opening the editor. Action 0 inserts and action 1 updates.
            if (pUpdateAction == 2){return;}
            // Column and row are captured before the dialog, so the cursor can be put back
            // afterwards.
            int newColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int newRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int intOA_ItemGroupID = 0;
            int ParentOA_ItemGroupID=0;
            // An update needs a current row. The ID is parsed from it, so CurrentRowIndex must
            // point at a real row.
            if (pUpdateAction > 0) intOA_ItemGroupID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemGroup.IDFieldName].ToString());
            // The parent is read from the current row when there is one. For a child insert it
            // is then replaced by the current row's own ID, so the new group is placed under the
            // selected one.
            if(newColumnIndex>=0 && dataTreeGridView1.CurrentRowIndex>=0)ParentOA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            // For example, if the current row has ID 7 and ParentID 3, a plain insert gets parent
            // 3 (a sibling) and a child insert gets parent 7.
            if (pUpdateAction == 0) {
                // A child insert reads the current row without the index check used above, so it
                // needs a current row.
                if(AddChild){ParentOA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemGroup.IDFieldName].ToString());}
            }
            // ParentOA_ItemGroupID is 0 when there is no current row, so the new group starts at
            // the top level.
            FormItemGroupUpdate pFormItemGroupUpdate = new FormItemGroupUpdate(pUpdateAction, intOA_ItemGroupID,ActiveDatabase, MyDORVOTRO_Interface,null,ParentOA_ItemGroupID);
            pFormItemGroupUpdate.Owner = this;
            if (pFormItemGroupUpdate.ShowDialog() == DialogResult.OK) {
                // For an insert, this is the ID the dialog created, and it is the one the row is
                // synced and searched by.
                intOA_ItemGroupID = pFormItemGroupUpdate.ID;
                if (pUpdateAction == 0) {
                    // A new group gets a bare row holding only its ID and parent ID.
                    // ListSynchronizeOneRecord then fills the remaining columns from the view.
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyItemGroup.IDFieldName] = pFormItemGroupUpdate.ID;
                    row["ParentID"] = pFormItemGroupUpdate.ParentID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }
                // Fills the row for this ID from the view MyItemGroup.ViewName. For an update, it
                // refreshes the existing row.
                MyItemGroup.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItemGroup.ViewName, MyItemGroup.IDFieldName, intOA_ItemGroupID);

                // The row is found again by ID because the sync can change its position. The
                // cursor goes back to the column it was on.
                newRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyItemGroup.IDFieldName, intOA_ItemGroupID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(newColumnIndex, newRowIndex);
                dataTreeGridView1.Focus();
            }
        }

            /// <summary>
            /// e.ReturnValue is either "-1" or a comma-separated list of group IDs. The work is
            /// marshalled through Invoke when the event comes from another thread.
            /// </summary>
            private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e) {
                // "-1" asks for a full reload instead of a per-record sync. The reload is
                // marshalled onto the grid's thread.
                if (e.ReturnValue.Trim() == "-1") {
                    if (dataTreeGridView1.InvokeRequired) { dataTreeGridView1.Invoke((MethodInvoker)(() => { dataTreeGridView1.RefreshGrid();})); }
                    return;
                }
                // A separate ItemGroup and a temporary table are used, so MyItemGroup and the
                // grid's table stay untouched until the sync.
                ItemGroup ForSyncronization = new ItemGroup();
                DataTable TMPDataTable = new DataTable();
                string SafeIDs = "";
                // Only parts that parse as integers go into the IN list. For example, "12,x, 7"
                // gives "12,7", since int.TryParse accepts the surrounding space.
                foreach (string ReturnID in e.ReturnValue.Split(',')) {
                    int ParsedID;
                    if (int.TryParse(ReturnID, out ParsedID)) { SafeIDs += (SafeIDs == "" ? "" : ",") + ParsedID; }
                }
                // All returned groups are read in one query. Each returned ID is then synced into
                // the grid's source table on the grid's thread.
                ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable,0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
		        // If ShowErrorMessage returns true, the handler stops here and no row is synced.
		        if  (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;
                // The sync loop uses the raw split parts, not the cleaned SafeIDs list.
                string[] ReturnValues = e.ReturnValue.Split(',');
                if (ReturnValues.Length == 0) {return;} 
                if (dataTreeGridView1.InvokeRequired) { dataTreeGridView1.Invoke((MethodInvoker)(() => {
                    DataTable dtSource= dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++) {
                        // Copies the record with this ID from TMPDataTable into the grid's source
                        // table, which is passed by ref.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dtSource, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    // Repaints the grid after every returned ID has been synced.
                    dataTreeGridView1.Refresh();
                })); }
            }
        #endregion < Grid events >
        /// <summary>
        /// Also called from FormItemGroup_KeyDown with null arguments. Neither sender nor e is
        /// used.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e){
            // SelectedIDs is cleared before the selection check, so an attempt with nothing
            // selected leaves it empty. IDs are joined in selection order. For example, rows with
            // IDs 4 and 9 give "4,9", and SelectedID ends as 9, the last one.
            SelectedIDs = "";
            int[] selectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (selectedIndexes != null && selectedIndexes.Length > 0) {
                for (int i = 0; i < selectedIndexes.Length; i++) {
					if (SelectedIDs != "") {SelectedIDs += ",";}
					SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[selectedIndexes[i]][MyItemGroup.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[selectedIndexes[i]][MyItemGroup.IDFieldName].ToString());
                }
            }
            // With nothing selected the grid signals and the form stays open. OKClicked stays
            // false.
            if (selectedIndexes == null || selectedIndexes.Length == 0) {dataTreeGridView1.AlarmIsReaqired();return;}
            // OKClicked is set before Close, because Close raises FormClosing, which reads it.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closing here reports OKClicked as false unless OK already succeeded.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e){this.Close();}
        #region > Tool strip events

        /// <summary>
        /// Each menu item and its tool strip button call the same grid method.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e) {dataTreeGridView1.InsertNewRecord();}
        private void updateToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.StartEditing(); }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.DeleteMarkedRecords(); }
        private void printToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowPrintPreview(); }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormFind(); }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormSort(); }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormFilter(); }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormStyle(); }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormExport(""); }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.RefreshGrid(); }
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e) {dataTreeGridView1.InsertNewRecord();}
        private void toolStripButtonUpdate_Click(object sender, EventArgs e) {dataTreeGridView1.StartEditing();}
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e) { dataTreeGridView1.DeleteMarkedRecords(); }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e) { dataTreeGridView1.ShowPrintPreview(); }
        private void toolStripButtonFined_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormFind(); }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e) { dataTreeGridView1.ShowFormSort(); }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e) { dataTreeGridView1.ShowFormFilter(); }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e) { dataTreeGridView1.ShowFormStyle(); }
        private void toolStripButtonExport_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormExport(""); }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e) { dataTreeGridView1.RefreshGrid(); }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e) { dataTreeGridView1.ShowRecordLog(); }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowRecordLog(); }
        /// <summary>
        /// Both import entries call ShowFormImport with the same arguments.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormImport("", true, true, true, true); }
        private void importToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.ShowFormImport("", true, true, true, true); }

        #endregion 

        private void FormItemGroup_KeyDown(object sender, KeyEventArgs e) {
            // Keys are handled only outside child mode. KeyPreview is set in the designer, so the
            // form sees Escape and Enter before the grid does. Enter chooses only when the choose
            // button is shown.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            // Escape goes through Close, so FormClosing saves settings and raises GetItemGroupID
            // as usual.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { Close();}
            // Same path as clicking Choose, including the warning when nothing is selected.
            if (e.KeyCode == Keys.Return &&  ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); }

        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e) {
            // The sort is only stored here, for saving when the form closes.
            SORT_String = e.SortResult;
        }
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e) {
            // A newly created style is saved at once. Other style changes are saved in
            // FormClosing.
            if (e.IsStyleNew) { dataTreeGridView1.SaveGridStyle(); }
        }

        /// <summary>
        /// The menu item and the button both go through ShowFormOptions.
        /// </summary>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e) { ShowFormOptions();}
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e) { ShowFormOptions(); }
        private void ShowFormOptions() { dataTreeGridView1.ShowFormOptions(); }
 
        #region > DataTreeGridView events    

		/// <summary>
		/// The file is read into a table, and each row is applied to the database through
		/// ListImportData. The saved groups are read back and merged into the grid, and a result
		/// window is shown.
		/// </summary>
		private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();
            ImportData pImportData = new ImportData();
            ItemGroup pItemGroup = new ItemGroup();
            bool ImportOK = true;
            bool ListIsSucceeded = true;
            // Reads the file of type e.ImportType into ImportedResultsDataTable. On failure,
            // pImportData.ErrorDescription holds the text shown below.
            ImportOK = pImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);
            
            // Rows are only processed once the file has been read successfully.
            if (ImportOK) {ListIsSucceeded = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, pItemGroup);}
            
            Cursor.Current = Cursors.Default;
            // If the file cannot be read, the error is shown and the grid is left untouched.
            if (!ImportOK) {MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", pImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO"); return;}
            // Only a failed column check lands here. Failures of single rows are written into the
            // rows instead.
            if (!ListIsSucceeded) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }

            // The IDs come from the result table together with its OA_ImportSucceeded column,
            // which ListImportData adds. The matching groups are then read fresh with pItemGroup.
            DataTable QueriRez = pItemGroup.GetDataTable(ActiveDatabase, 0, pItemGroup.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, pItemGroup.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // The result window is shown modeless and owned by the parent form, so it stays open
            // next to the grid.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(QueriRez, ref dataTreeGridView1, pItemGroup.IDFieldName)) {
                FormFormImportResult FImportRez = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyItemGroup.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FImportRez.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FImportRez.Show();
                // The empty catch covers an empty result, where Rows[0] does not exist.
                try {
                    // Moves the grid's current row to the first group that was read back.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, pItemGroup.IDFieldName, QueriRez.Rows[0][pItemGroup.IDFieldName].ToString(), -1, true, false);
                }
                catch {}
            }
        }
        /// <summary>
        /// Processes rows one at a time, each with its own steps and its own result. A false return
        /// comes only from the column check, and each row's outcome is written to its result
        /// columns.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, ItemGroup ImportObject) {
            // Translated column headers are turned back into the internal names of
            // ColumnNamesForImport before any column is looked up.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            if(!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) {return false;}
            // An empty file counts as success, and the result columns are not added.
            int RowCount = ImportedDataTable.Rows.Count;
            if (RowCount == 0) { return true; }

            // The progress bar runs over the row count and is finished after the loop.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool OverAll = true;
            int i = 0;
            // The result columns are added only after the column check passes and rows exist. The
            // result window and the ConcatenateIDs call in the import handler read them.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            // One ItemGroup instance, ImportObject, is reused for every row.
            foreach(DataRow row in ImportedDataTable.Rows) {
                // Starts as false, so any row that does not reach the success branch keeps false.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);i++;

                // Order matters: DetectCodeAndParent first creates or loads the group and sets its
                // parent, then the row's values are applied, and Update runs only if both
                // succeeded. The saved ID is written back into the row so the grid can later be
                // synced by ID.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update()) {
                    // For an insert this writes the new ID into the row. The import handler and
                    // the result window find the record by this ID.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else {
                    // The last entry in the database error table is copied into the row, then the
                    // table is cleared. Without the clear, fillPropertiesFromImportRow would see
                    // ErrorsCount() above 0 for every later row and fail them all.
                    int LastErrorRowIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorRowIndex > -1) {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorRowIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorRowIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorRowIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return OverAll;
        }
        /// <summary>
        /// Prepares ImportObject for one row. Insert mode calls AddNew with the parent's name and
        /// code. Update mode loads the group by the row's ID and, when both parent columns exist,
        /// resolves the new parent.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ItemGroup ImportObject) {
            if (InsertImportedRecords) {
                // In insert mode a new group is created under the parent given by name and code.
                // The ID column is still required by fillPropertiesFromImportRow.
                if (!ImportObject.AddNew(ActiveDatabase, MyDORVOTRO_Tools.GetStringValue(row["Parent Item Group"].ToString().Trim()), MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString().Trim()))){
                    return false;}
            }
            else {
                // A row whose ID does not load fails here, and whatever error Get recorded is
                // copied into the row.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) { return false; }
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Item Group") && MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Code")) {
                    // When both parent columns are present, the parent is reset to 0 first. A row
                    // with both parent cells blank therefore moves the group to the top level
                    // rather than keeping its old parent.
                    ImportObject.ItemGroupParentID = 0;
                    if (row["Parent Item Group"].ToString().Trim() != "" || row["Parent Code"].ToString().Trim() != "") {
                        // The parent is looked up by both Name and Code. Single quotes in either
                        // value are doubled before they go into the WHERE text.
                        string IDOA_ItemGroupParentStr = MyDORVOTRO_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName,
                                                                                       "WHERE [Name]=N'" + row["Parent Item Group"].ToString().Replace("'", "''") + "' AND [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString()).Replace("'", "''") + "'",
                                                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        // A result of 0 or less means no parent matched.
                        if (MyDORVOTRO_Tools.GetIntValue(IDOA_ItemGroupParentStr) > 0) {
                            ImportObject.ItemGroupParentID = MyDORVOTRO_Tools.GetIntValue(IDOA_ItemGroupParentStr);
                        }
                        else {
                            // Error 51001 names the parent values and the table. Returning false
                            // makes ListImportData copy this error into the row.
                            ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + row["Parent Item Group"].ToString().Trim() + "],[" + MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString().Trim()) + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]", "",
                                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DetectCodeAndParent", "JaldaDor", 0);
                            return false;
                        }
                    }                    
                }
            }
            return true;
        }
        /// <summary>
        /// A file passes if it has the ID column. The other names in ColumnNamesForImport are not
        /// required here.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, ItemGroup ImportObject) {
            for (int i = 0; i < ColumnNamesForImport.Length; i++) {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName)) {
                    // Error 51003 names the missing ID column. ListImportData then returns false
                    // before any row is touched.
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error,
                                               Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, ItemGroup ImportObject) {
            // An empty ID cell fails the row in both insert and update mode. The row number in the
            // message counts from 1.
            if (row[ImportObject.IDFieldName].ToString() == "") {
                ActiveDatabase.ErrorAdd(00, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                           ErrorTypeENUM.ErrorType_Error,
                                           Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Name and CPV code are optional columns. Name is trimmed, and the CPV code is copied
            // as it stands.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name")) {ImportObject.Name = row["Name"].ToString().Trim();}
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "CPV code")) {ImportObject.ItemCPVCode = row["CPV code"].ToString();}

            // Any error added by the earlier steps for this row, not only the ones here, fails the
            // row.
            if (ActiveDatabase.ErrorsCount() > 0) {return false;}
            return true;
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e) {
        }
        /// <summary>
        /// Finishes the progress bar that BeforeStartDelete started on the first row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e) {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        #endregion

        /// <summary>
        /// The menu item and the button both copy the marked records.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {dataTreeGridView1.CopyMarkedRecords();}
        private void toolStripButtonCopy_Click(object sender, EventArgs e) { dataTreeGridView1.CopyMarkedRecords(); }

        private void FormItemGroup_FormClosed(object sender, FormClosedEventArgs e) {
            // The helpers and the grid are disposed here, so the form cannot be shown again after
            // closing.
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyItemGroup.Dispose();
            dataTreeGridView1.Dispose();
            // Same GC rule as in RefreshGrid.
            if (ActiveDatabase.EnableLaunchGCC == "1") {GC.Collect();}
        }

        /// <summary>
        /// Passing true asks the grid for a child insert. The same call is made from the button
        /// below.
        /// </summary>
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e) { dataTreeGridView1.InsertNewRecord(true); }
        private void toolStripButtonAddChild_Click(object sender, EventArgs e) { dataTreeGridView1.InsertNewRecord(true); }
        /// <summary>
        /// The button, the menu item and the grid event all open the same attachment dialog.
        /// </summary>
        private void toolStripButtonAttach_Click(object sender, EventArgs e) { ShowAttach();        }
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e) { ShowAttach();        }
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e) { ShowAttach();        }
        private void ShowAttach() {
            int intOA_ItemGroupID = 0;
            // With no current row there is no group to attach documents to.
            if(dataTreeGridView1.CurrentRowIndex == -1) return;
            // The group ID is parsed from the current row. int.Parse throws if the cell is not an
            // integer.
            intOA_ItemGroupID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemGroup.IDFieldName].ToString());
            // Opened as a modal dialog with the group ID as the last argument. The other numeric
            // arguments are passed as 0.
            FormBinaryDocuments pFromBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog,ActiveDatabase, MyDORVOTRO_Interface, 0, 0, 0, false, 0, 0, 0, intOA_ItemGroupID);
            pFromBinaryDocuments.ShowDialog();
            // The row is re-read from the view after the dialog closes.
            MyItemGroup.ListSynchronizeOneRecord(ActiveDatabase,dataTreeGridView1.SourceDataTable,MyItemGroup.ViewName,MyItemGroup.IDFieldName,intOA_ItemGroupID);

        }

        #region > Designer

        private System.ComponentModel.IContainer components = null;
        private DataTreeGridView dataTreeGridView1;
        private Button buttonClose;
        private Button buttonOK;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripButton toolStripButtonImport;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;

        /// <summary>
        /// Disposes the designer container. The grid and the helper objects are disposed separately
        /// in FormItemGroup_FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the event handlers. The sizes set here feed Init's layout
        /// math: toolStripAction is 156 by 25, toolStripTools is 322 wide, and buttonOK sits at y
        /// 389 with height 24. All three tool strips and the menu strip start hidden. KeyPreview is
        /// on so KeyDown sees keys first, and MinimumSize is 500 by 452, which Init clears in child
        /// mode.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormItemGroup));
            this.dataTreeGridView1 = new DataTreeGridView();
            this.buttonClose = new Button();
            this.buttonOK = new Button();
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
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripButtonImport = new ToolStripButton();
            this.toolStripButtonRecordLog = new ToolStripButton();
            this.toolStripButtonAttach = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripButtonFormOptions = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.toolStripMiscellaneous = new ToolStrip();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 2);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(478, 384);
            this.dataTreeGridView1.TabIndex = 20;
            this.dataTreeGridView1.BeforeInsert += new BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeShowAttach += new BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.AfterSetStyle += new AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(389, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 19;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Image = Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(287, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 21;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Insert;
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new EventHandler(this.addChildToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator4,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.T;
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.AttachtoolStripMenuItem.Click += new EventHandler(this.AttachtoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.X;
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = DockStyle.None;
            this.toolStripAction.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 22;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonAddChild.Click += new EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonSort,
            this.toolStripButtonFilter,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(107, 2);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 23;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.Click += new EventHandler(this.toolStripButtonAttach_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 2);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 24;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // FormItemGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormItemGroup";
            this.Text = "Item groups";
            this.FormClosing += new FormClosingEventHandler(this.FormItemGroup_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormItemGroup_FormClosed);
            this.Load += new EventHandler(this.FormItemGroup_Load);
            this.KeyDown += new KeyEventHandler(this.FormItemGroup_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
