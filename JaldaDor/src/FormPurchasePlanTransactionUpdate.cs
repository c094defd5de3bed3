using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Dialog for one purchase plan transaction and its CPV entry lines. It works either on an
    /// object it loads itself or on one supplied by the caller.
    /// </summary>
    public class FormPurchasePlanTransactionUpdate : Form
    {
        /// <summary>
        /// Record ID given by the caller. With Insert, 0 means a blank new record and a non-zero
        /// value names the record to duplicate. With Update it names the record to open. After a
        /// successful save it holds the ID of the saved record.
        /// </summary>
        public int ID;
        /// <summary>
        /// Compared with ActionTypeENUM values in Init, SetPosition and the caption logic. When the
        /// caller supplies the business object, Init replaces this value with the object's own
        /// action. It is passed back unchanged in the event raised on save.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Stays null until Load assigns it. Only its BaseName is read, in the error message shown
        /// when Update fails.
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Entry to focus when an existing transaction opens. 0 means none.
        /// </summary>
        private int OA_ManagerialEntriesIDForSetCursor = 0;

        /// <summary>
        /// Helper for LIKE escaping, value parsing, progeny lookups and searching the grid table.
        /// It is disposed in FormClosed.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Shared database context. It supplies both connection kinds, their current transactions,
        /// timeouts, the combo list size and the error list that the handlers check through
        /// ErrorsCount and IsError.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Browser forms for CPV groups and cost units. A new one is created on every browser
        /// button click, and only SelectedIDs is read after it closes with OK.
        /// </summary>
        private FormItemGroup MyFormItemGroup;
        private FormCostUnit MyFormCostUnit;
        /// <summary>
        /// UI helper for settings, translation, messages and required-field marks. It is disposed
        /// in FormClosed, so no handler that uses it may run after that.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Created in Load. buttonOK_Click and FormClosing both read IsDirty, so neither may run
        /// before Load.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// The business object being edited. Header handlers write into it directly, and the grid
        /// is bound to its EntriesView, so grid edits change the object's rows before any save.
        /// </summary>
        private PurchasePlanTransaction MyPurchasePlanTransaction = new PurchasePlanTransaction();
        /// <summary>
        /// Lookup objects used to fill combo lists and to turn typed names into IDs. The
        /// transaction stores only the IDs. MyPurchasePlan and MyBudget are also loaded by ID
        /// before their report opens.
        /// </summary>
        private PurchasePlan MyPurchasePlan = new PurchasePlan();
        private Budget MyBudget = new Budget();
        private Comments MyComments = new Comments();
        private ItemGroup MyItemGroup = new ItemGroup();
        private CostUnit MyCostUnit = new CostUnit();
        private CostCentre MyCostCentre = new CostCentre();

        /// <summary>
        /// Scratch table shared by every ListFillData call. Each handler fills it by ref and copies
        /// its rows into the combo list at once, so its contents are valid only inside that
        /// handler.
        /// </summary>
        private System.Data.DataTable ListForBrows = new DataTable();

        private bool isDBCompactEdition = false;
        private SqlConnection DBConnection = null;
        private SqlCeConnection DBCeConnection = null;

        /// <summary>
        /// Host interface passed to every settings, translation and message call and to each
        /// browser form opened from here.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// True while Init fills the controls. Change handlers that check it ignore events raised
        /// by that filling.
        /// </summary>
        private bool InitializingFlag = true;
        /// <summary>
        /// Read from the CurrentSettings/DateFormat setting in Init. It is applied to both date
        /// pickers.
        /// </summary>
        private string TransactionDateFormat;

        private string NominalFormat;

        /// <summary>
        /// Set in Load and cleared in FormClosing. DelayAction works only while it is true.
        /// </summary>
        private bool FormAlreadyActivated = false;
        /// <summary>
        /// True when the caller passed the business object. The form then neither loads nor
        /// disposes it.
        /// </summary>
        private bool BOPurchasePlanTransactionIsExternal = false;
        /// <summary>
        /// Chosen by the caller for new records. Replaced by the loaded object's type for Open and
        /// Duplicate.
        /// </summary>
        private int PurchasePlanTransactionType = 0;

        /* Змінні для визначення прав редагування */
        private int RowsCountBeforeUpdate;
        /* Змінні для виконання цілісної алгоритмічної перевірки при модифікації формнки:
         * RowBeforeUpdate - [OUT] запис, який передуває перевірці на достовірність та при необхідності редагуванню під час події BeforeUpdate
         * RowAfterUpdate - [IN] запис, отриманий від датагріда після події BeforeUpdate */
        private System.Data.DataTable RowBeforeUpdate;
        private System.Data.DataTable RowAfterUpdate;

        /// <summary>
        /// Raised by buttonOK_Click only after a successful save. Closing by Cancel, Escape or the
        /// window box does not raise it.
        /// </summary>
        public event GetPurchasePlanTransactionUpdateIDEventHandler GetPurchasePlanTransactionUpdateID;

        /// <summary>
        /// Standard raise pattern: with no subscriber attached, the call does nothing.
        /// </summary>
        protected virtual void OnGetPurchasePlanTransactionUpdateID(GetPurchasePlanTransactionUpdateIDEventArgs e)
        {
            if (GetPurchasePlanTransactionUpdateID != null)
            {
                GetPurchasePlanTransactionUpdateID(this, e);
            }
        }

        /*
         * Конструктор для форми-дочірньої.
         */
        public FormPurchasePlanTransactionUpdate(int pUpdateAction,
                                                 int pID,
                                                 DataBase pActiveDatabase,
                                                 DORVOTRO_Interface pDORVOTRO_Interface,
                                                 PurchasePlanTransaction pPurchasePlanTransaction = null,
                                                 int pOA_ManagerialEntriesIDForSetCursor = 0,
                                                 int pPurchasePlanTransactionType = 0)
        {
            // Only the connection matching the database edition is kept. The other stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            // For a caller-supplied object this value is provisional, because Init replaces it
            // with the object's UpdateAction.
            UpdateAction = pUpdateAction;
            // The meaning of ID depends on the action. With Insert, 0 creates and non-zero
            // duplicates. With Update it is the record to open.
            ID = pID;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Read only by SetPosition, which Load calls. SetPosition returns at once for inserts,
            // so this matters only when an existing record opens.
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;

            // A supplied object changes three things. Init does not load it, Load marks the form
            // dirty at once, and FormClosed leaves it undisposed.
            if (pPurchasePlanTransaction != null)
            {
                BOPurchasePlanTransactionIsExternal = true;
                MyPurchasePlanTransaction = pPurchasePlanTransaction;
            }

            // Init keeps this value for a supplied object and replaces it only when it loads or
            // duplicates a record itself. buttonOK_Click writes it back into the object, so for a
            // supplied object the caller's type, not the object's own, is what gets saved.
            PurchasePlanTransactionType = pPurchasePlanTransactionType;

            // The controls must exist before Init fills them, so this call has to come before
            // Init.
            InitializeComponent();

            // The form has no owner while its constructor runs, so this leaves ShowInTaskbar true.
            ShowInTaskbar = false;
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            // Не можна переносити в Load. В Load воно таке не працює. Завдяки такому підходу відбувається додавання подій у WndProc(види +/-)
            try
            {
                // Exceptions from Init are only logged to ActiveDatabase. The Load handler reports
                // them when ErrorsCount is above zero. A false return from Init is not reported,
                // and the controls after the failing step stay unfilled.
                Init();
            }
            catch (Exception e)
            {
                // Records the full exception text under this form's name. Load shows it when the
                // form is displayed, because no window exists yet to show a message in.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        /*
         * Метод для ініціалізації форми.
         */
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            /* Props settings */
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface);
            // CustomFormat is used only when Format is Custom, so both are set.
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            dateTimePickerDocumentDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerDocumentDate.CustomFormat = TransactionDateFormat;

            // Default sections are positive;negative;zero. Example: 1234.5 gives "1234.50", -2
            // gives "-2.00", and 0 gives an empty string.
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface);

            if (!BOPurchasePlanTransactionIsExternal)
            {
                // Actions other than Insert and Update fall through, leaving the object as it was
                // constructed.
                switch (UpdateAction)
                {
                    // Insert covers both a blank new record and a copy of an existing one.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        // On Save, ID 0 creates a new record of the requested type. A non-zero ID
                        // duplicates that record and takes its type from the copy.
                        if (ID == 0)
                        {
                            if (!MyPurchasePlanTransaction.AddNew(ActiveDatabase, PurchasePlanTransactionType))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!MyPurchasePlanTransaction.Duplicate(ActiveDatabase, ID))
                            {
                                return false;
                            }
                            // Captions, the CPV columns and the grid layout key all depend on this
                            // type, so it must be updated before they are set.
                            PurchasePlanTransactionType = MyPurchasePlanTransaction.PurchasePlanTransactionType;
                        }
                        break;

                    // Opening an existing record loads it by ID and takes its type from the loaded
                    // object, the same way a duplicate does.
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyPurchasePlanTransaction.Get(ID, ActiveDatabase))
                        {
                            return false;
                        }
                        PurchasePlanTransactionType = MyPurchasePlanTransaction.PurchasePlanTransactionType;
                        break;
                }
            }
            else
            {
                // An externally supplied object brings its own action, so the constructor's
                // pUpdateAction is replaced here. The Save/Open branch above is skipped, so the
                // object is neither loaded nor duplicated.
                UpdateAction = MyPurchasePlanTransaction.UpdateAction.GetHashCode();
            }

            // Only insert mode, including a duplicate, changes the caption. An opened record keeps
            // the designer caption "Purchase plan transaction".
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New purchase plan transaction";
            }
            // A type not listed here keeps the designer caption and an empty type label.
            switch (PurchasePlanTransactionType)
            {
                // Each case sets the date caption, the type text and its background. Approved is
                // shown on white, and Modification and Commitment use colours held by
                // MyVELVETRO_Tools.
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved:
                    label2.Text = "Transaction date";
                    labelPurchasePlanransactionType.Text = "Approved";
                    labelPurchasePlanransactionType.BackColor = Color.White;
                    break;
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Modification:
                    label2.Text = "Modification date";
                    labelPurchasePlanransactionType.Text = "Modification";
                    labelPurchasePlanransactionType.BackColor = MyVELVETRO_Tools.BackColorBudgetModification;
                    break;
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment:
                    label2.Text = "Commitment date";
                    labelPurchasePlanransactionType.Text = "Commitment";
                    labelPurchasePlanransactionType.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                    break;
            }

            // The stored date must lie within the picker's MinDate to MaxDate range, or the
            // assignment throws and Init stops. The constructor then logs the exception and the
            // remaining controls stay unfilled.
            dateTimePickerTransactionDate.Value = MyPurchasePlanTransaction.TransactionDate;
            dateTimePickerDocumentDate.Value = MyPurchasePlanTransaction.DocumentDate;
            // A document number of 0 is shown as 1.
            textBoxDocumentNumber.Value = ((MyPurchasePlanTransaction.DocumentNumber == 0) ? 1 : MyPurchasePlanTransaction.DocumentNumber);
            // This assignment raises TextChanged, which writes the same text straight back into
            // the object.
            textBoxTransactionDocumentNumber.Text = MyPurchasePlanTransaction.TransactionDocumentNumber;
            // The name boxes are filled only when an ID is set, so a new record starts with empty
            // boxes.
            if (MyPurchasePlanTransaction.OA_PurchasePlanID != 0)
            {
                // The object's PurchasePlan and Budget properties supply the display names that
                // belong to the stored IDs.
                oucComboButtonPurchasePlan.textBox1.Text = MyPurchasePlanTransaction.PurchasePlan;
            }
            if (MyPurchasePlanTransaction.OA_BudgetID != 0)
            {
                oucComboButtonBudget.textBox1.Text = MyPurchasePlanTransaction.Budget;
            }
            // Unlike plan and budget, the cost centre name and the comment are filled without
            // checking for an ID.
            oucComboButtonCostCentre.textBox1.Text = MyPurchasePlanTransaction.CostCentreName;
            // The comment has no ID. It is kept as plain text and copied back into the object only
            // in buttonOK_Click.
            oucComboButtonComment.textBox1.Text = MyPurchasePlanTransaction.Comment;
            // CheckedChanged fires here, but DelayAction ignores it because FormAlreadyActivated
            // is still false until Load.
            checkBoxDelay.Checked = MyPurchasePlanTransaction.TransactionDelay;
            // The grid is bound after the header so that its layout key and CPV column visibility
            // use the type settled above.
            SetEntries();
            
            /* End of form load */
            Cursor.Current = Cursors.Default;
            // The form is not visible yet, so this may not take effect. Load calls Select on the
            // same picker once the form is shown.
            dateTimePickerTransactionDate.Focus();
            // Cleared only after every control is filled. Setting
            // dateTimePickerTransactionDate.Value above raises ValueChanged, and this flag stops
            // that handler from overwriting DocumentDate and the number fields during loading.
            InitializingFlag = false;
            return true;
        }

        /*
         * Завершення роботи форми.
         */
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Saving requires a purchase plan and at least one entry line. Each check marks the
            // missing control and stops before anything is written.
            if (MyPurchasePlanTransaction.OA_PurchasePlanID == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(oucComboButtonPurchasePlan, true);
                return;
            }

            // Only the number of rows in EntriesView is checked here. Their contents are not: a
            // line with no group or amount still counts.
            if (MyPurchasePlanTransaction.EntriesView.Rows.Count == 0)
            {
                dataTreeGridViewEntries.AlarmIsReaqired();
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            /* Checking column in form before save in DataBase! */
            MyPurchasePlanTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MyPurchasePlanTransaction.DocumentDate = dateTimePickerDocumentDate.Value;
            // The number box is hidden in the designer. Its value is the one Init set (1 when the
            // stored number was 0) or the one the transaction date handler put there.
            MyPurchasePlanTransaction.DocumentNumber = System.Convert.ToInt32(textBoxDocumentNumber.Value);
            MyPurchasePlanTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyPurchasePlanTransaction.Comment = oucComboButtonComment.textBox1.Text;
            // Writes the form's type back into the object. For a supplied object this is the
            // caller's constructor value.
            MyPurchasePlanTransaction.PurchasePlanTransactionType = PurchasePlanTransactionType;

            /* Update in DB */
            if ((MyPurchasePlanTransaction.UpdateAction != ActionTypeENUM.ActionType_Update) || ((MyPurchasePlanTransaction.UpdateAction == ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty)))
            {
                /* Ця команда встановлюєтьс лише тоді, коли закінчені зміни в таблиці і потрібно внести цілі покомірні дані у базу даних. Мазакрівки при цьому не трапляється. */
                dataTreeGridViewEntries.Refresh();
                // On a false return the form stays open with every edit kept, so the user can
                // correct the data and press Save again.
                if (!(MyPurchasePlanTransaction.Update()))
                {
                    // The grid is refreshed after a failed update so it shows the current rows.
                    // LocRM is assigned in Load, so saving must follow Load.
                    dataTreeGridViewEntries.Refresh();
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, false);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // For a new or duplicated record this is the ID the object holds after Update. For an
            // unchanged opened record, which skipped Update, it is the ID loaded in Init.
            ID = MyPurchasePlanTransaction.ID;
            // Clearing the flag before Close keeps FormClosing from asking the "are you sure"
            // question after a successful save.
            _dirtyTracker.IsDirty = false;

            // Remembers the last used purchase plan for each database name.
            MyVELVETRO_Tools.SetSetting("PurchasePlanTransaction", "OA_PurchasePlanID/" + ActiveDatabase.DatabaseName, MyPurchasePlanTransaction.OA_PurchasePlanID.ToString(), MyDORVOTRO_Interface);

            // Setting DialogResult on a modal form closes it after this handler returns. The
            // explicit Close below also covers a form shown without ShowDialog.
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;
            // Raised after DialogResult is set and before Close, with the action and the saved ID
            // as text.
            OnGetPurchasePlanTransactionUpdateID(new GetPurchasePlanTransactionUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            // FormClosing sees IsDirty false, so it skips the prompt and goes straight to saving
            // the grid style and form options.
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing, which asks for confirmation when the tracker reports
            // changes. DialogResult keeps its default, so a modal caller receives Cancel.
            Close();
        }

        private void FormPurchasePlanTransactionUpdate_Load(object sender, EventArgs e)
        {
            // Restores the saved window options before the constructor's error check and the
            // translation.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
            /* Handling Error in constructor */
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // LocRM is set here and used later in the save error message.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            // From here on, delay checkbox changes are passed to the transaction object.
            FormAlreadyActivated = true;

            // Gives the transaction date picker the input focus now that the form is being shown.
            // Init's earlier Focus call ran before the window existed.
            dateTimePickerTransactionDate.Select();
            // Runs after Init has bound the grid in the constructor, so the entry rows are already
            // there to search.
            SetPosition();

            // The tracker is created only after Init has filled the controls in the constructor,
            // so the loaded values are its starting point.
            _dirtyTracker = new ClassFormDirtyTracker(this);
            /* Ця установка вказує на те, щоб при експорті, разом з даними, був переданий грід з прцедури SetEntries. Все це необхідно при додаванні модифікації,
             * коли потрібно додати в форму датагрід, як новий, щоб його потім можна було експортувати */
            if (BOPurchasePlanTransactionIsExternal)
            {
                // Marking the form dirty means buttonOK calls Update even when the supplied object
                // is in Open mode, and closing without saving asks for confirmation.
                _dirtyTracker.IsDirty = true;
            }
        }

        /*
         * Завершення процесу установки курсору по заданому OA_ManagerialEntriesID.
         */
        private void SetPosition()
        {
            // A new record has no entry to focus. FindInDataTable returns -1 when the ID is not in
            // the grid, and then the cursor stays where it is.
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                return;
            // The entry ID is passed as text. The position that comes back is used directly as the
            // row for SetCurrentCell.
            int FindPosition = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewEntries.SourceDataTable, "OA_ManagerialEntriesID", OA_ManagerialEntriesIDForSetCursor.ToString());
            if (FindPosition != -1)
            {
                dataTreeGridViewEntries.SetCurrentCell(-1, FindPosition);
            }
        }

        /*
         * Завершення роботи форми.
         */
        private void FormPurchasePlanTransactionUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Перевірка на зміну даних */
            if (_dirtyTracker.IsDirty)
            {
                // Declining keeps the form open, and grid style and form options are not saved.
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text))
                {
                    // Cancelling stops this close whatever started it: Save, Cancel, Escape or the
                    // window's close box.
                    e.Cancel = true;
                    return;
                }
            }

            // The layout is saved under the key SetEntries passed to SetDataSourse, which includes
            // the transaction type.
            dataTreeGridViewEntries.SaveGridStyle();

            // These are the options SetFormOptionsFromUI reads back in Load, both keyed by the
            // form's Name.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            FormAlreadyActivated = false;
            // Cleared so that a second FormClosing, raised after the user has confirmed, does not
            // ask again.
            _dirtyTracker.IsDirty = false;
        }

        /*
         * Клавіші швидкого доступу.
         */
        private void FormPurchasePlanTransactionUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form first. They act only when
            // DetectFocusOnFormControll allows it.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // Close still goes through FormClosing and its unsaved-changes prompt.
                Close();
            }
            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // buttonOK_Click reads neither argument, so passing nulls is enough. Its own
                // required-field checks still apply.
                buttonOK_Click(null, null);
            }
        }

        /*
         * Завантаження бази даних в грід.
         */
        private void SetEntries()
        {
            // All grid edit features are switched on here. BeforeInsert, BeforeUpdate and
            // BeforeStartUpdate then decide, column by column, what may really change.
            dataTreeGridViewEntries.EnableInsert = true;
            dataTreeGridViewEntries.EnableUpdate = true;
            dataTreeGridViewEntries.EnableDelete = true;
            dataTreeGridViewEntries.EnableFined = true;
            dataTreeGridViewEntries.EnableStyle = true;
            dataTreeGridViewEntries.DLL_NameForTranslate = GetType().Namespace;

            // The layout key includes the type, so each transaction type keeps its own grid
            // layout. Example: "FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/"
            // followed by the type number.
            dataTreeGridViewEntries.SetDataSourse(MyPurchasePlanTransaction.EntriesView, ActiveDatabase, null, "ViewOA_PurchasePlanTransactionEntries", Name + "/PurchasePlanTransactionEntries/" + PurchasePlanTransactionType, MyDORVOTRO_Interface, "", "");
            // A type other than these three leaves both CPV code columns as the view delivers
            // them.
            switch (PurchasePlanTransactionType)
            {
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved:
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Modification:
                    // CPV code columns are shown only for commitments. The column names must match
                    // those of ViewOA_PurchasePlanTransactionEntries.
                    dataTreeGridViewEntries.treeGridView1.Columns["CPV code"].Visible = false;
                    dataTreeGridViewEntries.treeGridView1.Columns["CPV"].Visible = false;
                    break;
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment:
                    dataTreeGridViewEntries.treeGridView1.Columns["CPV code"].Visible = true;
                    dataTreeGridViewEntries.treeGridView1.Columns["CPV"].Visible = true;
                    break;
            }
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.InsertNewRecord();
        }

        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.DeleteMarkedRecords();
        }

        /*
         * Обробка події:
         * Event Firing On
         * When the User presses the Tab key when the value of the editing control is displayed.
         */
        private void dataTreeGridViewEntries_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {

            // Filter is shared by the cost unit and unit cases. The CPV cases build their WHERE
            // text inline.
            string Filter = "";
            switch (e.ColumnName)
            {
                // Group code and group name are two views of OA_ItemGroupID, so one list serves
                // both columns.
                case "CPV group code":
                case "CPV group":
                    // Each case clears the list first, so the combo never shows rows left from
                    // another column.
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    /* Фільтр для виконання тільки при внесені змін в уже запропоновані дані */
                    string SQLWHERE1 = "";
                    if (MyPurchasePlanTransaction.PurchasePlanTransactionType != 0)
                    {
                        // For any type other than 0, only CPV groups already used in this purchase
                        // plan's transactions with BudgetTransactionType 0 or 1 are offered.
                        SQLWHERE1 = " AND ([OA_ItemGroupID] IN (SELECT [OA_ItemGroupID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_PurchasePlanID]=" + MyPurchasePlanTransaction.OA_PurchasePlanID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    }
                    // When ComboButtonListEnableItemCodeContecstSearch is false, the code must
                    // start with the typed text. The name always matches anywhere. Both sides are
                    // upper-cased, and the escape character given to LIKE must match the one
                    // CorrectForTSQLLike uses.
                    if (MyItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([CPV code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == false ? "" : "%") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') " + SQLWHERE1, "[CPV code]", 0) == false)
                    {
                        // On a query failure the database errors are shown and the combo list
                        // stays empty, because it was cleared above.
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Each combo row is [display text, value put in the cell, ID used as the
                        // tag]. Example: code "A1" named "Paper" shows "A1 - Paper", and puts "A1"
                        // or "Paper" in the cell depending on which of the two columns is edited.
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["CPV code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), (e.ColumnName == "CPV group code" ? ListForBrows.Rows[i]["CPV code"].ToString() : ListForBrows.Rows[i]["Name"].ToString()), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                    }
                    break;

                // The commitment CPV list holds only the row's approved group itself and groups
                // whose ParentID lies in that group's progeny, matched by code or name like the
                // group list.
                case "CPV code":
                case "CPV":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    /* Фільтр для виконання тільки при внесені змін в уже запропоновані дані */
                    if (MyItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "([OA_ItemGroupID]=" + dataTreeGridViewEntries.SourceDataTable.Rows[e.RowIndex]["OA_ItemGroupID"].ToString() + " OR [ParentID] IN (" + GetItemGroupProgeny(e.RowIndex) + ")) AND (UPPER([CPV code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == false ? "" : "%") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')", "[CPV code]", 0) == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Same three-value row as the group case. Here the tag is the item group
                        // ID that BeforeStartUpdate writes to OA_ItemGroupIDCommitment, not to
                        // OA_ItemGroupID.
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["CPV code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), (e.ColumnName == "CPV code" ? ListForBrows.Rows[i]["CPV code"].ToString() : ListForBrows.Rows[i]["Name"].ToString()), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                    }
                    break;

                // Both cost unit columns share one list. The tag carries OA_CostUnitID, which
                // BeforeStartUpdate stores in OA_CostUnitIDApprovedBudget.
                case "Approved budget cost unit code":
                case "Approved budget cost unit":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;
                    Filter = "";
                    // Only cost units already used in transactions of the selected budget with
                    // BudgetTransactionType 0 or 1 are offered. BeforeUpdate blocks this column
                    // while no budget is selected.
                    Filter = "AND ([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + MyPurchasePlanTransaction.OA_BudgetID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    if (MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == false ? "" : "%") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') " + Filter, "[Code]", 0) == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), (e.ColumnName == "Approved budget cost unit code" ? ListForBrows.Rows[i]["Code"].ToString() : ListForBrows.Rows[i]["Name"].ToString()), ListForBrows.Rows[i]["OA_CostUnitID"].ToString() });
                    }
                    break;

                // Units are searched on the unit text alone. No code or name column is involved.
                case "Unit":
                    e.ComboList.Clear();
                    // Units match by prefix only. Free text is not forced back to the list here,
                    // but BeforeStartUpdate still rejects text that has no tag.
                    Filter = " [Unit] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'";
                    // A fresh StockUnits object is created for each lookup, while the other lists
                    // reuse the lookup fields.
                    OA_BusinessObject.StockUnits StockUnits = new OA_BusinessObject.StockUnits();
                    if (StockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, Filter, "", 0) == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // The unit text serves as both the display and the cell value. The tag is
                        // OA_StockUnitsID.
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the progeny of the CPV group in the given grid row as a comma list. Both the CPV
        /// code combo list and the CPV code browser use it as the set of allowed parents.
        /// </summary>
        private string GetItemGroupProgeny(int e_RowIndex)
        {
            string Progeny = "";
            // Progeny is read within the database's current transaction and connection. The result
            // is a list used inside "IN (...)".
            MyDORVOTRO_Tools.GetProgenyParents(ref Progeny, "OA_ItemGroup", "OA_ItemGroupID", dataTreeGridViewEntries.SourceDataTable.Rows[e_RowIndex]["OA_ItemGroupID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            return Progeny;
        }

        /// <summary>
        /// Receives the edited column, the old and new values and the combo tag. Each handled case
        /// writes the value into EntriesView itself for every selected row and then cancels the
        /// grid's own write. Columns not listed are left alone, except that the grid is still
        /// refreshed at the end.
        /// </summary>
        private void dataTreeGridViewEntries_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "CPV group code":
                case "CPV group":
                    // The edit is rejected in two cases: text was typed but nothing was picked
                    // from the list (empty tag with non-empty text), or a tag exists but the value
                    // did not change. An empty tag with empty text goes through and writes the
                    // empty tag as the ID.
                    if (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != "" || e.TagValue != "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                    {
                        // Examples of refusals: typing "Pap" without picking from the list leaves
                        // an empty tag with text, so the edit is refused. Picking "A1" again over
                        // a cell already showing "A1" gives a tag with an unchanged value, so it
                        // is refused too.
                        e.Cancel = true;
                        break;
                    }
                    // The picked ID is written to every selected row, not just the edited cell.
                    // The edit is then cancelled because the value is already in EntriesView, and
                    // the Refresh at the end of the method shows it.
                    int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    // Rows are found in EntriesView by the indexes the grid reports as selected,
                    // so both must keep the same row order.
                    for (int i = 0; i < SelectedRowIndexes.Length; i++)
                    {
                        // GetIntValue parses the tag text. Example: tag "12" stores 12 in
                        // OA_ItemGroupID of each selected row.
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_ItemGroupID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue.ToString());
                    }
                    e.Cancel = true;
                    break;

                case "CPV code":
                case "CPV":
                    if (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != "" || e.TagValue != "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                    {
                        e.Cancel = true;
                        break;
                    }
                    // Same checks as the group case, but the picked ID goes to
                    // OA_ItemGroupIDCommitment and leaves the approved group untouched.
                    int[] SelectedRowIndexes1 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes1.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes1[i]]["OA_ItemGroupIDCommitment"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue.ToString());
                    }
                    e.Cancel = true;
                    break;

                // Amount, Quantity and Price skip the list check and are parsed straight from the
                // typed value for all selected rows.
                case "Amount":
                    // Example: with three rows selected, typing one amount sets that same amount
                    // on all three.
                    int[] SelectedRowIndexes2 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes2.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes2[i]]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString(), 8);
                    }
                    e.Cancel = true;
                    break;

                case "Quantity":
                    int[] SelectedRowIndexes3 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes3.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes3[i]]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString(), 8);
                    }
                    e.Cancel = true;
                    break;
                case "Price":
                    // Amount, Quantity and Price are stored as typed. None of them is recomputed
                    // from the others in this handler.
                    int[] SelectedRowIndexes4 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes4.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes4[i]]["Price"] = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString(), 8);
                    }
                    e.Cancel = true;
                    break;

                case "Unit":
                    if (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != "" || e.TagValue != "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                    {
                        e.Cancel = true;
                        // Unit IDs are parsed with GetDoubleValue, unlike the other ID columns.
                        break;
                    }
                    // A picked unit overwrites OA_StockUnitsID on every selected row.
                    int[] SelectedRowIndexes5 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes5.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes5[i]]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetDoubleValue(e.TagValue.ToString(), 8);
                    }
                    e.Cancel = true;
                    break;

                case "Approved budget cost unit code":
                case "Approved budget cost unit":
                    if (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != "" || e.TagValue != "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue))
                    {
                        e.Cancel = true;
                        break;
                    }
                    // The picked cost unit ID goes to OA_CostUnitIDApprovedBudget on every
                    // selected row, the same as the ID columns above.
                    int[] SelectedRowIndexes6 = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < SelectedRowIndexes6.Length; i++)
                    {
                        MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes6[i]]["OA_CostUnitIDApprovedBudget"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue.ToString());
                    }
                    e.Cancel = true;
                    break;
            }
            // Runs for every column, handled or not, so the grid redraws from EntriesView after
            // each edit attempt, whether it was refused or written.
            dataTreeGridViewEntries.Refresh();
        }

        private void dataTreeGridViewEntries_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            // Shows any errors collected in ActiveDatabase while the grid row was updated.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor");
        }

        /*
        * Обробка події:
        * Event Firing On
        * When the default value button next to a oucComboButtonComment control is clicked.
        */
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Two modes: FillComboListValueNeeded builds the drop-down list from the typed text,
            // and ButtonClicked opens the comment browser. No other branch exists, so any typed
            // text stays as the comment.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row carries the comment text twice, as display and value. No ID
                    // tag is added, because only the text is stored.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // Picked comments are appended in order, separated by a space. Example: "Urgent"
                // then "Checked" gives "Urgent Checked". The caret is then moved to the end.
                FormComments fc = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "");
                if (fc.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma list, and each ID is read back from OA_Comments one
                    // at a time. Example: "4,9" gives two lookups, appended in that order.
                    string[] Ids = fc.SelectedIDs.Split(',');
                    for (int i = 0; i < Ids.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Ids[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        else
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + Ids[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }

        /*
         * Обробка події:
         * Event Firing On
         * When the default value button next to a dataTreeGridViewEntries control is clicked.
         */
        private void dataTreeGridViewEntries_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string Filter = "";
            switch (e.ColumnName)
            {
                // Both group columns open the same browser, with the row's current approved group
                // passed as the starting ID.
                case "CPV group code":
                case "CPV group":
                    int OA_ItemGroupIDApproved = MyDORVOTRO_Tools.GetIntValue(MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_ItemGroupID"].ToString());
                    string StructureString = "";
                    // Only type 0 leaves the browser unrestricted. Any other type limits it to
                    // groups already used in this plan's transactions of BudgetTransactionType 0
                    // or 1, as the combo list does.
                    if (MyPurchasePlanTransaction.PurchasePlanTransactionType != 0)
                    {
                        StructureString = "([OA_ItemGroupID] IN (SELECT [OA_ItemGroupID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_PurchasePlanID]=" + MyPurchasePlanTransaction.OA_PurchasePlanID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    }
                    // A new browser is created on every click and kept in MyFormItemGroup until
                    // the next one.
                    MyFormItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_ItemGroupIDApproved.ToString(), StructureString, "");
                    if (MyFormItemGroup.ShowDialog() == DialogResult.OK)
                    {
                        // An OK with an empty selection changes nothing, but the edit is still
                        // finished below.
                        if (MyFormItemGroup.SelectedIDs != "")
                        {
                            /* Винесення даних з браузеру в таблицю і внесення її в ID  */
                            string[] Ids = MyFormItemGroup.SelectedIDs.Split(',');
                            /* Інші записи, якщо така є */
                            for (int i = 1; i < Ids.Length; i++)
                            {
                                // Each ID after the first becomes a new entry row holding only
                                // that group. The first ID goes to the selected rows. Example:
                                // picking "5,8,9" with one row selected sets 5 on that row and
                                // appends two rows, for 8 and 9.
                                System.Data.DataRow NewRow = MyPurchasePlanTransaction.EntriesView.NewRow();
                                MyPurchasePlanTransaction.EntriesView.Rows.Add(NewRow);
                                MyPurchasePlanTransaction.EntriesView.Rows[MyPurchasePlanTransaction.EntriesView.Rows.Count - 1]["OA_ItemGroupID"] = Ids[i];
                            }
                            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_ItemGroupID"] = Ids[0];
                            }
                            e.TagValue = Ids[0];
                            // Keeps the clicked column current before Refresh redraws the grid.
                            dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                            dataTreeGridViewEntries.Refresh();

                            // Shows any database errors raised by the row changes above.
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        }
                    }
                    // The combo edit is finished whether or not the browser returned OK or a
                    // selection.
                    e.Finish = true;
                    break;

                case "CPV code":
                case "CPV":
                    // Starts the browser at the row's current commitment CPV code and limits it to
                    // the row's approved group and its progeny, matching the combo list.
                    OA_ItemGroupIDApproved = MyDORVOTRO_Tools.GetIntValue(MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_ItemGroupIDCommitment"].ToString());
                    MyFormItemGroup = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_ItemGroupIDApproved.ToString(), "([OA_ItemGroupID]=" + MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_ItemGroupID"].ToString() + " OR [ParentID] IN (" + GetItemGroupProgeny(e.RowIndex) + "))", "");
                    if (MyFormItemGroup.ShowDialog() == DialogResult.OK)
                    {
                        if (MyFormItemGroup.SelectedIDs != "")
                        {
                            /* Винесення даних з браузеру в таблицю і внесення її в ID  */
                            string[] Ids = MyFormItemGroup.SelectedIDs.Split(',');
                            /* Інші записи, якщо така є */
                            for (int i = 1; i < Ids.Length; i++)
                            {
                                System.Data.DataRow NewRow = MyPurchasePlanTransaction.EntriesView.NewRow();
                                MyPurchasePlanTransaction.EntriesView.Rows.Add(NewRow);
                                // New rows added for extra CPV codes copy the approved CPV group
                                // of the clicked row, so they stay under the same group.
                                MyPurchasePlanTransaction.EntriesView.Rows[MyPurchasePlanTransaction.EntriesView.Rows.Count - 1]["OA_ItemGroupID"] = MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_ItemGroupID"];
                                MyPurchasePlanTransaction.EntriesView.Rows[MyPurchasePlanTransaction.EntriesView.Rows.Count - 1]["OA_ItemGroupIDCommitment"] = Ids[i];
                            }
                            // Selected rows get the first picked code and keep their approved
                            // group.
                            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_ItemGroupIDCommitment"] = Ids[0];
                            }
                            e.TagValue = Ids[0];
                            dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                            dataTreeGridViewEntries.Refresh();
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        }
                    }
                    e.Finish = true;
                    break;

                case "Approved budget cost unit code":
                case "Approved budget cost unit":
                    // Starts the browser at the row's current approved budget cost unit and offers
                    // only units used in the selected budget's transactions of
                    // BudgetTransactionType 0 or 1.
                    int OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_CostUnitIDApprovedBudget"].ToString());
                    Filter = "";
                    Filter = "([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + MyPurchasePlanTransaction.OA_BudgetID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    MyFormCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_CostUnitIDApprovedBudget.ToString(), Filter, "");
                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK)
                    {
                        if (MyFormCostUnit.SelectedIDs != "")
                        {
                            /* Винесення даних з браузеру в таблицю і внесення її в ID  */
                            string[] Ids = MyFormCostUnit.SelectedIDs.Split(',');
                            /* Інші записи, якщо така є */
                            for (int i = 1; i < Ids.Length; i++)
                            {
                                System.Data.DataRow NewRow = MyPurchasePlanTransaction.EntriesView.NewRow();
                                MyPurchasePlanTransaction.EntriesView.Rows.Add(NewRow);
                                // Extra picked cost units become new rows holding only the cost
                                // unit. Unlike the CPV code case, the clicked row's group is not
                                // copied.
                                MyPurchasePlanTransaction.EntriesView.Rows[MyPurchasePlanTransaction.EntriesView.Rows.Count - 1]["OA_CostUnitIDApprovedBudget"] = Ids[i];
                            }
                            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_CostUnitIDApprovedBudget"] = Ids[0];
                            }
                            e.TagValue = Ids[0];
                            dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                            dataTreeGridViewEntries.Refresh();
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        }
                    }
                    e.Finish = true;
                    break;

                case "Unit":
                    // The initial ID comes from the row that was clicked, but the picked IDs go to
                    // all selected rows.
                    FormStockUnits fu = new FormStockUnits(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(), "");
                    if (fu.ShowDialog() == DialogResult.OK)
                    {
                        if (fu.SelectedIDs != "")
                        {
                            /* Винесення даних з браузеру в таблицю і внесення її в ID  */
                            string[] Ids = fu.SelectedIDs.Split(',');
                            /* Інші записи, якщо така є */
                            for (int i = 1; i < Ids.Length; i++)
                            {
                                // Each extra unit becomes a new row with only OA_StockUnitsID set.
                                System.Data.DataRow NewRow = MyPurchasePlanTransaction.EntriesView.NewRow();
                                MyPurchasePlanTransaction.EntriesView.Rows.Add(NewRow);
                                MyPurchasePlanTransaction.EntriesView.Rows[MyPurchasePlanTransaction.EntriesView.Rows.Count - 1]["OA_StockUnitsID"] = Ids[i];
                            }
                            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
                            for (int i = 0; i < SelectedRowIndexes.Length; i++)
                            {
                                MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_StockUnitsID"] = Ids[0];
                            }
                            e.TagValue = Ids[0];
                            dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                            dataTreeGridViewEntries.Refresh();
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        }
                    }
                    e.Finish = true;
                    break;
            }
        }

        /// <summary>
        /// Same as GetItemGroupProgeny, but walks OA_CostUnit starting from the row's approved
        /// budget cost unit.
        /// </summary>
        private string GetCostUnitProgeny(int e_RowIndex)
        {
            string Progeny = "";
            MyDORVOTRO_Tools.GetProgenyParents(ref Progeny, "OA_CostUnit", "OA_CostUnitID", dataTreeGridViewEntries.SourceDataTable.Rows[e_RowIndex]["OA_CostUnitIDApprovedBudget"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            return Progeny;
        }

        /// <summary>
        /// Decides, per column, whether an edit may start. A cancelled edit leaves the row
        /// unchanged, and any reason is written to labelWarning.
        /// </summary>
        private void dataTreeGridViewEntries_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Each BeforeUpdate starts with an empty warning. Leave and SelectionChanged clear it
            // as well.
            labelWarning.Text = "";
            switch (e.ColumnName)
            {
                // Key and ID columns are never edited directly. The ID columns are filled only
                // through the combo handlers, which write to EntriesView.
                case "OA_ManagerialEntriesID":
                case "OA_TransactionsID":
                case "OA_CostUnitIDApprovedBudget":
                case "SequenceNumber":
                    e.Cancel = true;
                    break;

                // The group ID columns are blocked the same way as the key columns above.
                case "OA_ItemGroupID":
                    e.Cancel = true;
                    break;

                case "OA_ItemGroupIDCommitment":
                    e.Cancel = true;
                    break;

                // CPV groups need a purchase plan first, because their list and browser filter by
                // OA_PurchasePlanID for non-zero types.
                case "CPV group code":
                case "CPV group":
                    if (MyPurchasePlanTransaction.OA_PurchasePlanID == 0)
                    {
                        AlertPurchasePlan();
                        e.Cancel = true;
                        break;
                    }
                    break;

                case "CPV code":
                case "CPV":
                    // For approved and modification transactions the CPV code columns are
                    // read-only: the cancel stays set even when the check below breaks out early.
                    if (PurchasePlanTransactionType < (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
                    {
                        e.Cancel = true;
                    }
                    // A CPV code can only be chosen once the row has an approved CPV group.
                    // Otherwise the group cell is flagged and the edit is cancelled.
                    if (MyDORVOTRO_Tools.GetIntValue(MyPurchasePlanTransaction.EntriesView.Rows[e.RowIndex]["OA_ItemGroupID"].ToString()) != 0)
                    {
                        break;
                    }
                    AlertApprovedCPVCode(e.RowIndex);
                    e.Cancel = true;
                    break;

                // With no budget selected the cost unit list would have no budget to filter by, so
                // the budget box is flagged instead.
                case "Approved budget cost unit code":
                case "Approved budget cost unit":
                    if (MyPurchasePlanTransaction.OA_BudgetID == 0)
                    {
                        AlertBudget();
                        e.Cancel = true;
                        break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the warning text that the Alert methods put into labelWarning. Both parts are
        /// translated separately.
        /// </summary>
        private string TranslatedAlert(string fieldName)
        {
            // Example, before translation: "First select [Budget]!"
            return MyVELVETRO_Tools.TranslateString("First select", MyDORVOTRO_Interface, "JaldaDor") + " [" + MyVELVETRO_Tools.TranslateString(fieldName, MyDORVOTRO_Interface, "JaldaDor") + "]!";
        }

        /// <summary>
        /// Each Alert method marks the missing control or cell and writes the warning. The label is
        /// cleared again by the next BeforeUpdate, a grid selection change or focus leaving the
        /// grid.
        /// </summary>
        private void AlertBudget()
        {
            oucComboButtonBudget.AlarmIsReaqired(false);
            labelWarning.Text = TranslatedAlert("Budget");
        }

        /// <summary>
        /// Used by BeforeUpdate and BeforeInsert when no purchase plan is chosen.
        /// </summary>
        private void AlertPurchasePlan()
        {
            oucComboButtonPurchasePlan.AlarmIsReaqired(false);
            labelWarning.Text = TranslatedAlert("Purchase plan");
        }

        /// <summary>
        /// Marks the row's CPV group code cell, because a CPV code can only follow a group.
        /// </summary>
        private void AlertApprovedCPVCode(int e_RowIndex)
        {
            dataTreeGridViewEntries.AlarmIsReaqired("CPV group code", e_RowIndex);
            labelWarning.Text = TranslatedAlert("CPV group code");
        }

        /// <summary>
        /// Marks the row's approved budget cost unit code cell with the same warning pattern.
        /// </summary>
        private void AlertApprovedApprCode(int e_RowIndex)
        {
            dataTreeGridViewEntries.AlarmIsReaqired("Approved budget cost unit code", e_RowIndex);
            labelWarning.Text = TranslatedAlert("Approved budget cost unit code");
        }


        /*
         * Обробка події:
         * Event Firing On
         * When value of the control change.
         */
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            if (InitializingFlag)
            {
                return;
            }

            // The transaction date is copied into DocumentDate, and the number fields are reloaded
            // from the object to show whatever it holds after that assignment. At save,
            // DocumentDate is taken from dateTimePickerDocumentDate again.
            MyPurchasePlanTransaction.DocumentDate = dateTimePickerTransactionDate.Value;
            textBoxDocumentNumber.Value = MyPurchasePlanTransaction.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyPurchasePlanTransaction.TransactionDocumentNumber;
        }

        /*
         * Обробка події:
         * Event Firing On
         * When value is change in edit box.
         */
        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the characters '0' to '9' get through. Every other key character is swallowed.
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                // Control characters such as Backspace are also below '0', so they are swallowed
                // as well. Arrow keys raise no KeyPress and still change the value.
                e.Handled = true;
            }
        }

        /*
         * Завершення роботи форми.
         */
        private void FormPurchasePlanTransactionUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the scratch and row tables so they can be collected once the form is gone.
            ListForBrows = null;

            RowBeforeUpdate = null;
            RowAfterUpdate = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOPurchasePlanTransactionIsExternal)
            {
                // The transaction object is disposed only when this form created it. A
                // caller-supplied object belongs to the caller and stays alive after the form
                // closes.
                MyPurchasePlanTransaction.Dispose();
            }
            // These four lookup objects always belong to the form and are disposed whoever
            // supplied the transaction.
            MyPurchasePlan.Dispose();
            MyBudget.Dispose();
            MyComments.Dispose();
            MyCostCentre.Dispose();
            dataTreeGridViewEntries.Dispose();
            // A forced collection runs only when the setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // Forces an immediate, blocking collection of all generations after the form's
                // objects have been released.
                System.GC.Collect();
            }
        }

        /*
         * Обробка події:
         * Event Firing On
         * When value of the control change.
         */
        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            // Writes through on every change, including the assignment made in Init.
            MyPurchasePlanTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
        }

        /*
         * Обробка події:
         * Event Firing On
         * When the User presses the Tab key when the value of the editing control is displayed.
         */
        private void oucComboButtonPurchasePlan_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Three modes, as in the other combo boxes: fill the list, open the browser, or
            // resolve the typed text on Return or Tab.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Only open purchase plans are listed: [Close] is NULL or empty.
                if (MyPurchasePlan.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonPurchasePlan.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' AND ([Close] IS NULL OR [Close]=N'') ", "[Name]", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The tag is the plan ID. Display and value are both the plan name.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_PurchasePlanID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The browser starts at the current plan and shows only open plans, the same
                // filter as the list.
                FormPurchasePlan fpp = new FormPurchasePlan(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyPurchasePlanTransaction.OA_PurchasePlanID.ToString(), " ([Close] IS NULL OR [Close]=N'') ");

                if (fpp.ShowDialog() == DialogResult.OK)
                {
                    // The name is read back from the object after its ID changes, so the box shows
                    // what the object resolved.
                    MyPurchasePlanTransaction.OA_PurchasePlanID = fpp.SelectedID;
                    oucComboButtonPurchasePlan.textBox1.Text = MyPurchasePlanTransaction.PurchasePlan;
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // A typed name that matches no purchase plan clears the ID and the text. A match
                // sets the ID from the loaded plan.
                if (!MyPurchasePlan.Get(oucComboButtonPurchasePlan.textBox1.Text, ActiveDatabase))
                {
                    // With the ID cleared, the next Save stops at the purchase plan check.
                    MyPurchasePlanTransaction.OA_PurchasePlanID = 0;
                    oucComboButtonPurchasePlan.textBox1.Text = "";
                    return;
                }
                MyPurchasePlanTransaction.OA_PurchasePlanID = MyPurchasePlan.ID;
            }
        }

        /// <summary>
        /// Clears any warning left by BeforeUpdate or BeforeInsert when focus leaves the grid.
        /// </summary>
        private void dataTreeGridViewEntries_Leave(object sender, EventArgs e)
        {
            labelWarning.Text = "";
        }

        private void dataTreeGridViewEntries_SelectionChanged(object sender, EventArgs e)
        {
            labelWarning.Text = "";
        }

        private void dataTreeGridViewEntries_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Lines cannot be added until a purchase plan is chosen.
            if (MyPurchasePlanTransaction.OA_PurchasePlanID == 0)
            {
                AlertPurchasePlan();
                // Besides flagging the box, this also writes the warning text. buttonOK_Click only
                // flags the box.
                e.Cancel = true;
            }
        }

        private void toolStripButtonPurchasePlanResult_Click(object sender, EventArgs e)
        {
            // The report needs a purchase plan, at least one line and a plan that loads by ID.
            // Otherwise it returns without a message, apart from the plan mark.
            if (MyPurchasePlanTransaction.OA_PurchasePlanID == 0)
            {
                oucComboButtonPurchasePlan.AlarmIsReaqired(true);
                return;
            }
            if (MyPurchasePlanTransaction.EntriesView.Rows.Count == 0)
            {
                return;
            }
            // Only the success of GetByID is used here. The loaded plan's fields are not read
            // below.
            if (!MyPurchasePlan.GetByID(MyPurchasePlanTransaction.OA_PurchasePlanID, ActiveDatabase))
            {
                return;
            }
            string ItemGroupIDs = "";
            // Only selected rows feed the report filter, not every line of the transaction.
            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    string ItemGroupID = MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_ItemGroupID"].ToString();
                    string PreviousItemGroupIDs = "";
                    // The progeny of each selected row's CPV group is appended to one comma list.
                    // Example: progeny "3,4" and "7" gives "3,4,7". Rows sharing a group repeat
                    // their IDs, which an IN list accepts.
                    MyDORVOTRO_Tools.GetProgeny(ref PreviousItemGroupIDs, "OA_ItemGroup", "OA_ItemGroupID", ItemGroupID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
                    ItemGroupIDs = ItemGroupIDs + ((ItemGroupIDs == "") ? "" : ",") + PreviousItemGroupIDs;
                }
                // Nothing opens when no row is selected or no IDs were collected.
                if (ItemGroupIDs != "")
                {
                    // The print structure carries the report's starting filters: purchase plan,
                    // cost centre and, when set, budget.
                    GalmeBex.DPCCstruct ForPrintingstructure = new GalmeBex.DPCCstruct();
                    ForPrintingstructure.PurchasePlanIDs = MyPurchasePlanTransaction.OA_PurchasePlanID.ToString();
                    ForPrintingstructure.CostCentreIDs = MyPurchasePlanTransaction.OA_CostCentreID.ToString();
                    // The budget is passed to the report only when one is selected. The cost
                    // centre ID is passed even when it is 0.
                    if (MyPurchasePlanTransaction.OA_BudgetID != 0)
                    {
                        ForPrintingstructure.BudgetIDs = MyPurchasePlanTransaction.OA_BudgetID.ToString();
                    }
                    // The same ID list feeds both the SQL filter and the criteria XML. Example:
                    // "3,4,7" gives "[ViewPurchasePlanResults].[OA_ItemGroupID] IN (3,4,7)".
                    FormPurchasePlanResults FormPanel = new FormPurchasePlanResults(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ForPrintingstructure, MyPurchasePlanTransaction.ID, 0, ItemGroupIDs, "<MainInfo SQL_WHERESring=\"[ViewPurchasePlanResults].[OA_ItemGroupID] IN (" + ItemGroupIDs + ")\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">" +
                                                                                                                                                                                       "  <Fields>" +
                                                                                                                                                                                       "    <Field FieldName=\"OA_ItemGroupID\">" +
                                                                                                                                                                                       "      <CriteriaPart Criteria=\"Matches any comma separated character value in a list\" FieldValue=\"" + ItemGroupIDs + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                                                                                                                                       "    </Field>" +
                                                                                                                                                                                       "  </Fields>" +
                                                                                                                                                                                       "</MainInfo>", "");
                    // Modal, so this form stays blocked until the report closes.
                    FormPanel.ShowDialog();
                }
            }
        }

        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
        }

        private void checkBoxDelay_CheckedChanged(object sender, EventArgs e)
        {
            // Every check change goes through DelayAction, including the one raised in Init and
            // the rollback made inside DelayAction.
            DelayAction();
        }

        /// <summary>
        /// Pushes the checkbox state into the object and rolls the checkbox back when the object
        /// reports an error.
        /// </summary>
        private void DelayAction()
        {
            // Ignores checkbox changes made before Load or after closing has started.
            if (FormAlreadyActivated == false)
                return;

            // The property setter may record an error in ActiveDatabase. In that case the checkbox
            // is reset to the value the object kept.
            MyPurchasePlanTransaction.TransactionDelay = checkBoxDelay.Checked;
            /* Handling Error in class */
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                // The flag is dropped while the checkbox is put back, so the resulting
                // CheckedChanged does not re-enter DelayAction and set the value again.
                FormAlreadyActivated = false;
                checkBoxDelay.Checked = MyPurchasePlanTransaction.TransactionDelay;
                FormAlreadyActivated = true;
            }
        }

        private void dataTreeGridViewEntries_AfterDelete(object sender, AfterDeleteArgs e)
        {
        }

        /// <summary>
        /// Cost centre box: list by name, browser by ID, and name lookup on Return or Tab. Escape
        /// restores the stored name.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // List rows here carry no ID tag. The ID is resolved by name when Return or
                    // Tab is pressed.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The browser starts at the current cost centre and has no extra filter.
                FormCostCentre fcc = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyPurchasePlanTransaction.OA_CostCentreID.ToString(), "", "");
                if (fcc.ShowDialog() == DialogResult.OK)
                {
                    // SelectedID replaces the ID, and CostCentreName is then read back into the
                    // box.
                    MyPurchasePlanTransaction.OA_CostCentreID = fcc.SelectedID;
                    oucComboButtonCostCentre.textBox1.Text = MyPurchasePlanTransaction.CostCentreName;
                }
            }
            else
            {
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase);
                    // Success is judged by ActiveDatabase.IsError rather than by the return value
                    // of Get. An unknown name clears both the ID and the text.
                    if (ActiveDatabase.IsError())
                    {
                        MyPurchasePlanTransaction.OA_CostCentreID = 0;
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        MyPurchasePlanTransaction.OA_CostCentreID = MyCostCentre.ID;
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCostCentre.textBox1.Text = MyPurchasePlanTransaction.CostCentreName;
                }

                // After any key, the text is reset to the name the object holds, so the box always
                // shows the stored cost centre and not unmatched typing.
                oucComboButtonCostCentre.textBox1.Text = MyPurchasePlanTransaction.CostCentreName;
            }
        }

        /// <summary>
        /// Budget box: the same three modes as the purchase plan box, but its list matches on name
        /// or comment.
        /// </summary>
        private void oucComboButtonBudget_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // A budget matches on name or comment, and only open budgets are listed. The list
                // shows "Name - Comment" and puts Name in the box.
                if (MyBudget.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBudget.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBudget.textBox1.Text.ToUpper()) + "%' ESCAPE '╚') AND ([Close] IS NULL OR [Close]=N'') ", "[Name]", 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    DateTime PeriodStartDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[0]["Period start date"]);
                    DateTime PeriodEndDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[0]["Period end date"]);
                    PeriodStartDate.ToString(TransactionDateFormat);
                    PeriodEndDate.ToString(TransactionDateFormat);
                    // The tag is OA_BudgetID. The display shows name and comment, and the value
                    // put in the box is the name.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_BudgetID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The browser starts at the current budget and shows only open budgets, like the
                // list.
                FormBudget fb = new FormBudget(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyPurchasePlanTransaction.OA_BudgetID.ToString(), " ([Close] IS NULL OR [Close]=N'') ");
                if (fb.ShowDialog() == DialogResult.OK)
                {
                    MyPurchasePlanTransaction.OA_BudgetID = fb.SelectedID;
                    oucComboButtonBudget.textBox1.Text = MyPurchasePlanTransaction.Budget;
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // An unmatched name clears both the budget ID and the box, which then makes
                // BeforeUpdate refuse cost unit edits.
                if (!MyBudget.Get(oucComboButtonBudget.textBox1.Text, ActiveDatabase))
                {
                    MyPurchasePlanTransaction.OA_BudgetID = 0;
                    oucComboButtonBudget.textBox1.Text = "";
                    return;
                }
                MyPurchasePlanTransaction.OA_BudgetID = MyBudget.ID;
            }
        }

        private void toolStripButtonBudgetResult_Click(object sender, EventArgs e)
        {
            // Same preconditions as the purchase plan report, but with the budget.
            if (MyPurchasePlanTransaction.OA_BudgetID == 0)
            {
                oucComboButtonBudget.AlarmIsReaqired(true);
                return;
            }
            if (MyPurchasePlanTransaction.EntriesView.Rows.Count == 0)
            {
                return;
            }
            if (!MyBudget.GetByID(MyPurchasePlanTransaction.OA_BudgetID, ActiveDatabase))
            {
                return;
            }
            string CostUnitIDs = "";
            int[] SelectedRowIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    // Progeny of each selected row's approved budget cost unit, joined with commas
                    // the same way as the purchase plan report.
                    string CostUnitID = MyPurchasePlanTransaction.EntriesView.Rows[SelectedRowIndexes[i]]["OA_CostUnitIDApprovedBudget"].ToString();
                    string PreviousCostUnitIDs = "";
                    MyDORVOTRO_Tools.GetProgeny(ref PreviousCostUnitIDs, "OA_CostUnit", "OA_CostUnitID", CostUnitID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
                    // Example: selected units whose progeny are "2,3" and "6" give "2,3,6".
                    CostUnitIDs = CostUnitIDs + ((CostUnitIDs == "") ? "" : ",") + PreviousCostUnitIDs;
                }
                if (CostUnitIDs != "")
                {
                    GalmeBex.DPCCstruct ForPrintingstructure = new GalmeBex.DPCCstruct();
                    // The report period and its split follow the budget loaded by GetByID just
                    // above, so that call must come first.
                    ForPrintingstructure.DiapazonStartDate = MyBudget.PeriodStartDate;
                    ForPrintingstructure.DiapazonEndDate = MyBudget.PeriodEndDate;
                    // The budget ID is always set here, because the check above returned when it
                    // was 0. No purchase plan ID is passed to this report.
                    ForPrintingstructure.BudgetIDs = MyPurchasePlanTransaction.OA_BudgetID.ToString();
                    ForPrintingstructure.CostCentreIDs = MyPurchasePlanTransaction.OA_CostCentreID.ToString();
                    ForPrintingstructure.DiapazonSplitPeriod = MyBudget.SplitCriteria;
                    // The cost unit list feeds both the SQL filter and the criteria XML, as in the
                    // purchase plan report. The transaction ID is passed as text here.
                    FormBudgetResults FormPanel = new FormBudgetResults(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ForPrintingstructure, MyPurchasePlanTransaction.ID.ToString(), CostUnitIDs, "<MainInfo SQL_WHERESring=\"[ViewBudgetResults].[OA_CostUnitID] IN (" + CostUnitIDs + ")\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">" +
                                                                                                                                                                                     "  <Fields>" +
                                                                                                                                                                                       "    <Field FieldName=\"OA_CostUnitID\">" +
                                                                                                                                                                                       "      <CriteriaPart Criteria=\"Matches any comma separated character value in a list\" FieldValue=\"" + CostUnitIDs + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                                                                                                                                                                       "    </Field>" +
                                                                                                                                                                                     "  </Fields>" +
                                                                                                                                                                                     "</MainInfo>", "", true, "");
                    FormPanel.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Container for designer components such as the tooltip. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Also handed to TranslateForm in Load.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private VELVETRO.OUCComboButton oucComboButtonComment;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// NumericUpDown hidden in the designer. Init and the transaction date handler set it, and
        /// buttonOK_Click reads it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown textBoxDocumentNumber;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteItem;
        /// <summary>
        /// The entries grid, bound to EntriesView in SetEntries. Its events are wired in
        /// InitializeComponent to the handlers above.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridViewEntries;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerTransactionDate;
        private VELVETRO.OUCComboButton oucComboButtonPurchasePlan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TextBox textBoxTransactionDocumentNumber;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Shows the type text and background colour chosen in Init.
        /// </summary>
        private System.Windows.Forms.Label labelPurchasePlanransactionType;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Warning line filled by the Alert methods and cleared by BeforeUpdate and the grid focus
        /// and selection handlers.
        /// </summary>
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.ToolStripButton toolStripButtonPurchasePlanResult;
        /// <summary>
        /// Delay toggle drawn as a button. Its changes reach the object through DelayAction.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDelay;
        /// <summary>
        /// Wired to oucComboButtonCostCentre_OUCComboButtonChanged_1 in InitializeComponent.
        /// </summary>
        private VELVETRO.OUCComboButton oucComboButtonCostCentre;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private VELVETRO.OUCComboButton oucComboButtonBudget;
        private System.Windows.Forms.ToolStripButton toolStripButtonBudgetResult;

        /// <summary>
        /// Disposes only the designer components. The business and helper objects are released in
        /// FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. KeyPreview is turned on here, which lets the form's
        /// KeyDown handler see Escape and Return before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPurchasePlanTransactionUpdate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxDelay = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPurchasePlanResult = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBudgetResult = new System.Windows.Forms.ToolStripButton();
            this.dataTreeGridViewEntries = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxTransactionDocumentNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelPurchasePlanransactionType = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.oucComboButtonPurchasePlan = new VELVETRO.OUCComboButton();
            this.oucComboButtonComment = new VELVETRO.OUCComboButton();
            this.oucComboButtonCostCentre = new VELVETRO.OUCComboButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.oucComboButtonBudget = new VELVETRO.OUCComboButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxDelay
            // 
            this.checkBoxDelay.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxDelay.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxDelay.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.checkBoxDelay.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(115, 185, 104);
            this.checkBoxDelay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxDelay.Image = global::JaldaDor.Properties.Resources.Delay;
            this.checkBoxDelay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxDelay.Location = new System.Drawing.Point(6, 361);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(30, 26);
            this.checkBoxDelay.TabIndex = 117;
            this.checkBoxDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxDelay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.checkBoxDelay, "Delay  (Alt + Z)");
            this.checkBoxDelay.UseVisualStyleBackColor = true;
            this.checkBoxDelay.CheckedChanged += new System.EventHandler(this.checkBoxDelay_CheckedChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(1, 144);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(175, 23);
            this.label15.TabIndex = 101;
            this.label15.Text = "Comment";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(408, 20);
            this.textBoxDocumentNumber.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.textBoxDocumentNumber.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(41, 20);
            this.textBoxDocumentNumber.TabIndex = 1;
            this.textBoxDocumentNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.textBoxDocumentNumber.Visible = false;
            this.textBoxDocumentNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDocumentNumber_KeyPress);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(11, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(70, 23);
            this.label13.TabIndex = 100;
            this.label13.Text = "Number";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.dataTreeGridViewEntries);
            this.groupBox1.Location = new System.Drawing.Point(6, 165);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(675, 192);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "CPV codes";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewItem,
            this.toolStripButtonUpdateItem,
            this.toolStripButtonDeleteItem,
            this.toolStripSeparator1,
            this.toolStripButtonPurchasePlanResult,
            this.toolStripButtonBudgetResult});
            this.toolStrip1.Location = new System.Drawing.Point(5, 20);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(155, 25);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "Action";
            // 
            // toolStripButtonAddNewItem
            // 
            this.toolStripButtonAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewItem.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewItem.Name = "toolStripButtonAddNewItem";
            this.toolStripButtonAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewItem.Text = "Add record - Ins";
            this.toolStripButtonAddNewItem.Click += new System.EventHandler(this.toolStripButtonAddNewItem_Click);
            // 
            // toolStripButtonUpdateItem
            // 
            this.toolStripButtonUpdateItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdateItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdateItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdateItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdateItem.Name = "toolStripButtonUpdateItem";
            this.toolStripButtonUpdateItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdateItem.Text = "Update - F2";
            this.toolStripButtonUpdateItem.Click += new System.EventHandler(this.toolStripButtonUpdateItem_Click);
            // 
            // toolStripButtonDeleteItem
            // 
            this.toolStripButtonDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteItem.Name = "toolStripButtonDeleteItem";
            this.toolStripButtonDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteItem.Text = "Delete record - Del";
            this.toolStripButtonDeleteItem.Click += new System.EventHandler(this.toolStripButtonDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonPurchasePlanResult
            // 
            this.toolStripButtonPurchasePlanResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPurchasePlanResult.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPurchasePlanResult.Image")));
            this.toolStripButtonPurchasePlanResult.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPurchasePlanResult.Name = "toolStripButtonPurchasePlanResult";
            this.toolStripButtonPurchasePlanResult.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPurchasePlanResult.Text = "Purchase plan results";
            this.toolStripButtonPurchasePlanResult.Click += new System.EventHandler(this.toolStripButtonPurchasePlanResult_Click);
            // 
            // toolStripButtonBudgetResult
            // 
            this.toolStripButtonBudgetResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBudgetResult.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBudgetResult.Image")));
            this.toolStripButtonBudgetResult.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBudgetResult.Name = "toolStripButtonBudgetResult";
            this.toolStripButtonBudgetResult.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonBudgetResult.Text = "Budget results";
            this.toolStripButtonBudgetResult.Click += new System.EventHandler(this.toolStripButtonBudgetResult_Click);
            // 
            // dataTreeGridViewEntries
            // 
            this.dataTreeGridViewEntries.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataTreeGridViewEntries.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridViewEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridViewEntries.CurrentColumnIndex = -1;
            this.dataTreeGridViewEntries.CurrentRowIndex = -1;
            this.dataTreeGridViewEntries.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridViewEntries.Location = new System.Drawing.Point(5, 48);
            this.dataTreeGridViewEntries.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridViewEntries.Name = "dataTreeGridViewEntries";
            this.dataTreeGridViewEntries.OUCSetChartXML = null;
            this.dataTreeGridViewEntries.Size = new System.Drawing.Size(667, 139);
            this.dataTreeGridViewEntries.TabIndex = 0;
            this.dataTreeGridViewEntries.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridViewEntries_BeforeInsert);
            this.dataTreeGridViewEntries.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridViewEntries_BeforeUpdate);
            this.dataTreeGridViewEntries.BeforeStartUpdate += new VELVETRO.BeforeStartUpdateEventHandler(this.dataTreeGridViewEntries_BeforeStartUpdate);
            this.dataTreeGridViewEntries.ComboButtonButtonClick += new VELVETRO.ComboButtonButtonEventHandler(this.dataTreeGridViewEntries_ComboButtonButtonClick);
            this.dataTreeGridViewEntries.ComboButtonListNeeded += new VELVETRO.ComboButtonListNeededEventHandler(this.dataTreeGridViewEntries_ComboButtonListNeeded);
            this.dataTreeGridViewEntries.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridViewEntries_AfterUpdate);
            this.dataTreeGridViewEntries.AfterDelete += new VELVETRO.AfterDeleteEventHandler(this.dataTreeGridViewEntries_AfterDelete);
            this.dataTreeGridViewEntries.SelectionChanged += new System.EventHandler(this.dataTreeGridViewEntries_SelectionChanged);
            this.dataTreeGridViewEntries.Leave += new System.EventHandler(this.dataTreeGridViewEntries_Leave);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(598, 361);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 27);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(507, 361);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 27);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "Save";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(249, 39);
            this.label2.TabIndex = 98;
            this.label2.Text = "Transaction date";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePickerTransactionDate
            // 
            this.dateTimePickerTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerTransactionDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTransactionDate.Location = new System.Drawing.Point(256, 34);
            this.dateTimePickerTransactionDate.Name = "dateTimePickerTransactionDate";
            this.dateTimePickerTransactionDate.Size = new System.Drawing.Size(131, 23);
            this.dateTimePickerTransactionDate.TabIndex = 0;
            this.dateTimePickerTransactionDate.ValueChanged += new System.EventHandler(this.dateTimePickerTransactionDate_ValueChanged);
            // 
            // textBoxTransactionDocumentNumber
            // 
            this.textBoxTransactionDocumentNumber.Location = new System.Drawing.Point(87, 46);
            this.textBoxTransactionDocumentNumber.Name = "textBoxTransactionDocumentNumber";
            this.textBoxTransactionDocumentNumber.Size = new System.Drawing.Size(122, 20);
            this.textBoxTransactionDocumentNumber.TabIndex = 1;
            this.textBoxTransactionDocumentNumber.TextChanged += new System.EventHandler(this.textBoxTransactionDocumentNumber_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(249, 23);
            this.label3.TabIndex = 103;
            this.label3.Text = "Transaction type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelPurchasePlanransactionType
            // 
            this.labelPurchasePlanransactionType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPurchasePlanransactionType.Location = new System.Drawing.Point(256, 3);
            this.labelPurchasePlanransactionType.Name = "labelPurchasePlanransactionType";
            this.labelPurchasePlanransactionType.Size = new System.Drawing.Size(201, 23);
            this.labelPurchasePlanransactionType.TabIndex = 104;
            this.labelPurchasePlanransactionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.dateTimePickerDocumentDate);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.textBoxTransactionDocumentNumber);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.textBoxDocumentNumber);
            this.groupBox3.Location = new System.Drawing.Point(463, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(212, 81);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Document";
            // 
            // dateTimePickerDocumentDate
            // 
            this.dateTimePickerDocumentDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePickerDocumentDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDocumentDate.Location = new System.Drawing.Point(86, 15);
            this.dateTimePickerDocumentDate.Name = "dateTimePickerDocumentDate";
            this.dateTimePickerDocumentDate.Size = new System.Drawing.Size(123, 23);
            this.dateTimePickerDocumentDate.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 23);
            this.label1.TabIndex = 101;
            this.label1.Text = "Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(1, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(249, 23);
            this.label4.TabIndex = 105;
            this.label4.Text = "Purchase plan";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelWarning.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.labelWarning.Location = new System.Drawing.Point(42, 362);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(455, 27);
            this.labelWarning.TabIndex = 115;
            // 
            // oucComboButtonPurchasePlan
            // 
            this.oucComboButtonPurchasePlan.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.oucComboButtonPurchasePlan.BackColor = System.Drawing.Color.White;
            this.oucComboButtonPurchasePlan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonPurchasePlan.Location = new System.Drawing.Point(256, 60);
            this.oucComboButtonPurchasePlan.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonPurchasePlan.Multiline = false;
            this.oucComboButtonPurchasePlan.Name = "oucComboButtonPurchasePlan";
            this.oucComboButtonPurchasePlan.Size = new System.Drawing.Size(201, 23);
            this.oucComboButtonPurchasePlan.TabIndex = 2;
            this.oucComboButtonPurchasePlan.Tag = "";
            this.oucComboButtonPurchasePlan.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonPurchasePlan_OUCComboButtonChanged);
            // 
            // oucComboButtonComment
            // 
            this.oucComboButtonComment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.oucComboButtonComment.BackColor = System.Drawing.Color.White;
            this.oucComboButtonComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonComment.Location = new System.Drawing.Point(179, 144);
            this.oucComboButtonComment.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonComment.Multiline = false;
            this.oucComboButtonComment.Name = "oucComboButtonComment";
            this.oucComboButtonComment.Size = new System.Drawing.Size(496, 23);
            this.oucComboButtonComment.TabIndex = 5;
            this.oucComboButtonComment.Tag = "";
            this.oucComboButtonComment.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonComment_OUCComboButtonChanged);
            // 
            // oucComboButtonCostCentre
            // 
            this.oucComboButtonCostCentre.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.oucComboButtonCostCentre.BackColor = System.Drawing.Color.White;
            this.oucComboButtonCostCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonCostCentre.Location = new System.Drawing.Point(179, 114);
            this.oucComboButtonCostCentre.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonCostCentre.Multiline = false;
            this.oucComboButtonCostCentre.Name = "oucComboButtonCostCentre";
            this.oucComboButtonCostCentre.Size = new System.Drawing.Size(496, 23);
            this.oucComboButtonCostCentre.TabIndex = 4;
            this.oucComboButtonCostCentre.Tag = "";
            this.oucComboButtonCostCentre.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonCostCentre_OUCComboButtonChanged_1);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(1, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(175, 23);
            this.label5.TabIndex = 119;
            this.label5.Text = "Cost centre";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(1, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(249, 23);
            this.label6.TabIndex = 121;
            this.label6.Text = "Budget";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // oucComboButtonBudget
            // 
            this.oucComboButtonBudget.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.oucComboButtonBudget.BackColor = System.Drawing.Color.White;
            this.oucComboButtonBudget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.oucComboButtonBudget.Location = new System.Drawing.Point(256, 87);
            this.oucComboButtonBudget.Margin = new System.Windows.Forms.Padding(0);
            this.oucComboButtonBudget.Multiline = false;
            this.oucComboButtonBudget.Name = "oucComboButtonBudget";
            this.oucComboButtonBudget.Size = new System.Drawing.Size(201, 23);
            this.oucComboButtonBudget.TabIndex = 3;
            this.oucComboButtonBudget.Tag = "";
            this.oucComboButtonBudget.OUCComboButtonChanged += new VELVETRO.OUCComboButtonEventHandler(this.oucComboButtonBudget_OUCComboButtonChanged);
            // 
            // FormPurchasePlanTransactionUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 389);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.oucComboButtonBudget);
            this.Controls.Add(this.oucComboButtonCostCentre);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.checkBoxDelay);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.oucComboButtonPurchasePlan);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.labelPurchasePlanransactionType);
            this.Controls.Add(this.dateTimePickerTransactionDate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.oucComboButtonComment);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(700, 427);
            this.Name = "FormPurchasePlanTransactionUpdate";
            this.Text = "Purchase plan transaction";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPurchasePlanTransactionUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPurchasePlanTransactionUpdate_FormClosed);
            this.Load += new System.EventHandler(this.FormPurchasePlanTransactionUpdate_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPurchasePlanTransactionUpdate_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDocumentNumber)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
