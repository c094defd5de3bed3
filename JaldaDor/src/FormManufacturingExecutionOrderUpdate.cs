/*
 * Shows a dialog that creates or edits one manufacturing execution order and returns its ID to the
 * caller. The constructor stores the database and its connection, builds the controls and runs
 * Init, which loads the order through AddNew or Get and copies its fields into the controls. Load
 * then creates the dirty tracker. Save checks the document number and the work-in-process account,
 * writes the controls back into the order and calls Update. Closing asks for confirmation while
 * the tracker reports unsaved changes, and FormClosed releases the helper objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Handler signature for events that pass a GetExecutionOrderIDEventArgs.
    /// </summary>
    public delegate void GetExecutionOrderIDEventHandler(object sender, GetExecutionOrderIDEventArgs e);
    /// <summary>
    /// Read-only carrier for an order ID string and a flag telling whether the OK button was
    /// clicked; both are fixed in the constructor.
    /// </summary>
    public class GetExecutionOrderIDEventArgs : EventArgs
    {
        private string _ID = "";
        private bool _OKClicked = false;
        public GetExecutionOrderIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        public string IDValue
        {
            get { return _ID; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
    public partial class FormManufacturingExecutionOrderUpdate : Form
    {
        #region ---  Variables  --------------------------------------------------------

        /// <summary>
        /// Public so the caller can read it after DialogResult.OK; buttonOK_Click overwrites it
        /// with the saved order's ID, which for an insert is the new record's ID.
        /// </summary>
        public Int32 ID;
        /// <summary>
        /// Compared against ActionTypeENUM in Init and the constructor; only the Insert and Update
        /// values load an order.
        /// </summary>
        public Int32 UpdateAction;
        private String OldValue;
        private ResourceManager LocRM;
        /// <summary>
        /// One table shared by both combo handlers; ListFillData refills it by ref on every list
        /// request.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataBase ActiveDatabase;
        /// <summary>
        /// The order being edited: Init loads it, the account combo writes the account into it, and
        /// buttonOK_Click copies the other fields in before Update.
        /// </summary>
        private ManufacturingExecutionOrder MyExecutionOrder = new ManufacturingExecutionOrder();
        private Account MyAccount = new Account();
        private Comments MyComments = new Comments();
        /// <summary>
        /// Created in the Load handler, so it is null until Load has run; buttonOK_Click and
        /// FormClosing both read it.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Read from the CurrentSettings/DateFormat setting, falling back to "dd.MM.yyyy", and
        /// applied as the date picker's custom format.
        /// </summary>
        private String TransactionDateFormat;
        /// <summary>
        /// Chooses which of the two connection fields the constructor fills; the other stays null.
        /// </summary>
        private Boolean isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyDORVOTRO_Interface;

        #endregion

        #region ---  Functions  --------------------------------------------------------

        /// <summary>
        /// Sets the database fields before InitializeComponent and Init, because Init needs
        /// ActiveDatabase to load the order.
        /// </summary>
        public FormManufacturingExecutionOrderUpdate(Int32 pUpdateAction, Int32 pID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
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
            InitializeComponent();
            ShowInTaskbar = false;
            if (this.Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;
            // An exception from Init is logged to ActiveDatabase rather than rethrown, so the form
            // is still built; the Load handler shows any logged errors through ErrorsCount.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                return;
            }
        }
        /// <summary>
        /// Returns false when AddNew or Get fails; it then returns before restoring the cursor and
        /// before filling the controls. When UpdateAction is neither Insert nor Update, no order is
        /// loaded and the controls get the fields of the freshly constructed order.
        /// </summary>
        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface);
            dateTimePickerDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerDate.CustomFormat = TransactionDateFormat;
            // Set before TranslateForm, so the translation pass also covers this title.
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New manufacturing execution order";
            }
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);
            switch (UpdateAction)
            {
                case (int)ActionTypeENUM.ActionType_Insert:
                    {
                        if (MyExecutionOrder.AddNew(ActiveDatabase) == false)
                            return false;
                        break;
                    }
                case (int)ActionTypeENUM.ActionType_Update:
                    {
                        // Loads the existing order whose key is the ID passed to the constructor.
                        if (MyExecutionOrder.Get(ID, ActiveDatabase) == false)
                            return false;
                        break;
                    }
            }
            Cursor.Current = Cursors.Default;
            dateTimePickerDate.Value = MyExecutionOrder.Date;
            textBoxDocumentNumber.Value = MyExecutionOrder.DocumentNumber;
            oucWorkInProcessAccount.textBox1.Text = MyExecutionOrder.WorkInProcess_Account;
            oucComboButtonComment.textBox1.Text = MyExecutionOrder.Comment;
            checkBoxRedistributeTotalCost.Checked = MyExecutionOrder.RedistributeTotalCost;
            // Calls AlarmIsReaqired on the account control once the loaded values are in place.
            oucWorkInProcessAccount.AlarmIsReaqired(true);
            return true;
        }
        #endregion

        #region ---  Events  --------------------------------------------------------

        /// <summary>
        /// Validates in order: document number, then account against the redistribution flag, then
        /// the missing-account warning. Saving happens only if all three pass.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The order's own ID is passed in, presumably so the record is not matched against
            // itself. If the number is taken and the user answers Yes, a new number for the picked
            // date goes into the box and nothing is saved, so Save must be pressed again. If the
            // user answers No, saving continues with the duplicate number.
            if (MyExecutionOrder.AlreadyExistsNumericDocumentNumber(MyExecutionOrder.ID, dateTimePickerDate.Value, Convert.ToInt32(textBoxDocumentNumber.Value)) == true)
            {
                DialogResult askDialogResult = MessageBox.Show(MyVELVETRO_Tools.TranslateString("This document number already exists in the current year!", MyDORVOTRO_Interface, "JaldaDor") + "\n" + MyVELVETRO_Tools.TranslateString("Do you want to generate new document number?", MyDORVOTRO_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Warning", MyDORVOTRO_Interface, "JaldaDor"), MessageBoxButtons.YesNo);
                if (askDialogResult == DialogResult.Yes)
                {
                    textBoxDocumentNumber.Value = MyExecutionOrder.GetNewNumericDocumentNumber(dateTimePickerDate.Value);
                    return;
                }
            }
            // Redistribution needs a work-in-process account; with the box checked and account ID
            // 0, the account control is flagged and nothing is saved.
            if (checkBoxRedistributeTotalCost.Checked == true && MyExecutionOrder.WorkInProcessOA_AccountsID == 0)
            {
                MyVELVETRO_Tools.AlarmIsReaqired(oucWorkInProcessAccount, true);
            }
            else
            {
                // With no account and redistribution off, the user must confirm the warning;
                // answering No aborts without saving.
                if (MyExecutionOrder.WorkInProcessOA_AccountsID == 0 && MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "<T>If you do not specify an work in process account, then the cost of materials and MOH will be reflected directly on the product account.</T>\n\n<T>In this case, to redistribute costs, use: Manufacturing execution - additional button [Manufacuring overhead]</T>\n\n<T>If you needed to recalculate the cost of products, then it will be enough to recalculate only the cost of materials.</T> ([<T>Accounting</T>] - [<T>Macro transactions</T>] - [<T>Macros for preparing end balance</T>] - [<T>Recalculation values In entries</T>] - [<T>Correct cost and recalculate write-off amont by stock values</T>])\n\n<T>Continue anyway ?</T>", "JaldaDor", "Manufacturing Execution Order No WorkInProcess Account", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                // The account is not copied here; the account combo handler has already written it
                // into MyExecutionOrder.
                MyExecutionOrder.Date = dateTimePickerDate.Value;
                MyExecutionOrder.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
                MyExecutionOrder.Comment = oucComboButtonComment.textBox1.Text;
                MyExecutionOrder.RedistributeTotalCost = checkBoxRedistributeTotalCost.Checked;
                // An insert always saves. An update saves only when the tracker reports changes,
                // so an unchanged order skips Update but still closes with OK.
                if ((MyExecutionOrder.UpdateAction != ActionTypeENUM.ActionType_Update) || (MyExecutionOrder.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
                {
                    if (MyExecutionOrder.Update(false) == false)
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }
                // Read after Update so a newly inserted order hands its ID back to the caller.
                ID = MyExecutionOrder.ID;
                // Cleared before Close so FormClosing does not ask to discard changes that were
                // just saved.
                _dirtyTracker.IsDirty = false;
                this.DialogResult = DialogResult.OK;
                this.Close();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Close still goes through FormClosing, which asks for confirmation when there are unsaved
        /// edits.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Restores the saved form options, then reports errors logged during construction. The
        /// tracker is created last, after Init has filled the controls.
        /// </summary>
        private void FormExecutionOrderUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            _dirtyTracker = new ClassFormDirtyTracker(this);
        }
        /// <summary>
        /// Cancelling the close keeps the form open with its edits. Otherwise the form options are
        /// saved and the dirty flag is cleared.
        /// </summary>
        private void FormExecutionOrderUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false) == false)
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }
        /// <summary>
        /// KeyPreview is set in the designer, so the form sees these keys before its controls; both
        /// keys act only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormExecutionOrderUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                // The handler ignores its arguments, so passing null is enough to trigger the same
                // checks and save.
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// Drives the account combo. One branch fills the drop-down list, one opens the account
        /// browser, and the key branches commit (Enter or Tab) or revert (Escape) the typed text.
        /// </summary>
        private void oucWorkInProcessAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists at most ComboButtonListItemsCount accounts, sorted by [Account], excluding
                // MyAccount's own ID and accounts linked to an item. A row matches when its number
                // starts with the typed text or its name contains it, e.g. typing "31" matches
                // Account LIKE N'31%' or Name LIKE N'%31%'. The text is uppercased and escaped
                // with CorrectForTSQLLike, using the ESCAPE character.
                if (MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + "  AND [OA_ItemsID] IS NULL AND (UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucWorkInProcessAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucWorkInProcessAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]") == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                {
                    // Each entry shows "Account - Name" and carries the bare account number as its
                    // value.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString());
                }
            }
            else if (e.ButtonClicked == true)
            {
                String sValue = e.ComboBoxValue.Trim();
                string[] SplitedIDs;
                // Opens the account browser as a dialog, pre-filtered to accounts starting with
                // the typed value that have no item and no debitor/creditor. The XML repeats the
                // same criteria for the browser's own filter description.
                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Account\">      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sValue + "\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    SplitedIDs = MyFormAccounts.SelectedIDs.Split(',');
                    if (SplitedIDs.Length >= 0)
                    {
                        // Sets the account by ID, then shows the account text as the order object
                        // reports it for that ID.
                        MyExecutionOrder.WorkInProcessOA_AccountsID = MyFormAccounts.SelectedID;
                        oucWorkInProcessAccount.textBox1.Text = MyExecutionOrder.WorkInProcess_Account;
                    }
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                // Writes the typed text straight into the order. A blank entry is stored trimmed
                // and turns redistribution off, since redistribution needs an account.
                MyExecutionOrder.WorkInProcess_Account = oucWorkInProcessAccount.textBox1.Text;
                if (MyExecutionOrder.WorkInProcess_Account.Trim() == "")
                {
                    MyExecutionOrder.WorkInProcess_Account = MyExecutionOrder.WorkInProcess_Account.Trim();
                    checkBoxRedistributeTotalCost.Checked = false;
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape drops the typed text and shows the account currently stored in the order
                // again.
                oucWorkInProcessAccount.textBox1.Text = MyExecutionOrder.WorkInProcess_Account;
                if (MyExecutionOrder.WorkInProcess_Account.Trim() == "")
                {
                    MyExecutionOrder.WorkInProcess_Account = MyExecutionOrder.WorkInProcess_Account.Trim();
                    checkBoxRedistributeTotalCost.Checked = false;
                }
            }
        }
        /// <summary>
        /// Drives the comment combo: it offers stored comments that contain the typed text, or
        /// appends comments picked in the comment browser.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Matches anywhere in the comment, case-insensitively, limited to
                // ComboButtonListItemsCount rows sorted by [Comment]; the displayed text and the
                // value are the same comment.
                if (MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]") == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
            }
            else if (e.ButtonClicked == true)
            {
                FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    string[] SplitedIDs;
                    SplitedIDs = MyFormComments.SelectedIDs.Split(',');
                    // Each selected comment ID is looked up separately and appended to the text,
                    // separated from any existing text by a single space; an empty box takes the
                    // first comment without a leading space.
                    for (int i = 0; i <= SplitedIDs.Length - 1; i++)
                    {
                        if (this.oucComboButtonComment.textBox1.Text == "")
                        {
                            this.oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SplitedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            this.oucComboButtonComment.textBox1.Text = this.oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SplitedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Moves the caret to the end so typing continues after the appended comments.
                    this.oucComboButtonComment.textBox1.SelectionStart = this.oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }
        /// <summary>
        /// Releases the helper and business objects once the form has closed; a forced garbage
        /// collection runs only when EnableLaunchGCC is the string "1".
        /// </summary>
        private void FormManufacturingExecutionOrderUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyExecutionOrder.Dispose();
            MyAccount.Dispose();
            MyComments = new Comments();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
        /// <summary>
        /// Checking the box while no account text is entered flags the account control but leaves
        /// the box checked; buttonOK_Click blocks the save in that case.
        /// </summary>
        private void checkBoxRedistributeTotalCost_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxRedistributeTotalCost.Checked == true && MyExecutionOrder.WorkInProcess_Account.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(oucWorkInProcessAccount, true);
            }
        }
        #endregion
    }
}
