/*
 * Edits one trial-balance active-accounts record: a new one when the update action is 0, or an
 * existing one loaded by ID when it is 1. Each record is linked either to an account or, as a
 * grouping, to no account at all (account ID 0). The constructor keeps the database and its
 * connection, then Init creates or loads the business object and fills the account-number box and
 * the two comment boxes. The combo-button handlers fill suggestion lists, open selection dialogs,
 * or resolve a typed account number into OA_AccountsID, which is the form's working copy of the
 * link. Save checks the fields for the chosen type, copies them back and writes unless the record
 * is an unchanged update, using the dirty tracker that Load creates.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormTrialBalanceActiveAccountsUpdate : Form
    {
        #region Variables

        /// <summary>
        /// Key of the record being edited. After a successful save it holds the saved record's ID,
        /// so a caller can read it once the dialog returns OK.
        /// </summary>
        public int ID;
        /// <summary>
        /// 0 creates a new record and 1 loads an existing one by ID. Init's switch has no branch
        /// for any other value.
        /// </summary>
        public int UpdateAction;

        /// <summary>
        /// Working account link for the form. 0 means no account: either grouping mode or an
        /// account number that has not been resolved yet.
        /// </summary>
        private int OA_AccountsID;
        /// <summary>
        /// Used as given for new records. In edit mode Init replaces it with the stored value, and
        /// Save writes it back.
        /// </summary>
        private int SequenceNumber;

        /// <summary>
        /// Returned by TranslateForm in Init. Its BaseName is passed when error messages are shown
        /// later.
        /// </summary>
        private ResourceManager LocRM;
        private DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler, not in the constructor. Save and FormClosing both read it,
        /// so they depend on Load having run.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Decides which of the two connection fields below gets set. The other one stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        #endregion
        public FormTrialBalanceActiveAccountsUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, int pSequenceNumber)
        {
            // Read first, because it decides which connection the constructor keeps.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.ActiveDatabase = pActiveDatabase;

            this.UpdateAction = pUpdateAction;
            this.ID = pID;
            this.SequenceNumber = pSequenceNumber;

            if (this.isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, because Init writes into the controls created here.
            this.InitializeComponent();
            
            if(this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            
            // Exceptions from Init are added to the database error list instead of being thrown.
            // Load shows any recorded errors once the form is displayed.
            try
            {
                this.Init();
            }
            catch (System.Exception e)
            {
                this.ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private bool Init()
        {
            // Init returns true only after reaching the end, where the cursor is reset to the
            // default.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (this.UpdateAction == 0)
            {
                this.Text = "New assets";
            }

            // Translates the form's texts and tooltips. The resource manager it returns is kept
            // for later error messages.
            this.LocRM = this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, (Form)this, this.MyDORVOTRO_Interface, this.toolTip1);

            switch (this.UpdateAction)
            {
                // New mode: the fields read after the switch (account link and comments) come from
                // the freshly prepared object.
                case 0: //ADD NEW MODE
                    if (!this.MyActiveTrialBalanceAccounts.AddNew(this.ActiveDatabase))
                    {
                        return false;
                    }
                    break;
                // Edit mode: the stored sequence number replaces the one passed to the
                // constructor. The record's type is then locked: account ID 0 selects and fixes
                // Grouping, and any other value disables Grouping. Checking Grouping fires its
                // CheckedChanged handler, which hides the account row.
                case 1:
                    if (!this.MyActiveTrialBalanceAccounts.GetByID(this.ID, this.ActiveDatabase, true))
                    {
                        return false;
                    }
                    this.SequenceNumber = this.MyActiveTrialBalanceAccounts.SequenceNumber;

                    if (this.MyActiveTrialBalanceAccounts.OA_AccountsID == 0)
                    {
                        this.radioButtonGrouping.Checked = true;
                        this.radioButtonAccount.Enabled = false;
                    }
                    else
                    {
                        this.radioButtonGrouping.Enabled = false;
                    }
                    break;
            }

            // Done in both modes, so the working link starts out equal to the stored one.
            this.OA_AccountsID = this.MyActiveTrialBalanceAccounts.OA_AccountsID;
            this.oucComboButtonComment1.textBox1.Text = this.MyActiveTrialBalanceAccounts.Comment1;
            this.oucComboButtonComment2.textBox1.Text = this.MyActiveTrialBalanceAccounts.Comment2;

            // A linked record shows its account number, looked up by ID. A grouping or a new
            // record shows an empty box.
            if (this.OA_AccountsID > 0)
            {
                this.MyAccount.GetByID(this.OA_AccountsID, this.ActiveDatabase, true);
                this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;
            }
            else
            {
                this.oucComboButton1.textBox1.Text = "";
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; //roll back to the standard cursor
            return true; //all OK
        }

        /// <summary>
        /// Handles three kinds of request, checked in this order: refilling the suggestion list, a
        /// click on the button, and Enter or Tab typed in the text box.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            //check to determine if the value needs to be filled in
            if (e.FillComboListValueNeeded == true)
            {
                //fill the combobox with the matching queue ID's
                e.ComboList.Clear();

                // The upper-cased text is escaped for LIKE with '╚' as the escape character. The
                // condition joins a not-equal test on the current account ID with an
                // account-number prefix match, and ORs in a name substring match. For example,
                // typing "10" matches accounts starting with 10 or names containing 10. Results
                // are sorted by [Account] and limited to ComboButtonListItemsCount rows.
                if (!this.MyAccount.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount,
                    " " + this.MyAccount.IDFieldName + "<>" + this.MyAccount.ID + " AND UPPER([Account]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'" + " OR UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return; //an error has occured, error message already shown, leave function;
                }

                for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
                {
                    // Each entry shows "number - name" and carries the account number as its
                    // value.
                    e.ComboList.Rows.Add(new object[] { this.ListForBrows.Rows[i]["Account"].ToString() + " - " + this.ListForBrows.Rows[i]["Name"].ToString(), this.ListForBrows.Rows[i]["Account"].ToString() });
                }
            }
            else //check to determine if the button has been clicked to open the search form
                if (e.ButtonClicked == true)
                {
                    // A blank search opens the accounts list without a filter. Otherwise an XML
                    // criteria block is passed that asks for accounts starting with the trimmed
                    // text.
                    string SearchText;

                    SearchText = e.ComboBoxValue.Trim();

                    //open te form to list all appropriate records and let the user make selection
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog/*FormSelect*/, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyAccount.ID.ToString(),
                                                    SearchText == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(SearchText) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + SearchText + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>",
                                                    "", true, true);

                    // On OK, a selected ID of 0 clears both the account box and Comment1. Any
                    // other ID loads the account, shows its number and overwrites Comment1 with
                    // the account name.
                    if (frmAccounts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.OA_AccountsID = frmAccounts.SelectedID;

                        if (this.OA_AccountsID == 0)
                        {
                            this.oucComboButton1.textBox1.Text = "";
                            this.oucComboButtonComment1.textBox1.Text = "";
                        }
                        else
                        {
                            this.MyAccount.GetByID(this.OA_AccountsID, ActiveDatabase, true);

                            if (this.ActiveDatabase.IsError() == true)
                            {
                                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                                return; //an error has occured, error message already shown, leave function;
                            }
                            else
                            {
                                this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;
                                this.oucComboButtonComment1.textBox1.Text = this.MyAccount.AccountName;
                            }
                        }
                    }
                }
                else //check to determine if the enter or tab key was pressed while focus was in the combobox control (text entry)
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Looks the account up by the exact text typed. An ID of 0 afterwards
                        // means no match, so both boxes are cleared. Focus moves to Comment1
                        // whether or not the lookup succeeded.
                        this.MyAccount.Get(this.oucComboButton1.textBox1.Text, this.ActiveDatabase, true);

                        if (this.ActiveDatabase.IsError() == true)
                        {
                            this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            this.OA_AccountsID = this.MyAccount.ID;

                            if (this.OA_AccountsID == 0)
                            {
                                this.oucComboButtonComment1.textBox1.Text = "";
                                this.oucComboButton1.textBox1.Text = "";
                            }
                            else
                            {
                                this.oucComboButtonComment1.textBox1.Text = this.MyAccount.AccountName;
                                this.oucComboButton1.textBox1.Text = this.MyAccount.AccountNumber;
                            }
                        }
                        this.oucComboButtonComment1.textBox1.Focus();
                    }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Finds the account ID for the number in the box, with single quotes doubled for the
            // SQL literal. An empty result does nothing. Otherwise the account editor opens
            // modeless in update mode (action 1).
            string AccountID = this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account] = '" + this.oucComboButton1.textBox1.Text.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (AccountID != "")
            {
                int id = Int32.Parse(AccountID);
                FormAccountsUpdate MyForm = new FormAccountsUpdate(1, id, 0, this.ActiveDatabase, MyDORVOTRO_Interface, null);
                MyForm.Show();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Account mode needs a resolved account ID. Typed text alone is not enough: only
            // Enter, Tab or the search dialog set OA_AccountsID.
            if (this.radioButtonAccount.Checked && this.OA_AccountsID == 0)
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", "Account should be specified !", "JaldaDor", "", MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                this.oucComboButton1.textBox1.Focus();
                return;
            }

            // Grouping mode needs a non-blank Comment1, because there is no account to identify
            // the record.
            if (this.radioButtonGrouping.Checked && this.oucComboButtonComment1.textBox1.Text.Trim() == "")
            {
                this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", "Comment1 should be specified !", "JaldaDor", "", MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                this.oucComboButtonComment1.textBox1.Focus();
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Forces the link to 0 in grouping mode, even if an account was chosen earlier.
            if (this.radioButtonGrouping.Checked)
            {
                this.OA_AccountsID = 0;
            }

            this.MyActiveTrialBalanceAccounts.OA_AccountsID = this.OA_AccountsID;
            this.MyActiveTrialBalanceAccounts.Comment1 = this.oucComboButtonComment1.textBox1.Text;
            this.MyActiveTrialBalanceAccounts.Comment2 = this.oucComboButtonComment2.textBox1.Text;
            this.MyActiveTrialBalanceAccounts.SequenceNumber = this.SequenceNumber;

            // Writes if the business object is not in update mode (a new record), or if the
            // tracker reports changes. An unchanged edit skips the database call but still closes
            // with OK.
            if (this.MyActiveTrialBalanceAccounts.UpdateAction != ActionTypeENUM.ActionType_Update || (this.MyActiveTrialBalanceAccounts.UpdateAction == ActionTypeENUM.ActionType_Update && this._dirtyTracker.IsDirty))
            {
                if (!this.MyActiveTrialBalanceAccounts.Update())
                {
                    this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, LocRM.BaseName, true);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; //roll back to the standard cursor
                    return; // an error has occured, error message already shown, leave function;
                }
            }

            // Clearing the dirty flag before Close stops FormClosing from asking for confirmation
            // after a save.
            this.ID = this.MyActiveTrialBalanceAccounts.ID;
            this._dirtyTracker.IsDirty = false;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; //roll back to the standard cursor
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        #region [-FormEvents-]

        private void FormActiveTrialbalanceAccountsUpdate_Load(object sender, EventArgs e)
        {
            // Restores stored form options, then shows any errors collected so far, including
            // those logged by the constructor. The tracker is created only after Init has filled
            // the controls and the options have been restored.
            this.MyVELVETRO_Tools.SetFormOptionsFromUI((Form)this, this.Name, MyDORVOTRO_Interface);

            if (this.ActiveDatabase.ErrorsCount() > 0)
            {
                this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            this._dirtyTracker = new ClassFormDirtyTracker((Form)this, "");
        }

        private void FormActiveTrialbalanceAccountsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If there are unsaved changes and the user does not confirm, closing is cancelled.
            // Otherwise the form options are saved and the flag is cleared.
            if (this._dirtyTracker.IsDirty && !this.MyVELVETRO_Tools.MessageAreYouSure(this.MyDORVOTRO_Interface, this.Text))
            {
                e.Cancel = true;
            }
            else
            {
                this.MyVELVETRO_Tools.SaveFormOptionsInToUI((Form)this, this.Name, MyDORVOTRO_Interface);
                _dirtyTracker.IsDirty = false;
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls do. Escape closes the form
        /// when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormActiveTrialbalanceAccountsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                if (this.MyVELVETRO_Tools.DetectFocusOnFormControll((Control)this))
                {
                    this.Close();
                }

            // Return triggers Save, except in the account combo, where Enter resolves the typed
            // account number instead.
            if (e.KeyCode == Keys.Return)
                if (this.ActiveControl.Name != "oucComboButton1")
                    if (this.MyVELVETRO_Tools.DetectFocusOnFormControll((Control)this))
                    {
                        this.buttonOK_Click(null, null);
                    }
        }

        /// <summary>
        /// Both radio handlers set visibility from the Account button, so a change to either gives
        /// the same result.
        /// </summary>
        private void radioButtonAccount_CheckedChanged(object sender, EventArgs e)
        {
            this.tableLayoutPanelAccount.Visible = this.radioButtonAccount.Checked;
        }

        private void radioButtonGrouping_CheckedChanged(object sender, EventArgs e)
        {
            this.tableLayoutPanelAccount.Visible = this.radioButtonAccount.Checked;
        }
        #endregion

        /// <summary>
        /// Comment1 suggestions match the typed text anywhere in [Comment]. The button opens the
        /// comments dialog, whose SelectedIDs are comma-separated. Each comment is fetched and
        /// appended with a space, so IDs "3,7" added to an empty box give "comment3 comment7". The
        /// caret is then moved to the end. Enter and Tab do nothing here.
        /// </summary>
        private void oucComboButtonComment1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            int i;

            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonComment1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return; //an error has occured, error message already shown, leave function;
                }

                for (i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else
                if (e.ButtonClicked == true)
                {
                    //open te form to list all appropriate records and let the user make selection
                    FormComments MyForm = new FormComments(OAFormShowModeENUM.ShowDialog /*FormSelect*/, ActiveDatabase, MyDORVOTRO_Interface,
                                                    "", "", "", true);

                    if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] IDs = MyForm.SelectedIDs.Split(',');
                        for (i = 0; i < IDs.Length; i++)
                        {
                            if (this.oucComboButtonComment1.textBox1.Text == "")
                            {
                                this.oucComboButtonComment1.textBox1.Text = this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDs[i],
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                            else
                            {
                                this.oucComboButtonComment1.textBox1.Text += " " + this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDs[i],
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        this.oucComboButtonComment1.textBox1.SelectionStart = this.oucComboButtonComment1.textBox1.Text.Length;
                    }
                }
                else //check to determine if the enter or tab key was pressed while focus was in the combobox control (text entry)
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        return;
                    }
        }

        /// <summary>
        /// Same behaviour as the Comment1 handler, applied to the Comment2 box.
        /// </summary>
        private void oucComboButtonComment2_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            int i;

            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Comment]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonComment2.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return; //an error has occured, error message already shown, leave function;
                }

                for (i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else
                if (e.ButtonClicked == true)
                {
                    //open te form to list all appropriate records and let the user make selection
                    FormComments MyForm = new FormComments(OAFormShowModeENUM.ShowDialog /*FormSelect*/, ActiveDatabase, MyDORVOTRO_Interface,
                                                    "", "", "", true);

                    if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] IDs = MyForm.SelectedIDs.Split(',');
                        for (i = 0; i < IDs.Length; i++)
                        {
                            if (this.oucComboButtonComment2.textBox1.Text == "")
                            {
                                this.oucComboButtonComment2.textBox1.Text = this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDs[i],
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                            else
                            {
                                this.oucComboButtonComment2.textBox1.Text += " " + this.MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDs[i],
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        this.oucComboButtonComment2.textBox1.SelectionStart = this.oucComboButtonComment2.textBox1.Text.Length;
                    }
                }
                else //check to determine if the enter or tab key was pressed while focus was in the combobox control (text entry)
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        return;
                    }
        }

        /// <summary>
        /// Drops the shared list and disposes the helper and business objects. A full garbage
        /// collection runs only when the database setting EnableLaunchGCC is "1".
        /// </summary>
        private void FormTrialBalanceActiveAccountsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ListForBrows = null;
            this.MyVELVETRO_Tools.Dispose();
            this.MyDORVOTRO_Tools.Dispose();
            this.MyActiveTrialBalanceAccounts.Dispose();
            this.MyAccount.Dispose();
            this.MyComments.Dispose();

            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
