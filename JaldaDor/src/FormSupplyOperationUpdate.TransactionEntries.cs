/*
 * Holds the transaction-entry side of the supply operation form: it checks that the required
 * buyer, currency, cost centre and account fields are filled, creates or clears the operation's
 * accounting entries, and opens them for viewing or editing. HideEntryObjects sets which buttons
 * and account combos are usable from whether entries exist, and it runs after each create, update
 * or delete. The methods share MySupplyOperation, the _dirtyTracker flag, the FormAlreadyActivated
 * guard and the warning-text fields that ShowReflectionWarning joins into labelWarning. It also
 * fills the supplier and receiver address combos, blocks some grid edits on fixed-asset rows,
 * formats item grid cells and builds the account lookup list.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormSupplyOperationUpdate : Form
    {
        #region Check Inputs
        /// <summary>
        /// Returns true only when entries can be built. It first scans the item rows to learn which
        /// optional accounts are needed, then checks fields in a fixed order and stops at the first
        /// empty one. For that field it switches tab, repaints and flags it. Example: one item row
        /// with VAT 0.2 and Item type 1 makes the payable VAT account and the fixed asset write-off
        /// account required, while the item write-off and excise accounts may stay blank.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            bool IsVAT = false;
            bool IsExcise = false;

            bool IsItem = false;
            bool IsFixedAsset = false;

            // An empty item grid is flagged on its own, and no field checks run.
            if (MySupplyOperation.ItemsView.Rows.Count == 0)
            {
                dataTreeGridViewItems.AlarmIsReaqired();
                return false;
            }
            for (int i = 0; i < MySupplyOperation.ItemsView.Rows.Count; i++)
            {
                // Rows whose OA_ItemsID reads as 0 have no item, so they set none of the four
                // flags below.
                if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[i]["OA_ItemsID"].ToString()) != 0)
                {
                    // Any single row with a positive VAT or excise amount is enough to make the
                    // matching payable account required.
                    if (MyORIS_Tools.GetDoubleValue(MySupplyOperation.ItemsView.Rows[i]["VAT"].ToString(), 8) > 0)
                    {
                        IsVAT = true;
                    }
                    if (MyORIS_Tools.GetDoubleValue(MySupplyOperation.ItemsView.Rows[i]["Excise"].ToString(), 8) > 0)
                    {
                        IsExcise = true;
                    }

                    // Item type 0 marks an ordinary item and 1 marks a fixed asset. Other values
                    // set neither flag.
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[i]["Item type"].ToString()) == 0)
                    {
                        //item
                        IsItem = true;
                    }
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[i]["Item type"].ToString()) == 1)
                    {
                        //fixed asset
                        IsFixedAsset = true;
                    }
                }
            }
            // Buyer, currency and cost centre sit on tab 0. The tab is selected and repainted
            // before the alarm so the flagged control is in view.
            if (oucComboButtonBuyerCode.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonBuyerCode.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCurrency.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonCurrency.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCostCentre.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonCostCentre.AlarmIsReaqired(true);
                return false;
            }

            // From here on the account fields sit on tab 3. These five are always required,
            // whatever the items hold.
            if (oucComboButtonParentAccountForBuyer.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForSupply.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForSupply.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForZeroVAT.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForZeroVAT.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForUntaxed.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForUntaxed.AlarmIsReaqired(true);
                return false;
            }

            if (oucComboButtonExpenseAccountForFreeSupply.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonExpenseAccountForFreeSupply.AlarmIsReaqired(true);
                return false;
            }

            // Each write-off and payable account below is required only when the item scan found a
            // row that needs it.
            if ((IsItem) && (oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonExpenseAccountForitemWriteOff.AlarmIsReaqired(true);
                return false;
            }

            if ((IsFixedAsset) && (oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonExpenseAccountForFixedAssetWriteOff.AlarmIsReaqired(true);
                return false;
            }

            if ((IsVAT) && (oucComboButtonPayableVATAccount.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayableVATAccount.AlarmIsReaqired(true);
                return false;
            }
            if ((IsExcise) && (oucComboButtonPayableExciseAccount.textBox1.Text.Trim() == ""))
            {
                tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayableExciseAccount.AlarmIsReaqired(true);
                return false;
            }
            return true;
        }

        #endregion

        #region  subTransaction

        /// <summary>
        /// Validates, builds the entries and opens them in a separate window.
        /// </summary>
        private void buttonCreateTransaction_Click(object sender, EventArgs e)
        {
            createEntries(true);
        }

        /// <summary>
        /// Walks every item row and loads its item into the shared MyItem. Each fixed asset is then
        /// marked written off, given the transaction date as its close date and saved. MyItem is
        /// reused for each row, so after the loop it holds the last row's item.
        /// </summary>
        private void SetWrittenOffAndCloseDateForFixedAsset()
        {
            foreach (System.Data.DataRow DR in MySupplyOperation.ItemsView.Rows)
            {
                MyItem.GetByID(MyORIS_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ActiveDatabase, true, 0);

                if (MyItem.ItemType == OA_BusinessObject.ItemTypeENUM.FixedAsset)
                {
                    MyItem.WrittenOff = true;
                    // The NULL flag is cleared so the CloseDate set next is the value that counts.
                    MyItem.IsCloseDateNULL = false;
                    MyItem.CloseDate = dateTimePickerTransactionDate.Value;
                    MyItem.Update();
                }
            }
        }

        /// <summary>
        /// Runs the whole create path in order: validation, clearing the reflect warning, building
        /// the entries, optionally showing them, marking the form dirty, and locking the controls.
        /// If validation or creation fails it returns false before HideEntryObjects, so the buttons
        /// and combos keep their state.
        /// </summary>
        private bool createEntries(bool ShowCreatedEntries)
        {
            if (!CheckInputsForTransaction())
            {
                return false;
            }
            // ShowReflectionWarning(false) never sets this text itself, so it is cleared first.
            // The label is then rebuilt without the reflect message.
            WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);
            if (CreateTransaction())
            {
                if (ShowCreatedEntries)
                {
                    // Opened non-modally and owned by this form, so the user can view the entries
                    // while the supply form stays usable.
                    FormTransactionsUpdate EntriesForm = new FormTransactionsUpdate(MySupplyOperation.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
                    EntriesForm.Owner = this;
                    EntriesForm.Show();
                }
                _dirtyTracker.IsDirty = true;
            }
            else
            {
                return false;
            }

            HideEntryObjects();
            return true;
        }

        /// <summary>
        /// Copies the header values from the controls into MySupplyOperation and its BOTransaction
        /// before CreateTransactionEntries. That call works from the object's state, not from the
        /// controls. On failure it shows the stored error and clears whatever entries were made,
        /// then returns false.
        /// </summary>
        private bool CreateTransaction()
        {
            MySupplyOperation.BOTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MySupplyOperation.BOTransaction.TransactionComment = oucComboButtonComment.textBox1.Text;
            MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;
            MySupplyOperation.DocumentNumber = System.Convert.ToInt32(textBoxDocumentNumber.Value);
            MySupplyOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;

            MySupplyOperation.Supplier = oucComboButtonSupplier.textBox1.Text;
            MySupplyOperation.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MySupplyOperation.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;
            MySupplyOperation.DocumentComment = oucComboButtonComment.textBox1.Text;

            if (!MySupplyOperation.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                ClearTransactionEntries();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the controls to one of three states. If the operation reflects information in
        /// entries, all three entry buttons are disabled and the account combos are left as they
        /// are. With no entries, only Create is enabled and the accounts can be edited. Once
        /// entries exist, only Update and Delete are enabled and the accounts are locked, so they
        /// can't change under the entries built from them.
        /// </summary>
        private void HideEntryObjects()
        {
            if (MySupplyOperation.ReflectInformationInEntries)
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;
                return;
            }

            if (MySupplyOperation.BOTransaction.EntriesListView.Rows.Count == 0)
            {
                buttonCreateTransaction.Enabled = true;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;

                oucComboButtonParentAccountForBuyer.Enabled = true;
                oucComboButtonIncomesAccountForSupply.Enabled = true;
                oucComboButtonIncomesAccountForZeroVAT.Enabled = true;
                oucComboButtonIncomesAccountForUntaxed.Enabled = true;
                oucComboButtonExpenseAccountForFreeSupply.Enabled = true;
                oucComboButtonExpenseAccountForitemWriteOff.Enabled = true;
                oucComboButtonPayableVATAccount.Enabled = true;
                oucComboButtonPayableExciseAccount.Enabled = true;
                oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = true;
            }
            else
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = true;
                buttonDeleteTransaction.Enabled = true;

                oucComboButtonParentAccountForBuyer.Enabled = false;
                oucComboButtonIncomesAccountForSupply.Enabled = false;
                oucComboButtonIncomesAccountForZeroVAT.Enabled = false;
                oucComboButtonIncomesAccountForUntaxed.Enabled = false;
                oucComboButtonExpenseAccountForFreeSupply.Enabled = false;
                oucComboButtonExpenseAccountForitemWriteOff.Enabled = false;
                oucComboButtonPayableVATAccount.Enabled = false;
                oucComboButtonPayableExciseAccount.Enabled = false;
                oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = false;
            }
        }

        /// <summary>
        /// Pushes the current transaction document number into BOTransaction, then opens the
        /// entries editor modally. Because ShowDialog blocks, the button state and warning are
        /// refreshed only after the editor closes. The form is marked dirty only if the editor
        /// reports changes.
        /// </summary>
        private void buttonUpdateTransaction_Click(object sender, EventArgs e)
        {
            MySupplyOperation.BOTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            FormTransactionsUpdate EntriesForm = new FormTransactionsUpdate(MySupplyOperation.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            EntriesForm.ShowDialog();
            HideEntryObjects();
            WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);
            if (EntriesForm.DirtyTracker.IsDirty)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Erases the entries only after the user confirms the translated Yes/No warning. If
        /// clearing fails the form keeps its state. On success HideEntryObjects finds no entries,
        /// so Create and the account combos become available again.
        /// </summary>
        private void buttonDeleteTransaction_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Transaction Entries will be erased!</T>\n\n<T>Are you sure?</T>", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MyVELVETRO_Tools.TranslateString("Attention!", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (!ClearTransactionEntries())
                {
                    return;
                }
                HideEntryObjects();
                WarningTextReflectChangesInEntries = "";
                ShowReflectionWarning(false);
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Wraps MySupplyOperation.ClearTransactionEntries and shows the stored error message when
        /// it fails. Both createEntries and the delete button use it.
        /// </summary>
        private bool ClearTransactionEntries()
        {
            if (!MySupplyOperation.ClearTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Runs before a grid cell edit is applied. It records the row count and copies the edited
        /// row into RowBeforeUpdate. The two holder tables are created once as empty clones of
        /// ItemsView's schema and emptied on later calls, so RowBeforeUpdate holds only the current
        /// row. The snapshot is taken even when the edit is then cancelled below.
        /// </summary>
        private void dataTreeGridViewItems_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            RowsCountBeforeUpdate = MySupplyOperation.ItemsView.Rows.Count;

            // Old Row Is ready
            if (RowBeforeUpdate == null)
            {
                RowBeforeUpdate = MySupplyOperation.ItemsView.Clone();
                RowAfterUpdate = MySupplyOperation.ItemsView.Clone();
            }
            else
            {
                RowBeforeUpdate.Clear();
                RowAfterUpdate.Clear();
            }
            RowBeforeUpdate.ImportRow(MySupplyOperation.ItemsView.Rows[e.RowIndex]);

            switch (e.ColumnName)
            {
                // A Unit edit on a row with no item ID is cancelled without a message.
                case "Unit":
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        // Fixed-asset rows (Item type 1) can't have their unit changed. The user
                        // is told the stock balance on the fixed asset card is used instead.
                        if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)//  FixedAsset
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM), MyVELVETRO_Tools.TranslateString("Fixed asset supply operation will be performed by existing total quantity balance on the fixed asset card !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            e.Cancel = true;
                            return;
                        }
                    }
                    break;
                case "Quantity":
                    // The same fixed-asset rule blocks Quantity edits, with the same message.
                    if (MyORIS_Tools.GetIntValue(MySupplyOperation.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)//  FixedAsset
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM), MyVELVETRO_Tools.TranslateString("Fixed asset supply operation will be performed by existing total quantity balance on the fixed asset card !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                        return;
                    }

                    break;
            }
        }

        /// <summary>
        /// Serves four events of the supplier address combo. A fill request rebuilds the list from
        /// the owner's main address (ID 0) and each extra owner address. The button opens the owner
        /// form to pick an address. Return or Tab commits the control's Tag as the address ID, and
        /// Escape puts the stored ID back into Tag. Each list row holds display text, value text
        /// and ID; the text is "City, Address", or just the address when the city is blank.
        /// </summary>
        private void oucComboButtonSupplierAddress_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                OA_BusinessObject.Owner Own = new OA_BusinessObject.Owner();
                // Typed text must match a list entry.
                oucComboButtonSupplierAddress.ForceToChooseFromComboList = true;

                e.ComboList.Clear();
                Own.Get(ActiveDatabase, true);

                if (Own.Address.Trim() != "")
                {
                    // Matching is a case-sensitive substring test. With nothing typed, IndexOf("")
                    // returns 0, so every non-blank address is listed.
                    if (Own.Address.IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1)
                    {
                        e.ComboList.Rows.Add(new object[] { Own.CityName + (string.IsNullOrWhiteSpace(Own.CityName) ? "" : ", ") + Own.Address, Own.CityName + (string.IsNullOrWhiteSpace(Own.CityName) ? "" : ", ") + Own.Address, 0});
                    }
                }
                for (int i = 0; i < Own.OwnerAddressesDataTable.Rows.Count; i++)
                {
                    if (Own.OwnerAddressesDataTable.Rows[i]["Address"].ToString().Trim() != "")
                    {
                        if (Own.OwnerAddressesDataTable.Rows[i]["Address"].ToString().IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1)
                        {
                            e.ComboList.Rows.Add(new object[] { Own.OwnerAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(Own.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") +Own.OwnerAddressesDataTable.Rows[i]["Address"].ToString(), Own.OwnerAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(Own.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + Own.OwnerAddressesDataTable.Rows[i]["Address"].ToString(), Own.OwnerAddressesDataTable.Rows[i]["OA_OwnerAddressesID"].ToString() });
                        }
                    }
                }
            }
            else if (e.ButtonClicked)
            {
                // The owner form opens in dialog mode with the current supplier address ID. Only
                // an OK result changes the stored ID and the text.
                FormOwner NewOwnerForm = new FormOwner(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 1, -1, MySupplyOperation.SupplierAddressesID, -1);

                if (NewOwnerForm.ShowDialog() == DialogResult.OK)
                {
                    MySupplyOperation.SupplierAddressesID = NewOwnerForm.OA_OwnerAddressesID;

                    string CityName = "";
                    // The city name is read by the CityID the dialog returns. When it comes back
                    // blank, the text below drops the comma and shows only the address.
                    CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + NewOwnerForm.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    oucComboButtonSupplierAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") + NewOwnerForm.OwnerSelectedAddress;
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // The combo's Tag is read as an int and becomes the committed supplier address ID.
                MySupplyOperation.SupplierAddressesID = MyORIS_Tools.GetIntValue(oucComboButtonSupplierAddress.Tag);
            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonSupplierAddress.Tag = MySupplyOperation.SupplierAddressesID.ToString();
            }
        }

        /// <summary>
        /// Follows the supplier address handler, but draws addresses from the receiver loaded into
        /// MyDebitorCreditor. Fill requests give an empty list until a receiver is set. The button
        /// opens the organisation or person editor depending on the receiver's IsPerson flag. After
        /// OK, the text joins the city looked up by the dialog's CityID with
        /// MySupplyOperation.ReceiverAddress.
        /// </summary>
        private void oucComboButtonReceiverAddress_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                oucComboButtonReceiverAddress.ForceToChooseFromComboList = true;

                e.ComboList.Clear();

                // The list is cleared before this return, so with no receiver the dropdown stays
                // empty.
                if (MySupplyOperation.ReceiverID == 0) { return; }
                if (MyDebitorCreditor.GetByID(MySupplyOperation.ReceiverID, ActiveDatabase, true))
                {
                    if (MyDebitorCreditor.Address.Trim() != "")
                    {
                        if (MyDebitorCreditor.Address.IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
                        {
                            e.ComboList.Rows.Add(new object[] { MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address, MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address, 0 });
                        }
                    }
                    // Each extra address row adds its own OA_DebitorCreditorAddressesID as the ID,
                    // while the main address above uses 0.
                    for (int i = 0; i < MyDebitorCreditor.DebitorCreditorAddressesView.Rows.Count; i++)
                    {
                        if (MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().Trim() != "")
                        {
                            if (MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
                            {
                                e.ComboList.Rows.Add(new object[] { MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(), MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(), MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["OA_DebitorCreditorAddressesID"] });
                            }
                        }
                    }
                }
            }
            else if (e.ButtonClicked)
            {
                // A receiver ID below 1 means none is chosen, so the receiver code combo is
                // flagged instead of opening an editor.
                if (MySupplyOperation.ReceiverID < 1)
                {
                    oucComboButtonReceiverCode.AlarmIsReaqired(true);
                    return;
                }

                // IsPerson is read straight from OA_DebitorCreditor to pick which editor matches
                // the receiver's record type.
                bool IsPerson = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("IsPerson", "OA_DebitorCreditor", "OA_DebitorCreditorID=" + MySupplyOperation.ReceiverID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                if (!IsPerson)
                {
                    FormOrganizationsUpdate FO = new FormOrganizationsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, MySupplyOperation.ReceiverID, ActiveDatabase, MyDORVOTRO_Interface, 1, -1, MySupplyOperation.ReceiverAddressesID, -1);

                    if (FO.ShowDialog() == DialogResult.OK)
                    {
                        MySupplyOperation.ReceiverAddressesID = FO.OA_DebitorCreditorAddressesID;

                        string CityName = "";
                        CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + FO.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        oucComboButtonReceiverAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MySupplyOperation.ReceiverAddress;
                    }
                }
                else
                {
                    FormPersonUpdate FP = new FormPersonUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, MySupplyOperation.ReceiverID, ActiveDatabase, this.MyDORVOTRO_Interface, 1, -1, -1, -1, MySupplyOperation.ReceiverAddressesID);
                    if (FP.ShowDialog() == DialogResult.OK)
                    {
                        MySupplyOperation.ReceiverAddressesID = FP.OA_DebitorCreditorAddressesID;

                        string CityName = "";
                        CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + FP.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        oucComboButtonReceiverAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MySupplyOperation.ReceiverAddress;
                    }
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Return or Tab commits the Tag value as the receiver address ID, and Escape
                // writes the stored ID back to Tag.
                MySupplyOperation.ReceiverAddressesID = MyORIS_Tools.GetIntValue(oucComboButtonReceiverAddress.Tag);
            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonReceiverAddress.Tag = MySupplyOperation.ReceiverAddressesID.ToString();
            }
        }

        #region Additional

        /// <summary>
        /// Shows the operation's sale price type in the combo once the form is active.
        /// FormAlreadyActivated is set to false while SelectedValue changes, so guarded code such
        /// as ShowReflectionWarning returns early instead of reacting to this programmatic change.
        /// Any exception from the assignment is swallowed.
        /// </summary>
        private void ShowSalerPticeType()
        {
            if (!FormAlreadyActivated) { return; }
            try
            {
                FormAlreadyActivated = false;
                comboBoxSalePriceType.SelectedValue = MySupplyOperation.OA_SalePriceTypesID; 
                FormAlreadyActivated = true;
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds labelWarning from three text parts joined by spaces. Passing true adds the
        /// reflect message, but only when entries exist and the operation does not already reflect
        /// information in them. Passing false leaves the stored text as it is, so callers clear it
        /// first. Before the form is activated it does nothing.
        /// </summary>
        private void ShowReflectionWarning(bool SetReflectChangesInEntries = true)
        {
            if (!FormAlreadyActivated) { return; }
            if (SetReflectChangesInEntries)
            {
                if (MySupplyOperation.BOTransaction.EntriesListView.Rows.Count != 0)
                {
                    if (!MySupplyOperation.ReflectInformationInEntries)
                    {
                        WarningTextReflectChangesInEntries = MyVELVETRO_Tools.TranslateString("Reflect changes in entries or create a new.", MyDORVOTRO_Interface, "JaldaDor");
                    }
                }
            }
            // With all three parts empty the label holds just two spaces, so no warning is
            // visible.
            labelWarning.Text = WarningTextDocumentalConfirm + " " + WarningTextReflectChangesInEntries + " " + WarningTextGridSelectionChanged;
        }


        #endregion

        #region Events

        /// <summary>
        /// Keeps the due date control's base date equal to the transaction date.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            oucDueDate1.DocumentDate = dateTimePickerTransactionDate.Value;
        }

        /// <summary>
        /// A changed document number can leave existing entries out of date, so the reflect warning
        /// may be shown.
        /// </summary>
        private void textBoxDocumentNumber_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Turns stored codes into display text and colours cells that need attention. Item type
        /// 0–2 maps through ItemTypes, and VAT types 0–3 through VATTypesItem; out-of-range codes
        /// show as stored. Unit turns red when it differs from a non-empty RS item unit. Quantity
        /// turns red when ErrorPointer is neither DBNull nor "0". Any exception, such as int.Parse
        /// on blank text, is caught and leaves the cell's default formatting.
        /// </summary>
        private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int TypeInt = 0;
                DataRow Dr = dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Item type":
                        {
                            TypeInt = int.Parse(Dr["Item type"].ToString());
                            if (TypeInt >= 0 && TypeInt <= 2)
                            {
                                e.Value = ItemTypes[TypeInt];
                            }
                        }
                        break;
                    case "Unit":
                        {
                            if ((Dr["RS item unit"].ToString() != "") && (Dr["Unit"].ToString() != Dr["RS item unit"].ToString()))
                            {
                                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                            }
                        }
                        break;
                    case "Quantity":
                        {
                            // Both the DBNull and "0" ErrorPointer cases use normal black text
                            // with white selection text.
                            if (DBNull.Value.Equals(dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"]))
                            {
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                            }
                            else if ((dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"]).ToString() == "0")
                            {
                                e.CellStyle.ForeColor = System.Drawing.Color.Black;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                            }
                            else
                            {
                                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                            }
                        }
                        break;
                    case "RS item VAT type":
                        {
                            // A blank RS item VAT type is left as is and not mapped.
                            if (Dr["RS item VAT type"].ToString() != "")
                            {
                                TypeInt = MyORIS_Tools.GetIntValue(Dr["RS item VAT type"].ToString());
                                if (TypeInt >= 0 && TypeInt <= 3)
                                {
                                    e.Value = VATTypesItem[TypeInt];
                                }
                            }
                        }
                        break;
                    case "Item VAT type":
                        {
                            TypeInt = MyORIS_Tools.GetIntValue(Dr["Item VAT type"].ToString());
                            if (TypeInt >= 0 && TypeInt <= 3)
                            {
                                e.Value = VATTypesItem[TypeInt];
                            }
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills a combo list of accounts not tied to an item or a debitor/creditor, up to
        /// ActiveDatabase.ComboButtonListItemsCount entries. The first query takes accounts whose
        /// number starts with the typed text. Only if it returns fewer than the limit does a second
        /// query ask for the rest, by name containing the text. Example: a limit of 20 with 7
        /// prefix hits asks for 13 name matches. Rows hold "Account - Name", the account number and
        /// its ID.
        /// </summary>
        private void fillAccountCombo(DataTable ComboList, string TypedText)
        {
            ComboList.Clear();
            // Both sides are upper-cased so matching ignores case. The typed text goes through
            // CorrectForTSQLLike and is used with the declared ESCAPE character in the LIKE
            // pattern. On failure the error is shown and the list keeps whatever was already
            // added.
            if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚' ", "[Account]", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            for (int i = 0; i < ListForBrows.Rows.Count; i++)
            {
                ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
            }

            if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
            {
                // The prefix search anchors only at the end of the pattern, while this one wraps
                // the text in % on both sides, so the text may appear anywhere in the name.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                }
            }
        }
        #endregion
    }
}
