/*
 * Shows chart-of-accounts-type records in a tree grid, either as an MDI child or as a dialog from
 * which the user picks records. A constructor copies the database, its connection and the host
 * interface, then Init restores the filter and sort, loads the list through the business object
 * and binds it to the grid together with the toolbars and Tools menu. Grid events are handled
 * here: insert and update open a separate edit form, delete calls the business object row by row,
 * and filter and refresh reload the list through RefreshGrid. Import and paste build a business
 * object per row and save it with Update. On closing, the filter, sort and grid style are saved
 * and GetDifferentChartOfAccountsTypeID is raised with the chosen IDs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using VELVETRO;
using GalmeBex;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System.Resources;

namespace JaldaDor
{

    public partial class FormDifferentChartOfAccountsType : Form, TranslateMDI
    {
        /// <summary>
        /// Identifier passed to the grid in SetDataSourse along with the toolbars and the Tools
        /// menu item.
        /// </summary>
        private string TaskMenuGUID = "F4172FD6-05F9-4464-B44C-A027315692D0";
        /// <summary>
        /// Part of the settings keys for the saved filter and sort, so each database keeps its own.
        /// </summary>
        private string DBName;//Active DatabaseName
        /// <summary>
        /// Also the shared error store: ErrorAdd, ErrorsCount and ErrorDataTable on it collect
        /// errors that ShowErrorMessage later displays.
        /// </summary>
        private DataBase ActiveDatabase = null;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Business object that loads, refreshes, deletes and synchronizes the list, and supplies
        /// IDFieldName and ViewName used to find rows.
        /// </summary>
        private DifferentChartOfAccountsType MyDifferentChartOfAccountsType= new DifferentChartOfAccountsType();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// The list loaded in Init and rebuilt by RefreshGrid; handlers pass it back to the grid
        /// through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        //Common params-----------------------------------------------------------------
        private System.Resources.ResourceManager LocRM;//resource manager
        /// <summary>
        /// Decides which of the two connection fields the constructors fill; the other stays null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private System.Data.SqlClient.SqlConnection DBConnection = null;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;
      //---------------------- Table specific parameters------------------------
        private string ColumnNamesForImport = "OA_DifferentChartOfAccountsTypeID,Name";
        /// <summary>
        /// When true the Choose and Close buttons stay visible and Enter acts as Choose; the first
        /// constructor leaves it false, the second defaults it to true.
        /// </summary>
        private bool ShowChooseButton = false;
        /// <summary>
        /// MDIChildForm gives a docked, button-less grid with settings keyed per database; any
        /// other mode gives the dialog layout.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode = OAFormShowModeENUM.ShowDialog;
        /// <summary>
        /// After Choose, the ID of the last row in the selection order, or 0 when the ID text is
        /// not read as an int by GetIntValue.
        /// </summary>
        public int SelectedID=0;
        /// <summary>
        /// Comma-separated IDs: on input the rows to preselect in Load, on output the rows picked
        /// with Choose.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set only by Choose, so the closing event tells the caller whether the form was closed
        /// with a selection.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// FilterXML holds the filter definition as XML and Filter the WHERE text derived from it;
        /// both change together in Init and AfterConstructFilter.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text applied on reload, updated by AfterConstructSort and saved when the form
        /// closes.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        
        /// <summary>
        /// Raised once from FormClosing, whether or not Choose was clicked.
        /// </summary>
        public event GetDifferentChartOfAccountsTypeIDEventHandler GetDifferentChartOfAccountsTypeID;
        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnGetDifferentChartOfAccountsTypeID(GetDifferentChartOfAccountsTypeIDEventArgs e)
        {
            if (GetDifferentChartOfAccountsTypeID != null)
                GetDifferentChartOfAccountsTypeID(this, e);
        }

        /// <summary>
        /// With exactly three arguments C# binds this overload rather than the one with optional
        /// parameters, so no preselection, filter or sort is passed and the Choose button stays
        /// hidden.
        /// </summary>
        public FormDifferentChartOfAccountsType(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // pActiveDatabase is dereferenced at once, so it must not be null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
             
            // Must run before Init, which resizes and toggles the designer controls.
            InitializeComponent();
             
            try
            {
                Init();
               }
            catch (Exception err)
            {
                // Errors from Init are recorded on the database instead of thrown, so the form is
                // still created, possibly with an empty grid.
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0); 
            }
        }

        /// <summary>
        /// Caller-supplied overload: pFilter_String is treated as filter XML in Init, and
        /// pSORT_String replaces the saved selection sort when it is not empty.
        /// </summary>
        public FormDifferentChartOfAccountsType(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;
            
            InitializeComponent();
            
             //---
            if (this.Owner == null) { this.ShowInTaskbar = true; }
            else { this.ShowInTaskbar = false; }

            try
            {
                Init();
           }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Lays out the form for its mode, restores filter and sort, loads the list and binds it to
        /// the grid; the cursor is restored at the end on both paths.
        /// </summary>
        private void Init()
        {
            // As an MDI child the buttons are hidden and the grid fills the form, with toolbar
            // handling left to the grid via SetDataSourse.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
               //---
                this.MinimumSize = new System.Drawing.Size(0, 0);
                //--
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;

                //---
            }
            else
            {
                // DoEvents lets the wait cursor show before the slow load starts.
                Application.UseWaitCursor = true; Application.DoEvents();
                
                //---
                this.MinimizeBox = false;
                 //--------                 
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // The three toolbars are placed end to end on the top row: with designer widths
                // 156 and 322, Tools starts at x=156 and Miscellaneous at x=478, and the grid
                // starts at y=25 under the Action bar.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);                
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons the grid also covers the button row: with designer values
                    // 389 - 0 - 25 + 24 - 2 = 386 pixels, against 389 - 0 - 25 - 2 = 362 when the
                    // buttons stay.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }

            }
                       
            
            //----------------
            dataTreeGridView1.EnableInsert = true;
            // Grid features are switched on before SetDataSourse binds the data.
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
            
                       // MDI mode restores filter and sort from keys like Name + "/" + DBName;
                       // dialog mode reads only the sort, from Name + "/Selection" + DBName, so
                       // the two modes never share saved settings.
                       if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the constructor's filter argument is XML; it is kept as FilterXML
                // and converted to a WHERE clause here.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }
            // A failed load shows its errors but binding still goes ahead with whatever the table
            // holds.
            if (!MyDifferentChartOfAccountsType.ListFillData(ActiveDatabase, ref DataTable, 0, Filter))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
             
           //-------------------------------------
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            // Tells the grid which assembly namespace to use when translating column names.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the list and hands over the saved filter XML and sort so the grid can show
            // them, plus the toolbars and menu it works with.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDifferentChartOfAccountsType.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before any delete, because BeforeStartDelete uses LocRM.BaseName.
            TranslateMDIForm();
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors recorded during loading or binding.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }


        //########################################################################################
        private void RefreshGrid()
        {            
            //-------------------
            DataTable = null;
            // A full collection runs only when the database setting is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
            // Reloads with the current Filter and SORT_String; callers pass the new table back to
            // the grid through e.pDatatable.
            MyDifferentChartOfAccountsType.ListRefresh(ref DataTable, Filter, SORT_String); 
            //-------------------
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
       
       

        /// <summary>
        /// Public entry for translation; also stores the ResourceManager returned by TranslateForm
        /// in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
             LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }

        //########################################################################################
        //----Form events-------------------------------------------------------------------------
        //########################################################################################

        private void FormDifferentChartOfAccountsType_Load(object sender, EventArgs e)
        {
            // Restores saved size and position options before the form is shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // Shows errors left from construction, such as one logged when Init threw.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Focuses the inner grid so keys go straight to it.
            dataTreeGridView1.treeGridView1.Select();
            // Preselects the rows whose IDs are in SelectedIDs, the list a caller passed in.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDifferentChartOfAccountsType.IDFieldName);
     
        }

        /// <summary>
        /// Writes filter and sort back under the same keys Init reads, per mode, so the next
        /// opening starts where this one ended.
        /// </summary>
        private void FormDifferentChartOfAccountsType_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle(); //it is better to save user style towards
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Raised on every close; OKClicked tells a Choose from a plain Close or Escape.
            OnGetDifferentChartOfAccountsTypeID(new GetDifferentChartOfAccountsTypeIDEventArgs(SelectedIDs, OKClicked));
        }

         
        /// <summary>
        /// The grid built a new filter: keep its XML, derive the WHERE text, reload, and give the
        /// reloaded table back to the grid.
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
        /// Cancels the grid's own insert and opens the edit form in add mode (action 0) instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            //-------
            CallFormUpdate(0, e.AddChild);
            
        }

        /// <summary>
        /// Refreshes through the business object so the current filter and sort are applied, then
        /// returns the table to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Runs for each row being deleted; the first call can start a progress bar sized to all
        /// marked rows.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // Deletes by the row's ID field; int.Parse throws when that value is not an integer.
            if (!MyDifferentChartOfAccountsType.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDifferentChartOfAccountsType.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure progress ends and e.Cancel is set, and the recorded errors are shown.
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Advances progress after each row, also after a failed one.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing and opens the edit form for the current row (action 1).
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            //-------
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Joins selected IDs in selection order: indexes {2,5} holding IDs 7 and 9 give "7,9" and
        /// SelectedID 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";int i = 0;
            int[] indexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((indexes != null) && (indexes.Length > 0))
            {
                for (i = 0; i < indexes.Length; i++)
                {
                    if (SelectedIDs != "") { SelectedIDs = SelectedIDs + ","; }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[indexes[i]][MyDifferentChartOfAccountsType.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[indexes[i]][MyDifferentChartOfAccountsType.IDFieldName].ToString());
                }
            }
            // With nothing selected the grid alerts the user, the form stays open, and SelectedIDs
            // is left empty.
            if ((indexes == null) || (indexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            //---
            OKClicked = true;
            // OK result and OKClicked let both ShowDialog callers and event subscribers detect the
            // choice.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

       
        /// <summary>
        /// Opens the edit form: action 0 adds, 1 edits the current row, 2 returns at once; on OK
        /// the grid row is added or refreshed and the cursor moved to it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) { return; }

            // Keeps the current column so the cursor returns to it after the grid changes.
            int cellIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            if (pUpdateAction > 0)
            {
                // Editing reads the ID from the current row, so a current row must exist.
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDifferentChartOfAccountsType.IDFieldName].ToString());
            }
            
           FormDifferentChartOfAccountsTypesUpdate frm2 = new FormDifferentChartOfAccountsTypesUpdate(pUpdateAction,  ID, ActiveDatabase, MyORIS_Interface);
            frm2.Owner = this;
            // Changes to the grid happen only when the edit form closes with OK.
            if (frm2.ShowDialog() == DialogResult.OK)
            {
                ID = frm2.ID;
                // A new record gets a blank row holding just its ID; ListSynchronizeOneRecord
                // below fills the other columns from the view.
                if (pUpdateAction == 0)
                {
                    DataRow NewParentAccountTypeCodeRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewParentAccountTypeCodeRow[MyDifferentChartOfAccountsType.IDFieldName] = frm2.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewParentAccountTypeCodeRow);
                }
                MyDifferentChartOfAccountsType.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDifferentChartOfAccountsType.ViewName,MyDifferentChartOfAccountsType.IDFieldName, ID);
                 // The row is found again by ID because the grid's order may differ from the
                 // table's.
                 RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDifferentChartOfAccountsType.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(cellIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }
        

        //-------------------------------------------------------------------------
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items and toolbar buttons below make the same grid calls, so each action works
            // alike from either place.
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
            dataTreeGridView1.ShowFormExport();
        }

       /// <summary>
       /// Calls the grid's refresh, which raises BeforeRefreshGrid handled above, not the form's
       /// own RefreshGrid.
       /// </summary>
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
            dataTreeGridView1.ShowFormExport();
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
        /// KeyPreview is set in the designer, so the form sees keys before the focused control; MDI
        /// children ignore them.
        /// </summary>
        private void FormDifferentChartOfAccountsType_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // Escape closes only when DetectFocusOnFormControll returns true.
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            // Enter acts as Choose only when the Choose button is in use.
            if ((e.KeyCode == Keys.Return) && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Stores the new sort for later refreshes and for saving when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult ;
        }

        /// <summary>
        /// Only a new style is saved here; every style is saved again when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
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

        /// <summary>
        /// Both form-options commands go through here to the grid's dialog.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// A value of "-1" asks for a grid refresh, run through Invoke when the call is off the UI
        /// thread; any other value is a comma list of IDs to reload.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => dataTreeGridView1.RefreshGrid()));
                }
                return;
            }

            // Every item must parse as an int or nothing happens, so only integer lists reach the
            // IN clause below: "3, 8" gives "IN (3, 8)".
            string[] CheckedValues = e.ReturnValue.Split(new char[] { ',' });
            for (int j = 0; j < CheckedValues.Length; j++)
            {
                int CheckedID;
                if (!int.TryParse(CheckedValues[j].Trim(), out CheckedID)) { return; }
            }

            DifferentChartOfAccountsType ForSyncronization = new DifferentChartOfAccountsType();
            DataTable TMPDataTable = new DataTable();
            // Loads those records fresh from the database into a separate table.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
            // Stops when ShowErrorMessage returns true after the load.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) { return; }

            //---
            if (dataTreeGridView1.InvokeRequired)
            {
                // Grid data changes on the UI thread: each returned ID's row is copied from the
                // fresh table into the grid's source table, then the grid repaints.
                dataTreeGridView1.Invoke(new MethodInvoker(() => {
                    DataTable tmpDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref tmpDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }
                    ));
            }
        }

        /// <summary>
        /// Reads the chosen file, saves its rows, then reloads the stored records and merges them
        /// into the grid with a result window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedResultsDataTable = new DataTable();
            ImportData ImportDataObj = new ImportData();
            DifferentChartOfAccountsType ImportObject = new DifferentChartOfAccountsType();
            bool ImportStarted = true;
            bool ImportedSuccessfully = true;
            // False means the file could not be read; the reader's ErrorDescription is then shown.
            ImportStarted = ImportDataObj.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);
            if (ImportStarted)//Start import
            {
                ImportedSuccessfully = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!ImportStarted)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!",
                    ImportDataObj.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else if(!ImportedSuccessfully)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            // Reloads the records named by ConcatenateIDs, built from the ID column and the
            // OA_ImportSucceeded status added by ListImportData.
            DataTable ImportedDataTableFIlled = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDataTableFIlled, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window gets the table with per-row status columns, so the user sees
                // which rows failed and why.
                FormFormImportResult frm = new FormFormImportResult(ImportedResultsDataTable, MyORIS_Interface, dataTreeGridView1, MyDifferentChartOfAccountsType.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frm.Show();
                // Puts the cursor on the first reloaded record; errors, such as an empty result,
                // are ignored.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ImportedDataTableFIlled.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Maps translated headers back to field names, checks required columns, then for each row
        /// loads or creates a record, fills it and saves it, writing the outcome into status
        /// columns.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, DifferentChartOfAccountsType ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);
            // A missing column stops the import before any row is written.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int TotalRecordCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success, and no status columns are added.
            if (TotalRecordCount == 0) { return true; }
            //------------
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            // Per-row failures do not change this flag; they are written into the status columns
            // instead.
            bool IsImportAllCorrect = true;
            int i = 0;
            // Status columns added to the imported table itself, read later by ConcatenateIDs and
            // the result window.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (DataRow row in ImportedDataTable.Rows)
            {   
                // Starts each row as failed; only a successful Update sets it true.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(i);
                i++;
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject))
                {
                    if (fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject))
                    {
                        if (ImportObject.Update()) // If Import successfull
                        {
                            // Writes the saved record's ID back, so inserted rows can be reloaded
                            // by ID afterwards.
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                        }
                        else
                        {

                            // Only the last recorded error is copied to the row; clearing the
                            // table keeps it from leaking into the next row's error check.
                            int ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                            if (ErrorIndex > -1)
                            {
                                row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                                row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                                row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                                ActiveDatabase.ErrorDataTable.Rows.Clear();
                            }

                        }
                    }
                    else
                    {
                        int ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        if (ErrorIndex > -1)
                        {
                            row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                            row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                            row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                    }
                }
                else
                {
                    int ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
           MyORIS_Interface.ProgressFinish();
            return IsImportAllCorrect;
        }

        /// <summary>
        /// Prepares ImportObject for one row: insert mode creates a new record, otherwise the
        /// existing record with the row's ID is loaded; false means errors were recorded.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, DifferentChartOfAccountsType ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                // GetIntValue turns the row's ID text into an int for the lookup.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The ID field and Name are required in both insert and update modes; the first missing
        /// one is recorded as error 51003.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, DifferentChartOfAccountsType ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
          
              // Text inside the <T> tags is marked for translation; the column name itself stays
              // as is.
              ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", ""
                        , ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }   
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
            {              
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", ""
                           , ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }

        //----------------------------------
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens the same drop-down as its arrow.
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
        /// Reloads the selected records by ID, with the current sort, and places them on the
        /// clipboard as a DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable DataTableForCOPY = new DataTable();
            DataTableForCOPY = dataTreeGridView1.GetDataTableBySelectedRows();

            DifferentChartOfAccountsType NewDifferentChartOfAccountsTypeObj = new DifferentChartOfAccountsType();
            // This local hides the form's Filter field, so the grid's filter is untouched.
            string Filter = ""; //We need new filter - here record groups can not be copied
            Filter = NewDifferentChartOfAccountsTypeObj.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(DataTableForCOPY, NewDifferentChartOfAccountsTypeObj.IDFieldName) + ")";
            DataTable DataTableForCOPY_New = new DataTable();
            if (!NewDifferentChartOfAccountsTypeObj.ListFillData(ActiveDatabase, ref DataTableForCOPY_New, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            var DataSetForCopy = new DataSet();
            DataSetForCopy.Tables.Add(DataTableForCOPY_New.Copy());
            // Stored under the format name that PasteFromClipboard looks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", DataSetForCopy)); 

        }

        /// <summary>
        /// Does nothing unless the clipboard holds the DataSet format; only the first table is
        /// pasted.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (ClipboardData.GetDataPresent("System.Data.DataSet"))
                PastedDataSet = (DataSet)ClipboardData.GetData("System.Data.DataSet");
            else
                return;
            DataTable PastedDataTable = PastedDataSet.Tables[0];
            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        /// <summary>
        /// Inserts every pasted row as a new record and adds it to the grid, gathering errors per
        /// row and showing them once at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int TotalRecordCount = PastedDataTable.Rows.Count;
            if (TotalRecordCount == 0) { return; }

            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int i = 0;
            DifferentChartOfAccountsType PasteObject = new DifferentChartOfAccountsType();
            int CurrentColIndex = dataTreeGridView1.CurrentColumnIndex;
            // New rows are appended, so the old row count is the index of the first pasted row:
            // with 10 rows the cursor goes to row 10.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            // An empty copy of the error table's layout to collect errors across rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(i);
                i++;
                // Earlier errors are moved aside and the live table cleared, so the ErrorsCount
                // check in fillPropertiesFromImportRow sees only this row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Passing true always inserts, so each pasted row becomes a new record with its
                // own ID.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                    {
                        if (PasteObject.Update()) // If Import successfull
                        {
                            DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                            NewRow[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);

                        }
                    }
                }
            }
            dataTreeGridView1.SetCurrentCell(CurrentColIndex, CurrentRowIndex);
            MyORIS_Interface.ProgressFinish();
            // All collected errors go back into the live table so one ShowErrorMessage call lists
            // them.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies one row's values onto the record; the row must have a non-empty ID and any error
        /// already in the table makes it fail.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, DifferentChartOfAccountsType PasteObject)
        {
            //------fill columns names
            if (row[PasteObject.IDFieldName].ToString() == "") {
                // Row numbers in the message are 1-based: the first data row is reported as row 1.
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" +
                (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false; 
            }
            
            //------fill values
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
            {
                // Name is copied trimmed, and only when the column exists.
                PasteObject.Name = row["Name"].ToString().Trim();
            }
            
            
            // Any error in the shared table fails the row, so callers must clear it between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The grid's own paste and copy commands use the same clipboard code as the toolbar and
        /// menu.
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
        /// Ends the progress bar that BeforeStartDelete may have started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        /// <summary>
        /// Drops the list and disposes the helpers, the business object and the grid; nothing of
        /// these should be used after the form closes.
        /// </summary>
        private void FormDifferentChartOfAccountsType_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyDifferentChartOfAccountsType.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }
      }
}
