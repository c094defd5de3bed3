/*
 * Shows two linked grids: the upper one lists employees loaded through Employee with the current
 * filter and sort, and the lower one shows one employee's salary accrual fields, one row per
 * month, for the year read from the salary parameters. Init builds both grids and takes filter and
 * sort either from saved settings or from the constructor arguments. Selection changes in the
 * upper grid call RefreshGrid on the lower grid, and the lower grid's BeforeRefreshGrid handler
 * reloads the accruals through GetAccrueds. Only the current month's row can be edited, and each
 * edit is saved through UpdateEmployeeYearAccrueds. Import, export, copy and paste move employees
 * and their accrual rows as a two-table DataSet, and closing saves the filter, sort and grid
 * styles and raises GetEmployeeAccruedsID.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;
using System.Resources;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormEmployeeAccrueds : Form, TranslateMDI
    {

//Выбранный Employee из грида
public event GetEmployeeAccruedsIDEventHandler GetEmployeeAccruedsID; 
 
        /// <summary>
        /// Passed to the upper grid's SetDataSourse as its task menu identifier; the lower grid
        /// gets an empty string in that position.
        /// </summary>
        private const string TaskMenuGUID = "74E12908-EE59-4329-8B8E-7DC64BB1FA44";

        /// <summary>
        /// Database wrapper supplied by the caller. Every load and save goes through it, and so
        /// does the shared error list, whose table is read and cleared row by row during import and
        /// paste.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Decides which of the two connection fields the constructors fill: the compact edition
        /// connection or the SQL Server connection.
        /// </summary>
        private Boolean isDBCompactEdition;
        // Interface structure for exchange
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        // Activity database connection
        private System.Data.SqlClient.SqlConnection DBConnection;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned by a constructor; the other
        /// stays null.
        /// </summary>
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        // 'true' if form open in selectable mode (DialogForm). The parameter is returned in DialogResult property.
        private Boolean ShowChooseButton;
        /// <summary>
        /// Two comma-separated column lists, one for each table of an import or export DataSet.
        /// Index 0 lists the employee columns, and index 1 lists the accrual rows keyed by
        /// OA_EmployeeID, Year and Month. Import requires exactly as many tables as this array has
        /// entries, and the export handler overwrites index 1 with the real accrual field names.
        /// </summary>
        string[] ColumnNamesForImport = new string[2] { "OA_EmployeeID,Identity number,Legal name,Department,Position title,Phone,Bank account,Bank code,ID card number,Cost centre,Comment,Valid from,Close date,Cost unit,Calendar,Fired date,Freelancer", "OA_EmployeeID,OA_SalaryAccruedsID,Year,Month,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,V,W,X,Y,Z,AA,AB,AC,AD,AE,AF,OA_DebitorCreditorID,Identity number,Employee" };
        // Work database name, for displaying on the form
        private String DBName;
        // Form show Mode
        private OAFormShowModeENUM OAFormShowMode;
        // Upon return from a calling function, this public variable containt the record ID choosen by the user, i.e. when a OK button pressed
        public Int32 SelectedID = 0;
        // Upon return from a calling function, this public variable containt the record IDs choosen by the user, separated with commas
        public string SelectedIDs = "";
        /// <summary>
        /// Filter in the grid's XML form; Filter holds the WHERE text derived from it by
        /// GetWHERE_From_FilterXML. Init and AfterConstructFilter keep both in step, and FilterXML
        /// is what FormClosing saves in MDI mode.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause passed to every employee list load; replaced when the grid builds a new sort
        /// and saved on closing under a key that depends on the show mode.
        /// </summary>
        private string SORT_String = "";
        // Filter for Select SQL-operator
        private string Filter = "";
        // Indicate, that OK button was clicked (not Escape)
        private Boolean OKClicked = false;
        /// <summary>
        /// Gate for SelectionChanged. It is false until Load finishes and again between
        /// AfterConstructSort and AfterSort, so row changes during setup or re-sorting do not
        /// reload the accrual grid.
        /// </summary>
        private Boolean FormAlreadyActivated = false;
        // For translations
        private ResourceManager LocRM;
        // Initialization
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Employee object behind the upper grid's list loads, row synchronisation and deletion;
        /// export, import and copy each create a local Employee instead.
        /// </summary>
        private Employee MyEmployee = new Employee();
        /// <summary>
        /// Holds the accrual table of the currently loaded employee (DataTableEmployeeAccrueds)
        /// together with the Year and Month it belongs to; the lower grid is bound to that table
        /// and GetAccrueds refills it.
        /// </summary>
        private Salary MySalary = new Salary();
        /// <summary>
        /// Its field list defines the lower grid's columns, one column per row of
        /// DataTableSalaryAccuredFields.
        /// </summary>
        private SalaryAccruedFields MySalaryAccuredFields = new SalaryAccruedFields();
        private EmployeeDepartment MyEmployeeDepartment = new EmployeeDepartment(); // for import
        /// <summary>
        /// Reused across import rows: ImportDebCred loads or creates each row's debitor/creditor in
        /// this single object, and error 51252 reads its Code and Name.
        /// </summary>
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        // DataTable to fill grid left form
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Filled once in Init with the accrual field definitions (Name, Repeatable field,
        /// Declaration) that become the lower grid's columns.
        /// </summary>
        private System.Data.DataTable DataTableSalaryAccuredFields = new System.Data.DataTable();
        /// <summary>
        /// Upper grid row whose accruals are currently shown. SelectionChanged skips the reload
        /// when the current row equals it, and -1 forces the next call to reload.
        /// </summary>
        private int PreviousSelectedRowIndex = -1;
        /// <summary>
        /// Year and Month read by GetAccrueds from the salary parameters record. Import uses them
        /// to choose the single accrual row per employee to apply, and both stay empty when that
        /// record is missing.
        /// </summary>
        private string SalaryParametersYear="";
        private string SalaryParametersMonth="";


        /// <summary>
        /// Constructor without selection arguments: SelectedIDs, Filter and SORT_String keep their
        /// empty defaults and ShowChooseButton stays false. It stores the database and interface,
        /// builds the controls and runs Init, and any exception from Init goes to the database
        /// error list instead of propagating.
        /// </summary>
        public FormEmployeeAccrueds(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {

            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            // Connect to database
            if (this.isDBCompactEdition)
            {
                // Only the connection for the active edition is copied from the database object.
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Initialization
            InitializeComponent();
            // Localization
            try
            {
                // Init loads data from the database, so a failure is logged and the form still
                // opens with whatever was built before the exception.
                Init();
            }
            catch (Exception er)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", er.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }
        }

        /// <summary>
        /// Constructor for selection use. pSelectedIDs are preselected on Load, and pFilter_String
        /// is taken as filter XML that Init converts to a WHERE clause. An empty pSORT_String lets
        /// Init fall back to the saved selection sort, and pShowChooseButton decides whether Return
        /// acts as OK.
        /// </summary>
        public FormEmployeeAccrueds(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            // Connect to database
            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Initialization
            InitializeComponent();
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            // Localization
            try
            {
                Init();
            }
            catch (Exception er)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", er.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
            }

        }

        /// <summary>
        /// Raises GetEmployeeAccruedsID only when a handler is attached; FormClosing calls it with
        /// the selected IDs and whether OK was pressed.
        /// </summary>
        protected virtual void OnGetEmployeeAccruedsID(GetEmployeeAccruedsIDEventArgs e)
        {
            if (GetEmployeeAccruedsID != null)
            {
                GetEmployeeAccruedsID(this, e);
            }
        }

        /// <summary>
        /// Builds and fills both grids; each constructor calls it once after InitializeComponent.
        /// The layout depends on the show mode. The upper grid is then bound to the employee list,
        /// and the lower grid is described column by column from the accrual field definitions.
        /// </summary>
        private void Init()
        {
            // aiļu skaitu import failā nevar mainīt un kolonnu secība failā nedrīkst mainīt failu tipus (string,int,decimal,date..), jo no tā ir atkarīga array ColumnNamesForImport nosaukuma atbilstība failam)
            // debitor creditor, === Identity number, Legal name, Department, Position title, Phone, Bank account, Bank code, ID card number, Cost centre, Comment, Valid from, Close date, Cost unit, Calendar, Fired date, Freelancer
            // aiļu skaitam un secībai jāatbilst tām aiļu grupām, kuras var trasportēt starp inner un outer databāzi !! (tās, kuras nesatur ID)
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // for Form toolsettings test
                this.MinimumSize = new Size(0, 0); // for start
                // In MDI mode the form has no OK/Close buttons, and the split container fills the
                // whole client area.
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                // Outside MDI mode the application-wide wait cursor is used, and DoEvents lets it
                // appear before the slow loads below.
                Application.UseWaitCursor = true; Application.DoEvents();
                MinimizeBox = false;
                // The three tool strips hidden by the designer are shown and placed side by side,
                // starting from toolStripAction. The split container is placed just below them and
                // sized to end 2 pixels above the OK button.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                splitContainer1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // With the designer layout (toolStripAction at Y=1, height 25, buttonOK at Y=390)
                // the height becomes 390 - 1 - 25 - 2 = 362, and the container starts at Y = 1 +
                // 25 = 26.
                splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }
            // buttons enable
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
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
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            // In MDI mode the saved filter and sort override anything passed in. Their setting key
            // joins the form name and the database name with a slash.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // override Filter setting when Form open by user
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the constructor's pFilter_String is taken as filter XML. An
                // empty sort falls back to a separate setting keyed Name + "/Selection" + DBName,
                // so selection sorts and MDI sorts are stored apart.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") { SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true); }
            }
            // Loads the employee list into DataTable with the chosen filter and sort. On failure
            // the errors are shown, but Init carries on and binds whatever the table holds.
            if (!MyEmployee.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
            { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // The grid gets only the employee column list; the accrual list at index 1 is used by
            // this form's own export and import code.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport[0];
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the upper grid to the employee view and hands it the main tool strips, the
            // Tools menu item and the task menu GUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyEmployee.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Loads the accrual field definitions, then calls GetEmployeeYearAccrueds with
            // employee ID 0. That call gives MySalary the Year and Month shown in the labels and
            // the accrual table whose column types the loop below reads.
            MySalaryAccuredFields.ListFillData(ActiveDatabase,ref  DataTableSalaryAccuredFields);
            MySalary.GetEmployeeYearAccrueds(ActiveDatabase, 0);

            // The month label shows the translated month name, not its number; GetAccrueds later
            // sets both labels again from the salary parameters record.
            labelMonth.Text = MyVELVETRO_Tools.TranslateString(MyDORVOTRO_Interface.GetMonthName(MySalary.Month, true, false, MyDORVOTRO_Interface.LanguageAbreviation), MyDORVOTRO_Interface, "JaldaDor");
            labeAccruedYear.Text = MySalary.Year.ToString();



            // Salaru grida konstruēšana
            dataTreeGridView2.EnableUpdate = true;
            // Only update, print, find, export, style and refresh are enabled for the accrual
            // grid; its rows come solely from the accrual table.
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableRefresh = true;
            // Describes the lower grid's columns explicitly in the layout
            // CreateFieldDescriptionTable sets up, one description row per column.
            System.Data.DataTable myConstructDataTable = new System.Data.DataTable();
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref myConstructDataTable);
            // Lauki
            myConstructDataTable.Rows.Add(new object[] { "OA_SalaryAccruedFieldsID", "OA_SalaryAccruedFieldsID", "OA_SalaryAccruedFieldsID", "", "", "", false, true, false, false, false, 0});
            myConstructDataTable.Rows.Add(new object[] { "Month", "Month", "Month", "", "", "", false, true, false, false, false, 0 });

            // One column per accrual field definition. The header is the field name, then "..." if
            // the field is marked repeatable, then " \n" and the declaration. For example, a
            // repeatable field A declared as Bonus gets the header "A... \nBonus".
            for (int i = 0; i < DataTableSalaryAccuredFields.Rows.Count; i++) 
            {
                string FieldName = DataTableSalaryAccuredFields.Rows[i]["Name"].ToString();
                string Header = FieldName + (MyDORVOTRO_Tools.GetBooleanValue(DataTableSalaryAccuredFields.Rows[i]["Repeatable field"].ToString()) ? "..." : "") + " \n" + DataTableSalaryAccuredFields.Rows[i]["Declaration"].ToString();
                // The edit type follows the data type of the column with the same name in
                // MySalary's accrual table.
                ColumnEditTypeENUM EditType=MyVELVETRO_Tools.DetectStandatdColumnType(MySalary.DataTableEmployeeAccrueds,FieldName);
                myConstructDataTable.Rows.Add(new object[] { FieldName, FieldName, Header, "", "", "", false, false, false, false, false, EditType }); 
            }
            // The lower grid does not reflect its enables on the main tools and menus; it gets
            // only its own small tool strip. After an edit the cursor stays on the edited row,
            // which is the only editable one.
            dataTreeGridView2.ReflectEnablesOnToolsAndMenus = false;
            dataTreeGridView2.AfterUpdateMoveCursorOnNextRow = false;
            dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;
            // The lower grid is registered under the form name plus "/DataTableEmployeeAccrueds",
            // not the plain form name the upper grid uses. It has no filter, sort or menu item.
            dataTreeGridView2.SetDataSourse(MySalary.DataTableEmployeeAccrueds, ActiveDatabase, myConstructDataTable, "", this.Name + "/DataTableEmployeeAccrueds", MyDORVOTRO_Interface, "", "", toolStripTools2, null, null, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", true);

            // Form translation to active language
            TranslateMDIForm();

            // Undoes whichever wait cursor was set at the start of Init, matching the show mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { Cursor.Current = Cursors.Default; } else { Application.UseWaitCursor = false; }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

/// <summary>
/// Reloads the employee list with the current Filter and SORT_String; callers then return DataTable
/// to the grid through e.pDatatable. Setting PreviousSelectedRowIndex to -1 makes the next
/// selection change reload the accruals even if the row index has not changed.
/// </summary>
private void RefreshGrid()
        {
            // The old table is released before ListRefresh refills the field by reference.
            DataTable = null;
            // Garbage collection is forced only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
            MyEmployee.ListRefresh(ref DataTable, Filter, SORT_String);
            PreviousSelectedRowIndex = -1;
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates the form's controls and keeps the returned resource manager;
        /// BeforeStartDelete passes its BaseName when it shows errors.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Restores the saved form options, shows errors collected during construction and
        /// preselects the rows named in SelectedIDs. Only then does it open the SelectionChanged
        /// gate and fill the lower grid for the current row.
        /// </summary>
        private void FormEmployeeAccrueds_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }

            // SelectedIDs is a comma-separated ID list; with the three-argument constructor it is
            // empty and nothing is preselected.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyEmployee.IDFieldName);
            FormAlreadyActivated = true;
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Saves filter and sort under the same keys Init reads, saves both grid styles and the
        /// form options, then raises GetEmployeeAccruedsID. Only buttonOK_Click changes SelectedIDs
        /// and OKClicked, so closing without OK reports the IDs passed in (or an empty string) with
        /// OKClicked false.
        /// </summary>
        private void FormEmployeeAccrueds_FormClosing(object sender, FormClosingEventArgs e)
        {
        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            // sagatavo notikumu, lai citi dati gridi, kuri rāda Employee grida ierakstus var tikt arī papildināti ar iespēju modificēt jaunizveidoto objektu (tas sapastāv no divām daļām), kurš tiek piesaistīts Employee objektam
            OnGetEmployeeAccruedsID(new GetEmployeeAccruedsIDEventArgs(SelectedIDs, OKClicked));

            // From here on, grid events during teardown skip the accrual reload in
            // SelectionChanged.
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// On a new filter from the grid, FilterXML and its WHERE form are updated together, the
        /// list is reloaded, and the new table goes back to the grid in e.pDatatable.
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
        /// Insert is cancelled in the grid and done in the employee edit form instead; action 0
        /// means insert, and e.AddChild is passed along.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Hands the grid a freshly loaded employee table as its new source.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per row being deleted. The first call (IsProgressStart) starts the progress
        /// bar sized to the number of rows, then each employee is deleted by the ID in the source
        /// table at e.RowIndex. A failed delete finishes the progress and cancels; Progress(-1) is
        /// reported after every row, failed or not, and AfterEndDelete finishes the bar.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (!MyEmployee.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyEmployee.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true; // if error break and restore position of cursor
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Updating an employee row opens the edit form with action 1 instead of editing in the
        /// grid.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs as a comma-separated list of the selected rows' IDs, and SelectedID
        /// ends up as the last one in the order GetSelectedRowIndexes returns. For example, rows
        /// with IDs 5 and 9 give "5,9" and 9. With no selection the grid signals a required value
        /// and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            Int32[] pSelectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();
            if ((pSelectedRowIndexes != null) && (pSelectedRowIndexes.Length > 0))
            {
                for (int i = 0; i < pSelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    { SelectedIDs = SelectedIDs + ","; }
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[pSelectedRowIndexes[i]][MyEmployee.IDFieldName].ToString();

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[pSelectedRowIndexes[i]][MyEmployee.IDFieldName].ToString());
                }
            }
            if ((pSelectedRowIndexes == null) || (pSelectedRowIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // FormClosing passes OKClicked on in GetEmployeeAccruedsID, so a Return key press that
            // reaches here counts as OK too.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens FormEmployeeUpdate modally for insert (0) or update (1) and, on OK, merges the
        /// result into the grid without a full reload. A single returned ID is synchronised in
        /// place, with a new row added first for inserts, and several IDs are each added as new
        /// rows. Either way the cursor moves to the first resulting row and the accruals are
        /// reloaded for it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, Boolean AddChild)
        {
            if (pUpdateAction == 2) { return; } // Row was detected

            // The column is remembered so the cursor can return to the same column once the row
            // has been synchronised.
            int LastColumn = dataTreeGridView1.GetGridViewColIndex();
            int LastRow = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            // For an update the ID is read from the source table at CurrentRowIndex; for an insert
            // it stays 0.
            if (pUpdateAction > 0) { ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyEmployee.IDFieldName].ToString()); }
            FormEmployeeUpdate FormUpdate = new FormEmployeeUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            FormUpdate.Owner = this;
            if (FormUpdate.ShowDialog() == DialogResult.OK)
            {
                string[] Ids = FormUpdate.IDs.Split(',');
                // An empty IDs string also splits into one element, so it takes this single-record
                // path, which uses FormUpdate.ID.
                if (Ids.Length <= 1)
                {
                    ID = FormUpdate.ID;
                    if (pUpdateAction == 0)
                    {  // UpdateAction: 0)-Insert 1)-Update 2)-Row was detected
                        // For an insert the grid has no row with the new ID yet, so a row holding
                        // only the ID is added before the record is synchronised.
                        DataRow maRow = dataTreeGridView1.SourceDataTable.NewRow();
                        maRow[MyEmployee.IDFieldName] = FormUpdate.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(maRow);
                    }
                    MyEmployee.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyEmployee.ViewName, MyEmployee.IDFieldName, ID);
                    // The row index is looked up in the displayed grid by ID, because GetAccrueds
                    // reads the employee ID from the displayed grid's rows.
                    LastRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployee.IDFieldName, ID.ToString(), -1, false, false);
                    dataTreeGridView1.SetCursor(LastColumn, LastRow);
                    dataTreeGridView1.Focus();
                    // Loads the accruals for the found row explicitly; the lower grid is then
                    // refreshed.
                    GetAccrueds(LastRow);
                    dataTreeGridView2.RefreshGrid();
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                }
                else
                {
                    // Each returned ID gets its own new row and its own synchronisation; only the
                    // first one moves the cursor and reloads the accruals.
                    for (int i = 0; i < Ids.Length; i++)
                    {
                        DataRow maRow = dataTreeGridView1.SourceDataTable.NewRow();
                        maRow[MyEmployee.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(Ids[i]);
                        dataTreeGridView1.SourceDataTable.Rows.Add(maRow);
                        MyEmployee.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyEmployee.ViewName, MyEmployee.IDFieldName, MyDORVOTRO_Tools.GetIntValue(Ids[i]));
                        if (i == 0)
                        {
                            LastRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployee.IDFieldName, Ids[i], -1, false, false);
                            dataTreeGridView1.SetCursor(LastColumn, LastRow);
                            dataTreeGridView1.Focus();
                            GetAccrueds(LastRow);
                            dataTreeGridView2.RefreshGrid();
                        }
                    }
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                }
            }
        }

        // ToolStrip and MenuStrip event handling
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Update follows focus: the accrual grid is edited when its inner view has focus, and the
        /// employee grid otherwise. This lets the menu's F2 shortcut serve both grids.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.treeGridView1.Focused)
                dataTreeGridView2.StartEditing();
            else 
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

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport();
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
        /// After deleting, the accrual grid is cleared when no employees remain. Otherwise
        /// SelectionChanged is called directly; BeforeDelete has reset PreviousSelectedRowIndex, so
        /// the accruals for the row that now holds the cursor are loaded.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
            if (dataTreeGridView1.SourceDataTable.Rows.Count == 0)
            {
                dataTreeGridView2.SourceDataTable.Clear();
            }
            else
            {
                dataTreeGridView1_SelectionChanged(null, null);
            }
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
            dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport();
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
        /// Handles IDs returned by a grid additional button as a comma-separated list. "-1" asks
        /// for a full refresh. Any other value reloads the returned employees into a temporary
        /// table, and each one is synchronised into the grid's source table. The refresh and the
        /// synchronisation both run only when InvokeRequired is true, and are then marshalled to
        /// the grid's thread through Invoke.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1") 
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                }
                return; 
            }

            // Sinhronizē tikai ielādētās rindas, ja pēc izveides sekundes laikā ir parādījušās jaunas rindas, tās netiks papildītas vai izmainītas
            Employee ForSyncronization = new Employee();
            System.Data.DataTable TMPDataTable = new DataTable();
            // The returned value goes unchanged into an IN (...) filter, so it must be a plain ID
            // list such as "12,15".
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            // A true result from ShowErrorMessage ends the handler before any row is synchronised.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) { return; }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) { return; }
            
            // Strādā ar citām threads
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable DataTableSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i=0; i<ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DataTableSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Reloads the accrual grid only after Load and only when the current row differs from the
        /// last one loaded. Direct calls with null arguments pass the same check, so they reload
        /// only when PreviousSelectedRowIndex differs from the current row.
        /// </summary>
        private void dataTreeGridView1_SelectionChanged(object sender, System.EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                if (PreviousSelectedRowIndex == dataTreeGridView1.CurrentRowIndex) { return; }
                PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
                RefreshGridAccrueds();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
        }

        /// <summary>
        /// Public entry for reloading the accrual grid; the grid's BeforeRefreshGrid handler does
        /// the loading.
        /// </summary>
        public void RefreshGridAccrueds()
        {
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Reads the accrual year and month into the labels and the SalaryParametersYear/Month
        /// fields, then loads the accruals of the employee in the given grid row into
        /// MySalary.DataTableEmployeeAccrueds. The default -2 means the current row, and -1 (no
        /// row) stops after the labels. When the load fails the lower grid view is cleared.
        /// </summary>
        private void GetAccrueds(int pRowIndex = -2)
        {
            // Labels and fields are blanked first, so they stay empty when the parameters record
            // is missing.
            labelMonth.Text = "";
            labeAccruedYear.Text = "";
            SalaryParametersYear = "";
            SalaryParametersMonth = "";
            System.Data.DataTable DataTableSalaryParameters = new DataTable();
            // Only the record with OA_SalaryParametersID 1 is read; its Year and Month drive the
            // labels here and the row matching during import.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT Year,Month FROM OA_SalaryParameters WHERE  [OA_SalaryParametersID]=1", DataTableSalaryParameters, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
            if (DataTableSalaryParameters.Rows.Count != 0) 
            {
                labelMonth.Text = MyVELVETRO_Tools.TranslateString(MyDORVOTRO_Interface.GetMonthName(MyDORVOTRO_Tools.GetIntValue(DataTableSalaryParameters.Rows[0]["Month"].ToString()), true, false, MyDORVOTRO_Interface.LanguageAbreviation), MyDORVOTRO_Interface, "JaldaDor");
                labeAccruedYear.Text = DataTableSalaryParameters.Rows[0]["Year"].ToString();
                SalaryParametersYear = DataTableSalaryParameters.Rows[0]["Year"].ToString();
                SalaryParametersMonth = DataTableSalaryParameters.Rows[0]["Month"].ToString();
            }

            int RowIndex = pRowIndex;
            if (RowIndex == -2) { RowIndex = dataTreeGridView1.CurrentRowIndex; }
            if (RowIndex == -1) { return; }

            // The employee ID comes from the displayed grid's OA_EmployeeID cell, so RowIndex must
            // be a grid row index, not a source table index.
            int EmployeeID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells["OA_EmployeeID"].Value.ToString());

            if (!MySalary.GetEmployeeYearAccrueds(ActiveDatabase, EmployeeID)) 
            {
                dataTreeGridView2.ClearGridView();
            }

            // Marks the current row as loaded so SelectionChanged does not load it again.
            PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
        }

        /// <summary>
        /// Hands the lower grid MySalary's table once GetAccrueds has refilled it for the current
        /// employee row.
        /// </summary>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            GetAccrueds();
            e.pDatatable = MySalary.DataTableEmployeeAccrueds;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Paints the row whose Month equals MySalary.Month light yellow and the other rows white,
        /// and shows the Month column as a translated month name. Any exception, such as a row
        /// index past the table or a non-numeric month, is swallowed so formatting does not
        /// interrupt painting.
        /// </summary>
        private void dataTreeGridView2_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataTreeGridView2.SourceDataTable == null) { return; }
                DataRow row = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex];
                // The comparison is on text: a stored "3" matches Month 3, but "03" would not.
                if (row["Month"].ToString() == MySalary.Month.ToString())
                { e.CellStyle.BackColor = Color.FromArgb(255, 255, 192); }
                else 
                {e.CellStyle.BackColor = Color.White;}
                if (dataTreeGridView2.treeGridView1.Columns[e.ColumnIndex].Name == "Month") { e.Value = MyVELVETRO_Tools.TranslateString(MyDORVOTRO_Interface.GetMonthName(Int32.Parse(row["Month"].ToString()), true, false, MyDORVOTRO_Interface.LanguageAbreviation), MyDORVOTRO_Interface, "JaldaDor"); }
            }
            catch { }
        }

        /// <summary>
        /// After an accrual cell is edited, SetRepeatableFields is called for that column and row
        /// with the selected employee's ID. If it returns a non-zero Month through the ref
        /// argument, the user gets a message naming that year and month. The table is then saved
        /// with UpdateEmployeeYearAccrueds and the grid reloaded.
        /// </summary>
        private void dataTreeGridView2_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            int Month = 0;
            // The employee ID comes from the upper grid's source table at CurrentRowIndex, so the
            // edit belongs to whichever employee is selected there.
            MySalary.SetRepeatableFields(MySalary.DataTableEmployeeAccrueds, MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EmployeeID"].ToString()), e.ColumnName, e.RowIndex, ref Month);
            if (Month != 0) { MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", " <T>Year</T> [" + MySalary.Year + "] <T>Month</T> [" + Month + "] <T>Calculated report detected.</T>\n<T>Amount will be repeated until calculated month.</T>", "JaldaDor", "SalaryEmployeeAccruedsRepeateValue", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); }

            if (!MySalary.UpdateEmployeeYearAccrueds()) 
            { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true); }
            // The grid is reloaded whether or not the save succeeded.
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// A newly created style is saved at once instead of waiting for FormClosing.
        /// </summary>
        private void dataTreeGridView2_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            dataTreeGridView2.SaveGridStyle(); 
        }

        /// <summary>
        /// Buttons on the lower grid's own tool strip act only on dataTreeGridView2.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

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
            dataTreeGridView2.ShowFormExport();
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowRecordLog();
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Only the row of the current accrual month may be edited. Rows are expected in month
        /// order from index 0, so Month 5 allows row 4 only. For any other row the month label is
        /// flagged and the edit is cancelled; the Month column itself is never editable.
        /// </summary>
        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // If Month is not current, then editing is forbidden
            if (e.RowIndex != (MySalary.Month - 1))
            {
                MyVELVETRO_Tools.AlarmIsReaqired(labelMonth, true);
                e.Cancel = true; 
                dataTreeGridView2.Focus(); return;
            }
            // Salary accrued field Month is rot editable
            if (e.ColumnName == "Month")
            { 
                e.Cancel = true; 
                dataTreeGridView2.Focus(); return;
            }

        }

        /// <summary>
        /// Replaces the grid's own export. The employees are reloaded, either all rows of the
        /// current filter or only the selected ones, with the extra true argument, and
        /// MyEmployee.ListDataSet is exported. First, index 1 of ColumnNamesForImport is rebuilt
        /// and the accrual columns of the second table are renamed to "Name\nDeclaration", the form
        /// the import side cuts back at the line break.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            Employee MyEmployee = new Employee();
            // The local Filter and MyEmployee shadow the fields, so the export load leaves the
            // grid's Employee object and filter untouched.
            String Filter = this.Filter;
            if (e.ExportSelectedRecords) { Filter = MyEmployee.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyEmployee.IDFieldName, true) + ")"; }
            System.Data.DataTable DataTable = new System.Data.DataTable();
            if (!MyEmployee.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, true))
            { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); return; }

            ExportData myExportData = new ExportData();
            // Rebuilt on every export from the four key columns plus one "Name\nDeclaration" entry
            // per accrual field. Fields A (Bonus) and B (Tax) give
            // "OA_EmployeeID,OA_SalaryAccruedsID,Year,Month,A\nBonus,B\nTax". Because this changes
            // the field, later imports back-translate the accrual table with the rebuilt list.
            ColumnNamesForImport[1] = "OA_EmployeeID,OA_SalaryAccruedsID,Year,Month";
            System.Data.DataTable TranslatedFields=new  System.Data.DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[Declaration] FROM [OA_SalaryAccruedFields]", TranslatedFields, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            // Export field translations
            for (int i = 0; i < TranslatedFields.Rows.Count; i++) { ColumnNamesForImport[1] = ColumnNamesForImport[1] + "," + TranslatedFields.Rows[i]["Name"].ToString() + "\n" + TranslatedFields.Rows[i]["Declaration"].ToString(); }
            // Export header translations
            for (int i = 0; i < MyEmployee.ListDataSet.Tables[1].Columns.Count; i++)
            {
                String ColumnName = MyEmployee.ListDataSet.Tables[1].Columns[i].ColumnName;
                // Only columns whose name matches an accrual field Name are renamed; key columns
                // such as Year and Month keep their names.
                int index = MyDORVOTRO_Tools.FindInDataTable(TranslatedFields, "Name", ColumnName, 0);
                if (index != -1) { MyEmployee.ListDataSet.Tables[1].Columns[i].ColumnName = TranslatedFields.Rows[index]["Name"].ToString() + "\n" + TranslatedFields.Rows[index]["Declaration"].ToString(); }
            }

            if (!myExportData.ExportDataSet(MyDORVOTRO_Interface, MyEmployee.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, MyEmployee.IDFieldName, "", this.GetType().Namespace))
                { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); }
        }

        /// <summary>
        /// Reads the file chosen in the grid's import form into a DataSet, applies it through
        /// ListImportData, and reports read errors and apply errors separately. Employees whose IDs
        /// ConcatenateIDs collects from the result table are reloaded from the database and merged
        /// into the grid. An import result form is then shown and the cursor is moved to the first
        /// reloaded employee.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            ImportData myImportData = new ImportData();
            Employee MyEmployee = new Employee();
            bool Result = true;
            bool Result2 = true;

            Result = myImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (Result) { Result2 = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords); }

            Cursor.Current = Cursors.Default;
            if (!Result)
            { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", myImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", System.Reflection.Assembly.GetExecutingAssembly().FullName); return; }
            if (!Result2) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); return; }

            Cursor.Current = Cursors.WaitCursor;
            DPCC DPCC = new DPCC();
            Tools MyTools = new Tools();
            DPCC.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
            DPCC.DiapazonEndDate = MyTools.FullPeriodEnd(ActiveDatabase);
            System.Data.DataTable DataTable = MyEmployee.GetDataTable(ActiveDatabase, 0, MyEmployee.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], MyEmployee.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            // Sinhronizē jaunizveidotās rindas datagrida noklusētā aktīvajā datatabulā
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTable, ref dataTreeGridView1, MyEmployee.IDFieldName))
            {
                // Resetting the stored row makes the SelectionChanged call that follows reload the
                // accruals.
                PreviousSelectedRowIndex = -1;
                dataTreeGridView1_SelectionChanged(null, null);
                FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyEmployee.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResult.Show();
                dataTreeGridView1_SelectionChanged(null, null);
                // When DataTable has no rows the lookup throws, and the empty catch leaves the
                // cursor where it was.
                try { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployee.IDFieldName, DataTable.Rows[0][MyEmployee.IDFieldName].ToString(), -1, true, false); }
                catch { }
            }
        }
  
        /// <summary>
        /// Translates the imported headers back to internal names, checks the layout, then handles
        /// each employee row. DetectCodeAndParent creates or loads an Employee, which is filled
        /// from the row and its accrual rows and saved. Each row records OA_ImportSucceeded and, on
        /// failure, the last database error's code and description; the error table is then emptied
        /// so the next row starts clean. An empty employee table counts as success.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, System.Data.DataSet ImportedDataSet, bool InsertImportedRecords)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            // The accrual table is translated only when present; CheckImportDataSetColumns then
            // rejects any DataSet whose table count differs from the number of column lists.
            if (ImportedDataSet.Tables.Count > 1) { MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]); }

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) { return false; }

            int RowCount = ImportedDataSet.Tables[0].Rows.Count;
            if (RowCount == 0)
            {
                return true;
            }
            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Result1 = true;
            int NewList = 0;
            // Result columns are added to the imported table itself, where the caller and the
            // import result form read them.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));

            Employee ImportObject;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false; // default value for all rows
                ImportObject = new Employee();
                MyDORVOTRO_Interface.Progress(NewList);
                NewList++;
                // The short-circuit order matters: filling runs only once the object has been
                // created or loaded, and Update only once filling has succeeded.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update(true))
                {
                    // The saved ID is written back into the row so the caller can reload newly
                    // inserted employees.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    int ErrorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorRow > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRow);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return Result1;
        }

        /// <summary>
        /// Requires exactly as many tables as ColumnNamesForImport has lists, and an OA_EmployeeID
        /// column in the first table; other columns are optional and are handled one by one in
        /// fillPropertiesFromImportRow.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count) { ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor"); return false; }
            if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[0], InsertImportedRecords, 0, ColumnNamesForImport)) { return false; }
            return true;
        }

        /// <summary>
        /// Fails with error 51003 when the table has no OA_EmployeeID column; that is the only
        /// column it requires.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            // Columns from Employee table
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_EmployeeID"))
                { ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_EmployeeID", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor"); return false; }
            }
            return true;
        }

        /// <summary>
        /// Prepares ImportObject for one row. With InsertImportedRecords it starts a new record,
        /// otherwise it loads the existing employee whose ID is in the row; paste passes true and
        /// always inserts.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Employee ImportObject)
        {
            if (InsertImportedRecords)
            { if (!ImportObject.AddNew(ActiveDatabase)) { return false; } }
            else if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
            { return false; }
            return true;
        }
  
        // clibboard event handling starts..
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
        /// Copies the selected employees as a DataSet. The selected rows supply the IDs, the
        /// employees are reloaded with the same full load that export uses, and
        /// MyEmployee.ListDataSet goes on the clipboard under the format name
        /// "System.Data.DataSet", which PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            System.Data.DataTable DataTable = new System.Data.DataTable();
            DataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            Employee MyEmployee = new Employee();
            String Filter = this.Filter;
            Filter = MyEmployee.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(DataTable, MyEmployee.IDFieldName, true) + ")";
            System.Data.DataTable DataTableForCopy = new System.Data.DataTable();
            if (!MyEmployee.ListFillData(ActiveDatabase, ref DataTableForCopy, 0, Filter, SORT_String, true))
            { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); return; }

            System.Data.DataSet DataSetForExport = MyEmployee.ListDataSet;
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", DataSetForExport));
        }

        /// <summary>
        /// A paste first goes to a cell being edited in either grid. Only when neither grid takes
        /// it is the clipboard checked for a DataSet; any other content is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            if (dataTreeGridView1.PasteFromClipboardToEditingCell()) { return; }
            if (dataTreeGridView2.PasteFromClipboardToEditingCell()) { return; }
            // process the clipboard contents
            IDataObject objData = Clipboard.GetDataObject() ?? new DataObject();
            System.Data.DataSet PastedDataSet;
            if (objData.GetDataPresent("System.Data.DataSet"))
            { PastedDataSet = (System.Data.DataSet)objData.GetData("System.Data.DataSet"); }
            else
            { return; }
            ListPasteData(ActiveDatabase, PastedDataSet);
        }

        /// <summary>
        /// Inserts every row of the pasted DataSet's first table as a new employee, using the same
        /// fill logic as import with IsImport false, and appends each saved employee to the grid.
        /// Errors from each row are gathered in PasteErrors and moved back into the database error
        /// table at the end, so one message lists every failure.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, System.Data.DataSet PastedDataSet)
        {
            // An empty paste, with no tables or no rows, returns before the progress bar starts.
            if (PastedDataSet.Tables.Count == 0) { return; }

            int RowCount = PastedDataSet.Tables[0].Rows.Count;
            if (RowCount == 0) { return; }

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int NewList = 0;

            Employee ImportObject = new Employee();
            int LastColumn = dataTreeGridView1.CurrentColumnIndex;
            int LastRow = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Clone copies only the error table's structure; errors are merged in before each
            // row's processing clears the shared table.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(NewList);
                NewList++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // One Employee object serves every row; DetectCodeAndParent with true calls AddNew
                // on it again for each row.
                if (DetectCodeAndParent(row, true, ImportObject) && fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, true, false) && ImportObject.Update(true))
                {
                    DataRow dr = dataTreeGridView1.SourceDataTable.NewRow();
                    dr[ImportObject.IDFieldName] = ImportObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(dr);
                    LastRow = dataTreeGridView1.SourceDataTable.Rows.Count - 1;
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(LastColumn, LastRow);
            MyDORVOTRO_Interface.ProgressFinish();
            dataTreeGridView1_SelectionChanged(null, null);
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // The shared error table ends up holding the errors of all rows, and ShowErrorMessage
            // reports them together.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Looks up the row's department by name and creates it if Get fails. When IsPositionTitle
        /// is set, the row's position title is added to the department's list if missing, and the
        /// department is saved only when something was added. The employee then takes the
        /// department name and, when given, the position title.
        /// </summary>
        private void ImportDepAndPosTotle(DataRow row, System.Data.DataSet ImportedDataSet, Employee ImportObject, bool IsPositionTitle)
        {
            Boolean Save = false;
            if (!MyEmployeeDepartment.Get(row["Department"].ToString(), ActiveDatabase, true))
            {
                MyEmployeeDepartment.AddNew(0, ActiveDatabase);
                MyEmployeeDepartment.Name = row["Department"].ToString();
                Save = true;
            }
            if (IsPositionTitle)
            {
                int i = MyDORVOTRO_Tools.FindInDataTable(MyEmployeeDepartment.EmployeePositionTitleView, "Name", row["Position title"].ToString(), 0);
                if (i == -1)
                {
                    DataRow dRow = MyEmployeeDepartment.EmployeePositionTitleView.NewRow();
                    dRow["Name"] = row["Position title"].ToString();
                    MyEmployeeDepartment.EmployeePositionTitleView.Rows.Add(dRow);
                    Save = true;
                }
            }
            if (Save) { MyEmployeeDepartment.Update(); }
            ImportObject.Department = row["Department"].ToString();
            if (IsPositionTitle) { ImportObject.PositionTitle = row["Position title"].ToString(); }
        }

        // Datu imports datubāzē
        private void ImportDebCred(DataRow row, System.Data.DataSet ImportedDataSet, Employee ImportObject)
        {
            Boolean Save = false;
            if (!MyDebitorCreditor.Get(row["Identity number"].ToString(), ActiveDatabase, true))
            {
                MyDebitorCreditor.AddNew(ActiveDatabase);
                MyDebitorCreditor.IsPerson = true;
                MyDebitorCreditor.Code = row["Identity number"].ToString();
                // Legal name is set only for a newly created record; an existing one keeps its
                // name.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Legal name") && row["Legal name"].ToString().Trim() != "") { MyDebitorCreditor.Name = row["Legal name"].ToString().Trim(); }
                Save = true;
            }
            int i = 0;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Phone") && row["Phone"].ToString().Trim() != "")
            {
                i = MyDORVOTRO_Tools.FindInDataTable(MyDebitorCreditor.DebitorCreditorPhonesView, "Phone", row["Phone"].ToString(), 0);
                if (i == -1)
                {
                    DataRow dRow = MyDebitorCreditor.DebitorCreditorPhonesView.NewRow();
                    dRow["Phone"] = row["Phone"].ToString();
                    MyDebitorCreditor.DebitorCreditorPhonesView.Rows.Add(dRow);
                    Save = true;
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Bank account") && row["Bank account"].ToString().Trim() != "")
            {
                i = MyDORVOTRO_Tools.FindInDataTable(MyDebitorCreditor.DebitorCreditorBankAccountsView, "Account", row["Bank account"].ToString(), 0);
                if (i == -1)
                {
                    DataRow dRow = MyDebitorCreditor.DebitorCreditorBankAccountsView.NewRow();
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Bank code") && row["Bank code"].ToString().Trim() != "") { dRow["Bank code"] = row["Bank code"].ToString(); }
                    dRow["Account"] = row["Bank account"].ToString(); 
                    MyDebitorCreditor.DebitorCreditorBankAccountsView.Rows.Add(dRow);
                    Save = true;
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "ID card number") && row["ID card number"].ToString().Trim() != "")
            {
                i = MyDORVOTRO_Tools.FindInDataTable(MyDebitorCreditor.DebitorCreditorLegalIdentifiersView, "Number", row["ID card number"].ToString(), 0);
                if (i == -1)
                {
                    DataRow dRow = MyDebitorCreditor.DebitorCreditorLegalIdentifiersView.NewRow();
                    dRow["Number"] = row["ID card number"].ToString();
                    MyDebitorCreditor.DebitorCreditorLegalIdentifiersView.Rows.Add(dRow);
                    Save = true;
                }
            }
            if (Save) { MyDebitorCreditor.Update(); }
            ImportObject.IdentityNumber = row["Identity number"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Phone") && row["Phone"].ToString().Trim() != "") { ImportObject.Phone = row["Phone"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Bank account") && row["Bank account"].ToString().Trim() != "") { ImportObject.BankAccount = row["Bank account"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "ID card number") && row["ID card number"].ToString().Trim() != "") { ImportObject.IDCardNumber = row["ID card number"].ToString(); }
        }

        /// <summary>
        /// Copies one employee row and its matching accrual row into ImportObject. An empty ID is
        /// rejected, and each optional column is applied only when the table has it. Dates accept
        /// any text DateTime.TryParse understands. The method returns false whenever the database
        /// error list is not empty at the end, so a date parse error fails the row even though
        /// processing carried on.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, System.Data.DataSet ImportedDataSet, Employee ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            // The ID column must hold some value even for inserts; the row number in the message
            // counts from 1.
            if (row[ImportObject.IDFieldName].ToString() == "") { ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor"); return false; }
            // Identity number drives the debitor/creditor link; Department, with or without
            // Position title, drives the department link.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Identity number")) { ImportDebCred(row, ImportedDataSet, ImportObject); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Department")) { if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Position title")) { ImportDepAndPosTotle(row, ImportedDataSet, ImportObject, true); } else { ImportDepAndPosTotle(row, ImportedDataSet, ImportObject, false); } }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre")) { ImportObject.CostCentre = row["Cost centre"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit")) { ImportObject.CostUnit = row["Cost unit"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Calendar")) { ImportObject.Calendar = row["Calendar"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment")) { ImportObject.Comment = row["Comment"].ToString(); }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Freelancer")) { ImportObject.Freelancer = MyDORVOTRO_Tools.GetBooleanValue(row["Freelancer"].ToString()); }

            DateTime FirstDate;
            // Valid from is applied only when the column exists and holds text; an unparsable
            // value adds an error that makes the method return false at the end.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Valid from") && row["Valid from"].ToString() != "")
            {
                if (DateTime.TryParse(row["Valid from"].ToString(), out FirstDate)) 
                    { ImportObject.ValidFrom = FirstDate; }
                else
                    {ActiveDatabase.ErrorAdd(0, "", "Valid from" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");}
                if (string.IsNullOrEmpty(row["Valid from"].ToString()))
                    {
                           ImportObject.IsValidFromNULL = true;
                           ImportObject.ValidFrom = DateTime.Now; //default
                    }
                    else
                    {
                           ImportObject.IsValidFromNULL = false;
                           ImportObject.ValidFrom = FirstDate;  
                    }
            }
            DateTime CDate;
            // Unlike Valid from, an empty Close date is applied: it sets IsCloseDateNULL, with
            // DateTime.Now as a placeholder value.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Close date"))
            {
                if (string.IsNullOrEmpty(row["Close date"].ToString())) 
                {
                    ImportObject.CloseDate = DateTime.Now; //default
                    ImportObject.IsCloseDateNULL = true;
                }
                else 
                {
                    if (DateTime.TryParse(row["Close date"].ToString(), out CDate))
                    { ImportObject.CloseDate = CDate; ImportObject.IsCloseDateNULL = false; }
                    else
                    { ActiveDatabase.ErrorAdd(0, "", "Close date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor"); }
                }
            }
            DateTime FDate;
            // Fired date follows the same rules as Close date, using IsFiredDateNULL.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Fired date"))
            {
                if (string.IsNullOrEmpty(row["Fired date"].ToString()))
                {
                    ImportObject.FiredDate = DateTime.Now; //default
                    ImportObject.IsFiredDateNULL = true;
                }
                else
                {
                    if (DateTime.TryParse(row["Fired date"].ToString(), out FDate))
                    { ImportObject.FiredDate = FDate; ImportObject.IsFiredDateNULL=false; }
                    else
                    { ActiveDatabase.ErrorAdd(0, "", "Fired date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor"); }
                }
            }

            // SalaryView
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.SalaryView, "Checked")) { ImportObject.SalaryView.Columns.Add("Checked", typeof(bool)); }
            // All existing accrual rows are reset to Checked false; for inserts the newly added
            // row is then marked true.
            for (int i = 0; i < ImportObject.SalaryView.Rows.Count; i++) { ImportObject.SalaryView.Rows[i]["Checked"] = false; }
            // The accrual table must have Year and Month columns; otherwise error 51136 fails the
            // row.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportedDataSet.Tables[1], "Year") || !MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportedDataSet.Tables[1], "Month")) { ActiveDatabase.ErrorAdd(51136, "", "<T>Table</T> - <T>Salary accrued fields</T>: <T>Year</T> , <T>Month</T> ", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor"); return false; }
            // Single quotes are doubled so the ID can sit inside the quoted Select expression; for
            // example, O'1 becomes 'O''1'.
            string EmployeeIDForSelect = row["OA_EmployeeID"].ToString().Replace("'", "''");
            DataRow[] SalaryRowSource = ImportedDataSet.Tables[1].Select("[OA_EmployeeID]='" + EmployeeIDForSelect + "'");
            // An employee with no accrual rows in the file is accepted without touching
            // SalaryView. One with accrual rows but none for the current year and month fails with
            // error 51252, which names the debitor/creditor last loaded into MyDebitorCreditor.
            if (SalaryRowSource.Length != 0) 
            {
                // Only the row for the salary parameters Year and Month is applied. Both values go
                // in unquoted, so GetAccrueds must have filled them; with Year 2016 and Month 3
                // the filter ends in [Year]=2016 AND [Month]=3.
                DataRow[] SalaryRow = ImportedDataSet.Tables[1].Select("[OA_EmployeeID]='" + EmployeeIDForSelect + "' AND  [Year]=" + SalaryParametersYear + " AND  [Month]=" + SalaryParametersMonth);
                if (SalaryRow.Length != 0) {
                    int index;
                    // For inserts a blank row is appended and filled by column position from the
                    // accrual row; for updates the existing row for the current month is found by
                    // its Month value.
                    if (InsertImportedRecords) 
                        { ImportObject.SalaryView.Rows.Add(new object[]{}); 
                    index = ImportObject.SalaryView.Rows.Count - 1; ImportObject.SalaryView.Rows[index]["Checked"] = true;
                    for (int i = 0; i < ImportedDataSet.Tables[1].Columns.Count; i++) 
                    { try { ImportObject.SalaryView.Rows[index][i] = SalaryRow[0][i]; } catch { } };}
                    else 
                        { index = MyDORVOTRO_Tools.FindInDataTable(ImportObject.SalaryView, "Month",SalaryParametersMonth,0,false); }
                    // The row is then filled by column name, with any "\n" description cut from
                    // the header, so "A\nBonus" maps to column A. OA_SalaryAccruedsID is skipped,
                    // and the empty catch ignores columns the view lacks.
                    if (index != -1)
                    {
                        for (int i = 0; i < ImportedDataSet.Tables[1].Columns.Count; i++) 
                        { 
                            String ColumnName = ImportedDataSet.Tables[1].Columns[i].ColumnName; 
                            if (ColumnName.IndexOf("\n") != -1) { ColumnName = ColumnName.Substring(0, ColumnName.IndexOf("\n")); }
                            try { if (ColumnName != "OA_SalaryAccruedsID") { ImportObject.SalaryView.Rows[index][ColumnName] = SalaryRow[0][i]; } } catch { };
                        }
                    }
                } 
                else {ActiveDatabase.ErrorAdd(51252, "", "<T>Employee</T> [" + MyDebitorCreditor.Code + " " + MyDebitorCreditor.Name + "] <T>Accrued year</T> [" + SalaryParametersYear + "] <T>Month</T> [" + SalaryParametersMonth + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "JaldaDor"); return false;}
            }
            // Changes in SalaryView are accepted here, before the caller saves the employee with
            // Update(true).
            ImportObject.SalaryView.AcceptChanges();
            if (ActiveDatabase.ErrorsCount() > 0) { return false; }
            return true;
        }

        // clibboard event handling ends..

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // The grid's own copy and paste go to the DataSet-based clipboard handling that the
            // toolbar and menu use.
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // The next employee takes the deleted row's index, so its accruals are reloaded.
            PreviousSelectedRowIndex = -1;
        }

        /// <summary>
        /// Finishes the progress bar started in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Colours employees with a Close date pink and those with a Fired date a stronger red.
        /// Fired date is checked last, so it wins when both are set, and a missing column or bad
        /// row index throws inside the try and leaves the default colours.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                System.Windows.Forms.DataGridViewRow row = this.dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                if (!DBNull.Value.Equals(row.Cells["Close date"].Value))
                {
                    Color clr = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = clr;
                }

                if (!DBNull.Value.Equals(row.Cells["Fired date"].Value))
                {
                    Color clr = Color.FromArgb(255, 183, 176);
                    e.CellStyle.BackColor = clr;
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the new sort and closes the SelectionChanged gate while the grid re-sorts;
        /// AfterSort reopens it and reloads the accruals once.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
            FormAlreadyActivated = false;
        }

        private void dataTreeGridView1_AfterSort(object sender, VELVETRO.AfterSortArgs e)
        {
            FormAlreadyActivated = true;
            RefreshGridAccrueds();
        }

        /// <summary>
        /// Only in dialog use, with KeyPreview on: Escape closes the form, and Return acts as OK
        /// when the choose button is enabled. Both require DetectFocusOnFormControll to return true
        /// for the form.
        /// </summary>
        private void FormEmployeeAccrueds_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) { return; }
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { Close(); }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) { buttonOK_Click(null, null); }
        }

        /// <summary>
        /// Opens the record log for OA_Employee instead of the grid's built-in log, for the clicked
        /// row's ID or 0 when no row is given. Restores started from that log go through
        /// EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int ID = 0; if (e.RowIndex >= 0) { ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_EmployeeID"].ToString()); }
            FormRecordLog myFormLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Employee", ID);
            myFormLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            myFormLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            myFormLog.Show();
        }

        /// <summary>
        /// Restores the chosen log entries; restored records are reported back through
        /// AfterRestoreLog to GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools myJaldaDorTools = new JaldaDorTools();
            myJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            myJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs);
        }

        /// <summary>
        /// Adds the restored employee to the grid as a new row, fills it from the view, updates the
        /// grid statistics and puts the cursor on it in the previously current column.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int LastColumn = dataTreeGridView1.GetGridViewColIndex();
            DataRow maRow = dataTreeGridView1.SourceDataTable.NewRow();
            maRow[MyEmployee.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(maRow);
            MyEmployee.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyEmployee.ViewName, MyEmployee.IDFieldName, e.IDValue);
            int LastRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyEmployee.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(LastColumn, LastRow);
            dataTreeGridView1.Focus();
        }



    private void dataTreeGridView2_KeyDown(object sender, KeyEventArgs e)
        {
        }


/// <summary>
/// Runs after FormClosing has saved settings, styles and form options, then releases the tables,
/// helper objects and both grids.
/// </summary>
private void FormEmployeeAccrueds_FormClosed(object sender, FormClosedEventArgs e)
{
DataTable = null;
DataTableSalaryAccuredFields = null;
MyVELVETRO_Tools.Dispose();
MyDORVOTRO_Tools.Dispose();
MyEmployee.Dispose();
MySalary.Dispose();
MySalaryAccuredFields.Dispose();
MyEmployeeDepartment.Dispose();
MyDebitorCreditor.Dispose();
dataTreeGridView1.Dispose();
dataTreeGridView2.Dispose();
// Forced collection follows the same EnableLaunchGCC setting as RefreshGrid.
if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
}

}
}
