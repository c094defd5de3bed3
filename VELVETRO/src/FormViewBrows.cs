/*
 * Shows the rows of one database view in a DataTreeGridView, either as an MDI child or as a
 * separate window that can return the rows the user chooses. Each constructor stores the database,
 * the connections and its arguments, then calls InitializeComponent and Init. Init lays out the
 * form, loads the filter and sort, finds the ID column and the update macro, reads the rows
 * through RefreshGrid and binds them to the grid. When the grid rebuilds its filter or sort or
 * refreshes, its events call RefreshGrid again and hand the new table back through e.pDatatable.
 * Insert, update and delete run the macro with the action codes "0", "1" and "2". While closing,
 * the form saves the filter and sort and raises GetViewBrowsID with the chosen IDs, the OK flag
 * and the copied rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Resources;
using System.IO;

namespace VELVETRO
{
    /// <summary>
    /// UC
    /// </summary>
    public partial class FormViewBrows : Form, TranslateMDI
    {
        /// <summary>
        /// Database name. It forms the last part of the settings key for the saved filter and sort,
        /// so each database keeps its own values.
        /// </summary>
        string DBName;
        DataBase ActiveDatabase;
        /// <summary>
        /// Helper for settings, translation, error display and row synchronisation. It is disposed
        /// in FormViewBrows_FormClosed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set by TranslateMDIForm. Its BaseName is used when delete errors are shown, so
        /// TranslateMDIForm must run before any delete.
        /// </summary>
        ResourceManager LocRM;
        /// <summary>
        /// Holds the last table that RefreshGrid read. It is given to the grid in Init and again
        /// through e.pDatatable by the filter, sort and refresh handlers.
        /// </summary>
        DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();
        DataTable InterfaceDBFieldDescriptionTable = new DataTable();
        /// <summary>
        /// Gets the schema of DataTable in Init (Clone copies no rows). buttonOK_Click fills it
        /// with copies of the chosen rows, and it is passed out through GetViewBrowsID.
        /// </summary>
        public DataTable SelectedRows = new DataTable();
        /// <summary>
        /// Comma-separated values of IDFieldName for the chosen rows, built in buttonOK_Click. For
        /// IDs 5 and 9 it is "5,9".
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Copied from the database in each constructor. It decides whether the SQL Server or the
        /// SQL Server CE connection is kept.
        /// </summary>
        bool isDBCompactEdition = false;

        /// <summary>
        /// Host interface passed to the settings, translation, macro and progress calls.
        /// </summary>
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Sql server database connection
        /// </summary>
        private SqlConnection DBConnection;
        /// <summary>
        /// Sql server CE database connection
        /// </summary>
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// Имя списка - View для просмотра
        /// </summary>
        private string ViewName;

        /// <summary>
        /// Name of the macro that handles insert, update, duplicate and delete. If it stays "",
        /// Init does not enable those grid actions.
        /// </summary>
        string MacroName = "";
        /// <summary>
        /// Column that identifies a row. It is used for the chosen IDs, the macro argument and the
        /// partial reload in dataTreeGridView1_AdditionalButtonReturnsValue.
        /// </summary>
        string IDFieldName = "";
        string DLLName = "";
        /// <summary>
        /// Filter in XML form as the grid produces it. Filter below is the WHERE text derived from
        /// it, and both must be updated together.
        /// </summary>
        string FilterXML = "";
        string FormHeaderText="";
        /// <summary>
        /// ORDER BY text. RefreshGrid may rewrite it through SortForTree when the grid style shows
        /// a tree.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Key of the task menu entry. Init uses it to look up the update macro when no macro is
        /// passed in.
        /// </summary>
        private string GUID = "";
        /// <summary>
        /// ID of the last chosen row that was read in buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Filter and sort passed in by the caller. Init uses them only when the form is not an MDI
        /// child.
        /// </summary>
        private string ViewFilterXML = "";
        private string ViewSort = "";
        /// <summary>
        /// Macro name given by the caller. When it is not empty it takes the place of the task menu
        /// lookup.
        /// </summary>
        string MacroForUpdate = "";

        /// <summary>
        /// Arrays of one element, so the list-based read helper can be used for this single view.
        /// Element 0 holds the table name, ID field, WHERE and ORDER BY for each read.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by reference to ReadDataFromDatabase, which may create them and keep
        /// them for later reads.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Chooses the layout in Init, where the filter and sort come from, and whether KeyDown
        /// reacts to keys.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// When true, the first read uses "1=2" so the grid opens empty. FormViewBrows_Shown then
        /// opens the filter dialog once and clears the flag.
        /// </summary>
        private bool FirstShowFilter=false;
        /// <summary>
        /// Shows the Choose and Close buttons, and lets Enter act as Choose in
        /// FormViewBrows_KeyDown.
        /// </summary>
        private bool ShowChooseButton = false;

        /// <summary>
        /// Raised from FormViewBrows_FormClosing, so subscribers receive the selection on every
        /// close, including Close and Escape.
        /// </summary>
        public event GetViewBrowsIDEventHandler GetViewBrowsID;

        protected virtual void OnGetViewBrowsID(GetViewBrowsIDEventArgs e)
        {
            if (GetViewBrowsID != null)
            {
                GetViewBrowsID(this, e);
            }
        }

        /// <summary>
        /// Plolymorfism of constructor
        /// </summary>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="pDORVOTRO_Interface">DORVOTRO_Interface</param>
        /// <param name="pViewName">View name</param>
        /// <param name="pDLLName">DLL name</param>
        /// <param name="pFirstShowFilter">Open Filter form first time</param>
        public FormViewBrows(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pViewName, string pDLLName, bool pFirstShowFilter=false)
        {
            // The three constructors repeat this setup. Only this one sets FirstShowFilter, and it
            // leaves GUID and MacroForUpdate empty, so Init finds no macro and editing stays
            // disabled.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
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
            ViewName = pViewName;
            DLLName = pDLLName;

            this.FirstShowFilter = pFirstShowFilter;

            // InitializeComponent must come before Init, because Init moves and configures the
            // controls it creates.
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Polymorphizm constructor
        /// </summary>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="pDORVOTRO_Interface">DORVOTRO_Interface</param>
        /// <param name="pViewName">View name</param>
        /// <param name="pDLLName">DLL name</param>
        /// <param name="pFormHeaderText">Form Header text</param>
        /// <param name="pGUID">GUID</param>
        /// <param name="pViewFilterXML">View filter XML</param>
        /// <param name="pViewSort">View sort</param>
        public FormViewBrows(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pViewName, string pDLLName, string pFormHeaderText, string pGUID, string pViewFilterXML = "", string pViewSort = "")
        {
            // This constructor also takes the header text, the task menu GUID and a filter and
            // sort to start with.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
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
            ViewName = pViewName;
            DLLName = pDLLName;
            FormHeaderText = pFormHeaderText;
            GUID = pGUID;
            ViewFilterXML = pViewFilterXML;
            ViewSort = pViewSort;

            InitializeComponent();
            Init();
        }
       
        /// <summary>
        /// Polymorfism of constructor
        /// </summary>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="pDORVOTRO_Interface">DORVOTRO_Interface</param>
        /// <param name="pViewName">View name</param>
        /// <param name="pDLLName">DLL name</param>
        /// <param name="pFormHeaderText">Form Header text</param>
        /// <param name="pGUID">GUID</param>
        /// <param name="pIDFieldName">ID Field name</param>
        /// <param name="pViewFilterXML">View filter XML</param>
        /// <param name="pViewSort">View sort</param>
        public FormViewBrows(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, bool pShowChooseButton, string pViewName, string pDLLName, string pFormHeaderText, string pGUID, string pViewFilterXML = "", string pViewSort = "", string pIDFieldName = "", string pMacroForUpdate="")
        {
            // This constructor also takes the Choose button flag, an explicit ID column and an
            // explicit update macro.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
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
            ViewName = pViewName;
            DLLName = pDLLName;
            FormHeaderText = pFormHeaderText;
            GUID = pGUID;
            ViewFilterXML = pViewFilterXML;
            ViewSort = pViewSort;
            ShowChooseButton = pShowChooseButton;
            IDFieldName = pIDFieldName;
            MacroForUpdate = pMacroForUpdate;
            InitializeComponent();
            Init();
        }


        private void Init()
        {
            // Adding the view name to Name keeps form options and settings separate for each view.
            // The settings keys below add the view name again, giving for example
            // "FormViewBrows/ViewX/ViewX/Main" for view ViewX on database Main.
            this.Name = this.Name + "/" + ViewName.Trim();

            // As an MDI child the form has no buttons and the grid fills it. The toolbars stay
            // hidden, because the grid gets them through SetDataSourse.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0,0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                MinimizeBox = false;
                // In its own window the three toolbars are shown and get a fixed size, so the
                // positions worked out below do not change.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                // Each toolbar starts where the previous one ends. The grid starts directly under
                // the action toolbar.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (this.ShowChooseButton == false)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without the buttons the grid also covers their row. With the designer values
                    // (buttons at y=388 and 24 high, toolbar 25 high at y=0) the grid height is
                    // 388-0-25+24-2=385, and with the buttons it is 388-0-25-2=361.
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = this.buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            this.dataTreeGridView1.EnableGroup = true;
            this.dataTreeGridView1.EnableQuickSearch = true;

            dataTreeGridView1.ForceRefrerGridAfterSort=true;

            // Removes the designer minimum of 500×450 in both modes.
            this.MinimumSize = new Size(0,0);




            // An MDI child restores the filter and sort it last saved under this form, view and
            // database. Other windows use the values from the constructor.
            // FormViewBrows_FormClosing saves them in both cases.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + ViewName.Trim() + "/" + DBName, "", MyDORVOTRO_Interface, true);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + ViewName.Trim() + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                FilterXML = ViewFilterXML;
                SORT_String = ViewSort;
            }

            // Turns the filter XML into the WHERE text that RefreshGrid passes to
            // GetViewPermission.
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
       
            if (IDFieldName == "")
            {
                // With no ID column given, it is taken from the view's base table (see
                // GetIDFieldName). This must happen before RefreshGrid, which puts it into the
                // read description.
                IDFieldName = GetIDFieldName();
            }

            // An explicit MacroForUpdate comes first. Without one, a GUID looks up the macro
            // linked to the task menu entry, with single quotes doubled inside the literal. With
            // neither, MacroName stays "".
            if (MacroForUpdate == "" && GUID != "")
            {
                MacroName = MyDORVOTRO_Tools.GetValue("SELECT [OA_Macros].[Name] FROM [OA_TaskMenu] RIGHT JOIN [OA_Macros] ON [OA_TaskMenu].[ViewUpdateOA_MacrosID]=[OA_Macros].[OA_MacrosID] WHERE [OA_TaskMenu].[GUID]=N'" + (GUID ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
                if (MacroForUpdate != "")
                {
                    MacroName = MacroForUpdate;
                }

            // Insert, update, delete and duplicate are turned on only when there is a macro to run
            // them. The Before* handlers cancel the grid's own action and call that macro.
            if (MacroName != "")
            {
                dataTreeGridView1.EnableInsert = true;
                dataTreeGridView1.EnableUpdate = true;
                dataTreeGridView1.EnableDelete = true;
                dataTreeGridView1.EnableDuplicate = true;
            }

            // The title gets the view name. TranslateMDIForm replaces it later if FormHeaderText
            // was given.
            this.Text = this.Text.Trim() + " [ " + ViewName.Trim() + " ]";

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            if (ActiveDatabase.isDBCompactEdition == true)
            {
                MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            }
            else
            {
                MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            }
            
            // Reads the rows before they are bound. The grid's column hiding and SetDataSourse
            // below then work on a table that has data.
            RefreshGrid();
            dataTreeGridView1.DLL_NameForTranslate = DLLName;
            //Убираем поля, которые появляются только если включены мультивалюты
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                // With a single-currency licence, some views lose their second-currency columns.
                // The dual-register licence below hides a different set for the same views.
                switch (ViewName)
                {
                    case "ViewOA_ManufacturingExecutionAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Prodused in manufacturing (prime cost2),Prodused in manufacturing (Unit cost2)";
                        break;
                    case "ViewOA_ManufacturingExecutionBOMAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Prime cost equivalent,Unit cost equivalent,Prime cost equivalent2,Unit cost equivalent2,Unit cost equivalent2";
                        break;

                    case "ViewOA_ManufacturingPlanningBOMAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Purchase rate is fixed,Purchase rate,Purchase equivalent,Purchase equivalent without VAT,Purchase rate2,Purchase equivalent2,Purchase equivalent2 without VAT";
                        break;

                    case "ViewOA_ManufacturingPlannedAndManufacturedProducts":
                        dataTreeGridView1.FieldsNotVisible = "Planned purchase amount2 without VAT,Prodused in manufacturing (prime cost2),Amount difference2,Planned purchase price2,Prodused in manufacturing (Unit cost2),Price difference2";
                        break;

                    case "ViewOA_ManufacturingPlannedAndManufacturedMaterial":
                        dataTreeGridView1.FieldsNotVisible = "Planned purchase amount2 without VAT,Planned purchase price2,Used in manufacturing (prime cost2),Used in manufacturing (Unit cost2),Amount difference2,Price difference2";
                        break;

                }
            }
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                switch (ViewName)
                {
                    case "ViewOA_ManufacturingExecutionAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Prodused in manufacturing (prime cost2),Prodused in manufacturing (Unit cost2)";
                        break;
                    case "ViewOA_ManufacturingExecutionBOMAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Prime cost equivalent2,Unit cost equivalent2";
                        break;

                    case "ViewOA_ManufacturingPlanningBOMAnalize":
                        dataTreeGridView1.FieldsNotVisible = "Purchase rate2,Purchase equivalent2,Purchase equivalent2 without VAT,Prime cost equivalent2";
                        break;

                    case "ViewOA_ManufacturingPlannedAndManufacturedProducts":
                        dataTreeGridView1.FieldsNotVisible = "Planned purchase amount2 without VAT,Prodused in manufacturing (prime cost2),Amount difference2,Planned purchase price2,Prodused in manufacturing (Unit cost2),Price difference2";
                        break;

                    case "ViewOA_ManufacturingPlannedAndManufacturedMaterial":
                        dataTreeGridView1.FieldsNotVisible = "Planned purchase amount2 without VAT,Planned purchase price2,Used in manufacturing (prime cost2),Used in manufacturing (Unit cost2),Amount difference2,Price difference2";
                        break;

                }
            }
            //Set data souce
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, ViewName, ViewName, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, GUID);
            // SelectedRows gets the same columns as the data with no rows, so buttonOK_Click can
            // copy chosen rows into it.
            if (DataTable != null)
            {
                SelectedRows = DataTable.Clone();
            }
            // Translation runs after binding and sets LocRM. It also puts FormHeaderText into the
            // title when one was given.
            TranslateMDIForm();
            Cursor.Current = Cursors.Default;
            // Shows any errors recorded while loading, for example from CheckLicence or a failed
            // read.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        private void RefreshGrid()
        {
            // When the saved grid style has a tree with a level field, the sort goes through
            // SortForTree. The rows then arrive in an order the tree can use.
            bool ShowTreeAndLevelFieldExists = dataTreeGridView1.StyleContainsShowTreeAndLevelFieldExists(dataTreeGridView1.GetGridStyleXML(ViewName.Trim(), MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection));
            if (ShowTreeAndLevelFieldExists == true)
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = MyDORVOTRO_Tools.SortForTree(SORT_String);
            }
            else
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            }
            // "1=2" returns the columns with no rows. It is used when the view cannot be read,
            // when the licence does not cover it, or when the filter dialog must come first.
            // Because of short-circuit evaluation, CheckLicence runs only if the view can be read.
            if (ActiveDatabase.IsTableReadable("", ViewName)==false
                || CheckLicence() == false || FirstShowFilter)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Otherwise the WHERE text is the user's filter combined with the view permissions
                // from the database object.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter, -1);
            }
       
   

            // If the read fails, the error is recorded and the read is repeated with "1=2" and no
            // ORDER BY. The grid then still gets a table with columns; the result of that second
            // read is not checked.
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
            }

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // RefreshGrid returns its result through this field. Callers read DataTable after the
            // call.
            DataTable = WorkingDataTableForList[0];

        }

        /// <summary>
        /// Returns false for views that need a licence module this database lacks. Before returning
        /// false it records error 51214. For example, ViewOA_BudgetEntries is refused when
        /// LicenseBudgetAccounting is 0, and the read then uses "1=2".
        /// </summary>
        private bool CheckLicence()
        {
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                switch (ViewName)
                {
                    case "ViewOA_ProformaInvoicesItemsAnalyse":
                    case "ViewOA_AcceptOperationItemsAnalyse":
                    case "ViewOA_TransferOperationItemsAnalise":
                    case "ViewOA_SupplyOperationItemsAnalyse":
                    case "ViewOA_WriteOffOperationsAnalyse":
                    case "ViewOA_ReturnToSupplierOperationsAnalyse":
                    case "ViewOA_ReturnFromCustomerOperationItemsAnalyse":
                    case "ViewOA_ManagerialEntries":
                    case "ViewOA_ManufacturingPlanningOrder":                    
                    case "ViewOA_ManufacturingPlanningBOM":
                    case "ViewOA_ManufacturingPlanning":
                    case "ViewOA_ManufacturingPlanningBOMAnalize":
                    case "ViewOA_ManufacturingExecutionBOMAnalize":
                    case "ViewOA_ManufacturingPlannedAndManufacturedProducts":
                    case "ViewOA_ManufacturingPlannedAndManufacturedMaterial":
                        ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                        return false;
                }
            }
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                switch (ViewName)
                {
                    case "ViewOA_BudgetEntries":
                    case "ViewOA_BudgetTransactionEntries":
                    case "ViewOA_BudgetTransaction":
                        ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Translates and activize MDI
        /// </summary>
        public void TranslateMDIForm()
        {
            if (FormHeaderText != "")
            {
                this.Text = FormHeaderText;
            }
            // Translates the form's texts using the DLL name, and keeps the resource manager for
            // later error messages.
            LocRM = MyVELVETRO_Tools.TranslateForm(DLLName, this, MyDORVOTRO_Interface, null, false);

        }

        private void FormViewBrows_Load(object sender, EventArgs e)
        {
            // Restores the saved form options under the name that includes the view.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Errors still recorded at load, such as a refused licence, close the form right after
            // they are shown.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                this.Close();
            }
        }


        private void FormViewBrows_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The saved key matches the one Init reads, so an MDI child reopens with the last
            // filter and sort.
            dataTreeGridView1.CloseAllVELVETRO();
            MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + ViewName.Trim() + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + ViewName.Trim() + "/" + DBName, SORT_String, MyDORVOTRO_Interface);

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // Raised on every close. OKClicked is true only after a successful Choose, so
            // subscribers should check it before using SelectedIDs or SelectedRows.
            OnGetViewBrowsID(new GetViewBrowsIDEventArgs(SelectedIDs, OKClicked, SelectedRows));   

        }

        /// <summary>
        /// The grid built a new filter. The XML and WHERE text are updated, RefreshGrid reads again
        /// with permissions applied, and the new table goes back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            MySaveDataToDatabaseForList[0].WHERE_String = Filter;
            RefreshGrid();
            e.pDatatable = DataTable;
        }

        /// <summary>
        /// The grid built a new sort. RefreshGrid reads again with it and passes the new table back
        /// through the event arguments.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
            RefreshGrid();
            e.pDatatable = DataTable;
        }

        /// <summary>
        /// Each toolbar button and its menu entry call the same grid method. The pairs below follow
        /// the same pattern.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Calls the grid's own refresh. The data is read again in
        /// dataTreeGridView1_BeforeRefreshGrid.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Set only by buttonOK_Click after a non-empty selection, and read when GetViewBrowsID is
        /// raised.
        /// </summary>
        bool OKClicked=false;
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Clears the last result and rebuilds it from the grid's selected row indexes. These
            // index the grid's SourceDataTable directly.
            SelectedIDs = "";
            SelectedRows.Clear();
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedIndexes != null && SelectedIndexes.Length>0)
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    // Adds each row's ID to the comma list; a failed read of the ID is ignored for
                    // that row. SelectedID keeps the value from the last row, so choosing IDs 5
                    // and 9 gives "5,9" and 9.
                    if (IDFieldName != "")
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs = SelectedIDs + ",";
                        }
                        try
                        {
                            SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][IDFieldName];
                            SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]][IDFieldName].ToString());
                        }
                        catch
                        {

                        }
                    }

                    // The row is copied into SelectedRows even without an ID column, so callers
                    // can read any column of the chosen rows.
                    DataRow ReturnedNewRow = SelectedRows.NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRow(SelectedRows, dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]], ReturnedNewRow);
                    SelectedRows.Rows.Add(ReturnedNewRow);                    
                }
            }


            // With no selection the grid signals the user and the form stays open.
            if (SelectedIndexes == null || SelectedIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                // OKClicked must be set before Close, because FormViewBrows_FormClosing reads it
                // when it raises GetViewBrowsID.
                this.OKClicked = true;
                DialogResult = DialogResult.OK;
                this.Close();
                
            }   
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads the data again before the grid redraws and gives it the new table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {                   
            RefreshGrid();                     
            e.pDatatable = DataTable;
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormGroup();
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


        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// The grid's own insert is cancelled and the macro runs instead. Duplicate passes the
        /// source row's ID, for example "0,42", and a new record passes "0,0".
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            if (e.Duplicate == true)
            {
                RunMacro("0", GetIDValue(e.RowIndex));
            }
            else
            {
                RunMacro("0",  "0");
            }
        }

        private void RunMacro(string UpdateAction, string IDValue)
        {
            // The macro gets one text argument, "action,id", where action is "0" for insert or
            // duplicate, "1" for update and "2" for delete.
            dataTreeGridView1.RunMacro(MacroName, new DPCCstruct(), true, UpdateAction + "," + IDValue);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Update is also cancelled in the grid and done by the macro, for example with "1,42".
            e.Cancel = true;
            RunMacro("1", GetIDValue(e.GridRowIndex));
        }
  
        private string GetIDFieldName()
        {
            // Finds the base table of the view in OA_Views, with quotes doubled in the literal. It
            // then returns that table's auto-increment column as the ID field.
            string TableName = MyDORVOTRO_Tools.GetValue("TableName", "OA_Views", "WHERE [ViewName]=N'" + (ViewName ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            return MyDORVOTRO_Tools.DBGetAutoIncColumn(TableName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }

        private string GetIDValue(int GridRowIndex)
        {
            // Uses the grid row index directly as the row position in SourceDataTable. A missing
            // IDFieldName column or an out-of-range index throws.
            return dataTreeGridView1.SourceDataTable.Rows[GridRowIndex][IDFieldName].ToString();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" means that only a full refresh is needed. The refresh runs
            // through Invoke, on the grid's thread.
            if (e.ReturnValue.Trim() == "-1")//Something changed just refresh data 
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                        return;
                    });
                }
                return;
            }

            // Otherwise the value is a comma list of IDs, and only those records are read. For
            // "12,15" the WHERE part is " WHERE <ID field> IN (12,15)".
            DORVOTRO_Tools.SaveDataToDatabasestruct[] LocalMySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            DataTable[] LocalWorkingDataTableForList = new DataTable[1];

            LocalMySaveDataToDatabaseForList[0].TableName = ViewName;
            LocalMySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            LocalMySaveDataToDatabaseForList[0].WHERE_String = " WHERE " + IDFieldName + " IN (" + e.ReturnValue + ")";

            // On a failed read the error is recorded and the grid is left as it is.
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, LocalMySaveDataToDatabaseForList, LocalWorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }
            // The grid is changed through Invoke on its own thread. Each returned record is
            // synchronised into the grid's source table, and then the current row moves to the
            // first returned ID.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(LocalWorkingDataTableForList[0], ref SourceDataTable, IDFieldName, ReturnValues[i]);
                        }
                        int RecordIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, IDFieldName, ReturnValues[0], -1, true, false);
                        dataTreeGridView1.CurrentRowIndex = RecordIndex;
                        dataTreeGridView1.Refresh();
                        return;
                    });
            }
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Progress starts once, on the first row of a delete. Its length is the number of rows
            // to delete.
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Each row is deleted by the macro with action "2". Any recorded error stops the
            // progress, cancels the rest of the delete and shows the errors. This needs LocRM,
            // which TranslateMDIForm sets.
            RunMacro("2", GetIDValue(e.RowIndex));
            if (ActiveDatabase.ErrorsCount() != 0)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Advances the progress by one step for this row.
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterDelete(object sender, AfterDeleteArgs e)
        {
            // Ends the progress that dataTreeGridView1_BeforeStartDelete started.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void FormViewBrows_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the tables and disposes the helpers. SelectedRows is null from here on, so
            // callers should take the rows from GetViewBrowsID, which is raised earlier in
            // FormViewBrows_FormClosing.
            DataTable = null;
            FieldDescription = null;
            InterfaceDBFieldDescriptionTable = null;
            SelectedRows = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
        }

        private void FormViewBrows_Shown(object sender, EventArgs e)
        {
            // Clearing the flag before opening the dialog stops a second open. Later reads in
            // RefreshGrid then use the real filter instead of "1=2".
            if (FirstShowFilter == true)
            {
                FirstShowFilter = false;
                dataTreeGridView1.ShowFormFilter();
            }
        }

        private void FormViewBrows_KeyDown(object sender, KeyEventArgs e)
        {
            // Key handling works only in a separate window; an MDI child ignores it. KeyPreview is
            // on, so the form sees keys before its controls.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape closes the form, and Enter acts as Choose when the Choose button is shown.
            // Both apply only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton == true && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                buttonOK_Click(null, null);
            }
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The menu entry and the toolbar button open the grid's import dialog with the same
            // arguments.
            dataTreeGridView1.ShowFormImport("", false, false, false, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", false, false, false, true);
        }
    }
}
