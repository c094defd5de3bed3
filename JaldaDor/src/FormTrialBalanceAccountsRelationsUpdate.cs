/*
 * Edits one trial-balance account relation: a main account, a corresponding account and a
 * debit/credit flag. The constructor stores the database and its connection, then Init either
 * creates a record (AddNew) or loads one (GetByID) and copies its fields into MainAccountID,
 * CorrAccountID, DebitCredit and the controls. Each account has a combo-button handler that turns
 * typed text, a drop-down choice or a picker dialog into an account ID, and shows the account
 * number and name. Every lookup goes through the single shared MyAccount object, so its ID and
 * fields always reflect the most recent lookup. Save validates both IDs, writes them and the radio
 * choice back to the record, and closes with DialogResult.OK. The dirty tracker is created only in
 * Load, and both saving and closing read it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using System.Reflection;
using System.Resources;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    // ******************************************************************************
    // * Begin ClassEventArgs 
    // ******************************************************************************
    public delegate void GetTrialBalanceAccountsRelationsIDEventHandler(object sender, GetTrialBalanceAccountsRelationsIDEventArgs e);
    /// <summary>
    /// Immutable carrier for a record ID string and whether the user confirmed with OK. Both values
    /// are fixed in the constructor and exposed only through read-only properties.
    /// </summary>
    public class GetTrialBalanceAccountsRelationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetTrialBalanceAccountsRelationsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public String IDValue
        {
            get { return _ID; }
        }


        public bool OKClicked
        {
            get { return _OKClicked; }
        }

    }
    // ******************************************************************************
    // * End ClassEventArgs 
    // ******************************************************************************

    public partial class FormTrialBalanceAccountsRelationsUpdate : Form
    {
        /// <summary>
        /// pUpdateAction is compared against ActionTypeENUM values in Init. pID is used only when
        /// that value is ActionType_Update. The bool returned by Init is discarded here. An
        /// exception from Init is recorded with ErrorAdd and surfaces later, when the Load handler
        /// checks ErrorsCount and shows the error.
        /// </summary>
        public FormTrialBalanceAccountsRelationsUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // This flag decides which of DBCeConnection and DBConnection gets filled; the other
            // one stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            //
            UpdateAction = pUpdateAction;
            ID = pID;
            //
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            //
            MyORIS_Interface = pORIS_Interface;
            //
            InitializeComponent();
            //
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            //
            try
            {
                Init();
            }
            catch (Exception ErrorException)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ErrorException.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        /// <summary>
        /// On an update this is the record to load. After a successful save it is overwritten with
        /// the saved record's ID, so a caller that inserted a record can read the new ID here.
        /// </summary>
        public int ID;
        public int UpdateAction;
        /// <summary>
        /// A value of 0 means no main account is chosen, and buttonOK_Click refuses to save while
        /// it is 0. The combo handler overwrites it on every lookup.
        /// </summary>
        private int MainAccountID;
        /// <summary>
        /// Same rule as MainAccountID, but for the corresponding account.
        /// </summary>
        private int CorrAccountID;
        /// <summary>
        /// Init treats 0 as Debit and any other value as Credit. Save writes only 0 or 1.
        /// </summary>
        private byte DebitCredit;
        /// <summary>
        /// Returned by TranslateForm in Init. Its BaseName is passed to the error dialogs, so
        /// handlers that use it need Init to have got past the TranslateForm call.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// A single table that both combo handlers refill each time a drop-down list is needed.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private TrialBalanceAccountsRelations MyTrialBalanceAccountsRelations = new TrialBalanceAccountsRelations();
        /// <summary>
        /// Shared lookup object for both account fields. Every GetByID or Get call replaces its
        /// contents, including the ID that the drop-down filters exclude.
        /// </summary>
        private Account MyAccount = new Account();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler, not in the constructor.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Init
        /// </summary>
        private bool Init()
        {
            // The wait cursor is reset to Default only at the end of this method.
            Cursor.Current = Cursors.WaitCursor;
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New closable accounts";
            }
            //
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
            //
            switch (UpdateAction)
            {
                // Insert starts a new record and Update loads record ID. For any other
                // UpdateAction, neither call runs and the fields below are read from the freshly
                // constructed record object.
                case (int)ActionTypeENUM.ActionType_Insert:
                    if (!MyTrialBalanceAccountsRelations.AddNew(ActiveDatabase)) return false;
                    break;
                case (int)ActionTypeENUM.ActionType_Update:
                    if (!MyTrialBalanceAccountsRelations.GetByID(ID, ActiveDatabase, true)) return false;
                    break;
            }
            //
            MainAccountID = MyTrialBalanceAccountsRelations.MainAccountID;
            CorrAccountID = MyTrialBalanceAccountsRelations.CorrAccountID;
            DebitCredit = MyTrialBalanceAccountsRelations.DebitCredit;
            //
            if (MainAccountID > 0)
            {
                // Loading the account into MyAccount fills both displays: the account number goes
                // into the combo text box and the name into the label beside it.
                MyAccount.GetByID(MainAccountID, ActiveDatabase, true);
                LabelAccountName.Text = MyAccount.AccountName;
                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
            }
            else
            {
                LabelAccountName.Text = "";
                oucComboButton1.textBox1.Text = "";
            }
            //
            if (DebitCredit == 0)
            {
                // For example, DebitCredit 0 checks Debit, while 1 (or any other nonzero value)
                // checks Credit.
                radioButtonDebit.Checked = true;
            }
            else
            {
                radioButtonCredit.Checked = true;
            }
            //
            if (CorrAccountID > 0)
            {
                // This reuses MyAccount, replacing the main account just loaded into it.
                MyAccount.GetByID(CorrAccountID, ActiveDatabase, true);
                LabelCorrAccountName.Text = MyAccount.AccountName;
                oucComboButton2.textBox1.Text = MyAccount.AccountNumber;
            }
            else
            {
                LabelCorrAccountName.Text = "";
                oucComboButton2.textBox1.Text = "";
            }
            //
            Cursor.Current = Cursors.Default;
            //
            return true;
        }

        #region "Event Handlers"

        /// <summary>
        /// Runs only InitializeComponent. ActiveDatabase, LocRM and the record are never set, so
        /// handlers that use them need the parameterised constructor.
        /// </summary>
        public FormTrialBalanceAccountsRelationsUpdate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// This handler covers three cases. If the control asks for list items, it refills the
        /// drop-down. If the button was clicked, it opens the FormAccounts picker. Otherwise,
        /// Return or Tab resolves the typed account number.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The list is cleared before it is refilled, so rows from an earlier search do not
                // pile up.
                e.ComboList.Clear();
                //
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + " AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                //
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each entry pairs display text with a value. For example, Account "101" and
                    // Name "Cash" give the pair ("101 - Cash", "101").
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Account"].ToString() +" - "+ ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString()});
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Empty criteria open the picker with no filter. Otherwise a filter XML
                    // restricts it to accounts whose number starts with the trimmed text, so "10"
                    // becomes LIKE N'10%'.
                    string FormCriteria = e.ComboBoxValue.Trim();
                    FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(), FormCriteria == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyORIS_Tools.CorrectForTSQLLike(FormCriteria) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + FormCriteria + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>", "", true, true);
                    //
                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // MainAccountID takes the picked ID before the lookup below. If that
                        // lookup reports an error and returns, the field keeps the new ID while
                        // the text box and label keep their old values.
                        MainAccountID = MyFormAccounts.SelectedID;
                        //
                        if (MainAccountID == 0)
                        {
                            // A selected ID of 0 clears both the number and the name.
                            oucComboButton1.textBox1.Text = "";
                            LabelAccountName.Text = "";
                        }
                        else
                        {
                            MyAccount.GetByID(MainAccountID, ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                                return;
                            }
                            //
                            oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                            LabelAccountName.Text = MyAccount.AccountName;
                        }
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                    {
                        // Looks the account up by the exact text in the box. The resulting
                        // MyAccount.ID is treated as 0 when nothing matches.
                        MyAccount.Get(oucComboButton1.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            MainAccountID = MyAccount.ID;
                            // No match clears the text as well as the label, so a wrong number
                            // does not stay visible.
                            if (MainAccountID == 0)
                            {
                                LabelAccountName.Text = "";
                                oucComboButton1.textBox1.Text = "";
                            }
                            else
                            {
                                LabelAccountName.Text = MyAccount.AccountName;
                                oucComboButton1.textBox1.Text = MyAccount.AccountNumber;
                            }
                        }
                        //
                        this.groupBox1.Focus();
                    }
                }
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Single quotes are doubled before the text is placed in the SQL string. An empty
            // result means no account has that number, so no window opens.
            string AccountID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + oucComboButton1.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            if (AccountID != "")
            {
                // The account editor opens modeless with Show, so this form stays usable while it
                // is open.
                FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate(1, int.Parse(AccountID), 0, ActiveDatabase, MyORIS_Interface, null);
                MyFormAccountsUpdate.Show();
            }
        }

        /// <summary>
        /// Mirror of oucComboButton1's handler, except that it writes CorrAccountID and
        /// LabelCorrAccountName and sends focus to the Save button.
        /// </summary>
        private void oucComboButton2_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                //
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + " AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                //
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] {ListForBrows.Rows[i]["Account"].ToString() +" - "+ ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString()});
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    string FormCriteria = e.ComboBoxValue.Trim();
                    FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(), FormCriteria == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyORIS_Tools.CorrectForTSQLLike(FormCriteria) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + FormCriteria + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>", "", true, true);
                    //
                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // As on the main side, the ID is set before the lookup, so the error
                        // return below leaves CorrAccountID updated while the displays stay
                        // unchanged.
                        CorrAccountID = MyFormAccounts.SelectedID;
                        //
                        if (CorrAccountID == 0)
                        {
                            oucComboButton2.textBox1.Text = "";
                            LabelCorrAccountName.Text = "";
                        }
                        else
                        {
                            MyAccount.GetByID(CorrAccountID, ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                                return;
                            }
                            //
                            oucComboButton2.textBox1.Text = MyAccount.AccountNumber;
                            LabelCorrAccountName.Text = MyAccount.AccountName;
                        }
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                    {
                        // Resolves the typed corresponding account number, which overwrites
                        // whatever MyAccount held before.
                        MyAccount.Get(oucComboButton2.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            CorrAccountID = MyAccount.ID;
                            if (CorrAccountID == 0)
                            {
                                LabelCorrAccountName.Text = "";
                                oucComboButton2.textBox1.Text = "";
                            }
                            else
                            {
                                LabelCorrAccountName.Text = MyAccount.AccountName;
                                oucComboButton2.textBox1.Text = MyAccount.AccountNumber;
                            }
                        }
                        //
                        this.buttonOK.Focus();
                    }
                }
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same lookup as linkLabel1, but using the corresponding account's text box.
            string AccountID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + oucComboButton2.textBox1.Text.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            if (AccountID != "")
            {
                FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate(1, int.Parse(AccountID), 0, ActiveDatabase, MyORIS_Interface, null);
                MyFormAccountsUpdate.Show();
            }
        }

        /// <summary>
        /// Validation checks the main account before the corresponding one, and each failure puts
        /// focus in the missing field.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (MainAccountID == 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Main account should be specified !", Assembly.GetExecutingAssembly().GetName().Name, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                oucComboButton1.textBox1.Focus();
                return;
            }
            //
            if (CorrAccountID == 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "Corresponding account should be specified !", Assembly.GetExecutingAssembly().GetName().Name, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                oucComboButton2.textBox1.Focus();
                return;
            }
            //
            Cursor.Current = Cursors.WaitCursor;
            //
            MyTrialBalanceAccountsRelations.MainAccountID = MainAccountID;
            MyTrialBalanceAccountsRelations.CorrAccountID = CorrAccountID;
            //
            if (radioButtonDebit.Checked)
            {
                // Debit is stored as 0 and Credit as 1, matching how Init reads the flag.
                MyTrialBalanceAccountsRelations.DebitCredit = 0;
            }
            else
            {
                MyTrialBalanceAccountsRelations.DebitCredit = 1;
            }
            //
            if ((MyTrialBalanceAccountsRelations.UpdateAction != ActionTypeENUM.ActionType_Update) || ((MyTrialBalanceAccountsRelations.UpdateAction == ActionTypeENUM.ActionType_Update) && _dirtyTracker.IsDirty))
            {
                if (!MyTrialBalanceAccountsRelations.Update())
                {
                    // On failure, the form stays open with its entered values.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            //
            ID = MyTrialBalanceAccountsRelations.ID;
            //
            _dirtyTracker.IsDirty = false;
            //
            DialogResult = DialogResult.OK;
            Close();
            //
            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so unsaved changes still trigger the confirmation.
            Close();
        }

        private void FormTrialBalanceAccountsRelationsUpdate_Load(object sender, EventArgs e)
        {
            // Applies the saved form options (via SetFormOptionsFromUI) before the form is shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            //
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Shows errors recorded during construction, including an exception caught around
                // Init.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            //
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormTrialBalanceAccountsRelationsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If there are unsaved changes and the user declines, closing is cancelled. Otherwise
            // the form options are saved and the dirty flag is cleared.
            if (_dirtyTracker.IsDirty && (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false)))
            {
                e.Cancel = true;
            }
            else
            {
                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
                _dirtyTracker.IsDirty = false;
            }
        }

        private void FormTrialBalanceAccountsRelationsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form only when DetectFocusOnFormControll approves the current
            // focus. Closing still passes through FormClosing.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            //
            if ((e.KeyCode == Keys.Return) && (this.ActiveControl.Name != "oucComboButton1") && (this.ActiveControl.Name != "oucComboButton2") && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // The handler ignores sender and e, so passing null is enough.
                buttonOK_Click(null, null);
            }
        }

        private void FormTrialBalanceAccountsRelationsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the helper and record objects after the form has closed, since none of the
            // handlers run from then on.
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyTrialBalanceAccountsRelations.Dispose();
            MyAccount.Dispose();
            //
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        #endregion
    }
}
