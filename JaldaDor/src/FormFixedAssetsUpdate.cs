/*
 * Edits one fixed-asset record in a Windows Forms dialog, working over either a SQL Server Compact
 * connection or a SqlClient connection, taken from the database object it is given. The
 * constructor stores the database, the action code and the record ID, builds the controls and then
 * calls Init, logging any exception to the database error list instead of letting it escape. Init
 * either loads the business object itself (a new, duplicated or existing record) or takes one
 * passed in by the caller. It then fills the controls with blanks and stored defaults, or copies
 * the object's values into them. While filling, it reads the default cost centre, cost unit and
 * stock unit through settings and database helpers.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using SolteLix;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormFixedAssetsUpdate : Form
    {
        /// <summary>
        /// Tool helpers whose GetSetting, GetIntValue, GetStringValue and GetValue calls Init uses
        /// to read stored settings and database values and convert them for the controls.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// The record being edited. It starts as a fresh instance and is swapped for the caller's
        /// object in the constructor when pFixedAssets is not null. Its OA_CostUnitID is read and
        /// written through the CostUnitID property.
        /// </summary>
        FixedAssets MyFixedAssets = new FixedAssets();

        /// <summary>
        /// Lookup objects. Of these, Init loads only MyCostCentre, MyCostUnit and
        /// MyFixedAssetsFormula, to put names, codes and formula text into the controls.
        /// </summary>
        Comments MyComments = new Comments();
        Account MyAccount = new Account();
        CostCentre MyCostCentre = new CostCentre();
        CostUnit MyCostUnit = new CostUnit();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        CostCentreLocations MyCostCentreLocations = new CostCentreLocations();
        Person MyPerson = new Person();
        FixedAssetsFormula MyFixedAssetsFormula = new FixedAssetsFormula();

        /// <summary>
        /// Создание объекта Tools
        /// </summary>
        Tools MyTools = new Tools();

        System.Resources.ResourceManager LocRM;

        System.Data.DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Местоположения
        /// </summary>
        public int CostUnitID { get { return (int)MyFixedAssets.OA_CostUnitID; } set { MyFixedAssets.OA_CostUnitID = value; } }

        /// <summary>
        /// Record ID from the constructor: 0 for a blank new record, the source record's ID when
        /// inserting a duplicate, and the record to load when updating.
        /// </summary>
        public int ID;
        /// <summary>
        /// Related-record IDs kept beside the controls. Init copies them from the business object
        /// for an existing or duplicated record, and zeroes all but CostCentreID for a blank new
        /// one.
        /// </summary>
        public int ItemGroupID;
        public int ManufacturersID;
        public int QuantityUnitID;
        public int DebitorCreditorID;
        public int EmployeeDepartmentID;
        public int CostCentreID;
        /// <summary>
        /// Action code compared with the GalmeBex.ActionTypeENUM values. It comes from the
        /// constructor unless an external business object supplies its own.
        /// </summary>
        public int UpdateAction;

        /// <summary>
        /// Database wrapper that supplies the connections, license flags, database name and the
        /// error state (IsError, ErrorClear, ErrorAdd) that Init relies on.
        /// </summary>
        DataBase ActiveDatabase;
        ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Decides which of the two connection fields below the constructor fills; the other one
        /// stays null, so code that reads them has to follow the same flag.
        /// </summary>
        bool isDBCompactEdition;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Date format read from settings in Init. It is put back on a date picker whenever that
        /// picker shows a real date, while a single-space format hides an empty one.
        /// </summary>
        string DateFormat;

        bool FormAlreadyActivated;
        bool DepreciationCostIsEmpty;

        /// <summary>
        /// True when the caller handed in a business object, which makes Init skip its own loading
        /// and the blank-record branch.
        /// </summary>
        bool BOFixedAssetsIsExternal;

        /// <summary>
        /// Designer-created controls. The OUCComboButton and OUCNumericTextBox fields are filled
        /// through their inner textBox1 and numericTextBox1 controls, never directly.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private OUCComboButton oucComboButtonAccumulatedTotalWearParentAccount;
        private OUCComboButton oucComboButtonGroupCode;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label4;
        private OUCComboButton oucComboButtonBalanceCostParentAccount;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DateTimePicker dateTimePickerIncomeDate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dateTimePickerProductionDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxInventoryNumber;
        private System.Windows.Forms.DateTimePicker dateTimePickerCloseDate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateFunctioninigBegan;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tabPage3;
        private OUCNumericTextBox oucNumericTextBoxBalanceCostRevaluationAmount;
        private OUCNumericTextBox oucNumericTextBoxTotalWear;
        private OUCNumericTextBox oucNumericTextBoxDepreciationAccrueAmount;
        private OUCNumericTextBox oucNumericTextBoxDepreciationCost;
        private OUCNumericTextBox oucNumericTextBoxYearDepreciationCoefficient;
        private OUCNumericTextBox oucNumericTextBoxRemainedMonthsQuantityServiceLife;
        private OUCNumericTextBox oucNumericTextBoxProductionQuantityChargingPeriod;
        private OUCNumericTextBox oucNumericTextBoxProductionQuantityServiceLife;
        private OUCNumericTextBox oucNumericTextBoxServiceLife;
        private OUCNumericTextBox oucNumericTextBoxLiquidationValue;
        private OUCNumericTextBox oucNumericTextBoxQuantity;
        private OUCNumericTextBox oucNumericTextBoxBalanceCost;
        private OUCComboButton oucComboButtonUnit;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBoxDepreciationAccrueMethod;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private OUCComboButton oucComboButtonCommnet;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBoxCode;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxName;
        private OUCNumericTextBox oucNumericTextBoxChargingMonthsQuantity;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxManufacturerNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxTechnicalDatas;
        private System.Windows.Forms.CheckBox checkBoxWrittenOff;
        private OUCNumericTextBox oucNumericTextBoxSalePrice;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private OUCComboButton oucComboButtonDepartment;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransmetted;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private OUCComboButton oucComboButtonResponsiblePerson;
        private OUCNumericTextBox oucNumericTextBoxTotalWearByPurchaseDocument;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tabPage4;
        private OUCNumericTextBox oucNumericTextBoxVAT;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox checkBox1NotValuable;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Button buttonG;
        private System.Windows.Forms.Button buttonE;
        private System.Windows.Forms.TextBox textBoxG;
        private System.Windows.Forms.TextBox textBoxE;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label12;
        private OUCComboButton oucComboButtonCostCentre;
        private System.Windows.Forms.TextBox textBoxS;
        private System.Windows.Forms.Button buttonS;
        private OUCNumericTextBox oucNumericTextBoxTotalWearRevaluationAmount;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.CheckBox checkBoxClosedByDesintegration;
        private System.Windows.Forms.CheckBox checkBoxClosedByIntegration;
        private OUCComboButton oucComboButtonCurrency;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox comboBoxVATType;
        private OUCComboButton oucComboButtonManufacturers;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateOfExpiration;
        private System.Windows.Forms.Label label51;
        private OUCComboButton oucComboButtonExpenseAccount;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox textBoxID;
        private System.Windows.Forms.Label label53;
        private OUCComboButton oucComboButtonCostUnitCode;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox textBoxGroup;
        private System.Windows.Forms.TextBox textBoxCostUnit;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewLocation;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateLocation;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteLocation;
        private DataTreeGridView dataTreeGridViewLocations;

        /// <summary>
        /// Конструктор формы редактирования основных средств
        /// </summary>
        /// <param name="pUpdateAction"></param>
        /// <param name="pID"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        /// <param name="pFixedAssets"></param>
        public FormFixedAssetsUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, FixedAssets pFixedAssets = null)
        {
            // The fields are set before InitializeComponent and Init because Init reads
            // ActiveDatabase, UpdateAction, ID and the connections.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;

            // Only the connection that matches the database edition is copied. For a Compact
            // database DBConnection stays null, and otherwise DBCeConnection stays null.
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // A caller-supplied object replaces the field's default instance and is shown as it
            // is. Init then takes the action code from that object rather than from pUpdateAction.
            if (pFixedAssets != null)
            {
                BOFixedAssetsIsExternal = true;
                MyFixedAssets = pFixedAssets;
            }

            // The controls must exist before Init sets their text, formats and enabled state, so
            // InitializeComponent has to come first.
            InitializeComponent();

            this.ShowInTaskbar = false;

            // ShowInTaskbar ends up true when the form has no owner at this point, and false
            // otherwise.
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // Any exception from Init, for example from int.Parse on a stored tab index, is caught
            // here, so the constructor still finishes. Init's bool result is not read.
            try
            {
                Init();
            }
            catch(Exception ex)
            {
                // ErrorAdd receives -1, the full exception text from ex.ToString() and the form
                // name as both source fields, with the error type ErrorType_Error.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        /// <returns></returns>
        private bool Init()
        {
            // A wait cursor covers the settings and database reads below and is set back to the
            // default at the end of Init.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // License flags lock some lookups. A single-currency license disables the currency
            // button. The manufacturers button needs managerial accounting equal to 1, and the
            // cost unit button stays enabled when either managerial or budget accounting equals 1.
            // Example: managerial 0 and budget 1 disables manufacturers but leaves the cost unit
            // enabled.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                oucComboButtonCurrency.Enabled = false;
            }

            if (ActiveDatabase.LicenseManagerialAccounting != 1)
            {
                oucComboButtonManufacturers.Enabled = false;

                if (ActiveDatabase.LicenseBudgetAccounting != 1)
                {
                    oucComboButtonCostUnitCode.Enabled = false;
                }
            }

            // Получить формат для дат
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            // Every picker is switched to Custom format here, before the branches below, because
            // those branches hide empty dates by setting CustomFormat to a single space, and
            // CustomFormat is only used in Custom mode.
            dateTimePickerTransmetted.Format = DateTimePickerFormat.Custom; dateTimePickerTransmetted.CustomFormat = DateFormat;
            dateTimePickerProductionDate.Format = DateTimePickerFormat.Custom; dateTimePickerProductionDate.CustomFormat = DateFormat;
            dateTimePickerIncomeDate.Format = DateTimePickerFormat.Custom; dateTimePickerIncomeDate.CustomFormat = DateFormat;
            dateTimePickerDateFunctioninigBegan.Format = DateTimePickerFormat.Custom; dateTimePickerDateFunctioninigBegan.CustomFormat = DateFormat;
            dateTimePickerCloseDate.Format = DateTimePickerFormat.Custom; dateTimePickerCloseDate.CustomFormat = DateFormat;
            dateTimePickerDateOfExpiration.Format = DateTimePickerFormat.Custom; dateTimePickerDateOfExpiration.CustomFormat = DateFormat;

            // Without an external object the record is produced here. Insert with an ID above 0
            // duplicates that record, Insert with ID 0 creates a new one, and Update loads record
            // ID. A false result from any of these ends Init early with false.
            if (BOFixedAssetsIsExternal == false)
            {
                switch (UpdateAction)
                {
                    case (int)GalmeBex.ActionTypeENUM.ActionType_Insert:
                        if (ID > 0)
                        {
                            if (MyFixedAssets.Duplicate(ActiveDatabase, ID) == false)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (MyFixedAssets.AddNew(ActiveDatabase) == false)
                            {
                                return false;
                            }
                        }
                        break;
                    case (int)GalmeBex.ActionTypeENUM.ActionType_Update:
                        if (MyFixedAssets.Get(ID, ActiveDatabase, true) == false)
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // With an external object, its own UpdateAction, turned into an integer through
                // GetHashCode, replaces the constructor's value, so the Insert checks below follow
                // the object.
                UpdateAction = MyFixedAssets.UpdateAction.GetHashCode();
            }

            // Only inserts, duplicates included, get the new-asset title; updates keep the
            // designer text.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert) { this.Text = "New fixed assets"; }

            // The blank form is used only for a fresh insert: Insert with ID 0 and no external
            // object. A duplicate (Insert with ID 12) or an update takes the else branch and shows
            // the object's values.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert && ID == 0 && BOFixedAssetsIsExternal == false)
            {
                ItemGroupID = 0;
                ManufacturersID = 0;
                QuantityUnitID = 0;
                DebitorCreditorID = 0;
                EmployeeDepartmentID = 0;
                // The default cost centre is stored per database, under a key that includes the
                // database name, and "1" is passed as the default text when nothing is stored. If
                // the result is 0, the CostCentreID from OA_Parameters is used instead.
                CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("FixedAssets", "CostCentreID/" + ActiveDatabase.DatabaseName, "1", MyDORVOTRO_Interface, false));
                if (CostCentreID == 0)
                {
                    CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("CostCentreID", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null));
                }
                // A failed lookup is detected through the shared error state. That state is
                // cleared so later checks do not see it, and the centre drops back to 0 with an
                // empty name.
                if (CostCentreID > 0)
                {
                    // GetByID fills MyCostCentre, whose CostCentreName is shown below when no
                    // error is raised.
                    MyCostCentre.GetByID(CostCentreID, ActiveDatabase, true);

                    if (ActiveDatabase.IsError() == true)
                    {
                        ActiveDatabase.ErrorClear();
                        CostCentreID = 0;
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                    }
                }

                // Same per-database default for the cost unit, written through CostUnitID into
                // MyFixedAssets.OA_CostUnitID. Unlike the cost centre, there is no OA_Parameters
                // fallback.
                CostUnitID = MyDORVOTRO_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("FixedAssets", "CostUnitID/" + ActiveDatabase.DatabaseName, "1", MyDORVOTRO_Interface, false));
                if (CostUnitID > 0)
                {
                    MyCostUnit.GetByID(CostUnitID, ActiveDatabase, true);

                    // On a lookup error, the error state is cleared, the ID is reset to 0, and
                    // both the code box and the name box are emptied.
                    if (ActiveDatabase.IsError() == true)
                    {
                        ActiveDatabase.ErrorClear();
                        CostUnitID = 0;
                        oucComboButtonCostUnitCode.textBox1.Text = "";
                        textBoxCostUnit.Text = "";
                    }
                    else
                    {
                        oucComboButtonCostUnitCode.textBox1.Text = MyCostUnit.CostUnitCode;
                        textBoxCostUnit.Text = MyCostUnit.CostUnitName;
                    }
                }

                // The code and ID come from the object just created by AddNew; the other text
                // fields start empty.
                textBoxName.Text = "";
                textBoxCode.Text = MyFixedAssets.Code;
                textBoxID.Text = MyFixedAssets.ID.ToString();

                oucComboButtonGroupCode.textBox1.Text = "";
                textBoxGroup.Text = "";
                textBoxInventoryNumber.Text = "";
                oucComboButtonBalanceCostParentAccount.textBox1.Text = "";
                oucComboButtonAccumulatedTotalWearParentAccount.textBox1.Text = "";
                oucComboButtonExpenseAccount.textBox1.Text = "";
                oucComboButtonCommnet.textBox1.Text = "";
 
                // Each date starts with today's value but unchecked and with a blank display, so
                // it reads as no date until the user checks it.
                dateTimePickerProductionDate.Value = System.DateTime.Now; dateTimePickerProductionDate.Checked = false; dateTimePickerProductionDate.CustomFormat = " ";
                dateTimePickerIncomeDate.Value = System.DateTime.Now; dateTimePickerIncomeDate.Checked = false; dateTimePickerIncomeDate.CustomFormat = " ";
                dateTimePickerDateFunctioninigBegan.Value = System.DateTime.Now; dateTimePickerDateFunctioninigBegan.Checked = false; dateTimePickerDateFunctioninigBegan.CustomFormat = " ";
                dateTimePickerCloseDate.Value = System.DateTime.Now; dateTimePickerCloseDate.Checked = false; dateTimePickerCloseDate.CustomFormat = " ";
                dateTimePickerDateOfExpiration.Value = System.DateTime.Now; dateTimePickerDateOfExpiration.Checked = false; dateTimePickerDateOfExpiration.CustomFormat = " ";
 
                comboBoxDepreciationAccrueMethod.Text = "";
                oucNumericTextBoxBalanceCost.numericTextBox1.Text = "0";
                oucNumericTextBoxQuantity.numericTextBox1.Text = "0";
 
                oucComboButtonUnit.textBox1.Text = "";
                // The first row returned by StockUnits.GetDataTable becomes the default unit,
                // stored both on the business object and in the unit box. With no rows the unit
                // stays empty.
                StockUnits MyStockUnits = new StockUnits();
                var DT = MyStockUnits.GetDataTable(ActiveDatabase, 1);
                if (DT.Rows.Count > 0)
                {
                    // The row values pass through ToString before conversion, so a DBNull column
                    // arrives as an empty string.
                    MyFixedAssets.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_StockUnitsID"].ToString());
                    MyFixedAssets.Unit = MyDORVOTRO_Tools.GetStringValue(DT.Rows[0]["Unit"].ToString());
                    oucComboButtonUnit.textBox1.Text = MyFixedAssets.Unit;
                }

                // Numeric fields start as the text "0" rather than empty.
                oucNumericTextBoxLiquidationValue.numericTextBox1.Text = "0";
                oucNumericTextBoxServiceLife.numericTextBox1.Text = "0";
                oucNumericTextBoxProductionQuantityServiceLife.numericTextBox1.Text = "0";
                oucNumericTextBoxProductionQuantityChargingPeriod.numericTextBox1.Text = "0";
                oucNumericTextBoxRemainedMonthsQuantityServiceLife.numericTextBox1.Text = "0";
                oucNumericTextBoxYearDepreciationCoefficient.numericTextBox1.Text = "0";
                oucNumericTextBoxChargingMonthsQuantity.numericTextBox1.Text = "0";

                oucNumericTextBoxDepreciationCost.numericTextBox1.Text = "0";
                oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text = "0";

                // Параметры для экранного интерфейса
                oucNumericTextBoxTotalWear.numericTextBox1.Text = "0";
                oucNumericTextBoxBalanceCostRevaluationAmount.numericTextBox1.Text = "0";
                oucNumericTextBoxVAT.numericTextBox1.Text = "0";
                oucNumericTextBoxTotalWearRevaluationAmount.numericTextBox1.Text = "0";
                textBoxTechnicalDatas.Text = "";
                textBoxManufacturerNumber.Text = "";
                checkBox1NotValuable.Checked = false;
                checkBoxWrittenOff.Checked = false;
                checkBoxClosedByDesintegration.Checked = false;
                checkBoxClosedByIntegration.Checked = false;
                oucNumericTextBoxTotalWearByPurchaseDocument.numericTextBox1.Text = "0";
                oucComboButtonResponsiblePerson.textBox1.Text = "";
                // The transfer date is blanked the same way as the other dates.
                dateTimePickerTransmetted.Value = System.DateTime.Now; dateTimePickerTransmetted.Checked = false; dateTimePickerTransmetted.CustomFormat = " ";

                oucComboButtonDepartment.textBox1.Text = "";
                oucNumericTextBoxSalePrice.numericTextBox1.Text = "0";
                oucComboButtonCurrency.textBox1.Text = "";
            }
            else
            {
                // Restores the last active tab page for this form and database, with "0" as the
                // default. A stored value that is not an integer makes int.Parse throw, which ends
                // Init in the constructor's catch.
                tabControl1.SelectedIndex = int.Parse(MyVELVETRO_Tools.GetSetting("FixedAssets", this.Name + "/" + ActiveDatabase.DatabaseName + "/ActivePage", "0", MyDORVOTRO_Interface, true).ToString());

                // The IDs are copied from the object so they stay consistent with the texts shown
                // below.
                ItemGroupID = MyFixedAssets.OA_ItemGroupID;
                ManufacturersID = MyFixedAssets.OA_ManufacturersID;
                QuantityUnitID = MyFixedAssets.OA_StockUnitsID;
                DebitorCreditorID = MyFixedAssets.OA_DebitorCreditorID;
                EmployeeDepartmentID = MyFixedAssets.OA_EmployeeDepartmentID;
                CostCentreID = MyFixedAssets.OA_CostCentreID;
                // The cost centre name is looked up by ID; an ID of 0 or less just leaves the box
                // empty.
                if (CostCentreID > 0)
                {
                    MyCostCentre.GetByID(CostCentreID, ActiveDatabase, true);
                    oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                }
                else
                {
                    oucComboButtonCostCentre.textBox1.Text = "";
                }
                // The cost unit code and name come straight from the object's text fields, without
                // a lookup.
                oucComboButtonCostUnitCode.textBox1.Text = MyFixedAssets.CostUnitCode;
                textBoxCostUnit.Text = MyFixedAssets.CostUnit;
                textBoxName.Text = MyFixedAssets.Name;
                textBoxCode.Text = MyFixedAssets.Code;
                textBoxID.Text = MyFixedAssets.ID.ToString();

                oucComboButtonGroupCode.textBox1.Text = MyFixedAssets.ItemGroupCode;
                textBoxGroup.Text = MyFixedAssets.ItemGroup;
                oucComboButtonManufacturers.textBox1.Text = MyFixedAssets.Manufacturer;
                textBoxInventoryNumber.Text = MyFixedAssets.InventoryNumber;
                oucComboButtonBalanceCostParentAccount.textBox1.Text = MyFixedAssets.BalanceCostParentAccount;
                oucComboButtonAccumulatedTotalWearParentAccount.textBox1.Text = MyFixedAssets.WearAccrueParentAccount;
                oucComboButtonExpenseAccount.textBox1.Text = MyFixedAssets.ItemWriteOffExpenseAccount;
                oucComboButtonCommnet.textBox1.Text = MyFixedAssets.Comment;

                // Each nullable date follows its Is...NULL flag. A null date is unchecked and
                // blanked, keeping whatever value the picker already had. Otherwise the stored
                // date is shown, checked and given the real format back.
                if (MyFixedAssets.IsProductionDateNULL == true)
                {
                    dateTimePickerProductionDate.Checked = false;
                    dateTimePickerProductionDate.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerProductionDate.Value = MyFixedAssets.ProductionDate;
                    dateTimePickerProductionDate.Checked = true;
                    dateTimePickerProductionDate.CustomFormat = DateFormat;
                }
                if (MyFixedAssets.IsIncomeDateNULL == true)
                {
                    dateTimePickerIncomeDate.Checked = false;
                    dateTimePickerIncomeDate.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerIncomeDate.Value = MyFixedAssets.IncomeDate;
                    dateTimePickerIncomeDate.Checked = true;
                    dateTimePickerIncomeDate.CustomFormat = DateFormat;
                }
                if (MyFixedAssets.IsDateFunctioningBeganNULL == true)
                {
                    dateTimePickerDateFunctioninigBegan.Checked = false;
                    dateTimePickerDateFunctioninigBegan.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerDateFunctioninigBegan.Value = MyFixedAssets.DateFunctioningBegan;
                    dateTimePickerDateFunctioninigBegan.Checked = true;
                    dateTimePickerDateFunctioninigBegan.CustomFormat = DateFormat;
                }
                if (MyFixedAssets.IsCloseDateNULL == true)
                {
                    dateTimePickerCloseDate.Checked = false;
                    dateTimePickerCloseDate.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerCloseDate.Value = MyFixedAssets.CloseDate;
                    dateTimePickerCloseDate.Checked = true;
                    dateTimePickerCloseDate.CustomFormat = DateFormat;
                }
                if (MyFixedAssets.IsDateOfExpirationNull == true)
                {
                    dateTimePickerDateOfExpiration.Checked = false;
                    dateTimePickerDateOfExpiration.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerDateOfExpiration.Value = MyFixedAssets.DateOfExpiration;
                    dateTimePickerDateOfExpiration.Checked = true;
                    dateTimePickerDateOfExpiration.CustomFormat = DateFormat;
                }
                // The stored method number is used as the combo index. At the formula lookup below
                // it is also used as the formula record ID, so the same number selects both the
                // list item and the formula record.
                comboBoxDepreciationAccrueMethod.SelectedIndex = Convert.ToInt32(MyFixedAssets.DepreciationAccrueMethod);                        
                // Numbers become text through ToString, which follows the current culture's number
                // format.
                oucNumericTextBoxBalanceCost.numericTextBox1.Text = MyFixedAssets.BalanceCost.ToString();
                oucNumericTextBoxQuantity.numericTextBox1.Text = MyFixedAssets.Quantity.ToString();

                oucComboButtonUnit.textBox1.Text = MyFixedAssets.Unit;
                oucNumericTextBoxLiquidationValue.numericTextBox1.Text = MyFixedAssets.LiquidationValue.ToString();
                oucNumericTextBoxServiceLife.numericTextBox1.Text = MyFixedAssets.ServiceLife.ToString();
                oucNumericTextBoxProductionQuantityServiceLife.numericTextBox1.Text = MyFixedAssets.ProductionQuantityServiceLife.ToString();
                oucNumericTextBoxProductionQuantityChargingPeriod.numericTextBox1.Text = MyFixedAssets.ProductionQuantityChargingPeriod.ToString();
                oucNumericTextBoxRemainedMonthsQuantityServiceLife.numericTextBox1.Text = MyFixedAssets.RemainedMonthsQuantityServiceLife.ToString();
                oucNumericTextBoxYearDepreciationCoefficient.numericTextBox1.Text = MyFixedAssets.YearDepreciationCoefficient.ToString();
                oucNumericTextBoxChargingMonthsQuantity.numericTextBox1.Text = MyFixedAssets.ChargingMonthsQuantity.ToString(); 

                oucNumericTextBoxDepreciationCost.numericTextBox1.Text = MyFixedAssets.DepreciationCost.ToString();
                oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text = MyFixedAssets.DepreciationAccrueAmount.ToString();

                oucNumericTextBoxTotalWear.numericTextBox1.Text = MyFixedAssets.TotalWear.ToString();
                oucNumericTextBoxBalanceCostRevaluationAmount.numericTextBox1.Text = MyFixedAssets.BalanceCostRevaluationAmount.ToString();
                oucNumericTextBoxVAT.numericTextBox1.Text = MyFixedAssets.VAT.ToString();
                oucNumericTextBoxTotalWearRevaluationAmount.numericTextBox1.Text = MyFixedAssets.TotalWearRevaluationAmount.ToString();

                // The formula record for the selected method fills the three formula text boxes
                // below.
                MyFixedAssetsFormula.GetByID(comboBoxDepreciationAccrueMethod.SelectedIndex, ActiveDatabase, true);
                textBoxE.Text = MyFixedAssetsFormula.EFormula;
                textBoxG.Text = MyFixedAssetsFormula.GFormula;
                textBoxS.Text = MyFixedAssetsFormula.SFormula;

                // Параметры для экранного интерфейса
                textBoxTechnicalDatas.Text = MyFixedAssets.TechnicalDatas;
                textBoxManufacturerNumber.Text = MyFixedAssets.ManufacturerNumber;
                // The four check boxes mirror the object's flags directly.
                checkBox1NotValuable.Checked = MyFixedAssets.NotValuable;
                checkBoxWrittenOff.Checked = MyFixedAssets.WrittenOff;
                checkBoxClosedByDesintegration.Checked = MyFixedAssets.ClosedByDesintegration;
                checkBoxClosedByIntegration.Checked = MyFixedAssets.ClosedByIntegration;
                oucNumericTextBoxTotalWearByPurchaseDocument.numericTextBox1.Text = MyFixedAssets.TotalWearByPurchaseDocument.ToString();
                oucComboButtonResponsiblePerson.textBox1.Text = MyFixedAssets.ResponsiblePerson;
                // The transfer date follows the same null-flag pattern as the dates above.
                if (MyFixedAssets.IsTransmettedNULL == true)
                {
                    dateTimePickerTransmetted.Checked = false;
                    dateTimePickerTransmetted.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerTransmetted.Value = MyFixedAssets.Transmetted;
                    dateTimePickerTransmetted.Checked = true;
                    dateTimePickerTransmetted.CustomFormat = DateFormat;
                }

                oucComboButtonDepartment.textBox1.Text = MyFixedAssets.Department;
                oucNumericTextBoxSalePrice.numericTextBox1.Text = MyFixedAssets.SalePrice.ToString();
                // The currency value is shown through ToString rather than looked up by name.
                oucComboButtonCurrency.textBox1.Text = MyFixedAssets.Currencies.ToString();
            }

            // Restores the normal cursor and reports success.
            Cursor.Current = Cursors.Default;
            return true;
        }

    }
}
