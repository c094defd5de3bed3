/*
 * Handles the user events of the inventory operation editing form: grid toolbar actions, header
 * controls and closing. Most handlers copy a control's value into the MyInventoryOperation
 * business object, read derived values such as Rate back into the controls, and call
 * ShowReflectionWarning(true); account changes in the item grid also set _dirtyTracker.IsDirty.
 * Modal pickers (accounts, currencies, item editors) write their selection into the item rows,
 * while transaction links and sale prices open as non-modal forms. Handlers guarded by
 * FormAlreadyActivated ignore changes raised before the form is activated. On close the helper and
 * business objects are disposed, and the inventory operation is skipped when it is external.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
   public partial class FormInventoryOperationUpdate : Form
   {
      #region --Events hendlers--

      /// <summary>
      /// Receives the account chosen from the balances dialog and applies it to the grid's current
      /// row only, not to every selected row. The row is looked up in ItemsView by the grid's
      /// CurrentRowIndex, so grid and view row order must match.
      /// </summary>
      private void GetItemAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
      {
         // A cancelled dialog leaves the row untouched.
         if (!e.OKClicked)
            return;
         string[] IDs = e.IDValue.Split(',');

         if (IDs.Length == 0)
            return;

         // Only the first ID of the comma-separated value is used; the row is changed only if the
         // account loads.
         if (MyAccount.Get(MyDORVOTRO_Tools.GetIntValue(IDs[0]), ActiveDatabase, true))
         {
            // The row stores the account's parent ID, not the chosen account's own ID. Equal IDs
            // mean nothing changed, so the form is not marked dirty.
            if (MyAccount.AccountParentID != MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString()))
            {
               MyInventoryOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = MyAccount.AccountParentID;
               MyInventoryOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = MyAccount.ParentAccountNumber;
               dataTreeGridViewItems.Refresh();
               _dirtyTracker.IsDirty = true;
               ShowReflectionWarning(true);
            }
         }
      }

      /// <summary>
      /// Lets the user pick one account and assigns it to every selected item row.
      /// </summary>
      private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
      {
         // Called before the selection is read, as in the other grid toolbar handlers.
         dataTreeGridViewItems.CloseAllVELVETRO();

         int i;
         int AccountID = 0;
         string Account = "";
         int[] iii = dataTreeGridViewItems.GetSelectedRowIndexes();

         if (iii == null || iii.Length == 0)
            return;

         // The first selected row's current account is passed as the preselected value. The XML
         // criteria limit the picker to accounts whose OA_ItemsID and OA_DebitorCreditorID are
         // both null.
         FormAccounts MyForm = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
            MyInventoryOperation.ItemsView.Rows[iii[0]]["OA_AccountsID"].ToString(),
            "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" +
            "  <Fields>" +
            "    <Field FieldName=\"OA_ItemsID\">" +
            "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
            "    </Field>" +
            "    <Field FieldName=\"OA_DebitorCreditorID\">" +
            "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
            "    </Field>" +
            "  </Fields>" +
            "</MainInfo>", "", true, true);

         if (MyForm.ShowDialog() == DialogResult.OK)
         {
            string[] IDs = MyForm.SelectedIDs.Split(',');
            if (IDs.Length >= 0)
            {
               AccountID = MyDORVOTRO_Tools.GetIntValue(IDs[0]);
               // The account number shown in the grid is read from OA_Accounts by the chosen ID,
               // since the dialog returns only IDs.
               Account = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + IDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            }
            else
               return;
         }
         else
            return;

         // Rows already on AccountID are skipped, so the dirty flag is set only if at least one
         // row really changed.
         for (i = 0; i < iii.Length; i++)
         {
            if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[iii[i]]["OA_AccountsID"].ToString()) != AccountID)
            {
               MyInventoryOperation.ItemsView.Rows[iii[i]]["OA_AccountsID"] = AccountID;
               MyInventoryOperation.ItemsView.Rows[iii[i]]["Register parent account"] = Account;
               _dirtyTracker.IsDirty = true;
            }
         }

         // The warning is shown even when no row changed, as long as the dialog was confirmed.
         ShowReflectionWarning(true);
         dataTreeGridViewItems.Refresh();
         // Moves the cursor to the account column of the current row so the result is visible.
         dataTreeGridViewItems.SetCurrentCell(dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index, dataTreeGridViewItems.CurrentRowIndex);

         return;
      }

      /// <summary>
      /// Opens the editor that matches the current row's item type and, after OK, reloads that
      /// row's account and debitor/creditor.
      /// </summary>
      private void toolStripButtonShowItem_Click(object sender, EventArgs e)
      {
         dataTreeGridViewItems.CloseAllVELVETRO();
         int SelRowIndex = dataTreeGridViewItems.CurrentRowIndex;
         if (SelRowIndex >= 0)
         {
            // Here the row is read from SourceDataTable, while the account handlers use ItemsView.
            int ItemID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["OA_ItemsID"].ToString());
            // Rows without an item (ID 0) open nothing.
            if (ItemID != 0)
            {
               // ItemType is read inside the database's active transactions, if any; a missing
               // value converts to 0 and opens the ordinary item editor.
               int ItemType = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ItemID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

               // 0 opens the item editor, 1 the fixed asset editor and 2 the service editor; any
               // other type opens nothing.
               switch (ItemType)
               {
                  case 0:
                     FormItemsUpdate MyFormItems = new FormItemsUpdate(
                        GalmeBex.ActionTypeENUM.ActionType_Update,
                        ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                     if (MyFormItems.ShowDialog() == DialogResult.OK)
                        SetItemProperties(SelRowIndex, ItemID);
                     break;

                  case 1:
                     FormFixedAssetsUpdate MyFormFixedAssets = new FormFixedAssetsUpdate(
                        (int)GalmeBex.ActionTypeENUM.ActionType_Update,
                        ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                     if (MyFormFixedAssets.ShowDialog() == DialogResult.OK)
                        SetItemProperties(SelRowIndex, ItemID);
                     break;

                  case 2:
                     FormServiceUpdate MyFormService = new FormServiceUpdate(
                        GalmeBex.ActionTypeENUM.ActionType_Update,
                        ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                     if (MyFormService.ShowDialog() == DialogResult.OK)
                        SetItemProperties(SelRowIndex, ItemID);
                     break;
               }
            }
         }
      }

      /// <summary>
      /// Refreshes a grid row from the database after its item was edited. Both values are read
      /// anew rather than taken from the editor form.
      /// </summary>
      void SetItemProperties(int SelRowIndex, int ItemID)
      {
         // Reads the account number linked to the item through its OA_AccountsID.
         string Account = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID] WHERE [OA_Items].[OA_ItemsID]=" + ItemID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
         dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = Account;
         string DebitorCreditorID = MyDORVOTRO_Tools.GetValue("SELECT [OA_DebitorCreditorID] FROM [OA_Items] WHERE [OA_Items].[OA_ItemsID]=" + ItemID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
         // A null or empty debitor/creditor is stored as whatever GetIntValue returns for it.
         dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["OA_DebitorCreditorID"] = MyDORVOTRO_Tools.GetIntValue(DebitorCreditorID);
         dataTreeGridViewItems.Refresh();
      }

      private void dataTreeGridViewItems_AfterDelete(object sender, AfterDeleteArgs e)
      {
         ShowReflectionWarning(true);
      }

      /// <summary>
      /// Serves the currency combo button in three modes: filling the drop-down list, the browse
      /// button and a key press in the text box.
      /// </summary>
      private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
      {
         if (e.FillComboListValueNeeded)
         {
            ShowReflectionWarning(true);
            e.ComboList.Clear();
            // Matches currencies whose code starts with the typed text or whose name contains it,
            // case-insensitively. For "eu" the filter becomes UPPER([Currency]) LIKE N'EU%' OR
            // UPPER([Name]) LIKE N'%EU%', ordered by [Currency].
            if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows,
               ActiveDatabase.ComboButtonListItemsCount,
               "UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
               " OR " +
               "UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
               "[Currency]", 0))
            {
               // On a failed query the error is shown and the list stays empty, because it was
               // cleared above.
               MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
               return;
            }

            // Each list row holds the display text "code - name", the code and the currency ID.
            for (int i = 0; i < ListForBrows.Rows.Count; i++)
               e.ComboList.Rows.Add(new object[3] { ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                  ListForBrows.Rows[i]["Currency"].ToString(),ListForBrows.Rows[i]["OA_CurrenciesID"].ToString()});
         }
         else
            if (e.ButtonClicked)
            {
               // The picker gets the transaction date in its DPCC struct and the current currency
               // as preselection.
               GalmeBex.DPCCstruct DPCCs = new DPCCstruct();
               DPCCs.Date = dateTimePickerTransactionDate.Value;
               FormCurrencies MyFormCurrencies = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, DPCCs, MyInventoryOperation.OA_CurrenciesID.ToString(), "", "", true);
               if (MyFormCurrencies.ShowDialog() == DialogResult.OK)
               {
                  // The date is copied before the currency; Rate is read back afterwards, so the
                  // box shows what the business object reports for both values.
                  MyInventoryOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                  MyInventoryOperation.OA_CurrenciesID = MyFormCurrencies.SelectedID;
                  oucComboButtonCurrency.textBox1.Text = MyInventoryOperation.Currency;
                  oucNumericTextBoxRate.numericTextBox1.Text = MyInventoryOperation.Rate.ToString();

                  // For the register currency the rate is fixed at 1, not marked fixed, and the
                  // rate controls are disabled; for any other currency the rate box is enabled
                  // only while the rate is fixed.
                  if (MyInventoryOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                  {
                     checkBoxIsRateFixed.Checked = false;
                     oucNumericTextBoxRate.numericTextBox1.Text = "1";
                     checkBoxIsRateFixed.Enabled = false;
                     labelRate.Enabled = false;
                     this.oucNumericTextBoxRate.Enabled = false;
                  }
                  else
                  {
                     checkBoxIsRateFixed.Enabled = true;
                     if (checkBoxIsRateFixed.Checked)
                     {
                        labelRate.Enabled = true;
                        this.oucNumericTextBoxRate.Enabled = true;
                     }
                     else
                     {
                        labelRate.Enabled = false;
                        this.oucNumericTextBoxRate.Enabled = false;
                     }
                  }
                  ShowReflectionWarning(true);
               }
            }
            else
            {
               // Enter or Tab commits the currency whose ID the combo button holds in its Tag,
               // with the same rate rules as the browse path.
               if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
               {
                  MyInventoryOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                  MyInventoryOperation.OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCurrency.Tag);
                  oucNumericTextBoxRate.numericTextBox1.Text = MyInventoryOperation.Rate.ToString();

                  if (MyInventoryOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                  {
                     checkBoxIsRateFixed.Checked = false;
                     oucNumericTextBoxRate.numericTextBox1.Text = "1";
                     checkBoxIsRateFixed.Enabled = false;
                     labelRate.Enabled = false;
                     this.oucNumericTextBoxRate.Enabled = false;
                  }
                  else
                  {
                     checkBoxIsRateFixed.Enabled = true;
                     if (checkBoxIsRateFixed.Checked)
                     {
                        labelRate.Enabled = true;
                        this.oucNumericTextBoxRate.Enabled = true;
                     }
                     else
                     {
                        labelRate.Enabled = false;
                        this.oucNumericTextBoxRate.Enabled = false;
                     }
                  }
                  ShowReflectionWarning(true);
               }
               else
                  if (e.PressedKey == Keys.Escape)
                     oucComboButtonCurrency.textBox1.Text = MyInventoryOperation.Currency;
               // The text box always ends showing the business object's currency code.
               oucComboButtonCurrency.textBox1.Text = MyInventoryOperation.Currency;
            }
      }

      /// <summary>
      /// Writes each row's item ID and unit back unchanged, which raises the table's column-change
      /// events for those columns on every row. The unit is read before the item ID is assigned and
      /// restored afterwards.
      /// </summary>
      void RecalculateSalePrice()
      {
         string Unit;
         foreach (DataRow DR in dataTreeGridViewItems.SourceDataTable.Rows)
         {
            Unit = DR["Unit"].ToString();

            DR["OA_ItemsID"] = DR["OA_ItemsID"];
            DR["Unit"] = Unit;
         }
      }

      /// <summary>
      /// The rate box and its label are editable only while the rate is fixed. The flag is stored
      /// before Rate is read back, so the box shows the rate under the new setting.
      /// </summary>
      private void checkBoxIsRateFixed_CheckedChanged(object sender, EventArgs e)
      {
         if (checkBoxIsRateFixed.Checked)
         {
            this.oucNumericTextBoxRate.Enabled = true;
            labelRate.Enabled = true;
         }
         else
         {
            this.oucNumericTextBoxRate.Enabled = false;
            labelRate.Enabled = false;
         }

         MyInventoryOperation.IsRateFixed = checkBoxIsRateFixed.Checked;
         oucNumericTextBoxRate.numericTextBox1.Text = MyInventoryOperation.Rate.ToString();
         ShowReflectionWarning(true);
      }

      /// <summary>
      /// Copies a typed rate into the business object.
      /// </summary>
      private void oucNumericTextBoxRate_OUCNumericTextBoxChanged(object sender, OUCNumericTextBoxEventArgs e)
      {
         // Changes raised before activation, such as values set while loading, are ignored.
         if (!FormAlreadyActivated)
            return;

         // A zero or unconvertible value is ignored, so the rate never becomes 0.
         if (MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue, 8) == 0)
            return;

         // A PressedKey of 0 marks a change made without a key press; only changes made at the
         // keyboard are applied.
         if ((int)e.PressedKey == 0)
            return;

         // The warning is shown only when the rate actually differs.
         if (MyInventoryOperation.Rate != MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue, 8))
         {
            MyInventoryOperation.Rate = MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue, 8);
            ShowReflectionWarning(true);
         }
      }

      private void toolStripButton2_Click(object sender, EventArgs e)
      {
         ShowItemBalance_Form();
      }

      /// <summary>
      /// Fills the drop-down of the two coded columns with entries such as "1 - name", where the
      /// number is the index into VATTypesItem or ItemTypes. Other columns keep their list.
      /// </summary>
      private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
      {
         switch (e.ColumnName)
         {
            case "RS item VAT type":
               e.CellComboBox.Items.Clear();
               e.CellComboBox.Items.Add("0 - " + VATTypesItem[0]);
               e.CellComboBox.Items.Add("1 - " + VATTypesItem[1]);
               e.CellComboBox.Items.Add("2 - " + VATTypesItem[2]);
               break;

            case "Item type":
               e.CellComboBox.Items.Clear();
               e.CellComboBox.Items.Add("0 - " + ItemTypes[0]);
               e.CellComboBox.Items.Add("1 - " + ItemTypes[1]);
               e.CellComboBox.Items.Add("2 - " + ItemTypes[2]);
               break;
         }
      }

      private void panel1_Paint(object sender, PaintEventArgs e)
      {
      }

      /// <summary>
      /// Copies the current header values into the transaction links before the links form opens,
      /// so it works on up-to-date number, date and comment. The form is non-modal and reports back
      /// through TransactionLinksEventHandler.
      /// </summary>
      private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
      {
         MyInventoryOperation.BOTransaction.TransactionLinks.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
         MyInventoryOperation.BOTransaction.TransactionLinks.TransactionDate = dateTimePickerTransactionDate.Value;
         MyInventoryOperation.BOTransaction.TransactionLinks.TransactionComment = oucComboButtonComment.textBox1.Text;

         FormTransactionLinks MyForm = new FormTransactionLinks(MyInventoryOperation.BOTransaction.TransactionLinks, ActiveDatabase, MyDORVOTRO_Interface);
         MyForm.GetTransactionLinks += new GetTransactionLinksEventHandler(TransactionLinksEventHandler);
         MyForm.Show();
      }

      void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
      {
         // The child's flag is added to the form's flag; a false value keeps earlier edits dirty.
         _dirtyTracker.IsDirty = _dirtyTracker.IsDirty || e.IsDirty;
         // Brings this form back to the front after the links form reports.
         Activate();
      }

      /// <summary>
      /// Stores a new sale price type and redraws the grid.
      /// </summary>
      private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (!FormAlreadyActivated)
            return;

         if (MyInventoryOperation.OA_SalePriceTypesID != MyDORVOTRO_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString()))
         {
            MyInventoryOperation.OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString());
            dataTreeGridViewItems.treeGridView1.Refresh();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
         }
      }

      /// <summary>
      /// Opens the sale prices form for the selected items. Rows with item IDs 5 and 9 give the
      /// filter "[OA_ItemsID] IN (5,9)"; the transaction date and cost centre are passed along.
      /// </summary>
      private void toolStripButton3_Click(object sender, EventArgs e)
      {
         int[] iii = dataTreeGridViewItems.GetSelectedRowIndexes();
         if (iii == null || iii.Length == 0)
            return;
         string ItemIDs = "";
         for (int i = 0; i < iii.Length; i++)
            ItemIDs += (ItemIDs == "" ? "" : ",") + dataTreeGridViewItems.SourceDataTable.Rows[iii[i]]["OA_ItemsID"].ToString();

         DPCCstruct MyDPCCs = new DPCCstruct();
         MyDPCCs.Date = dateTimePickerTransactionDate.Value;
         MyDPCCs.CostCentreIDs = MyInventoryOperation.OA_CostCentreID.ToString();
         FormSalePrices MyFormSalePrices = new FormSalePrices(OAFormShowModeENUM.Show, ActiveDatabase, MyDORVOTRO_Interface, MyDPCCs, "", "[OA_ItemsID] IN (" + ItemIDs + ")", "", true);
         MyFormSalePrices.Show();
      }

      /// <summary>
      /// After the date changes, the document number, transaction document number and rate are read
      /// back from the business object, which may derive them from the date.
      /// </summary>
      private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
      {
         if (!FormAlreadyActivated)
            return;

         ShowReflectionWarning(true);
         MyInventoryOperation.DocumentDate = dateTimePickerTransactionDate.Value;
         textBoxDocumentNumber.Value = (decimal)MyInventoryOperation.DocumentNumber;
         // Setting this text raises textBoxTransactionDocumentNumber_TextChanged whenever the text
         // differs.
         textBoxTransactionDocumentNumber.Text = MyInventoryOperation.TransactionDocumentNumber;
         oucNumericTextBoxRate.numericTextBox1.Text = MyInventoryOperation.Rate.ToString();
      }

      /// <summary>
      /// Stores a changed status; an unchanged selection does nothing.
      /// </summary>
      private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (!FormAlreadyActivated)
            return;

         if (MyInventoryOperation.OA_StatusID != MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString()))
         {
            MyInventoryOperation.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString());
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
         }
      }

      /// <summary>
      /// Releases the lists, helpers and business objects of the form.
      /// </summary>
      private void FormInventoryOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
      {
         ListForBrows = null;
         RowBeforeUpdate = null;
         RowAfterUpdate = null;
         MyVELVETRO_Tools.Dispose();
         MyDORVOTRO_Tools.Dispose();

         // An external inventory operation is owned by the caller and is left undisposed.
         if (!BOInventoryOperationIsExternal)
            MyInventoryOperation.Dispose();
         MyComments.Dispose();
         MyDebitorCreditor.Dispose();
         MyPerson.Dispose();
         MyItem.Dispose();
         MyItemsBalances.Dispose();
         MyAccount.Dispose();
         MyCostCentre.Dispose();
         MyCostUnit.Dispose();
         MyCurrency.Dispose();
         MyAccountBalances.Dispose();
         MyJaldaDorTools.Dispose();
         MyTools.Dispose();
         MySalePriceTypes.Dispose();
         MyStatus.Dispose();

         dataTreeGridViewItems.Dispose();

         // A forced garbage collection runs only when the database setting EnableLaunchGCC is "1".
         if (ActiveDatabase.EnableLaunchGCC == "1")
            GC.Collect();
      }

      /// <summary>
      /// Stores the profit tax rate once the form is active; it calls no warning.
      /// </summary>
      private void numericUpDownProfitTaxRate_ValueChanged(object sender, EventArgs e)
      {
         if (!FormAlreadyActivated)
            return;

         MyInventoryOperation.ProfitTaxRate = MyDORVOTRO_Tools.GetDoubleValue(numericUpDownProfitTaxRate.Value.ToString(), 8);
      }

      /// <summary>
      /// Has no activation guard, so it also runs when the text is set from code, for example after
      /// the date changes.
      /// </summary>
      private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
      {
         MyInventoryOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
         ShowReflectionWarning(true);
      }

      #endregion --Events hendlers--

      /// <summary>
      /// Disposes the designer's components only when called with disposing true, then lets the
      /// base form release its own resources.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
