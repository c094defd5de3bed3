/*
 * Handles part of a goods-receipt style form: the currency and exchange-rate controls, the
 * invoice-expenses items grid, import of expense amounts, and item and seller lookups through
 * other forms. Every handler reads and writes the document held in MyAcceptOperation, and most
 * call ShowReflectionWarning(true) after a change so the form shows that there is unsaved data.
 * Import runs in a fixed order: the grid's import-OK event reads the file, ListImportData checks
 * the columns through CheckImportDataTableColumns and writes the amounts, and a result form opens
 * if any row failed. The account-balance windows open non-modally, and their choice returns later
 * through GetAccountBalancesID callbacks.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using OA_InterfaceTools;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

using VELVETRO;

namespace JaldaDor
{
    public partial class FormAcceptOperationUpdate : Form
    {
        /// <summary>
        /// The combo-button control raises this event for three cases: it needs its drop-down list
        /// filled, its button was pressed, or a key was pressed in its text box. Each case ends by
        /// writing the chosen currency and rate back into MyAcceptOperation and the controls.
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The list is cleared before the query runs, so on a failed query the drop-down
                // stays empty rather than showing stale rows.
                ShowReflectionWarning(true);
                e.ComboList.Clear();
                // Matching ignores case because both sides are upper-cased. The code must start
                // with the typed text, while the name only has to contain it. For typed "eu" the
                // filter becomes UPPER([Currency]) LIKE N'EU%' ... OR UPPER([Name]) Like N'%EU%'.
                // The text goes through CorrectForTSQLLike, and '╚' is declared as the LIKE escape
                // character. The result is ordered by [Currency] and capped at
                // ComboButtonListItemsCount rows.
                if (!MyCurrency.ListFillData(ActiveDatabase,
                                        ref ListForBrows,
                                        ActiveDatabase.ComboButtonListItemsCount,
                                        "UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + @"%' ESCAPE '╚' OR UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                        "[Currency]",
                                        0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                                                Assembly.GetExecutingAssembly().FullName,
                                                true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The three values per row are, in order, the display text "code - name", the
                    // bare currency code, and the OA_CurrenciesID. The Return/Tab branch later
                    // reads the ID back from the control's Tag.
                    e.ComboList.Rows.Add(new object[] {   ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                                                      ListForBrows.Rows[i]["Currency"].ToString(),
                                                      ListForBrows.Rows[i]["OA_CurrenciesID"].ToString()});
                }
                
            }
            else if (e.ButtonClicked)
            {
                DPCCstruct DiapazonPeriodCurrCost;

                // Only Date is set on this struct, and it is passed to the currency form as its
                // period information.
                DiapazonPeriodCurrCost = new DPCCstruct();
                DiapazonPeriodCurrCost.Date = dateTimePickerTransactionDate.Value;

                // Resolving the typed code first makes the dialog open on the currency the user
                // typed. If the text is blank or Get fails, the previously stored OA_CurrenciesID
                // is the one preselected.
                if (oucComboButtonCurrency.textBox1.Text.Trim() != "")
                    if (MyCurrency.Get(oucComboButtonCurrency.textBox1.Text,ActiveDatabase,true))
                        MyAcceptOperation.OA_CurrenciesID = MyCurrency.ID;

                FormCurrencies myFormCurrencies = new FormCurrencies(
                                OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                ActiveDatabase,
                                MyDORVOTRO_Interface,
                                DiapazonPeriodCurrCost,
                                MyAcceptOperation.OA_CurrenciesID.ToString(),//ID
                                "",
                                "",
                                true);

                if (myFormCurrencies.ShowDialog() == DialogResult.OK)
                {
                    // The date and the currency ID are stored before Currency and Rate are read
                    // back, so both reads see the new selection.
                    MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                    MyAcceptOperation.OA_CurrenciesID = myFormCurrencies.SelectedID;
                    oucComboButtonCurrency.textBox1.Text = MyAcceptOperation.Currency;

                    oucNumericTextBoxRate.numericTextBox1.Text = MyAcceptOperation.Rate.ToString();

                    // The register currency always has a rate of 1 that cannot be fixed. For any
                    // other currency the rate box is editable only while the fixed-rate checkbox
                    // is checked.
                    if (MyAcceptOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        // Unchecking comes before the text is set to "1". Any rate text written by
                        // a CheckedChanged handler when the box goes from checked to unchecked is
                        // therefore overwritten.
                        checkBoxIsRateFixed.Checked = false;
                        oucNumericTextBoxRate.numericTextBox1.Text = "1";
                        checkBoxIsRateFixed.Enabled = false;
                        labelRate.Enabled = false;
                        oucNumericTextBoxRate.Enabled = false;
                    }
                    else
                    {
                        checkBoxIsRateFixed.Enabled = true;
                        if (checkBoxIsRateFixed.Checked)
                        {
                            labelRate.Enabled = true;
                            oucNumericTextBoxRate.Enabled = true;
                        }
                        else
                        {
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                    }

                    ShowReflectionWarning(true);
                }
            }
            else
            {
                // Return or Tab commits the currency whose ID the combo control holds in its Tag.
                // Other keys only restore the text box.
                if (e.PressedKey == Keys.Return ||
                    e.PressedKey == Keys.Tab)
                {
                    MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
                    // GetIntValue turns the Tag object into the currency ID.
                    MyAcceptOperation.OA_CurrenciesID=MyDORVOTRO_Tools.GetIntValue(oucComboButtonCurrency.Tag);
                    oucNumericTextBoxRate.numericTextBox1.Text = MyAcceptOperation.Rate.ToString();

                    if (MyAcceptOperation.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        checkBoxIsRateFixed.Checked = false;
                        oucNumericTextBoxRate.numericTextBox1.Text = "1";
                        checkBoxIsRateFixed.Enabled = false;
                        labelRate.Enabled = false;
                        oucNumericTextBoxRate.Enabled = false;
                    }
                    else
                    {
                        checkBoxIsRateFixed.Enabled = true;
                        if (checkBoxIsRateFixed.Checked)
                        {
                            labelRate.Enabled = true;
                            oucNumericTextBoxRate.Enabled = true;
                        }
                        else
                        {
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                    }

                    ShowReflectionWarning(true);
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCurrency.textBox1.Text = MyAcceptOperation.Currency;
                }
                // After any key handling, the text box is reset to the currency stored in
                // MyAcceptOperation, so text typed without committing does not stay visible.
                oucComboButtonCurrency.textBox1.Text = MyAcceptOperation.Currency;
            }
        }

        /// <summary>
        /// A checked box lets the user type the rate by hand. Unchecking it disables the box and
        /// reloads the rate from MyCurrency.GetRate for the code in the currency text box at the
        /// transaction date. The checkbox state is copied to IsRateFixed in both cases.
        /// </summary>
        private void checkBoxIsRateFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIsRateFixed.Checked)
            {
                oucNumericTextBoxRate.Enabled = true;
                labelRate.Enabled = true;
            }
            else
            {
                oucNumericTextBoxRate.Enabled = false;
                labelRate.Enabled = false;

                MyAcceptOperation.Rate = MyCurrency.GetRate(oucComboButtonCurrency.textBox1.Text,
                                                            dateTimePickerTransactionDate.Value, ActiveDatabase);

                oucNumericTextBoxRate.numericTextBox1.Text = MyAcceptOperation.Rate.ToString();
            }
            // This runs after the rate has been reloaded, so on unchecking the document holds both
            // the new rate and the cleared flag before the warning is shown.
            MyAcceptOperation.IsRateFixed = checkBoxIsRateFixed.Checked;
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Returns true only when the items list has at least one row with [Item type]=2 and [Is
        /// invoice expense]=1. An empty list returns false without running the filter. On false, a
        /// translated notice is shown before returning, so callers only need to stop.
        /// </summary>
        private bool CheckIsInvoiceExpense()
        {
            bool Value;
            Value = true;

            if (MyAcceptOperation.ItemsView.Rows.Count == 0)
                Value = false;
            else
            {
                // The filter is a DataTable expression with two equality tests joined by AND. A
                // row must match both to count.
                DataRow[] myDataRow =
                    MyAcceptOperation.ItemsView.Select("[Item type]=2 AND " +
                                                        "[Is invoice expense]=1");

                if (myDataRow.Length == 0)
                    Value = false;
            }


            if (Value == false)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                    MyVELVETRO_Tools.TranslateString(@"Service record with checked: [Is invoice expense] not found in items list.",
                                                    LocRM,"",""),
                    "JaldaDor", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }

            return Value;
        }
        
        /// <summary>
        /// These toolbar handlers pass null sender and arguments to the button handlers, so those
        /// handlers must not read either parameter.
        /// </summary>
        private void toolStripButtonAddItem_Click(object sender, EventArgs e)
        {
            buttonAddNewSupplierItems_Click(null, null);
        }

        private void toolStripButtonSetItemType_Click(object sender, EventArgs e)
        {
            buttonSetItemTypes_Click(null, null);
        }

        private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
        {
            buttonSetItemAccounts_Click(null, null);
        }

        /// <summary>
        /// After the items are copied into the invoice-expenses table, the grid's statistics are
        /// recomputed so the totals include the new rows.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            buttonCopyItemsToInvoiceExpensesItemsTable_Click(null, null);
            dataTreeGridViewInvoiceExpensesItems.RefreshStatistics();

        }

        /// <summary>
        /// Puts the grid into edit mode on the "Expense amount" cell of the current row. The column
        /// is made visible first, because a hidden column's cell cannot become current.
        /// </summary>
        private void toolStripButtonUpdateInvoiceExpensesItems_Click(object sender, EventArgs e)
        {
            if (dataTreeGridViewInvoiceExpensesItems.treeGridView1.Rows.Count == 0)
                return;

            if (dataTreeGridViewInvoiceExpensesItems.treeGridView1.Columns["Expense amount"].Visible == false)
                dataTreeGridViewInvoiceExpensesItems.treeGridView1.Columns["Expense amount"].Visible = true;

            // When there is no current row, the cell assignment throws. The empty catch swallows
            // it, and editing then starts on whatever cell is current.
            try {
            dataTreeGridViewInvoiceExpensesItems.treeGridView1.CurrentCell = dataTreeGridViewInvoiceExpensesItems.treeGridView1.CurrentRow.Cells[dataTreeGridViewInvoiceExpensesItems.treeGridView1.Columns["Expense amount"].Index];
            }
            catch { };
            dataTreeGridViewInvoiceExpensesItems.StartEditing();
        }

        private void toolStripButtonDeleteInvoiceExpensesItems_Click(object sender, EventArgs e)
        {
            dataTreeGridViewInvoiceExpensesItems.DeleteMarkedRecords();
        }


        /// <summary>
        /// Acts as a whitelist: only the listed columns can be edited, and an edit of any other
        /// column is cancelled. After a numeric or entry column changes, the cursor moves down a
        /// row. After "Invoice unit" changes, it stays on the same row.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Expense amount":
                case "Invoice quantity":
                case "ManagerialEntrySequenceNumber":
                case "OA_EntriesID":
                    dataTreeGridViewInvoiceExpensesItems.AfterUpdateMoveCursorOnNextRow = true;
                    break;
                case "Invoice unit":
                    dataTreeGridViewInvoiceExpensesItems.AfterUpdateMoveCursorOnNextRow = false;
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }
   	
        private void dataTreeGridViewInvoiceExpenses_AfterInsert(object sender, AfterInsertArgs e)
        {
            ShowReflectionWarning(true);
        }

        private void dataTreeGridViewInvoiceExpensesItems_AfterInsert(object sender, AfterInsertArgs e)
        {
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// A change to the invoice unit or quantity re-runs toolStripSplitButton1_ButtonClick with
        /// null arguments. Every edit then marks the form as changed.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Invoice unit":
                case "Invoice quantity":
                    toolStripSplitButton1_ButtonClick(null,null);
                    break;
                default:
                    break;
            }

            ShowReflectionWarning(true);
        }

        private void dataTreeGridViewInvoiceExpensesItems_AfterDelete(object sender, AfterDeleteArgs e)
        {
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// The grid's own insert is always cancelled. New invoice-expense rows come only from
        /// ChoseItemsFromInvoice, which copies them from other transactions.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            ChoseItemsFromInvoice();
            e.Cancel = true;
        }

        /// <summary>
        /// Stops unless CheckIsInvoiceExpense passes. It then opens the transactions list as a
        /// multi-select dialog over the full period and adds expense items from each chosen
        /// transaction. The grid is refreshed only if at least one
        /// AddNewInvoiceExpensesFromTransaction call returned true.
        /// </summary>
        private void ChoseItemsFromInvoice()
        {
            if (!CheckIsInvoiceExpense())
                return;

            bool RefreshAfterClose = false;

            DPCCstruct DiapazonPeriodCurrCost;

            DiapazonPeriodCurrCost = new DPCCstruct();
            
            Tools MyTools = new Tools();
            // GetFullPeriod fills the start and end dates in place through the ref parameters, so
            // the dialog covers the whole period rather than a range around the document date.
            MyTools.GetFullPeriod(ref DiapazonPeriodCurrCost.DiapazonStartDate,
                                ref DiapazonPeriodCurrCost.DiapazonEndDate, ActiveDatabase);

            // Lists only other transactions, never this one, that have an entry with Stock>0 on an
            // account linked to an item. For document ID 40 the text starts "OA_TransactionsID <>
            // 40 AND OA_TransactionsID IN (...)".
            string Criteria =
                        "OA_TransactionsID <> "+MyAcceptOperation.ID.ToString()+" AND "+
                        "OA_TransactionsID IN (SELECT DISTINCT OA_TransactionsID FROM OA_Entries WHERE Stock>0 AND " +
                                                                "OA_AccountsID IN (SELECT OA_AccountsID FROM OA_Accounts WHERE "+
                                                                          "OA_ItemsID IS NOT NULL))";

            FormTransactions FormTransactions = new FormTransactions(            
                                                                        OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, 
                                                                        ActiveDatabase,
                                                                        MyDORVOTRO_Interface, 
                                                                        DiapazonPeriodCurrCost,
                                                                        "",
                                                                        Criteria,
                                                                        "", 
                                                                        true,//SelectionMode
                                                                        true);

            string[] aIds;
            if (FormTransactions.ShowDialog() == DialogResult.OK)
            {
                // SelectedIDs is a comma-separated list. "12,15" becomes two IDs, each converted
                // with GetIntValue and passed on in turn.
                aIds = FormTransactions.SelectedIDs.Split(',');

                if (aIds.Length >= 0)
                {
                    for (int i = 0; i < aIds.Length; i++)
                    {
                        if (MyAcceptOperation.AddNewInvoiceExpensesFromTransaction(MyDORVOTRO_Tools.GetIntValue(aIds[i])))
                            RefreshAfterClose = true;
                    }
                }

            }

            // RefreshAfterClose stays false when the dialog is cancelled or no transaction added
            // rows, so the grid is not reloaded for nothing.
            if (RefreshAfterClose)
            {
                dataTreeGridViewInvoiceExpensesItems.RefreshGrid();
                ShowReflectionWarning(true);
            }

        }

        /// <summary>
        /// Runs the document's expense cost sharing, then calls ShowErrorMessage with an empty
        /// source name, and finally recomputes the grid statistics so the shared amounts show in
        /// the totals.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            MyAcceptOperation.ExpenseCostSharing();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,ActiveDatabase,"",true);
            dataTreeGridViewInvoiceExpensesItems.RefreshStatistics();
        }

        private void oucNumericTextBoxRate_OUCNumericTextBoxChanged(object sender, OUCNumericTextBoxEventArgs e)
        {
            if (!FormAlreadyActivated)
                return;

            if (MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue, 8) == 0)
                return;
            
            if(e.PressedKey == 0)
                return;
            // The comparison uses the same 8-decimal conversion as the store. Retyping the current
            // rate therefore neither changes Rate nor raises the warning.
            if (MyAcceptOperation.Rate != MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue,8))
            {
                MyAcceptOperation.Rate = MyDORVOTRO_Tools.GetDoubleValue(e.NumericTextBoxValue,8);
                ShowReflectionWarning(true);
            }
        }



        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridViewInvoiceExpensesItems.ShowFormExport("");

        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridViewInvoiceExpensesItems.ShowFormImport("", false, true, true, true);

        }

        /// <summary>
        /// Reads the chosen file into a DataTable and applies it with ListImportData. A read error
        /// is shown at once. A failed column check shows the database errors, and any failed row
        /// opens the import-result form.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            ImportData DataImport = new ImportData();
            bool ImportSucceeded = true;
            // This starts true and is only set by ListImportData. When the file read fails it
            // stays true, so only the read error is reported.
            bool ImportSucceededAll = true;
                                     
            ImportSucceeded = DataImport.ImportDataTable(MyDORVOTRO_Interface,
                                                            ref ImportedDataTable, e.ImportType, 
                                                            e.ImportFilePathAndName, "", true);
            if (ImportSucceeded)
               ImportSucceededAll = ListImportData(ActiveDatabase, ImportedDataTable, 
                                 e.InsertImportedRecords);

            Cursor.Current = Cursors.Default;

            if (!ImportSucceeded)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                    -1, "Import error!", DataImport.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, 
                    "ImportData", "", "Import", "VELVETRO"); 

            // A file that fails the columns check gets no status columns: its error is shown
            // instead of the result form.
            if (!ImportSucceededAll && !ImportedDataTable.Columns.Contains("OA_ImportSucceeded"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Here at least one data row failed. The result form lists the per-row status columns
            // and opens non-modally, owned by the parent form.
            if (!ImportSucceededAll)
            {

                FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedDataTable,
                                                    MyDORVOTRO_Interface, dataTreeGridViewInvoiceExpensesItems,
                                                    MyAccount.IDFieldName,
                                                    e.InsertImportedRecords,
                                                    ColumnNamesForImport, "");
                MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormImportResult.Show();
            }
        }
        
        /// <summary>
        /// Applies imported expense amounts to existing invoice-expense rows, matched by
        /// OA_InvoiceExpensesItemsID; no rows are added. It returns false if the column check fails
        /// or any row fails, and true for an empty file. Matched rows are updated even when other
        /// rows fail.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase,DataTable ImportedDataTable,
                                            bool InsertImportedRecords)
        {
            // Column headers exported in the user's language are turned back into the internal
            // "Expense amount" name before the column check, so a file exported from this grid
            // passes.
            MyVELVETRO_Tools.BackTranslateDatatableColumns("Expense amount", 
                                        MyDORVOTRO_Interface, this.GetType().Namespace,
                                        ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords))
                return false;

            int RecordsCount = ImportedDataTable.Rows.Count;
            if (RecordsCount == 0)
                return true;

            // Progress counts one step per imported row. Progress is reported with the count
            // before it is incremented, so the first row reports 0.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool ImportedSucceded = true;
            int iImported = 0;

            // The status columns are added only after the check passes. The caller relies on their
            // presence to tell a failed check apart from failed rows.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", Type.GetType("System.Boolean"));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", Type.GetType("System.String"));
            int RowIndex;

            foreach (DataRow currImportedRow in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked true only after its amount is written
                // without a conversion error.
                currImportedRow["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(iImported);
                iImported++;

                // FindInDataTable returns -1 when no row has this ID. The ID is compared as text
                // taken from the imported row.
                RowIndex = MyDORVOTRO_Tools.FindInDataTable(MyAcceptOperation.InvoiceExpensesItemsView,
                                                    "OA_InvoiceExpensesItemsID",
                                                    currImportedRow["OA_InvoiceExpensesItemsID"].ToString(),0,false);

                if (RowIndex == -1)
                {
                    // Code 51020 gets its text from the database's error list, with the missing ID
                    // appended. For example, it ends " OA_InvoiceExpensesItemsID=77" for ID 77.
                    currImportedRow["OA_ImportErrorCode"] = 51020;
                    currImportedRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorDescription(51020) +
                                                                " OA_InvoiceExpensesItemsID=" + currImportedRow["OA_InvoiceExpensesItemsID"].ToString(); ;
                    // ActiveDatabase.ErrorDataTable is emptied after the description is copied
                    // into the row, so the row itself holds the error.
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                    ImportedSucceded = false;
                }
                else
                {
                    // The value is converted at 8 decimals. MyDORVOTRO_Tools.ErrorDescription is read
                    // right after the conversion to detect a bad number.
                    MyAcceptOperation.InvoiceExpensesItemsView.Rows[RowIndex]["Expense amount"] =
                                                                MyDORVOTRO_Tools.GetDoubleValue(currImportedRow["Expense amount"].ToString(),8);

                    if (MyDORVOTRO_Tools.ErrorDescription == "")
                    {
                        currImportedRow["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        // Code -1 marks a conversion error rather than a database error.
                        // "JaldaDor" is stored as the resource library used to translate the
                        // description.
                        currImportedRow["OA_ImportErrorCode"] = -1;
                        currImportedRow["OA_ImportErrorDescriprion"] = "Expense amount - " + MyDORVOTRO_Tools.ErrorDescription;
                        currImportedRow["OA_ResourceDLL_ForTranslation"] = "JaldaDor";
                        ImportedSucceded = false;
                    }

                }
            }

            // All edited rows in InvoiceExpensesItemsView are marked as unchanged before the grid
            // reloads from that table.
            MyAcceptOperation.InvoiceExpensesItemsView.AcceptChanges();

            MyDORVOTRO_Interface.ProgressFinish();

            dataTreeGridViewInvoiceExpensesItems.RefreshStatistics();
            dataTreeGridViewInvoiceExpensesItems.RefreshGrid();

            return ImportedSucceded;
        }

        /// <summary>
        /// Adds a database error and returns false when the table is empty or when a column named
        /// in the comma-separated ColumnNamesForImport is missing. Checking stops at the first
        /// missing column. For example, with "OA_InvoiceExpensesItemsID,Expense amount" and a file
        /// without "Expense amount", error 51003 names that column and lists both.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable,
        bool InsertImportedRecords)
        {
            if (MyDORVOTRO_Tools.IsDataTableEmpty(ImportedResultsDataTable))
            {
                ActiveDatabase.ErrorAdd(51002, "", "Check import file.", "",
                                ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckImportDataTableColumns", "", 0);
                return false;
            }

            string[] sColumnNamesForImport = ColumnNamesForImport.Split(',');

            for (int i = 0; i < sColumnNamesForImport.Length; i++)
            {
                if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportedResultsDataTable, sColumnNamesForImport[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Column</T> :" + sColumnNamesForImport[i] +
                                                    "\n<T>Following columns have to be in import file:</T> " + ColumnNamesForImport, "",
                                ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckImportDataTableColumns", "", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Forces update-only import, matching ListImportData, which never inserts rows.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_BeforeImport(object sender, BeforeImportArgs e)
        {
            e.InsertImportedRecords = false;
        }

        /// <summary>
        /// Deleting an item row marks the form changed and shows the recalculation notice for
        /// invoice expenses, since the shared expenses were computed with that row.
        /// </summary>
        private void dataTreeGridViewItems_AfterDelete(object sender, AfterDeleteArgs e)
        {
            ShowReflectionWarning(true);

            ShowInvoiceExpensesRecalcMessage();
        }

        /// <summary>
        /// The grid always reloads from the document's InvoiceExpensesItemsView, so changes made
        /// there directly show on the next refresh.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            e.pDatatable = MyAcceptOperation.InvoiceExpensesItemsView;
        }

        private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the digit characters '0' to '9' (codes 48 to 57) are accepted in the document
            // number; control keys such as Backspace pass.
            if (((e.KeyChar < 48) || (e.KeyChar > 57)) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void toolStripButtonSetItemType_Click_1(object sender, EventArgs e)
        {
            buttonSetItemTypes_Click(null, null);
        }

        private void toolStripButtonSetAccount_Click_1(object sender, EventArgs e)
        {
            buttonSetItemAccounts_Click(null, null);
        }

        private void toolStripButtonAddItem_Click_1(object sender, EventArgs e)
        {
            buttonAddNewSupplierItems_Click(null, null);
        }

        /// <summary>
        /// Opens the edit form that matches the current row's ItemType read from OA_Items: 0 opens
        /// items, 1 fixed assets and 2 services. Other types, an ItemID of 0, or no current row
        /// open nothing. On OK, the row's account text is refreshed.
        /// </summary>
        private void toolStripButtonShowItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            // The current row index is used on SourceDataTable, so the grid rows and the table
            // rows must be in the same order.
            int SelRI = dataTreeGridViewItems.CurrentRowIndex;
            if (SelRI >= 0)
            {
                int ItemID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[SelRI]["OA_ItemsID"].ToString());
                if (ItemID != 0)
                {
                    int ItemType = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ItemID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    switch (ItemType)
                    {
                        case 0:
                            FormItemsUpdate myFormItemsUpdate = new FormItemsUpdate(ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                            if (myFormItemsUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRI, ItemID);
                            break;
                        case 1:
                            FormFixedAssetsUpdate myFormFixedAssetsUpdate = new FormFixedAssetsUpdate((int)ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                            if (myFormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRI, ItemID);
                            break;
                        case 2:
                            FormServiceUpdate myFormServiceUpdate = new FormServiceUpdate(ActionTypeENUM.ActionType_Update, ItemID, ActiveDatabase, MyDORVOTRO_Interface, null);
                            if (myFormServiceUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRI, ItemID);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the account number linked to the item through OA_Items.OA_AccountsID and writes
        /// it to the row's "Register parent account" cell. The lookup runs outside any transaction,
        /// since null is passed for both transaction arguments.
        /// </summary>
        private void SetItemProperties(int SelRowIndex, int ItemID)
        {
            string ItemAccount = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID] WHERE [OA_Items].[OA_ItemsID]=" + ItemID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
            dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = ItemAccount;

            dataTreeGridViewItems.Refresh();
        }

        /// <summary>
        /// Rebuilds the grid warning for the newly selected row. The warning is set only when the
        /// row has a supplier unit and an item, and the two units differ. For Unit "kg" and
        /// Supplier item unit "pcs" the text ends "[kg] &lt;&gt; [pcs]". Otherwise the warning is
        /// cleared.
        /// </summary>
        private void dataTreeGridViewItems_SelectionChanged(object sender, EventArgs e)
        {
            if (dataTreeGridViewItems.SourceDataTable == null ||
                dataTreeGridViewItems.CurrentRowIndex == -1)
                return;

            WarningTextGridSelectionChanged = "";
            DataGridViewRow CurrentRow = dataTreeGridViewItems.treeGridView1.Rows[dataTreeGridViewItems.CurrentRowIndex];
            if ((CurrentRow.Cells["Supplier item unit"].Value.ToString() != "") &&
                (CurrentRow.Cells["OA_ItemsID"].Value.ToString() != "") &&
                (CurrentRow.Cells["Unit"].Value.ToString() != CurrentRow.Cells["Supplier item unit"].Value.ToString()))
                    WarningTextGridSelectionChanged =MyVELVETRO_Tools.
                        TranslateString("<T>[Unit] is diffetent of [Supplier item unit]!</T> [" +
                                        CurrentRow.Cells["Unit"].Value.ToString() + "] <> [" +
                                        CurrentRow.Cells["Supplier item unit"].Value.ToString()+"]",
                                        MyDORVOTRO_Interface,"JaldaDor");

            // false is passed here, unlike the data-change handlers, which pass true.
            ShowReflectionWarning(false);
        }

        /// <summary>
        /// Copies a cost centre's address into the receiver-address box when it has one, prefixed
        /// by "City, " if a city name is set. It then switches to tab 1, focuses the cost-centre
        /// control and shows a notice keyed by this form's name plus "-CostCentreAddress".
        /// </summary>
        private void SetCostCentreAddress(int CostCentreID)
        {
            CostCentre TmpCostCenter = new CostCentre();
            TmpCostCenter.GetByID(CostCentreID, ActiveDatabase, true);
            if (TmpCostCenter.Address != "")
            {
                oucComboButtonReceiverAddress.textBox1.Text = (string.IsNullOrWhiteSpace(TmpCostCenter.CityName) ? "" : (TmpCostCenter.CityName + ", ")) +
                                                            TmpCostCenter.Address;
                tabControl1.SelectedIndex = 1;
                oucComboButtonCostCentre.Focus();
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                                    MyVELVETRO_Tools.TranslateString("<T>Receiver address</T> <T>was changed!</T>", LocRM, "", ""), 
                                    "JaldaDor", this.Name+"-CostCentreAddress",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens a non-modal balances window for every account linked to the seller, and does
        /// nothing when no seller is set or the seller has no accounts. Account numbers are joined
        /// with commas, so two accounts "A1" and "A2" give "A1,A2". The user's choice arrives later
        /// in GetAccAccountFromBalances.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (MyAcceptOperation.SellerID != 0)
            {
                DataTable MyDataTable=new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT Account FROM OA_Accounts WHERE OA_DebitorCreditorID = " + MyAcceptOperation.SellerID, MyDataTable, ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

                if (MyDataTable.Rows.Count == 0)
                    return;

                string strAccountNos="";
                foreach (DataRow DR in MyDataTable.Rows)
                {
                    strAccountNos = strAccountNos + (strAccountNos == "" ? "" : ",") + DR[0].ToString();
                }

                DPCCstruct PeriodDates;
                PeriodDates = new DPCCstruct();

                PeriodDates.Date = dateTimePickerTransactionDate.Value;

                MyFormAccountBalances =
                        new FormAccountBalances(OAFormShowModeENUM.Show,
                                                ActiveDatabase,
                                                MyDORVOTRO_Interface,
                                                PeriodDates,
                                                -1,
                                                strAccountNos,
                                                MyAcceptOperation.ID,
                                                false, true, false, "");

                // The handler is attached before Show so a choice made in the window always
                // reaches this form.
                MyFormAccountBalances.GetAccountBalancesID += GetAccAccountFromBalances;
                MyFormAccountBalances.Owner = this;
                MyFormAccountBalances.Show();
            }
        }

        /// <summary>
        /// Uses only the first chosen account and reads its ParentID. If that parent differs from
        /// the document's seller parent account, it switches to tab 3, stores the new parent, marks
        /// the control with AlarmIsReaqired, fills the name label and raises the change warning. A
        /// matching parent changes nothing.
        /// </summary>
        private void GetAccAccountFromBalances(object sender,
                                            GetAccountBalancesIDEventArgs e)
        {
            if (!e.OKClicked)
                return;

            string[] aIds = e.IDValue.Split(',');

            if (aIds.Length == 0)
                return;

            string ParentIDForBalance = MyDORVOTRO_Tools.GetValue("[ParentID]", "[OA_Accounts]",
                                                            "[OA_AccountsID]=" + MyDORVOTRO_Tools.GetIntValue(aIds[0]).ToString(),
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                            ActiveDatabase.CommandTimeout, null, null);

            if (MyAcceptOperation.OA_ParentAccountForSellerID != MyDORVOTRO_Tools.GetIntValue(ParentIDForBalance))
            {
                tabControl1.SelectedIndex = 3;
                tabControl1.Refresh();
                // The ID is stored first, so that ParentAccountForSeller and the name lookup on
                // the next lines read the new account.
                MyAcceptOperation.OA_ParentAccountForSellerID = MyDORVOTRO_Tools.GetIntValue(ParentIDForBalance);
                oucComboButtonParentAccountForSeller.textBox1.Text = MyAcceptOperation.ParentAccountForSeller;
                oucComboButtonParentAccountForSeller.AlarmIsReaqired(true);

                LabelParentAccountForSupplier.Text = MyDORVOTRO_Tools.GetStringValue(
                    MyDORVOTRO_Tools.GetValue("[Name]", "[OA_Accounts]", "[OA_AccountsID]=" + MyAcceptOperation.OA_ParentAccountForSellerID.ToString(), ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

                ShowReflectionWarning(true);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            ShowItemBalance_Form();
        }

        /// <summary>
        /// Shows stock balances for the accounts linked to the current item row. With no such
        /// accounts a notice names the item's code and name instead. The chosen account comes back
        /// through GetItemAccountFromBalances.
        /// </summary>
        private void ShowItemBalance_Form()
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            if (dataTreeGridViewItems.CurrentRowIndex == -1)
                return;

            DataTable MyDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " +
                                                    dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString(),
            MyDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            if (MyDT.Rows.Count == 0)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                        "<T>Item</T> [" + dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString() +
                                                "] " +
                            dataTreeGridViewItems.SourceDataTable.Rows[dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString() + "\n" +
                        "<T>No account could be found in the chart of accounts for selected item!</T>",
                        "JaldaDor",
                        "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                return;
            }

            string iIds = "";
            foreach (DataRow DR in MyDT.Rows)
            {
                iIds = iIds + (iIds == "" ? "" : ",") + DR[0].ToString();
            }

            DPCCstruct PeriodDates;
            PeriodDates = new DPCCstruct();
            // ShowStockValues asks the balances window for stock figures as of the transaction
            // date.
            PeriodDates.ShowStockValues = true;
            PeriodDates.Date = dateTimePickerTransactionDate.Value;

            MyFormAccountBalances =
                    new FormAccountBalances(OAFormShowModeENUM.Show,
                                            ActiveDatabase,
                                            MyDORVOTRO_Interface,
                                            PeriodDates,
                                            -1,
                                            iIds,
                                            MyAcceptOperation.ID,
                                            false, true, false, "");

            MyFormAccountBalances.GetAccountBalancesID += GetItemAccountFromBalances;
            MyFormAccountBalances.Owner = this;
            MyFormAccountBalances.Show();
        }

        /// <summary>
        /// Takes the first chosen account and, if MyAccount.Get finds it, compares its parent
        /// account with the row's OA_AccountsID. Only when they differ are the ID and "Register
        /// parent account" replaced, the dirty flag set and the warning raised.
        /// </summary>
        private void GetItemAccountFromBalances(object sender,
                                            GetAccountBalancesIDEventArgs e)
        {
            if (!e.OKClicked)
                return;

            string[] aIds = e.IDValue.Split(',');

            if (aIds.Length == 0)
                return;

            // The window is non-modal, so CurrentRowIndex is read when OK is clicked, not when the
            // window opened. Changing the selection in between updates the newly selected row, and
            // the index is used directly on MyAcceptOperation.ItemsView.
            if (MyAccount.Get(MyDORVOTRO_Tools.GetIntValue(aIds[0]), ActiveDatabase, true) &&
                MyAccount.AccountParentID != 
                MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString()))   
            {
                MyAcceptOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = MyAccount.AccountParentID;
                MyAcceptOperation.ItemsView.Rows[dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = MyAccount.ParentAccountNumber;
                dataTreeGridViewItems.Refresh();
                _dirtyTracker.IsDirty = true;
                ShowReflectionWarning(true);
            }

        }
    }
}
