/*
 * Lets the user pick six ledger accounts for a supply operation, each through its own combo-button
 * control with a handler that follows the same three-way branch. When the control asks for list
 * values, the handler clears the list and fills it through fillAccountCombo from the typed text.
 * When the browse button is pressed, it opens FormAccounts as a modal dialog filtered by the typed
 * prefix. When Enter, Tab or Escape arrives, it commits or reverts the choice. Each commit writes
 * an account ID into MySupplyOperation, rewrites the text box from that object, and loads the
 * account name into the paired label.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Data.Common;

namespace JaldaDor
{
    public partial class FormSupplyOperationUpdate : Form
    {
        #region Выбор счетов учета
        /// <summary>
        /// Handles every event from the write-off expense account control. The branches are checked
        /// in a fixed order: list fill, then browse button, then keys. If FillComboListValueNeeded
        /// is set, the other flags are never looked at. The selected ID lives only in
        /// MySupplyOperation.OA_ExpenseForWriteOffAccountsID, so the text box and the label are
        /// display copies that each branch rebuilds from it.
        /// </summary>
        private void oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // The control raises this while the user types and needs candidate values for its
            // drop-down.
            if (e.FillComboListValueNeeded)
            {
                // Cleared first so the new candidates replace the previous fill's entries instead
                // of being appended after them.
                e.ComboList.Clear();
                // Set on every fill, so free text that matches no list entry is not accepted as
                // the value.
                oucComboButtonExpenseAccountForitemWriteOff.ForceToChooseFromComboList = true;
                // Passes the raw, untrimmed text box contents as the search text, unlike the
                // browse branch, which trims.
                this.fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // Trimmed so surrounding spaces do not become part of the prefix. For example, "
                // 41 " becomes "41", and the LIKE below turns it into N'41%', which matches
                // account codes such as 410 or 4111.
                String tstr = e.ComboBoxValue.Trim();
                // The MainInfo XML carries the dialog's starting filter in two forms.
                // SQL_WHERESring is the ready WHERE text: the prefix goes through
                // CorrectForTSQLLike, ESCAPE names the LIKE escape character, and only rows with
                // both OA_ItemsID and OA_DebitorCreditorID null are kept. The Fields block
                // restates the same three conditions as per-field criteria, with "Start with" on
                // Account and "Is null" on the other two. The two forms must be changed together
                // or the dialog's criteria will disagree with its query.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // On any result other than OK, nothing is written: the ID, text box and label keep
                // their previous values, and the typed text stays as it is.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // The ID is stored before the text is refreshed, because the next line reads
                    // the display string back from MySupplyOperation rather than from the dialog.
                    MySupplyOperation.OA_ExpenseForWriteOffAccountsID = fp.SelectedID;
                    // Replaces whatever the user typed with the account string the operation
                    // object yields for the stored ID.
                    oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MySupplyOperation.ExpenseForWriteOffAccount;

                    // Looks up [Name] in [ViewOA_Accounts] by the new ID. Both connections from
                    // ActiveDatabase are passed with a null transaction for each, and the result
                    // is converted to a string with GetStringValue for the label.
                    LabelExpenseAccountForitemWriteOff.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseForWriteOffAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab или Esc
            else
            {
                // Enter and Tab both commit. Any other key, apart from Escape below, leaves the
                // operation and the display untouched.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // The ID is taken from the control's Tag, not parsed from the text, so what
                    // gets committed is whatever Tag holds at this moment, converted by
                    // GetIntValue.
                    MySupplyOperation.OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonExpenseAccountForitemWriteOff.Tag);
                    // Re-synchronises the text box with the committed ID, so text that did not
                    // lead to a different ID is replaced by the operation's current account
                    // string.
                    oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MySupplyOperation.ExpenseForWriteOffAccount;
                    // Same name lookup as in the dialog branch, repeated here so that keyboard
                    // commits also refresh the label.
                    LabelExpenseAccountForitemWriteOff.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseForWriteOffAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape reverts only the text box. The ID has not changed, so the label is left
                // alone.
                if (e.PressedKey == Keys.Escape)
                {
                    // Restores the display from MySupplyOperation, discarding the user's edits.
                    oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MySupplyOperation.ExpenseForWriteOffAccount;
                }
            }
            #endregion
        }

        /// <summary>
        /// Same control protocol as the write-off handler, but bound to the payable VAT account
        /// control and MySupplyOperation.OA_PayableVATAccountsID with its display property
        /// PayableVATAccount.
        /// </summary>
        private void oucComboButtonPayableVATAccount_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // A fill request takes precedence over a button click or key in the same event.
            if (e.FillComboListValueNeeded)
            {
                // Empties the drop-down before candidates for the current text are added.
                e.ComboList.Clear();
                // Restricts the control to values from the list that is about to be filled.
                oucComboButtonPayableVATAccount.ForceToChooseFromComboList = true;
                // Candidates come from the unmodified text of this control's own text box.
                this.fillAccountCombo(e.ComboList, oucComboButtonPayableVATAccount.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // The trimmed prefix feeds both the SQL LIKE and the "Start with" FieldValue in
                // the filter below.
                String tstr = e.ComboBoxValue.Trim();
                // Uses the same filter as every browse button here: account codes starting with
                // the prefix, with OA_ItemsID and OA_DebitorCreditorID both null. An empty prefix
                // gives LIKE N'%', which keeps all such rows.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // Cancelling the dialog leaves the VAT account selection as it was.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // SelectedID from the dialog becomes the operation's VAT account ID directly,
                    // without further checks here.
                    MySupplyOperation.OA_PayableVATAccountsID = fp.SelectedID;
                    // The text box shows PayableVATAccount as derived by the operation object, not
                    // the text typed before browsing.
                    oucComboButtonPayableVATAccount.textBox1.Text = MySupplyOperation.PayableVATAccount;

                    // The label shows the account name read by ID from [ViewOA_Accounts], with no
                    // transaction passed.
                    LabelPayableVATAccount.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_PayableVATAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // Enter or Tab commits the value held in the control's Tag.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // GetIntValue turns the Tag object into the ID stored on the operation.
                    MySupplyOperation.OA_PayableVATAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonPayableVATAccount.Tag);
                    // Writing the display back after the commit keeps the text box consistent with
                    // the stored ID.
                    oucComboButtonPayableVATAccount.textBox1.Text = MySupplyOperation.PayableVATAccount;
                    // Refreshes the VAT account label with the name for the committed ID.
                    LabelPayableVATAccount.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_PayableVATAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // On Escape, the text returns to the committed value and nothing is stored.
                if (e.PressedKey == Keys.Escape)
                {
                    // PayableVATAccount supplies the text for the unchanged ID.
                    oucComboButtonPayableVATAccount.textBox1.Text = MySupplyOperation.PayableVATAccount;
                }
            }
            #endregion
        }

        /// <summary>
        /// Handles the payable excise account control, storing into OA_PayableExciseAccountsID and
        /// displaying PayableExciseAccount, with the same fill, browse and key branches.
        /// </summary>
        private void oucComboButtonPayableExciseAccount_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // The fill branch runs instead of the button and key branches whenever the control
            // requests list values.
            if (e.FillComboListValueNeeded)
            {
                // Prevents candidates from an earlier prefix from remaining in the list.
                e.ComboList.Clear();
                // Free text is not accepted for this field once the list is populated.
                oucComboButtonPayableExciseAccount.ForceToChooseFromComboList = true;
                // fillAccountCombo builds the excise account candidates from the current text.
                this.fillAccountCombo(e.ComboList, oucComboButtonPayableExciseAccount.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // Surrounding spaces are removed before the prefix is used in the dialog's
                // starting filter.
                String tstr = e.ComboBoxValue.Trim();
                // The dialog opens modally with the same account filter as the other pickers,
                // taking the user's account ID as a string.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // Only an OK result changes the excise account.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // Stores the picked ID; the following lines depend on it already being set.
                    MySupplyOperation.OA_PayableExciseAccountsID = fp.SelectedID;
                    // The text box shows the excise account string that the operation derives from
                    // the new ID.
                    oucComboButtonPayableExciseAccount.textBox1.Text = MySupplyOperation.PayableExciseAccount;

                    // Name lookup by the excise account ID for the label beside the control.
                    LabelPayableExciseAccount.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_PayableExciseAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // A keyboard commit follows the same steps as a dialog commit, but the ID source
                // is the control's Tag.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // Commits the Tag value as the excise account ID.
                    MySupplyOperation.OA_PayableExciseAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonPayableExciseAccount.Tag);
                    // Overwrites the typed text with the operation's excise account string.
                    oucComboButtonPayableExciseAccount.textBox1.Text = MySupplyOperation.PayableExciseAccount;
                    // Label refresh for the keyboard path, using the just-committed ID.
                    LabelPayableExciseAccount.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_PayableExciseAccountsID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape discards the typed text without touching the stored ID or the label.
                if (e.PressedKey == Keys.Escape)
                {
                    // Text comes back from PayableExciseAccount.
                    oucComboButtonPayableExciseAccount.textBox1.Text = MySupplyOperation.PayableExciseAccount;
                }
            }
            #endregion
        }

        /// <summary>
        /// Picker for the supply income account: OA_IncomesAccountForSupplyID is the stored ID and
        /// IncomesAccountForSupply is the display text.
        /// </summary>
        private void oucComboButtonIncomesAccountForSupply_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // List population request from the control.
            if (e.FillComboListValueNeeded)
            {
                // Starts the candidate list empty.
                e.ComboList.Clear();
                // Restricts input to list choices for this field.
                oucComboButtonIncomesAccountForSupply.ForceToChooseFromComboList = true;
                // Populates candidates from this control's text.
                this.fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForSupply.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // The trimmed prefix goes into both forms of the filter.
                String tstr = e.ComboBoxValue.Trim();
                // Opens the accounts dialog in ShowDialog mode, pre-filtered to codes starting
                // with the prefix.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // No change is made unless the dialog returns OK.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // The picked ID becomes the supply income account.
                    MySupplyOperation.OA_IncomesAccountForSupplyID = fp.SelectedID;
                    // The display string is regenerated from the operation for the new ID.
                    oucComboButtonIncomesAccountForSupply.textBox1.Text = MySupplyOperation.IncomesAccountForSupply;

                    // Reads the account name for the supply income ID to label the field.
                    LabelIncomesAccountForSupply.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForSupplyID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // Enter or Tab commits from the control's Tag.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // Converts Tag to an int ID and stores it as the supply income account.
                    MySupplyOperation.OA_IncomesAccountForSupplyID = MyORIS_Tools.GetIntValue(oucComboButtonIncomesAccountForSupply.Tag);
                    // Keeps the text box in step with the committed supply income account.
                    oucComboButtonIncomesAccountForSupply.textBox1.Text = MySupplyOperation.IncomesAccountForSupply;
                    // Label lookup by the committed ID, identical in shape to the dialog branch.
                    LabelIncomesAccountForSupply.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForSupplyID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape reverts the supply income text only.
                if (e.PressedKey == Keys.Escape)
                {
                    // The committed display value replaces the user's edit.
                    oucComboButtonIncomesAccountForSupply.textBox1.Text = MySupplyOperation.IncomesAccountForSupply;
                }
            }
            #endregion
        }

        /// <summary>
        /// Picker for the zero-VAT income account, bound to OA_IncomesAccountForZeroVATID and its
        /// display property IncomesAccountForZeroVAT.
        /// </summary>
        private void oucComboButtonIncomesAccountForZeroVAT_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // Fill requests are served before button or key handling.
            if (e.FillComboListValueNeeded)
            {
                // Clears the old candidates.
                e.ComboList.Clear();
                // Only listed values may be chosen in this control.
                oucComboButtonIncomesAccountForZeroVAT.ForceToChooseFromComboList = true;
                // Candidates are drawn for the text currently in the zero-VAT control.
                this.fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForZeroVAT.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // Trims the typed text that becomes the dialog's prefix.
                String tstr = e.ComboBoxValue.Trim();
                // Same starting filter XML as the other pickers, so all six fields offer the same
                // set of accounts.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // A cancelled dialog leaves the zero-VAT account unchanged.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // Stores the dialog's selected ID as the zero-VAT income account.
                    MySupplyOperation.OA_IncomesAccountForZeroVATID = fp.SelectedID;
                    // Shows the operation's text for that account in place of the typed prefix.
                    oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MySupplyOperation.IncomesAccountForZeroVAT;

                    // Fills the zero-VAT label with the account name looked up by ID.
                    LabelIncomesAccountForZeroVAT.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForZeroVATID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // Commit keys for the zero-VAT field.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // The ID comes from Tag, converted with GetIntValue.
                    MySupplyOperation.OA_IncomesAccountForZeroVATID = MyORIS_Tools.GetIntValue(oucComboButtonIncomesAccountForZeroVAT.Tag);
                    // Text box rewritten from the operation after the commit.
                    oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MySupplyOperation.IncomesAccountForZeroVAT;
                    // Label refreshed for the committed zero-VAT account.
                    LabelIncomesAccountForZeroVAT.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForZeroVATID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape restores the zero-VAT text without committing anything.
                if (e.PressedKey == Keys.Escape)
                {
                    // Reverts to the display value of the stored ID.
                    oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MySupplyOperation.IncomesAccountForZeroVAT;
                }
            }
            #endregion
        }

        /// <summary>
        /// Picker for the untaxed income account, bound to OA_IncomesAccountForUntaxedID and
        /// IncomesAccountForUntaxed.
        /// </summary>
        private void oucComboButtonIncomesAccountForUntaxed_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // Handles the control's request for drop-down values first.
            if (e.FillComboListValueNeeded)
            {
                // List emptied before refilling.
                e.ComboList.Clear();
                // Forces selection from the list for the untaxed field.
                oucComboButtonIncomesAccountForUntaxed.ForceToChooseFromComboList = true;
                // Fills candidates from this control's current text.
                this.fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForUntaxed.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // The prefix for the dialog, with surrounding spaces removed.
                String tstr = e.ComboBoxValue.Trim();
                // Modal account browser limited to codes with this prefix and null OA_ItemsID and
                // OA_DebitorCreditorID.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // Proceeds only when the user confirms a choice.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // The confirmed ID becomes the untaxed income account.
                    MySupplyOperation.OA_IncomesAccountForUntaxedID = fp.SelectedID;
                    // The text box reflects the operation's string for the new ID.
                    oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MySupplyOperation.IncomesAccountForUntaxed;

                    // The label gets the name of the chosen untaxed income account.
                    LabelIncomesAccountForUntaxed.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForUntaxedID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // Enter or Tab commits the untaxed account from Tag.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // Stores the converted Tag value.
                    MySupplyOperation.OA_IncomesAccountForUntaxedID = MyORIS_Tools.GetIntValue(oucComboButtonIncomesAccountForUntaxed.Tag);
                    // Display follows the stored ID.
                    oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MySupplyOperation.IncomesAccountForUntaxed;
                    // Label lookup after the keyboard commit.
                    LabelIncomesAccountForUntaxed.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_IncomesAccountForUntaxedID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape resets only the text of the untaxed field.
                if (e.PressedKey == Keys.Escape)
                {
                    // Uses the display value of the unchanged ID.
                    oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MySupplyOperation.IncomesAccountForUntaxed;
                }
            }
            #endregion
        }

        /// <summary>
        /// Picker for the free-supply expense account, the sixth with the same flow, writing
        /// OA_ExpenseAccountForFreeSupplyID and showing ExpenseAccountForFreeSupply.
        /// </summary>
        private void oucComboButtonExpenseAccountForFreeSupply_OUCComboButtonChanged(
            object sender,
            VELVETRO.OUCComboButtonEventArgs e)
        {
            #region Вызов автозаполнения комбо
            // Fill requests take priority over the other branches.
            if (e.FillComboListValueNeeded)
            {
                // Removes candidates from the previous fill.
                e.ComboList.Clear();
                // Input restricted to list entries for this control.
                oucComboButtonExpenseAccountForFreeSupply.ForceToChooseFromComboList = true;
                // Candidates come from the free-supply control's text.
                this.fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForFreeSupply.textBox1.Text);
            }
            #endregion
            #region Нажата кнопка открытия формы справочника
            else if (e.ButtonClicked)
            {
                // Trimmed prefix for the dialog filter.
                String tstr = e.ComboBoxValue.Trim();
                // Opens the filtered account browser; the result is read from SelectedID only
                // after OK.
                FormAccounts fp = new FormAccounts(
                    OAFormShowModeENUM.ShowDialog,
                    this.ActiveDatabase,
                    this.MyDORVOTRO_Interface,
                    this.MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tstr) + "%' ESCAPE '╚' " +
                    "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                    "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\"> " +
                    " <Fields>" +
                    "   <Field FieldName=\"Account\">" +
                    "     <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tstr + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_ItemsID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    "   <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "     <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "   </Field>" +
                    " </Fields>" +
                    "</MainInfo>",
                    "",
                    true,
                    true);
                // Without OK, the free-supply account stays as it was.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    // Saves the picked ID on the operation.
                    MySupplyOperation.OA_ExpenseAccountForFreeSupplyID = fp.SelectedID;
                    // Display text comes from the operation for the new ID.
                    oucComboButtonExpenseAccountForFreeSupply.textBox1.Text = MySupplyOperation.ExpenseAccountForFreeSupply;

                    // Label shows the name of the new free-supply expense account.
                    LabelExpenseAccountForFreeSupply.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseAccountForFreeSupplyID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }
            }
            #endregion
            #region Если нажаты кнопки Enter или Tab
            else
            {
                // Keyboard commit for the free-supply field.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // The ID is taken from the control's Tag.
                    MySupplyOperation.OA_ExpenseAccountForFreeSupplyID = MyORIS_Tools.GetIntValue(oucComboButtonExpenseAccountForFreeSupply.Tag);
                    // Rewrites the text box from the stored ID.
                    oucComboButtonExpenseAccountForFreeSupply.textBox1.Text = MySupplyOperation.ExpenseAccountForFreeSupply;
                    // Refreshes the label for the committed account.
                    LabelExpenseAccountForFreeSupply.Text = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                        "[Name]",
                        "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MySupplyOperation.OA_ExpenseAccountForFreeSupplyID.ToString(),
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout,
                        (System.Data.SqlServerCe.SqlCeTransaction)null,
                        (System.Data.SqlClient.SqlTransaction)null));
                }

                // Escape cancels the edit in the text box only.
                if (e.PressedKey == Keys.Escape)
                {
                    // Restores the free-supply text from the operation.
                    oucComboButtonExpenseAccountForFreeSupply.textBox1.Text = MySupplyOperation.ExpenseAccountForFreeSupply;
                }
            }
            #endregion
        }
        #endregion
    }
}
