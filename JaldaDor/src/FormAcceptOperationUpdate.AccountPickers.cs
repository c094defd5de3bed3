/*
 * Event handlers for the accept-operation update form that pick ledger accounts and an agreement,
 * keep the transaction date, status and document number in step with the MyAcceptOperation
 * business object, open the transaction-links window and release resources on close. Each account
 * picker follows the same three-way dispatch on OUCComboButtonEventArgs: fill the dropdown, open a
 * modal FormAccounts browser when the button is clicked, or react to Return, Tab and Escape. A
 * choice is always written first as an ID on MyAcceptOperation, and the text box is then refilled
 * from the object's matching display property, so the screen shows what the object holds rather
 * than what was typed. The label beside each picker gets the account name, read from
 * [ViewOA_Accounts] by that ID through both connections of ActiveDatabase. Several handlers return
 * early until FormAlreadyActivated is set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormAcceptOperationUpdate : Form
    {
        /// <summary>
        /// Picker for the incomes account used for free accept. The three branches are exclusive: a
        /// fill request wins over a button click, and only when neither is set is PressedKey looked
        /// at. The other account pickers below repeat this shape with their own ID, display
        /// property and label.
        /// </summary>
        private void oucComboButtonIncomesAccountForFreeAccept_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Fill request: the list is emptied first so entries from an earlier fill are not
            // kept, and then it is rebuilt by fillAccountCombo from the current text.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The choose-from-list flag is set again on every fill, before the list is built,
                // so it holds no matter what state the control was left in.
                oucComboButtonIncomesAccountForFreeAccept.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomesAccountForFreeAccept.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The typed value is trimmed before use, so spaces at either end do not stop the
                // prefix filter from matching. For input " 601 " the value becomes "601".
                String TrimmedAccount = e.ComboBoxValue.Trim();
                // FormAccounts gets MyAccount.ID as its ID argument and a filter in two forms:
                // SQL_WHERESring is a ready WHERE clause, and the Fields block restates the same
                // three conditions as criteria. The clause keeps accounts whose Account starts
                // with the trimmed text, passed through CorrectForTSQLLike and ending in % with
                // '╚' as the LIKE escape, and only rows where both OA_ItemsID and
                // OA_DebitorCreditorID are null. With "601" and no change from CorrectForTSQLLike,
                // the clause reads LIKE N'601%' and the criterion is Start with "601".
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // Nothing changes unless the dialog returns OK. Cancelling leaves the ID, the text
                // and the label as they were.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The ID is stored before the text and label are refreshed, because both of
                    // them are read back from that ID.
                    MyAcceptOperation.OA_IncomesAccountForFreeAcceptID = frm.SelectedID;
                    oucComboButtonIncomesAccountForFreeAccept.textBox1.Text = MyAcceptOperation.IncomesAccountForFreeAccept;
                    // The label is filled by a single-value query for [Name] where [OA_AccountsID]
                    // equals the stored ID. GetStringValue turns the returned object into the text
                    // that is shown.
                    LabelIncomesAccountForFreeAccept.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomesAccountForFreeAcceptID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                // Return and Tab commit the entry. Any other key except Escape is ignored here.
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The control's Tag is read as the account ID. The text box and label are then
                    // rebuilt from MyAcceptOperation in the same way as after the dialog.
                    MyAcceptOperation.OA_IncomesAccountForFreeAcceptID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomesAccountForFreeAccept.Tag);
                    oucComboButtonIncomesAccountForFreeAccept.textBox1.Text = MyAcceptOperation.IncomesAccountForFreeAccept;
                    LabelIncomesAccountForFreeAccept.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomesAccountForFreeAcceptID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape discards what was typed by restoring the text from the object. The
                    // stored ID and the label stay unchanged.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonIncomesAccountForFreeAccept.textBox1.Text = MyAcceptOperation.IncomesAccountForFreeAccept;
                }
            }
        }

        /// <summary>
        /// The document number, date and comment currently on screen are copied into
        /// TransactionLinks before the window opens, so the links form works with these values even
        /// if they have not been saved yet.
        /// </summary>
        private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
        {
            MyAcceptOperation.BOTransaction.TransactionLinks.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyAcceptOperation.BOTransaction.TransactionLinks.TransactionDate = dateTimePickerTransactionDate.Value;
            MyAcceptOperation.BOTransaction.TransactionLinks.TransactionComment = oucComboButtonComment.textBox1.Text;
            FormTransactionLinks frm =
                new FormTransactionLinks(MyAcceptOperation.BOTransaction.TransactionLinks, ActiveDatabase, MyDORVOTRO_Interface);
            // The links form is modeless; its dirty state arrives in TransactionLinksEventHandler.
            frm.GetTransactionLinks += new GetTransactionLinksEventHandler(TransactionLinksEventHandler);
            frm.Show();
        }

        /// <summary>
        /// Called by the links form through GetTransactionLinks while this form stays open.
        /// </summary>
        private void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
        {
            // Dirty state is OR-combined, so a report that nothing changed in the links form never
            // clears changes already recorded on this form. For example, true OR false stays true.
            _dirtyTracker.IsDirty = _dirtyTracker.IsDirty || e.IsDirty;
            // Focus is brought back to this form after the modeless links window reports.
            this.Activate();
        }

        /// <summary>
        /// Handles leaving the date picker. Before the form is activated it does nothing, so
        /// setting up the date does not write to MyAcceptOperation or show the warning.
        /// </summary>
        private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
                return;
            // The comparison is made before the assignment, so the reflection warning appears only
            // when the date really differs from the stored one.
            if (MyAcceptOperation.DocumentDate != dateTimePickerTransactionDate.Value)
                ShowReflectionWarning(true);
            // The date is stored first, and then the document number, transaction document number
            // and rate are read back from the object. These three fields therefore show whatever
            // the object reports after the new date has been set.
            MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
            textBoxDocumentNumber.Value = MyAcceptOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyAcceptOperation.TransactionDocumentNumber;
            oucNumericTextBoxRate.numericTextBox1.Text = MyAcceptOperation.Rate.ToString();
        }

        /// <summary>
        /// Picker for the paid excise account, with the same fill, dialog and key dispatch as the
        /// incomes account picker. Here the result goes to OA_PayedExciseAccountID,
        /// PayedExciseAccount and LabelPayedExciseAccount.
        /// </summary>
        private void oucComboButtonPayedExciseAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonPayedExciseAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonPayedExciseAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The same trimming is used, and the value feeds both the LIKE prefix and the
                // Start with criterion below.
                String TrimmedAccount = e.ComboBoxValue.Trim();
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // Only an OK result replaces the stored excise account ID.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    MyAcceptOperation.OA_PayedExciseAccountID = frm.SelectedID;
                    oucComboButtonPayedExciseAccount.textBox1.Text = MyAcceptOperation.PayedExciseAccount;
                    LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_PayedExciseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The Tag value is parsed with GetIntValue and stored as the excise account ID
                    // before the text and label are reloaded.
                    MyAcceptOperation.OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonPayedExciseAccount.Tag);
                    oucComboButtonPayedExciseAccount.textBox1.Text = MyAcceptOperation.PayedExciseAccount;
                    LabelPayedExciseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_PayedExciseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape restores the text from PayedExciseAccount and changes nothing else.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonPayedExciseAccount.textBox1.Text = MyAcceptOperation.PayedExciseAccount;
                }
            }
        }

        private void dataTreeGridViewInvoiceExpensesItems_AfterExport(object sender, VELVETRO.AfterExportArgs e)
        {
        }

        /// <summary>
        /// Reacts to a new status only after the form is activated, so filling the combo during
        /// setup does not change the object.
        /// </summary>
        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
                return;
            // The selected value is parsed to an int and compared with the stored status. An
            // unchanged selection writes nothing and shows nothing.
            if (MyAcceptOperation.OA_StatusID != MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString()))
            {
                MyAcceptOperation.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString());
                // ShowErrorMessage is passed ActiveDatabase right after the status is assigned, as
                // after the other database-backed steps in this file.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
            }
        }

        /// <summary>
        /// Releases the helper objects and business objects when the form closes, nulling each
        /// field after Dispose. This assumes every field is still non-null at this point.
        /// </summary>
        private void FormAcceptOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyVELVETRO_Tools = null;
            MyDORVOTRO_Tools.Dispose();
            MyDORVOTRO_Tools = null;
            // An accept operation supplied from outside (BOAcceptOperationIsExternal) is left
            // undisposed and still referenced, so it stays usable by whoever passed it in.
            if (!BOAcceptOperationIsExternal)
            {
                MyAcceptOperation.Dispose();
                MyAcceptOperation = null;
            }

            MyComments.Dispose();
            MyComments = null;
            MyDebitorCreditor.Dispose();
            MyDebitorCreditor = null;
            MyAgreement.Dispose();
            MyAgreement = null;
            MyItem.Dispose();
            MyItem = null;

            MyFixedAsset.Dispose();
            MyFixedAsset = null;
            MyService.Dispose();
            MyService = null;
            MyAccount.Dispose();
            MyAccount = null;
            MyCostCentre.Dispose();
            MyCostCentre = null;
            MyCostUnit.Dispose();
            MyCostUnit = null;
            MyStockUnit.Dispose();
            MyStockUnit = null;
            MyTransaction.Dispose();
            MyTransaction = null;

            MyCurrency.Dispose();
            MyCurrency = null;
            MyTools.Dispose();
            MyTools = null;
            MyStatus.Dispose();
            MyStatus = null;

            MyJaldaDorTools.Dispose();
            MyJaldaDorTools = null;
            // ListForBrows is only dropped, not disposed.
            ListForBrows = null;
            dataTreeGridViewItems.Dispose();
            dataTreeGridViewInvoiceExpensesItems.Dispose();

            // A forced collection runs only when EnableLaunchGCC is exactly "1". Any other value,
            // including null, returns before GC.Collect.
            if (ActiveDatabase.EnableLaunchGCC != "1") return;
            GC.Collect();
        }

        /// <summary>
        /// Runs on every text change, including changes made in code, and has no
        /// FormAlreadyActivated guard. Each keystroke updates the object and shows the reflection
        /// warning.
        /// </summary>
        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            MyAcceptOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Agreement picker. Unlike the account pickers, it fills the list through MyAgreement and
        /// leaves the list uncleared here, and it has no Escape branch.
        /// </summary>
        private void oucComboButtonAgreement_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // If FillDataForComboList returns false, the error is shown together with the
                // executing assembly's full name. The reflection warning is then shown whether the
                // fill succeeded or not.
                if (!MyAgreement.FillDataForComboList(ActiveDatabase, e.ComboList, oucComboButtonAgreement.textBox1.Text, ""))
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                ShowReflectionWarning(true);
            }
            else if (e.ButtonClicked)
            {
                // The agreements browser gets the current agreement ID and a filter that keeps
                // agreements whose status is null or below 4. For example, a status of 3 is listed
                // and a status of 4 is not.
                FormAgreements frm = new FormAgreements(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                                                        MyAcceptOperation.OA_AgreementsID.ToString(), "([OA_StatusID] IS NULL OR [OA_StatusID]<4)", "", true);
                // On OK the chosen agreement is applied through CombineAgreementInfo, which may
                // still ask the user to confirm.
                if (frm.ShowDialog() == DialogResult.OK)
                    CombineAgreementInfo(frm.SelectedID);
            }
            else
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // Return or Tab loads the agreement whose ID is in the control's Tag into
                    // MyAgreement.
                    MyAgreement.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonAgreement.Tag.ToString()), ActiveDatabase, true);
                    // The agreement is applied, and focus moves to OK, only when the load left no
                    // error on ActiveDatabase. ShowErrorMessage runs in both cases.
                    if (!ActiveDatabase.IsError())
                    {
                        CombineAgreementInfo(MyAgreement.ID);
                        buttonOK.Focus();
                    }
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
                }
        }

        /// <summary>
        /// Applies an agreement to the operation and refreshes the agreement, seller, supplier,
        /// address and parent-account fields from the object.
        /// </summary>
        private void CombineAgreementInfo(int AgreementID)
        {
            // Confirmation is asked only when items already exist and the new ID is nonzero. With
            // 5 item rows and ID 12 the prompt appears. With 0 rows, or with ID 0, the change goes
            // ahead without asking.
            if (MyAcceptOperation.ItemsView.Rows.Count != 0 && AgreementID != 0)
            {
                if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                    "<T>The list of items will be copied again from agreement.</T>\n<T>Are you sure?</T>", "JaldaDor", "DME3Y4368G5KI6R", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    // Answering No puts back the current agreement number and leaves before
                    // anything is assigned, so the operation keeps its agreement.
                    oucComboButtonAgreement.textBox1.Text = MyAcceptOperation.AgreementNumber;
                    return;
                }
            }
            // The ID is assigned before any field is refreshed, because every value below is read
            // from the object after the change.
            MyAcceptOperation.OA_AgreementsID = AgreementID;
            oucComboButtonAgreement.textBox1.Text = MyAcceptOperation.AgreementNumber;
            oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
            // The seller and supplier controls keep their IDs as strings in Tag, next to the code
            // shown in the text box.
            oucComboButtonSellerCode.Tag = MyAcceptOperation.SellerID.ToString();
            textBoxSellerName.Text = MyAcceptOperation.SellerName;
            // SellerBeTaxedType is called right after the seller fields are set and before the
            // supplier fields are filled.
            SellerBeTaxedType();
            oucComboButtonSupplierCode.textBox1.Text = MyAcceptOperation.SupplierCode;
            oucComboButtonSupplierCode.Tag = MyAcceptOperation.SupplierID.ToString();
            textBoxSupplierName.Text = MyAcceptOperation.SupplierName;
            oucComboButtonSupplierAddress.textBox1.Text = MyAcceptOperation.SupplierAddress;
            oucComboButtonParentAccountForSeller.textBox1.Text = MyAcceptOperation.ParentAccountForSeller;
        }

        /// <summary>
        /// Picker for the income tax account, with the same dispatch as the other account pickers.
        /// It stores OA_IncomeTaxAccountID and shows IncomeTaxAccount and labelIncomeTaxAccount.
        /// </summary>
        private void oucComboButtonIncomeTaxAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonIncomeTaxAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomeTaxAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The trimmed text is the prefix filter for the accounts browser.
                String TrimmedAccount = e.ComboBoxValue.Trim();
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // Cancelling the browser leaves the income tax account unchanged.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    MyAcceptOperation.OA_IncomeTaxAccountID = frm.SelectedID;
                    oucComboButtonIncomeTaxAccount.textBox1.Text = MyAcceptOperation.IncomeTaxAccount;
                    labelIncomeTaxAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomeTaxAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // Return or Tab commits the ID held in Tag, then reloads the text and the name
                    // label.
                    MyAcceptOperation.OA_IncomeTaxAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomeTaxAccount.Tag);
                    oucComboButtonIncomeTaxAccount.textBox1.Text = MyAcceptOperation.IncomeTaxAccount;
                    labelIncomeTaxAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomeTaxAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape reverts only the visible text.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonIncomeTaxAccount.textBox1.Text = MyAcceptOperation.IncomeTaxAccount;
                }
            }
        }

        /// <summary>
        /// Picker for the income tax expense account, following the same pattern. It stores
        /// OA_IncomeTaxExpenseAccountID and shows IncomeTaxExpenseAccount and
        /// labelIncomeTaxExpenseAccount.
        /// </summary>
        private void oucComboButtonIncomeTaxExpenseAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonIncomeTaxExpenseAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomeTaxExpenseAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The trimmed input goes into both the WHERE clause and the criteria XML.
                String TrimmedAccount = e.ComboBoxValue.Trim();
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // Only an OK result updates the expense account and its label.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    MyAcceptOperation.OA_IncomeTaxExpenseAccountID = frm.SelectedID;
                    oucComboButtonIncomeTaxExpenseAccount.textBox1.Text = MyAcceptOperation.IncomeTaxExpenseAccount;
                    labelIncomeTaxExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomeTaxExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The ID comes from Tag, not from the typed text, and the text is then
                    // rewritten from the object.
                    MyAcceptOperation.OA_IncomeTaxExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomeTaxExpenseAccount.Tag);
                    oucComboButtonIncomeTaxExpenseAccount.textBox1.Text = MyAcceptOperation.IncomeTaxExpenseAccount;
                    labelIncomeTaxExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_IncomeTaxExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape restores IncomeTaxExpenseAccount into the text box.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonIncomeTaxExpenseAccount.textBox1.Text = MyAcceptOperation.IncomeTaxExpenseAccount;
                }
            }
        }

        /// <summary>
        /// Picker for the accumulated pension account, using the same fill, browse and key handling
        /// as the other account pickers. It stores OA_AccumulatedPensionAccountID and refreshes
        /// labelAccumulatedPensionAccount.
        /// </summary>
        private void oucComboButtonAccumulatedPensionAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonAccumulatedPensionAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonAccumulatedPensionAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // Surrounding spaces are removed before the prefix filter is built.
                String TrimmedAccount = e.ComboBoxValue.Trim();
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // The pension account ID changes only when the dialog returns OK.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    MyAcceptOperation.OA_AccumulatedPensionAccountID = frm.SelectedID;
                    oucComboButtonAccumulatedPensionAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionAccount;
                    labelAccumulatedPensionAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_AccumulatedPensionAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // Return or Tab stores the Tag ID and then shows the object's text and the
                    // account name.
                    MyAcceptOperation.OA_AccumulatedPensionAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonAccumulatedPensionAccount.Tag);
                    oucComboButtonAccumulatedPensionAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionAccount;
                    labelAccumulatedPensionAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_AccumulatedPensionAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape puts back the stored pension account text.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonAccumulatedPensionAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionAccount;
                }
            }
        }

        /// <summary>
        /// Picker for the accumulated pension expense account, the last of the same-shaped account
        /// pickers. It stores OA_AccumulatedPensionExpenseAccountID and refreshes
        /// labelAccumulatedPensionExpenseAccount.
        /// </summary>
        private void oucComboButtonAccumulatedPensionExpenseAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonAccumulatedPensionExpenseAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text);
            }
            else if (e.ButtonClicked)
            {
                // The trimmed value feeds the LIKE prefix and the Start with criterion.
                String TrimmedAccount = e.ComboBoxValue.Trim();
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                    @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TrimmedAccount) + @"%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">" +
                    @"  <Fields>" +
                    @"    <Field FieldName=""Account"">" +
                    @"      <CriteriaPart Criteria=""Start with"" FieldValue=""" + TrimmedAccount + @""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_ItemsID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"    <Field FieldName=""OA_DebitorCreditorID"">" +
                    @"      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />" +
                    @"    </Field>" +
                    @"  </Fields></MainInfo>", "", true, true);
                // Cancelling the browser keeps the current pension expense account.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    MyAcceptOperation.OA_AccumulatedPensionExpenseAccountID = frm.SelectedID;
                    oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionExpenseAccount;
                    labelAccumulatedPensionExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_AccumulatedPensionExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // The Tag is parsed into the pension expense account ID before the text and
                    // label are reloaded.
                    MyAcceptOperation.OA_AccumulatedPensionExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonAccumulatedPensionExpenseAccount.Tag);
                    oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionExpenseAccount;
                    labelAccumulatedPensionExpenseAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.
                        GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_AccumulatedPensionExpenseAccountID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else
                {
                    // Escape restores the stored text and leaves the ID alone.
                    if (e.PressedKey == Keys.Escape)
                        oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text = MyAcceptOperation.AccumulatedPensionExpenseAccount;
                }
            }
        }

        /// <summary>
        /// Stores sharing type 0 on the operation before SetExpenseSharingType runs, so that call
        /// sees the new value.
        /// </summary>
        private void ShareByEquivalent_Click(object sender, EventArgs e)
        {
            MyAcceptOperation.ExpenseSharingType = 0;
            SetExpenseSharingType();
        }
    }
}
