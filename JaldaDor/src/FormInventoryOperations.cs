/*
 * Shows inventory operation documents in a tree grid, either as an MDI child window or as a
 * selection dialog that returns the chosen IDs through GetInventoryOperationsID when it closes.
 * The constructor stores the database and calls Init, which loads the list through an
 * InventoryOperation object with a saved or passed filter and sort, binds it to dataTreeGridView1
 * and translates the form. Grid events are cancelled and handled here: inserts and edits open
 * FormInventoryOperationUpdate and resynchronise one row from its callback, while export, copy,
 * import and paste work on datasets with a header table and a detail table. Filter, sort and grid
 * style are saved on closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Data.SqlServerCe;
using System.Drawing.Imaging;
using System.Data.SqlClient;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormInventoryOperations : Form, TranslateMDI
    {
        /// <summary>
        /// Raised once from FormInventoryOperations_FormClosing with the comma-separated
        /// SelectedIDs and whether Choose was used, so a caller that opened this form as a selector
        /// can read the result after the form has closed.
        /// </summary>
        public event GetInventoryOperationsIDEventHandler GetInventoryOperationsID;

        /// <summary>
        /// Raises GetInventoryOperationsID only when at least one handler is attached; with no
        /// subscriber the selection is still kept in the public SelectedIDs and SelectedID fields.
        /// </summary>
        protected virtual void OnGetInventoryOperationsID(GetInventoryOperationsIDEventArgs e)
        {
            if (GetInventoryOperationsID != null)
                GetInventoryOperationsID(this, e);
        }

        /// <summary>
        /// Set to true only for the duration of the ShowFormImport call in the two import click
        /// handlers. fillPropertiesFromImportRow reads it to decide whether the Status column is
        /// applied, so paste, which runs with it false, never copies a status.
        /// </summary>
        private bool IsExportImport = false;

        /// <summary>
        /// Database name used as part of the settings keys for the saved filter and sort, so each
        /// database keeps its own values for this form.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Shared database object: it supplies the connections, collects errors through ErrorAdd
        /// and ErrorDataTable, and is passed to every business object call and to the forms opened
        /// from here.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Resource manager returned by TranslateMDIForm; Init fills VATTypes from it, and
        /// BeforeStartDelete passes its BaseName when showing errors, so it is only usable after
        /// TranslateMDIForm has run.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Chooses which connection the constructors copy from the database object: the SQL Server
        /// Compact connection when true, the SQL Server connection otherwise.
        /// </summary>
        private bool isDBCompactEdition;

        //Interface
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        //DORVOTRO
        private VELVETRO_Tools MyVELVETRO_Tools= new VELVETRO_Tools();
        /// <summary>
        /// Helper for value conversions (GetIntValue, GetDoubleValue, GetBooleanValue) and ID list
        /// building; it is disposed in FormInventoryOperations_FormClosed together with the other
        /// helpers.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        //OA_BusinessObject
        private InventoryOperation MyInventoryOperation = new InventoryOperation();
	
        /// <summary>
        /// Rows of the list as last loaded by ListFillData or ListRefresh. RefreshGrid replaces it
        /// and the grid event handlers hand it back through e.pDatatable, while row edits are made
        /// on dataTreeGridView1.SourceDataTable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Fixed identifier passed to the grid in SetDataSourse together with the tool strips and
        /// the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "0E534767-98E6-452E-A872-406F2114FE0A";

        /// <summary>
        /// Translated VAT type names indexed by enum value plus one; Init fills four entries for
        /// the values -1 to 2 and dataTreeGridView1_CellFormatting reads them.
        /// </summary>
        private string[] VATTypes = new string[4];

        /// <summary>
        /// Two comma-joined column lists, the first for the document header table and the second
        /// for the detail lines table. Import requires the file to hold exactly as many tables as
        /// this array has entries, export writes with the same lists, and ImportData's result form
        /// receives them too, so a file exported here can be imported back.
        /// </summary>
        private string[] ColumnNamesForImport = { "OA_TransactionsID,Document date,Comment,Document number,Cost centre,Non-operating profit account,Parent account for a buyer,Expense account for item write off,Expense account for fixed asset write off,Payable VAT account,Payable excise account,Incomes account for supply,Incomes account for zero VAT supply,Incomes account for untaxed supply,Correspondent expense account,Profit tax payable account,Profit tax rate,Has entries,Price type,Status,Order date,Order number", 
                                                "OA_TransactionsID,OA_ManagerialEntriesID,Inventory number,OA_ItemsID,Actual stock balance,Actual stock balance unit,Excess,Shortage,Identity number,Amount,VATRate,VAT,Unit excise,Excise,Prime cost,Cost centre,Quantity in register unit,Item write-off expense account,Comment,Cost unit"};

        /// <summary>
        /// Filter kept as XML as built by the grid's filter form; it is what gets saved and passed
        /// to the grid, and Filter is always derived from it through GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort expression used for loading, refreshing, exporting and copying; it is replaced by
        /// dataTreeGridView1_AfterConstructSort and saved on closing.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE condition derived from FilterXML and passed to ListFillData and ListRefresh. In
        /// selection mode the constructor first stores the caller's filter here, and Init moves it
        /// to FilterXML before converting it.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Controls whether the Choose and Close buttons are shown in dialog mode and whether Enter
        /// acts as Choose. The shorter constructor never sets it, so it stays false there.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// MDIChildForm makes the grid fill the form, hides the buttons and toolstrips and uses the
        /// saved filter; any other mode runs as a dialog with its own toolstrips and the caller's
        /// filter.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// Comma-separated IDs: on entry they are the rows preselected in
        /// FormInventoryOperations_Load, after Choose they are the chosen rows, and they are sent
        /// with GetInventoryOperationsID.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// ID of the last row in the selection built by buttonOK_Click; with one selected row it is
        /// that row's ID.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// True only after buttonOK_Click passes its selection check, so closing by the Close
        /// button, Escape or the window frame reports false to GetInventoryOperationsID.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// Set to true at the start of each paste and to false after the first document that does
        /// not reflect information in entries, so the entries question is asked at most once per
        /// paste.
        /// </summary>
        private bool FistrQuesTionInPaste;
        /// <summary>
        /// Answer to the entries question that applies to every pasted document which does not
        /// reflect information in entries; ListPasteData resets it to false after each paste.
        /// </summary>
        private bool CreateEntriesInCasePaste;

        public FormInventoryOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The connection fields are filled before InitializeComponent and Init, because Init
            // already loads data through the database object.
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

            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception Error)
            {
                // Exceptions from Init are not rethrown; they are added to the database error list
                // so the form still opens and FormInventoryOperations_Load shows them once
                // ErrorsCount is above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", Error.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }
        
        /// <summary>
        /// Used when the form is a selector: pSelectedIDs preselects rows, pFilter_String is taken
        /// as filter XML by Init, pSORT_String overrides the saved selection sort when not empty,
        /// and pShowChooseButton controls the Choose and Close buttons.
        /// </summary>
        public FormInventoryOperations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
            // ShowInTaskbar is decided from Owner as it stands while the constructor runs, before
            // any caller can assign an owner.
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;      
            try
            {
                Init();
            }
            catch (Exception Error)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Error.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
          
        }
	
        /// <summary>
        /// Configures layout for the show mode, enables every grid feature, works out the filter
        /// and sort, loads the list, binds it to the grid and translates the form. Wait cursors are
        /// set first and cleared at the end, and any errors collected along the way are shown in
        /// one message at the finish.
        /// </summary>
        private void Init()
        {   
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Only the current cursor is changed in MDI mode, while dialog mode sets the
                // application-wide wait cursor and pumps messages so it appears before the load
                // begins.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                //Show form toolstrip
                MinimizeBox = false;
                // The designer creates the three strips hidden and auto-sized; here they are shown
                // at fixed size and laid out left to right, each starting where the previous one
                // ends.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X +  toolStripTools.Width, 0);

                //Location
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // The grid is placed under the toolstrips and grows down to the buttons. With the
                // designer sizes (strip height 25 at y 0, Choose at y 389, height 24) the grid
                // gets 389 - 25 - 2 = 362 pixels, or 386 when the buttons are hidden and their
                // space is given to the grid.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            //UC
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            //Filter & Sort & Selected Items by User
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // In MDI mode the filter XML and sort come from the settings saved by
                // FormInventoryOperations_FormClosing under the form name plus "/" plus the
                // database name; the WHERE clause is then derived from that XML.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name+"/" +DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the string passed to the constructor is treated as filter XML,
                // and the saved sort, stored under a separate "Selection" key, is used only when
                // the caller gave no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }
            // Fills DataTable by ref with the filtered and sorted list; on failure the error is
            // shown but the method goes on, binding whatever the table holds.
            if (!MyInventoryOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            //Export
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
 
            // Binds the loaded rows to the grid together with the view name, the saved filter and
            // sort, and the tool strips and Tools menu created by the designer.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyInventoryOperation.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation must run before the VAT loop, because it sets LocRM, which
            // TranslateString uses there.
            TranslateMDIForm();
            //VAT Types
            for (int ii = 0; ii < 4; ii++)
            {
                // Index ii maps to enum value ii - 1, so the four entries hold the translated
                // names of VATTypeENUM values -1, 0, 1 and 2; CellFormatting reverses this by
                // adding one to the stored value.
                VATTypes[ii] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(ii - 1)).ToString(), LocRM);
            }

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Reloads the list after a filter change or a refresh request. The old table reference is
        /// dropped first, and a garbage collection is forced when the database setting
        /// EnableLaunchGCC is "1". ListRefresh receives the table by ref so it can hand back a new
        /// one, which the calling event handlers then pass to the grid.
        /// </summary>
        private void RefreshGrid()
        {  
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
           
            MyInventoryOperation.ListRefresh(ref DataTable, Filter, SORT_String, false);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }
        
        /// <summary>
        /// Translates the form's captions through the shared tools and keeps the returned resource
        /// manager in LocRM for later string translation.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Runs after the constructor, so errors collected by Init are shown here; it also restores
        /// saved form options and then selects the rows whose IDs were passed as SelectedIDs.
        /// </summary>
        private void FormInventoryOperations_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            //Default select rows
            dataTreeGridView1.treeGridView1.Select();
            
            // The grid control receives focus first so that the preselected rows are selected in
            // an active grid; the IDs are matched against the column named by IDFieldName.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyInventoryOperation.IDFieldName);
        }

        /// <summary>
        /// Saves state and notifies the caller. MDI mode stores filter XML and sort under the
        /// form-and-database key, while selection mode stores only the sort under the "Selection"
        /// key, so a filter passed by a caller is never saved. The event is raised last, after the
        /// style and form options are saved.
        /// </summary>
        private void FormInventoryOperations_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" +DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            OnGetInventoryOperationsID(new GetInventoryOperationsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Called by the grid after the user builds a filter: the XML is kept for saving, converted
        /// to a WHERE clause, the list is reloaded from the database, and the new table is returned
        /// to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form in add mode (action 0). For a
        /// duplicate, CallFormUpdate also passes the current row's ID, so the edit form receives
        /// the record to copy.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Same reload path as a filter change, but with the current filter and sort unchanged.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once per row being deleted. The first call, marked by IsProgressStart, starts the
        /// progress bar with the number of rows; each call deletes the record by the ID in its
        /// source row and advances progress. A failed delete ends progress, cancels the grid's
        /// removal of that row and shows the error.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);
            }

            //Get OA_OAOperationsID for deleting
            if (!MyInventoryOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyInventoryOperation.IDFieldName].ToString()), ActiveDatabase))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }
       
            MyDORVOTRO_Interface.Progress();
        }

        /// <summary>
        /// Cancels in-grid editing and opens the edit form in update mode (action 1) for the
        /// current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }
	
        /// <summary>
        /// Builds the selection returned to the caller. For selected rows with IDs 5 and 9 this
        /// gives SelectedIDs "5,9" and SelectedID 9. With nothing selected the grid shows its
        /// required-value alarm and the form stays open with SelectedIDs empty.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedIndexes != null) && (SelectedIndexes.Length > 0))
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyInventoryOperation.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][MyInventoryOperation.IDFieldName].ToString());
                }
            }
            if ((SelectedIndexes == null) || (SelectedIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked is set before Close so that FormClosing reports the choice as confirmed.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the edit form for action 0 (add) or 1 (update); action 2 returns at once. Update
        /// and duplicate need a current row and read its ID, while a plain add passes ID 0. The
        /// edit form is shown modeless with this form as owner, and GetUpdateID updates the grid
        /// when it reports back.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            int RowIndex = dataTreeGridView1.GetGridViewColIndex();
            int ColIndex = dataTreeGridView1.GetGridViewRowIndex();

            int FiledIDValue = 0;
            // A duplicate is sent as action 0 with the current row's ID, so the edit form gets
            // both the add action and the source record.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                FiledIDValue = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyInventoryOperation.IDFieldName].ToString());
            }

            FormInventoryOperationUpdate MyFormInventoryOperationUpdate = new FormInventoryOperationUpdate(pUpdateAction, FiledIDValue, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormInventoryOperationUpdate.GetInventoryOperationUpdateID += new GetInventoryOperationUpdateIDEventHandler(GetUpdateID);
            MyFormInventoryOperationUpdate.Owner = this;
            MyFormInventoryOperationUpdate.Show(); 
        }

        /// <summary>
        /// Callback from the edit form. On OK, an added record first gets an empty grid row holding
        /// only its new ID; ListSynchronizeOneRecord then fills that row, or the existing row when
        /// updating, from the view. The row is located again by ID so the cursor and focus move to
        /// it and the grid statistics are recomputed.
        /// </summary>
        private void GetUpdateID(object selder, GetInventoryOperationUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                //For return focus
                int ColIndex = dataTreeGridView1.GetGridViewColIndex();
                if (e.UpdateAction == 0)
                {
                    DataRow MyRow;
                    MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyRow[MyInventoryOperation.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                }
                
                MyInventoryOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyInventoryOperation.ViewName, MyInventoryOperation.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));

                //for set cursor
                int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyInventoryOperation.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }	
        }
	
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

        /// <summary>
        /// IsExportImport is true only while the import form is open, so
        /// fillPropertiesFromImportRow applies the Status column only when the import runs inside
        /// this call.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        /// <summary>
        /// Runs when the user confirms the import form. The file is read into a dataset, each
        /// header row is saved through ListImportData, and the saved records are then read back by
        /// ID, merged into the grid and listed in the result form. A fresh InventoryOperation is
        /// used here instead of the form's field.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet NewImportDataSet = new DataSet();
            ImportData MyImport = new ImportData();
            InventoryOperation MyInventoryOperation = new InventoryOperation();

            //Get DataSet
            bool DataSetImportSucceeded = true;
            bool ListImportDataSucceeded = true;

            DataSetImportSucceeded = MyImport.ImportDataSet(MyDORVOTRO_Interface, ref NewImportDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (DataSetImportSucceeded)
            {
                ListImportDataSucceeded = ListImportData(ActiveDatabase, NewImportDataSet, e.InsertImportedRecords, MyInventoryOperation);
            }

            Cursor.Current = Cursors.Default;
            // A read failure is reported from the importer's own ErrorDescription, while a save
            // failure is reported from the errors collected in the database object.
            if (!DataSetImportSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImport.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                
                return;
            }

            if (!ListImportDataSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            // Builds an IN list from the ID column of the first imported table, using the
            // OA_ImportSucceeded column that ListImportData filled in, and reads those records
            // from the view so they can be merged into the grid.
            DataTable MyDataTable = MyInventoryOperation.GetDataTable(ActiveDatabase, 0, MyInventoryOperation.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(NewImportDataSet.Tables[0], MyInventoryOperation.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(MyDataTable, ref dataTreeGridView1, MyInventoryOperation.IDFieldName))
            {
                FormFormImportResult ResultForm = new FormFormImportResult(NewImportDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyInventoryOperation.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                ResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                ResultForm.Show();
                // Moves the cursor to the first record read back; when none was read, Rows[0]
                // throws and the empty catch leaves the cursor where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, MyInventoryOperation.IDFieldName, MyDataTable.Rows[0][MyInventoryOperation.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves every header row of the imported dataset as one document. Column captions are
        /// mapped back using the expected column lists, the table layout is checked, and each row
        /// is created or loaded, filled and updated. The outcome is written into four status
        /// columns added to the first table, which the result form and the ID lookup after import
        /// read.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, InventoryOperation ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            //Check DataTable columns names; and find in some of columns code or ID value
            //Return if import files is incorrect.
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                // A wrong layout stops the import before any row is written, leaving its error in
                // the database object for the caller to show.
                return false;
            }
            //Return if Import file is empty.
            if (ImportedDataSet.Tables[0].Rows.Count == 0)
            {
                // An empty file counts as success, so the caller goes on to an empty IN list and
                // shows no rows.
                return true;
            }

            //Set Progress Min, Max and Step
            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count);
            
            bool Succeeded = true;
            int CountImported = 0;

            //=============
            //Add parsing succeedes and error columns
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            // Each row starts as failed and becomes succeeded only when creation or loading,
            // filling and saving all succeed; the evaluation stops at the first step that returns
            // false.
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(CountImported);

                CountImported++;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // The saved ID is written back into the row, so for inserts the file's own ID
                    // is replaced by the database ID that the later IN query reads.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last error is copied into the row's status columns and the error list is
                    // then cleared, so the next row starts with no errors;
                    // fillPropertiesFromImportRow fails whenever any error remains.
                    int lastRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (lastRow > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastRow);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastRow);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();
            return Succeeded;
        }

        /// <summary>
        /// Prepares the business object for one row: inserting creates a new empty document with
        /// AddNew, while updating loads the document whose ID is in the row. Either failure returns
        /// false with the error left in the database object.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.InventoryOperation ImportObject)
        {           
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The file must hold exactly as many tables as ColumnNamesForImport has lists, which is
        /// two. A file with one table fails here with "[1]" against "[2]" in the message, before
        /// any table's columns are checked.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count.ToString() + "]. <T>Must be</T> [" + ColumnNamesForImport.Length.ToString() + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                {
                    return false;
                }
            }          
            return true;
        }

        /// <summary>
        /// A table passes this check only when it has an OA_TransactionsID column; that column
        /// links detail lines to their header row in fillPropertiesFromImportRow.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// KeyPreview is set in the designer, so these keys reach the form before the focused
        /// control. MDI windows ignore them; in dialog mode Escape closes and Enter acts as Choose
        /// only when the Choose button is enabled, and both require DetectFocusOnFormControll to
        /// return true.
        /// </summary>
        private void FormInventoryOperations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
                
            }
        }

        /// <summary>
        /// Keeps the grid's new sort so later reloads, exports and copies use it and FormClosing
        /// saves it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved right away; other styles are saved when the form
        /// closes.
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
            dataTreeGridView1.ShowFormOptions();       
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles a value returned by an extra grid button. "-1" means reload the whole grid;
        /// anything else is a comma-separated ID list whose records are read from the view and
        /// merged row by row into the grid's source table. Grid updates are posted to the UI thread
        /// with Invoke when the event comes from another thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate() { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            InventoryOperation ForSyncronization = new InventoryOperation();
            DataTable TMPDataTable = new DataTable();
            // The ID list is used as given in the IN clause, so "12,15" becomes an IN (12,15)
            // condition, and the same string split on commas gives "12" and "15" for the
            // row-by-row merge.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            // The method stops when ShowErrorMessage returns true, so no row is merged after a
            // failed load.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(
                    delegate()
                    {
                        DataTable Dtbl = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref Dtbl, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                        return;
                        
                    })
                );
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Replaces the grid's own export. Either all records matching the current filter or only
        /// the selected ones are reloaded with the detail data, optionally cut down to the visible
        /// columns, and written with the same column lists the import expects.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;

            //Get all data for export

            DataTable ExportDataTable = new DataTable();
            InventoryOperation MyExport = new InventoryOperation();
            string TMPFilter = Filter;

            //Set TMPFilter
            if (e.ExportSelectedRecords)
            {
                // For a selected-rows export the filter becomes an IN list of the selected IDs;
                // otherwise the list filter is kept, so the export holds every matching record,
                // not only the visible rows.
                TMPFilter = MyExport.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyExport.IDFieldName, true) + ")";  
            }

            // Passing true here loads the dataset with both tables that the following steps read
            // from ListDataSet: Tables[0] for headers and Tables[1] for lines.
            if (!MyExport.ListFillData(ActiveDatabase, ref ExportDataTable, 0, TMPFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            //the visibility of the column
            ExportData MyExportData = new ExportData();
            if (e.ExportVisibleColumns)
            {
                // Header columns follow the main grid's order and visibility. Line columns follow
                // the style saved for the edit form's lines grid, but the ID, managerial entry ID
                // and item ID columns are always kept so an export can be imported back.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyExport.ListDataSet.Tables[0], MyExport.IDFieldName, (TreeGridViewLib.TreeGridView)dataTreeGridView1.treeGridView1, null, null);
                string GridStyleXML = dataTreeGridView1.GetGridStyleXML("FormInventoryOperationUpdate/InventoryOperation/MDI",
                                                                        MyDORVOTRO_Interface, 
                                                                        ActiveDatabase.DBCeConnection, 
                                                                        ActiveDatabase.DBConnection);
                string[] ColumnByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(GridStyleXML);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(GridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyExport.ListDataSet.Tables[1], MyExport.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnByDisplayIndex, NotVisibleColumns);
            }

            if (!MyExportData.ExportDataSet(MyDORVOTRO_Interface, MyExport.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, 
                true, false, true, e.AdddRelationHyperlins, MyExport.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
        }
		#region Copy/past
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
        /// Copies the selected records with their detail lines to the clipboard. The selected rows
        /// give an IN list of IDs, the records are reloaded in full with the current sort, and the
        /// business object's two-table dataset is placed on the clipboard under the
        /// "System.Data.DataSet" format that PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        { 
            //Get all data for copy
            DataTable ExportDataTable = new DataTable();
            ExportDataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            InventoryOperation MyExport = new InventoryOperation();
            string TMPFilter = Filter;

            //Set TMPFilter
            TMPFilter = MyExport.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(ExportDataTable, MyExport.IDFieldName, true) + ")";

            DataTable CopyDataTable = new DataTable();
            if (!MyExport.ListFillData(ActiveDatabase, ref CopyDataTable, 0, TMPFilter, SORT_String, true, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            DataSet ExportDataSet = MyExport.ListDataSet;
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ExportDataSet));
        }

        /// <summary>
        /// Pastes only when the clipboard holds data in the "System.Data.DataSet" format; an empty
        /// clipboard is replaced by an empty DataObject so the format check simply fails and
        /// nothing happens.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject ClipBoardData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (ClipBoardData.GetDataPresent("System.Data.DataSet"))
            {
                PastedDataSet = (DataSet)ClipBoardData.GetData("System.Data.DataSet");
            }
           
            else return;
            ListPasteData(ActiveDatabase, PastedDataSet);
        }

        /// <summary>
        /// Creates one new document for each header row in the pasted dataset, using the same
        /// filling code as import but with IsImport false. Errors from all rows are collected in
        /// PasteErrors, placed back in the database object at the end and shown in a single
        /// message; new records are appended to the grid and synchronised from the view.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            //Return if Paste data is empty.
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            if (PastedDataSet.Tables[0].Rows.Count == 0)
            {
                return;
            }

            //Set Progress Min, Max and Step
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count);

            int CountPasted = 0;

            InventoryOperation PasteObject = new InventoryOperation();
            // rowIndex and CountRows are read before any row is added, and CountRows becomes the
            // index of the first pasted row: with 10 rows before pasting, SetCurrentCell receives
            // 10.
            int rowIndex = dataTreeGridView1.CurrentColumnIndex;
            int CountRows = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Resetting this flag makes the entries question eligible again for this paste.
            FistrQuesTionInPaste = true;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(CountPasted);

                CountPasted++;
                // Errors left by the previous row are moved aside before each row, because
                // fillPropertiesFromImportRow returns false while the error list holds anything
                // and would otherwise fail every later row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Paste always inserts, so each pasted document gets a new ID even when the copied
                // row came from this same list.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(row, PastedDataSet, PasteObject, true, false) && PasteObject.Update())
                    {
                        // A row holding only the new ID and document number is added first, so
                        // ListSynchronizeOneRecord has a row with that ID to fill from the view.
                        DataRow NewDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                        NewDataRow[PasteObject.IDFieldName] = PasteObject.ID;
                        NewDataRow["Document number"] = PasteObject.DocumentNumber;
                        dataTreeGridView1.SourceDataTable.Rows.Add(NewDataRow);

                        PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                    }                    
                }
            }
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(rowIndex, CountRows);
            // The answer to the entries question is dropped so the next paste starts again from
            // false.
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Copies one header row and its detail lines into the business object. The ID field must
        /// not be empty; header columns are applied only when present in the first table; lines are
        /// matched by OA_TransactionsID and merged into ItemsView; and accounting entries are
        /// created or cleared. It returns false when any error is recorded, without saving, leaving
        /// Update to the caller.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.InventoryOperation ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // Row numbers in the message are one-based: the first data row is reported as [1].
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T>" + " <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]" , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            DateTime tryDateTime;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                // An unparsable document date records an error but filling goes on, so the later
                // ErrorsCount check returns false for the row.
                if (DateTime.TryParse(row["Document date"].ToString(), out tryDateTime))
                {
                    ImportObject.DocumentDate = tryDateTime;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Order date"))
            {
                // An order date that does not parse is skipped with no error.
                try
                {
                    if (DateTime.TryParse(row["Order date"].ToString(), out tryDateTime))
                    {
                        ImportObject.OrderDate = tryDateTime;
                    }
                }
                catch { }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Order number"))
            {
                ImportObject.OrderNumber = row["Order number"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            }    
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Non-operating profit account"))
            {
                ImportObject.NonOperatingProfitAccount = row["Non-operating profit account"].ToString().Trim();
            }    
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Parent account for a buyer"))
            {
                ImportObject.ParentForResponsiblePerson = row["Parent account for a buyer"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for supply"))
            {
                ImportObject.IncomesAccountForSupply = row["Incomes account for supply"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for zero VAT supply"))
            {
                ImportObject.IncomesAccountForZeroVAT = row["Incomes account for zero VAT supply"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Incomes account for untaxed supply"))
            {
                ImportObject.IncomesAccountForUntaxed = row["Incomes account for untaxed supply"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for item write off"))
            {
                ImportObject.ExpenseForWriteOffAccount = row["Expense account for item write off"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Expense account for fixed asset write off"))
            {
                ImportObject.ExpenseAccountForFixedAssetWriteOff = row["Expense account for fixed asset write off"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payable VAT account"))
            {
                ImportObject.PayableVATAccount = row["Payable VAT account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payable excise account"))
            {
                ImportObject.PayableExciseAccount = row["Payable excise account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Correspondent expense account"))
            {
                ImportObject.CorrespondentExpenseAccount = row["Correspondent expense account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Profit tax payable account"))
            {
                ImportObject.ProfitTaxPayableAccount = row["Profit tax payable account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Profit tax rate"))
            {
                // The profit tax rate is converted with GetDoubleValue, to which the value 8 is
                // passed.
                ImportObject.ProfitTaxRate = MyDORVOTRO_Tools.GetDoubleValue(row["Profit tax rate"].ToString(), 8);
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            } 
            // Status is applied only during an import started from this form's import commands,
            // never during paste.
            if (IsExportImport && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
            {
                ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
            }

            bool HasEntries = false;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Has entries"))
            {
                HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
            {
                ImportObject.SalePriceType = MyDORVOTRO_Tools.GetStringValue(row["Price type"].ToString());
            }
            
            // Every existing line is marked unchecked; lines taken from the file are checked, and
            // unchecked lines are deleted after the merge, so the document ends up with exactly
            // the lines present in the file.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(System.Boolean));
            }
            for (int ii = 0; ii < ImportObject.ItemsView.Rows.Count; ii++ )
            {
                ImportObject.ItemsView.Rows[ii]["Checked"] = false;
            }

            int NewRowindex;

            if (InsertImportedRecords)
            {
                // For inserts, lines are linked by the OA_TransactionsID value of the header row
                // in the file, not by the new document's ID, which exists only after Update.
                DataRow[] rowsItems = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");

                // A header with no lines records error 51195 and, during import, copies it to the
                // row's status columns before clearing the error list, so this alone does not stop
                // the document from being saved. Paste rows skip this because they lack the status
                // columns added by ListImportData.
                if (rowsItems.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                // Each file line becomes a new checked line. Each field is copied in its own try,
                // so a column missing from the lines table or a value the target column rejects
                // skips only that field.
                for (int k = 0; k < rowsItems.Length; k++)
                {
                    ImportObject.ItemsView.Rows.Add();
                    NewRowindex = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[NewRowindex]["Checked"] = true;

                    try
                    {
                        // An inventory number, when given, is used to identify the item; only when
                        // it is blank is the item ID taken instead.
                        if (rowsItems[k]["Inventory number"].ToString().Trim() != "")
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Inventory number"] = rowsItems[k]["Inventory number"];
                        }
                        else
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["OA_ItemsID"] = rowsItems[k]["OA_ItemsID"];
                        }

                    }
                    catch { }

                    try
                    {
                        // Excess and shortage are copied only when greater than zero, so a blank
                        // or zero value leaves the new line's default.
                        if (MyDORVOTRO_Tools.GetDoubleValue(rowsItems[k]["Excess"].ToString(), 8) > 0)
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Excess"] = rowsItems[k]["Excess"];
                        }
                    }
                    catch { }

                    try
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(rowsItems[k]["Shortage"].ToString(), 8) > 0)
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Shortage"] = rowsItems[k]["Shortage"];
                        }
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Identity number"] = rowsItems[k]["Identity number"];
                    }
                    catch { }


                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Amount"] = rowsItems[k]["Amount"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["VATRate"] = rowsItems[k]["VATRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["VAT"] = rowsItems[k]["VAT"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["ExciseRate"] = rowsItems[k]["ExciseRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Excise"] = rowsItems[k]["Excise"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Prime cost"] = rowsItems[k]["Prime cost"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Prime cost"] = rowsItems[k]["Prime cost"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Cost centre"] = rowsItems[k]["Cost centre"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Item write-off expense account"] = rowsItems[k]["Item write-off expense account"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Comment"] = rowsItems[k]["Comment"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Cost unit"] = rowsItems[k]["Cost unit"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Actual stock balance"] = rowsItems[k]["Actual stock balance"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Actual stock balance unit"] = rowsItems[k]["Actual stock balance unit"];
                    }
                    catch { }

                    try
                    {
                        // Quantity in register unit is copied only when it is non-zero.
                        if (MyDORVOTRO_Tools.GetDoubleValue(rowsItems[k]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Quantity in register unit"] = rowsItems[k]["Quantity in register unit"];
                        }
                    }
                    catch { }
                }
            }
            else
            {
                DataRow[] rowsItems;
                rowsItems = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");

                if (rowsItems.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (int k = 0; k < rowsItems.Length; k++)
                {

                    int Mgr_ItemID = MyDORVOTRO_Tools.GetIntValue(rowsItems[k]["OA_ManagerialEntriesID"].ToString());
                    NewRowindex = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", Mgr_ItemID.ToString(), 0);
                    if (NewRowindex == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        NewRowindex = ImportObject.ItemsView.Rows.Count - 1;
                    }

                    ImportObject.ItemsView.Rows[NewRowindex]["Checked"] = true;
                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["OA_TransactionsID"] = rowsItems[k]["OA_TransactionsID"];
                    }
                    catch { }
                    try
                    {
                        if (rowsItems[k]["Inventory number"].ToString().Trim() != "")
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Inventory number"] = rowsItems[k]["Inventory number"];
                        }
                        else
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["OA_ItemsID"] = rowsItems[k]["OA_ItemsID"];
                        }
                    }
                    catch { }

                    // Unlike the insert path, excess and shortage are copied here whatever their
                    // value.
                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Excess"] = rowsItems[k]["Excess"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Shortage"] = rowsItems[k]["Shortage"];
                    }
                    catch { }


                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Identity number"] = rowsItems[k]["Identity number"];
                    }
                    catch { }


                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Amount"] = rowsItems[k]["Amount"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["VATRate"] = rowsItems[k]["VATRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["VAT"] = rowsItems[k]["VAT"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["ExciseRate"] = rowsItems[k]["ExciseRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Excise"] = rowsItems[k]["Excise"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Prime cost"] = rowsItems[k]["Prime cost"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Prime cost"] = rowsItems[k]["Prime cost"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Cost centre"] = rowsItems[k]["Cost centre"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Item write-off expense account"] = rowsItems[k]["Item write-off expense account"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Comment"] = rowsItems[k]["Comment"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Cost unit"] = rowsItems[k]["Cost unit"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Actual stock balance"] = rowsItems[k]["Actual stock balance"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[NewRowindex]["Actual stock balance unit"] = rowsItems[k]["Actual stock balance unit"];
                    }
                    catch { }

                    try
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(rowsItems[k]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            ImportObject.ItemsView.Rows[NewRowindex]["Quantity in register unit"] = rowsItems[k]["Quantity in register unit"];
                        }
                    }
                    catch { }
                }
            }


            // Rows are marked deleted and AcceptChanges then removes them, so the loop can walk by
            // index without shifting the rows still to visit.
            for (int l = 0; l < ImportObject.ItemsView.Rows.Count; l++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[l]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[l].Delete();
                }
            }
            ImportObject.ItemsView.AcceptChanges();

            //Mandatory fields must not be null
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            bool DoNotShowThisMessage;
            FormManagerialEntryQuestion MyQuestion;
            DialogResult DailogRes;

            // For import, the Has entries column decides whether entries are created or cleared; a
            // missing column counts as false and clears them.
            if (IsImport) 
            {
                if (HasEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // During paste, a document that reflects information in entries gets entries;
                // the others follow the answer given for this paste.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // When the question is suppressed by the stored DoNotShowThisMessage
                        // setting, the remembered answer is read from a separate key; otherwise
                        // the question dialog is shown and OK means create entries.
                        DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormInventoryOperationUpdate-CreateEntries", "False", MyDORVOTRO_Interface, true));
                        if (!DoNotShowThisMessage)
                        {
                            MyQuestion = new FormManagerialEntryQuestion("FormInventoryOperationUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            DailogRes = MyQuestion.ShowDialog();
                            if (DailogRes == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormInventoryOperationUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                        }
                    }
                    FistrQuesTionInPaste = false;
                }
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }
            
            // Errors raised while building entries also make the row fail.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }
		#endregion Copy/past

        /// <summary>
        /// The grid's copy and paste events go through the same clipboard code as the toolbar and
        /// menu commands.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress bar started by dataTreeGridView1_BeforeStartDelete once the grid has
        /// finished deleting.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the related binary documents for the current row in a modal form and then
        /// resynchronises that row from the view, so any columns affected by the attachments are
        /// refreshed. Nothing happens when there is no current row.
        /// </summary>
        private void ShowAttach()
        {
            int FiledIDValue = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            FiledIDValue = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyInventoryOperation.IDFieldName].ToString());
            FormBinaryDocuments RelatedDocumentForm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, FiledIDValue);
            RelatedDocumentForm.ShowDialog();

            MyInventoryOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyInventoryOperation.ViewName, MyInventoryOperation.IDFieldName, FiledIDValue);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Shows the two VAT type columns as translated names. The stored value -1 to 2 indexes
        /// VATTypes after adding one, so 0 shows VATTypes[1]. Values outside that range keep their
        /// raw display, and the empty catch also skips cells whose value is null.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int VALUE = 0;
            try
            {
                DataGridViewRow CurrentDataGridViewRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch(dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        VALUE = MyDORVOTRO_Tools.GetIntValue(CurrentDataGridViewRow.Cells["Owner VAT type"].Value.ToString());
                        if (VALUE < -1 || VALUE > 2)
                            break;
                        e.Value = VATTypes[VALUE + 1];
                        break;
                    case "DebitorCreditor VAT type":
                        VALUE = MyDORVOTRO_Tools.GetIntValue(CurrentDataGridViewRow.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (VALUE >= -1 && VALUE <= 2)
                            e.Value = VATTypes[VALUE + 1];
                        break;
                }
            }
            catch { }
        }


        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        /// <summary>
        /// Replaces the grid's log view with FormRecordLog for the OA_Transactions record of the
        /// row; with no row the ID stays 0. The log form is modeless and owned by the parent form,
        /// and a restore from it goes through EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            //Get Log
            int IDFieldValue = 0;
            if (e.RowIndex >= 0)
            {
                IDFieldValue = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            FormRecordLog MyForm = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", IDFieldValue, true, "");
            MyForm.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyForm.Show();

        }

        /// <summary>
        /// Restores the chosen log entries through JaldaDorTools; the handler is attached before
        /// the call so GetRestoredRecord runs once the record has been restored.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            //Restore from log
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            //wait until restored
            MyJaldaDorTools.AfterRestoreLog += GetRestoredRecord;
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "InventoryOperation");
        }

        /// <summary>
        /// Adds the restored record to the grid as a new row holding only its ID, fills it from the
        /// view, then moves the cursor to it and recomputes the grid statistics.
        /// </summary>
        void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            //For return focus
            int RowIndex = dataTreeGridView1.GetGridViewColIndex();
          
            DataRow MyRow;
            MyRow = dataTreeGridView1.SourceDataTable.NewRow();
            MyRow[MyInventoryOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);

            MyInventoryOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyInventoryOperation.ViewName, MyInventoryOperation.IDFieldName, e.IDValue);

            //for set cursor
            int ColIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyInventoryOperation.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(RowIndex, ColIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the list and the helper objects once the form is closed; this runs after
        /// FormClosing has saved the settings and style and raised the selection event.
        /// </summary>
        private void FormInventoryOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyInventoryOperation.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
