/*
 * Shows cost units in a tree grid, either docked as an MDI child or as a dialog that returns the
 * rows picked with Choose. The constructors store the database and its connection, then Init lays
 * out the controls for the show mode, takes filter and sort from saved settings or from the
 * caller, loads DataTable through MyCostUnit and binds it to the grid. The grid's events call back
 * into the form: insert and update open FormCostUnitUpdate, filter and refresh reload DataTable,
 * and import and paste build records through DetectCodeAndParent and fillPropertiesFromImportRow.
 * Errors collect in ActiveDatabase and are reported through ShowErrorMessage. Closing saves
 * settings and raises GetCostUnitID.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormCostUnit : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing through OnGetCostUnitID on every close, whether by Choose,
        /// Close, Escape or the window frame, so subscribers must check the OK flag in the event
        /// args before using the IDs.
        /// </summary>
        public event GetCostUnitIDEventHandler GetCostUnitID;              
        /// <summary>
        /// Comma-separated IDs. On entry they mark the rows preselected in Load. After Choose the
        /// list is rebuilt from the selected rows, for example "4,9" for rows with IDs 4 and 9.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Passed unchanged as the last argument of SetDataSourse.
        /// </summary>
        private string TaskMenuGUID = "74738995-f266-4713-bc59-18bfaae583cf";
        /// <summary>
        /// Given to the grid for import, to back-translation of imported headers and to the import
        /// result form. CheckImportDataTableColumns requires the ID column, Name, Parent Cost Unit
        /// and Parent Code. Comment and Code are read only when present.
        /// </summary>
        private string ColumnNamesForImport = "OA_CostUnitID,Name,Comment,Parent Cost Unit,Code,Parent Code";

        /// <summary>
        /// Part of every settings key, so the saved filter and sort are kept separately for each
        /// database.
        /// </summary>
        private string DBName; 
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Filled by TranslateMDIForm. BeforeStartDelete reads its BaseName, so translation must
        /// have run before any delete.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which one of the two connection fields below is copied from ActiveDatabase; the
        /// other stays null.
        /// </summary>
        private bool isDBCompactEdition; 
        
        /// <summary>
        /// Shared with the tool objects for settings, translation, progress reporting and error
        /// display.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Only the full constructor sets this. The short constructor leaves it false, so in dialog
        /// mode that form hides Choose and Close and ignores Enter.
        /// </summary>
        private Boolean ShowChooseButton;
        /// <summary>
        /// MDIChildForm versus any other mode decides the layout, the wait-cursor style, where
        /// filter and sort are read from and saved to, and whether Escape and Enter are handled.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Set inside the Choose loop, so with several rows selected it ends up holding the ID of
        /// the last selected row.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Becomes true only when Choose finds at least one selected row; FormClosing passes it to
        /// GetCostUnitID.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// Filter definition as XML, kept for the grid and for the settings store.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort expression from the caller, the settings or the grid's sort dialog; RefreshGrid and
        /// CopyToClipboard both use it.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML. The two fields must change
        /// together, as AfterConstructFilter does, or reloads use a stale condition.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// These helpers are created with the form and disposed in FormClosed.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Source of IDFieldName and ViewName, which nearly every handler uses to find rows and to
        /// reload them.
        /// </summary>
        private OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();

        /// <summary>
        /// Rows loaded by ListFillData and handed to the grid. RefreshGrid replaces it by
        /// reference, and the filter and refresh handlers return it through e.pDatatable.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();

        #region Form_Init()
        /// <summary>
        /// Short constructor for callers with no selection, filter or sort. An exception from Init
        /// is logged into ActiveDatabase's error list instead of being thrown, so the form is still
        /// created and shows whatever Init got done.
        /// </summary>
        public FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;            
            this.DBName = pActiveDatabase.DatabaseName;
            if (this.isDBCompactEdition)
            { this.DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { this.DBConnection = pActiveDatabase.DBConnection; }
           
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, which changes the controls created here.
            InitializeComponent();
            try
            { Init(); }
            catch (Exception ex)
            { this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// The full constructor. In dialog mode pFilter_String must be filter XML, because Init
        /// converts it to a WHERE clause; in MDI mode the passed filter and sort are replaced by
        /// the saved settings. pSelectedIDs is applied in Load, and Init errors are logged as in
        /// the short constructor.
        /// </summary>
        public FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", Boolean pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;                                   
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            
            this.ShowChooseButton = pShowChooseButton;
            if (this.isDBCompactEdition)
            { this.DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { this.DBConnection = pActiveDatabase.DBConnection; }
            
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Owner is read right after InitializeComponent; the form shows in the taskbar only
            // when it has no owner.
            if (this.Owner == null)
            { ShowInTaskbar = true; }
            else
            { ShowInTaskbar = false; }
            
            try
            { Init(); }
            catch (Exception ex)
            { this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }                        
        }
        /// <summary>
        /// Runs in order: layout for the show mode, grid feature flags, the choice of filter and
        /// sort, data load, grid binding, translation, cursor reset and a last error report.
        /// SetDataSourse needs FilterXML and SORT_String settled, so that step must stay before
        /// binding.
        /// </summary>
        private void Init()
        {
            //--------------
            // Init
            //--------------
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode uses a local wait cursor, while dialog mode sets the application-wide
                // wait cursor and calls DoEvents so it is shown before the load. The end of Init
                // undoes whichever one was set.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // As an MDI child the designer's minimum size (500x452) is dropped, both buttons
                // are hidden and the grid fills the client area.
                this.MinimumSize = new System.Drawing.Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                //But on a globally level
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                // In dialog mode the three toolstrips hidden in the designer are shown, with
                // AutoSize off, and placed side by side along the top.
                this.MinimizeBox = false;

                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;

                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // Each strip starts where the previous one ends. With the designer widths, Action
                // at X 3 and width 156 puts Tools at X 159, and Tools' width of 322 puts
                // Miscellaneous at X 481.
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                          // The grid starts under the Action strip, at Y 2 + 25 = 27 with the
                          // designer values.
                          this.dataTreeGridView1.Location = new System.Drawing.Point(0,this.toolStripAction.Location.Y + this.toolStripAction.Height);
                         
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without buttons the grid also takes the button row by adding OK's height.
                    // For example, with OK at Y 389 and height 24 and the Action strip at Y 2 and
                    // height 25, the height is 389 - 2 - 25 + 24 - 2 = 384, against 360 when the
                    // buttons stay.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }

            //--------------
            //Grid configuration
            //--------------
            this.dataTreeGridView1.EnableInsert = true;
            // Insert and update are enabled, but BeforeInsert and BeforeUpdate cancel the grid's
            // own editing and open FormCostUnitUpdate instead.
            this.dataTreeGridView1.EnableInsertChild = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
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
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;           

            //--------------
            // Find filter && sort values
            //--------------
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // As an MDI child both filter and sort are restored from settings keyed by form
                // name and database, for example "FormCostUnit/Main" for database Main. Any filter
                // or sort passed to the constructor is overwritten.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                //Current Filter saved to disk
                this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                { this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML); }

                //Sort order saved to disk
                this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
            }
            else
            {
                //Current Filter passed to form
                this.FilterXML = this.Filter;
                // In dialog mode the caller's filter is treated as XML and converted. The saved
                // sort under the "/Selection" key, for example "FormCostUnit/SelectionMain", is
                // used only when the caller passed no sort.
                this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

                //No selection from out
                if (this.SORT_String == "")
                {
                    //Sort order saved to disk
                    this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface, true);
                }             
            }                        

            //--------------
            //Load data
            //--------------
            if (!this.MyCostUnit.ListFillData(this.ActiveDatabase, ref this.DataTable, 0, this.Filter, "", 0))
            {
                // A failed load is reported, but Init carries on and binds whatever DataTable
                // holds. The load passes an empty sort, so SORT_String reaches the grid only
                // through SetDataSourse.
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
         
            //--------------
            //Fill grid
            //--------------
            this.dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
            // The namespace, "JaldaDor", is passed to the grid as the name used for translation.
            // It and ColumnNamesForImport are set before binding.
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives the data, the filter XML, the sort, the three toolstrips, the
            // Tools menu item and the menu identifier in a single call.
            this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyCostUnit.ViewName, this.Name, this.MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
            //--------------
            //Translate text
            //--------------
            this.TranslateMDIForm();           

            // Undoes whichever wait cursor the mode set at the top of Init.
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            { System.Windows.Forms.Cursor.Current = Cursors.Default; }
            else
            { System.Windows.Forms.Application.UseWaitCursor = false; }

            // Passes the errors collected in ActiveDatabase during Init to ShowErrorMessage once
            // more after binding.
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion
        
        #region Form_Actions
        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. The field is set to null
        /// first and refilled through ListRefresh by reference. The optional GC.Collect runs only
        /// when EnableLaunchGCC is the string "1". Callers read this.DataTable only after this
        /// returns.
        /// </summary>
        private void RefreshGrid()
        {
            //--------------
            //Pre zníženie záťaže .NET pamäti pred obnovovaním
            //--------------
            DataTable = null;

            //--------------
            //Force garbage collector
            //--------------
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            { System.GC.Collect(); }

            //--------------
            //Reload data
            //--------------
            this.MyCostUnit.ListRefresh(ref this.DataTable, this.Filter, this.SORT_String);
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Part of VELVETRO.TranslateMDI. It stores the returned resource manager in LocRM, which
        /// the delete handler depends on.
        /// </summary>
        public void TranslateMDIForm()
        {
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface);                                    
        }
        /// <summary>
        /// Raises GetCostUnitID only when something has subscribed.
        /// </summary>
        protected virtual void OnGetCostUnitID(GetCostUnitIDEventArgs e)
        {
            if (this.GetCostUnitID != null)
                this.GetCostUnitID(this, e);
        }
        #endregion

        #region Form_Events
        /// <summary>
        /// Runs after Init, so the grid already holds data when the tree is focused and the rows
        /// whose IDs are in SelectedIDs are selected through IDFieldName. Saved form options are
        /// applied first, and any errors already recorded are shown.
        /// </summary>
        private void FormCostUnit_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);
            if (this.ActiveDatabase.ErrorsCount() > 0)
            { this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }

            //-------------------
            //Mark selected items
            //------------------- 
            this.dataTreeGridView1.treeGridView1.Select();
            this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyCostUnit.IDFieldName);            
        }
        /// <summary>
        /// In MDI mode both filter and sort are saved under the per-database key. In dialog mode
        /// only the sort is saved under the "/Selection" key, because the caller supplies the
        /// filter. The grid style and form options are then saved, and GetCostUnitID is raised last
        /// with the final SelectedIDs and OKClicked.
        /// </summary>
        private void FormCostUnit_FormClosing(object sender, FormClosingEventArgs e)
        {
            //--------------
            //Filter & Sort save to disk (only if program mode)
            //--------------
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
                this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            }
            else
            { this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface); }

            //--------------
            //Save grid style
            //--------------
            this.dataTreeGridView1.SaveGridStyle();

            //--------------
            //Save form options from UI
            //--------------
            this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);

            //--------------
            //Call of an event back
            //--------------
            this.OnGetCostUnitID(new GetCostUnitIDEventArgs(this.SelectedIDs, OKClicked));
        }
        /// <summary>
        /// Filter and its WHERE clause are updated before RefreshGrid, because the reload reads
        /// Filter. The new table is handed back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {            
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            this.FilterXML = e.FilterXML;
            this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);

            this.RefreshGrid();
            e.pDatatable = this.DataTable;
            
            System.Windows.Forms.Cursor.Current = Cursors.Default;                                              
        }
        /// <summary>
        /// The grid's own insert is cancelled. Action 0 opens the edit dialog for a new record, and
        /// AddChild decides whether it goes under the current row or next to it.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {                                                             
            e.Cancel = true;
            this.CallFormUpdate(0, e.AddChild);
        }
        /// <summary>
        /// Reloads the data and hands the new table back to the grid, with a wait cursor during the
        /// reload.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = this.DataTable;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The grid's inline edit is cancelled, and the current record opens in the edit dialog
        /// with action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
        /// <summary>
        /// Also called from Enter with null arguments. SelectedIDs is cleared first, so when
        /// nothing is selected it stays empty, the grid's alarm is shown and the form remains open
        /// with OKClicked false.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.SelectedIDs = "";

            int[] SelectedRows = this.dataTreeGridView1.GetSelectedRowIndexes();

            if ((SelectedRows != null) && (SelectedRows.Length > 0))
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    if (this.SelectedIDs != "")
                    { this.SelectedIDs = this.SelectedIDs + ","; }
                    // The indexes from GetSelectedRowIndexes are used directly as row indexes into
                    // SourceDataTable, and a comma is added only between items.
                    this.SelectedIDs = this.SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][this.MyCostUnit.IDFieldName].ToString();

                    this.SelectedID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][this.MyCostUnit.IDFieldName].ToString());
                }
            }

            //Message if nothing selected
            if ((SelectedRows == null) || (SelectedRows.Length == 0))
            {
                //Alarm text is no selected
                this.dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Set before Close so that FormClosing reports the confirmed choice.
            this.OKClicked = true;

            // Lets a caller using ShowDialog see OK as the result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Action 0 inserts, 1 updates and 2 returns at once. For example, with current row ID 5
        /// and ParentID 2: add gives ParentID 2, a sibling; add child gives ParentID 5; update
        /// edits ID 5. On OK the row is added or resynchronized by ID and the cursor returns to it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) //ViewOnly
            {
                return;
            }
            
            int ColIndex = this.dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = this.dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            int ParentID = 0;
            // Update and add child read the current row, so they need CurrentRowIndex to point at
            // a row; the designer starts it at -1.
            if (pUpdateAction > 0)
            { ID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyCostUnit.IDFieldName].ToString()); }
            // ParentID is read only when a cell is current; otherwise it stays 0, so adding into
            // an empty grid creates a root record.
            if (ColIndex >= 0 && this.dataTreeGridView1.CurrentRowIndex >= 0)
            { ParentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString()); }

            if (pUpdateAction == 0)
            {
                if (AddChild)
                {
                    ParentID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyCostUnit.IDFieldName].ToString());
                }
            }

            // The dialog is owned by this form and shown modally; the grid changes only when it
            // returns OK.
            var MyForm = new FormCostUnitUpdate(pUpdateAction, ID, ParentID, this.ActiveDatabase, this.MyDORVOTRO_Interface);
            MyForm.Owner = this;

            if (MyForm.ShowDialog() == DialogResult.OK)
            {
                ID = MyForm.ID;
                if (pUpdateAction == 0)
                {
                    // A new row gets just the ID and ParentID. ListSynchronizeOneRecord then fills
                    // the remaining columns from the view by ID.
                    System.Data.DataRow newRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[this.MyCostUnit.IDFieldName] = MyForm.ID;
                    newRow["ParentID"] = MyForm.ParentID;
                    this.dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                }

                this.MyCostUnit.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyCostUnit.ViewName, this.MyCostUnit.IDFieldName, ID);

                // The row is looked up by the ID text, because its position after synchronization
                // may differ. The cursor goes back to the column that was current before the
                // dialog opened.
                int RowPosition = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyCostUnit.IDFieldName, ID.ToString(), 0, false, false);
                this.dataTreeGridView1.SetCursor(ColIndex, RowPosition);

                this.dataTreeGridView1.Focus();
            }
         }

        #region dataTreeGridView1_Popup_events
        /// <summary>
        /// Each popup menu item and each matching toolbar button call the same grid method, so
        /// every command has two entry points.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord(true);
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
            this.dataTreeGridView1.ShowFormExport();
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport();
        }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord(true);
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
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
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
            this.dataTreeGridView1.ShowFormExport();
        }

        #endregion
        /// <summary>
        /// Each call deletes the record of e.RowIndex from the database. When IsProgressStart is
        /// set, progress starts with the number of rows to delete. A failed delete closes the
        /// progress, cancels the grid's delete and reports the errors using LocRM. Progress(-1)
        /// runs on both paths, and AfterEndDelete closes the progress otherwise.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            { this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length); } 

            if (!this.MyCostUnit.Delete(Int32.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][this.MyCostUnit.IDFieldName].ToString()), this.ActiveDatabase, true))
            {
                this.MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
            }

            this.MyDORVOTRO_Interface.Progress(-1);
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormImport();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// The file is read into a results table using the grid's import type and path. A read
        /// failure shows the reader's own error text, and a save failure shows the database errors.
        /// Otherwise the imported records are fetched by ID, the grid is synchronized, the result
        /// form is shown without blocking, and the cursor moves to the first imported row.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            //Load File
            System.Data.DataTable ImportedResultsDataTable = new System.Data.DataTable();

            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();

            OA_BusinessObject.CostUnit ImportObject = new OA_BusinessObject.CostUnit();

            // Kept apart: isSucceded covers reading the file and ImportResult covers saving the
            // rows, and each has its own error report.
            bool isSucceded = true;
            bool ImportResult = true;

            isSucceded = MyImportData.ImportDataTable(this.MyDORVOTRO_Interface, ref ImportedResultsDataTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName);

            if (isSucceded)
            {
                ImportResult = this.ListImportData(this.ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            //XML file is not valid (cannot be imported)           
            if (!isSucceded)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            //Error is not visualised
            if (!ImportResult)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Synchronize datatable
            System.Data.DataTable ImportedDataTable = ImportObject.GetDataTable(this.ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "");

            //Synchronize grid with imported datatable
            if (this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDataTable, ref this.dataTreeGridView1, ImportObject.IDFieldName))
            {

                VELVETRO.FormFormImportResult MyForm = new VELVETRO.FormFormImportResult(ImportedResultsDataTable, this.MyDORVOTRO_Interface, this.dataTreeGridView1, this.MyCostUnit.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "");
                MyForm.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
                MyForm.Show();

                // When the fetched table is empty, Rows[0] throws and the jump is skipped.
                try //to go to the place of multiline records
                { this.dataTreeGridView1.CurrentRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ImportedDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false); }
                catch { }
            }
        }
        /// <summary>
        /// Headers are translated back to internal names before the column check. An empty file
        /// returns true without progress. Each row is marked as failed first, and it is marked as
        /// succeeded with its new ID written back only when DetectCodeAndParent,
        /// fillPropertiesFromImportRow and Update all pass, in that short-circuit order. Failures
        /// of single rows are stored in the row, not in the return value.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.CostUnit ImportObject)
        {
            //BackTranslate column names
            this.MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport, this.MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            //First check importdataset columns. If no problem then proceed with import
            if (!this.CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int RecordsForProcessing = ImportedDataTable.Rows.Count;

            if (RecordsForProcessing == 0)
            {
                return true;
            }

            this.MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ImportResult = true;
            int RowsCounter = 0;

            //Save info about import

            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            // These result columns are added after validation. The import handler reads
            // OA_ImportSucceeded when it builds the ID list, and the result form receives the
            // whole table.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (System.Data.DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                this.MyDORVOTRO_Interface.Progress(RowsCounter);
                RowsCounter++;

                //Detect cost unit and parent, fill properties based on value of opened table (only if exists) and save
                if (this.DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && this.fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the most recent error is copied into the row. Clearing the error table
                    // is required, because fillPropertiesFromImportRow fails whenever any error is
                    // present, so one leftover error would fail every following row.
                    int LastErrorIndex = this.ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = this.ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = this.ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = this.ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);
                        this.ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            this.MyDORVOTRO_Interface.ProgressFinish();

            return ImportResult;
        }
        /// <summary>
        /// In insert mode AddNew receives the trimmed parent name and code. In update mode the
        /// record is loaded by ID, its parent is reset to root, and when either parent cell is
        /// non-blank a record whose Name and Code both match is looked up. For example, "Sales"
        /// with a blank code matches only Name 'Sales' AND Code ''. No match logs error 51001.
        /// </summary>
        private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, OA_BusinessObject.CostUnit ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(MyDORVOTRO_Tools.GetStringValue(row["Parent Cost Unit"].ToString().Trim()), this.ActiveDatabase, MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString().Trim())))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), this.ActiveDatabase, true))
                {
                    return false;
                }

                    if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Cost Unit") && MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Code"))
                    {
                        ImportObject.CostUnitParentID = 0;
                        if ((row["Parent Cost Unit"].ToString().Trim() != "") || (row["Parent Code"].ToString().Trim() != ""))
                        {
                            // Single quotes in the cells are doubled before they are placed in the
                            // WHERE text.
                            string GetValueResult = MyDORVOTRO_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName, "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(row["Parent Cost Unit"].ToString()).Replace("'", "''") + "' AND [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString()).Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                            if (MyDORVOTRO_Tools.GetIntValue(GetValueResult) > 0)
                                ImportObject.CostUnitParentID = MyDORVOTRO_Tools.GetIntValue(GetValueResult);
                            else
                            {
                                this.ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + MyDORVOTRO_Tools.GetStringValue(row["Parent Cost Unit"].ToString().Trim()) + "],[" + MyDORVOTRO_Tools.GetStringValue(row["Parent Code"].ToString().Trim()) + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DetectCodeAndParent", "JaldaDor");
                                return false;
                            }
                        }
                    }
            }

            return true;
        }
        /// <summary>
        /// Checks the ID column, Name, Parent Cost Unit and Parent Code in that order. The first
        /// missing column logs error 51003 and stops the check, so only one missing column is
        /// reported at a time.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.CostUnit ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent Cost Unit"))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent Cost Unit</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent Code"))
            {
                this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent Code</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }            
            return true;
        }

        #region FormKeyDown
        /// <summary>
        /// KeyPreview lets the form see keys before its controls. MDI children ignore them. In
        /// dialog mode Escape closes the form, and Enter acts as Choose when that button is
        /// enabled, but only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormCostUnit_KeyDown(object sender, KeyEventArgs e)
        {
            //----------------------
            //Close this window with escape
            //----------------------
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            { return; }

            //Escape 
            if (e.KeyCode == Keys.Escape)
            {
                if (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                { this.Close(); }
            }

            //Enter 
            if (e.KeyCode == Keys.Enter)
            {
                if (this.ShowChooseButton)
                {
                    if (this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    { this.buttonOK_Click(null, null); }                    
                }
            }
        }
        #endregion

        /// <summary>
        /// Only stores the new sort; RefreshGrid, copy and FormClosing use it later.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }
        /// <summary>
        /// Only a newly created style is saved immediately; otherwise it is saved when the form
        /// closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            { this.dataTreeGridView1.SaveGridStyle(); }
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }
        /// <summary>
        /// Single route for both the menu item and the toolbar button.
        /// </summary>
        private void ShowFormOptions()
        {
            this.dataTreeGridView1.ShowFormOptions();
        }
        /// <summary>
        /// ReturnValue "-1" requests a full grid refresh; anything else is a comma-separated ID
        /// list such as "12,15". Those records are reloaded with an IN filter, the method stops if
        /// ShowErrorMessage returns true, and each ID is resynchronized into SourceDataTable before
        /// a repaint. Both grid updates run only inside the InvokeRequired branch, through Invoke
        /// on the grid's thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                { this.dataTreeGridView1.Invoke(new MethodInvoker(() => { this.dataTreeGridView1.RefreshGrid(); })); }

                return;
            }

            OA_BusinessObject.CostUnit ForSyncronization = new OA_BusinessObject.CostUnit();
         
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");

            if (this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            { return; }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    System.Data.DataTable pSourceDataTable = this.dataTreeGridView1.SourceDataTable;
                    for (int j = 0; j < ReturnValues.Length; j++)
                    {
                        this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref pSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[j]);
                    }

                    this.dataTreeGridView1.Refresh();
                }));
            }                 
        }
        /// <summary>
        /// Clicking the main part of the split button opens its dropdown as well.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyToClipboard();
        }
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            this.PasteFromClipboard();
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PasteFromClipboard();
        }
        /// <summary>
        /// The selected rows give only their IDs. The full records are reloaded with an ID IN
        /// filter that replaces the current Filter, sorted by SORT_String, then copied into a
        /// DataSet and put on the clipboard under the format name "System.Data.DataSet", which is
        /// the name PasteFromClipboard asks for by type.
        /// </summary>
        private void CopyToClipboard()
        {
            //Get Selected Rows as a datatable
            System.Data.DataTable TMPDT = new System.Data.DataTable();
            TMPDT = this.dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.CostUnit TMPObj = new OA_BusinessObject.CostUnit();
            string TMPFilter = this.Filter;
            TMPFilter = TMPObj.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TMPDT, TMPObj.IDFieldName, true) + ")";

            System.Data.DataTable TMPDT2 = new System.Data.DataTable();
            if (!TMPObj.ListFillData(this.ActiveDatabase, ref TMPDT2, 0, TMPFilter, this.SORT_String))
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Paste datatable to clipboard
            System.Data.DataSet TMPDS = new System.Data.DataSet()
            {
                Tables = { TMPDT2.Copy() }
            };

            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", TMPDS));
        }
        /// <summary>
        /// A null clipboard object becomes an empty DataObject, so a missing or foreign clipboard
        /// content just returns. Only the first table of the DataSet is pasted.
        /// </summary>
        private void PasteFromClipboard()
        {
            //Read clipboard data
            System.Windows.Forms.IDataObject TMPIDO = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            System.Data.DataSet TMPDS;
            if (TMPIDO.GetDataPresent(typeof(System.Data.DataSet)))
            {
                TMPDS = (System.Data.DataSet)TMPIDO.GetData(typeof(System.Data.DataSet));
            }
            else
            {
                return;
            }
            
            ListPasteData(this.ActiveDatabase, TMPDS.Tables[0]);
        }
        /// <summary>
        /// Every pasted row becomes a new record through insert mode, with its parent taken from
        /// the Parent Cost Unit and Parent Code cells, so the pasted table must contain those
        /// columns. Errors are moved into PasteErrors before each row, so the ErrorsCount check
        /// sees only that row's errors. All errors are restored afterwards and shown once.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable PastedDataTable)
        {
            int RecordsForProcessing = PastedDataTable.Rows.Count;

            if (RecordsForProcessing == 0)
            {
                return;
            }

            this.MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            int RowsCounter = 0;

            OA_BusinessObject.CostUnit ImportObject = new OA_BusinessObject.CostUnit();

            int CurrentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
            // The row count before the paste is the index of the first pasted row. For example,
            // with 10 rows already present the cell moves to row 10.
            int CurrentRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;

            System.Data.DataTable PasteErrors = this.ActiveDatabase.ErrorDataTable.Clone();
            foreach (System.Data.DataRow row in PastedDataTable.Rows)
            { 
                this.MyDORVOTRO_Interface.Progress(RowsCounter);
                RowsCounter++;
                PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
                this.ActiveDatabase.ErrorDataTable.Rows.Clear();

                //Detect cost unit and parent
                if (this.DetectCodeAndParent(row, true, ImportObject))
                {
                    //===========================================================
                    //Fill properties based on value of opened table (only if exists)
                    //===========================================================
                    if (this.fillPropertiesFromImportRow(PastedDataTable, row, ImportObject))
                    {
                        if (ImportObject.Update())
                        {
                            // As in CallFormUpdate, a row with only ID and ParentID is added and
                            // then filled from the view by ID.
                            System.Data.DataRow newRow = this.dataTreeGridView1.SourceDataTable.NewRow();
                            newRow[ImportObject.IDFieldName] = ImportObject.ID;
                            newRow["ParentID"] = ImportObject.CostUnitParentID;

                            this.dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                            ImportObject.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                        }
                    }
                }
            }

            this.dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);

            this.MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
            this.ActiveDatabase.ErrorDataTable.Rows.Clear();
            this.ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true);
        }
        /// <summary>
        /// A blank ID cell logs an error with a 1-based row number, so the third row gives "Row
        /// number [3]". Comment, Name and Code are copied only when their columns exist. The final
        /// check fails on any error in ActiveDatabase, including errors from earlier steps, which
        /// is why both callers clear the error table between rows.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataTable PastedDataTable, System.Data.DataRow row, OA_BusinessObject.CostUnit ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                this.ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment")) 
            { ImportObject.CostUnitComment = row["Comment"].ToString(); }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            { ImportObject.CostUnitName = row["Name"].ToString(); }           

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Code")) 
            { ImportObject.CostUnitCode = row["Code"].ToString(); }
                     
            if (this.ActiveDatabase.ErrorsCount() > 0) //If any issue is picked up -> stop parsing
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The grid's copy and paste events go through the same routines as the toolbar and the
        /// menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            this.CopyToClipboard();
        }
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            this.PasteFromClipboard();
        }
        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress that BeforeStartDelete opened with the first row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            this.MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Runs after FormClosing, so the filter, sort and grid style are already saved when the
        /// grid and helpers are disposed here. GC.Collect again runs only when EnableLaunchGCC is
        /// "1".
        /// </summary>
        private void FormCostUnit_FormClosed(object sender, FormClosedEventArgs e)
        {
            //--------------
            //Pre zníženie záťaže .NET pamäti po zatvorení formulára
            //--------------
            this.DataTable = null;
            this.MyVELVETRO_Tools.Dispose();            
            this.MyDORVOTRO_Tools.Dispose();
            this.MyCostUnit.Dispose();            
            this.dataTreeGridView1.Dispose();

            //--------------
            //Force garbage collector
            //--------------
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            { System.GC.Collect(); }
        }
    }
}
