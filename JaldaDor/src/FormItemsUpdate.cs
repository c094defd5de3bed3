/*
 * Edits one stock item in a dialog. The constructor stores the action, ID and database and runs
 * Init, which loads, creates or copies the item business object (or adopts one the caller passes
 * in) and copies its fields into the controls. The Load handler then binds three grids (related
 * units, locations, responsible persons) to tables owned by that item and translates labels and
 * tooltips. Only after that does it set FormAlreadyActivated and create the dirty tracker, so
 * change handlers and change tracking stay quiet during setup. Each lookup control answers
 * OUCComboButtonChanged in one of three ways: it fills a suggestion list from the database, opens
 * a picker dialog on a button click, or resolves typed text on Return or Tab, writing the chosen
 * IDs straight into the item. buttonOK_Click validates, copies control values back and saves only
 * when something changed; closing stores grid styles, sort orders and last-used settings, then
 * disposes the helpers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using VELVETRO;

using JaldaDor.Properties;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    public partial class FormItemsUpdate : Form
    {
        // For calling form
        public int OA_ItemStockUnitsID;
        /// <summary>
        /// Item ID. The constructor stores the caller's value: the item to load on update, or on
        /// insert an item to copy when it is positive. buttonOK_Click overwrites it with MyItem.ID
        /// after a save, so the caller can read the saved item's ID.
        /// </summary>
        public int ID;
        /// <summary>
        /// Set by the constructor. When the caller passes its own Item, Init replaces it with that
        /// item's UpdateAction, and the window title follows the replaced value.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        public string Unit;
        /// <summary>
        /// Responsible person ID shared with the caller. Init sets it from
        /// MyItem.OA_DebitorCreditorID, and the responsible-person picker both preselects it and
        /// updates it. The responsible-persons grid handler declares a local of the same name, so
        /// that handler never touches this field.
        /// </summary>
        public int DebitorCreditorID;
        // For calling form

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Helper used to turn text into numbers (GetIntValue, GetDoubleValue), to prepare typed
        /// text for LIKE patterns and to read single values by ID, such as a unit name; disposed in
        /// FormClosed.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// The item being edited. It also owns the DataTables the three grids bind to, so grid
        /// edits land in it directly. When the caller passes an Item, this default instance is
        /// replaced, and FormClosed leaves disposal of that item to the caller.
        /// </summary>
        Item MyItem = new Item();
        /// <summary>
        /// Lookup object shared by several handlers. Each caller reads ID or Unit right after its
        /// own Get call, because the next Get from another handler changes what the object holds.
        /// </summary>
        StockUnits MyStockUnits = new StockUnits();
        /// <summary>
        /// Fills the Location suggestion list of the locations grid.
        /// </summary>
        CostCentreLocations MyCostCentreLocations = new CostCentreLocations();
        /// <summary>
        /// Used by the Return/Tab branches of both account lookups. The list-filling branches of
        /// those handlers declare a local MyAccount inside their own block, which hides this field
        /// only within that block.
        /// </summary>
        Account MyAccount = new Account();
        /// <summary>
        /// Provides the server date handed to the currency picker.
        /// </summary>
        Tools MyTools = new Tools();
        /// <summary>
        /// Fills the suggestion list of the comment control.
        /// </summary>
        Comments MyComments = new Comments();
        /// <summary>
        /// Fills person suggestion lists and resolves the chosen responsible person by ID.
        /// </summary>
        Person MyPerson = new Person();
        /// <summary>
        /// Fills the Cost centre suggestion list of the responsible-persons grid.
        /// </summary>
        CostCentre MyCostCentre = new CostCentre();
        /// <summary>
        /// Unit picker opened by CallUnitsList. Its Tag carries the purpose string back to the code
        /// that reads the result. The register, sale and excise unit handlers each create their own
        /// local picker instead.
        /// </summary>
        FormStockUnits MyFormStockUnits;

        /// <summary>
        /// Set by TranslateForm in the Load handler and used afterwards for translations and as the
        /// source name when errors are shown. Code that reads LocRM.BaseName therefore expects Load
        /// to have run.
        /// </summary>
        ResourceManager LocRM;
        /// <summary>
        /// Scratch table passed by ref to most ListFillData calls and read straight afterwards to
        /// build combo rows; set to null in FormClosed.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Column description table for the related-units grid, filled in SetItemStockUnits.
        /// </summary>
        DataTable ItemStockDT = new DataTable();

        /// <summary>
        /// Supplies the connections, license flags and settings such as ComboButtonListItemsCount,
        /// and collects errors. Many steps check ErrorsCount or IsError after a database call and
        /// then show the collected messages.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Created at the end of the Load handler, after every control has its initial value.
        /// IsDirty decides whether buttonOK_Click calls Update on an existing item and whether
        /// closing asks for confirmation.
        /// </summary>
        ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Copied from the database object; in the constructor it decides which of the two
        /// connection fields below is filled.
        /// </summary>
        bool isDBCompactEdition;
        /// <summary>
        /// Filled only when the database is not the Compact edition. The queries in this form pass
        /// both connections from ActiveDatabase rather than this field.
        /// </summary>
        SqlConnection DBConnection;
        /// <summary>
        /// Filled only when the database is the Compact edition.
        /// </summary>
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// Passed to the settings, translation and message helpers and to every picker form opened
        /// here.
        /// </summary>
        DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Date format read from the settings, with dd.MM.yyyy as the default. A checked date
        /// picker shows it; an unchecked one shows a single space, so the field looks empty.
        /// </summary>
        string DateFormat;

        /// <summary>
        /// True when the caller supplied the Item. Init then skips loading, the Load handler marks
        /// the form dirty so that Save calls Update, and FormClosed does not dispose the item.
        /// </summary>
        bool BOItemIsExternal = false;

        /// <summary>
        /// Manufacturer preselected in the manufacturer picker: loaded from the item on update and
        /// replaced after each picker choice.
        /// </summary>
        int ManufacturersID = 0;

        /// <summary>
        /// Sort orders of the locations and responsible-persons grids. They are read from settings
        /// in Init, replaced by AfterConstructSort and written back in FormClosing.
        /// </summary>
        string SORT_StringLocations = "";
        string SORT_StringResponsiblePerson = "";

        /// <summary>
        /// Set by PreviewKeyDown when Return is pressed in the name box and cleared by the next
        /// KeyPress, which is marked handled so the text box does not process that character. The
        /// form's KeyDown handler treats the same Return as Save.
        /// </summary>
        bool RemoveEmterFromText = false;

        /// <summary>
        /// Hand-off from the unit picker or BeforeStartUpdate to the related-units AfterUpdate,
        /// which copies these two values into the edited row. Both keep their last values when a
        /// picker is cancelled.
        /// </summary>
        int TMPSourceItemUnitsID;
        string TMPSourceUnit;
        /// <summary>
        /// Code as loaded in Init. SetCodeFormat puts it back into the code box when neither
        /// code-content box is checked.
        /// </summary>
        string SavetextBoxCode;

        /// <summary>
        /// False while Init and the first part of Load fill the controls, so the CheckedChanged and
        /// TextChanged handlers do nothing. Load sets it true at its end; SetCodeFormat clears it
        /// briefly while it re-syncs the checkboxes, and FormClosing clears it again.
        /// </summary>
        bool FormAlreadyActivated = false;

        /// <summary>
        /// Stores the action, ID, database and interface, adopts pItem when given, builds the
        /// controls and runs Init. pID is the item to edit, or on insert an item to copy when
        /// positive.
        /// </summary>
        public FormItemsUpdate(ActionTypeENUM pUpdateAction, int pID, DataBase pActiveDatabase
            , DORVOTRO_Interface pORIS_Interface, Item pItem = null)
        {
            // The database object decides which connection type this form keeps.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;

            this.UpdateAction = pUpdateAction;
            this.ID = pID;

            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }
            this.MyORIS_Interface = pORIS_Interface;

            // A caller-supplied item is edited in place instead of being loaded here.
            if (pItem != null)
            {
                BOItemIsExternal = true;
                MyItem = pItem; // For calling form
            }

            // The controls must exist before Init writes item values into them.
            this.InitializeComponent();

            // Show a taskbar button only when the form has no owner.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // Init failures are not thrown to the caller. The exception is recorded in
            // ActiveDatabase's error list, and the Load handler shows pending errors when the form
            // opens.
            try
            {
                // --Init
                Init();
            }
            catch (Exception Exception_Err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Exception_Err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Applies license restrictions, reads the date format and saved sort orders, obtains
        /// MyItem for the requested action and copies its fields into the controls. Returns false,
        /// leaving the controls at their designer values, when Duplicate, AddNew or Get fails.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // A single-currency license locks the currency lookup.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                oucComboButtonCurrency.Enabled = false;
            }

            // Without managerial accounting, manufacturers and the double register unit are
            // locked. The cost unit is locked only if budget accounting is also missing:
            // managerial 0 with budget 1 leaves it enabled.
            if (ActiveDatabase.LicenseManagerialAccounting != 1)
            {
                oucComboButtonManufacturers.Enabled = false;
                checkBoxHasDoubleRegisterUnit.Enabled = false;

                if (ActiveDatabase.LicenseBudgetAccounting != 1)
                {
                    oucComboButtonCostUnitCode.Enabled = false;
                }
            }

            // Default used when the setting is absent.
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface);

            // Keys include the form name, so each grid restores its own sort. The strings are
            // passed to SetDataSourse in the Load handler.
            SORT_StringLocations = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Locations", "", MyORIS_Interface);
            SORT_StringResponsiblePerson = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/ResponsiblePerson", "", MyORIS_Interface);

            // CustomFormat only takes effect when Format is Custom.
            dateTimePickerCloseDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerCloseDate.CustomFormat = DateFormat;

            dateTimePickerDateOfExpiration.Format = DateTimePickerFormat.Custom;
            dateTimePickerDateOfExpiration.CustomFormat = DateFormat;

            dateTimePickerTransmetted.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransmetted.CustomFormat = DateFormat;

            // A new item starts with today's date in the close and expiration pickers, but
            // unchecked and with a blank format, so nothing shows until the user ticks them.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New commodity";

                dateTimePickerCloseDate.Value = DateTime.Now;
                dateTimePickerCloseDate.Checked = false;
                dateTimePickerCloseDate.CustomFormat = " ";

                dateTimePickerDateOfExpiration.Value = DateTime.Now;
                dateTimePickerDateOfExpiration.Checked = false;
                dateTimePickerDateOfExpiration.CustomFormat = " ";

                oucComboButtonCommnet.textBox1.Text = "";

                // A new item has no responsible person yet; the value is set again from MyItem
                // further down.
                this.DebitorCreditorID = 0;
            }

            // Only an item this form owns is loaded here; a caller-supplied item is already
            // populated.
            if (!BOItemIsExternal)
            {
                switch (UpdateAction)
                {
                    case ActionTypeENUM.ActionType_Insert:
                        // On insert, a positive ID means copy that existing item; otherwise start
                        // from a blank new item. Either failure aborts Init.
                        if (ID > 0)
                        {
                            if (!MyItem.Duplicate(ActiveDatabase, ID))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!MyItem.AddNew(ActiveDatabase))
                            {
                                return false;
                            }
                        }

                        // Make a selection of the last used or default units
                        int LastStockUnitsID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "ItemLastOA_StockUnitsID/" + ActiveDatabase.DatabaseName, MyItem.OA_StockUnitsID.ToString(),MyORIS_Interface));
                        // The setting holds the register unit last used in this database, written
                        // in FormClosing, with the new item's own unit as the default. A non-zero
                        // ID that Get still resolves replaces the item's unit; otherwise the item
                        // keeps its default.
                        if (LastStockUnitsID != 0)
                        {
                            if (MyStockUnits.Get(LastStockUnitsID, ActiveDatabase, true))
                            {
                                MyItem.OA_StockUnitsID = MyStockUnits.ID;
                                MyItem.Unit = MyStockUnits.Unit;
                            }
                        }

                        break;
                    case ActionTypeENUM.ActionType_Update:
                        // Editing requires the item to load; on failure Init stops and the
                        // controls stay empty.
                        if (!MyItem.Get(ID, ActiveDatabase, true))
                        {
                            return false;
                        }

                        // Seed the manufacturer picker's preselection with the stored
                        // manufacturer.
                        ManufacturersID = MyItem.OA_ManufacturersID;

                        // A NULL date in the item is shown as an unchecked, blank picker; a real
                        // date is shown checked and formatted.
                        if (MyItem.IsCloseDateNULL)
                        {
                            dateTimePickerCloseDate.Checked = false;
                            dateTimePickerCloseDate.CustomFormat = " ";
                        }
                        else
                        {
                            dateTimePickerCloseDate.Value = MyItem.CloseDate;
                            dateTimePickerCloseDate.Checked = true;
                            dateTimePickerCloseDate.CustomFormat = DateFormat;
                        }

                        if (MyItem.IsDateOfExpirationNull)
                        {
                            dateTimePickerDateOfExpiration.Checked = false;
                            dateTimePickerDateOfExpiration.CustomFormat = " ";
                        }
                        else
                        {
                            dateTimePickerDateOfExpiration.Value = MyItem.DateOfExpiration;
                            dateTimePickerDateOfExpiration.Checked = true;
                            dateTimePickerDateOfExpiration.CustomFormat = DateFormat;
                        }


                        // Reopen the tab page last used in this database, but only when editing. A
                        // non-numeric stored value makes int.Parse throw, which the constructor's
                        // catch logs.
                        tabControl1.SelectedIndex = int.Parse(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/" + ActiveDatabase.DatabaseName
                                                                + "/ActivePage", "0", MyORIS_Interface));
                        break;
                }
            }
            else
            {
                // Take the action from the supplied item so the title and the save logic match it.
                UpdateAction = MyItem.UpdateAction;
            }

            // Checked again because the action may have come from an external item.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New commodity";
            }

            oucComboButtonCommnet.textBox1.Text = MyItem.Comment;
            // Put the caret at the start of the comment instead of selecting the text.
            oucComboButtonCommnet.textBox1.Select(0, 0);

            textBoxCode.Text = MyItem.Code;
            // Remember the loaded code for SetCodeFormat.
            SavetextBoxCode = MyItem.Code;
            textBoxID.Text = MyItem.ID.ToString();
            // These assignments raise CheckedChanged, but FormAlreadyActivated is still false, so
            // SetCodeFormat does not run yet.
            checkBoxCodeContainsWeight.Checked = MyItem.CodeContainsWeight;
            checkBoxCodeContainsQuantity.Checked = MyItem.CodeContainsQuantity;
            textBoxName.Text = MyItem.Name;
            oucComboButtonRegisterParentAccount.textBox1.Text = MyItem.RegisterParentAccount;
            oucComboButtonExpenseAccount.textBox1.Text = MyItem.ItemWriteOffExpenseAccount;
            // Numbers are shown with ToString in the current culture and read back with
            // GetDoubleValue on save.
            oucNumericTextBoxSalePrice.numericTextBox1.Text = MyItem.SalePrice.ToString();
            oucNumericTextBoxPriceIncreasePercentage.numericTextBox1.Text = MyItem.PriceIncreasePercentage.ToString();
            oucNumericTextBoxExciseRate.numericTextBox1.Text = MyItem.ExciseRate.ToString();

            oucComboButtonCurrency.textBox1.Text = MyItem.Currencies;

            oucComboButtonUnit.textBox1.Text = MyItem.Unit;

            // Its CheckedChanged handler calls ShowPrmptsForCheckBoxHasDoubleRegisterUnit, which
            // returns early here; the Load handler applies the labels later.
            checkBoxHasDoubleRegisterUnit.Checked = MyItem.HasDoubleRegisterUnit;

            oucComboButtonSaleUnit.textBox1.Text = MyItem.SaleUnit;
            oucComboButtonExciseUnit.textBox1.Text = MyItem.ExciseUnit;

            // Lookup fields pair an editable code box with a read-only name box; both come from
            // the item.
            oucComboButtonGroupCode.textBox1.Text = MyItem.ItemGroupCode;
            textBoxGroup.Text = MyItem.ItemGroup;

            oucComboButtonManufacturers.textBox1.Text = MyItem.Manufacturer;

            oucComboButtonCostUnitCode.textBox1.Text = MyItem.CostUnitCode;
            textBoxCostUnit.Text = MyItem.CostUnit;

            textBoxInventoryNumber.Text = MyItem.InventoryNumber;

            textBoxManufacturerNumber.Text = MyItem.ManufacturerNumber;

            // Display name of the single responsible person; the grid of responsible persons is
            // bound separately in Load.
            oucComboButtonResponsiblePerson.textBox1.Text = MyItem.ResponsiblePerson;

            // For calling form
            this.DebitorCreditorID = MyItem.OA_DebitorCreditorID;

            // Same NULL-to-blank handling as the other dates, for the transmitted date.
            if (MyItem.IsTransmettedNULL)
            {
                dateTimePickerTransmetted.Checked = false;
                dateTimePickerTransmetted.CustomFormat = " ";
            }
            else
            {
                dateTimePickerTransmetted.Value = MyItem.Transmetted;
                dateTimePickerTransmetted.Checked = true;
                dateTimePickerTransmetted.CustomFormat = DateFormat;
            }
            // --For calling form

            oucComboButtonUnit.textBox1.GotFocus += new EventHandler(oucComboButtonUnit_GotFocus);

            // Restore the normal cursor on the success path.
            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Clears the current cell of the related-units grid when the register unit box gets focus.
        /// buttonOK_Click reports a selected related-unit row only when a current cell exists, so
        /// after this it returns 0 for OA_ItemStockUnitsID.
        /// </summary>
        void oucComboButtonUnit_GotFocus(object sender, EventArgs e)
        {
            dataTreeGridViewItemStockUnits.treeGridView1.CurrentCell = null;
        }

        #region Buttons

        /// <summary>
        /// Validates required input, copies every control value into MyItem, saves when needed,
        /// then reports the item ID and the selected related-unit ID and closes with OK. Any failed
        /// check highlights the control and leaves the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An empty code or register unit blocks saving before anything is copied into the
            // item.
            if (textBoxCode.Text == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode);
                return;
            }

            if (oucComboButtonUnit.textBox1.Text == "")
            {
                oucComboButtonUnit.AlarmIsReaqired();
                return;
            }

            // With a double register unit a sale unit is required. The check reads
            // MyItem.SaleUnit, not the text box, so the sale unit must have been resolved through
            // its lookup.
            if (checkBoxHasDoubleRegisterUnit.Checked)
            {
                if (MyItem.SaleUnit == "")
                {
                    oucComboButtonSaleUnit.AlarmIsReaqired();
                    return;
                }
            }

            // Copy the edited values into the business object before Update.
            Cursor.Current = Cursors.WaitCursor;

            MyItem.Code = textBoxCode.Text;
            MyItem.CodeContainsWeight = checkBoxCodeContainsWeight.Checked;
            MyItem.CodeContainsQuantity = checkBoxCodeContainsQuantity.Checked;
            MyItem.Name = textBoxName.Text;
            MyItem.RegisterParentAccount = oucComboButtonRegisterParentAccount.textBox1.Text;
            MyItem.ItemWriteOffExpenseAccount = oucComboButtonExpenseAccount.textBox1.Text;
            // Numeric boxes go through GetDoubleValue rather than double.Parse.
            MyItem.SalePrice = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxSalePrice.numericTextBox1.Text);
            MyItem.PriceIncreasePercentage = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxPriceIncreasePercentage.numericTextBox1.Text);
            MyItem.ExciseRate = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxExciseRate.numericTextBox1.Text);
            MyItem.HasDoubleRegisterUnit = checkBoxHasDoubleRegisterUnit.Checked;
            MyItem.Currencies = oucComboButtonCurrency.textBox1.Text;
            // The combo was filled in enum order 0 to 2 in Load, so the selected index is the enum
            // value.
            MyItem.VATType = (VATTypeItemENUM)comboBoxVATType.SelectedIndex;
            MyItem.InventoryNumber = textBoxInventoryNumber.Text;
            MyItem.ManufacturerNumber = textBoxManufacturerNumber.Text;

            MyItem.Comment = oucComboButtonCommnet.textBox1.Text;

            // An unchecked picker means NULL. For a checked one, Value includes the time of day
            // the picker holds.
            if (dateTimePickerCloseDate.Checked)
            {
                MyItem.IsCloseDateNULL = false;
                MyItem.CloseDate = dateTimePickerCloseDate.Value;
            }
            else
            {
                MyItem.IsCloseDateNULL = true;
            }

            if (dateTimePickerDateOfExpiration.Checked)
            {
                MyItem.IsDateOfExpirationNull = false;
                MyItem.DateOfExpiration = dateTimePickerDateOfExpiration.Value;
            }
            else
            {
                MyItem.IsDateOfExpirationNull = true;
            }

            if (dateTimePickerTransmetted.Checked)
            {
                MyItem.IsTransmettedNULL = false;
                MyItem.Transmetted = dateTimePickerTransmetted.Value;
            }
            else
            {
                MyItem.IsTransmettedNULL = true;
            }

            // If the item has been changed
            if (MyItem.UpdateAction != ActionTypeENUM.ActionType_Update || (MyItem.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // Update runs for a new or copied item, or for an existing one the dirty tracker
                // marks changed. An unchanged existing item skips the database write but still
                // closes with OK. On failure the errors are shown and the form stays open.
                if (!MyItem.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Shows any messages collected during the save even when it succeeded.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);

            // For calling form
            OA_ItemStockUnitsID = 0;

            // Report the selected related-unit row to the caller, or 0 when no row or cell is
            // current. Example: the current row's OA_ItemStockUnitsID is 42, so the field becomes
            // 42.
            if (dataTreeGridViewItemStockUnits.CurrentRowIndex >= 0)
            {
                if (dataTreeGridViewItemStockUnits.treeGridView1.CurrentCell != null)
                {
                    OA_ItemStockUnitsID = MyORIS_Tools.GetIntValue(dataTreeGridViewItemStockUnits.treeGridView1.Rows[dataTreeGridViewItemStockUnits.treeGridView1.CurrentRow.Index].Cells["OA_ItemStockUnitsID"].Value.ToString());
                }
            }

            // The caller reads the saved ID, which for a new item exists only after Update.
            ID = MyItem.ID;
            // Cleared before Close so FormClosing does not ask about unsaved changes.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Checking finding item code
        /// </summary>
        private bool CheckCodeExistance()
        {
            // Looks up items with the same code, doubling single quotes in the typed code. Returns
            // false when none exist, or when the user answers Yes to add anyway; returns true when
            // the user declines. The message names the first match, and No is the default button.
            DataTable DT = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase(
                                "SELECT [Name] " +
                                "FROM [OA_Items] " +
                                "WHERE [Code]=N'" + textBoxCode.Text.Replace("'", "''") + "'", DT
                                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (DT.Rows.Count == 0)
            {
                return false;
            }

            // Yes means proceed despite the duplicate, reported as false.
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Item with mentioned code already exists!</T>\n[" + textBoxCode.Text + "]\n[" + DT.Rows[0][0].ToString() + "]\n\n<T>Add item anyway?</T>",MyORIS_Interface, "JaldaDor")
                , MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "JaldaDor")
                , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                return false;
            }
            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // FormClosing asks for confirmation when there are unsaved changes.
            Close();
        }

        #endregion

        /// <summary>
        /// Runs after Init. The order matters: pending Init errors are shown, the grids are bound,
        /// texts are translated, the VAT list is filled, and only then are the double-unit prompts
        /// applied and the dirty tracker created. This way none of the setup counts as a user
        /// change.
        /// </summary>
        private void FormItemsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors collected by Init, including exceptions logged by the constructor.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // All three grids bind to tables owned by MyItem, so the item must already be loaded.
            SetItemStockUnits();
            SetItemLocations();
            SetItemResponsiblePerson();

            // Translates the form's texts and returns the resource manager used for later
            // translations.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            // Each tooltip's title and text are translated. The excise-unit and price-percentage
            // tips are read from the outer control, where the designer put them, and attached to
            // its inner text box.
            toolTip2.ToolTipTitle = MyVELVETRO_Tools.TranslateString(toolTip2.ToolTipTitle, LocRM, "", "");
            toolTip2.SetToolTip(checkBoxHasDoubleRegisterUnit, MyVELVETRO_Tools.TranslateString(toolTip2.GetToolTip(checkBoxHasDoubleRegisterUnit), MyORIS_Interface, "JaldaDor"));

            toolTip3.ToolTipTitle = MyVELVETRO_Tools.TranslateString(toolTip3.ToolTipTitle, LocRM, "", "");
            toolTip3.SetToolTip(checkBoxCodeContainsWeight, MyVELVETRO_Tools.TranslateString(toolTip3.GetToolTip(checkBoxCodeContainsWeight), MyORIS_Interface, "JaldaDor"));

            toolTip4.ToolTipTitle = MyVELVETRO_Tools.TranslateString(toolTip4.ToolTipTitle, LocRM, "", "");
            toolTip4.SetToolTip(oucComboButtonExciseUnit.textBox1, MyVELVETRO_Tools.TranslateString(toolTip4.GetToolTip(oucComboButtonExciseUnit), MyORIS_Interface, "JaldaDor"));

            toolTip5.ToolTipTitle = MyVELVETRO_Tools.TranslateString(toolTip5.ToolTipTitle, LocRM, "", "");
            toolTip5.SetToolTip(oucNumericTextBoxPriceIncreasePercentage.numericTextBox1, MyVELVETRO_Tools.TranslateString(toolTip5.GetToolTip(oucNumericTextBoxPriceIncreasePercentage), MyORIS_Interface, "JaldaDor"));

            toolTip6.ToolTipTitle = MyVELVETRO_Tools.TranslateString(toolTip6.ToolTipTitle, LocRM, "", "");
            toolTip6.SetToolTip(checkBoxCodeContainsQuantity, MyVELVETRO_Tools.TranslateString(toolTip6.GetToolTip(checkBoxCodeContainsQuantity), MyORIS_Interface, "JaldaDor"));

            // Three VAT entries, built from the names of enum values 0, 1 and 2. Setting
            // SelectedIndex from the item requires its VATType to be in that range; any other
            // value makes the combo throw.
            comboBoxVATType.Items.Clear();
            for (int i = 0; i < 3; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeItemENUM)i).ToString(), LocRM, "", ""));
            }
            comboBoxVATType.SelectedIndex = (int)MyItem.VATType;

            // Start with the caret at the beginning of the code box.
            this.ActiveControl = textBoxCode;
            textBoxCode.Select(0, 0);

            // From here on, checkbox and code handlers react to changes; the call applies the
            // labels for the current double-unit state.
            FormAlreadyActivated = true;
            ShowPrmptsForCheckBoxHasDoubleRegisterUnit();

            // Create an object ClassFormDirtyTracker
            _dirtyTracker = new ClassFormDirtyTracker(this, "");

            // If the item is external it is always considered changed
            if (BOItemIsExternal)
            {
                // A caller-supplied item is treated as changed, so Save passes it to Update and
                // closing asks for confirmation.
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Asks before discarding unsaved changes; answering no cancels the close. Otherwise it
        /// saves grid layouts, form options, the last register unit, the active page and both sort
        /// orders, whether or not the item was saved.
        /// </summary>
        private void FormItemsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If there are unsaved changes

            if (_dirtyTracker.IsDirty)
            {
                // A false answer keeps the form open with nothing saved.
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Persist the column layouts of all three grids.
            dataTreeGridViewItemStockUnits.SaveGridStyle();
            dataTreeGridViewLocations.SaveGridStyle();
            dataTreeGridViewResponsiblePerson.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Remember this register unit for the next new item in the same database.
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "ItemLastOA_StockUnitsID/" + ActiveDatabase.DatabaseName, MyItem.OA_StockUnitsID.ToString(), MyORIS_Interface);


            // Tab page restored by Init the next time an item is edited.
            MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/" + ActiveDatabase.DatabaseName
                                    + "/ActivePage", tabControl1.SelectedIndex.ToString(), MyORIS_Interface);

            // Sort orders captured by the grids' AfterConstructSort handlers.
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Locations", SORT_StringLocations, MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/ResponsiblePerson", SORT_StringResponsiblePerson, MyORIS_Interface);
            
            // Reset both so events raised during teardown neither run the code handlers nor prompt
            // again.
            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Opens the unit picker preselected with the related unit of the given row. With CallsFrom
        /// "CallForRegisterUnit" it changes the item's register unit and rewrites every row's
        /// Register unit column. With "CallForSourceUnit" it only loads the chosen unit into the
        /// two TMP fields, which the grid handlers then read. It returns false on every path.
        /// </summary>
        private bool CallUnitsList(string CallsFrom, int OtherStockUnitRow)
        {
            string SQLExeption = "";

            // The row index is used on the grid's SourceDataTable to find the unit to preselect.
            MyFormStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                                  dataTreeGridViewItemStockUnits.SourceDataTable.Rows[OtherStockUnitRow]["RelatedOA_StockUnitsID"].ToString(), SQLExeption);

            // We declare how the form was called
            MyFormStockUnits.Tag = CallsFrom;
            // On Cancel nothing changes, and the TMP fields keep their previous values.
            if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
            {
                // SelectedIDs is a comma-separated list; only its first ID is used.
                string[] ArrayID = MyFormStockUnits.SelectedIDs.Split(',');

                if (ArrayID.Length >= 0)
                {
                    if (MyFormStockUnits.Tag.ToString() == "CallForRegisterUnit")
                    {
                        // int.Parse throws if the first selected ID is not a number.
                        MyItem.OA_StockUnitsID = int.Parse(ArrayID[0]);

                        if (MyStockUnits.Get(MyItem.OA_StockUnitsID, ActiveDatabase, true))
                        {
                            oucComboButtonUnit.textBox1.Text = MyStockUnits.Unit;
                            MyItem.Unit = MyStockUnits.Unit;

                            // Every related-unit row shows the register unit, so all rows get the
                            // new name.
                            for (int i = 0; i < MyItem.ItemUnitsView.Rows.Count; i++)
                            {
                                MyItem.ItemUnitsView.Rows[i]["Register unit"] = MyStockUnits.Unit;
                            }
                            // AcceptChanges marks these display-only rewrites as unchanged rows.
                            MyItem.ItemUnitsView.AcceptChanges();
                            dataTreeGridViewItemStockUnits.RefreshGrid();

                        }
                    }
                    else if (MyFormStockUnits.Tag.ToString() == "CallForSourceUnit")
                    {
                        // The chosen unit is kept in the TMP fields until the grid's update
                        // handlers copy it into the row.
                        int TMP_OA_StockUnitsID = int.Parse(ArrayID[0]);
                        if (MyStockUnits.Get(TMP_OA_StockUnitsID, ActiveDatabase, true))
                        {
                            TMPSourceItemUnitsID = MyStockUnits.ID;
                            TMPSourceUnit = MyStockUnits.Unit;
                        }
                    }
                }
            }
            return false;
        }

        #region Item Location

        /// <summary>
        /// Turns on insert, update, delete, find and style in the locations grid and binds it to
        /// the item's locations table with the saved sort. It clears the current cell so no row
        /// starts selected.
        /// </summary>
        private void SetItemLocations()
        {
            dataTreeGridViewLocations.EnableInsert = true;
            dataTreeGridViewLocations.EnableUpdate = true;
            dataTreeGridViewLocations.EnableDelete = true;
            dataTreeGridViewLocations.EnableFined = true;
            dataTreeGridViewLocations.EnableStyle = true;

            dataTreeGridViewLocations.SetDataSourse(MyItem.DataTableLocationsView, ActiveDatabase, null,
                                        "ViewOA_ItemLocations", this.Name + "/Locations", MyORIS_Interface, "", SORT_StringLocations);

            dataTreeGridViewLocations.treeGridView1.CurrentCell = null;
        }

        void toolStripButtonAddNewLocation_Click(object sender, EventArgs e)
        {
            // The grid's own insert, edit and delete commands; the toolbar buttons only forward to
            // them.
            dataTreeGridViewLocations.InsertNewRecord();
        }

        void toolStripButtonUpdateLocation_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLocations.StartEditing();
        }

        void toolStripButtonDeleteLocation_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLocations.DeleteMarkedRecords();
        }


        /// <summary>
        /// Supplies the Location suggestions. When the typed text is empty, the filter is empty, so
        /// the list is neither narrowed nor stripped of locations already assigned. Otherwise it
        /// matches locations that start with the text and are not yet in the grid. Each row is
        /// display text "Location - Cost centre", the value Location and the tag
        /// OA_CostCentreLocationsID, which AfterUpdate stores.
        /// </summary>
        void dataTreeGridViewLocations_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Location":
                    e.ComboList.Clear();
                    DataTable DT = new DataTable();
                    MyCostCentreLocations.ListFillData(ActiveDatabase, ref DT, ActiveDatabase.ComboButtonListItemsCount, e.ComboTextboxValue.ToUpper().Trim() == "" ? "" : " UPPER([Location]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'  " + GetExistingLocationWhereStr("AND"));

                    // A failed query shows its errors and leaves the list empty.
                    if (ActiveDatabase.ErrorsCount() != 0)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < DT.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { DT.Rows[i]["Location"].ToString() + " - " + DT.Rows[i]["Cost centre"].ToString(), DT.Rows[i]["Location"].ToString(), DT.Rows[i]["OA_CostCentreLocationsID"].ToString() });
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a NOT IN filter of the location IDs already in the item's table, prefixed with
        /// AND_Str. Example: rows 5 and 9 with "AND" give "AND [OA_CostCentreLocationsID] NOT IN
        /// (5,9)". An empty table gives "".
        /// </summary>
        private string GetExistingLocationWhereStr(string AND_Str="")
        {
            string ExistingLocationWhereStr = "";

            foreach (DataRow PRow in MyItem.DataTableLocationsView.Rows)
            {
                ExistingLocationWhereStr = ExistingLocationWhereStr + (ExistingLocationWhereStr == "" ? "" : ",") + MyORIS_Tools.GetIntValue(PRow["OA_CostCentreLocationsID"].ToString());
            }

            if (ExistingLocationWhereStr != "")
            {
                ExistingLocationWhereStr = AND_Str+" [OA_CostCentreLocationsID] NOT IN (" + ExistingLocationWhereStr + ")";
            }

            return ExistingLocationWhereStr;
        }

        /// <summary>
        /// Opens the location picker preselected with the row's location, excluding the locations
        /// already listed. The first selected ID goes into the current row, and each further ID
        /// gets a new row. Example: "12,15,20" puts 12 in the row and appends rows for 15 and 20.
        /// </summary>
        void dataTreeGridViewLocations_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                    case "Location":

                        string ExistingLocationWhereStr=GetExistingLocationWhereStr();

                        // The preselection is read through e.GridRowIndex on the grid's
                        // SourceDataTable, while the result is written through e.RowIndex on the
                        // item's table.
                        FormCostCentreLocations MyFormCostCentreLocations = new FormCostCentreLocations(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                                        dataTreeGridViewLocations.SourceDataTable.Rows[e.GridRowIndex]["OA_CostCentreLocationsID"].ToString(), ExistingLocationWhereStr);

                        if (MyFormCostCentreLocations.ShowDialog() == DialogResult.OK)
                        {
                            string[] ArrayID = MyFormCostCentreLocations.SelectedIDs.Split(',');

                            // Starts at 1 because ArrayID[0] belongs to the row being edited.
                            for (int j = 1; j < ArrayID.Length; j++)
                            {
                                DataRow MyDataRow = MyItem.DataTableLocationsView.NewRow();
                                MyItem.DataTableLocationsView.Rows.Add(MyDataRow);
                                MyItem.DataTableLocationsView.Rows[MyItem.DataTableLocationsView.Rows.Count - 1]["OA_CostCentreLocationsID"] = ArrayID[j];
                            }

                            MyItem.DataTableLocationsView.Rows[e.RowIndex]["OA_CostCentreLocationsID"] = ArrayID[0];
                            dataTreeGridViewLocations.Refresh();

                            dataTreeGridViewLocations.CurrentColumnIndex = e.ColumnIndex;
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                            // Tells the grid the cell edit is finished.
                            e.Finish = true;
                        }
                        break;
            }
        }

        /// <summary>
        /// Copies the tag of the chosen suggestion, the location ID, into the row. A tag that
        /// converts to 0 leaves the row unchanged.
        /// </summary>
        void dataTreeGridViewLocations_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            if (MyORIS_Tools.GetIntValue(e.TagValue) == 0)
            {
                return;
            }
            MyItem.DataTableLocationsView.Rows[e.RowIndex]["OA_CostCentreLocationsID"] = e.TagValue;

            dataTreeGridViewLocations.Refresh();
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Keeps the sort string so FormClosing can save it.
        /// </summary>
        void dataTreeGridViewLocations_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_StringLocations = e.SortResult;
        }

        void dataTreeGridViewLocations_AfterInsert(object sender, AfterInsertArgs e)
        {
        }

        /// <summary>
        /// The grid hands back its sorted table, and MyItem is pointed at that table so both refer
        /// to the same rows.
        /// </summary>
        void dataTreeGridViewLocations_AfterSort(object sender, AfterSortArgs e)
        {
            MyItem.DataTableLocationsView = e.pDatatable;
        }

        #endregion

        

        #region Responsible persons

        /// <summary>
        /// Same setup as SetItemLocations, for the responsible-persons grid and its saved sort.
        /// </summary>
        private void SetItemResponsiblePerson()
        {
            dataTreeGridViewResponsiblePerson.EnableInsert = true;
            dataTreeGridViewResponsiblePerson.EnableUpdate = true;
            dataTreeGridViewResponsiblePerson.EnableDelete = true;
            dataTreeGridViewResponsiblePerson.EnableFined = true;
            dataTreeGridViewResponsiblePerson.EnableStyle = true;

            dataTreeGridViewResponsiblePerson.SetDataSourse(MyItem.DataTableResponsiblePersonView, ActiveDatabase, null,
                                        "ViewOA_ItemResponsiblePerson", this.Name + "/ResponsiblePerson", MyORIS_Interface, "", SORT_StringResponsiblePerson);

            dataTreeGridViewResponsiblePerson.treeGridView1.CurrentCell = null;
        }

        void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataTreeGridViewResponsiblePerson.InsertNewRecord();
        }

        void toolStripButton2_Click(object sender, EventArgs e)
        {
            dataTreeGridViewResponsiblePerson.StartEditing();
        }

        void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridViewResponsiblePerson.DeleteMarkedRecords();
        }

        void dataTreeGridViewResponsiblePerson_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_StringResponsiblePerson = e.SortResult;
        }

        /// <summary>
        /// Picker for the Cost centre or Responsible person column, preselected with the row's
        /// current ID. The first selected ID goes into the edited row, and each further ID is added
        /// as a new row. Example: choosing persons "3,8" sets 3 in the row and appends a row
        /// holding 8.
        /// </summary>
        void dataTreeGridViewResponsiblePerson_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int CostCentreID;
            int DebitorCreditorID;
            switch (e.ColumnName)
            {
                    case
                          "Cost centre":
                        CostCentreID = MyORIS_Tools.GetIntValue(MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                        FormCostCentre MyFormCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CostCentreID.ToString(), "", "", true, true);
                        if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                        {
                            string[] ArrayID = MyFormCostCentre.SelectedIDs.Split(',');

                            for (int j = 1; j < ArrayID.Length; j++)
                            {
                                DataRow MyDataRow = MyItem.DataTableResponsiblePersonView.NewRow();
                                MyItem.DataTableResponsiblePersonView.Rows.Add(MyDataRow);
                                MyItem.DataTableResponsiblePersonView.Rows[MyItem.DataTableResponsiblePersonView.Rows.Count - 1]["OA_CostCentreID"] = ArrayID[j];
                            }

                            MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_CostCentreID"] = ArrayID[0];
                            dataTreeGridViewResponsiblePerson.Refresh();
                            dataTreeGridViewResponsiblePerson.CurrentColumnIndex = e.ColumnIndex;
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                            e.Finish = true;
                        }
                        break;
                    case "Responsible person":
                        DebitorCreditorID = MyORIS_Tools.GetIntValue(MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
                        FormPerson MyFormPerson = new FormPerson(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, DebitorCreditorID.ToString(), "", "", true);
                        if (MyFormPerson.ShowDialog() == DialogResult.OK)
                        {
                            string[] ArrayID = MyFormPerson.SelectedIDs.Split(',');

                            for (int j = 1; j < ArrayID.Length; j++)
                            {
                                DataRow MyDataRow = MyItem.DataTableResponsiblePersonView.NewRow();
                                MyItem.DataTableResponsiblePersonView.Rows.Add(MyDataRow);
                                MyItem.DataTableResponsiblePersonView.Rows[MyItem.DataTableResponsiblePersonView.Rows.Count - 1]["OA_DebitorCreditorID"] = ArrayID[j];
                            }

                            MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_DebitorCreditorID"] = ArrayID[0];
                            dataTreeGridViewResponsiblePerson.Refresh();

                            dataTreeGridViewResponsiblePerson.CurrentColumnIndex = e.ColumnIndex;
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                            e.Finish = true;
                        }
                        break;
            }
        }

        /// <summary>
        /// Cost centre suggestions match Name or Comment containing the text; their rows carry only
        /// display text and value, without an ID tag. Person suggestions match Name and carry
        /// OA_DebitorCreditorID as the tag, which AfterUpdate stores.
        /// </summary>
        void dataTreeGridViewResponsiblePerson_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {

            switch (e.ColumnName)
            {
                case "Cost centre":
                    e.ComboList.Clear();

                    // A failed fill shows its errors and returns with the list empty.
                    if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                                , " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString()+" - "+ ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                    }
                    return;
                case "Responsible person":
                    e.ComboList.Clear();

                    if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                                , " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' "))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the Responsible person column is stored here: the tag of the chosen suggestion
        /// becomes the row's person ID, and an empty tag stores DBNull.
        /// </summary>
        void dataTreeGridViewResponsiblePerson_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Responsible person":
                    if (e.TagValue == "")
                    {
                        MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_DebitorCreditorID"] = DBNull.Value;
                    }
                    else
                    {
                        MyItem.DataTableResponsiblePersonView.Rows[e.RowIndex]["OA_DebitorCreditorID"] = e.TagValue;
                    }
                    break;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor");
        }
        /// <summary>
        /// Same as the locations grid: MyItem takes the sorted table the grid hands back.
        /// </summary>
        void dataTreeGridViewResponsiblePerson_AfterSort(object sender, AfterSortArgs e)
        {
            MyItem.DataTableResponsiblePersonView = e.pDatatable;
        }

        #endregion
        #region Unit

        /// <summary>
        /// Builds the column description table for the related-units grid. The rows are added in
        /// display order, and the last column sets the editor: a text box for quantity and measure,
        /// a text box with a button for Related unit, automatic for the rest. It then binds the
        /// grid to the item's units table.
        /// </summary>
        private void SetItemStockUnits()
        {
            dataTreeGridViewItemStockUnits.EnableInsert = true;
            dataTreeGridViewItemStockUnits.EnableUpdate = true;
            dataTreeGridViewItemStockUnits.EnableDelete = true;
            dataTreeGridViewItemStockUnits.EnableFined = true;
            dataTreeGridViewItemStockUnits.EnableStyle = true;

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref ItemStockDT);
            ItemStockDT.Rows.Add(new object[] { "Related unit quantity", "Related unit quantity", "Related unit quantity", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.TextBox });
            ItemStockDT.Rows.Add(new object[] { "Related unit", "Related unit", "Related unit", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.TextBoxButton });
            ItemStockDT.Rows.Add(new object[] { " ", " ", " ", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });
            ItemStockDT.Rows.Add(new object[] { "Measure", "Measure", "Measure", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.TextBox });
            ItemStockDT.Rows.Add(new object[] { "Register unit", "Register unit", "Register unit", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });
            ItemStockDT.Rows.Add(new object[] { "OA_ItemsID", "", "", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });
            ItemStockDT.Rows.Add(new object[] { "Stock register", "", "", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });
            ItemStockDT.Rows.Add(new object[] { "OA_ItemStockUnitsID", "", "", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });
            ItemStockDT.Rows.Add(new object[] { "Code", "", "", "", "", "", false, false, false, false, false, ColumnEditTypeENUM.Auto });

            // Namespace the grid uses when translating its column captions.
            dataTreeGridViewItemStockUnits.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewItemStockUnits.SetDataSourse(MyItem.ItemUnitsView, ActiveDatabase, ItemStockDT,
                                        "ViewOA_ItemStockUnits", this.Name + "/StockUnits", MyORIS_Interface, "", "");

            // No row is selected initially, so Save reports 0 unless the user picks one.
            dataTreeGridViewItemStockUnits.treeGridView1.CurrentCell = null;
        }

        void toolStripButtonAddNewUnit_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItemStockUnits.InsertNewRecord();
        }

        void toolStripButtonUpdateUnit_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItemStockUnits.StartEditing();
        }

        void toolStripButtonDeleteUnit_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItemStockUnits.DeleteMarkedRecords();
        }


        /// <summary>
        /// Fills default values into the new row, then opens it for editing.
        /// </summary>
        void dataTreeGridViewItemStockUnits_AfterInsert(object sender, AfterInsertArgs e)
        {
            MyItem.ItemUnitsDataTable_SetDefaults(e.RowIndex);
            dataTreeGridViewItemStockUnits.StartEditing();
        }

        /// <summary>
        /// The cell button opens the unit picker, and the cell shows the chosen unit name. If the
        /// picker is cancelled, the cell gets whatever TMPSourceUnit held from the last pick or
        /// BeforeStartUpdate.
        /// </summary>
        void dataTreeGridViewItemStockUnits_TextBoxButtonClick(object sender, TextBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Related unit":
                    CallUnitsList("CallForSourceUnit", e.RowIndex);
                    e.textBoxValue = TMPSourceUnit;
                    break;
            }
        }

        /// <summary>
        /// Writes both the unit name and its ID from the TMP fields into the edited row, so the ID
        /// matches the name that was last picked or resolved.
        /// </summary>
        void dataTreeGridViewItemStockUnits_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Related unit":
                    MyItem.ItemUnitsView.Rows[e.RowIndex]["Related unit"] = TMPSourceUnit;
                    MyItem.ItemUnitsView.Rows[e.RowIndex]["RelatedOA_StockUnitsID"] = TMPSourceItemUnitsID;
                    break;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor");
        }
        #endregion

        #region Key

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control. Escape closes and Return
        /// saves, each only when DetectFocusOnFormControll approves the current focus.
        /// </summary>
        private void FormItemsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
            }
        }

        #endregion

        #region Control ComboButtonList

        /// <summary>
        /// Suggests related units that start with the typed text, always excluding the item's own
        /// register unit. Example: register unit ID 3 with text typed gives "UPPER([Unit]) LIKE
        /// N'&lt;text&gt;%' ... AND [OA_StockUnitsID]&lt;&gt;3"; with empty text only
        /// "[OA_StockUnitsID]&lt;&gt;3" remains. The rows carry the unit ID as the tag.
        /// </summary>
        private void dataTreeGridViewItemStockUnits_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Related unit":

                    e.ComboList.Clear();

                    // To find the request in the database
                    DataTable DT = new DataTable();
                    MyStockUnits.ListFillData(ActiveDatabase, ref DT, ActiveDatabase.ComboButtonListItemsCount, (e.ComboTextboxValue.ToUpper().Trim() == "" ? "" :
                               " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' AND ") + " [OA_StockUnitsID]<>" + MyItem.OA_StockUnitsID.ToString());

                    // Errors from the query are shown, and the list stays empty.
                    if (ActiveDatabase.ErrorsCount() != 0)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < DT.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { DT.Rows[i]["Unit"].ToString(), DT.Rows[i]["Unit"].ToString(), DT.Rows[i]["OA_StockUnitsID"].ToString() });
                    }

                    break;
            }
        }

        #endregion

        /// <summary>
        /// When a Related unit edit starts, the unit for e.NewValue is loaded into the TMP fields.
        /// AfterUpdate then has a matching ID and name even if no picker was opened. If Get fails,
        /// the fields keep their old values.
        /// </summary>
        private void dataTreeGridViewItemStockUnits_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Related unit":
                    if (MyStockUnits.Get(e.NewValue, ActiveDatabase, true))
                    {
                        TMPSourceItemUnitsID = MyStockUnits.ID;
                        TMPSourceUnit = MyStockUnits.Unit;
                    }
                    break;
            }
        }

        /// <summary>
        /// Same picker flow as the text-box button, but the result is written into the grid's cell
        /// editor.
        /// </summary>
        private void dataTreeGridViewItemStockUnits_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Related unit":
                    CallUnitsList("CallForSourceUnit", e.RowIndex);
                    e.CellTextBox.Text = TMPSourceUnit;
                    break;
            }
        }

        /// <summary>
        /// Releases the helpers after the form is closed. A caller-supplied item is left to the
        /// caller; a forced garbage collection runs only when the database setting is "1".
        /// </summary>
        private void FormItemsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();

            if (!BOItemIsExternal)
            {
                MyItem.Dispose();
            }

            MyStockUnits.Dispose();
            MyCostCentreLocations.Dispose();
            MyAccount.Dispose();
            MyTools.Dispose();
            MyComments.Dispose();
            MyPerson.Dispose();
            MyCostCentre.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        #region oucComboButtonRegisterParentAccount

        /// <summary>
        /// Register parent account lookup. The suggestion list and the picker offer only accounts
        /// with no item or person link whose account number starts with the text or whose name
        /// contains it. Return or Tab resolves the typed account number.
        /// </summary>
        private void oucComboButtonRegisterParentAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                Account MyAccount = new Account();

                // Rows show "Account - Name" and use the account number as the value, sorted by
                // [Account].
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND " +
                    "(UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR " + "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {

                    // The picker receives the same filter twice: as a ready SQL string and as
                    // per-field criteria that prefill its search form.
                    FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "",
                                "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND ([Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚' OR [Name] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚') \" SQL_WHEREManual=\"False\">"
                              + "  <Fields>"
                              + "    <Field FieldName=\"Account\">"
                              + "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"Name\">"
                              + "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"OA_ItemsID\">"
                              + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"OA_DebitorCreditorID\">"
                              + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "  </Fields></MainInfo>"
                               , "", true, true);

                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormAccounts.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            // Store the first selected account's ID and show its account number
                            // read back from OA_Accounts.
                            MyItem.OA_AccountsID = MyORIS_Tools.GetIntValue(ArrayID[0]); 
                            oucComboButtonRegisterParentAccount.textBox1.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    // Return or Tab resolves non-empty typed text through the shared MyAccount. If
                    // the lookup records an error, the errors are shown and the stored account ID
                    // is not changed. Empty text leaves the ID as it was.
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            if (oucComboButtonRegisterParentAccount.textBox1.Text != "")
                            {
                                MyAccount.Get(oucComboButtonRegisterParentAccount.textBox1.Text, ActiveDatabase, true);

                                if (ActiveDatabase.IsError())
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                                    return;
                                }

                                MyItem.OA_AccountsID = MyAccount.ID; 
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion
        #region oucComboButtonUnit

        /// <summary>
        /// Register unit lookup. Suggestions match a unit prefix or text in its comment, displayed
        /// as "Unit - Comment", or just the unit when the comment is empty; example: kg with
        /// comment kilogram shows "kg - kilogram". The picker is preselected with the item's
        /// current unit.
        /// </summary>
        private void oucComboButtonUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR " + "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Unit]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString() + (ListForBrows.Rows[i]["Comment"].ToString() == "" ? "" : " - " + ListForBrows.Rows[i]["Comment"].ToString()), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Local picker, separate from the MyFormStockUnits field used by
                    // CallUnitsList.
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItem.OA_StockUnitsID.ToString(), "");
                    if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormStockUnits.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_StockUnitsID = MyORIS_Tools.GetIntValue(ArrayID[0]);
                            oucComboButtonUnit.textBox1.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            // Typed text must name an existing unit. An unknown name clears the
                            // recorded error, empties the box and sets the ID to 0, so the
                            // required-unit check in buttonOK_Click stops the save.
                            if (!MyStockUnits.Get(oucComboButtonUnit.textBox1.Text, ActiveDatabase, true))
                            {
                                ActiveDatabase.ErrorClear();
                                oucComboButtonUnit.textBox1.Text = "";
                                MyItem.OA_StockUnitsID = 0;
                            }
                            else
                            {
                                MyItem.OA_StockUnitsID = MyStockUnits.ID;
                            }
                            break;
                        default:
                            // Escape puts back the unit stored in the item.
                            if (e.PressedKey == Keys.Escape)
                            {
                                oucComboButtonUnit.textBox1.Text = MyItem.Unit;
                            }
                            break;
                    }
                }
            }
        }
        #endregion
        #region oucComboButtonGroup

        /// <summary>
        /// Item group lookup. Suggestions match a Name or CPV code containing the text, displayed
        /// as "CPV code - Name" and tagged with the group ID. After a picker choice the ID is
        /// stored in the item and the control's Tag, and both boxes show the code and name read
        /// back from the item.
        /// </summary>
        private void oucComboButtonGroup_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                ItemGroup MyItemGroup = new ItemGroup();

                if (!MyItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR UPPER([CPV code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[CPV code],[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["CPV code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["CPV code"].ToString(), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormItemGroup MyFormItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItem.OA_ItemGroupID.ToString(), "");
                    if (MyFormItemGroup.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormItemGroup.SelectedIDs.Split(',');

                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_ItemGroupID = MyORIS_Tools.GetIntValue(ArrayID[0]);
                            oucComboButtonGroupCode.Tag = MyItem.OA_ItemGroupID.ToString();

                            oucComboButtonGroupCode.textBox1.Text = MyItem.ItemGroupCode;
                            textBoxGroup.Text = MyItem.ItemGroup;
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            // Return or Tab uses the group ID held in the control's Tag. A
                            // recorded error is shown and leaves the item's group unchanged; an
                            // empty Tag clears the group. Either way, both boxes are refreshed
                            // from the item.
                            if (oucComboButtonGroupCode.Tag != "")
                            {
                                ItemGroup PItemGroup = new ItemGroup();
                                PItemGroup.Get(MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag), ActiveDatabase, true);

                                if (ActiveDatabase.IsError())
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                                }
                                else
                                {
                                    MyItem.OA_ItemGroupID = MyORIS_Tools.GetIntValue(oucComboButtonGroupCode.Tag);
                                }
                            }
                            else
                            {
                                MyItem.OA_ItemGroupID = 0;
                            }

                            oucComboButtonGroupCode.textBox1.Text = MyItem.ItemGroupCode;
                            textBoxGroup.Text = MyItem.ItemGroup;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks a Return in the name box so the next KeyPress can swallow it.
        /// </summary>
        private void textBoxName_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return) RemoveEmterFromText = true;
        }

        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Consume the Return character once, then clear the flag.
            if (RemoveEmterFromText)
            {
                e.Handled = true;
                RemoveEmterFromText = false;
            }
        }


        #endregion

        /// <summary>
        /// The same format switch is used by all three date pickers.
        /// </summary>
        private void dateTimePickerCloseDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        /// <summary>
        /// Ticking the picker's checkbox shows the date in DateFormat; unticking sets the format to
        /// a single space, so the field appears empty while keeping its Value.
        /// </summary>
        private void SetDateTimePickerFormat(object sender)
        {
            if (((DateTimePicker)sender).Checked)
            {
                ((DateTimePicker)sender).CustomFormat = DateFormat;
            }
            else
            {
                ((DateTimePicker)sender).CustomFormat = " ";
            }
        }

        private void dataTreeGridViewItemStockUnits_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
        }

        private void dataTreeGridViewItemStockUnits_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridViewItemStockUnits_AfterEndDelete(object sender, EventArgs e)
        {
        }

        #region oucComboButtonCurrency

        /// <summary>
        /// Currency lookup. Suggestions match a code prefix or a name containing the text,
        /// displayed as "Currency - Name" with no ID tag. The picker gets the server date and the
        /// ID of the currently typed currency, or 0 when the box is empty or unknown. There is no
        /// Return/Tab branch: the typed code is copied as is on save.
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                Currency MyCurrency = new Currency();

                if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR UPPER([Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Currency]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Currency"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {

                    DPCCstruct SelectedCurrencies = new DPCCstruct();

                    SelectedCurrencies.Date = MyTools.GetServerDateTime(ActiveDatabase);

                    int CurrencyID = 0;
                    if (oucComboButtonCurrency.textBox1.Text.Trim() != "")
                    {
                        Currency CurrencyItem = new Currency();
                        if (CurrencyItem.Get(oucComboButtonCurrency.textBox1.Text, ActiveDatabase, true))
                        {
                            CurrencyID = CurrencyItem.ID;
                        }
                    }



                    // The result is written through sender, which is this same currency control.
                    FormCurrencies MyFormCurrencies = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SelectedCurrencies, CurrencyID.ToString(),"");
                    if (MyFormCurrencies.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormCurrencies.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            ((OUCComboButton)sender).textBox1.Text = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
            }
        }

        #endregion
        #region oucComboButtonSaleUnit

        /// <summary>
        /// Sale unit lookup; it works like the register unit lookup but stores
        /// OA_StockUnitsID_SaleUnit. An unknown typed unit empties the box and zeroes the ID, and
        /// Escape restores the item's sale unit.
        /// </summary>
        private void oucComboButtonSaleUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSaleUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR " + "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSaleUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Unit]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString() + (ListForBrows.Rows[i]["Comment"].ToString() == "" ? "" : " - " + ListForBrows.Rows[i]["Comment"].ToString()), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItem.OA_StockUnitsID_SaleUnit.ToString(), "");
                    if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormStockUnits.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_StockUnitsID_SaleUnit = MyORIS_Tools.GetIntValue(ArrayID[0]);

                            oucComboButtonSaleUnit.textBox1.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            if (!MyStockUnits.Get(oucComboButtonSaleUnit.textBox1.Text, ActiveDatabase, true))
                            {
                                ActiveDatabase.ErrorClear();

                                oucComboButtonSaleUnit.textBox1.Text = "";
                                MyItem.OA_StockUnitsID_SaleUnit = 0;
                            }
                            else
                            {
                                MyItem.OA_StockUnitsID_SaleUnit = MyStockUnits.ID;
                            }
                            break;
                        default:
                            if (e.PressedKey == Keys.Escape)
                            {
                                oucComboButtonSaleUnit.textBox1.Text = MyItem.SaleUnit;
                            }
                            break;
                    }
                }
            }
        }
        #endregion
        #region oucComboButtonManufacturers

        /// <summary>
        /// Manufacturer lookup. Suggestions match a name containing the text and are tagged with
        /// the manufacturer ID. The picker is preselected with ManufacturersID and updates that
        /// field, the item and the control's Tag.
        /// </summary>
        private void oucComboButtonManufacturers_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                Manufacturers MyManufacturers = new Manufacturers();

                if (!MyManufacturers.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonManufacturers.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_ManufacturersID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {

                    FormManufacturers MyFormManufacturers = new FormManufacturers(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ManufacturersID.ToString(),"");
                    if (MyFormManufacturers.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormManufacturers.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_ManufacturersID = MyORIS_Tools.GetIntValue(ArrayID[0]);

                            ManufacturersID = MyItem.OA_ManufacturersID;
                            oucComboButtonManufacturers.Tag = MyItem.OA_ManufacturersID.ToString();

                            oucComboButtonManufacturers.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Manufacturers", "OA_ManufacturersID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            // Return or Tab with empty text clears the manufacturer. Otherwise the
                            // ID in the Tag is checked with Get; a recorded error is shown and the
                            // item keeps its previous manufacturer.
                            if (oucComboButtonManufacturers.textBox1.Text == "")
                            {
                                MyItem.OA_ManufacturersID = 0;
                            }
                            else
                            {
                                Manufacturers ItemManufacturers = new Manufacturers();
                                ItemManufacturers.Get(MyORIS_Tools.GetIntValue(oucComboButtonManufacturers.Tag), ActiveDatabase, true);

                                if (ActiveDatabase.IsError())
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                                    return;
                                }

                                MyItem.OA_ManufacturersID = MyORIS_Tools.GetIntValue(oucComboButtonManufacturers.Tag);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Comment helper. Suggestions list saved comments that contain the text. Comments chosen
        /// in the picker are appended in selection order, separated by single spaces. Example: an
        /// empty box with IDs 4 and 7 gives "&lt;comment 4&gt; &lt;comment 7&gt;".
        /// </summary>
        private void oucComboButtonCommnet_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCommnet.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "");
                    if (MyFormComments.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormComments.SelectedIDs.Split(',');

                        for (int i = 0; i < ArrayID.Length; i++)
                        {
                            if (oucComboButtonCommnet.textBox1.Text == "")
                            {
                                oucComboButtonCommnet.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + ArrayID[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                            else
                            {
                                oucComboButtonCommnet.textBox1.Text += " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + ArrayID[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        // Put the caret after the appended text.
                        oucComboButtonCommnet.textBox1.SelectionStart = oucComboButtonCommnet.textBox1.Text.Length;
                    }
                }
            }
        }

        #endregion

        private void dateTimePickerDateOfExpiration_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        #region checkBoxCodeContains

        /// <summary>
        /// Ignored while the form is being set up. Otherwise a tooltip is shown for 2000 ms, and
        /// SetCodeFormat applies the weight setting to the code box and the item.
        /// </summary>
        private void checkBoxCodeContainsWeight_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }

            toolTip1.Show(toolTip1.GetToolTip(checkBoxCodeContainsWeight), checkBoxCodeContainsWeight, 2000);

            SetCodeFormat(checkBoxCodeContainsWeight.Checked, false, true);
        }

        /// <summary>
        /// Set the Code format
        /// </summary>
        private void SetCodeFormat(bool PcheckBoxCodeContainsWeight, bool PcheckBoxCodeContainsQuantity, bool IsWight)
        {
            if (PcheckBoxCodeContainsWeight || PcheckBoxCodeContainsQuantity)
            {
                textBoxCode.MaxLength = 7;
            }
            else // The format does not match, the device will opperait how keyboard
            {
                textBoxCode.MaxLength = 32767;
                textBoxCode.Text = SavetextBoxCode;
            }

            // The item gets the current code before the flag changes, and the box then shows the
            // code read back from the item.
            MyItem.Code = textBoxCode.Text;

            if (IsWight)
            {
                MyItem.CodeContainsWeight = PcheckBoxCodeContainsWeight;
            }
            else
            {
                MyItem.CodeContainsQuantity = PcheckBoxCodeContainsQuantity;
            }
            textBoxCode.Text = MyItem.Code;

            // Handlers are muted while the checkboxes are set, so this method does not call itself
            // again.
            FormAlreadyActivated = false;
            checkBoxCodeContainsWeight.Checked = MyItem.CodeContainsWeight;
            checkBoxCodeContainsQuantity.Checked = MyItem.CodeContainsQuantity;
            FormAlreadyActivated = true;
        }

        /// <summary>
        /// When either code-content box is checked, the code is cut to its first 7 characters.
        /// Example: 123456789012 becomes 1234567.
        /// </summary>
        private void textBoxCode_TextChanged(object sender, EventArgs e)
        {
            if (FormAlreadyActivated)
            {
                if (checkBoxCodeContainsWeight.Checked || checkBoxCodeContainsQuantity.Checked)
                {
                    if (textBoxCode.Text.Length >= 7)
                    {
                        textBoxCode.Text = textBoxCode.Text.Substring(0, 7);
                    }
                }
            }
        }

        /// <summary>
        /// With Contains weight checked, a code shorter than 7 characters is padded to 7. Spaces
        /// are added and then every space in the code becomes 0. Example: 123 becomes 1230000, and
        /// 12 3 becomes 1203000.
        /// </summary>
        private void textBoxCode_Leave(object sender, EventArgs e)
        {
            // If we place the focus to another control (. for example, the [Return] button) it should be thought in form of initial values
            if (FormAlreadyActivated)
            {
                if (checkBoxCodeContainsWeight.Checked)
                {
                    if (textBoxCode.Text.Length < 7)
                    {
                        string TMPStr = new string(' ', 7 - textBoxCode.Text.Length);
                        textBoxCode.Text = textBoxCode.Text + TMPStr;

                        textBoxCode.Text = textBoxCode.Text.Replace(" ", "0");
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Shows the explanation for 2000 ms, then updates the labels and the related-units
        /// controls.
        /// </summary>
        private void checkBoxHasDoubleRegisterUnit_CheckedChanged(object sender, EventArgs e)
        {
            toolTip2.Show(toolTip2.GetToolTip(checkBoxHasDoubleRegisterUnit), checkBoxHasDoubleRegisterUnit, 2000);

            ShowPrmptsForCheckBoxHasDoubleRegisterUnit();
        }

        /// <summary>
        /// Switches the form between single and double register units. When checked, the two unit
        /// labels read Register unit and Transaction unit in bold, and the related-units toolbar
        /// and grid are disabled. When unchecked, the labels are restored from their Tag in regular
        /// style and the controls are enabled again. Does nothing during setup.
        /// </summary>
        private void ShowPrmptsForCheckBoxHasDoubleRegisterUnit()
        {
            if (!FormAlreadyActivated)
            {
                return;
            }

            if (checkBoxHasDoubleRegisterUnit.Checked)
            {
                label2.Text = TranslateBySecondDimmentionValue("Register unit");
                label49.Text = TranslateBySecondDimmentionValue("Transaction unit");

                label2.Font = new Font(label2.Font.Name, label2.Font.Size, FontStyle.Bold);
                // label49 takes its size from label2, so both labels use the same size.
                label49.Font = new Font(label49.Font.Name, label2.Font.Size, FontStyle.Bold);

                toolStrip1.Enabled = false;
                dataTreeGridViewItemStockUnits.Enabled = false;
            }
            else
            {
                label2.Text = TranslateBySecondDimmentionValue(label2.Tag.ToString());
                label49.Text = TranslateBySecondDimmentionValue(label49.Tag.ToString());
                
                label2.Font = new Font(label2.Font.Name, label2.Font.Size, FontStyle.Regular);
                label49.Font = new Font(label49.Font.Name, label2.Font.Size, FontStyle.Regular);

                toolStrip1.Enabled = true;
                dataTreeGridViewItemStockUnits.Enabled = true;
            }

            // Store the choice in the item and show any messages it recorded, then re-sync the
            // checkbox with the item's value.
            MyItem.HasDoubleRegisterUnit = checkBoxHasDoubleRegisterUnit.Checked;

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
            checkBoxHasDoubleRegisterUnit.Checked = MyItem.HasDoubleRegisterUnit;
        }

        /// <summary>
        /// Picks the translatable part of a label text. With exactly three comma-separated parts it
        /// translates the third; with more it translates everything after the second comma;
        /// otherwise it translates the whole text. Examples: "a,b,c" gives c, "a,b,c,d" gives c,d,
        /// and "a,b" stays a,b.
        /// </summary>
        private string TranslateBySecondDimmentionValue(string Source)
        {
            if (Source.IndexOf(",") != -1)
            {
                string[] Part = Source.Split(',');
                if (Part.Length == 3)
                {
                    return MyVELVETRO_Tools.TranslateString(Part[2], LocRM,"","");
                }
                else
                {
                    if (Part.Length > 3)
                    {
                        return MyVELVETRO_Tools.TranslateString(Source.Substring(Part[0].Length + Part[1].Length + 2), LocRM, "", "");
                    }
                }
            }
            return MyVELVETRO_Tools.TranslateString(Source, LocRM, "", "");
        }

        /// <summary>
        /// Excise unit lookup; it works like the register unit lookup but stores
        /// OA_StockUnitsID_ExciseUnit. An unknown typed unit empties the box and zeroes the ID, and
        /// Escape restores the item's excise unit.
        /// </summary>
        private void oucComboButtonExciseUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExciseUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR " + "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExciseUnit.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Unit]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString() + (ListForBrows.Rows[i]["Comment"].ToString() == "" ? "" : " - " + ListForBrows.Rows[i]["Comment"].ToString()), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItem.OA_StockUnitsID_ExciseUnit.ToString(), "");
                    if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormStockUnits.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_StockUnitsID_ExciseUnit = MyORIS_Tools.GetIntValue(ArrayID[0]);

                            oucComboButtonExciseUnit.textBox1.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            if (!MyStockUnits.Get(oucComboButtonExciseUnit.textBox1.Text, ActiveDatabase, true))
                            {
                                ActiveDatabase.ErrorClear();

                                oucComboButtonExciseUnit.textBox1.Text = "";
                                MyItem.OA_StockUnitsID_ExciseUnit = 0;
                            }
                            else
                            {
                                MyItem.OA_StockUnitsID_ExciseUnit = MyStockUnits.ID;
                            }
                            break;
                        default:
                            if (e.PressedKey == Keys.Escape)
                            {
                                oucComboButtonExciseUnit.textBox1.Text = MyItem.ExciseUnit;
                            }
                            break;
                    }
                }
            }
        }

        #region oucComboButtonExpenseAccount

        /// <summary>
        /// Write-off expense account lookup, built the same way as the register parent account, but
        /// storing OA_AccountsIDExpenseAccount.
        /// </summary>
        private void oucComboButtonExpenseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                Account MyAccount = new Account();

                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND " +
                    "(UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR " + "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {

                    FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "",
                                "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND ([Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccount.textBox1.Text) + "%' ESCAPE '╚' OR [Name] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccount.textBox1.Text) + "%' ESCAPE '╚') \" SQL_WHEREManual=\"False\">"
                              + "  <Fields>"
                              + "    <Field FieldName=\"Account\">"
                              + "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonExpenseAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"Name\">"
                              + "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonExpenseAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"OA_ItemsID\">"
                              + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "    <Field FieldName=\"OA_DebitorCreditorID\">"
                              + "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"
                              + "    </Field>"
                              + "  </Fields></MainInfo>"
                               , "", true, true);

                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormAccounts.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_AccountsIDExpenseAccount = MyORIS_Tools.GetIntValue(ArrayID[0]);
                            oucComboButtonExpenseAccount.textBox1.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + ArrayID[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            // Same resolution as for the parent account: empty text or a recorded
                            // error leaves the stored ID unchanged.
                            if (oucComboButtonExpenseAccount.textBox1.Text != "")
                            {
                                MyAccount.Get(oucComboButtonExpenseAccount.textBox1.Text, ActiveDatabase, true);

                                if (ActiveDatabase.IsError())
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                                    return;
                                }

                                MyItem.OA_AccountsIDExpenseAccount = MyAccount.ID;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region oucComboButtonResponsiblePerson

        /// <summary>
        /// Responsible person lookup. Suggestions match a name containing the text and are tagged
        /// with the person ID. The picker is preselected with DebitorCreditorID, and after a choice
        /// the person is loaded so the item, the shared field and the box all get its ID and name.
        /// </summary>
        private void oucComboButtonResponsiblePerson_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, 
                      "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonResponsiblePerson.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {

                    FormPerson MyFormPerson = new FormPerson(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, DebitorCreditorID.ToString(),"");
                    if (MyFormPerson.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormPerson.SelectedIDs.Split(',');
                        if (ArrayID.Length >= 0)
                        {
                            // For calling form
                            MyPerson.Get(MyORIS_Tools.GetIntValue(ArrayID[0]), ActiveDatabase, true);
                            MyItem.OA_DebitorCreditorID = MyPerson.ID;
                            DebitorCreditorID = MyPerson.ID;
                            oucComboButtonResponsiblePerson.textBox1.Text = MyPerson.Name;
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            // Return or Tab accepts the person ID in the Tag only if that person
                            // loads; otherwise the box is emptied and the ID set to 0. Focus then
                            // moves on to the transmitted-date picker.
                            if ((oucComboButtonResponsiblePerson.Tag != "") && (MyPerson.Get(MyORIS_Tools.GetIntValue(oucComboButtonResponsiblePerson.Tag), ActiveDatabase, true)))
                            {
                                MyItem.OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(oucComboButtonResponsiblePerson.Tag);
                            }
                            else
                            {
                                oucComboButtonResponsiblePerson.textBox1.Text = "";
                                MyItem.OA_DebitorCreditorID = 0;
                            } 

                            dateTimePickerTransmetted.Focus();
                            break;
                        default:
                            if (e.PressedKey == Keys.Escape)
                            {
                                // Escape restores the person name stored in the item.
                                oucComboButtonResponsiblePerson.textBox1.Text = MyItem.ResponsiblePerson;
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region oucComboButtonCostUnitCode

        /// <summary>
        /// Cost unit lookup, built like the group lookup. Suggestions match Name or Code, displayed
        /// as "Code - Name" and tagged with the ID. A picker choice sets the item's ID and the Tag,
        /// and Return or Tab verifies the ID in the Tag before storing it.
        /// </summary>
        private void oucComboButtonCostUnit_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                CostUnit MyCostUnit = new CostUnit();

                if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, 
                    "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR UPPER([Code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code],[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_CostUnitID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormCostUnit MyFormCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItem.OA_CostUnitID.ToString(), "");
                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK)
                    {
                        string[] ArrayID = MyFormCostUnit.SelectedIDs.Split(',');

                        if (ArrayID.Length >= 0)
                        {
                            MyItem.OA_CostUnitID = MyORIS_Tools.GetIntValue(ArrayID[0]);
                            oucComboButtonCostUnitCode.Tag = MyItem.OA_CostUnitID.ToString();

                            oucComboButtonCostUnitCode.textBox1.Text = MyItem.CostUnitCode;
                            textBoxCostUnit.Text = MyItem.CostUnit;
                        }
                    }
                }
                else
                {
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                        case Keys.Tab:
                            if (oucComboButtonCostUnitCode.Tag != "")
                            {
                                CostUnit PCostUnit = new CostUnit();
                                PCostUnit.Get(MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag), ActiveDatabase, true);

                                if (ActiveDatabase.IsError())
                                {
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                                }
                                else
                                {
                                    MyItem.OA_CostUnitID = MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag);
                                }
                            }
                            else
                            {
                                MyItem.OA_CostUnitID = 0;
                            }

                            // Both boxes always show the code and name the item now holds.
                            oucComboButtonCostUnitCode.textBox1.Text = MyItem.CostUnitCode;
                            textBoxCostUnit.Text = MyItem.CostUnit;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Blank or formatted display for the transmitted date, as for the other pickers.
        /// </summary>
        private void dateTimePickerTransmetted_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        #region CodeContainsQuantity

        /// <summary>
        /// Ignored during setup. Otherwise it shows the tooltip for 2000 ms and applies the
        /// quantity setting through SetCodeFormat.
        /// </summary>
        private void checkBoxCodeContainsQuantity_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }

            toolTip1.Show(toolTip1.GetToolTip(checkBoxCodeContainsQuantity), checkBoxCodeContainsQuantity, 2000);

            SetCodeFormat(false, checkBoxCodeContainsQuantity.Checked, false);
        }

        #endregion
    }
}
