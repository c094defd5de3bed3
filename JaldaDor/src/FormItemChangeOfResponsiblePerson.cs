/*
 * Lists the records of items changing their responsible person in a tree grid. The user can add,
 * edit, delete, copy, paste, import and choose records, with the form shown either as an MDI child
 * or as a standalone selection window. The constructors capture the connection and display mode,
 * and Init lays out the controls, resolves filter and sort, fills DataTable through the business
 * object and binds it to the grid. Grid events route back here: insert and update open a separate
 * edit form, refresh and filter re-query through RefreshGrid, and delete, import and paste write
 * through the business object before syncing single grid rows by ID. On closing, filter, sort,
 * grid style and form options are saved, and GetItemChangeOfResponsiblePersonID reports
 * SelectedIDs and whether Choose was clicked.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormItemChangeOfResponsiblePerson : Form, TranslateMDI
    {
        #region Events

        #region GetID

        /// <summary>
        /// Raised from FormClosing with SelectedIDs and the OKClicked flag, so a caller that
        /// subscribes learns what was chosen even when the form was shown modelessly.
        /// </summary>
        public event GetItemChangeOfResponsiblePersonIDEventHandler GetItemChangeOfResponsiblePersonID;

        /// <summary>
        /// The null check lets the form close normally when nobody has subscribed.
        /// </summary>
        protected virtual void OnGetItemChangeOfResponsiblePersonID(GetItemChangeOfResponsiblePersonIDEventArgs e)
        {
            if (GetItemChangeOfResponsiblePersonID != null)
            {
                GetItemChangeOfResponsiblePersonID(this, e);
            }
        }

        #endregion GetID

        #endregion Events

        #region Variables

        #region Form variables

        /// <summary>
        /// Identifier handed to the grid in SetDataSourse along with the toolstrips and Tools menu.
        /// </summary>
        String TaskMenuGUID = "24DCB2D2-36EE-4C01-9DD7-496EF035933A";
        /// <summary>
        /// Comma-separated column list given to the grid for import, to
        /// BackTranslateDatatableColumns and to the import result form. fillPropertiesFromImportRow
        /// reads these same names from imported and pasted rows, so a rename must be made in both
        /// places.
        /// </summary>
        private String ColumnNamesForImport = "OA_ItemChangeOfResponsiblePersonID,Transmetted,OA_ItemsID,Item inventory number,Previous responsible person identity number,Next responsible person identity number,Comment,Cost centre";

        private String DBName;

        /// <summary>
        /// Filter definition in XML form. Filter holds the WHERE text derived from it by
        /// GetWHERE_From_FilterXML, and both must be updated together, as AfterConstructFilter
        /// does.
        /// </summary>
        private String FilterXML = "";
        /// <summary>
        /// Current sort text. It is updated by AfterConstructSort, saved on closing and applied
        /// when copying to the clipboard.
        /// </summary>
        private String SORT_String = "";
        private String Filter = "";

        /// <summary>
        /// Shared database object that also queues errors. Most steps here report failure by adding
        /// to its ErrorDataTable and then calling ShowErrorMessage.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;

        private System.Resources.ResourceManager LocRM;

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private OA_BusinessObject.ItemChangeOfResponsiblePerson MyItemChangeOfResponsiblePerson = new OA_BusinessObject.ItemChangeOfResponsiblePerson();
        /// <summary>
        /// Rows currently loaded for the grid. RefreshGrid replaces this table, and the filter and
        /// refresh handlers pass the new one back to the grid.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private Boolean isDBCompactEdition;

        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        
        /// <summary>
        /// Comma-separated IDs. On input they are the rows to preselect in Load; after Choose they
        /// are the selected rows, and they are sent out through the closing event.
        /// </summary>
        public String SelectedIDs = "";
        
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        
        /// <summary>
        /// Holds the ID of the last selected row after Choose, for callers that need a single
        /// value.
        /// </summary>
        public int SelectedID;
        
        /// <summary>
        /// Set only by buttonOK_Click, so closing with Close, Escape or the window box reports
        /// false to subscribers.
        /// </summary>
        private bool OKClicked = false;
        
        /// <summary>
        /// Display names for item types 0 to 2. Init fills them and Load translates them;
        /// CellFormatting then shows them in place of the stored number.
        /// </summary>
        private String[] ItemTypes = new String[3];

        #endregion Form variables

        #endregion Variables

        #region Public

        /// <summary>
        /// A call that passes only these three arguments binds to this constructor rather than to
        /// the one with optional parameters. ShowChooseButton then stays false and SelectedIDs,
        /// Filter and SORT_String keep their initial empty values.
        /// </summary>
        public FormItemChangeOfResponsiblePerson(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Only one of DBCeConnection and DBConnection is set, chosen by whether the database
            // is the compact edition.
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

            // InitializeComponent must run before Init, because Init repositions and reconfigures
            // the designer controls.
            InitializeComponent();

            try
            {
                // Any exception from Init is queued on ActiveDatabase rather than thrown. Load
                // shows it once the form appears, so the form can open with an empty grid.
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        
        /// <summary>
        /// Selection-window constructor: pFilter_String is filter XML rather than a WHERE clause,
        /// since Init converts it with GetWHERE_From_FilterXML in non-MDI mode.
        /// </summary>
        public FormItemChangeOfResponsiblePerson(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, String pSelectedIDs = "", String pFilter_String = "", String pSORT_String = "", Boolean pShowChooseButton = true)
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

            // The taskbar entry is shown only when no owner form is set at this point.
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
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        #endregion Public
        
        #region Private methods
        
        /// <summary>
        /// Runs once from a constructor. It lays out controls by display mode, enables the grid
        /// features, resolves filter and sort, loads the data and binds it, then translates the
        /// form. TranslateMDIForm sets LocRM, which Load and BeforeStartDelete use later.
        /// </summary>
        private void Init()
        {
            // Stores the enum names of ItemTypeENUM values 0, 1 and 2. Load later replaces them
            // with translated text.
            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = ((OA_BusinessObject.ItemTypeENUM)i).ToString();
            }
            
            // As an MDI child the grid fills the whole client area and the Choose and Close
            // buttons are hidden. The hidden menu strip is left to the parent.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // UseWaitCursor applies to the whole application, and DoEvents lets the cursor
                // change paint before the data loads.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                this.MinimizeBox = false;

                // Standalone mode shows the three toolstrips side by side at the top. AutoSize is
                // turned off so the designer widths stay fixed while they are chained.
                this.toolStripAction.Visible = true;
                this.toolStripTools.Visible = true;
                this.toolStripMiscellaneous.Visible = true;

                this.toolStripAction.AutoSize = false;
                this.toolStripTools.AutoSize = false;
                this.toolStripMiscellaneous.AutoSize = false;

                // With the designer sizes, toolStripTools goes to X = 0 + 156 = 156 and
                // toolStripMiscellaneous to X = 156 + 322 = 478, both at Y 0.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
            
                // The grid starts right under the toolstrip, at Y = 0 + 25 = 25.
                this.dataTreeGridView1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without the buttons the grid extends over their row: 389 - 0 - 25 + 24 - 2 =
                    // 386 pixels high.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons the grid stops above them: 389 - 0 - 25 - 2 = 362 pixels
                    // high.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }
            
            //Set grid controlls
            this.dataTreeGridView1.EnableInsert = true;
            // These switches turn on the grid's built-in features. Insert and update are still
            // intercepted by BeforeInsert and BeforeUpdate, which open the separate edit form.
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
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // The MDI view restores its last filter and sort from settings keyed by form name
                // plus "/" plus the database name. FormClosing writes the same keys back.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // In selection mode the constructor argument is taken as filter XML. A saved sort,
                // stored under "/Selection" followed directly by the database name, is used only
                // when the caller passed none.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }

            //Fill Data table
            if (!MyItemChangeOfResponsiblePerson.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                // A failed load is reported but not fatal: binding continues with whatever
                // DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);               
            }
            this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // The grid receives the data table, the view name, the filter XML, the sort and the
            // Tools toolstrip, Miscellaneous toolstrip and Tools menu.
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyItemChangeOfResponsiblePerson.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML,
                SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, TaskMenuGUID);

            // Translation must follow binding so the grid's columns exist. It also sets LocRM,
            // which Load and BeforeStartDelete need.
            TranslateMDIForm();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            
            // Shows any errors queued during loading, including one from a failed fill that was
            // already reported above.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Re-reads the list with the current Filter into a new DataTable. Callers must then hand
        /// DataTable to the grid through the event argument, since the grid is not rebound here.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A forced garbage collection runs only when the database setting EnableLaunchGCC is
            // the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MyItemChangeOfResponsiblePerson.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            
        }

        #endregion Private methods

        #region Form Events

        #region Loading

        /// <summary>
        /// Translates the form's captions and keeps the returned ResourceManager in LocRM. Load
        /// uses it to translate ItemTypes, and BeforeStartDelete uses its BaseName.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);

        }

        private void FormItemChangeOfResponsiblePerson_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Errors queued by a constructor, including one from a caught Init exception, become
            // visible here.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }

            // Focuses the inner grid, then marks the rows whose IDs are listed in SelectedIDs. An
            // empty string leaves nothing preselected.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyItemChangeOfResponsiblePerson.IDFieldName);
            
            // Runs after TranslateMDIForm has set LocRM, so item type names are translated before
            // any cell shows them.
            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM, "", "");
            }
        }
        
        #endregion Loading

        #region Closing

        /// <summary>
        /// Save-then-notify order: settings are written before subscribers hear of the choice. MDI
        /// mode saves filter and sort under the per-database keys, while selection mode saves only
        /// the sort under the "/Selection" key, so a filter passed in by a caller is never stored.
        /// </summary>
        private void FormItemChangeOfResponsiblePerson_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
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

            // Subscribers receive SelectedIDs as it stands. If Choose was not clicked, this is
            // still the value passed to the constructor.
            OnGetItemChangeOfResponsiblePersonID(new GetItemChangeOfResponsiblePersonIDEventArgs(SelectedIDs, OKClicked));
        }
        #endregion Closing

        #region dataTreeGridView1

        #region AfterConstructFilter

        /// <summary>
        /// The grid has built a new filter. The XML and the WHERE text are both refreshed, the data
        /// is re-queried, and the new table goes back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            RefreshGrid();

            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            
        }

        #endregion AfterConstructFilter

        #region BeforeInsert

        /// <summary>
        /// Cancelling stops the grid's own insert. The edit form opens instead with action 0, and
        /// on OK the new row is added to the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        #endregion BeforeInsert

        #region BeforeRefreshGrid

        /// <summary>
        /// Handles the grid's refresh request by re-querying with the current Filter and passing
        /// back the new table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            RefreshGrid();

            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            
        }

        #endregion BeforeRefreshGrid

        #region BeforeStartDelete

        /// <summary>
        /// Called for each row being deleted. Progress is started only when the grid flags the
        /// start; each row's ID is read from SourceDataTable at e.RowIndex and deleted through the
        /// business object.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);
            }

            // On a failed delete the progress bar is closed and e.Cancel is set so the grid stops;
            // the queued error is then shown.
            if (!MyItemChangeOfResponsiblePerson.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyItemChangeOfResponsiblePerson.IDFieldName].ToString()), ActiveDatabase, true, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);                    
            }

            // Progress(-1) is called after every row, including a failed one. AfterEndDelete
            // closes the progress bar on the normal path.
            MyDORVOTRO_Interface.Progress(-1);
        }

        #endregion BeforeStartDelete

        #region BeforeUpdate

        /// <summary>
        /// Editing is redirected to the edit form with action 1, which reads the ID of the grid's
        /// current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;

            CallFormUpdate(1, false);
        }

        #endregion BeforeUpdate

        #endregion dataTreeGridView1

        #region buttonOK_Click

        /// <summary>
        /// Builds the result from the grid's selected rows, then closes the dialog with OK. With
        /// nothing selected the grid signals that a value is required, and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            // For example, selected row indexes 4 and 7 holding IDs 12 and 30 give SelectedIDs
            // "12,30" and SelectedID 30. SelectedIDs is cleared first, so an empty selection
            // leaves it empty.
            Int32[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            
            if (RowIndexes != null && RowIndexes.Length > 0)
                {
                    // multiple IDs (comma separated)
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyItemChangeOfResponsiblePerson.IDFieldName];


                        // single ID (return the last selected ID)
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyItemChangeOfResponsiblePerson.IDFieldName].ToString());

                    }
                }

            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
          
            // OKClicked must be set before Close, because FormClosing reads it to build the event
            // arguments.
            OKClicked = true;

            // Setting DialogResult lets a caller that used ShowDialog see OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #endregion buttonOK_Click

        #region buttonClose_Click

        /// <summary>
        /// Closing here leaves OKClicked false, so the closing event reports no choice.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion buttonClose_Click

        #region CallFormUpdate

        /// <summary>
        /// Opens FormItemChangeOfResponsiblePersonUpdate modally for action 0 (insert) or 1
        /// (update). On OK it refreshes only the affected grid row and puts the cursor back on the
        /// same column.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, Boolean AddChild)//Add =0, Update=1, Delete=2
        {
            if (pUpdateAction == 2)//not used Delete=2
            {
                return;
            }
            
            // Column and row are captured before the dialog. Afterwards the row is found again by
            // ID, because an insert or sort can move it.
            Int32 CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();//for set cursor
            Int32 CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();//for set cursor
            Int32 ID = 0;

            // An update needs the ID of the grid's current row; an insert passes 0.
            if (pUpdateAction > 0)
            {
                ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemChangeOfResponsiblePerson.IDFieldName].ToString());
            }

            FormItemChangeOfResponsiblePersonUpdate MyFormItemChangeOfResponsiblePersonUpdate = new FormItemChangeOfResponsiblePersonUpdate(pUpdateAction, ID, this.ActiveDatabase, MyDORVOTRO_Interface);
            // The owner is set so the edit form stays tied to this window.
            MyFormItemChangeOfResponsiblePersonUpdate.Owner = this;
            if (MyFormItemChangeOfResponsiblePersonUpdate.ShowDialog() == DialogResult.OK)
            {
                // After OK the ID is read back from the edit form, so a newly inserted record's ID
                // is used from here on.
                ID = MyFormItemChangeOfResponsiblePersonUpdate.ID;

                if (pUpdateAction == 0) //Insert
                {
                    // For an insert, a row holding only the new ID is appended first.
                    // ListSynchronizeOneRecord can then fill its other columns from the view by
                    // ID.
                    DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newDataRow[MyItemChangeOfResponsiblePerson.IDFieldName] = MyFormItemChangeOfResponsiblePersonUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
                }

                MyItemChangeOfResponsiblePerson.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItemChangeOfResponsiblePerson.ViewName, MyItemChangeOfResponsiblePerson.IDFieldName, ID);
            
                // The row is located by ID in the displayed grid and the cursor goes to that row
                // in the column captured before the dialog.
                CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, MyItemChangeOfResponsiblePerson.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
                dataTreeGridView1.Focus();

            }
        }

        #endregion CallFormUpdate

        #region Tools

        /// <summary>
        /// This handler and the ones below pair each menu item with its toolbar button and forward
        /// the click to the matching grid command, so both stay in step.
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

        #endregion Tools

        #region FormKeyDown

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control. The MDI child
        /// view ignores them.
        /// </summary>
        private void FormItemChangeOfResponsiblePerson_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the form only when DetectFocusOnFormControll returns true for this
                // form.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }
            // Enter acts like Choose, but only when the Choose button is shown.
            if (e.KeyCode == Keys.Return && ShowChooseButton)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                } 
            }
        }

        #endregion FormKeyDown

        #region dataTreeGridView1

        /// <summary>
        /// Keeps the grid's latest sort. It is saved on closing and applied when copying rows.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved here; FormClosing saves the style in any case.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
                
        #endregion dataTreeGridView1

        #region Form options

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Both the menu item and the toolbar button reach the grid's form options through this
        /// method.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        #endregion Form Options

        #region dataTreeGridView1
        
        /// <summary>
        /// Handles a value returned from a grid button. The code treats "-1" as a refresh request;
        /// any other value is taken as a comma-separated list of IDs whose rows are reloaded and
        /// synchronised into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")//Refresh
            {
                // The refresh and the synchronisation below are marshalled onto the grid's thread
                // with Invoke when the call arrives from another thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            ItemChangeOfResponsiblePerson ForSyncronization = new ItemChangeOfResponsiblePerson();
            DataTable TMPDataTable = new DataTable();
            String SafeIDs = "";
            // Only entries that parse as integers go into the IN list. For example, "5, x,7" gives
            // SafeIDs "5,7".
            foreach (String IDValue in e.ReturnValue.Split(','))
            {
                Int32 ParsedID;
                if (Int32.TryParse(IDValue.Trim(), out ParsedID))
                {
                    if (SafeIDs != "")
                    {
                        SafeIDs += ",";
                    }
                    SafeIDs += ParsedID.ToString();
                }
            }
            // Loads only the returned records into a temporary table, which is the source for the
            // row-by-row sync below.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
            // When ShowErrorMessage returns true, the grid is left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }
            // The raw split values, not SafeIDs, are the keys passed to
            // SynchronizeDataTableOneRecord below.
            String[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // Each returned ID is copied from the temporary table into the grid's
                    // SourceDataTable, and the grid is repainted once after the loop.
                    DataTable TMPDataTable1 = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPDataTable1, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                });
            }
        }
        #endregion dataTreeGridView1
        
        #region dataTreeGridView1_ImporFormOKClick

        /// <summary>
        /// Runs when the user confirms the import dialog. It reads the file into a table, imports
        /// it row by row through ListImportData, then pulls the affected records from the database,
        /// syncs them into the grid and shows a result window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            ImportData MyImportData = new VELVETRO.ImportData();
            OA_BusinessObject.ItemChangeOfResponsiblePerson ImportObject = new OA_BusinessObject.ItemChangeOfResponsiblePerson();
                      
            Boolean IsReadOK = true;

            Boolean IsListImportDataOk = true;

            // The file is read according to the chosen import type. The import runs only if the
            // read succeeds.
            IsReadOK = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

            if (IsReadOK)
            {
                IsListImportDataOk = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }
            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            
            // A read failure is shown from MyImportData's own description, because nothing was
            // queued on ActiveDatabase.
            if (!IsReadOK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            // ListImportData returns false only when a required column is missing; per-row
            // failures are recorded in the table and shown by the result window instead.
            if (!IsListImportDataOk)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }

            //Synchronize data grid 
            DataTable SynchronizedDatatable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // The IN list is built by ConcatenateIDs from the imported table's ID column, using
            // the OA_ImportSucceeded result column that ListImportData adds.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(SynchronizedDatatable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window is modeless and owned by the parent form, so it can stay open
                // beside the grid.
                VELVETRO.FormFormImportResult MyFormFormImportResult = new VELVETRO.FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyItemChangeOfResponsiblePerson.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();

                //Set the cursor to the imported row
                try
                {
                    // Moves to the first record in SynchronizedDatatable. Any exception, such as
                    // one from an empty result, is swallowed, and the cursor then stays where it
                    // was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, SynchronizedDatatable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        #endregion dataTreeGridView1_ImporFormOKClick
        
        #region ListImportData

        /// <summary>
        /// Imports every row through one shared ImportObject: AddNew or Get, then fill the
        /// properties, then Update. Four result columns are added to the table and filled per row.
        /// It returns false only if the column check fails.
        /// </summary>
        private Boolean ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, Boolean InsertImportedRecords, OA_BusinessObject.ItemChangeOfResponsiblePerson ImportObject)
        {
            // for backtranslate error messages
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            // for backtranslate error messages

            // imported columns Check
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            // An empty file counts as success, and no progress bar or result columns are created.
            Int32 ImportRowsCount = ImportedDataTable.Rows.Count;

            if (ImportRowsCount == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            Boolean ReturnValue = true;

            Int32 progressRow = 0;

            // add import result columns to ImportedDataTable
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(String));

            // loop thought imported rows
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked succeeded only after AddNew or Get,
                // property fill and Update all succeed, in that short-circuit order.
                row["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(progressRow);
                progressRow += 1;

                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update())
                {
                    // Writing the database ID back into the row lets the grid sync query the
                    // inserted records.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    // added successful
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // error on read, Add or Update
                    Int32 LastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    // Only the last queued error is copied into the row. The queue is then
                    // cleared, because fillPropertiesFromImportRow fails whenever any error is
                    // still queued, which would fail every later row.
                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            return ReturnValue;
        }

        /// <summary>
        /// Prepares the shared object for one row. Insert mode starts a new record; otherwise the
        /// existing record is loaded by the row's ID value, read through GetIntValue.
        /// </summary>
        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, OA_BusinessObject.ItemChangeOfResponsiblePerson ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase, true))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true, true))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion ListImportData

        #region CheckImportedDataTableColumns

        /// <summary>
        /// Requires the ID column and "Comment" in the imported table, checked in that order, and
        /// queues error 51003 for the first one missing. The ID column is required even when
        /// inserting.
        /// </summary>
        private Boolean CheckImportDataTableColumns(DataTable ImportedResultsDataTable, Boolean InsertImportedRecords, OA_BusinessObject.ItemChangeOfResponsiblePerson ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Comment"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Comment</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }

        #endregion CheckImportedDataTableColumns

        #region toolStripButtonDrillDown

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }
        #endregion toolStripButtonDrillDown

        #region toolStripButtonCopy

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        #endregion toolStripButtonCopy

        #region copyToolStripMenuItem

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        #endregion copyToolStripMenuItem

        #region toolStripButtonPaste

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        #endregion toolStripButtonPaste

        #region pasteToolStripMenuItem

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        #endregion pasteToolStripMenuItem

        #region CopyToClipboard

        /// <summary>
        /// Copies the selected records to the clipboard as a DataSet. The rows are re-read from the
        /// database by ID with the current SORT_String, so the copy holds the full columns in the
        /// list's sort order.
        /// </summary>
        private void CopyToClipboard()
        {
            // only selected rows sorted in selection order will copied to datatable
            DataTable SelectedRowsDataTable = new DataTable();
            SelectedRowsDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            OA_BusinessObject.ItemChangeOfResponsiblePerson ComplexObject = new OA_BusinessObject.ItemChangeOfResponsiblePerson();

            String FilterForCopy = Filter;

            // sorted datatable required
            FilterForCopy = ComplexObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedRowsDataTable, ComplexObject.IDFieldName) + ")";

            DataTable SortedDataTable = new DataTable();

            if (!ComplexObject.ListFillData(ActiveDatabase, ref SortedDataTable, 0, FilterForCopy, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }

            DataSet ClipboardDataSet = new DataSet();
            // The table is copied into a new DataSet and stored under the format name
            // "System.Data.DataSet", which PasteFromClipboard looks for.
            ClipboardDataSet.Tables.Add(SortedDataTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ClipboardDataSet));
        }

        #endregion CopyToClipboard

        #region PasteFromClipboard

        /// <summary>
        /// Pastes only a DataSet placed under "System.Data.DataSet"; any other clipboard content is
        /// ignored. When GetDataObject returns null, an empty DataObject makes the presence check
        /// fail.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject SystemClipboard = Clipboard.GetDataObject() ?? new DataObject();

            DataSet PastedDataSet;
            if (SystemClipboard.GetDataPresent("System.Data.DataSet"))
            {   
                PastedDataSet = (DataSet)SystemClipboard.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            // Only the first table is used, which is the single table CopyToClipboard writes.
            DataTable PastedDataTable = PastedDataSet.Tables[0];

            ListPasteData(ActiveDatabase, PastedDataTable);
        }

        #endregion PasteFromClipboard

        #region ListPasteData

        /// <summary>
        /// Inserts each pasted row as a new record through the shared PasteObject and appends it to
        /// the grid. Errors are collected row by row and shown together at the end.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            Int32 PasteRowsCount = PastedDataTable.Rows.Count;

            if (PasteRowsCount == 0)
            {
                return;
            }

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            Int32 progressRow = 0;

            OA_BusinessObject.ItemChangeOfResponsiblePerson PasteObject = new OA_BusinessObject.ItemChangeOfResponsiblePerson();

            // Column index and row count are captured before pasting. The first appended row lands
            // at the old count, so with 40 rows and 3 pasted, the new rows are 40 to 42 and the
            // cursor goes to row 40.
            Int32 CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;

            Int32 SourceDataTableRowsCount = dataTreeGridView1.SourceDataTable.Rows.Count;

            // PasteErrors copies only the schema of the error table. It gathers the errors from
            // all rows while the live queue is kept empty between rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            // loop thought imported rows
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(progressRow);
                progressRow += 1;
                // Errors left by the previous row are moved aside and the queue is cleared, so the
                // ErrorsCount check in fillPropertiesFromImportRow sees only this row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Paste always inserts, even though each row carries the ID of the record it was
                // copied from.
                if (DetectCodeAndParent(row, true, PasteObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, PasteObject))
                    {
                        if (PasteObject.Update())
                        {
                            //Synchronize data grid 
                            DataRow NewDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                            // A row holding only the new ID is appended, then filled from the view
                            // by ListSynchronizeOneRecord.
                            NewDataRow[PasteObject.IDFieldName] = PasteObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(NewDataRow);

                            PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
                        }
                    }
                }
            }

            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, SourceDataTableRowsCount);

            MyDORVOTRO_Interface.ProgressFinish();

            // The last row's errors are merged in, and the full set is put back into the live
            // queue so one ShowErrorMessage call reports every failed row.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
        }

        /// <summary>
        /// Copies the known columns of one import or paste row onto the business object. It returns
        /// false if the ID is blank or if any error is queued on ActiveDatabase, including errors
        /// added before this call.
        /// </summary>
        private Boolean fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.ItemChangeOfResponsiblePerson PasteObject)
        {
            // The reported row number is one-based: the third row of the table is reported as row
            // 3.
            if (row[PasteObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            DateTime DTParseResult;
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Transmetted"))
            {
                // A blank Transmetted value becomes the current time. An unparsable value queues
                // an error but filling continues, and the final ErrorsCount check then makes the
                // row fail.
                if (string.IsNullOrEmpty(row["Transmetted"].ToString()))
                {
                    PasteObject.Transmetted = DateTime.Now;
                }
                else if(DateTime.TryParse(row["Transmetted"].ToString(), out DTParseResult))
                {
                    PasteObject.Transmetted = DTParseResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "<T>Transmetted</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }
            
            // A non-blank inventory number takes precedence over OA_ItemsID; OA_ItemsID is used
            // only when the inventory number column is missing or blank.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Item inventory number") && row["Item inventory number"].ToString().Trim() != "")
            {
                PasteObject.InventoryNumber = row["Item inventory number"].ToString().Trim();
            }
            else if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ItemsID"))
            {
                PasteObject.OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString().Trim());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                PasteObject.Comment = row["Comment"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre"))
            {
                PasteObject.CostCentreName = row["Cost centre"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Previous responsible person identity number"))
            {
                PasteObject.PreviousResponsiblePersonIdentityNumber = row["Previous responsible person identity number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Next responsible person identity number"))
            {
                PasteObject.NextResponsiblePersonIdentityNumber = row["Next responsible person identity number"].ToString().Trim();
            }

            // This checks the whole shared error queue, which is why ListImportData and
            // ListPasteData clear it between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        #endregion fillPropertiesFromImportRow

        #region BeforePaste

        /// <summary>
        /// The grid's paste and copy requests are routed to this form's clipboard handling.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        #endregion BeforePaste

        #region BeforeCopy

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        #endregion BeforeCopy

        #region BeforeDelete

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        #endregion BeforeDelete

        #region AfterEndDelete

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened for the delete run.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, System.EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        #endregion AfterEndDelete

        #region FormClosed

        /// <summary>
        /// Runs after FormClosing has saved settings and raised the selection event. The helper
        /// objects, the business object and the grid are disposed here.
        /// </summary>
        private void FormItemChangeOfResponsiblePerson_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyItemChangeOfResponsiblePerson.Dispose();
            dataTreeGridView1.Dispose();

            // As in RefreshGrid, a forced collection depends on EnableLaunchGCC being "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

        }
        /// <summary>
        /// Colours item codes by item type and shows translated type names. The row is taken from
        /// SourceDataTable at the grid's row index, and any exception, such as a missing column, is
        /// swallowed so the cell keeps its default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (((DataGridView)dataTreeGridView1.treeGridView1).Columns[e.ColumnIndex].Name)
                {
                    case "Item code":
                        // Type "0" and "1" get their own colours; any other value, including an
                        // empty one, gets the service colours.
                        if (row["Item type"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (row["Item type"].ToString() == "1")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;

                    case "Item type":
                        Int32 ItemTypeIndex = MyDORVOTRO_Tools.GetIntValue(row["Item type"].ToString());

                        // Only 0, 1 and 2 index into ItemTypes; any other number leaves the stored
                        // value as it is.
                        if (ItemTypeIndex >= 0 && ItemTypeIndex <= 2)
                        {
                            e.Value = ItemTypes[ItemTypeIndex];
                        }

                        break;

                }
            }
            catch
            {
            }
        }


        #endregion FormClosed

        #endregion Form Events
    }
}
