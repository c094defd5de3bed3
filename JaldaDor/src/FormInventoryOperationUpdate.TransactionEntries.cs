/*
 * Validates an inventory operation, turns it into accounting transaction entries, and keeps the
 * form's buttons and account pickers in step with whether entries exist. createEntries runs
 * CheckInputsForTransaction and then CreateTransaction, which copies screen values onto
 * MyInventoryOperation before calling its CreateTransactionEntries. HideEntryObjects then enables
 * or locks controls from ReflectInformationInEntries and the entry count. The warning label is
 * rebuilt by ShowReflectionWarning from three shared text fields, and only once the
 * FormAlreadyActivated flag is set. The remaining handlers guard grid edits, format grid cells,
 * fill account combo lists and bring items or accounts back from balance windows into the
 * operation.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using OA_BusinessObject;
using GalmeBex;
using JaldaDor;
using VELVETRO;
using TreeGridViewLib;
using SolteLix;

namespace JaldaDor
{
    public partial class FormInventoryOperationUpdate : Form
    {

        #region Transaction Entries

        /// <summary>
        /// Makes two passes. The first scans the item rows to learn which kinds of values are
        /// present. The second checks the required account pickers in a fixed order. On the first
        /// empty picker it switches to that picker's tab (0 for cost centre, 3 for the accounts),
        /// refreshes so the tab is drawn, flags the control and returns false. It returns true only
        /// when every check passes.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            // Each flag turns true once any item row with a nonzero OA_ItemsID has positive VAT,
            // positive Excise, the commodity type or the fixed-asset type. The flags make the last
            // four account checks conditional.
            bool boVATExist = false;
            bool boExciseExist = false;
            bool boItemExist = false;
            bool boFixedAssetExist = false;

            // An empty item list fails at once: the grid is flagged and no picker is checked.
            if (MyInventoryOperation.ItemsView.Rows.Count == 0)
            {
                dataTreeGridViewItems.AlarmIsReaqired();
                return false;
            }
            for (int i = 0; i < MyInventoryOperation.ItemsView.Rows.Count; i++)
            {
                // Rows whose OA_ItemsID reads as 0 are skipped, so they cannot set any flag even
                // if they hold VAT, excise or a type.
                if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[i]["OA_ItemsID"].ToString()) != 0)
                {
                    // Only a value above zero counts. A VAT of 0 or less leaves the flag false, so
                    // the payable VAT account is then not required.
                    if (MyDORVOTRO_Tools.GetDoubleValue(MyInventoryOperation.ItemsView.Rows[i]["VAT"].ToString(), 8) > 0)
                    {
                        boVATExist = true;
                    }
                    if (MyDORVOTRO_Tools.GetDoubleValue(MyInventoryOperation.ItemsView.Rows[i]["Excise"].ToString(), 8) > 0)
                    {
                        boExciseExist = true;
                    }
                    // The type is compared against two different enum values, so one row can set
                    // at most one of the commodity and fixed-asset flags.
                    if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[i]["Item type"].ToString()) == (int)ItemTypeENUM.Commodity)
                    {
                        boItemExist = true;
                    }
                    if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[i]["Item type"].ToString()) == (int)ItemTypeENUM.FixedAsset)
                    {
                        boFixedAssetExist = true;
                    }
                }
            }

            // Because each check returns on failure, only one control is flagged per call. For
            // example, with both the cost centre and the buyer parent account empty, only the cost
            // centre is flagged and tab 0 is shown.
            if (oucComboButtonCostCentre.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 0;
                this.Refresh();
                oucComboButtonCostCentre.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonParentAccountForBuyer.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForSupply.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForSupply.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonNonOperatingProfitAccount.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonNonOperatingProfitAccount.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonProfitTaxPayableAccount.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonProfitTaxPayableAccount.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCorrespondentExpenseAccount.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonCorrespondentExpenseAccount.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForZeroVAT.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForZeroVAT.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonIncomesAccountForUntaxed.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonIncomesAccountForUntaxed.AlarmIsReaqired(true);
                return false;
            }
            // The last four accounts are needed only when matching rows exist. An operation
            // holding only commodity items with no VAT and no excise needs the item write-off
            // account, but not the fixed-asset write-off, VAT or excise accounts.
            if (boItemExist && oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonExpenseAccountForitemWriteOff.AlarmIsReaqired(true);
                return false;
            }
            if (boFixedAssetExist && oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonExpenseAccountForFixedAssetWriteOff.AlarmIsReaqired(true);
                return false;
            }
            if (boVATExist && oucComboButtonPayableVATAccount.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayableVATAccount.AlarmIsReaqired(true);
                return false;
            }
            if (boExciseExist && oucComboButtonPayableExciseAccount.textBox1.Text.Trim() == "")
            {
                this.tabControl1.SelectedIndex = 3;
                this.Refresh();
                oucComboButtonPayableExciseAccount.AlarmIsReaqired(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes true so that after a successful creation the new entries open in their own
        /// window.
        /// </summary>
        private void buttonCreateTransaction_Click(object sender, EventArgs e)
        {
            createEntries(true);
        }

        /// <summary>
        /// Reuses the shared MyItem object for each item row, loading the row's item by its
        /// OA_ItemsID. Only fixed assets are changed: each is marked written off, gets the
        /// transaction date as its close date, and is saved with Update. Other item types are
        /// loaded but left unsaved.
        /// </summary>
        private void SetWrittenOffAndCloseDateForFixedAsset()
        {
            foreach (DataRow row in MyInventoryOperation.ItemsView.Rows)
            {
                MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString()), ActiveDatabase, true);
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    MyItem.WrittenOff = true;

                    MyItem.IsCloseDateNULL = false;
                    MyItem.CloseDate = dateTimePickerTransactionDate.Value;

                    MyItem.Update();
                }
            }
        }
        /// <summary>
        /// Returns false when validation or creation fails, and true otherwise. Steps run in this
        /// order: validate, clear the reflect warning, create the entries, optionally open them,
        /// mark the form dirty, then reset control states. HideEntryObjects runs only on success.
        /// </summary>
        private bool createEntries(bool ShowCreatedEntries)
        {
            if (!CheckInputsForTransaction())
            {
                return false;
            }
            // The reflect warning is cleared before CreateTransaction runs, so it is also gone
            // when creation fails.
            WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);
            if (CreateTransaction())
            {
                if (ShowCreatedEntries)
                {
                    // The entries window is modeless and owned by this form, and it is given the
                    // same BOTransaction object the operation holds. The method therefore returns
                    // while that window stays open.
                    FormTransactionsUpdate myFormTransactionsUpdate = new FormTransactionsUpdate(MyInventoryOperation.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
                    myFormTransactionsUpdate.Owner = this;
                    myFormTransactionsUpdate.Show();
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
        /// Copies the header values from the controls onto MyInventoryOperation and its
        /// BOTransaction before building entries, so the entries use what is on screen now. The
        /// date picker fills both the transaction date and the document date, and the comment box
        /// fills both comments. On failure it shows the error and then calls
        /// ClearTransactionEntries.
        /// </summary>
        private bool CreateTransaction()
        {
            MyInventoryOperation.BOTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MyInventoryOperation.BOTransaction.TransactionComment = oucComboButtonComment.textBox1.Text;

            MyInventoryOperation.DocumentDate = dateTimePickerTransactionDate.Value;
            // Convert.ToInt32 throws an OverflowException for a value outside the int range.
            MyInventoryOperation.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyInventoryOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyInventoryOperation.Supplier = oucComboButtonSupplier.textBox1.Text;
            MyInventoryOperation.DocumentComment = oucComboButtonComment.textBox1.Text;

            // On a false result the error is shown and entries are cleared. If the clearing also
            // fails, ClearTransactionEntries shows a second error, and the method still returns
            // false.
            if (!MyInventoryOperation.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                ClearTransactionEntries();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Sets one of three control states. When ReflectInformationInEntries is set, all three
        /// transaction buttons are disabled and the method returns early, leaving the pickers as
        /// they were. With no entries, only Create is enabled and the account pickers and profit
        /// tax rate can be edited. With entries, Create is disabled, Update and Delete are enabled,
        /// and the same pickers are locked. The cost centre picker is not touched in any state.
        /// </summary>
        private void HideEntryObjects()
        {
            if (MyInventoryOperation.ReflectInformationInEntries)
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;
                return;
            }
            if (MyInventoryOperation.BOTransaction.EntriesListView.Rows.Count == 0)
            {

                buttonCreateTransaction.Enabled = true;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;

                this.oucComboButtonParentAccountForBuyer.Enabled = true;
                this.oucComboButtonIncomesAccountForSupply.Enabled = true;
                this.oucComboButtonNonOperatingProfitAccount.Enabled = true;
                this.oucComboButtonProfitTaxPayableAccount.Enabled = true;
                this.numericUpDownProfitTaxRate.Enabled = true;
                this.oucComboButtonCorrespondentExpenseAccount.Enabled = true;
                this.oucComboButtonIncomesAccountForZeroVAT.Enabled = true;
                this.oucComboButtonIncomesAccountForUntaxed.Enabled = true;
                this.oucComboButtonExpenseAccountForitemWriteOff.Enabled = true;

                this.oucComboButtonPayableVATAccount.Enabled = true;
                this.oucComboButtonPayableExciseAccount.Enabled = true;
                this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = true;
            }
            else
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = true;
                buttonDeleteTransaction.Enabled = true;

                this.oucComboButtonParentAccountForBuyer.Enabled = false;
                this.oucComboButtonIncomesAccountForSupply.Enabled = false;
                this.oucComboButtonNonOperatingProfitAccount.Enabled = false;
                this.oucComboButtonProfitTaxPayableAccount.Enabled = false;
                this.numericUpDownProfitTaxRate.Enabled = false;
                this.oucComboButtonCorrespondentExpenseAccount.Enabled = false;
                this.oucComboButtonIncomesAccountForZeroVAT.Enabled = false;
                this.oucComboButtonIncomesAccountForUntaxed.Enabled = false;
                this.oucComboButtonExpenseAccountForitemWriteOff.Enabled = false;

                this.oucComboButtonPayableVATAccount.Enabled = false;
                this.oucComboButtonPayableExciseAccount.Enabled = false;
                this.oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = false;
            }
        }
        /// <summary>
        /// ShowDialog blocks, so the control reset, the cleared warning and the dirty check all run
        /// only after the entries editor closes. The form is marked dirty only if the editor's own
        /// DirtyTracker reports a change; otherwise the form's dirty state is left as it was.
        /// </summary>
        private void buttonUpdateTransaction_Click(object sender, EventArgs e)
        {
            // Copies the document number onto the transaction before the editor opens, so the
            // editor sees the current text.
            MyInventoryOperation.BOTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            FormTransactionsUpdate myFormTransactionsUpdate = new FormTransactionsUpdate(MyInventoryOperation.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            myFormTransactionsUpdate.ShowDialog();
            HideEntryObjects();
            WarningTextReflectChangesInEntries = "";
            ShowReflectionWarning(false);
            if (myFormTransactionsUpdate.DirtyTracker.IsDirty)
            {
                _dirtyTracker.IsDirty = true;
            }
        }
        private void buttonDeleteTransaction_Click(object sender, EventArgs e) //delete transaction entries
        {
            // Both texts go through TranslateString using the DataTreeGridView assembly and
            // "VELVETRO" before display. Any answer other than Yes leaves everything unchanged.
            if (MessageBox.Show(
                MyVELVETRO_Tools.TranslateString("<T>Transaction Entries will be erased!</T>\n\n<T>Are you sure?</T>",
                    typeof (DataTreeGridView).Assembly,"VELVETRO",MyDORVOTRO_Interface),
                MyVELVETRO_Tools.TranslateString("Attention!", typeof (DataTreeGridView).Assembly, "VELVETRO",
                    MyDORVOTRO_Interface), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // When clearing fails, the error has already been shown, and the controls, warning
                // and dirty flag stay as they were.
                if (!ClearTransactionEntries())
                {
                    return;
                }
                // With no entries left, HideEntryObjects enables Create and unlocks the account
                // pickers again.
                HideEntryObjects();
                WarningTextReflectChangesInEntries = "";
                ShowReflectionWarning(false);
                _dirtyTracker.IsDirty = true;
          }
        }
        /// <summary>
        /// Wraps MyInventoryOperation.ClearTransactionEntries, showing the stored error on failure.
        /// It is used by the delete button and by CreateTransaction after a failed build.
        /// </summary>
        private bool ClearTransactionEntries()
        {
            if (!MyInventoryOperation.ClearTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                return false;
            }
            return true;
        }

        #endregion
        #region datagrids

        /// <summary>
        /// Takes a snapshot before a cell edit and then decides whether to block it. A negative row
        /// index returns before anything is recorded. The row count is saved and the row is copied
        /// into RowBeforeUpdate even when the edit is then cancelled. "Stock balance unit" is
        /// blocked for rows without an item and for fixed assets, the latter with a message. "Stock
        /// balance" is always blocked.
        /// </summary>
        private void dataTreeGridViewItems_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            RowsCountBeforeUpdate = MyInventoryOperation.ItemsView.Rows.Count;
            // DataTable.Clone copies only the structure, so on first use both snapshot tables get
            // ItemsView's columns with no rows. Later calls just clear and reuse them.
            if (RowBeforeUpdate == null)
            {
                RowBeforeUpdate = MyInventoryOperation.ItemsView.Clone();
                RowAfterUpdate = MyInventoryOperation.ItemsView.Clone();
            }
            else
            {
                RowBeforeUpdate.Clear();
                RowAfterUpdate.Clear();
            }
            // ImportRow adds a copy of the row, so RowBeforeUpdate keeps the old values while the
            // grid row changes.
            RowBeforeUpdate.ImportRow(MyInventoryOperation.ItemsView.Rows[e.RowIndex]);
            switch (e.ColumnName)
            {
                case "Stock balance unit":
                    if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Fixed assets keep the balance quantity from their card, so the user is told
                    // that and the edit is cancelled.
                    if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == (int) ItemTypeENUM.FixedAsset)
                    {

                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM, "", ""), MyVELVETRO_Tools.TranslateString("Fixed asset Inventory operation will be performed by existing total quantity balance on the fixed asset card !", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                        return;
                    }
                    break;
                case "Stock balance":
                    e.Cancel = true;
                    break;
            }
         }

        #endregion
        #region formevents

        /// <summary>
        /// Does nothing until the form is activated. The flag is lowered while SelectedValue is
        /// assigned, so handlers that check FormAlreadyActivated, such as ShowReflectionWarning,
        /// return early during the change. Any exception from the assignment is swallowed, and the
        /// flag then stays false.
        /// </summary>
        private void ShowSalerPticeType()
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            try
            {
                FormAlreadyActivated = false;
                comboBoxSalePriceType.SelectedValue = MyInventoryOperation.OA_SalePriceTypesID;
                FormAlreadyActivated = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Does nothing before activation. With true, the default, it sets the reflect warning only
        /// when entries exist and ReflectInformationInEntries is false. That branch never clears
        /// the text; callers clear it by emptying WarningTextReflectChangesInEntries and passing
        /// false. The label is then rebuilt from all three parts joined by single spaces.
        /// </summary>
        private void ShowReflectionWarning(bool SetReflectChangesInEntries = true)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            if (SetReflectChangesInEntries)
            {
                if (MyInventoryOperation.BOTransaction.EntriesListView.Rows.Count != 0)
                {
                    if (!MyInventoryOperation.ReflectInformationInEntries)
                    {
                        WarningTextReflectChangesInEntries = MyVELVETRO_Tools.TranslateString("Reflect changes in entries or create a new.", MyDORVOTRO_Interface, "JaldaDor");
                    }
                }
            }
            // Empty parts still leave their spaces. With only the reflect text set, the label
            // reads a space, the text, then another space.
            labelWarning.Text = WarningTextDocumentalConfirm + " " + WarningTextReflectChangesInEntries + " " + WarningTextGridSelectionChanged;
        }
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Changing the document number after entries exist brings up the reflect warning.
        /// </summary>
        private void textBoxDocumentNumber_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning(true);
        }
        /// <summary>
        /// Maps stored codes to display text and colours the quantity cells. Codes out of range are
        /// shown raw. Any exception, such as a row index past SourceDataTable or a non-numeric item
        /// type, is swallowed and the cell keeps its unformatted value.
        /// </summary>
        private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int iIndex = 0;
                DataRow currentDataRow = dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Item type":
                        // int.Parse throws on empty or non-numeric text. The catch below then
                        // leaves the raw value. Only 0, 1 and 2 index ItemTypes.
                        iIndex = int.Parse(currentDataRow["Item type"].ToString());
                        if (iIndex < 0 || iIndex > 2)
                        {
                            break;
                        }
                        e.Value = ItemTypes[iIndex];
                        break;
                    case "Quantity":
                        // Quantity turns red only when ErrorPointer is neither DBNull nor "0". For
                        // example, an ErrorPointer of 2 gives red text even when selected, while
                        // DBNull or "0" gives black text that turns white when selected.
                        if (DBNull.Value.Equals(dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"]))
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                            break;
                        }
                        if (dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                            break;
                        }
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                        break;
                    case "RS item VAT type":
                        // An empty "RS item VAT type" keeps its cell as is. Values 0 to 3 index
                        // VATTypesItem.
                        if (currentDataRow["RS item VAT type"].ToString() == "")
                        {
                            break;
                        }
                        iIndex = MyDORVOTRO_Tools.GetIntValue(currentDataRow["RS item VAT type"].ToString());
                        if (iIndex < 0 || iIndex > 3)
                        {
                            break;
                        }
                        e.Value = VATTypesItem[iIndex];
                        break;
                    case "Item VAT type":
                        // Unlike the RS column, this column has no empty-text check before
                        // GetIntValue.
                        iIndex = MyDORVOTRO_Tools.GetIntValue(currentDataRow["Item VAT type"].ToString());
                        if (iIndex < 0 || iIndex > 3)
                        {
                            break;
                        }
                        e.Value = VATTypesItem[iIndex];
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fills ComboList with at most ComboButtonListItemsCount accounts, always limited to rows
        /// whose OA_ItemsID and OA_DebitorCreditorID are null. It first takes accounts whose code
        /// starts with the typed text, compared in upper case. If that leaves room, it adds
        /// accounts whose name contains the text. Each combo row holds "Account - Name", the
        /// account code and the account ID, in that order.
        /// </summary>
        private void fillAccountCombo(DataTable ComboList, string TypedText)
        {
            ComboList.Clear();

            // The typed text goes through CorrectForTSQLLike, and the LIKE clause declares ╚ as
            // its escape character. A failed query shows the error and leaves the list empty.
            if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚' ", "[Account]"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }
            for (int i = 0; i < ListForBrows.Rows.Count; i++)
            {
                ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
            }
            // ListForBrows is shared by ref, so its row count after the code query sets the room
            // left. With a limit of 20 and 5 code matches, the name query asks for 15. The name
            // query does not exclude the first results, so an account matching on both code and
            // name can be listed twice.
            if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
            {
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚'", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                }
            }
            return;
        }
        /// <summary>
        /// Handles four cases of the picker event, each returning when handled. A list request
        /// forces the choice from the list and fills it. A button click opens the accounts browser
        /// pre-filtered to the typed code. Return or Tab takes the ID from the control's Tag.
        /// Escape restores the stored account text.
        /// </summary>
        private void oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                oucComboButtonExpenseAccountForFixedAssetWriteOff.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text);
                return;
            }
            if (e.ButtonClicked)
            {
                string buttonValue = e.ComboBoxValue.Trim();
                // The same filter is given twice: as an SQL WHERE string, and as XML field
                // criteria ("Start with" on Account, "Is null" on both ID fields). Only the SQL
                // copy goes through CorrectForTSQLLike.
                FormAccounts myFormAccounts = new FormAccounts(0, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(buttonValue) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Account\">      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + buttonValue + "\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
                if (myFormAccounts.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                
                // After the ID is stored, the text box is refilled from the operation's
                // ExpenseAccountForFixedAssetWriteOff rather than the browser. The label gets the
                // account name read from ViewOA_Accounts for that ID.
                MyInventoryOperation.OA_ExpenseAccountForFixedAssetWriteOffID = myFormAccounts.SelectedID;
                oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyInventoryOperation.ExpenseAccountForFixedAssetWriteOff;
                LabelExpenseAccountForiFixedAssetWriteOff.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                return;
            }
            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // The ID comes from the control's Tag, not from the typed text. The text is then
                // replaced by the operation's value for that ID.
                MyInventoryOperation.OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonExpenseAccountForFixedAssetWriteOff.Tag);
                oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyInventoryOperation.ExpenseAccountForFixedAssetWriteOff;
                LabelExpenseAccountForiFixedAssetWriteOff.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_ExpenseAccountForFixedAssetWriteOffID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                return;
            }
            if (e.PressedKey == Keys.Escape)
            {
                // Escape discards typed text by showing the stored account again, without changing
                // the ID.
                oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text = MyInventoryOperation.ExpenseAccountForFixedAssetWriteOff;
            }
        }
        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the digits 0 to 9 and control keys such as Backspace are let through. Every
            // other key is dropped.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        private void dataTreeGridViewItems_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
        }
        private void dataTreeGridViewItems_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }
        private void dataTreeGridViewItems_AfterEndDelete(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Returns while the grid has no data source or no current row. Otherwise it clears the
        /// selection warning and redraws the label without setting the reflect warning.
        /// </summary>
        private void dataTreeGridViewItems_SelectionChanged(object sender, EventArgs e)
        {
            if (dataTreeGridViewItems.SourceDataTable == null || dataTreeGridViewItems.CurrentRowIndex == -1)
            {
                return;
            }
            WarningTextGridSelectionChanged = "";
            _ = dataTreeGridViewItems.treeGridView1.Rows[dataTreeGridViewItems.CurrentRowIndex];
            ShowReflectionWarning(false);
        }
        /// <summary>
        /// Loads the cost centre by ID. An empty Address does nothing. Otherwise it switches to tab
        /// 1, focuses the cost centre picker and shows a translated notice, passing a name built
        /// from this.Name to ShowMessageBox.
        /// </summary>
        private void SetCostCentreAddress(int CostCentreID)
        {
            CostCentre myCostCentre = new CostCentre();
            myCostCentre.GetByID(CostCentreID, ActiveDatabase, true);
            if (myCostCentre.Address != "")
            {
                tabControl1.SelectedIndex = 1;
                oucComboButtonCostCentre.Focus();

                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("<T>Supplier address</T> <T>was changed!</T>", LocRM, "", ""), "JaldaDor", this.Name + "-CostCentreAddress", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs when the balances window returns a selection. Only the first ID counts: for
        /// "105,107", only account 105's ParentID is read. When that parent differs from the stored
        /// one, the method switches to tab 3, stores the new parent, refreshes the picker text and
        /// name label, flags the picker and sets the reflect warning. When the parent matches,
        /// nothing changes.
        /// </summary>
        private void GetAccAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
        {
            if (!e.OKClicked)
            {
                return;
            }
            string[] iDs = e.IDValue.Split(",".ToCharArray());
            if (iDs.Length == 0)
            {
                return;
            }
            string Parent = MyDORVOTRO_Tools.GetValue("[ParentID]", "[OA_Accounts]", "[OA_AccountsID]=" + iDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            if (MyInventoryOperation.OA_ParentForResponsiblePersonsID != MyDORVOTRO_Tools.GetIntValue(Parent))
            {
                tabControl1.SelectedIndex = 3;
                tabControl1.Refresh();
                MyInventoryOperation.OA_ParentForResponsiblePersonsID = MyDORVOTRO_Tools.GetIntValue(Parent);

                oucComboButtonParentAccountForBuyer.textBox1.Text = MyInventoryOperation.ParentForResponsiblePerson;
                oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);
                LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[OA_Accounts]", "[OA_AccountsID]=" + MyInventoryOperation.OA_ParentForResponsiblePersonsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
               
                // Uses the default true, so the warning appears when entries exist and were not
                // reflected.
                ShowReflectionWarning();
            }

        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ShowAllItemBalance_Form();
        }
        /// <summary>
        /// Builds the balance request: stock values shown, zero results hidden, dated at the
        /// transaction date and limited to the operation's cost centre. It then opens the items
        /// balances window modally. The selection handler is attached before ShowDialog, so it is
        /// in place whenever the window raises the event.
        /// </summary>
        private void ShowAllItemBalance_Form()
        {
            dataTreeGridViewItems.CloseAllVELVETRO();
            DPCCstruct BalanceDateTime = new DPCCstruct();
            BalanceDateTime.ShowStockValues = true;
            BalanceDateTime.ShowZeroResults = false;
            BalanceDateTime.Date = dateTimePickerTransactionDate.Value;
            BalanceDateTime.CostCentreIDs = MyInventoryOperation.OA_CostCentreID.ToString();

            BalanceDateTime.ShowZeroResults = false;

            FormItemsBalances fb = new FormItemsBalances(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, BalanceDateTime, "", "", "[Item type]", true, true );
            fb.GetItemsBalancesItemsID += new GetItemsBalancesItemsIDEventHandler(GettingItemsBalancesItemsID);
            fb.ShowDialog();
        }
        /// <summary>
        /// On OK, each comma-separated ID found in the OA_ItemsID column of e.ItemsBalances adds a
        /// new ItemsView row with only OA_ItemsID set. IDs not found are skipped, so "12,15,99"
        /// with 99 absent adds two rows. No check is made against rows already in ItemsView, so an
        /// item already listed is added again.
        /// </summary>
        private void GettingItemsBalancesItemsID(object sender, GetItemsBalancesItemsIDEventArgs e)
        {
            if (!e.OKClicked)
            {
                return;
            }
            string[] iDs = e.IDValues.Split(",".ToCharArray());
            for (int i = 0; i < iDs.Length; i++)
            {
                int RowIndex = MyDORVOTRO_Tools.FindInDataTable(e.ItemsBalances, "OA_ItemsID", iDs[i], 0, false);
                if (RowIndex==-1)
                {
                    continue;
                }
                DataRow InventoryOperationRow = MyInventoryOperation.ItemsView.NewRow();
                // The row joins the table before OA_ItemsID is assigned, so it is briefly in
                // ItemsView with all columns empty.
                MyInventoryOperation.ItemsView.Rows.Add(InventoryOperationRow);
                InventoryOperationRow["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(e.ItemsBalances.Rows[RowIndex]["OA_ItemsID"].ToString());
            }
            
            // After all rows are added, the grid is redrawn, the form is marked dirty and the
            // reflect warning is set if entries exist.
            dataTreeGridViewItems.Refresh();
            _dirtyTracker.IsDirty = true;
            ShowReflectionWarning();
        }
        /// <summary>
        /// Requires a current grid row. Reads every account linked to that row's OA_ItemsID. When
        /// none is found it names the item by code and name and stops. Otherwise it opens the
        /// account balances window modeless, owned by this form, for those accounts at the
        /// transaction date, with GetItemAccountFromBalances attached.
        /// </summary>
        private void ShowItemBalance_Form()
        {
            dataTreeGridViewItems.CloseAllVELVETRO();
            if (dataTreeGridViewItems.CurrentRowIndex == -1)
            {
                return;
            }
            DataTable dtGetAccount = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString(), dtGetAccount, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            if (dtGetAccount.Rows.Count == 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "<T>Item</T> [" + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString() + "] " + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString() + "\n<T>No account could be found in the chart of accounts for selected item!</T>", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            string str = "";
            // Builds a comma list with no leading comma: rows "A" and "B" give "A,B".
            foreach (DataRow dataRow1 in dtGetAccount.Rows)
            {
                string str1 = str;
                string str2 = str1 + (str1 == "" ? "" : ",") + dataRow1[0];
                str = str2;
            }

            DPCCstruct BalanceDateTime = new DPCCstruct();
            BalanceDateTime.ShowStockValues = true;
            BalanceDateTime.Date = dateTimePickerTransactionDate.Value;
            

            FormAccountBalances formAccountBalances = new FormAccountBalances(OA_InterfaceOptions.OAFormShowModeENUM.Show, ActiveDatabase, MyDORVOTRO_Interface, BalanceDateTime, -1, str, MyInventoryOperation.ID, false, true, false, "");
            formAccountBalances.GetAccountBalancesID += new GetAccountBalancesIDEventHandler(GetItemAccountFromBalances);
            formAccountBalances.Owner = this;
            formAccountBalances.Show();

        }

        #endregion
    }
}
