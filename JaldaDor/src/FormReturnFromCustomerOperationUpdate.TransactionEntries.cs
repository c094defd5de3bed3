/*
 * Supports the accounting-entry side of the form for editing a customer return. Four account
 * pickers share one handler pattern: they fill the drop-down list, open a filtered account-search
 * dialog, commit the chosen ID on Return or Tab, and restore the shown code on Escape. Before
 * entries are built, CheckInputsForTransaction scans the item rows to decide whether VAT and
 * excise accounts are required, then checks the required fields and stops at the first empty one.
 * createEntries copies form values into the business object, asks it to create the entries, can
 * show them, and marks the form dirty. HideEntryObjects then sets which buttons and account
 * pickers are usable, based on whether entries exist or are being reflected. The grid's
 * before-update hook snapshots the edited row, and the supplier-address picker lists the owner's
 * addresses.
 */
using OA_BusinessObject;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_InterfaceTools;
using System.Reflection;
using DevExpress.XtraPdfViewer;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormReturnFromCustomerOperationUpdate : Form
    {
        #region Transaction entries

        /// <summary>
        /// Handles all events from the untaxed-income account picker. The event args select one
        /// branch: the list needs filling, the button was clicked, Return or Tab was pressed, or
        /// Escape was pressed. Any other event changes nothing.
        /// </summary>
        private void oucComboButtonIncomeAccountForUntaxed_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The list is emptied on every request, so its rows always match the text typed at
                // this moment rather than collecting across requests.
                e.ComboList.Clear();
                oucComboButtonIncomeAccountForUntaxed.ForceToChooseFromComboList = true;

                // fillAccountCombo gets the emptied list and the raw typed text. The same helper
                // serves all four account pickers in this file.
                fillAccountCombo(e.ComboList, oucComboButtonIncomeAccountForUntaxed.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The dialog opens already filtered to accounts whose Account starts with the
                // trimmed text and that have no linked item and no debitor/creditor. The filter is
                // given twice: once as a raw SQL WHERE string and once as matching field criteria.
                // Only the SQL copy goes through CorrectForTSQLLike and declares ╚ as the LIKE
                // escape character; the criteria copy holds the text as typed. For example, typing
                // " 57" gives LIKE N'57%'.
                string SearchText = e.ComboBoxValue.Trim();
                FormAccounts MyForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                MyAccount.ID.ToString(), @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(SearchText)
                        + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">"
                + @"  <Fields>"
                + @"    <Field FieldName=""Account"">"
                + @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + SearchText + @""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_ItemsID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_DebitorCreditorID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"  </Fields>"
                + @"</MainInfo>", "", true, true);

                // Only an OK result changes the document. On cancel the stored account ID and the
                // box text stay as they were.
                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // The box is refilled from the business object's IncomeAccountForUntaxed, not
                    // from the dialog, so the displayed code always follows the stored ID.
                    MyReturnFromCustomer.OA_IncomeAccountForUntaxedID = MyForm.SelectedID;

                    oucComboButtonIncomeAccountForUntaxed.textBox1.Text = MyReturnFromCustomer.IncomeAccountForUntaxed;
                    // The label shows the account name read from ViewOA_Accounts by the new ID.
                    // For ID 42 the condition is "[OA_AccountsID]=42".
                    LabelIncomeAccountForUntaxed.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                        + MyReturnFromCustomer.OA_IncomeAccountForUntaxedID.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // On Return or Tab the picker's Tag holds the ID of the chosen list row. It is
                // turned into an int and stored, and then the box and label are refreshed the same
                // way as after the dialog.
                MyReturnFromCustomer.OA_IncomeAccountForUntaxedID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomeAccountForUntaxed.Tag);

                oucComboButtonIncomeAccountForUntaxed.textBox1.Text = MyReturnFromCustomer.IncomeAccountForUntaxed;
                LabelIncomeAccountForUntaxed.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                    + MyReturnFromCustomer.OA_IncomeAccountForUntaxedID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape throws away the typed text by showing the stored account's code again.
                // The stored ID itself is not changed.
                oucComboButtonIncomeAccountForUntaxed.textBox1.Text = MyReturnFromCustomer.IncomeAccountForUntaxed;
            }
        }

        /// <summary>
        /// Handles the returned-goods loss account picker. It follows the untaxed-income picker
        /// step for step, but reads and writes OA_ReturnedGoodLossAccountID,
        /// ReturnedGoodLossAccount and its own label.
        /// </summary>
        private void oucComboButtonReturnedGoodLossAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonReturnedGoodLossAccount.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonReturnedGoodLossAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // Same preset filter as the other account pickers: the account code starts with
                // the text, with no linked item and no debitor/creditor.
                string SearchText = e.ComboBoxValue.Trim();
                FormAccounts MyForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                MyAccount.ID.ToString(), @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(SearchText)
                        + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">"
                + @"  <Fields>"
                + @"    <Field FieldName=""Account"">"
                + @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + SearchText + @""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_ItemsID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_DebitorCreditorID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"  </Fields>"
                + @"</MainInfo>", "", true, true);

                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // The ID changes only after OK. The text and the name label are then rebuilt
                    // from the business object and ViewOA_Accounts.
                    MyReturnFromCustomer.OA_ReturnedGoodLossAccountID = MyForm.SelectedID;

                    oucComboButtonReturnedGoodLossAccount.textBox1.Text = MyReturnFromCustomer.ReturnedGoodLossAccount;
                    LabelReturnedGoodLossAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                        + MyReturnFromCustomer.OA_ReturnedGoodLossAccountID.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Return or Tab takes the ID from the picker's Tag, then refreshes the text and
                // the label to match it.
                MyReturnFromCustomer.OA_ReturnedGoodLossAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonReturnedGoodLossAccount.Tag);

                oucComboButtonReturnedGoodLossAccount.textBox1.Text = MyReturnFromCustomer.ReturnedGoodLossAccount;
                LabelReturnedGoodLossAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                    + MyReturnFromCustomer.OA_ReturnedGoodLossAccountID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores the text from the stored loss account and leaves the ID alone.
                oucComboButtonReturnedGoodLossAccount.textBox1.Text = MyReturnFromCustomer.ReturnedGoodLossAccount;
            }
        }

        /// <summary>
        /// Handles the paid-VAT account picker, with the same four branches as the other account
        /// pickers. This account is only required when some item row carries VAT.
        /// </summary>
        private void oucComboButtonPayedVATAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonPayedVATAccount.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonPayedVATAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                string SearchText = e.ComboBoxValue.Trim();
                // The search dialog is limited to plain accounts: the code starts with the text,
                // and OA_ItemsID and OA_DebitorCreditorID are null.
                FormAccounts MyForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                MyAccount.ID.ToString(), @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(SearchText)
                        + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">"
                + @"  <Fields>"
                + @"    <Field FieldName=""Account"">"
                + @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + SearchText + @""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_ItemsID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_DebitorCreditorID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"  </Fields>"
                + @"</MainInfo>", "", true, true);

                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // The chosen ID is stored first, because the next two lines read the display
                    // text and the name from that stored ID.
                    MyReturnFromCustomer.OA_PayedVATAccountID = MyForm.SelectedID;

                    oucComboButtonPayedVATAccount.textBox1.Text = MyReturnFromCustomer.PayedVATAccount;
                    LabelPayedVATAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                        + MyReturnFromCustomer.OA_PayedVATAccountID.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // The Tag value becomes OA_PayedVATAccountID, and the box and label are then
                // synced to it.
                MyReturnFromCustomer.OA_PayedVATAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonPayedVATAccount.Tag);

                oucComboButtonPayedVATAccount.textBox1.Text = MyReturnFromCustomer.PayedVATAccount;
                LabelPayedVATAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                    + MyReturnFromCustomer.OA_PayedVATAccountID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonPayedVATAccount.textBox1.Text = MyReturnFromCustomer.PayedVATAccount;
            }
        }

        /// <summary>
        /// Handles the paid-excise account picker, with the same four branches. This account is
        /// only required when some item row carries excise.
        /// </summary>
        private void oucComboButtonPayedExciseAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonPayedExciseAccount.ForceToChooseFromComboList = true;

                fillAccountCombo(e.ComboList, oucComboButtonPayedExciseAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                string SearchText = e.ComboBoxValue.Trim();
                // The dialog filter is the same as for the other account pickers.
                FormAccounts MyForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                MyAccount.ID.ToString(), @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(SearchText)
                        + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">"
                + @"  <Fields>"
                + @"    <Field FieldName=""Account"">"
                + @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + SearchText + @""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_ItemsID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"    <Field FieldName=""OA_DebitorCreditorID"">"
                + @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />"
                + @"    </Field>"
                + @"  </Fields>"
                + @"</MainInfo>", "", true, true);

                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // After OK, the excise account ID is stored and the code and name are
                    // refreshed from it.
                    MyReturnFromCustomer.OA_PayedExciseAccountID = MyForm.SelectedID;

                    oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnFromCustomer.PayedExciseAccount;
                    LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                        + MyReturnFromCustomer.OA_PayedExciseAccountID.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Return or Tab commits the list row's ID from Tag, then refreshes the code and
                // the name.
                MyReturnFromCustomer.OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonPayedExciseAccount.Tag);

                oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnFromCustomer.PayedExciseAccount;
                LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                    + MyReturnFromCustomer.OA_PayedExciseAccountID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape brings back the stored excise account code.
                oucComboButtonPayedExciseAccount.textBox1.Text = MyReturnFromCustomer.PayedExciseAccount;
            }
        }

        #endregion

        /// <summary>
        /// Checks, in a fixed order, everything needed to create entries. At the first failure it
        /// switches to the tab holding the field, highlights the field, and returns false, so only
        /// one problem is shown per call.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            bool VATIsNeeded = false;
            bool ExciseIsNeeded = false;

            // With no item rows there is nothing to post, so the items grid is flagged instead of
            // a field.
            if (MyReturnFromCustomer.ItemsView.Rows.Count == 0)
            {
                //Ja rēķinā nav nevienas rindas
                dataTreeGridViewItems.AlarmIsReaqired();
                return false;
            }

            #region Aprēķina vai ir ievadīts PVN un Akciza
            // Only rows with a nonzero OA_ItemsID are checked. Rows without an item link never
            // make the VAT or excise account required. A single linked row with VAT 0.21 is enough
            // to set VATIsNeeded; a VAT of 0 or less does not set it.
            for (int i = 0; i < MyReturnFromCustomer.ItemsView.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[i]["OA_ItemsID"].ToString()) != 0)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(MyReturnFromCustomer.ItemsView.Rows[i]["VAT"].ToString(), 8) > 0)
                    {
                        VATIsNeeded = true;
                    }

                    if (MyDORVOTRO_Tools.GetDoubleValue(MyReturnFromCustomer.ItemsView.Rows[i]["Excise"].ToString(), 8) > 0)
                    {
                        ExciseIsNeeded = true;
                    }
                }
            }
            #endregion

            #region Kreiso pusi
            // The buyer code is checked before everything else on the first tab, so it is flagged
            // ahead of the cost centre and currency.
            if (oucComboButtonBuyerCode.textBox1.Text.Trim() == "")
            {
                //Ierakstu datu kontrole, pirmā lapa
                tabControl1.SelectedIndex = 0;
                // Refresh repaints the form so the tab change is visible before the field's alarm
                // is shown.
                this.Refresh();
                oucComboButtonBuyerCode.AlarmIsReaqired(true);
                return false;
            }
            #endregion

            #region CreateTransactionBox
            // The cost centre and currency also sit on tab 0 and are checked in that order.
            if (oucComboButtonCostCentre.textBox1.Text.Trim() == "")
            {
                //Ierakstu datu kontrole, pirmā lapa
                tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonCostCentre.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCurrency.textBox1.Text.Trim() == "")
            {
                //Ierakstu datu kontrole, pirmā lapa
                tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonCurrency.AlarmIsReaqired(true);
                return false;
            }
            #endregion

            #region Atskaitījumu konti
            // The five account fields on tab index 3 are always required, in this order: parent
            // account for buyer, equalize, zero-VAT, untaxed, returned-goods loss.
            if (oucComboButtonParentAccountForBuyer.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomeAccountForEqualize.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomeAccountForEqualize.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomeAccountForZeroVAT.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomeAccountForZeroVAT.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomeAccountForUntaxed.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomeAccountForUntaxed.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonReturnedGoodLossAccount.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonReturnedGoodLossAccount.AlarmIsReaqired(true);
                return false;
            }
            // The VAT and excise accounts are required only when the row scan above found a
            // positive amount. Otherwise an empty field is accepted.
            if ((VATIsNeeded) && (oucComboButtonPayedVATAccount.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayedVATAccount.AlarmIsReaqired(true);
                return false;
            }
            if ((ExciseIsNeeded) && (oucComboButtonPayedExciseAccount.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayedExciseAccount.AlarmIsReaqired(true);
                return false;
            }
            #endregion

            // Every check passed, so entries may be created.
            return true;
        }

        private void buttonCreateTransaction_Click(object sender, EventArgs e)
        {
            // Creates the entries and also opens them for viewing.
            createEntries(true);
        }

        /// <summary>
        /// Returns false if validation or entry creation fails, and true otherwise. Passing false
        /// for ShowCreatedEntries builds the entries without opening the transaction window.
        /// </summary>
        private bool createEntries(bool ShowCreatedEntries)
        {
            if (!CheckInputsForTransaction())
            {
                return false;
            }

            // The reflection warning is cleared after validation but before creation, so a failed
            // creation still leaves it cleared.
            this.WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);

            if (CreateTransaction())
            {
                if (ShowCreatedEntries)
                {
                    //Izvedam pozīciju rādīšanas izsaukumu
                    FormTransactionsUpdate MyFormTransaction;
                    // The transaction window gets the same BOTransaction object the business
                    // object holds. It is shown modeless, and setting Owner keeps it above this
                    // form.
                    MyFormTransaction = new FormTransactionsUpdate(
                        MyReturnFromCustomer.BOTransaction,
                        ActiveDatabase, MyDORVOTRO_Interface, 0, "");
                    MyFormTransaction.Owner = this;
                    MyFormTransaction.Show();
                }
                // New entries count as an unsaved change to this document.
                _dirtyTracker.IsDirty = true;
            }
            else
            {
                return false;
            }

            // Reached only on success; the buttons and account pickers are switched to match the
            // new entries.
            HideEntryObjects();

            return true;
        }

        /// <summary>
        /// Copies the header fields from the form into the business object, so it holds the current
        /// values when CreateTransactionEntries runs.
        /// </summary>
        private bool CreateTransaction()
        {

            // The transaction date and the document date both come from the same picker, and the
            // comment box fills both the transaction comment and the document comment.
            MyReturnFromCustomer.BOTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MyReturnFromCustomer.BOTransaction.TransactionComment = oucComboButtonComment.textBox1.Text;

            MyReturnFromCustomer.DocumentDate = dateTimePickerTransactionDate.Value;
            MyReturnFromCustomer.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyReturnFromCustomer.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyReturnFromCustomer.Supplier = oucComboButtonSupplier.textBox1.Text;
            MyReturnFromCustomer.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MyReturnFromCustomer.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;

            MyReturnFromCustomer.DocumentComment = oucComboButtonComment.textBox1.Text;
            // The rate is parsed from the numeric box's text, with 8 as the second argument, the
            // same as for the VAT and excise values.
            MyReturnFromCustomer.Rate = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);

            // On failure the error is shown, any entries are cleared through
            // ClearTransactionEntries, and false is returned.
            if (!MyReturnFromCustomer.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                ClearTransactionEntries();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Puts the entry controls into one of three states: reflecting (all three buttons off), no
        /// entries (only create on, account pickers editable), or entries present (update and
        /// delete on, account pickers locked).
        /// </summary>
        private void HideEntryObjects()
        {
            // In the reflecting state the account pickers keep whatever enabled state they already
            // had; only the buttons are disabled.
            if (MyReturnFromCustomer.ReflectInformationInEntries)
            {
                //Tiek atspoguļots cits noformējuma kods, nedrīkst veikt izmaiņas
                this.buttonCreateTransaction.Enabled = false;
                this.buttonUpdateTransaction.Enabled = false;
                this.buttonDeleteTransaction.Enabled = false;
                return;
            }

            // Whether entries exist is decided by the row count of the transaction's
            // EntriesListView.
            if (MyReturnFromCustomer.BOTransaction.EntriesListView.Rows.Count == 0)
            {
                //Nav pozīcijas -> rādu iespēju pozīciju ievadei
                this.buttonCreateTransaction.Enabled = true;
                this.buttonUpdateTransaction.Enabled = false;
                this.buttonDeleteTransaction.Enabled = false;
                this.oucComboButtonParentAccountForBuyer.Enabled = true;
                this.oucComboButtonIncomeAccountForEqualize.Enabled = true;
                this.oucComboButtonIncomeAccountForZeroVAT.Enabled = true;
                this.oucComboButtonIncomeAccountForUntaxed.Enabled = true;
                this.oucComboButtonReturnedGoodLossAccount.Enabled = true;
                this.oucComboButtonPayedVATAccount.Enabled = true;
                this.oucComboButtonPayedExciseAccount.Enabled = true;
            }
            else
            {
                //Ir pozīcijas -> rādu pozīcijas
                this.buttonCreateTransaction.Enabled = false;
                this.buttonUpdateTransaction.Enabled = true;
                this.buttonDeleteTransaction.Enabled = true;
                this.oucComboButtonParentAccountForBuyer.Enabled = false;
                this.oucComboButtonParentAccountForBuyer.Enabled = false;
                this.oucComboButtonIncomeAccountForEqualize.Enabled = false;
                this.oucComboButtonIncomeAccountForZeroVAT.Enabled = false;
                this.oucComboButtonIncomeAccountForUntaxed.Enabled = false;
                this.oucComboButtonReturnedGoodLossAccount.Enabled = false;
                this.oucComboButtonPayedVATAccount.Enabled = false;
                this.oucComboButtonPayedExciseAccount.Enabled = false;
            }
        }

        private void buttonUpdateTransaction_Click(object sender, EventArgs e)
        {
            // The document number is copied into the transaction before it is opened, so the edit
            // window starts with the current value.
            MyReturnFromCustomer.BOTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;

            FormTransactionsUpdate MyFormTransaction;
            MyFormTransaction = new FormTransactionsUpdate(
                MyReturnFromCustomer.BOTransaction,
                ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            // ShowDialog blocks until the window closes, so the button-state refresh below sees
            // any entries added or removed there.
            MyFormTransaction.ShowDialog();
            HideEntryObjects();
            this.WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);
            // This form is marked dirty only if the transaction window reported changes; a clean
            // close leaves the flag unchanged.
            if (MyFormTransaction.DirtyTracker.IsDirty)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        private void buttonDeleteTransaction_Click(object sender, EventArgs e)
        {
            // Asks for confirmation with translated text; any answer other than Yes does nothing.
            if (MessageBox.Show(
                    MyVELVETRO_Tools.TranslateString("<T>Transaction Entries will be erased!</T>\n\n" +
                    "<T>Are you sure?</T>", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface),
                    MyVELVETRO_Tools.TranslateString("Attention!", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // If clearing fails, the error has already been shown and the buttons and dirty
                // flag are left as they were.
                if (!ClearTransactionEntries())
                {
                    return;
                }
                HideEntryObjects();
                this.WarningTextReflectChangesInEntries = "";
                ShowReflectionWarning(false);
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Wraps the business object's clear call; on failure it shows the error and returns false.
        /// </summary>
        private bool ClearTransactionEntries()
        {
            if (!MyReturnFromCustomer.ClearTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Runs before a grid cell is saved. It records the row count and copies the edited row
        /// into RowBeforeUpdate. On the first call both snapshot tables are made with Clone; later
        /// calls empty them instead. RowBeforeUpdate holds at most that one row, and RowAfterUpdate
        /// is left empty here.
        /// </summary>
        private void dataTreeGridViewItems_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            RowsCountBeforeUpdate = MyReturnFromCustomer.ItemsView.Rows.Count;
            if (RowBeforeUpdate == null)
            {
                RowBeforeUpdate = MyReturnFromCustomer.ItemsView.Clone();
                RowAfterUpdate = MyReturnFromCustomer.ItemsView.Clone();
            }
            else
            {
                RowBeforeUpdate.Clear();
                RowAfterUpdate.Clear();
            }
            RowBeforeUpdate.ImportRow(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]);

            switch (e.ColumnName)
            {
                // The Unit cell cannot be edited on a row whose OA_ItemsID reads as 0; the update
                // is cancelled. Edits to any other column are always allowed here.
                case "Unit":

                    if (MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;
                default:
                    break;
            }
        }

        private void oucComboButtonSupplierAddress_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // A new Owner is loaded on every fill request, so the list shows the owner's
                // current addresses.
                Owner MyOwner = new Owner();
                oucComboButtonSupplierAddress.ForceToChooseFromComboList = true;
                e.ComboList.Clear();
                MyOwner.Get(ActiveDatabase, true);

                // The owner's main address is listed first with ID 0, but only when it is not
                // blank and contains the typed text. IndexOf is case-sensitive, and empty typed
                // text matches every non-blank address.
                if ((MyOwner.Address.Trim() != "") && (MyOwner.Address.IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1))
                {

                    // Each row holds the display text twice, then the ID. The city and ", " are
                    // added only when the city is not blank, for example "City, Street 1" or just
                    // "Street 1".
                    e.ComboList.Rows.Add(new object[] { MyOwner.CityName + (string.IsNullOrWhiteSpace(MyOwner.CityName) ? "" : ", ") + MyOwner.Address,
                        MyOwner.CityName + (string.IsNullOrWhiteSpace(MyOwner.CityName) ? "" : ", ") + MyOwner.Address, 0
                    });

                }

                // Extra addresses are matched the same way. The city is read from
                // OwnerAddressesView but the address and ID from OwnerAddressesDataTable at the
                // same index i, so both must list rows in the same order.
                for (int i = 0; i < MyOwner.OwnerAddressesDataTable.Rows.Count; i++)
                {
                    if ((MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString().Trim() != "") && (MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString().IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1))
                    {
                        e.ComboList.Rows.Add(new object[] { MyOwner.OwnerAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(MyOwner.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString(),
                        MyOwner.OwnerAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(MyOwner.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString(),
                        MyOwner.OwnerAddressesDataTable.Rows[i]["OA_OwnerAddressesID"].ToString()
                    });
                    }
                }

            }

            else if (e.ButtonClicked)
            {
                // The owner form opens with the currently stored supplier address ID passed in,
                // alongside the fixed arguments 1 and -1.
                FormOwner MyForm = new FormOwner(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                1, -1, MyReturnFromCustomer.SupplierAddressesID, -1);

                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    // After OK, the address ID is stored and the box shows the city name looked up
                    // in OA_City by CityID, joined to the selected address.
                    MyReturnFromCustomer.SupplierAddressesID = MyForm.OA_OwnerAddressesID;

                    string CityName = "";
                    CityName = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyForm.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                    oucComboButtonSupplierAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MyForm.OwnerSelectedAddress;
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // Return or Tab stores the ID kept in the picker's Tag; the box text is not
                // rewritten.
                MyReturnFromCustomer.SupplierAddressesID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonSupplierAddress.Tag);
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape resets the Tag to the stored address ID, leaving the ID itself and the
                // box text unchanged.
                oucComboButtonSupplierAddress.Tag = MyReturnFromCustomer.SupplierAddressesID.ToString();
            }
        }
    }
}
