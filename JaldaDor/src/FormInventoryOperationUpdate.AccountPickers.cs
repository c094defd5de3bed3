/*
 * Connects seven account pickers on the inventory operation form to the account IDs held by one
 * shared InventoryOperation instance. Each handler branches on the event arguments in the same
 * way: refill the drop-down list, open a modal FormAccounts browser when the button is clicked, or
 * react to Enter, Tab or Escape in the picker's text box. When an account is accepted, its ID is
 * written to MyInventoryOperation first. The picker text is then read back from the operation's
 * matching property, and the caption label is filled by looking up [Name] in [ViewOA_Accounts]
 * through ActiveDatabase.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormInventoryOperationUpdate : Form
    {
        /// <summary>
        /// Public field that code outside the form can read or set; none of the handlers below use
        /// it.
        /// </summary>
        public Int32 ID;

        /// <summary>
        /// Created together with the form. It supplies DBCeConnection, DBConnection and
        /// CommandTimeout to every account-name lookup, and it is passed to each FormAccounts
        /// dialog opened here.
        /// </summary>
        private DataBase ActiveDatabase = new DataBase();
        private System.Data.SqlClient.SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Passed unchanged as the interface argument to every FormAccounts dialog these handlers
        /// open.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Each picker has a label beside it. The picker's text box shows the value of the
        /// InventoryOperation property, and the label shows the account's [Name] from
        /// [ViewOA_Accounts]. Both are refreshed together after each accepted selection.
        /// </summary>
        private System.Windows.Forms.Label LabelPayableExciseAccount;
        private VELVETRO.OUCComboButton oucComboButtonPayableExciseAccount;
        private System.Windows.Forms.Label LabelIncomesAccountForSupply;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForSupply;
        private System.Windows.Forms.Label LabelIncomesAccountForUntaxed;
        private System.Windows.Forms.Label LabelIncomesAccountForZeroVAT;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForUntaxed;
        private VELVETRO.OUCComboButton oucComboButtonIncomesAccountForZeroVAT;

        /// <summary>
        /// Same picker-and-label pairing, for the non-operating profit and profit tax payable
        /// accounts.
        /// </summary>
        private VELVETRO.OUCComboButton oucComboButtonNonOperatingProfitAccount;
        private System.Windows.Forms.Label labelNonOperatingProfitAccount;
        private System.Windows.Forms.Label labelProfitTaxPayableAccount;
        private VELVETRO.OUCComboButton oucComboButtonProfitTaxPayableAccount;

        /// <summary>
        /// Picker and label for the correspondent expense account. The handler that drives them has
        /// VAT in its name.
        /// </summary>
        private System.Windows.Forms.Label labelCorrespondentExpenseAccount;
        private VELVETRO.OUCComboButton oucComboButtonCorrespondentExpenseAccount;

        /// <summary>
        /// Helper object used in three ways: preparing the typed prefix for the LIKE pattern,
        /// turning a picker's Tag into an integer ID, and fetching the single [Name] value shown in
        /// each label.
        /// </summary>
        private ORIS_Tools MyDORVOTRO_Tools = new ORIS_Tools();
        /// <summary>
        /// Shared by all seven handlers. It holds every chosen account ID. It is also where picker
        /// text is read back after a commit and where Escape restores it from, so it defines what
        /// each picker shows.
        /// </summary>
        private InventoryOperation MyInventoryOperation = new InventoryOperation();
        /// <summary>
        /// Only its ID is used. It is converted to a string and passed to every FormAccounts
        /// dialog.
        /// </summary>
        private Account MyAccount = new Account();

        #region Events

        /// <summary>
        /// Handles the payable excise account picker. The other six handlers repeat this structure,
        /// changing only the control, the label and the InventoryOperation ID they touch.
        /// </summary>
        private void oucComboButtonPayableExciseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // The control raises this when it needs its drop-down entries. The list is cleared
            // first so entries from an earlier fill do not pile up before fillAccountCombo adds
            // new ones for the current text.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Set again on every fill, so the picker stays limited to list entries whatever
                // happened to the flag before.
                oucComboButtonPayableExciseAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonPayableExciseAccount.textBox1.Text);
            }
            else
            {
                // Browse-button path. Nothing changes unless the dialog returns OK.
                if (e.ButtonClicked)
                {
                    // Surrounding spaces are removed so they do not become part of the LIKE
                    // prefix; for example "  61 " becomes "61".
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    // The filter string carries two copies of one condition. SQL_WHERESring holds
                    // a ready WHERE clause, for example [Account] LIKE N'61%' for the input "61",
                    // which matches account codes beginning with 61. Its ESCAPE clause names the
                    // character the pattern uses for escaping. The Fields block states the same
                    // three criteria in structured form: Start with, then Is null for OA_ItemsID
                    // and OA_DebitorCreditorID. As a result, only accounts tied to neither an item
                    // nor a debitor/creditor are offered.
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // ShowDialog blocks until the browser closes. Cancel or closing the window
                    // leaves the ID, the text box and the label as they were.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // The ID must be stored before the next two lines run, because both read
                        // from it. Changing the order would show the previous account.
                        MyInventoryOperation.OA_PayableExciseAccountsID = frmAccounts.SelectedID;
                        oucComboButtonPayableExciseAccount.textBox1.Text = MyInventoryOperation.PayableExciseAccount;
                        // The lookup condition is built from the new ID. For example, SelectedID
                        // 42 gives "[OA_AccountsID]=42", and the returned [Name] becomes the label
                        // caption.
                        LabelPayableExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_PayableExciseAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    // Enter and Tab both commit the entry, so tabbing away from the picker saves
                    // the current choice just as Enter does.
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // The ID comes from the control's Tag through GetIntValue, not from the
                        // typed text. The text box is then overwritten with the operation's own
                        // value for that ID.
                        MyInventoryOperation.OA_PayableExciseAccountsID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonPayableExciseAccount.Tag);
                        oucComboButtonPayableExciseAccount.textBox1.Text = MyInventoryOperation.PayableExciseAccount;
                        // The label is refreshed from the committed ID, the same way as after the
                        // dialog.
                        LabelPayableExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_PayableExciseAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape restores the text box to the operation's current account and
                        // discards what was typed. The stored ID and the label stay as they were.
                        // Any other key does nothing here.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonPayableExciseAccount.textBox1.Text = MyInventoryOperation.PayableExciseAccount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drives oucComboButtonCorrespondentExpenseAccount and its label, and writes
        /// OA_CorrespondentExpenseAccountID. The dispatch matches the excise picker.
        /// </summary>
        private void oucComboButtonVATCorrespondentExpenseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Clears and refills this picker's list from its current text, and forces a choice
            // from that list.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonCorrespondentExpenseAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonCorrespondentExpenseAccount.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Trimmed input becomes both the LIKE prefix and the Start with value in the
                    // filter below.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    // The same filter restricts the browser to accounts with null OA_ItemsID and
                    // null OA_DebitorCreditorID that start with the typed prefix.
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Only OK commits. Any other result leaves the correspondent expense fields
                    // unchanged.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // The ID is written first, so CorrespondentExpenseAccount and the name
                        // lookup below reflect the new choice.
                        MyInventoryOperation.OA_CorrespondentExpenseAccountID = frmAccounts.SelectedID;
                        oucComboButtonCorrespondentExpenseAccount.textBox1.Text = MyInventoryOperation.CorrespondentExpenseAccount;
                        labelCorrespondentExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_CorrespondentExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    // Commits on Enter or Tab, using the ID held in the control's Tag.
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // If the Tag converts to some ID, that value is stored as is. The text box
                        // then shows whatever the operation reports for it.
                        MyInventoryOperation.OA_CorrespondentExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCorrespondentExpenseAccount.Tag);
                        oucComboButtonCorrespondentExpenseAccount.textBox1.Text = MyInventoryOperation.CorrespondentExpenseAccount;
                        labelCorrespondentExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_CorrespondentExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape reverts only the visible text to CorrespondentExpenseAccount.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonCorrespondentExpenseAccount.textBox1.Text = MyInventoryOperation.CorrespondentExpenseAccount;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Drives oucComboButtonIncomesAccountForSupply and LabelIncomesAccountForSupply, and
        /// writes OA_IncomesAccountForSupplyID, although the method name says Inventory.
        /// </summary>
        private void oucComboButtonIncomesAccountForInventory_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // Same refill sequence as the other pickers: clear the list, force a choice from
                // it, then fill from the current text.
                e.ComboList.Clear();
                oucComboButtonIncomesAccountForSupply.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForSupply.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // For empty or all-space input the prefix is empty. The pattern is then just
                    // %, so any account passing the two null checks is offered.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Cancelling the browser keeps the previous supply income account.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Stores the chosen ID first, then reads back IncomesAccountForSupply and
                        // looks up the name for that same ID.
                        MyInventoryOperation.OA_IncomesAccountForSupplyID = frmAccounts.SelectedID;
                        oucComboButtonIncomesAccountForSupply.textBox1.Text = MyInventoryOperation.IncomesAccountForSupply;
                        LabelIncomesAccountForSupply.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForSupplyID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Keyboard commit takes the ID from the picker's Tag through GetIntValue.
                        MyInventoryOperation.OA_IncomesAccountForSupplyID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomesAccountForSupply.Tag);
                        oucComboButtonIncomesAccountForSupply.textBox1.Text = MyInventoryOperation.IncomesAccountForSupply;
                        LabelIncomesAccountForSupply.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForSupplyID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape discards typed text and shows IncomesAccountForSupply again. The
                        // ID is unchanged.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonIncomesAccountForSupply.textBox1.Text = MyInventoryOperation.IncomesAccountForSupply;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Drives the non-operating profit account picker and writes
        /// OA_NonOperatingProfitAccountID.
        /// </summary>
        private void oucComboButton_NonOperatingProfitAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The list is rebuilt from scratch each time the control asks for it.
                e.ComboList.Clear();
                oucComboButtonNonOperatingProfitAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonNonOperatingProfitAccount.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The trimmed text seeds both the SQL prefix match and the structured Start
                    // with criterion.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Nothing is written unless the browser returns OK.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Store the ID, refresh the text from NonOperatingProfitAccount, then
                        // fetch the name for the label, in that order.
                        MyInventoryOperation.OA_NonOperatingProfitAccountID = frmAccounts.SelectedID;
                        oucComboButtonNonOperatingProfitAccount.textBox1.Text = MyInventoryOperation.NonOperatingProfitAccount;
                        labelNonOperatingProfitAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_NonOperatingProfitAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    // Enter or Tab accept the entry held in the control's Tag.
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        MyInventoryOperation.OA_NonOperatingProfitAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonNonOperatingProfitAccount.Tag);
                        oucComboButtonNonOperatingProfitAccount.textBox1.Text = MyInventoryOperation.NonOperatingProfitAccount;
                        labelNonOperatingProfitAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_NonOperatingProfitAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape only restores the text from NonOperatingProfitAccount.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonNonOperatingProfitAccount.textBox1.Text = MyInventoryOperation.NonOperatingProfitAccount;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Drives the profit tax payable account picker and writes OA_ProfitTaxPayableAccountID.
        /// </summary>
        private void oucComboButtonProfitTaxPayableAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // Clear, force a list choice, and refill from the current text box contents.
                e.ComboList.Clear();
                oucComboButtonProfitTaxPayableAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonProfitTaxPayableAccount.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Leading and trailing spaces are dropped before the filter is built.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Only a confirmed selection replaces the profit tax payable account.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // The ID is written before ProfitTaxPayableAccount is read, so the text
                        // box matches the new selection.
                        MyInventoryOperation.OA_ProfitTaxPayableAccountID = frmAccounts.SelectedID;
                        oucComboButtonProfitTaxPayableAccount.textBox1.Text = MyInventoryOperation.ProfitTaxPayableAccount;
                        // The label gets the [Name] of the row whose OA_AccountsID equals the
                        // stored ID.
                        labelProfitTaxPayableAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_ProfitTaxPayableAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Commit from the keyboard uses the Tag value, not the visible text.
                        MyInventoryOperation.OA_ProfitTaxPayableAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonProfitTaxPayableAccount.Tag);
                        oucComboButtonProfitTaxPayableAccount.textBox1.Text = MyInventoryOperation.ProfitTaxPayableAccount;
                        labelProfitTaxPayableAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_ProfitTaxPayableAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape puts back ProfitTaxPayableAccount and leaves the stored ID alone.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonProfitTaxPayableAccount.textBox1.Text = MyInventoryOperation.ProfitTaxPayableAccount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drives the zero-VAT income account picker and writes OA_IncomesAccountForZeroVATID.
        /// </summary>
        private void oucComboButtonIncomesAccountForZeroVAT_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // Each fill request starts from an empty list, with selection forced to the list.
                e.ComboList.Clear();
                oucComboButtonIncomesAccountForZeroVAT.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForZeroVAT.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Trimmed typed text becomes the account-code prefix passed to the browser.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Cancelling keeps the current zero-VAT income account.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Setting the ID first lets IncomesAccountForZeroVAT and the label lookup
                        // both use the new account.
                        MyInventoryOperation.OA_IncomesAccountForZeroVATID = frmAccounts.SelectedID;
                        oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MyInventoryOperation.IncomesAccountForZeroVAT;
                        LabelIncomesAccountForZeroVAT.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForZeroVATID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Enter or Tab commits the ID carried in the picker's Tag.
                        MyInventoryOperation.OA_IncomesAccountForZeroVATID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomesAccountForZeroVAT.Tag);
                        oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MyInventoryOperation.IncomesAccountForZeroVAT;
                        LabelIncomesAccountForZeroVAT.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForZeroVATID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape discards edits and shows IncomesAccountForZeroVAT again.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonIncomesAccountForZeroVAT.textBox1.Text = MyInventoryOperation.IncomesAccountForZeroVAT;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drives the untaxed income account picker and writes OA_IncomesAccountForUntaxedID. This
        /// is the last of the seven handlers built on the same pattern.
        /// </summary>
        private void oucComboButtonIncomesAccountForUntaxed_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {

            if (e.FillComboListValueNeeded)
            {
                // Rebuild the list for the current text and require a choice from it.
                e.ComboList.Clear();
                oucComboButtonIncomesAccountForUntaxed.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForUntaxed.textBox1.Text);
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // Trimmed input feeds the prefix filter for the account browser.
                    String sKeyPressed = e.ComboBoxValue.Trim();
                    FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                         "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(sKeyPressed) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + sKeyPressed + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                         "", true, true);
                    // Only OK from the browser changes the untaxed income account.
                    if (frmAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // The ID is written before the text and label are refreshed, because both
                        // read from it.
                        MyInventoryOperation.OA_IncomesAccountForUntaxedID = frmAccounts.SelectedID;
                        oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MyInventoryOperation.IncomesAccountForUntaxed;
                        // For example, ID 42 looks up [Name] where [OA_AccountsID]=42, and the
                        // result is shown in LabelIncomesAccountForUntaxed.
                        LabelIncomesAccountForUntaxed.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForUntaxedID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Keyboard commit reads the ID from the control's Tag through GetIntValue.
                        MyInventoryOperation.OA_IncomesAccountForUntaxedID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomesAccountForUntaxed.Tag);
                        oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MyInventoryOperation.IncomesAccountForUntaxed;
                        LabelIncomesAccountForUntaxed.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_IncomesAccountForUntaxedID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                    {
                        // Escape restores IncomesAccountForUntaxed in the text box. The ID and the
                        // label keep their current values.
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonIncomesAccountForUntaxed.textBox1.Text = MyInventoryOperation.IncomesAccountForUntaxed;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
