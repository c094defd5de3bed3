/*
 * Edits one budget transaction and its list of cost-unit entries in a dialog. The constructor
 * takes the database, the action and an ID, or a BudgetTransaction object built elsewhere. Init
 * loads, duplicates or creates that object and fills the controls, and SetEntries binds its
 * EntriesView table to the grid. Load then restores the layout, translates the form and starts a
 * dirty tracker. Grid and combo handlers query cost units, budgets, cost centres, comments and
 * agreements into the shared ListForBrows table and write the choices back into
 * MyBudgetTransaction. Save validates, calls Update, records the budget, raises
 * GetBudgetTransactionUpdateID and closes; closing asks for confirmation while the form is dirty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{  
    /// <summary>
    /// Signature of the event raised after a successful save. Its arguments carry the update
    /// action, the saved transaction ID as a string and a true flag.
    /// </summary>
    public delegate void GetBudgetTransactionUpdateIDEventHandler(object sender, GetBudgetTransactionUpdateIDEventArgs e);  //Documentation
    public partial class FormBudgetTransactionUpdate : Form
    {
        /// <summary>
        /// Raised only from buttonOK_Click, after Update has succeeded and DialogResult is set, but
        /// before the form closes.
        /// </summary>
        public event GetBudgetTransactionUpdateIDEventHandler GetBudgetTransactionUpdateID;
        /// <summary>
        /// Skips raising when no handler is attached, so a form opened without subscribers can
        /// still save.
        /// </summary>
        protected virtual void OnGetBudgetTransactionUpdateID(GetBudgetTransactionUpdateIDEventArgs e)
        {  //Documentation
            if (GetBudgetTransactionUpdateID != null)
                GetBudgetTransactionUpdateID(this, e); //Event
        }

        /// <summary>
        /// Holds the transaction to load or duplicate on entry. After a save it is overwritten with
        /// the saved object's ID, so callers can read it back.
        /// </summary>
        public int ID;
        /// <summary>
        /// Stores an ActionTypeENUM value as an int. When an external object is passed in, Init
        /// replaces it with that object's own UpdateAction.
        /// </summary>
        public int UpdateAction;

        /// <summary>
        /// Helper for settings, translation, error display and required-field alarms. It is
        /// disposed first in FormClosed.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();  //Object for Tools
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();  //Object for Tools
        /// <summary>
        /// Replaced by the caller's object when one is passed to the constructor. Only an instance
        /// created here is disposed on close.
        /// </summary>
        OA_BusinessObject.BudgetTransaction MyBudgetTransaction = new BudgetTransaction(); //Object BusinessObject
        OA_BusinessObject.Budget MyBudget = new Budget(); //Object BusinessObject
        OA_BusinessObject.Comments MyComments = new Comments(); //Object BusinessObject
        OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit(); //Object BusinessObject
        OA_BusinessObject.CostCentre MyCostCentre = new CostCentre(); //Object BusinessObject
        OA_BusinessObject.Agreement MyAgreement = new Agreement(); //Object BusinessObject

        /// <summary>
        /// Assigned in Load by TranslateForm. Its BaseName is passed to the error message when
        /// Update fails in buttonOK_Click.
        /// </summary>
        ResourceManager LocRM;
        
        /// <summary>
        /// Scratch table shared by every ListFillData call in this form. Each combo query refills
        /// it before its rows are copied into the combo list, so it holds no state between lookups.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        OA_BusinessObject.DataBase ActiveDatabase; //Object Data Access Layer
        /// <summary>
        /// Kept as a field so the cost-unit picker opened from the grid can be read after
        /// ShowDialog returns.
        /// </summary>
        FormCostUnit MyFormCostUnit;

        /// <summary>
        /// Created in Load, not in the constructor. Handlers that read IsDirty, such as Save and
        /// FormClosing, therefore expect Load to have run.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        bool isDBCompactEdition = false; //Is the database in the CE Edition 
        SqlConnection DBConnection = null;  // SQL-connection 
        SqlCeConnection DBCeConnection = null;  // SQLCE Connection

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// True until Init finishes, so the ValueChanged handler of the transaction date picker
        /// ignores the values Init assigns.
        /// </summary>
        private bool InitializingFlag = true;

        /// <summary>
        /// Date format read from settings in Init. It is applied to both date pickers and used to
        /// format budget period dates.
        /// </summary>
        String TransactionDateFormat;
        /// <summary>
        /// Numeric format for the agreement amount shown in labelAgreementDescription, read from
        /// settings with a default of "#0.00;-#0.00;#".
        /// </summary>
        String NominalFormat;

        /// <summary>
        /// Set true at the end of Load and false in FormClosing. DelayAction ignores checkbox
        /// changes while it is false, which covers the initial Checked assignment in Init.
        /// </summary>
        private bool FormAlreadyActivated;

        bool BOBudgetTransactionIsExternal = false; //Budget transaction object created inside the formul (Normal case) or outside of forms (External case)
        private int BudgetTransactionType;

        private int RowsCountBeforeUpdate;
        private DataTable RowBeforeUpdate;
        private DataTable RowAfterUpdate;

        /// <summary>
        /// Entry row to select when an existing transaction opens. SetPosition looks it up by
        /// OA_ManagerialEntriesID.
        /// </summary>
        private int OA_ManagerialEntriesIDForSetCursor;

        /// <summary>
        ///  Constructor WIN edition
        /// </summary>
        public FormBudgetTransactionUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.BudgetTransaction pBudgetTransaction = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pBudgetTransactionType = 0)
        {
            // The edition flag decides which one of the two connections is copied from the
            // database object; the other stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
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
            OA_ManagerialEntriesIDForSetCursor = pOA_ManagerialEntriesIDForSetCursor;
            // A caller-supplied object marks the form as external. Init then skips loading, Load
            // flags the form dirty so Save always calls Update, and FormClosed leaves the object
            // undisposed.
            if (pBudgetTransaction != null)
            {
                BOBudgetTransactionIsExternal = true;
                MyBudgetTransaction = pBudgetTransaction;
            }
            // For a new blank transaction this type chooses which kind AddNew creates. Duplicate
            // and Get overwrite it with the loaded object's type.
            BudgetTransactionType = pBudgetTransactionType;

            // Controls must exist before Init, which writes to them.
            InitializeComponent(); //Designer comands


            this.ShowInTaskbar = false;

            // The form shows its own taskbar button only when it has no owner form.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            
            // An exception from Init is added to the database's error list instead of being
            // thrown. Load shows those errors once the form appears, because it checks
            // ErrorsCount.
            try
            {
                Init(); //Init this form 
            }
            catch (System.Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }


        /// <summary>
        /// Loads or builds the transaction object and copies it into the controls. It returns false
        /// when Duplicate, AddNew or Get fails, leaving the remaining controls unfilled and
        /// InitializingFlag still true.
        /// </summary>
        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;


            //Settings
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
                                                                                                                                    //Init Date pickers
            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            // Both pickers use the same format from the "CurrentSettings/DateFormat" setting,
            // which defaults to "dd.MM.yyyy".
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            dateTimePickerDocumentDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerDocumentDate.CustomFormat = TransactionDateFormat;

            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyDORVOTRO_Interface, true);

            // Loading happens only when this form owns the object; an external object is already
            // filled in.
            if (!BOBudgetTransactionIsExternal)
            {
                //Init Object
                switch (UpdateAction)
                {
                    case (int)ActionTypeENUM.ActionType_Insert:
                        // On insert, a nonzero ID means copy that transaction through Duplicate
                        // and take over its type. ID 0 creates an empty transaction of the
                        // requested type.
                        if (ID != 0)
                        {
                            if (!MyBudgetTransaction.Duplicate(ActiveDatabase, ID)) return false;
                            BudgetTransactionType = (int)MyBudgetTransaction.BudgetTransactionType;
                        }
                        else
                        {
                            if (!MyBudgetTransaction.AddNew(ActiveDatabase, BudgetTransactionType)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        // Update loads the stored transaction by ID, and its stored type replaces
                        // the constructor argument.
                        if (!MyBudgetTransaction.Get(ID, ActiveDatabase, true)) return false;
                        BudgetTransactionType = (int)MyBudgetTransaction.BudgetTransactionType;

                        break;
                }
            }
            else
            {
                // Takes the enum action from the external object, because the int constructor
                // argument does not apply to an object prepared elsewhere. GetHashCode of an
                // int-based enum yields its numeric value.
                UpdateAction = MyBudgetTransaction.UpdateAction.GetHashCode();
            }


            // Only inserts change the caption; updates keep the designer text.
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert )
            {
                this.Text = "New budget transaction";
            }

            // The type label shows the kind in text and colour. Only the commitment kind reveals
            // the four agreement controls, which are hidden in the designer.
            switch (BudgetTransactionType)
            {
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved:
                    labelBudgeTransactionType.Text = "Approved";
                    labelBudgeTransactionType.BackColor = Color.White;
                    break;
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Modification:
                    labelBudgeTransactionType.Text = "Modification";
                    labelBudgeTransactionType.BackColor = MyVELVETRO_Tools.BackColorBudgetModification;
                    break;
                case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment:
                    labelBudgeTransactionType.Text = "Commitment";
                    labelBudgeTransactionType.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                    labelAgreement.Visible = true;
                    oucComboButtonAgreement.Visible = true;
                    labelAgreementDescription.Visible = true;
                    buttonAgreement.Visible = true;
                    break;
            }

            //Init dispaly date
            dateTimePickerTransactionDate.Value = MyBudgetTransaction.TransactionDate;
            // Pickers take their dates from the object. The numeric box set next shows 1 when the
            // object's DocumentNumber is 0; for example, 15 shows as 15 and 0 shows as 1.
            dateTimePickerDocumentDate.Value = MyBudgetTransaction.DocumentDate;
            //Init document number
            textBoxDocumentNumber.Value = MyBudgetTransaction.DocumentNumber == 0 ? 1 : MyBudgetTransaction.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyBudgetTransaction.TransactionDocumentNumber;
            //Init Budget
            if (MyBudgetTransaction.OA_BudgetID != 0)
            {
                // The budget name is written only when a budget is linked. With OA_BudgetID 0 the
                // box keeps its empty designer text.
                oucComboButtonBudget.textBox1.Text = MyBudgetTransaction.Budget;
            }
            oucComboButtonCostCentre.textBox1.Text = MyBudgetTransaction.CostCentreName;
            //Init Comment
            oucComboButtonComment.textBox1.Text = MyBudgetTransaction.Comment;
            // Set while FormAlreadyActivated is still false, so DelayAction returns without
            // writing back to the object.
            checkBoxDelay.Checked = MyBudgetTransaction.TransactionDelay;
            //Agreement
            oucComboButtonAgreement.textBox1.Text = MyBudgetTransaction.AgreementDocumentNumber;
            // Description format is "[code] debtor/creditor (amount)"; for example, code C1, name
            // Acme and amount 1200 with the default format give "[C1] Acme (1200.00)".
            labelAgreementDescription.Text = "[" + MyBudgetTransaction.DebitorCreditorCode + "] " + MyBudgetTransaction.DebitorCreditor + " (" + MyBudgetTransaction.AgreementAmount.ToString(NominalFormat) + ")";


            // Grid binding comes after the header fields, because SetEntries needs
            // BudgetTransactionType, which the switch above may have replaced.
            SetEntries();

            Cursor.Current = Cursors.Default;

            dateTimePickerTransactionDate.Focus();

            // From here on, date picker changes are treated as user edits.
            InitializingFlag = false;

            return true;
        }

        /// <summary>
        /// Save handler, also called by KeyDown on Return with null arguments; it uses neither
        /// sender nor e. A missing budget or an empty entry list raises an alarm on the matching
        /// control and returns without saving.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (MyBudgetTransaction.OA_BudgetID == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(oucComboButtonBudget, true); 
                return;
            }
            if (MyBudgetTransaction.EntriesView.Rows.Count == 0)
            {
                dataTreeGridViewEntries.AlarmIsReaqired();
                return;
            }

            // Header controls are copied into the object only after validation passes, so a
            // rejected save leaves the object unchanged.
            Cursor.Current = Cursors.WaitCursor;

            //Set BL object
            MyBudgetTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MyBudgetTransaction.DocumentDate = dateTimePickerDocumentDate.Value;
            // The numeric box accepts only digits (see textBoxDocumentNumber_KeyPress), so its
            // text converts to an int.
            MyBudgetTransaction.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Text);
            MyBudgetTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyBudgetTransaction.Comment = oucComboButtonComment.textBox1.Text;
            MyBudgetTransaction.BudgetTransactionType = BudgetTransactionType;
            // The cost centre name typed in the box is written to the object only for approved
            // transactions. Other types keep whatever OA_CostCentreID and name the combo handler
            // already set.
            if (MyBudgetTransaction.BudgetTransactionType == (int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved)
            {
                MyBudgetTransaction.CostCentreName = oucComboButtonCostCentre.textBox1.Text;  //Save only for the BudgetTransactioType==0
            }

            // An insert always saves. An update saves only when the dirty tracker saw a change, so
            // pressing Save on an unchanged existing transaction skips Update but still closes
            // with OK.
            if ((MyBudgetTransaction.UpdateAction != ActionTypeENUM.ActionType_Update) || ((MyBudgetTransaction.UpdateAction == ActionTypeENUM.ActionType_Update) && _dirtyTracker.IsDirty == true))
            {  //Update changes

                dataTreeGridViewEntries.Refresh();

                // On failure the grid is refreshed again, the error is shown, and the form stays
                // open with the dirty state unchanged so the user can retry.
                if (!MyBudgetTransaction.Update())
                {
                    dataTreeGridViewEntries.Refresh();
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, false);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Reads the ID back from the object, so an insert passes its newly assigned key to the
            // event and to callers reading the ID field.
            ID = MyBudgetTransaction.ID;

            // Cleared before Close so FormClosing does not ask the user to confirm discarding
            // changes that were just saved.
            _dirtyTracker.IsDirty = false;

            // Remembers the last budget per database under a key such as "OA_BudgetID/Main" when
            // the database is named Main.
            MyVELVETRO_Tools.SetSetting("BudgetTransaction", "OA_BudgetID/" + ActiveDatabase.DatabaseName, MyBudgetTransaction.OA_BudgetID.ToString(), MyDORVOTRO_Interface);


            DialogResult = DialogResult.OK;

            Cursor.Current = Cursors.Default;

            // Subscribers receive the int action, the ID text and a true flag before the form
            // closes.
            OnGetBudgetTransactionUpdateID(new GetBudgetTransactionUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs after the constructor's Init, so errors recorded there, including a caught Init
        /// exception, are shown here first.
        /// </summary>
        private void FormBudgetTransactionUpdate_Load(object sender, EventArgs e)
        {

            //Restore from UI
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            // The returned resource manager is kept for buttonOK_Click's error message.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            FormAlreadyActivated = true;
            dateTimePickerTransactionDate.Select();

            SetPosition();

            // The tracker is created after Init has filled every control, so the loaded values
            // count as the clean state.
            _dirtyTracker = new ClassFormDirtyTracker(this);

            // An external object is treated as changed from the start, so Save always calls Update
            // and closing warns.
            if (BOBudgetTransactionIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Selects the entry requested by the caller in the grid. Inserts are skipped because a new
        /// or duplicated transaction has no stored entry to match. FindInDataTable returning -1
        /// leaves the selection as it is.
        /// </summary>
        private void SetPosition()
        {
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                return;
            }

            Int32 RowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewEntries.SourceDataTable, "OA_ManagerialEntriesID", OA_ManagerialEntriesIDForSetCursor.ToString(), 0);
            if (RowIndex != -1)
            {
                // Column -1 selects the row without choosing a particular column.
                dataTreeGridViewEntries.SetCurrentCell(-1, RowIndex);
            }

        }

        /// <summary>
        /// A dirty form asks for confirmation; answering no cancels the close and keeps the form
        /// open. Otherwise the grid style and form options are saved, and the dirty flag is cleared
        /// in case the close is repeated.
        /// </summary>
        private void FormBudgetTransactionUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            dataTreeGridViewEntries.SaveGridStyle();

            //Save in UI
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            FormAlreadyActivated = false;

            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// The Escape and Return shortcuts act only when DetectFocusOnFormControll returns true;
        /// KeyPreview in the designer lets the form see these keys before its controls.
        /// </summary>
        private void FormBudgetTransactionUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Setting Entries View
        /// </summary>
        /// <returns></returns>
        private void SetEntries()
        {

            dataTreeGridViewEntries.EnableInsert = true;
            dataTreeGridViewEntries.EnableUpdate = true;
            dataTreeGridViewEntries.EnableDelete = true;
            dataTreeGridViewEntries.EnableFined = true;
            dataTreeGridViewEntries.EnableStyle = true;
            dataTreeGridViewEntries.DLL_NameForTranslate = this.GetType().Namespace;

            dataTreeGridViewEntries.SetDataSourse(MyBudgetTransaction.EntriesView, ActiveDatabase, null, "ViewOA_BudgetTransactionEntries", this.Name + "/BudgetTransactionEntries/" + BudgetTransactionType, MyDORVOTRO_Interface, "", "", null, null, null);

            // Types 0 and 1 hide the two commitment cost unit columns; type 2 shows them. Any
            // other value leaves the bound defaults unchanged.
            switch (BudgetTransactionType)
            {
                case 0:
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit code"].Visible = false;
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit"].Visible = false;
                    break;
                case 1:
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit code"].Visible = false;
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit"].Visible = false;
                    break;
                case 2:
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit code"].Visible = true;
                    dataTreeGridViewEntries.treeGridView1.Columns["Commitment cost unit"].Visible = true;
                    break;
            }
        }
        //Grid----Button
        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            // Raises BeforeInsert first, which refuses the row while no budget is selected.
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
        //Grid----Comobo-List
        private void dataTreeGridViewEntries_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Code":
                case "Cost unit":
                    e.ComboList.Clear();
                    // Free text is not accepted; the cell must take a value from this list.
                    e.ForceToChooseFromComboList = true;

                    String ParentFilter = "";
                    // For any type other than approved, only cost units already used in entries of
                    // approved or modification transactions (types 0 and 1) of the same budget are
                    // offered.
                    if (MyBudgetTransaction.BudgetTransactionType != (int)(int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved)
                    {
                        ParentFilter = "AND ([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    }

                    // Code matches as a prefix, or anywhere when
                    // ComboButtonListEnableItemCodeContecstSearch is on; Name always matches
                    // anywhere. Typing "ab" with context search off gives Code LIKE N'AB%' OR Name
                    // LIKE N'%AB%'. The result is limited to ComboButtonListItemsCount rows
                    // ordered by Code.
                    if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == true ? "%" : "") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') " + ParentFilter, "[Code]"))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // The second value depends on the column being edited: the "Code" column
                        // gets the code, the "Cost unit" column gets the name.
                        e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), (e.ColumnName == "Code" ? ListForBrows.Rows[i]["Code"].ToString() : ListForBrows.Rows[i]["Name"].ToString()), ListForBrows.Rows[i]["OA_CostUnitID"].ToString());
                    }
                    break;
                case "Commitment cost unit code":
                case "Commitment cost unit":
                    e.ComboList.Clear();
                    e.ForceToChooseFromComboList = true;

                    // Commitment cost units are limited to the row's own cost unit or units whose
                    // ParentID is in the list from GetCostUnitProgeny, and are then filtered by
                    // the typed text in the same way.
                    if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "([OA_CostUnitID]=" + dataTreeGridViewEntries.SourceDataTable.Rows[e.RowIndex]["OA_CostUnitID"].ToString() + " OR [ParentID] IN (" + GetCostUnitProgeny(e.RowIndex) + ")) AND (UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == true ? "%" : "") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')", "[Code]"))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_CostUnitID"].ToString());
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns the list built by GetProgenyParents for the row's OA_CostUnitID. The callers
        /// insert it verbatim inside an SQL IN (...) clause.
        /// </summary>
        private String GetCostUnitProgeny(Int32 e_RowIndex)
        {
            String ProgenyList = "";

            MyDORVOTRO_Tools.GetProgenyParents(ref ProgenyList, "OA_CostUnit", "OA_CostUnitID", dataTreeGridViewEntries.SourceDataTable.Rows[e_RowIndex]["OA_CostUnitID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            return ProgenyList;
        }
        //Grid----Before-Update

        private void dataTreeGridViewEntries_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {

            switch (e.ColumnName)
            {
                case "Code":
                case "Cost unit":
                    // Text with no tag was typed rather than picked from the list, so it is
                    // ignored.
                    if ((e.TagValue == "") && (MyDORVOTRO_Tools.GetStringValue(e.NewValue) != ""))
                    {
                        e.Cancel = true;
                        break;
                    }
                    // A picked value equal to the old text is a no-op, so no rows are rewritten.
                    if ((e.TagValue != "") && (MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        e.Cancel = true;
                        break;
                    }
                    int[] IndexForInsertCostUnit = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < IndexForInsertCostUnit.Length; i++)
                    {
                        // The tag carries the cost unit ID supplied by the combo list or by
                        // ComboButtonButtonClick.
                        MyBudgetTransaction.EntriesView.Rows[IndexForInsertCostUnit[i]]["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue.ToString());
                    }
                    e.Cancel = true;
                    break;
                case "Commitment cost unit code":
                case "Commitment cost unit":
                    if ((e.TagValue == "") && (MyDORVOTRO_Tools.GetStringValue(e.NewValue) != ""))
                    {
                        e.Cancel = true;
                        break;
                    }
                    if ((e.TagValue != "") && (MyDORVOTRO_Tools.GetStringValue(e.NewValue) == MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        e.Cancel = true;
                        break;
                    }
                    int[] IndexForInsertCostUnitCommitmentUnit = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < IndexForInsertCostUnitCommitmentUnit.Length; i++)
                    {
                        MyBudgetTransaction.EntriesView.Rows[IndexForInsertCostUnitCommitmentUnit[i]]["OA_CostUnitIDCommitment"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue.ToString());
                    }
                    e.Cancel = true;
                    break;
                case "Amount":
                    int[] IndexForInsertAmount = dataTreeGridViewEntries.GetSelectedRowIndexes();
                    for (int i = 0; i < IndexForInsertAmount.Length; i++)
                    {
                        // The amount text is parsed by GetDoubleValue and copied to every selected
                        // row in the same way.
                        MyBudgetTransaction.EntriesView.Rows[IndexForInsertAmount[i]]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(e.NewValue.ToString());
                    }
                    e.Cancel = true;
                    break;
            }

            // Redraws the grid from EntriesView, so the values written above appear even though
            // the edit was cancelled.
            dataTreeGridViewEntries.Refresh();
        }

        private void dataTreeGridViewEntries_AfterUpdate(object sender, AfterUpdateArgs e)
        {

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor");

        }

        /// <summary>
        /// Comment combo. Typing lists matching stored comments, with single quotes doubled for the
        /// SQL literal. The button opens the comments picker, and each chosen comment is appended
        /// to the text.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + oucComboButtonComment.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


                for (Int32 i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {   //Show form
                FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma list. Each ID is looked up and joined with a space,
                    // so picking "3,7" into an empty box gives the text of comment 3, a space,
                    // then the text of comment 7.
                    string[] MyArray = MyFormComments.SelectedIDs.Split(',');
                    for (Int32 i = 0; i < MyArray.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyArray[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyArray[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }

                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;  //Set the mouse cursor to the last character of field
                    return;
                }
            }

        }

        /// <summary>
        /// Handles the browse button in a cost unit cell with a multi-select picker. The first
        /// selected ID goes into every selected row, and each additional ID gets a new entry row;
        /// selecting "5,8,9" sets 5 on the selected rows and appends two rows with 8 and 9.
        /// </summary>
        private void dataTreeGridViewEntries_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Code":
                case "Cost unit":
                    int CostUnitID = MyDORVOTRO_Tools.GetIntValue(MyBudgetTransaction.EntriesView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());
                    String AdditionalWherr = "";
                    // Non-approved types are limited to cost units already used in approved or
                    // modification entries of the same budget, the same rule as the drop-down
                    // list.
                    if (MyBudgetTransaction.BudgetTransactionType != (int)(int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved)
                    {
                        AdditionalWherr = "([OA_CostUnitID] IN (SELECT [OA_CostUnitID] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + " AND ([BudgetTransactionType]=0 OR [BudgetTransactionType]=1))))";
                    }
                    MyFormCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CostUnitID.ToString(), AdditionalWherr, "", true);
                    // A cancelled picker or an empty selection changes nothing, but the edit is
                    // still finished below.
                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK && MyFormCostUnit.SelectedIDs != "")
                    {
                        String[] CostUnitIDs = MyFormCostUnit.SelectedIDs.Split(',');
                        // The loop starts at index 1 because index 0 is applied to the existing
                        // selected rows further down.
                        for (Int32 i = 1; i < CostUnitIDs.Length; i++)
                        {
                            DataRow LocTempRow = MyBudgetTransaction.EntriesView.NewRow();
                            MyBudgetTransaction.EntriesView.Rows.Add(LocTempRow);
                            MyBudgetTransaction.EntriesView.Rows[MyBudgetTransaction.EntriesView.Rows.Count - 1]["OA_CostUnitID"] = CostUnitIDs[i];
                        }

                        int[] IndexForInsert = dataTreeGridViewEntries.GetSelectedRowIndexes();
                        for (Int32 i = 0; i < IndexForInsert.Length; i++)
                        {
                            MyBudgetTransaction.EntriesView.Rows[IndexForInsert[i]]["OA_CostUnitID"] = CostUnitIDs[0];
                        }
                        // The tag and current column are set so the grid ends the edit on the
                        // chosen unit.
                        e.TagValue = CostUnitIDs[0];
                        dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                        dataTreeGridViewEntries.Refresh();
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                    }
                    e.Finish = true;
                    break;
                case "Commitment cost unit code":
                case "Commitment cost unit":
                    int CostUnitIDCommitment = MyDORVOTRO_Tools.GetIntValue(MyBudgetTransaction.EntriesView.Rows[e.RowIndex]["OA_CostUnitIDCommitment"].ToString());
                    // The picker is limited to the row's cost unit and the units whose parent is
                    // in its progeny list, matching the commitment drop-down filter.
                    MyFormCostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CostUnitIDCommitment.ToString(), "([OA_CostUnitID]=" + MyBudgetTransaction.EntriesView.Rows[e.RowIndex]["OA_CostUnitID"].ToString() + " OR [ParentID] IN (" + GetCostUnitProgeny(e.RowIndex) + "))", "", true);
                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK && MyFormCostUnit.SelectedIDs != "")
                    {
                        String[] CostUnitIDs = MyFormCostUnit.SelectedIDs.Split(',');
                        for (Int32 i = 1; i < CostUnitIDs.Length; i++)
                        {
                            DataRow LocTempRow = MyBudgetTransaction.EntriesView.NewRow();
                            MyBudgetTransaction.EntriesView.Rows.Add(LocTempRow);
                            // New rows copy the base cost unit of the clicked row, so each extra
                            // commitment unit stays paired with the same base unit.
                            MyBudgetTransaction.EntriesView.Rows[MyBudgetTransaction.EntriesView.Rows.Count - 1]["OA_CostUnitID"] = MyBudgetTransaction.EntriesView.Rows[e.RowIndex]["OA_CostUnitID"];
                            MyBudgetTransaction.EntriesView.Rows[MyBudgetTransaction.EntriesView.Rows.Count - 1]["OA_CostUnitIDCommitment"] = CostUnitIDs[i];
                        }

                        int[] IndexForInsert = dataTreeGridViewEntries.GetSelectedRowIndexes();
                        for (Int32 i = 0; i < IndexForInsert.Length; i++)
                        {
                            MyBudgetTransaction.EntriesView.Rows[IndexForInsert[i]]["OA_CostUnitIDCommitment"] = CostUnitIDs[0];
                        }
                        e.TagValue = CostUnitIDs[0];
                        dataTreeGridViewEntries.CurrentColumnIndex = e.ColumnIndex;
                        dataTreeGridViewEntries.Refresh();
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                    }
                    e.Finish = true;
                    break;
            }
        }

        //Grid----Before-Update

        private void dataTreeGridViewEntries_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {  //For not updatable columns

            // Any earlier warning is cleared whenever an edit starts.
            labelWarning.Text = "";

            switch (e.ColumnName)
            {
                // Key and sequence columns are read-only in the grid.
                case "OA_ManagerialEntriesID":
                case "OA_TransactionsID":
                case "OA_CostUnitID":
                case "SequenceNumber":
                    e.Cancel = true;
                    break;
                case "Code":
                case "Cost unit":
                    break;
                case "Commitment cost unit code":
                case "Commitment cost unit":
                    // Commitment columns can be edited only on commitment transactions; on other
                    // types the edit is cancelled even if the column is visible.
                    if (BudgetTransactionType != (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)  //Only fort Commitment
                    {
                        e.Cancel = true;
                    }
                    break;
            }

        }

        /// <summary>
        /// Marks the "Cost unit" cell of the given row as required and shows a text prompt in the
        /// warning label.
        /// </summary>
        private void AlertApprovedCode(Int32 e_RowIndex)
        {
            dataTreeGridViewEntries.AlarmIsReaqired("Cost unit", e_RowIndex);
            labelWarning.Text = "First select the cost unit!";
        }

        /// <summary>
        /// After Init, changing the transaction date copies it to the document date, both in the
        /// object and in the picker. The document number boxes are then reloaded from the object
        /// after the date is assigned.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {

            if (InitializingFlag)
            {
                return;
            }

            MyBudgetTransaction.DocumentDate = dateTimePickerTransactionDate.Value;
            dateTimePickerDocumentDate.Value = dateTimePickerTransactionDate.Value;
            textBoxDocumentNumber.Value = MyBudgetTransaction.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyBudgetTransaction.TransactionDocumentNumber;

        }

        /// <summary>
        /// Key presses outside '0' to '9' are swallowed, which also blocks Backspace and the minus
        /// sign.
        /// </summary>
        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
                e.Handled = true;
        }

        /// <summary>
        /// Releases the helpers and business objects after the form is gone. A caller-supplied
        /// transaction is left for its owner, and GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormBudgetTransactionUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {

            ListForBrows = null;
            RowBeforeUpdate = null;
            RowAfterUpdate = null;

            MyVELVETRO_Tools.Dispose(); //it's should be first
            MyDORVOTRO_Tools.Dispose();
            if (!BOBudgetTransactionIsExternal) //Dispose only internal
            {
                MyBudgetTransaction.Dispose();
            }
            MyBudget.Dispose();
            MyComments.Dispose();
            MyCostCentre.Dispose();
            MyAgreement.Dispose();
            dataTreeGridViewEntries.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

        }

        /// <summary>
        /// Keeps the object in step with every keystroke, so the value is already current when Save
        /// or the date handler reads it.
        /// </summary>
        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            MyBudgetTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
        }

        /// <summary>
        /// Budget combo. Typing lists open budgets, those with Close null or empty, whose Name or
        /// Comment contains the text. The button opens the budget picker with the same open-budget
        /// filter. Return or Tab resolves the ID the combo stored in the text box Tag.
        /// </summary>
        private void oucComboButtonBudget_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyBudget.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBudget.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBudget.textBox1.Text.ToUpper()) + "%' ESCAPE '╚') AND ([Close] IS NULL OR [Close]=N'') ", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


                for (Int32 i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    DateTime StartDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[0]["Period start date"]);
                    DateTime EndDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListForBrows.Rows[0]["Period end date"]);
                    String StartDateString = StartDate.ToString(this.TransactionDateFormat);
                    String EndDateString = EndDate.ToString(this.TransactionDateFormat);

                    // Each list row holds "Name - Comment" for display, the Name for the box, and
                    // the budget ID for the Tag.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_BudgetID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormBudget MyFormBudget = new FormBudget(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyBudgetTransaction.OA_BudgetID.ToString(), " ([Close] IS NULL OR [Close]=N'') ", "", true); //Cleared flag
                if (MyFormBudget.ShowDialog() == DialogResult.OK)
                {
                    GetBudgetInfo(MyFormBudget.SelectedID);
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            { //return 
                GetBudgetInfo(MyDORVOTRO_Tools.GetIntValue(oucComboButtonBudget.textBox1.Tag.ToString()));
            }
        }

        /// <summary>
        /// Links a budget only if it loads. On failure OA_BudgetID and the displayed name keep
        /// their previous values.
        /// </summary>
        private void GetBudgetInfo(Int32 ID)
        {
            if (MyBudget.GetByID(ID, ActiveDatabase, true))
            {
                MyBudgetTransaction.OA_BudgetID = ID;
                oucComboButtonBudget.textBox1.Text = MyBudget.Name;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
            }
        }

        private void dataTreeGridViewEntries_Leave(object sender, EventArgs e)
        {
            labelWarning.Text = "";
        }

        private void dataTreeGridViewEntries_SelectionChanged(object sender, EventArgs e)
        {
            labelWarning.Text = "";
        }

        /// <summary>
        /// Refuses new entry rows until a budget is chosen and flags the budget combo.
        /// </summary>
        private void dataTreeGridViewEntries_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            if (MyBudgetTransaction.OA_BudgetID == 0)
            {   //New Entry
                oucComboButtonBudget.AlarmIsReaqired(true);
                e.Cancel = true; //No entry
            }
        }

        /// <summary>
        /// Opens budget results for the cost-unit tree of the selected entry. It does nothing
        /// without a budget, without entries, or when the budget fails to load.
        /// </summary>
        private void toolStripButtonBudgetResult_Click(object sender, EventArgs e)
        {

            if (MyBudgetTransaction.OA_BudgetID == 0)
            {
                oucComboButtonBudget.AlarmIsReaqired(true);
                return;
            }
            if (MyBudgetTransaction.EntriesView.Rows.Count == 0)
            {
                return;
            }
            if(!MyBudget.GetByID(MyBudgetTransaction.OA_BudgetID, ActiveDatabase, true))
            {
                return; 
            }

            String ProgenyList = "";
            int[] SelectedIndexes = dataTreeGridViewEntries.GetSelectedRowIndexes();
            // Only the first selected row is used, because of the break. Its cost unit is traced
            // up to its root, and all units under that root are collected into ProgenyList.
            if (SelectedIndexes != null)
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    int RootCostUnitID = MyDORVOTRO_Tools.GetRootID("OA_CostUnit", "OA_CostUnitID", MyDORVOTRO_Tools.GetIntValue(MyBudgetTransaction.EntriesView.Rows[SelectedIndexes[i]]["OA_CostUnitID"].ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    MyDORVOTRO_Tools.GetProgeny(ref ProgenyList, "OA_CostUnit", "OA_CostUnitID", RootCostUnitID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
                    break;
                }
            }
            if (ProgenyList != "")
            {
                // The results form uses the budget's period and split criteria, plus this
                // transaction's budget and cost centre IDs.
                DPCCstruct MyTempStruct;
                MyTempStruct = new DPCCstruct();
                MyTempStruct.DiapazonStartDate = MyBudget.PeriodStartDate;
                MyTempStruct.DiapazonEndDate = MyBudget.PeriodEndDate;
                MyTempStruct.BudgetIDs = MyBudgetTransaction.OA_BudgetID.ToString(); ;
                MyTempStruct.CostCentreIDs = MyBudgetTransaction.OA_CostCentreID.ToString();
                MyTempStruct.DiapazonSplitPeriod = MyBudget.SplitCriteria;  
                // The results are opened filtered to the collected cost units through an IN list
                // in the filter XML.
                FormBudgetResults FormBudgetResults1 = new FormBudgetResults(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyTempStruct, MyBudgetTransaction.ID.ToString(), ProgenyList, "<MainInfo SQL_WHERESring=\"[ViewBudgetResults].[OA_CostUnitID] IN (" + ProgenyList + ")\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"OA_CostUnitID\">      <CriteriaPart Criteria=\"Matches any comma separated character value in a list\" FieldValue=\""+ProgenyList+"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, "");
                FormBudgetResults1.ShowDialog();
            }
        }

        /// <summary>
        /// Cost centre combo. Typing lists names containing the text. The picker sets
        /// OA_CostCentreID from the chosen row. Return or Tab looks the name up and sets the ID, or
        /// clears it to 0 when the lookup reports an error.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (Int32 i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormCostCentre MyFormCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyBudgetTransaction.OA_CostCentreID.ToString(), "", "", true, true);
                if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                {
                    MyBudgetTransaction.OA_CostCentreID = MyFormCostCentre.SelectedID;
                    oucComboButtonCostCentre.textBox1.Text = MyBudgetTransaction.CostCentreName;
                }
            }
            else
            {
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                { //return 
                    MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyBudgetTransaction.OA_CostCentreID = 0;
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        MyBudgetTransaction.OA_CostCentreID = MyCostCentre.ID;
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCostCentre.textBox1.Text = MyBudgetTransaction.CostCentreName;
                }
                // For every key path the box ends up showing the object's cost centre name, so
                // unresolved typing does not remain on screen.
                oucComboButtonCostCentre.textBox1.Text = MyBudgetTransaction.CostCentreName;
            }
        }

        private void checkBoxDelay_CheckedChanged(object sender, EventArgs e)
        {
            DelayAction();
        }

        /// <summary>
        /// Writes the checkbox into the object. When that reports errors, they are shown and the
        /// checkbox is reset from the object with FormAlreadyActivated off, so the resulting
        /// CheckedChanged does not run this method again.
        /// </summary>
        void DelayAction()
        {
            if (!FormAlreadyActivated) return;

            MyBudgetTransaction.TransactionDelay = checkBoxDelay.Checked;

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                FormAlreadyActivated = false;
                checkBoxDelay.Checked = MyBudgetTransaction.TransactionDelay;
                FormAlreadyActivated = true;
            }
        }

        /// <summary>
        /// Agreement combo, shown only for commitments. The list and the picker offer agreements
        /// that have items with ReflectInBudgetResource null or 0, and only items of the chosen
        /// budget when one is set.
        /// </summary>
        private void oucComboButtonAgreement_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                if (!MyAgreement.FillDataForComboList(ActiveDatabase, e.ComboList, oucComboButtonAgreement.textBox1.Text, (MyBudgetTransaction.OA_BudgetID != 0 ? " AND [OA_AgreementsID] IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0) AND [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + ")  " : "")))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
            }
            else if (e.ButtonClicked)
            {
                // The filter is stored as XML, so "<" is written as &lt; and a line break as
                // &#xA;. Only agreements with a null status or a status below 3 are offered.
                String WHEREString = "<MainInfo SQL_WHERESring=\"[ViewOA_Agreements].[OA_AgreementsID] IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0))  " +
                                                    " &#xA; AND ([ViewOA_Agreements].[OA_StatusID] Is null " +
                                                    " OR [ViewOA_Agreements].[OA_StatusID]&lt;3)\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"OA_AgreementsID\">      <CriteriaPart Criteria=\"User criteria\" FieldValue=\"IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0))  \" FieldTag=\"IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0))  \" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_StatusID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"OR\" />      <CriteriaPart Criteria=\"&lt;\" FieldValue=\"3\" FieldTag=\"3\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>";
                // With a budget chosen, the subquery in both the SQL text and the criteria fields
                // also requires OA_BudgetID to match.
                if (MyBudgetTransaction.OA_BudgetID != 0)
                {
                    WHEREString = "<MainInfo SQL_WHERESring=\"[ViewOA_Agreements].[OA_AgreementsID] IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0) "+
                                                    " AND [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + ")  " +
                                                    " &#xA; AND ([ViewOA_Agreements].[OA_StatusID] Is null " +
                                                    " OR [ViewOA_Agreements].[OA_StatusID]&lt;3)\" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"OA_AgreementsID\">      <CriteriaPart Criteria=\"User criteria\" FieldValue=\"IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0) "+
                                                    " AND [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + ") " +
                                                    " \" FieldTag=\"IN (SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE ([ReflectInBudgetResource] IS NULL OR [ReflectInBudgetResource]=0) " +
                                                    " AND [OA_BudgetID]=" + MyBudgetTransaction.OA_BudgetID + ") " +
                                                    " \" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_StatusID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"OR\" />      <CriteriaPart Criteria=\"&lt;\" FieldValue=\"3\" FieldTag=\"3\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>";
                }

                FormAgreements MyFormAgreements = new FormAgreements(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyBudgetTransaction.OA_CostCentreID.ToString(), WHEREString, "", true);
                if (MyFormAgreements.ShowDialog() == DialogResult.OK)
                {
                    // After a pick, the number and description are read back from the transaction
                    // object, which supplies the number, debtor or creditor and amount for the new
                    // ID.
                    MyBudgetTransaction.OA_AgreementsID = MyFormAgreements.SelectedID;
                    oucComboButtonAgreement.textBox1.Text = MyBudgetTransaction.AgreementDocumentNumber;
                    labelAgreementDescription.Text = "[" + MyBudgetTransaction.DebitorCreditorCode + "] " + MyBudgetTransaction.DebitorCreditor + " (" + MyBudgetTransaction.AgreementAmount.ToString(NominalFormat) + ")";
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // Resolves the typed agreement number. When the lookup fails, the link and
                        // description are cleared; the text box keeps what was typed.
                        if (!MyAgreement.Get(oucComboButtonAgreement.textBox1.Text, ActiveDatabase, true))
                        {
                            MyBudgetTransaction.OA_AgreementsID = 0;
                            labelAgreementDescription.Text = "";
                        }
                        else
                        {
                            MyBudgetTransaction.AgreementDocumentNumber = MyAgreement.Number;
                            labelAgreementDescription.Text = "[" + MyBudgetTransaction.DebitorCreditorCode + "] " + MyBudgetTransaction.DebitorCreditor + " (" + MyBudgetTransaction.AgreementAmount.ToString(NominalFormat) + ")";
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the linked agreement for editing, non-modally; it does nothing while no agreement
        /// is linked.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (MyBudgetTransaction.OA_AgreementsID != 0)
            {
                FormAgreementsUpdate MyFormAgreementsUpdate = new FormAgreementsUpdate((int)ActionTypeENUM.ActionType_Update, MyBudgetTransaction.OA_AgreementsID, ActiveDatabase, MyDORVOTRO_Interface);
                MyFormAgreementsUpdate.Show();
            }
        }

        /// <summary>
        /// After each grid refresh, errors the database collected during the reload are shown.
        /// </summary>
        private void dataTreeGridViewEntries_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
        }
    }
}
