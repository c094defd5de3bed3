/*
 * Handles the account pickers and transaction buttons of the return-to-supplier editing form. Each
 * of the five account combo buttons reacts to its control's event in one of three ways: filling
 * its drop-down list, opening a modal account browser when its button is clicked, or committing or
 * undoing the choice on Return, Tab or Escape. Committing writes an account ID into
 * MyReturnToSupplier, reloads the text box from that object and looks up the account name for the
 * matching label. The pickers call ShowReflectionWarning(true). The create, update and delete
 * buttons act on MyReturnToSupplier.BOTransaction and, when they complete, empty
 * WarningTextReflectChangesInEntries, call ShowReflectionWarning(false) and hide the entry
 * objects.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        /// <summary>
        /// Drives the purchased-item-return account picker. The event flags are tested in order:
        /// FillComboListValueNeeded, then ButtonClicked, then the pressed key. Each branch returns,
        /// so one event is handled by one branch only.
        /// </summary>
        private void oucComboButtonPurchasedItemReturnAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {

                // Choosing an account here changes data the entries depend on, so the warning is
                // switched on while the transaction buttons switch it off again.
                ShowReflectionWarning(true);

                // Set again on every fill request, so the control accepts only values that are in
                // the list.
                oucComboButtonPurchasedItemReturnAccount.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonPurchasedItemReturnAccount.textBox1.Text);
                e.ComboList.Clear();

                // After the Clear, the list holds only the rows added by this query and the
                // optional second one. This query is a prefix match on the account code, ordered
                // by [Account] and capped at ComboButtonListItemsCount rows. CorrectForTSQLLike
                // prepares the typed text for the pattern, and the ESCAPE clause fixes ╚ as the
                // escape character. Both filters keep only accounts whose OA_ItemsID and
                // OA_DebitorCreditorID are null. Empty typed text gives the pattern '%', which
                // matches every such account up to the cap.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonPurchasedItemReturnAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    // On a failed query the error is shown and the handler returns, leaving the
                    // list empty at this point.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row holds three strings: a display text, the account code and the
                    // OA_AccountsID. For example, account 6010 named Rent becomes "6010 - Rent",
                    // "6010", and its ID.
                    e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                }

                // Tops up the list by name only while the prefix search left room. For example,
                // with a cap of 20 and 12 code matches, the name search asks for 8 more rows.
                if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
                {
                    // ListForBrows is passed by ref and refilled, so the count in the limit
                    // argument is read from the first result before this call replaces it. This
                    // search matches the typed text anywhere in the name, so an account can appear
                    // once from each query.
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonPurchasedItemReturnAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                    {
                        // If this second query fails, the rows from the first query stay in the
                        // list.
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                    }
                }

                // Without this return, a fill request could fall through into the key checks
                // below.
                return;
            }

            if (e.ButtonClicked)
            {
                // The trimmed text seeds the browser's filter. Leading or trailing spaces typed in
                // the box do not narrow the search.
                string tryToFindValue = e.ComboBoxValue.Trim();

                // The XML gives FormAccounts its initial filter twice: as a ready SQL WHERE string
                // with the same prefix match and null checks used by the combo list, and as field
                // criteria (Start with, Is null, Is null) that describe the same conditions.
                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tryToFindValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                    "  <Fields>" +
                    "    <Field FieldName=\"Account\">" +
                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tryToFindValue + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_ItemsID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "  </Fields>" +
                    "</MainInfo>", "", true, true);

                // Only an OK result changes the account. Cancelling leaves both the business
                // object and the text box as they were.
                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.OA_PurchasedItemReturnAccountID = MyFormAccounts.SelectedID;
                    // The text box is reloaded from the business object's property rather than
                    // kept as typed, so it shows the value for the ID just stored.
                    oucComboButtonPurchasedItemReturnAccount.textBox1.Text = MyReturnToSupplier.PurchasedItemReturnAccount;

                    // The label is filled with the [Name] of the chosen account, looked up again
                    // in ViewOA_Accounts by its ID.
                    LabelPurchasedItemReturnAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PurchasedItemReturnAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }

                return;
            }

            // Return and Tab commit the selection. The ID is read from the control's Tag and
            // converted with GetIntValue.
            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                MyReturnToSupplier.OA_PurchasedItemReturnAccountID = MyORIS_Tools.GetIntValue(oucComboButtonPurchasedItemReturnAccount.Tag);
                // The text box is reset from the object, so text that did not resolve to the Tag's
                // account is replaced.
                oucComboButtonPurchasedItemReturnAccount.textBox1.Text = MyReturnToSupplier.PurchasedItemReturnAccount;

                LabelPurchasedItemReturnAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PurchasedItemReturnAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                return;
            }

            // Escape undoes the edit by restoring the text of the account already stored on the
            // business object; the ID is left unchanged.
            if ((e.PressedKey == Keys.Escape))
            {
                oucComboButtonPurchasedItemReturnAccount.textBox1.Text = MyReturnToSupplier.PurchasedItemReturnAccount;
                return;
            }
        }

        /// <summary>
        /// Same flow as the purchased-item-return picker, bound to
        /// OA_ExpenseAccountForFixedAssetWriteOffID and the fixed-asset write-off label.
        /// </summary>
        private void oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {

                ShowReflectionWarning(true);

                oucComboButtonExpenseAccountForFixedAssetWriteOff.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text);
                e.ComboList.Clear();

                // Code prefix search capped at ComboButtonListItemsCount, then a name search fills
                // the remaining slots, as in the first picker.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                }

                if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
                {
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                    }
                }

                return;
            }

            if (e.ButtonClicked)
            {
                string tryToFindValue = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tryToFindValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                    "  <Fields>" +
                    "    <Field FieldName=\"Account\">" +
                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tryToFindValue + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_ItemsID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "  </Fields>" +
                    "</MainInfo>", "", true, true);

                // On OK the chosen ID is stored, and the text box and label are refreshed from it.
                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID = MyFormAccounts.SelectedID;
                    oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff;

                    LabelExpenseAccountForiFixedAssetWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }

                return;
            }

            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Return or Tab takes the ID from the control's Tag.
                MyReturnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(oucComboButtonExpenseAccountForFixedAssetWriteOff.Tag);
                oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff;

                LabelExpenseAccountForiFixedAssetWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                return;
            }

            if ((e.PressedKey == Keys.Escape))
            {
                // Escape restores the stored account text.
                oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseAccountForFixedAssetWriteOff;
                return;
            }
        }

        /// <summary>
        /// Same flow again, bound to OA_ExpenseForWriteOffAccountsID and its label, for the item
        /// write-off expense account.
        /// </summary>
        private void oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {

                ShowReflectionWarning(true);

                oucComboButtonExpenseAccountForitemWriteOff.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text);
                e.ComboList.Clear();

                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                }

                if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
                {
                    // The remaining slots are the cap minus the rows from the prefix query; with a
                    // cap of 10 and 10 code matches, this branch is skipped.
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[]{
                    ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                        ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                    }
                }

                return;
            }

            if (e.ButtonClicked)
            {
                string tryToFindValue = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tryToFindValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                    "  <Fields>" +
                    "    <Field FieldName=\"Account\">" +
                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tryToFindValue + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_ItemsID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "  </Fields>" +
                    "</MainInfo>", "", true, true);

                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    // The browser's SelectedID is stored on the business object, and the property
                    // it feeds supplies the displayed text on the next line.
                    MyReturnToSupplier.OA_ExpenseForWriteOffAccountsID = MyFormAccounts.SelectedID;
                    oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseForWriteOffAccount;

                    LabelExpenseAccountForitemWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ExpenseForWriteOffAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }

                return;
            }

            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // The Tag-held ID is committed on Return or Tab.
                MyReturnToSupplier.OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonExpenseAccountForitemWriteOff.Tag);
                oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseForWriteOffAccount;

                LabelExpenseAccountForitemWriteOff.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ExpenseForWriteOffAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                return;
            }

            if ((e.PressedKey == Keys.Escape))
            {
                oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyReturnToSupplier.ExpenseForWriteOffAccount;
                return;
            }
        }

        /// <summary>
        /// Picker for the paid VAT account. Unlike the three above, its list comes only from
        /// fillAccountCombo, with no extra code or name queries and no Clear.
        /// </summary>
        private void oucComboButtonPayedVATAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);

                oucComboButtonPayedVATAccount.ForceToChooseFromComboList = true;

                // The combo list is filled using the text currently typed in the box.
                fillAccountCombo(e.ComboList, oucComboButtonPayedVATAccount.textBox1.Text);

                return;
            }

            if (e.ButtonClicked)
            {
                string tryToFindValue = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tryToFindValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                    "  <Fields>" +
                    "    <Field FieldName=\"Account\">" +
                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tryToFindValue + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_ItemsID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "  </Fields>" +
                    "</MainInfo>", "", true, true);

                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    // The button path and key paths match the other pickers, but write
                    // OA_PayedVATAccountID.
                    MyReturnToSupplier.OA_PayedVATAccountID = MyFormAccounts.SelectedID;
                    oucComboButtonPayedVATAccount.textBox1.Text = MyReturnToSupplier.PayedVATAccount;

                    LabelPayedVATAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PayedVATAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }

                return;
            }

            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Return or Tab takes the ID from the control's Tag and reloads the text box from
                // the business object.
                MyReturnToSupplier.OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(oucComboButtonPayedVATAccount.Tag);
                oucComboButtonPayedVATAccount.textBox1.Text = MyReturnToSupplier.PayedVATAccount;

                LabelPayedVATAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PayedVATAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                return;
            }

            if ((e.PressedKey == Keys.Escape))
            {
                oucComboButtonPayedVATAccount.textBox1.Text = MyReturnToSupplier.PayedVATAccount;
                return;
            }
        }

        /// <summary>
        /// Picker for the paid excise account. Like the VAT picker, it fills its list only through
        /// fillAccountCombo and stores the result in OA_PayedExciseAccountsID.
        /// </summary>
        private void oucComboButtonPayedExciseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);

                oucComboButtonPayedExciseAccount.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonPayedExciseAccount.textBox1.Text);

                return;
            }

            if (e.ButtonClicked)
            {
                string tryToFindValue = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(tryToFindValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
                    "  <Fields>" +
                    "    <Field FieldName=\"Account\">" +
                    "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + tryToFindValue + "\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_ItemsID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                    "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                    "    </Field>" +
                    "  </Fields>" +
                    "</MainInfo>", "", true, true);

                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.OA_PayedExciseAccountsID = MyFormAccounts.SelectedID;
                    oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnToSupplier.PayedExciseAccount;

                    LabelPayedExciseAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PayedExciseAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }

                return;
            }

            if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // The Tag value is converted with GetIntValue before it is stored.
                MyReturnToSupplier.OA_PayedExciseAccountsID = MyORIS_Tools.GetIntValue(oucComboButtonPayedExciseAccount.Tag);
                oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnToSupplier.PayedExciseAccount;

                LabelPayedExciseAccount.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_PayedExciseAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                return;
            }

            if ((e.PressedKey == Keys.Escape))
            {
                // Escape discards the typed text and restores the stored account text.
                oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnToSupplier.PayedExciseAccount;
                return;
            }

        }

        /// <summary>
        /// The bool returned by createEntries is not used here; the method already handles its own
        /// failure paths.
        /// </summary>
        private void buttonCreateTransaction_Click(object sender, EventArgs e)
        {
            createEntries(true);
        }
        /// <summary>
        /// Returns false if the input check or CreateTransaction fails, and in that case leaves the
        /// entry objects and the reflection warning as they were. On success it can open the
        /// created entries and marks the form dirty.
        /// </summary>
        private bool createEntries(bool ShowCreatedEntries)
        {
            // Validation runs first, so nothing is created from incomplete inputs.
            if (!CheckInputsForTransaction())
            {
                return false;
            }

            // The warning text is emptied before it is hidden, so the newly created entries are
            // treated as matching the current data.
            WarningTextReflectChangesInEntries = "";

            ShowReflectionWarning(false);

            if (CreateTransaction())
            {
                if (ShowCreatedEntries)
                {
                    // The entries editor is shown modeless and owned by this form, so the user can
                    // inspect the entries while this form stays open.
                    FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyReturnToSupplier.BOTransaction, ActiveDatabase, MyORIS_Interface, 0, "");
                    MyFormTransactionsUpdate.Owner = this;
                    MyFormTransactionsUpdate.Show();
                }

                // Creating entries counts as a change to this document even though the entries
                // editor is modeless.
                _dirtyTracker.IsDirty = true;
            }
            else
            {
                return false;
            }

            // Reached only after a successful create.
            HideEntryObjects();

            return true;
        }

        /// <summary>
        /// Opens the existing transaction for modal editing, then resets the warning state,
        /// whatever the user did in the editor.
        /// </summary>
        private void buttonUpdateTransaction_Click(object sender, EventArgs e)
        {

            // Copies the current document number into the transaction before the editor opens, so
            // the editor sees the value typed on this form.
            MyReturnToSupplier.BOTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;


            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyReturnToSupplier.BOTransaction, ActiveDatabase, MyORIS_Interface, 0, "");
            // Modal, so the steps below run only after the editor closes.
            MyFormTransactionsUpdate.ShowDialog();

            HideEntryObjects();

            WarningTextReflectChangesInEntries = "";

            ShowReflectionWarning(false);

            // The form is marked dirty only when the editor reports its own changes; simply
            // opening and closing it does not.
            if (MyFormTransactionsUpdate.DirtyTracker.IsDirty)
            {
                _dirtyTracker.IsDirty = true;
            }

        }

        /// <summary>
        /// Erases the transaction entries after a Yes/No confirmation.
        /// </summary>
        private void buttonDeleteTransaction_Click(object sender, EventArgs e)
        {
            // The message and title go through TranslateString; the <T> tags mark the parts to
            // translate, using the VELVETRO assembly as the source.
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Transaction Entries will be erased!</T>\n\n<T>Are you sure?</T>", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", this.MyORIS_Interface),
                MyVELVETRO_Tools.TranslateString("Attention!", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", this.MyORIS_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // If clearing fails, the method returns at once, so the warning stays visible and
                // the dirty flag is not set.
                if (!ClearTransactionEntries())
                {
                    return;
                }

                HideEntryObjects();

                WarningTextReflectChangesInEntries = "";

                ShowReflectionWarning(false);

                // Erasing entries is a change that must be saved, so the dirty tracker is set.
                _dirtyTracker.IsDirty = true;

            }

        }

    }
}
