/*
 * Edits one orders-of-transfers document in a dialog. The constructor stores the database and
 * either takes a business object handed in by the caller or, through Init, duplicates, creates or
 * loads one by ID according to UpdateAction. Init copies the object's header fields into the
 * controls and binds its ItemsView table to the items grid. Load translates texts, fills the
 * sale-price-type and status combos and creates the dirty tracker that FormClosing checks. Grid
 * and combo-button handlers write edits straight into ItemsView rows or the object's header, often
 * across every selected row. buttonOK_Click copies the header back, saves through Update, stores
 * both cost centres as per-database settings and raises GetOrdersOfTransfersUpdateID before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using JaldaDor.Properties;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using SolteLix;
using GalmeBex;

namespace JaldaDor
{
    public class FormOrdersOfTransfersUpdate : Form
    {
        /// <summary>
        /// Raised by OnGetOrdersOfTransfersUpdateID only after a successful save in buttonOK_Click,
        /// carrying the action, the saved ID as a string and true.
        /// </summary>
        public event GetOrdersOfTransfersUpdateIDEventHandler GetOrdersOfTransfersUpdateID;
        /// <summary>
        /// On entry this is the record to load or duplicate, with 0 meaning a brand new document
        /// when UpdateAction is 0; after a save it holds the ID the business object ended up with.
        /// </summary>
        public int ID;
        /// <summary>
        /// Init's switch treats 0 as new (duplicate when ID is non-zero) and 1 as load existing;
        /// with an external business object the value is replaced by that object's own
        /// UpdateAction.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Assigned only in Load by TranslateForm, so it is null while the constructor and Init
        /// run; handlers that read LocRM.BaseName rely on Load having finished.
        /// </summary>
        private ResourceManager LocRM;
        private DataBase ActiveDatabase;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OrdersOfTransfers MyOrdersOfTransfers = new OrdersOfTransfers();
        private Comments MyComments = new Comments();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        private Item MyItem = new Item();
        private Account MyAccount = new Account();
        private CostCentre MyCostCentre = new CostCentre();
        private AccountBalances MyAccountBalances = new AccountBalances();
        /// <summary>
        /// Shared scratch table for combo-list lookups: each filler passes it by ref to a
        /// ListFillData call and copies its rows into the combo list at once, so nothing in it
        /// should be relied on between handlers.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        private SalePriceTypes MySalePriceTypes = new SalePriceTypes();
        private Status MyStatus = new Status();
        private DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Created at the end of Load; buttonOK_Click, FormClosing and several toolbar handlers
        /// dereference it, so they assume Load has already run.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Decides which of the two connection fields below the constructor fills; only one of them
        /// is ever assigned.
        /// </summary>
        private bool isDBCompactEdition;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private string TransactionDateFormat;
        private string DateFormat;
        private string NominalFormat;
        /// <summary>
        /// Stays true until the last step of Init so that
        /// dateTimePickerTransactionDate_ValueChanged ignores the date Init itself puts into the
        /// picker; if Init returns early or throws, it stays true.
        /// </summary>
        private bool InitializingFlag = true;
        /// <summary>
        /// Set at the end of Load and cleared in FormClosing; the two combo SelectedIndexChanged
        /// handlers do nothing while it is false, so filling the combos in Load does not write back
        /// into the business object.
        /// </summary>
        private bool FormAlreadyActivated;
        /// <summary>
        /// Three display names indexed by item type 0 to 2: Init fills them from ItemTypeENUM
        /// member names and Load replaces each with its translation; CellFormatting looks them up.
        /// </summary>
        private string[] ItemTypes = new string[3];
        /// <summary>
        /// True when the caller supplied the business object: Init then skips loading, Load marks
        /// the form dirty, and FormClosed leaves the object undisposed because the caller still
        /// owns it.
        /// </summary>
        private bool BOOrdersOfTransfersIsExternal;
        /// <summary>
        /// Row count of ItemsView captured by dataTreeGridViewItems_BeforeUpdate each time a grid
        /// edit begins.
        /// </summary>
        private int RowsCountBeforeUpdate;
        /// <summary>
        /// Same three-slot pattern as ItemTypes, built from VATTypeItemENUM names; index 0 to 2 is
        /// the stored VAT type code.
        /// </summary>
        private string[] VATTypesItem = new string[3];
        /// <summary>
        /// Single-row snapshots of the row being edited, before and after; both get ItemsView's
        /// schema on the first BeforeUpdate and are emptied on every later one.
        /// </summary>
        private DataTable RowBeforeUpdate;
        private DataTable RowAfterUpdate;
        /// <summary>
        /// Managerial entry ID whose item row SetPosition puts the cursor on when an existing
        /// document opens; the default 0 normally matches no row.
        /// </summary>
        private int OA_ManagerialEntriesIDForSetCursor;
        private string WarningTextDocumentalConfirm = "";
        private string WarningTextReflectChangesInEntries = "";
        private string WarningTextGridSelectionChanged = "";
        private IContainer components = null;
        private ToolTip toolTip1;
        private OUCComboButton oucComboButtonComment;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label15;
        private NumericUpDown textBoxDocumentNumber;
        private Label label13;
        private GroupBox groupBox1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddNewItem;
        private ToolStripButton toolStripButtonUpdateItem;
        private ToolStripButton toolStripButtonDeleteItem;
        private DataTreeGridView dataTreeGridViewItems;
        private Button buttonClose;
        private Button buttonOK;
        private Label label2;
        private DateTimePicker dateTimePickerTransactionDate;
        private Label label20;
        private OUCComboButton oucComboButtonCostCentreFrom;
        private Label labelWarning;
        private OUCComboButton oucComboButtonCostCentreTo;
        private Label label3;
        private Button buttonRelatedDependindTransactions;
        private ComboBox comboBoxSalePriceType;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonSetAccount;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonShowItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private TextBox textBoxAmount;
        private Label label14;
        private ComboBox comboBoxStatus;
        private TextBox textBoxTransactionDocumentNumber;
        private OUCDueDate oucDeliveryDate;
        private Label label5;

        /// <summary>
        /// Fields are stored before InitializeComponent, and Init runs only after it because Init
        /// writes into the controls it creates.
        /// </summary>
        public FormOrdersOfTransfersUpdate(
            int pUpdateAction,
            int pID,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pDORVOTRO_Interface,
            OA_BusinessObject.OrdersOfTransfers pOrdersOfTransfers = null,
            int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.ActiveDatabase = pActiveDatabase;
            this.UpdateAction = pUpdateAction;
            this.ID = pID;
            // Only the connection matching the edition is copied; the other field stays null.
            if (this.isDBCompactEdition)
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                this.DBConnection = pActiveDatabase.DBConnection;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            this.OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            // A supplied object replaces the instance created by the field initializer, and the
            // external flag changes how Init, Load and FormClosed treat it.
            if (pOrdersOfTransfers != null)
            {
                this.BOOrdersOfTransfersIsExternal = true;
                this.MyOrdersOfTransfers = pOrdersOfTransfers;
            }
            this.InitializeComponent();
            this.ShowInTaskbar = false;
            // The shown code assigns no Owner before this point, so this test normally leaves
            // ShowInTaskbar true.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;
            // Exceptions from Init are not rethrown but recorded in ActiveDatabase's error list;
            // Load checks ErrorsCount and shows them once the form appears. Init's bool result is
            // not inspected here.
            try
            {
                this.Init();
            }
            catch (Exception ex)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Standard raise helper: with no subscribers nothing happens; otherwise subscribers get
        /// this form as sender.
        /// </summary>
        protected virtual void OnGetOrdersOfTransfersUpdateID(GetOrdersOfTransfersUpdateIDEventArgs e)
        {
            if (this.GetOrdersOfTransfersUpdateID != null)
                this.GetOrdersOfTransfersUpdateID((object)this, e);
        }

        /// <summary>
        /// Returns false as soon as the business object cannot be duplicated, created or loaded,
        /// leaving the controls unfilled and InitializingFlag still set.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            // Casting 0, 1 and 2 to the enum and calling ToString gives the member names, which
            // Load later translates in place.
            for (int index = 0; index < 3; ++index)
                this.VATTypesItem[index] = ((VATTypeItemENUM)index).ToString();
            for (int index = 0; index < 3; ++index)
                this.ItemTypes[index] = ((ItemTypeENUM)index).ToString();
            // Keeps textBoxAmount following the object's totals: every TotalsChangedEvent calls
            // ChangeAmount with the new sum.
            this.MyOrdersOfTransfers.TotalsChangedEvent += new OA_BusinessObject.OrdersOfTransfers.TotalsChange(this.ChangeAmount);
            // Each setting falls back to the default given here when it has no stored value.
            this.TransactionDateFormat = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", this.MyDORVOTRO_Interface, true);
            this.DateFormat = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", this.MyDORVOTRO_Interface, true);
            this.dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.CustomFormat = this.TransactionDateFormat;
            // The three sections format positive, negative and zero values: 12.5 becomes "12.50",
            // -3 becomes "-3.00", and 0 becomes an empty string because the zero section is only
            // "#".
            this.NominalFormat = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", this.MyDORVOTRO_Interface, true);
            if (!this.BOOrdersOfTransfersIsExternal)
            {
                // Only 0 and 1 are handled; any other action leaves the freshly constructed object
                // untouched.
                switch (this.UpdateAction)
                {
                    case 0:
                        // A non-zero ID with action 0 means "new document copied from this one",
                        // so Duplicate is used instead of AddNew.
                        if (this.ID != 0)
                        {
                            if (!this.MyOrdersOfTransfers.Duplicate(this.ActiveDatabase, this.ID))
                                return false;
                        }
                        else if (!this.MyOrdersOfTransfers.AddNew(this.ActiveDatabase))
                            return false;
                        break;
                    case 1:
                        if (!this.MyOrdersOfTransfers.Get(this.ID, this.ActiveDatabase, true))
                            return false;
                        break;
                }
            }
            else
                this.UpdateAction = this.MyOrdersOfTransfers.UpdateAction.GetHashCode();
            // Only new documents get a different caption; other actions keep the designer's title.
            if (this.UpdateAction == 0)
                this.Text = "New orders of transfers operation";
            this.dateTimePickerTransactionDate.Value = this.MyOrdersOfTransfers.DocumentDate;
            // A document number of 0 is shown as 1, so a new document with no number yet displays
            // 1; any other number is shown as is.
            this.textBoxDocumentNumber.Value = (long)this.MyOrdersOfTransfers.DocumentNumber == 0L ? 1M : (Decimal)this.MyOrdersOfTransfers.DocumentNumber;
            this.textBoxTransactionDocumentNumber.Text = this.MyOrdersOfTransfers.TransactionDocumentNumber;
            this.oucDeliveryDate.CustomDateFormat = this.DateFormat;
            this.oucDeliveryDate.DocumentDate = this.MyOrdersOfTransfers.DocumentDate;
            this.oucDeliveryDate.DueDate = this.MyOrdersOfTransfers.DeliveryDate;
            // The delivery-date checkbox is ticked exactly when the object holds a delivery date;
            // buttonOK_Click maps it back the other way.
            this.oucDeliveryDate.checkBox1.Checked = !this.MyOrdersOfTransfers.IsDeliveryDateNULL;
            // Only a brand new, non-duplicated, locally created document inherits the cost centres
            // saved by the last successful buttonOK_Click, stored under keys suffixed with the
            // database name so each database keeps its own.
            if (this.UpdateAction == 0 && this.ID == 0 && !this.BOOrdersOfTransfersIsExternal)
            {
                // The object's current ID is passed as the default, so with no stored setting the
                // value read back is the one it already has.
                int id = this.MyDORVOTRO_Tools.GetIntValue(this.MyVELVETRO_Tools.GetSetting("OrdersOfTransfers", "OA_CostCentreID/" + this.ActiveDatabase.DatabaseName, this.MyOrdersOfTransfers.OA_CostCentreID.ToString(), this.MyDORVOTRO_Interface, false));
                if (id > 0)
                {
                    // The stored ID is checked against OA_CostCentre by selecting it back; only a
                    // positive ID returned from that lookup replaces the object's value, so a cost
                    // centre no longer present is ignored.
                    int intValue = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "OA_CostCentreID=" + (object)id, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout));
                    if (intValue > 0)
                        this.MyOrdersOfTransfers.OA_CostCentreID = intValue;
                }
                int num1 = this.MyDORVOTRO_Tools.GetIntValue(this.MyVELVETRO_Tools.GetSetting("OrdersOfTransfers", "ToOA_CostCentreID/" + this.ActiveDatabase.DatabaseName, this.MyOrdersOfTransfers.ToOA_CostCentreID.ToString(), this.MyDORVOTRO_Interface, false));
                if (num1 > 0)
                {
                    int num2 = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "OA_CostCentreID=" + (object)num1, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout));
                    if (num2 > 0)
                        this.MyOrdersOfTransfers.ToOA_CostCentreID = num2;
                }
            }
            // Names come from the object's CostCentreFrom and CostCentreTo, so they reflect any
            // IDs just restored from settings.
            this.oucComboButtonCostCentreFrom.textBox1.Text = this.MyOrdersOfTransfers.CostCentreFrom;
            this.oucComboButtonCostCentreTo.textBox1.Text = this.MyOrdersOfTransfers.CostCentreTo;
            this.oucComboButtonComment.textBox1.Text = this.MyOrdersOfTransfers.DocumentComment;
            // This first value uses the default ToString rather than NominalFormat; the formatted
            // text appears only once ChangeAmount is called.
            this.textBoxAmount.Text = this.MyOrdersOfTransfers.Amount.ToString();
            // Grid binding must happen after the object is loaded because it binds the object's
            // ItemsView table directly.
            this.SetItems();
            // Subscribed after loading, so price resets triggered while the document was being
            // prepared are not put to the user.
            this.MyOrdersOfTransfers.BeforeOrdersOfTransferResetPrices += new BeforeOrdersOfTransferResetPricesEventHandler(this.MyBeforeResetPrices);
            Cursor.Current = Cursors.Default;
            this.dateTimePickerTransactionDate.Focus();
            // Cleared last, so every control value set above is treated as initial state rather
            // than a user edit.
            this.InitializingFlag = false;
            return true;
        }

        /// <summary>
        /// Lets the user veto a price reset the business object is about to perform: the reason
        /// enum picks the first line of the message, an unlisted reason leaves it empty.
        /// </summary>
        private void MyBeforeResetPrices(object sender, BeforeOrdersOfTransferResetPricesEventArgs e)
        {
            string str = "";
            switch (e.ResetSalePriceReason)
            {
                case SalePriceChangingReasonENUM.None:
                    str = "";
                    break;
                case SalePriceChangingReasonENUM.ChangingBuyerOrReceiver:
                    str = "Buyer or receiver has been changed!";
                    break;
                case SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType:
                    str = "Buyer or receiver VAT type has been changed!";
                    break;
                case SalePriceChangingReasonENUM.CostCentre:
                    str = "Cost centre has been changed!";
                    break;
                case SalePriceChangingReasonENUM.Currency:
                    str = "Currrency has been changed!";
                    break;
                case SalePriceChangingReasonENUM.CurrencyRate:
                    str = "Currrency rate has been changed!";
                    break;
                case SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType:
                    str = "Sale price type has been changed!";
                    break;
                case SalePriceChangingReasonENUM.SupplierVATType:
                    str = "Supplier VAT type has been changed!";
                    break;
                case SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified:
                    str = "Specified cost centre price type becouse buyer or receiver has not price type!";
                    break;
            }
            // Any answer other than No returns at once and the reset goes ahead; only No reaches
            // the Cancel below.
            if (this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", "<T>" + str + "</T>\n" + "<T>All item prices will be changed.</T>\n\n" + "<T>change prices?</T>", "JaldaDor", "OrdersOfOrdersOfTransferss operaction reset prices", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.No)
                return;
            // Cancelling tells the business object to keep the current item prices.
            e.Cancel = true;
        }

        /// <summary>
        /// Handler for TotalsChangedEvent; for example 1234.5 shows as "1234.50" and a zero total
        /// clears the box.
        /// </summary>
        private void ChangeAmount(double sum)
        {
            this.textBoxAmount.Text = sum.ToString(this.NominalFormat);
        }

        /// <summary>
        /// Save flow. A duplicate document number answered with Yes only renumbers and leaves the
        /// form open, so Save must be pressed again; a No answer, or no duplicate at all, goes on
        /// to save.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The numeric value is taken from textBoxDocumentNumber, which the designer keeps
            // hidden, while the message quotes the visible transaction document number text.
            if (this.MyOrdersOfTransfers.AlreadyExistsNumericDocumentNumber(this.MyOrdersOfTransfers.ID, this.dateTimePickerTransactionDate.Value, Convert.ToInt32((object)this.textBoxDocumentNumber.Value)) && MessageBox.Show(this.MyVELVETRO_Tools.TranslateString("<T>Document number</T> [" + this.textBoxTransactionDocumentNumber.Text + "]\n" + "<T>Year</T> [" + (object)this.dateTimePickerTransactionDate.Value.Year + "]\n" + "<T>This document number already exists in the current year!</T>\n\n" + "<T>Do you want to generate new document number?</T>", LocRM, "", ""), this.MyVELVETRO_Tools.TranslateString("Warning", LocRM, "", ""), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The generated number is written to both boxes, so if the object returns 15 the
                // hidden numeric box and the visible text both read 15.
                this.textBoxDocumentNumber.Value = (Decimal)this.MyOrdersOfTransfers.GetNewNumericDocumentNumber(this.dateTimePickerTransactionDate.Value);
                this.textBoxTransactionDocumentNumber.Text = this.textBoxDocumentNumber.Value.ToString();
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // The header controls are copied into the object only here, right before Update,
                // except the date and transaction number, which are also pushed as they change.
                this.MyOrdersOfTransfers.DocumentDate = this.dateTimePickerTransactionDate.Value;
                this.MyOrdersOfTransfers.DocumentNumber = Convert.ToInt32((object)this.textBoxDocumentNumber.Value);
                this.MyOrdersOfTransfers.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
                this.MyOrdersOfTransfers.DocumentComment = this.oucComboButtonComment.textBox1.Text;
                this.MyOrdersOfTransfers.DeliveryDate = this.oucDeliveryDate.DueDate;
                this.MyOrdersOfTransfers.IsDeliveryDateNULL = !this.oucDeliveryDate.checkBox1.Checked;
                // Equivalent to "save unless this is an update with no changes": new documents are
                // always saved, updates only when the dirty tracker reports edits.
                if (this.MyOrdersOfTransfers.UpdateAction != ActionTypeENUM.ActionType_Update || this.MyOrdersOfTransfers.UpdateAction == ActionTypeENUM.ActionType_Update && this._dirtyTracker.IsDirty)
                {
                    // Every ErrorPointer is reset to 0 so Quantity cells paint black before the
                    // save, and the refresh repaints them.
                    this.ClearErrorPointreForColoringQuantity();
                    this.dataTreeGridViewItems.Refresh();
                    // On failure the grid is refreshed again so any ErrorPointer values set during
                    // Update turn their Quantity cells red, the errors are shown, and the form
                    // stays open with its dirty state unchanged.
                    if (!this.MyOrdersOfTransfers.Update())
                    {
                        this.dataTreeGridViewItems.Refresh();
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, false);
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }
                // Taking the ID back from the object means a newly inserted document reports its
                // new ID to subscribers.
                this.ID = this.MyOrdersOfTransfers.ID;
                // Cleared before Close so FormClosing does not ask for confirmation after a
                // successful save.
                this._dirtyTracker.IsDirty = false;
                // These are the settings Init reads back for the next brand new document in the
                // same database.
                this.MyVELVETRO_Tools.SetSetting("OrdersOfTransfers", "OA_CostCentreID/" + this.ActiveDatabase.DatabaseName, this.MyOrdersOfTransfers.OA_CostCentreID.ToString(), this.MyDORVOTRO_Interface);
                this.MyVELVETRO_Tools.SetSetting("OrdersOfTransfers", "ToOA_CostCentreID/" + this.ActiveDatabase.DatabaseName, this.MyOrdersOfTransfers.ToOA_CostCentreID.ToString(), this.MyDORVOTRO_Interface);
                this.DialogResult = DialogResult.OK;
                Cursor.Current = Cursors.Default;
                // UpdateAction still holds the action the form opened with, so subscribers can
                // tell a new document from an edited one.
                this.OnGetOrdersOfTransfersUpdateID(new GetOrdersOfTransfersUpdateIDEventArgs(this.UpdateAction, this.ID.ToString(), true));
                this.Close();
            }
        }

        /// <summary>
        /// Marks every grid row as error-free; CellFormatting paints Quantity black for both 0 and
        /// DBNull, red for anything else.
        /// </summary>
        private void ClearErrorPointreForColoringQuantity()
        {
            foreach (DataRow row in (InternalDataCollectionBase)this.dataTreeGridViewItems.SourceDataTable.Rows)
                row["ErrorPointer"] = (object)0;
        }

        /// <summary>
        /// Closing goes through FormClosing, which asks for confirmation when there are unsaved
        /// edits; DialogResult is not set here.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs after the constructor and Init; the order matters because LocRM, the combo
        /// contents, FormAlreadyActivated and the dirty tracker are all set up here and used by
        /// later handlers.
        /// </summary>
        private void FormOrdersOfTransfersUpdate_Load(object sender, EventArgs e)
        {
            this.MyVELVETRO_Tools.SetFormOptionsFromUI((Form)this, this.Name, this.MyDORVOTRO_Interface);
            // Shows errors collected so far, including an exception recorded when Init failed in
            // the constructor.
            if (this.ActiveDatabase.ErrorsCount() > 0)
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            // LocRM must exist before the translations below and before any handler reads
            // LocRM.BaseName.
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, this.MyDORVOTRO_Interface, this.toolTip1);
            // Replaces each enum name with its translation in place, so CellFormatting shows
            // translated text.
            for (int index = 0; index < 3; ++index)
                this.VATTypesItem[index] = this.MyVELVETRO_Tools.TranslateString(this.VATTypesItem[index], this.LocRM, "", "");
            for (int index = 0; index < 3; ++index)
                this.ItemTypes[index] = this.MyVELVETRO_Tools.TranslateString(this.ItemTypes[index], this.LocRM, "", "");
            // Both combos are filled while FormAlreadyActivated is still false, so their
            // SelectedIndexChanged handlers return early and do not write the initial selection
            // back.
            this.FillItemsSalePticeTypes();
            this.FillStatus();
            this.FormAlreadyActivated = true;
            this.dateTimePickerTransactionDate.Select();
            // Runs after the grid is bound, since it searches the grid's source table.
            this.SetPosition();
            // Created only after every control holds its loaded value.
            this._dirtyTracker = new ClassFormDirtyTracker((Form)this, "");
            // A document handed in by the caller counts as changed from the start, so Save always
            // calls Update and closing without saving asks first.
            if (!this.BOOrdersOfTransfersIsExternal)
                return;
            this._dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Replaces the combo's items with a bound table: a blank entry with ID 0 followed by every
        /// status row. If the lookup fails or returns no rows the designer's fixed entries stay in
        /// place.
        /// </summary>
        private void FillStatus()
        {
            DataTable dtSource = new DataTable();
            if (!this.MyStatus.ListFillData(this.ActiveDatabase, ref dtSource, 0, "", "OA_StatusID", 0) || dtSource.Rows.Count == 0)
                return;
            // The designer-added items have to be removed before a DataSource is assigned.
            this.comboBoxStatus.Items.Clear();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Name", typeof(string));
            dataTable.Columns.Add("OA_StatusID", typeof(int));
            dataTable.Rows.Add((object)"", (object)0);
            foreach (DataRow row in (InternalDataCollectionBase)dtSource.Rows)
                dataTable.Rows.Add((object)row["Name"].ToString(), (object)this.MyDORVOTRO_Tools.GetIntValue(row["OA_StatusID"].ToString()));
            this.comboBoxStatus.DataSource = (object)dataTable;
            this.comboBoxStatus.DisplayMember = "Name";
            this.comboBoxStatus.ValueMember = "OA_StatusID";
            // Any exception from selecting the document's stored status is swallowed, leaving the
            // combo's default selection.
            try
            {
                this.comboBoxStatus.SelectedValue = (object)this.MyOrdersOfTransfers.OA_StatusID;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The combo is shown only when at least one sale price type is not closed (Is closed equal
        /// to 0 or null); it then lists a blank entry with ID 0 followed by those types.
        /// </summary>
        private void FillItemsSalePticeTypes()
        {
            this.comboBoxSalePriceType.Visible = false;
            DataTable dtSource = new DataTable();
            if (!this.MySalePriceTypes.ListFillData(this.ActiveDatabase, ref dtSource, 0, "[ViewOA_SalePriceTypes].[Is closed]=0 OR [ViewOA_SalePriceTypes].[Is closed] IS NULL ", "", 0) || dtSource.Rows.Count == 0)
                return;
            this.comboBoxSalePriceType.Visible = true;
            this.comboBoxSalePriceType.Items.Clear();
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Description", typeof(string));
            dataTable.Columns.Add("OA_SalePriceTypesID", typeof(int));
            dataTable.Rows.Add((object)"", (object)0);
            foreach (DataRow row in (InternalDataCollectionBase)dtSource.Rows)
                dataTable.Rows.Add((object)row["Description"].ToString(), (object)this.MyDORVOTRO_Tools.GetIntValue(row["OA_SalePriceTypesID"].ToString()));
            this.comboBoxSalePriceType.DataSource = (object)dataTable;
            this.comboBoxSalePriceType.DisplayMember = "Description";
            this.comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";
            // As in FillStatus, a failure to select the stored price type is ignored.
            try
            {
                this.comboBoxSalePriceType.SelectedValue = (object)this.MyOrdersOfTransfers.OA_SalePriceTypesID;
            }
            catch
            {
            }
        }

        /// <summary>
        /// New documents skip positioning; otherwise the row whose OA_ManagerialEntriesID matches
        /// the constructor argument becomes current, and nothing happens when FindInDataTable
        /// returns -1.
        /// </summary>
        private void SetPosition()
        {
            if (this.UpdateAction == 0)
                return;
            int rowIndex = this.MyDORVOTRO_Tools.FindInDataTable(this.dataTreeGridViewItems.SourceDataTable, "OA_ManagerialEntriesID", this.OA_ManagerialEntriesIDForSetCursor.ToString(), 0);
            if (rowIndex == -1)
                return;
            this.dataTreeGridViewItems.SetCurrentCell(-1, rowIndex);
        }

        /// <summary>
        /// Cancels closing when there are unsaved edits and the user declines the confirmation;
        /// otherwise saves grid and form layout and resets the flags, so a second close does not
        /// ask again.
        /// </summary>
        private void FormOrdersOfTransfersUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._dirtyTracker.IsDirty && !this.MyVELVETRO_Tools.MessageAreYouSure(this.MyDORVOTRO_Interface, this.Text, false))
            {
                e.Cancel = true;
            }
            else
            {
                this.dataTreeGridViewItems.SaveGridStyle();
                this.MyVELVETRO_Tools.SaveFormOptionsInToUI((Form)this, this.Name, this.MyDORVOTRO_Interface);
                this.FormAlreadyActivated = false;
                this._dirtyTracker.IsDirty = false;
            }
        }

        /// <summary>
        /// KeyPreview is set in the designer, so these shortcuts fire before the focused control
        /// handles the key.
        /// </summary>
        private void FormOrdersOfTransfersUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Return act only when DetectFocusOnFormControll allows it for the current
            // focus; Return runs the same code as the Save button, with null arguments.
            if (e.KeyCode == Keys.Escape && this.MyVELVETRO_Tools.DetectFocusOnFormControll((Control)this))
                this.Close();
            if (e.KeyCode == Keys.Return && this.MyVELVETRO_Tools.DetectFocusOnFormControll((Control)this))
                this.buttonOK_Click((object)null, (EventArgs)null);
            if (!e.Alt)
                return;
            if (e.KeyCode == Keys.I)
                this.toolStripButtonShowItem_Click((object)null, (EventArgs)null);
            if (e.KeyCode == Keys.Q)
                this.ShowItemBalance_Form();
            if (e.KeyCode == Keys.A)
                this.ShowAllItemBalance_Form();
            if (e.KeyCode != Keys.L)
                return;
            this.buttonRelatedDependindTransactions_Click((object)null, (EventArgs)null);
        }

        /// <summary>
        /// Substring that never throws: a length running past the end is cut back, for example
        /// "ABCDE" from 3 with length 5 becomes length 2 and yields "DE".
        /// </summary>
        private string SafeSubstring(string src, int Startindex, int Length)
        {
            string str = "";
            try
            {
                // A start index at or beyond the end makes Length zero or negative, so the empty
                // result is returned.
                if (Startindex + Length > src.Length)
                    Length = src.Length - Startindex;
                if (Length > 0)
                    str = src.Substring(Startindex, Length);
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// Enables insert, update, delete, find and style on the items grid and binds it to the
        /// object's ItemsView, so grid edits change the object's own table.
        /// </summary>
        private void SetItems()
        {
            this.dataTreeGridViewItems.EnableInsert = true;
            this.dataTreeGridViewItems.EnableUpdate = true;
            this.dataTreeGridViewItems.EnableDelete = true;
            this.dataTreeGridViewItems.EnableFined = true;
            this.dataTreeGridViewItems.EnableStyle = true;
            this.dataTreeGridViewItems.DLL_NameForTranslate = this.GetType().Namespace;
            // The layout key combines the form name with a fixed suffix, which SaveGridStyle in
            // FormClosing uses when storing the column layout.
            this.dataTreeGridViewItems.SetDataSourse(this.MyOrdersOfTransfers.ItemsView, this.ActiveDatabase, (DataTable)null, "ViewOA_OrdersOfTransfersItems", this.Name + "/OrdersOfTransfersItems", this.MyDORVOTRO_Interface, "", "");
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            // Adds an empty row through the grid, which raises the grid's update events like any
            // other edit.
            this.dataTreeGridViewItems.InsertNewRecord();
        }

        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridViewItems.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            // Removes the rows marked in the grid from the bound ItemsView.
            this.dataTreeGridViewItems.DeleteMarkedRecords();
        }

        /// <summary>
        /// Supplies the drop-down suggestions for whatever the user is typing in a combo-button
        /// cell; columns not named here get no list.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                // Item and Code use the same lookup and differ only in the last argument, which is
                // true for the Code column.
                case "Item":
                    if (!this.MyItem.FillDataForComboList(this.ActiveDatabase, e.ComboList, e.ComboTextboxValue, false))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    break;
                case "Code":
                    if (!this.MyItem.FillDataForComboList(this.ActiveDatabase, e.ComboList, e.ComboTextboxValue, true))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    break;
                // Both account columns list accounts whose number starts with, or whose name
                // contains, the typed text, restricted to accounts not tied to an item or a
                // debitor or creditor; each entry shows "number - name" and carries the number and
                // ID.
                case "Register parent account":
                case "Parent account for destination item":
                    e.ComboList.Clear();
                    if (!this.MyAccount.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Account]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]", 0))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)(this.ListForBrows.Rows[index]["Account"].ToString() + " - " + this.ListForBrows.Rows[index]["Name"].ToString()), (object)this.ListForBrows.Rows[index]["Account"].ToString(), (object)this.ListForBrows.Rows[index]["OA_AccountsID"].ToString());
                    break;
                // Grid row indexes are used directly as ItemsView indexes here and throughout,
                // relying on the grid being bound to ItemsView in SetItems.
                case "Unit":
                    e.ComboList.Clear();
                    // A row without an item gets an empty unit list.
                    if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        break;
                    string itemsID = this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // Offers the item's own stock unit plus every related unit from
                    // OA_ItemStockUnits, filtered by the typed prefix.
                    string str1 = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + itemsID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + itemsID + "))";
                    str1 = str1 + " AND (UPPER([Unit]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')";
                    if (!new StockUnits().ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, str1, "", 0))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        break;
                    }
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)this.ListForBrows.Rows[index]["Unit"].ToString(), (object)this.ListForBrows.Rows[index]["Unit"].ToString(), (object)this.ListForBrows.Rows[index]["OA_StockUnitsID"].ToString());
                    break;
                // Matches cost centres whose name starts with, or whose comment contains, the
                // typed text; entries carry the name but no ID.
                case "Cost centre from":
                    e.ComboList.Clear();
                    if (!this.MyCostCentre.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)(this.ListForBrows.Rows[index]["Name"].ToString() + " - " + this.ListForBrows.Rows[index]["Comment"].ToString()), (object)this.ListForBrows.Rows[index]["Name"].ToString());
                    break;
                // Same query and list layout as the Cost centre from column.
                case "Cost centre to":
                    e.ComboList.Clear();
                    if (!this.MyCostCentre.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)(this.ListForBrows.Rows[index]["Name"].ToString() + " - " + this.ListForBrows.Rows[index]["Comment"].ToString()), (object)this.ListForBrows.Rows[index]["Name"].ToString());
                    break;
            }
        }

        /// <summary>
        /// Commits a finished cell edit into ItemsView. Code, Item, both account columns, RS item
        /// VAT type, both cost centres and Comment set e.Cancel after writing the row; Unit and
        /// unlisted columns leave it unset.
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    // The ID is rewritten when a tag came back from the list or when the text
                    // changed without one; for example clearing an item's text with no tag stores
                    // GetIntValue of an empty tag as OA_ItemsID.
                    if (e.TagValue != "" || e.TagValue == "" && this.MyDORVOTRO_Tools.GetStringValue(e.NewValue) != this.MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    // A code typed without picking from the list is also kept in the Code column.
                    if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Code")
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["Code"] = (object)this.MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    e.Cancel = true;
                    break;
                case "Unit":
                    // Without a tag the unit ID stays as it was.
                    if (e.TagValue != "")
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    break;
                case "Register parent account":
                    if (e.TagValue != "" || e.TagValue == "" && this.MyDORVOTRO_Tools.GetStringValue(e.NewValue) != this.MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    e.Cancel = true;
                    break;
                case "Parent account for destination item":
                    if (e.TagValue != "" || e.TagValue == "" && this.MyDORVOTRO_Tools.GetStringValue(e.NewValue) != this.MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsIDTo"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    e.Cancel = true;
                    break;
                case "RS item VAT type":
                    // A null value clears only the edited row; a non-empty value is applied to all
                    // selected rows.
                    if (e.NewValue == null)
                    {
                        this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    else if (e.NewValue != "")
                    {
                        int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                        // The code is the first character of the chosen text, so "2 - ..." built
                        // by dataTreeGridViewItems_ComboBoxButtonClick stores 2.
                        for (int index = 0; index < selectedRowIndexes.Length; ++index)
                            this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["RS item VAT type"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                    }
                    e.Cancel = true;
                    break;
                case "Cost centre from":
                case "Cost centre to":
                    // The typed or chosen name is copied into the same column of every selected
                    // row.
                    int[] selectedRowIndexes1 = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (int index = 0; index < selectedRowIndexes1.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes1[index]][e.ColumnName] = (object)this.MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    e.Cancel = true;
                    break;
                case "Comment":
                    int[] selectedRowIndexes2 = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (int index = 0; index < selectedRowIndexes2.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes2[index]][e.ColumnName] = (object)this.MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    e.Cancel = true;
                    break;
            }
            // Repaints after every edit so values written directly into ItemsView show at once.
            this.dataTreeGridViewItems.Refresh();
        }

        /// <summary>
        /// After a committed edit: reveals the register-unit columns if needed, snapshots the
        /// edited row into RowAfterUpdate and shows any errors the edit produced.
        /// </summary>
        private void dataTreeGridViewItems_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            this.ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);
            // RowAfterUpdate is created in dataTreeGridViewItems_BeforeUpdate, so this relies on
            // that event having fired first.
            this.RowAfterUpdate.ImportRow(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]);
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "JaldaDor", true);
        }

        /// <summary>
        /// Makes Quantity in register unit and Register unit visible after a Code or Item edit when
        /// the row's item has a double registration unit and either column is hidden; columns are
        /// never hidden again here.
        /// </summary>
        private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
        {
            if (ColName != "Code" && ColName != "Item" || (!this.MyDORVOTRO_Tools.GetBooleanValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString()) || this.dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible && this.dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible))
                return;
            this.dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible = true;
            this.dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible = true;
        }

        /// <summary>
        /// Handles the three modes of the header comment box: filling the drop-down, the browse
        /// button, and key presses.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            int index;
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists stored comments that contain the typed text anywhere, case-insensitively.
                if (!this.MyComments.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (index = 0; index < this.ListForBrows.Rows.Count; ++index)
                    e.ComboList.Rows.Add((object)this.ListForBrows.Rows[index]["Comment"].ToString(), (object)this.ListForBrows.Rows[index]["Comment"].ToString());
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, "", "", "", true);
                    if (formComments.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is comma-separated; "4,9" looks up two comments and appends
                        // each to the box, the first replacing nothing if the box was empty and
                        // every later one added after a space.
                        string[] strArray = formComments.SelectedIDs.Split(',');
                        for (index = 0; index < strArray.Length; ++index)
                        {
                            this.oucComboButtonComment.textBox1.Text = !(this.oucComboButtonComment.textBox1.Text == "") ? this.oucComboButtonComment.textBox1.Text + " " + this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + strArray[index], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout) : this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + strArray[index], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                        }
                        // Puts the caret after the appended text.
                        this.oucComboButtonComment.textBox1.SelectionStart = this.oucComboButtonComment.textBox1.Text.Length;
                        return;
                    }
                }
                else
                {
                    // Return and Tab are accepted as they are; the typed text is saved only when
                    // buttonOK_Click copies it into DocumentComment.
                    switch (e.PressedKey)
                    {
                        case Keys.Return:
                            return;
                        case Keys.Tab:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the picker dialog behind a combo-button cell and writes the choice into ItemsView;
        /// cases that set e.Finish end the cell edit with the row already updated.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    string tagValue1;
                    // The dialog preselects the tagged item if there is one, otherwise the row's
                    // current item.
                    if (e.TagValue == "")
                        tagValue1 = this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    else
                        tagValue1 = e.TagValue;
                    string iD1 = tagValue1;
                    // The dialog's filter limits the list to item types below 2 with no close
                    // date.
                    FormItems formItems = new FormItems(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, iD1, "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Item type]&lt;2 &#xA; AND [ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Item type\">      <CriteriaPart Criteria=\"&lt;\" FieldValue=\"2\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true);
                    if (formItems.ShowDialog() != DialogResult.OK || !(formItems.SelectedIDs != ""))
                        break;
                    // Multi-selection fans out: the first ID goes to every selected row and each
                    // further ID appends a new row, so choosing "5,8,11" with two rows selected
                    // sets both to 5 and adds rows for 8 and 11.
                    string[] strArray = formItems.SelectedIDs.Split(',');
                    for (int index = 1; index < strArray.Length; ++index)
                    {
                        DataRow row = this.MyOrdersOfTransfers.ItemsView.NewRow();
                        this.MyOrdersOfTransfers.ItemsView.Rows.Add(row);
                        this.MyOrdersOfTransfers.ItemsView.Rows[this.MyOrdersOfTransfers.ItemsView.Rows.Count - 1]["OA_ItemsID"] = (object)strArray[index];
                    }
                    int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (int index = 0; index < selectedRowIndexes.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["OA_ItemsID"] = (object)strArray[0];
                    // The cell text is read back from the row itself after OA_ItemsID has been
                    // set.
                    switch (e.ColumnName)
                    {
                        case "Code":
                            e.CellTextBox.Text = this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                            break;
                        case "Item":
                            e.CellTextBox.Text = this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                            break;
                    }
                    // The tag carries the first chosen ID into
                    // dataTreeGridViewItems_BeforeStartUpdate, which writes it as OA_ItemsID.
                    e.TagValue = strArray[0];
                    this.dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true);
                    e.Finish = true;
                    break;
                case "Unit":
                    // Rows without an item get no unit picker.
                    if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        break;
                    string str = this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // The picker preselects the row's current unit and offers the same units as
                    // the drop-down list: the item's own unit and its related units.
                    FormStockUnits formStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(), "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + str + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + str + "))", "", true);
                    if (formStockUnits.ShowDialog() != DialogResult.OK)
                        break;
                    // Only the tag and text are set here; dataTreeGridViewItems_BeforeStartUpdate
                    // stores the tag as OA_StockUnitsID when the edit is committed.
                    e.TagValue = formStockUnits.SelectedID.ToString();
                    e.CellTextBox.Text = this.MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + (object)formStockUnits.SelectedID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout);
                    break;
                case "Register parent account":
                case "Parent account for destination item":
                    // Picks which of the row's two account IDs to preselect from the column being
                    // edited.
                    int num1 = 0;
                    switch (e.ColumnName)
                    {
                        case "Register parent account":
                            num1 = this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                            break;
                        case "Parent account for destination item":
                            num1 = this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsIDTo"].ToString());
                            break;
                    }
                    // The filter offers only accounts not tied to an item or a debitor or
                    // creditor, matching the drop-down list.
                    FormAccounts formAccounts1 = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, num1.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                    if (formAccounts1.ShowDialog() != DialogResult.OK)
                        break;
                    string[] strArray1 = formAccounts1.SelectedIDs.Split(',');
                    if (strArray1.Length < 0)
                        break;
                    // Unlike the cost centre and comment cases, only the current row receives the
                    // chosen account.
                    switch (e.ColumnName)
                    {
                        case "Register parent account":
                            this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = (object)strArray1[0];
                            break;
                        case "Parent account for destination item":
                            this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_AccountsIDTo"] = (object)strArray1[0];
                            break;
                    }
                    e.CellTextBox.Text = this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + strArray1[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                    break;
                case "Cost centre from":
                    // The chosen cost centre ID goes to every selected row, and the cell shows its
                    // name looked up from OA_CostCentre.
                    int num3 = this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                    FormCostCentre formCostCentre1 = new FormCostCentre(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, num3.ToString(), "", "", true, true);
                    if (formCostCentre1.ShowDialog() != DialogResult.OK)
                        break;
                    string[] selectedIds1 = formCostCentre1.SelectedIDs.Split(',');
                    if (selectedIds1.Length < 0)
                        break;
                    int[] selectedRowIndexes1 = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (int index = 0; index < selectedRowIndexes1.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes1[index]]["OA_CostCentreID"] = (object)selectedIds1[0];
                    this.dataTreeGridViewItems.Refresh();
                    e.CellTextBox.Text = this.MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + selectedIds1[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                    this.dataTreeGridViewItems.treeGridView1.Refresh();
                    e.Finish = true;
                    break;
                case "Cost centre to":
                    // Same as the previous case but for the destination column ToOA_CostCentreID.
                    int num4 = this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["ToOA_CostCentreID"].ToString());
                    FormCostCentre formCostCentre2 = new FormCostCentre(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, num4.ToString(), "", "", true, true);
                    if (formCostCentre2.ShowDialog() != DialogResult.OK)
                        break;
                    string[] selectedIds2 = formCostCentre2.SelectedIDs.Split(',');
                    if (selectedIds2.Length < 0)
                        break;
                    int[] selectedRowIndexes2 = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    for (int index = 0; index < selectedRowIndexes2.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes2[index]]["ToOA_CostCentreID"] = (object)selectedIds2[0];
                    this.dataTreeGridViewItems.Refresh();
                    e.CellTextBox.Text = this.MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + selectedIds2[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                    this.dataTreeGridViewItems.treeGridView1.Refresh();
                    e.Finish = true;
                    break;
                case "Comment":
                    // The text of the first chosen comment is written to every selected row; other
                    // selected comments are ignored.
                    FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, "", "", "", true);
                    if (formComments.ShowDialog() != DialogResult.OK)
                        break;
                    string[] selectedIds3 = formComments.SelectedIDs.Split(',');
                    if (selectedIds3.Length < 0)
                        break;
                    int[] selectedRowIndexes3 = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                    string str1 = this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + selectedIds3[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
                    for (int index = 0; index < selectedRowIndexes3.Length; ++index)
                        this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes3[index]]["Comment"] = (object)str1;
                    this.dataTreeGridViewItems.Refresh();
                    this.dataTreeGridViewItems.treeGridView1.Refresh();
                    e.Finish = true;
                    break;
            }
        }

        /// <summary>
        /// Handles the header's source cost-centre box: filling its drop-down, the browse button,
        /// and key presses that resolve typed text.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The user must pick a name from the list rather than enter free text.
                this.oucComboButtonCostCentreFrom.ForceToChooseFromComboList = true;
                e.ComboList.Clear();
                if (!this.MyCostCentre.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonCostCentreFrom.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
                else
                {
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)this.ListForBrows.Rows[index]["Name"].ToString(), (object)this.ListForBrows.Rows[index]["Name"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormCostCentre formCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyOrdersOfTransfers.OA_CostCentreID.ToString(), "", "", true, true);
                if (formCostCentre.ShowDialog() != DialogResult.OK)
                    return;
                // The object's ID is set first and the box then shows the name the object reports
                // for it.
                this.MyOrdersOfTransfers.OA_CostCentreID = formCostCentre.SelectedID;
                this.oucComboButtonCostCentreFrom.textBox1.Text = this.MyOrdersOfTransfers.CostCentreFrom;
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The typed name is resolved through MyCostCentre.Get; success is judged by
                    // ActiveDatabase.IsError rather than by its return value.
                    this.MyCostCentre.Get(this.oucComboButtonCostCentreFrom.textBox1.Text, this.ActiveDatabase, true);
                    if (this.ActiveDatabase.IsError())
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
                    }
                    else
                    {
                        this.MyOrdersOfTransfers.OA_CostCentreID = this.MyCostCentre.ID;
                        this.buttonOK.Focus();
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    this.oucComboButtonCostCentreFrom.textBox1.Text = this.MyOrdersOfTransfers.CostCentreFrom;
                }
                // After any key press the box shows the object's current cost-centre name, so text
                // that did not resolve reverts to the last valid one.
                this.oucComboButtonCostCentreFrom.textBox1.Text = this.MyOrdersOfTransfers.CostCentreFrom;
            }
        }

        /// <summary>
        /// Returns true only when the document has at least one item row and both cost-centre boxes
        /// hold non-blank text; otherwise it alerts the grid or switches to the first tab and
        /// alerts the empty box.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            if (this.MyOrdersOfTransfers.ItemsView.Rows.Count == 0)
            {
                this.dataTreeGridViewItems.AlarmIsReaqired();
                return false;
            }
            if (this.oucComboButtonCostCentreFrom.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 0;
                this.Refresh();
                this.oucComboButtonCostCentreFrom.AlarmIsReaqired(true);
                return false;
            }
            if (!(this.oucComboButtonCostCentreTo.textBox1.Text.Trim() == ""))
                return true;
            this.tabControl1.SelectedIndex = 0;
            this.Refresh();
            this.oucComboButtonCostCentreTo.AlarmIsReaqired(true);
            return false;
        }

        /// <summary>
        /// Runs before a cell edit starts: snapshots the row into RowBeforeUpdate and blocks Unit
        /// and Quantity edits that are not allowed.
        /// </summary>
        private void dataTreeGridViewItems_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            this.RowsCountBeforeUpdate = this.MyOrdersOfTransfers.ItemsView.Rows.Count;
            // The snapshot tables are created lazily with ItemsView's schema and afterwards only
            // emptied, so each holds at most the current edit's row.
            if (this.RowBeforeUpdate == null)
            {
                this.RowBeforeUpdate = this.MyOrdersOfTransfers.ItemsView.Clone();
                this.RowAfterUpdate = this.MyOrdersOfTransfers.ItemsView.Clone();
            }
            else
            {
                this.RowBeforeUpdate.Clear();
                this.RowAfterUpdate.Clear();
            }
            this.RowBeforeUpdate.ImportRow(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]);
            switch (e.ColumnName)
            {
                case "Unit":
                    // A unit cannot be chosen before the row has an item.
                    if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        e.Cancel = true;
                        break;
                    }
                    // Item type 1 is the type toolStripButtonShowItem_Click opens in
                    // FormFixedAssetsUpdate; its unit and quantity are locked and a message
                    // explains why.
                    if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)
                    {
                        this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, this.MyVELVETRO_Tools.TranslateString("Attention!", this.LocRM, "", ""), this.MyVELVETRO_Tools.TranslateString("Fixed asset OrdersOfOrdersOfTransferss operation will be performed by existing total quantity balance on the fixed asset account !", this.LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                        break;
                    }
                    break;
                case "Quantity":
                    if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)
                    {
                        this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, this.MyVELVETRO_Tools.TranslateString("Attention!", this.LocRM, "", ""), this.MyVELVETRO_Tools.TranslateString("Fixed asset OrdersOfOrdersOfTransferss operation will be performed by existing total quantity balance on the fixed asset account !", this.LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                        break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Ignored while Init runs; afterwards pushes the new date into the object, reads back the
        /// document numbers it then holds and moves the delivery-date control's reference date.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            if (this.InitializingFlag)
                return;
            this.MyOrdersOfTransfers.DocumentDate = this.dateTimePickerTransactionDate.Value;
            this.textBoxDocumentNumber.Value = (Decimal)this.MyOrdersOfTransfers.DocumentNumber;
            this.textBoxTransactionDocumentNumber.Text = this.MyOrdersOfTransfers.TransactionDocumentNumber;
            this.oucDeliveryDate.DocumentDate = this.dateTimePickerTransactionDate.Value;
        }

        /// <summary>
        /// Adjusts display only: item and VAT type codes become translated names, Quantity turns
        /// red when ErrorPointer is set, Unit turns red when it differs from the RS item unit.
        /// </summary>
        private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = this.dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];
                switch (this.dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Item type":
                        // int.Parse throws on an empty or null value; the catch below swallows it
                        // and the cell keeps its raw value, as with any failure in this method.
                        int num1 = int.Parse(row["Item type"].ToString());
                        if (num1 < 0 || num1 > 2)
                            break;
                        e.Value = (object)this.ItemTypes[num1];
                        break;
                    case "Quantity":
                        // DBNull and "0" both mean no error; any other ErrorPointer value paints
                        // the quantity red, including while selected.
                        if (DBNull.Value.Equals(this.dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"]))
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                            break;
                        }
                        if (this.dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                            break;
                        }
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                        break;
                    case "Unit":
                        // Only a non-empty RS item unit different from the row's unit turns the
                        // cell red.
                        if (!(row["RS item unit"].ToString() != "") || !(row["Unit"].ToString() != row["RS item unit"].ToString()))
                            break;
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                        break;
                    case "RS item VAT type":
                        if (!(row["RS item VAT type"].ToString() != ""))
                            break;
                        int num2 = this.MyDORVOTRO_Tools.GetIntValue(row["RS item VAT type"].ToString());
                        // Codes outside 0 to 2 are left as stored.
                        if (num2 < 0 || num2 > 2)
                            break;
                        e.Value = (object)this.VATTypesItem[num2];
                        break;
                    case "Item VAT type":
                        int num3 = this.MyDORVOTRO_Tools.GetIntValue(row["Item VAT type"].ToString());
                        if (num3 < 0 || num3 > 2)
                            break;
                        e.Value = (object)this.VATTypesItem[num3];
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the source cost-centre handler for the destination field ToOA_CostCentreID, and
        /// re-syncs the sale price type combo after a pick or a key press.
        /// </summary>
        private void oucComboButtonCostCentreTo_OUCComboButtonChanged(
      object Receiver,
      OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                this.oucComboButtonCostCentreTo.ForceToChooseFromComboList = true;
                e.ComboList.Clear();
                if (!this.MyCostCentre.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonCostCentreTo.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
                else
                {
                    for (int index = 0; index < this.ListForBrows.Rows.Count; ++index)
                        e.ComboList.Rows.Add((object)this.ListForBrows.Rows[index]["Name"].ToString(), (object)this.ListForBrows.Rows[index]["Name"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormCostCentre formCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyOrdersOfTransfers.ToOA_CostCentreID.ToString(), "", "", true, true);
                if (formCostCentre.ShowDialog() != DialogResult.OK)
                    return;
                this.MyOrdersOfTransfers.ToOA_CostCentreID = formCostCentre.SelectedID;
                this.oucComboButtonCostCentreTo.textBox1.Text = this.MyOrdersOfTransfers.CostCentreTo;
                // The price type combo is re-synced with the object after the destination changes.
                this.ShowSalerPticeType();
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    this.MyCostCentre.Get(this.oucComboButtonCostCentreTo.textBox1.Text, this.ActiveDatabase, true);
                    if (this.ActiveDatabase.IsError())
                    {
                        this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
                    }
                    else
                    {
                        this.MyOrdersOfTransfers.ToOA_CostCentreID = this.MyCostCentre.ID;
                        this.buttonOK.Focus();
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    this.oucComboButtonCostCentreTo.textBox1.Text = this.MyOrdersOfTransfers.CostCentreTo;
                }
                this.oucComboButtonCostCentreTo.textBox1.Text = this.MyOrdersOfTransfers.CostCentreTo;
                this.ShowSalerPticeType();
            }
        }

        /// <summary>
        /// Shows the object's OA_SalePriceTypesID in the combo without triggering
        /// comboBoxSalePriceType_SelectedIndexChanged, by clearing FormAlreadyActivated around the
        /// assignment; before Load finishes it does nothing.
        /// </summary>
        private void ShowSalerPticeType()
        {
            if (!this.FormAlreadyActivated)
                return;
            try
            {
                this.FormAlreadyActivated = false;
                this.comboBoxSalePriceType.SelectedValue = (object)this.MyOrdersOfTransfers.OA_SalePriceTypesID;
                this.FormAlreadyActivated = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets through only the characters 0 to 9; every other character, Backspace included, is
        /// discarded.
        /// </summary>
        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
                return;
            e.Handled = true;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.ShowItemBalance_Form();
        }

        /// <summary>
        /// Opens a modeless balance window for every chart-of-accounts account of the current row's
        /// item, at the transaction date and with stock values; with no current row nothing
        /// happens.
        /// </summary>
        private void ShowItemBalance_Form()
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            if (this.dataTreeGridViewItems.CurrentRowIndex == -1)
                return;
            DataTable dtToFill = new DataTable();
            this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " + this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString(), dtToFill, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
            // An item with no account in OA_Accounts gets a message instead of the window.
            if (dtToFill.Rows.Count == 0)
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", "<T>Item</T> [" + this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString() + "] " + this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString() + "\n" + "<T>No account could be found in the chart of accounts for selected item!</T>", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            else
            {
                string str1 = "";
                // Builds a comma-separated list of account numbers, for example "1610,1620".
                foreach (DataRow row in (InternalDataCollectionBase)dtToFill.Rows)
                    str1 += (str1 == "" ? "" : ",") + row[0].ToString();
                FormAccountBalances formAccountBalances = new FormAccountBalances(OAFormShowModeENUM.Show, this.ActiveDatabase, this.MyDORVOTRO_Interface, new DPCCstruct()
                {
                    ShowStockValues = true,
                    Date = this.dateTimePickerTransactionDate.Value
                }, -1, str1, this.MyOrdersOfTransfers.ID, false, true, false, "");
                // The callback can change the current row's register parent account; the window is
                // owned by this form so it stays in front of it.
                formAccountBalances.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(this.GetItemAccountFromBalances);
                formAccountBalances.Owner = (Form)this;
                formAccountBalances.Show();
            }
        }

        /// <summary>
        /// On OK, loads the first chosen account and, when its parent differs from the current
        /// row's OA_AccountsID, stores that parent's ID and number and marks the form dirty; it
        /// uses the grid's current row when the callback arrives.
        /// </summary>
        private void GetItemAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (!e.OKClicked)
                return;
            string[] strArray = e.IDValue.Split(',');
            if (strArray.Length == 0 || !this.MyAccount.Get(this.MyDORVOTRO_Tools.GetIntValue(strArray[0]), this.ActiveDatabase, true) || this.MyAccount.AccountParentID == this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString()))
                return;
            this.MyOrdersOfTransfers.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = (object)this.MyAccount.AccountParentID;
            this.MyOrdersOfTransfers.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = (object)this.MyAccount.ParentAccountNumber;
            this.dataTreeGridViewItems.Refresh();
            this._dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Applies one chosen account to every selected row as its register parent account; the
        /// designer keeps this button hidden.
        /// </summary>
        private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            int num1 = 0;
            string str = "";
            int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
            if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
                return;
            // The dialog preselects the first selected row's account and uses the same account
            // filter as the grid column.
            FormAccounts formAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[0]]["OA_AccountsID"].ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
            if (formAccounts.ShowDialog() != DialogResult.OK)
                return;
            string[] selectedIds = formAccounts.SelectedIDs.Split(',');
            if (selectedIds.Length < 0)
                return;
            num1 = this.MyDORVOTRO_Tools.GetIntValue(selectedIds[0]);
            str = this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + selectedIds[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
            // Only rows whose account actually changes are rewritten, and only then is the form
            // marked dirty.
            for (int index = 0; index < selectedRowIndexes.Length; ++index)
            {
                if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["OA_AccountsID"].ToString()) != num1)
                {
                    this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["OA_AccountsID"] = (object)num1;
                    this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["Register parent account"] = (object)str;
                    this._dirtyTracker.IsDirty = true;
                }
            }
            this.dataTreeGridViewItems.Refresh();
            // Leaves the cursor on the Register parent account column of the current row.
            this.dataTreeGridViewItems.SetCurrentCell(this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index, this.dataTreeGridViewItems.CurrentRowIndex);
        }

        /// <summary>
        /// Opens the current row's item in the edit form for its type (0 item, 1 fixed asset, 2
        /// service); other types, rows without an item or no current row do nothing.
        /// </summary>
        private void toolStripButtonShowItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            int currentRowIndex = this.dataTreeGridViewItems.CurrentRowIndex;
            if (currentRowIndex >= 0)
            {
                int intValue = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[currentRowIndex]["OA_ItemsID"].ToString());
                if (intValue != 0)
                {
                    // The item type is read with the database's current transaction objects passed
                    // along.
                    switch (this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + (object)intValue, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans)))
                    {
                        case 0:
                            if (new FormItemsUpdate(ActionTypeENUM.ActionType_Update, intValue, this.ActiveDatabase, this.MyDORVOTRO_Interface, null).ShowDialog() != DialogResult.OK)
                                return;
                            // After a confirmed edit the row's register parent account is
                            // reloaded, since the item's account may have changed.
                            this.SetItemProperties(currentRowIndex, intValue);
                            return;
                        case 1:
                            if (new FormFixedAssetsUpdate(1, intValue, this.ActiveDatabase, this.MyDORVOTRO_Interface, null).ShowDialog() != DialogResult.OK)
                                return;
                            this.SetItemProperties(currentRowIndex, intValue);
                            return;
                        case 2:
                            if (new FormServiceUpdate(ActionTypeENUM.ActionType_Update, intValue, this.ActiveDatabase, this.MyDORVOTRO_Interface, null).ShowDialog() != DialogResult.OK)
                                return;
                            this.SetItemProperties(currentRowIndex, intValue);
                            return;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the Register parent account column of one grid row from the account linked to
        /// the item through OA_Items.OA_AccountsID.
        /// </summary>
        private void SetItemProperties(int SelRowIndex, int ItemID)
        {
            this.dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = (object)this.MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID] WHERE [OA_Items].[OA_ItemsID]=" + (object)ItemID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout);
            this.dataTreeGridViewItems.Refresh();
        }

        /// <summary>
        /// Destination-side twin of toolStripButtonSetAccount_Click: writes OA_AccountsIDTo and its
        /// number to every selected row, first making the column visible. The designer keeps this
        /// button hidden.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (!this.dataTreeGridViewItems.treeGridView1.Columns["Parent account for destination item"].Visible)
                this.dataTreeGridViewItems.treeGridView1.Columns["Parent account for destination item"].Visible = true;
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            int num1 = 0;
            string str = "";
            int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
            if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
                return;
            FormAccounts formAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[0]]["OA_AccountsIDTo"].ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
            if (formAccounts.ShowDialog() != DialogResult.OK)
                return;
            string[] selectedIds = formAccounts.SelectedIDs.Split(',');
            if (selectedIds.Length < 0)
                return;
            num1 = this.MyDORVOTRO_Tools.GetIntValue(selectedIds[0]);
            str = this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + selectedIds[0], this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout);
            for (int index = 0; index < selectedRowIndexes.Length; ++index)
            {
                if (this.MyDORVOTRO_Tools.GetIntValue(this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["OA_AccountsIDTo"].ToString()) != num1)
                {
                    this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["OA_AccountsIDTo"] = (object)num1;
                    this.MyOrdersOfTransfers.ItemsView.Rows[selectedRowIndexes[index]]["Parent account for destination item"] = (object)str;
                    this._dirtyTracker.IsDirty = true;
                }
            }
            this.dataTreeGridViewItems.Refresh();
            this.dataTreeGridViewItems.SetCurrentCell(this.dataTreeGridViewItems.treeGridView1.Columns["Parent account for destination item"].Index, this.dataTreeGridViewItems.CurrentRowIndex);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.ShowAllItemBalance_Form();
        }

        /// <summary>
        /// Opens the item balances of the header's source cost centre at the transaction date,
        /// without zero results, modally; the callback adds chosen items as new rows.
        /// </summary>
        private void ShowAllItemBalance_Form()
        {
            this.dataTreeGridViewItems.CloseAllVELVETRO();
            DPCCstruct DPCC = new DPCCstruct()
            {
                ShowStockValues = true,
                ShowZeroResults = false,
                Date = this.dateTimePickerTransactionDate.Value,
                CostCentreIDs = this.MyOrdersOfTransfers.OA_CostCentreID.ToString()
            };
            FormItemsBalances FormItemsBalances = new FormItemsBalances(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, DPCC, "", "", "[Item type]", true, false, false);
            FormItemsBalances.GetItemsBalancesItemsID += new GetItemsBalancesItemsIDEventHandler(this.GettingItemsBalancesItemsID);
            FormItemsBalances.ShowDialog();
        }

        /// <summary>
        /// On OK, appends one row per chosen item found in e.ItemsBalances, with its item ID, stock
        /// unit and the balance's Stock as quantity; IDs not found there are skipped.
        /// </summary>
        private void GettingItemsBalancesItemsID(object sender, GetItemsBalancesItemsIDEventArgs e)
        {
            if (!e.OKClicked)
                return;
            string[] strArray = e.IDValues.Split(',');
            for (int index = 0; index < strArray.Length; ++index)
            {
                int rowIndex = this.MyDORVOTRO_Tools.FindInDataTable(e.ItemsBalances, "OA_ItemsID", strArray[index], 0);
                if (rowIndex != -1)
                {
                    // The row is added to ItemsView before its fields are set.
                    DataRow row = this.MyOrdersOfTransfers.ItemsView.NewRow();
                    this.MyOrdersOfTransfers.ItemsView.Rows.Add(row);
                    row["OA_ItemsID"] = (object)this.MyDORVOTRO_Tools.GetIntValue(e.ItemsBalances.Rows[rowIndex]["OA_ItemsID"].ToString());
                    row["OA_StockUnitsID"] = (object)this.MyDORVOTRO_Tools.GetDoubleValue(e.ItemsBalances.Rows[rowIndex]["OA_StockUnitsID"].ToString(), 8);
                    // The whole stock balance becomes the quantity, so a balance of 12.5 creates a
                    // row with quantity 12.5.
                    row["Quantity"] = (object)this.MyDORVOTRO_Tools.GetDoubleValue(e.ItemsBalances.Rows[rowIndex]["Stock"].ToString(), 8);
                }
            }
            this.dataTreeGridViewItems.Refresh();
            // The form is marked dirty even when no row was added.
            this._dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Fills the VAT type cell's drop-down with "0 - ", "1 - " and "2 - " followed by the
        /// translated names; dataTreeGridViewItems_BeforeStartUpdate stores the leading digit.
        /// </summary>
        private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "RS item VAT type":
                    e.CellComboBox.Items.Clear();
                    e.CellComboBox.Items.Add((object)("0 - " + this.VATTypesItem[0]));
                    e.CellComboBox.Items.Add((object)("1 - " + this.VATTypesItem[1]));
                    e.CellComboBox.Items.Add((object)("2 - " + this.VATTypesItem[2]));
                    break;
            }
        }

        /// <summary>
        /// Copies the current number, date and comment into the object's TransactionLinks before
        /// opening the modeless links window, whose callback merges its dirty flag into this
        /// form's.
        /// </summary>
        private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
        {
            this.MyOrdersOfTransfers.TransactionLinks.TransactionDocumentNumber = this.textBoxDocumentNumber.Value.ToString();
            this.MyOrdersOfTransfers.TransactionLinks.TransactionDate = this.dateTimePickerTransactionDate.Value;
            this.MyOrdersOfTransfers.TransactionLinks.TransactionComment = this.oucComboButtonComment.textBox1.Text;
            FormTransactionLinks formTransactionLinks = new FormTransactionLinks(this.MyOrdersOfTransfers.TransactionLinks, this.ActiveDatabase, this.MyDORVOTRO_Interface);
            formTransactionLinks.GetTransactionLinks += new GetTransactionLinksEventHandler(this.TransactionLinksEventHandler);
            formTransactionLinks.Show();
        }

        /// <summary>
        /// Adds the links window's dirty flag to this form's own.
        /// </summary>
        private void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
        {
            this._dirtyTracker.IsDirty = this._dirtyTracker.IsDirty || e.IsDirty;
            // Brings this form back to the front once the links window reports back.
            this.Activate();
        }

        /// <summary>
        /// After Load, stores a newly chosen sale price type in the object and shows any errors
        /// recorded while applying it; reselecting the same type does nothing.
        /// </summary>
        private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.FormAlreadyActivated || this.MyOrdersOfTransfers.OA_SalePriceTypesID == this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxSalePriceType.SelectedValue.ToString()))
                return;
            this.MyOrdersOfTransfers.OA_SalePriceTypesID = this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxSalePriceType.SelectedValue.ToString());
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true);
        }

        /// <summary>
        /// Skipped before Load finishes, when the value is unchanged, and for an entry of the
        /// designer's list (kept when FillStatus finds no status rows or fails), which has no
        /// status ID.
        /// </summary>
        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.FormAlreadyActivated || this.comboBoxStatus.SelectedValue == null || this.MyOrdersOfTransfers.OA_StatusID == this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString()))
                return;
            // The blank first entry added by FillStatus carries 0, so choosing it sets OA_StatusID
            // to 0.
            this.MyOrdersOfTransfers.OA_StatusID = this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString());
            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true);
        }

        /// <summary>
        /// Releases tables and helper objects once the form is closed; the business object is
        /// disposed only when this form created it, and a full garbage collection runs only when
        /// EnableLaunchGCC is "1".
        /// </summary>
        private void FormOrdersOfTransfersUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ListForBrows = (DataTable)null;
            this.RowBeforeUpdate = (DataTable)null;
            this.RowAfterUpdate = (DataTable)null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            if (!this.BOOrdersOfTransfersIsExternal)
                this.MyOrdersOfTransfers.Dispose();
            this.MyComments.Dispose();
            this.MyDebitorCreditor.Dispose();
            this.MyItem.Dispose();
            this.MyAccount.Dispose();
            this.MyCostCentre.Dispose();
            this.MyAccountBalances.Dispose();
            this.MyJaldaDorTools.Dispose();
            this.MySalePriceTypes.Dispose();
            this.MyStatus.Dispose();
            this.dataTreeGridViewItems.Dispose();
            if (!(this.ActiveDatabase.EnableLaunchGCC == "1"))
                return;
            GC.Collect();
        }

        /// <summary>
        /// Keeps the object's TransactionDocumentNumber in step with every change, including values
        /// set by Init, the date handler and the renumbering in buttonOK_Click.
        /// </summary>
        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            this.MyOrdersOfTransfers.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
        }

        /// <summary>
        /// Designer disposal: releases the components container, which holds the tooltip, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The numeric document number box is hidden, spans the
        /// full int range (the Decimal built from bits with the sign word set is int.MinValue) and
        /// starts at 1. KeyPreview lets FormOrdersOfTransfersUpdate_KeyDown see keys first. The
        /// status combo's five fixed entries are replaced when FillStatus succeeds, and the
        /// set-account buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormOrdersOfTransfersUpdate));
            this.toolTip1 = new ToolTip(this.components);
            this.buttonRelatedDependindTransactions = new Button();
            this.comboBoxSalePriceType = new ComboBox();
            this.comboBoxStatus = new ComboBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.oucComboButtonCostCentreTo = new OUCComboButton();
            this.label3 = new Label();
            this.oucComboButtonCostCentreFrom = new OUCComboButton();
            this.label20 = new Label();
            this.label15 = new Label();
            this.textBoxDocumentNumber = new NumericUpDown();
            this.label13 = new Label();
            this.groupBox1 = new GroupBox();
            this.textBoxAmount = new TextBox();
            this.label14 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonAddNewItem = new ToolStripButton();
            this.toolStripButtonUpdateItem = new ToolStripButton();
            this.toolStripButtonDeleteItem = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonShowItem = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonSetAccount = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.dataTreeGridViewItems = new DataTreeGridView();
            this.buttonClose = new Button();
            this.buttonOK = new Button();
            this.label2 = new Label();
            this.dateTimePickerTransactionDate = new DateTimePicker();
            this.labelWarning = new Label();
            this.oucComboButtonComment = new OUCComboButton();
            this.textBoxTransactionDocumentNumber = new TextBox();
            this.oucDeliveryDate = new OUCDueDate();
            this.label5 = new Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.textBoxDocumentNumber.BeginInit();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            this.buttonRelatedDependindTransactions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonRelatedDependindTransactions.FlatStyle = FlatStyle.Flat;
            this.buttonRelatedDependindTransactions.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonRelatedDependindTransactions.Image = (Image)Resources.Link;
            this.buttonRelatedDependindTransactions.Location = new Point(10, 507);
            this.buttonRelatedDependindTransactions.Name = "buttonRelatedDependindTransactions";
            this.buttonRelatedDependindTransactions.Size = new Size(30, 26);
            this.buttonRelatedDependindTransactions.TabIndex = 126;
            this.toolTip1.SetToolTip((Control)this.buttonRelatedDependindTransactions, "Related/Depending transactions  (Alt + L)");
            this.buttonRelatedDependindTransactions.UseVisualStyleBackColor = true;
            this.buttonRelatedDependindTransactions.Click += new EventHandler(this.buttonRelatedDependindTransactions_Click);
            this.comboBoxSalePriceType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxSalePriceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSalePriceType.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.comboBoxSalePriceType.FormattingEnabled = true;
            this.comboBoxSalePriceType.Location = new Point(388, 16);
            this.comboBoxSalePriceType.Name = "comboBoxSalePriceType";
            this.comboBoxSalePriceType.Size = new Size(206, 24);
            this.comboBoxSalePriceType.TabIndex = 100;
            this.toolTip1.SetToolTip((Control)this.comboBoxSalePriceType, "Items sale price type");
            this.comboBoxSalePriceType.SelectedIndexChanged += new EventHandler(this.comboBoxSalePriceType_SelectedIndexChanged);
            this.comboBoxStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStatus.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Items.AddRange(new object[5]
            {
        (object) "",
        (object) "მომზადება",
        (object) "დადასტურებული",
        (object) "დასრულებული",
        (object) "უარყოფილი"
            });
            this.comboBoxStatus.Location = new Point(679, 2);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new Size(147, 24);
            this.comboBoxStatus.TabIndex = 2;
            this.toolTip1.SetToolTip((Control)this.comboBoxStatus, "Status");
            this.comboBoxStatus.SelectedIndexChanged += new EventHandler(this.comboBoxStatus_SelectedIndexChanged);
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add((Control)this.tabPage1);
            this.tabControl1.Location = new Point(6, 28);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(823, 133);
            this.tabControl1.TabIndex = 3;
            this.tabPage1.Controls.Add((Control)this.oucDeliveryDate);
            this.tabPage1.Controls.Add((Control)this.label5);
            this.tabPage1.Controls.Add((Control)this.oucComboButtonCostCentreTo);
            this.tabPage1.Controls.Add((Control)this.label3);
            this.tabPage1.Controls.Add((Control)this.oucComboButtonCostCentreFrom);
            this.tabPage1.Controls.Add((Control)this.label20);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(815, 107);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.oucComboButtonCostCentreTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.oucComboButtonCostCentreTo.BackColor = Color.White;
            this.oucComboButtonCostCentreTo.BorderStyle = BorderStyle.FixedSingle;
            this.oucComboButtonCostCentreTo.Location = new Point(242, 35);
            this.oucComboButtonCostCentreTo.Margin = new Padding(0);
            this.oucComboButtonCostCentreTo.Multiline = false;
            this.oucComboButtonCostCentreTo.Name = "oucComboButtonCostCentreTo";
            this.oucComboButtonCostCentreTo.Size = new Size(569, 23);
            this.oucComboButtonCostCentreTo.TabIndex = 1;
            this.oucComboButtonCostCentreTo.Tag = "";
            this.oucComboButtonCostCentreTo.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButtonCostCentreTo_OUCComboButtonChanged);
            this.label3.Location = new Point(5, 35);
            this.label3.Name = "label3";
            this.label3.Size = new Size(231, 23);
            this.label3.TabIndex = 80;
            this.label3.Text = "Cost centre to";
            this.label3.TextAlign = ContentAlignment.TopRight;
            this.oucComboButtonCostCentreFrom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.oucComboButtonCostCentreFrom.BackColor = Color.White;
            this.oucComboButtonCostCentreFrom.BorderStyle = BorderStyle.FixedSingle;
            this.oucComboButtonCostCentreFrom.Location = new Point(242, 6);
            this.oucComboButtonCostCentreFrom.Margin = new Padding(0);
            this.oucComboButtonCostCentreFrom.Multiline = false;
            this.oucComboButtonCostCentreFrom.Name = "oucComboButtonCostCentreFrom";
            this.oucComboButtonCostCentreFrom.Size = new Size(569, 23);
            this.oucComboButtonCostCentreFrom.TabIndex = 0;
            this.oucComboButtonCostCentreFrom.Tag = "";
            this.oucComboButtonCostCentreFrom.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged);
            this.label20.Location = new Point(5, 6);
            this.label20.Name = "label20";
            this.label20.Size = new Size(231, 23);
            this.label20.TabIndex = 78;
            this.label20.Text = "Cost centre from";
            this.label20.TextAlign = ContentAlignment.TopRight;
            this.label15.Location = new Point(19, 164);
            this.label15.Name = "label15";
            this.label15.Size = new Size(159, 23);
            this.label15.TabIndex = 101;
            this.label15.Text = "Comment";
            this.label15.TextAlign = ContentAlignment.TopRight;
            this.textBoxDocumentNumber.Location = new Point(679, 5);
            NumericUpDown numericUpDown1 = this.textBoxDocumentNumber;
            int[] bits1 = new int[4];
            bits1[0] = int.MaxValue;
            Decimal num1 = new Decimal(bits1);
            numericUpDown1.Maximum = num1;
            NumericUpDown numericUpDown2 = this.textBoxDocumentNumber;
            int[] bits2 = new int[4];
            bits2[0] = int.MinValue;
            bits2[3] = int.MinValue;
            Decimal num2 = new Decimal(bits2);
            numericUpDown2.Minimum = num2;
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new Size(41, 20);
            this.textBoxDocumentNumber.TabIndex = 1;
            NumericUpDown numericUpDown3 = this.textBoxDocumentNumber;
            int[] bits3 = new int[4];
            bits3[0] = 1;
            numericUpDown3.Value = new Decimal(bits3);
            this.textBoxDocumentNumber.Visible = false;
            this.textBoxDocumentNumber.KeyPress += new KeyPressEventHandler(this.textBoxDocumentNumber_KeyPress);
            this.label13.Location = new Point(345, 3);
            this.label13.Name = "label13";
            this.label13.Size = new Size(136, 23);
            this.label13.TabIndex = 100;
            this.label13.Text = "Document number";
            this.label13.TextAlign = ContentAlignment.MiddleRight;
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add((Control)this.comboBoxSalePriceType);
            this.groupBox1.Controls.Add((Control)this.textBoxAmount);
            this.groupBox1.Controls.Add((Control)this.label14);
            this.groupBox1.Controls.Add((Control)this.toolStrip1);
            this.groupBox1.Controls.Add((Control)this.dataTreeGridViewItems);
            this.groupBox1.Location = new Point(6, 191);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(823, 317);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Items";
            this.textBoxAmount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.textBoxAmount.Location = new Point(683, 17);
            this.textBoxAmount.MaxLength = 255;
            this.textBoxAmount.Multiline = true;
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.ReadOnly = true;
            this.textBoxAmount.Size = new Size(134, 23);
            this.textBoxAmount.TabIndex = 101;
            this.textBoxAmount.TabStop = false;
            this.textBoxAmount.TextAlign = HorizontalAlignment.Right;
            this.label14.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label14.Location = new Point(600, 17);
            this.label14.Name = "label14";
            this.label14.Size = new Size(80, 23);
            this.label14.TabIndex = 102;
            this.label14.Text = "Amount";
            this.label14.TextAlign = ContentAlignment.MiddleRight;
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[11]
            {
        (ToolStripItem) this.toolStripButtonAddNewItem,
        (ToolStripItem) this.toolStripButtonUpdateItem,
        (ToolStripItem) this.toolStripButtonDeleteItem,
        (ToolStripItem) this.toolStripSeparator1,
        (ToolStripItem) this.toolStripButtonShowItem,
        (ToolStripItem) this.toolStripSeparator3,
        (ToolStripItem) this.toolStripButton1,
        (ToolStripItem) this.toolStripButton3,
        (ToolStripItem) this.toolStripSeparator2,
        (ToolStripItem) this.toolStripButtonSetAccount,
        (ToolStripItem) this.toolStripButton2
            });
            this.toolStrip1.Location = new Point(5, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(159, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            this.toolStripButtonAddNewItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewItem.Image = (Image)Resources.New;
            this.toolStripButtonAddNewItem.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddNewItem.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Size = new Size(23, 22);
            this.toolStripButtonAddNewItem.Text = "Add record - Ins";
            this.toolStripButtonAddNewItem.Click += new EventHandler(this.toolStripButtonAddNewItem_Click);
            this.toolStripButtonUpdateItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateItem.Image = (Image)Resources.Open;
            this.toolStripButtonUpdateItem.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonUpdateItem.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Size = new Size(23, 22);
            this.toolStripButtonUpdateItem.Text = "Update - F2";
            this.toolStripButtonUpdateItem.Click += new EventHandler(this.toolStripButtonUpdateItem_Click);
            this.toolStripButtonDeleteItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteItem.Image = (Image)Resources.x_transp;
            this.toolStripButtonDeleteItem.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteItem.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Size = new Size(23, 22);
            this.toolStripButtonDeleteItem.Text = "Delete record - Del";
            this.toolStripButtonDeleteItem.Click += new EventHandler(this.toolStripButtonDeleteItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            this.toolStripButtonShowItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowItem.Image = (Image)Resources.ItemAndService;
            this.toolStripButtonShowItem.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonShowItem.Name = "toolStripButtonShowItem";
            this.toolStripButtonShowItem.Size = new Size(23, 22);
            this.toolStripButtonShowItem.Text = "Item - Alt+I";
            this.toolStripButtonShowItem.Click += new EventHandler(this.toolStripButtonShowItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = (Image)Resources.AccountAllBalances;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "Item accounts balances - Alt+Q";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = (Image)Resources.ItemsBalances;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(23, 22);
            this.toolStripButton3.Text = "Import from items balances - Alt+A";
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            this.toolStripButtonSetAccount.BackColor = Color.Transparent;
            this.toolStripButtonSetAccount.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSetAccount.Image = (Image)Resources.ChartOfAccounts;
            this.toolStripButtonSetAccount.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSetAccount.Name = "toolStripButtonSetAccount";
            this.toolStripButtonSetAccount.Size = new Size(23, 22);
            this.toolStripButtonSetAccount.Text = "Set register parent account to selected records";
            this.toolStripButtonSetAccount.Visible = false;
            this.toolStripButtonSetAccount.Click += new EventHandler(this.toolStripButtonSetAccount_Click);
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = (Image)componentResourceManager.GetObject("toolStripButton2.Image");
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(23, 22);
            this.toolStripButton2.Tag = (object)"";
            this.toolStripButton2.ToolTipText = "<T>Set parent account for destination item</T>\r\n<T>Used it to OrdersOfTransfers the same item opened under various parent accounts.</T>";
            this.toolStripButton2.Visible = false;
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            this.dataTreeGridViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataTreeGridViewItems.BackColor = Color.Transparent;
            this.dataTreeGridViewItems.BorderStyle = BorderStyle.FixedSingle;
            this.dataTreeGridViewItems.CurrentColumnIndex = -1;
            this.dataTreeGridViewItems.CurrentRowIndex = -1;
            this.dataTreeGridViewItems.Cursor = Cursors.Default;
            this.dataTreeGridViewItems.Location = new Point(5, 44);
            this.dataTreeGridViewItems.Margin = new Padding(0);
            this.dataTreeGridViewItems.Name = "dataTreeGridViewItems";
            this.dataTreeGridViewItems.OUCSetChartXML = (EventHandler)null;
            this.dataTreeGridViewItems.Size = new Size(815, 269);
            this.dataTreeGridViewItems.TabIndex = 0;
            this.dataTreeGridViewItems.BeforeUpdate += new BeforeUpdateEventHandler(this.dataTreeGridViewItems_BeforeUpdate);
            this.dataTreeGridViewItems.BeforeStartUpdate += new BeforeStartUpdateEventHandler(this.dataTreeGridViewItems_BeforeStartUpdate);
            this.dataTreeGridViewItems.ComboBoxButtonClick += new ComboBoxButtonEventHandler(this.dataTreeGridViewItems_ComboBoxButtonClick);
            this.dataTreeGridViewItems.ComboButtonButtonClick += new ComboButtonButtonEventHandler(this.dataTreeGridViewItems_ComboButtonButtonClick);
            this.dataTreeGridViewItems.ComboButtonListNeeded += new ComboButtonListNeededEventHandler(this.dataTreeGridViewItems_ComboButtonListNeeded);
            this.dataTreeGridViewItems.AfterUpdate += new AfterUpdateEventHandler(this.dataTreeGridViewItems_AfterUpdate);
            this.dataTreeGridViewItems.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataTreeGridViewItems_CellFormatting);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new Point(746, 509);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(83, 27);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(655, 509);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 27);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.label2.Location = new Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(175, 23);
            this.label2.TabIndex = 98;
            this.label2.Text = "Transaction date";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.dateTimePickerTransactionDate.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new Point(184, 3);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new Size(155, 23);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            this.dateTimePickerTransactionDate.ValueChanged += new EventHandler(this.dateTimePickerTransactionDate_ValueChanged);
            this.labelWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelWarning.ForeColor = Color.FromArgb(192, 0, 0);
            this.labelWarning.Location = new Point(46, 507);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new Size(606, 27);
            this.labelWarning.TabIndex = 102;
            this.oucComboButtonComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.oucComboButtonComment.BackColor = Color.White;
            this.oucComboButtonComment.BorderStyle = BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new Point(184, 164);
            this.oucComboButtonComment.Margin = new Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new Size(641, 23);
            this.oucComboButtonComment.TabIndex = 4;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            this.textBoxTransactionDocumentNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxTransactionDocumentNumber.Location = new Point(488, 5);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new Size(185, 20);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            this.textBoxTransactionDocumentNumber.TextChanged += new EventHandler(this.textBoxTransactionDocumentNumber_TextChanged);
            this.oucDeliveryDate.BackColor = Color.Transparent;
            this.oucDeliveryDate.CustomDateFormat = "";
            this.oucDeliveryDate.DocumentDate = new DateTime(0L);
            this.oucDeliveryDate.DueDate = new DateTime(2021, 4, 28, 12, 42, 40, 306);
            this.oucDeliveryDate.Location = new Point(242, 69);
            this.oucDeliveryDate.Name = "oucDeliveryDate";
            this.oucDeliveryDate.Size = new Size(564, 24);
            this.oucDeliveryDate.TabIndex = 2;
            this.label5.Location = new Point(5, 69);
            this.label5.Name = "label5";
            this.label5.Size = new Size(231, 23);
            this.label5.TabIndex = 89;
            this.label5.Text = "Delivery date";
            this.label5.TextAlign = ContentAlignment.TopRight;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(832, 537);
            this.Controls.Add((Control)this.textBoxTransactionDocumentNumber);
            this.Controls.Add((Control)this.comboBoxStatus);
            this.Controls.Add((Control)this.buttonRelatedDependindTransactions);
            this.Controls.Add((Control)this.tabControl1);
            this.Controls.Add((Control)this.labelWarning);
            this.Controls.Add((Control)this.oucComboButtonComment);
            this.Controls.Add((Control)this.label15);
            this.Controls.Add((Control)this.textBoxDocumentNumber);
            this.Controls.Add((Control)this.label13);
            this.Controls.Add((Control)this.groupBox1);
            this.Controls.Add((Control)this.buttonClose);
            this.Controls.Add((Control)this.buttonOK);
            this.Controls.Add((Control)this.label2);
            this.Controls.Add((Control)this.dateTimePickerTransactionDate);
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MinimumSize = new Size(848, 575);
            this.Name = "FormOrdersOfTransfersUpdate";
            this.Text = "Orders of transfers operation update";
            this.FormClosing += new FormClosingEventHandler(this.FormOrdersOfTransfersUpdate_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormOrdersOfTransfersUpdate_FormClosed);
            this.Load += new EventHandler(this.FormOrdersOfTransfersUpdate_Load);
            this.KeyDown += new KeyEventHandler(this.FormOrdersOfTransfersUpdate_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.textBoxDocumentNumber.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
