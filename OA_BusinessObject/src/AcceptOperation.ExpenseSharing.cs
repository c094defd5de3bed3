/*
 * Validates a document whose service line is flagged as an invoice expense, and builds the rows
 * that spread that expense over stock items. Rows in InvoiceExpensesItemsView are filled either
 * from this document's own item lines, matched by sequence number, or from debit entries of
 * another transaction. New rows get negative IDs below the current minimum.
 * CheckInputsForTransaction must pass before CreateTransaction fills BOTransaction, and a failed
 * entry build clears it again. ExpenseCostSharing splits the redistributable expense by amount,
 * quantity or stock, and the last row takes the rounding remainder so the total stays exact.
 */
#region Using directives

using System;
using System.Data;
using GalmeBex;
using System.Data.Common;

#endregion UsingDirectives

namespace OA_BusinessObject
{
	public partial class AcceptOperation : IDisposable
	{
		#region Private methods

		#region For ItemsView

		/// <summary>
		/// Copies one item line of this document into an invoice-expense row. Both transaction IDs
		/// are _ID because the item comes from the same document. OA_EntriesID stays null because
		/// this line has no posted entry. The line's account moves to OA_ParentAccountsID and
		/// OA_AccountsID is set to 0.
		/// </summary>
		private void FillItemInfoForInvoiceByInternalTranaction(DataRow InvoiceExpensesItemsViewRow, DataRow ItemsViewRow, int MinOA_InvoiceExpensesItemsID, double CurrentRate, double CurrentRate2)
		{
			InvoiceExpensesItemsViewRow["OA_InvoiceExpensesItemsID"] = MinOA_InvoiceExpensesItemsID;
			InvoiceExpensesItemsViewRow["OA_TransactionsID"] = _ID;
			InvoiceExpensesItemsViewRow["Related_OA_TransactionsID"] = _ID;
			InvoiceExpensesItemsViewRow["OA_EntriesID"] = System.DBNull.Value;
			InvoiceExpensesItemsViewRow["OA_AccountsID"] = 0;
			InvoiceExpensesItemsViewRow["OA_ParentAccountsID"] = ItemsViewRow["OA_AccountsID"];
			InvoiceExpensesItemsViewRow["OA_StockUnitsID"] = ItemsViewRow["OA_StockUnitsID"];
			InvoiceExpensesItemsViewRow["OA_ItemsID"] = ItemsViewRow["OA_ItemsID"];
			InvoiceExpensesItemsViewRow["ManagerialEntrySequenceNumber"] = ItemsViewRow["SequenceNumber"];
			InvoiceExpensesItemsViewRow["Code"] = ItemsViewRow["Code"];
			InvoiceExpensesItemsViewRow["Item"] = ItemsViewRow["Item"];
			InvoiceExpensesItemsViewRow["Item type"] = ItemsViewRow["Item type"];
			InvoiceExpensesItemsViewRow["Invoice number"] = _TransactionDocumentNumber;
			InvoiceExpensesItemsViewRow["Invoice date"] = _DocumentDate;
			InvoiceExpensesItemsViewRow["Invoice quantity"] = ItemsViewRow["Quantity"];
			InvoiceExpensesItemsViewRow["Invoice unit"] = ItemsViewRow["Unit"];
			InvoiceExpensesItemsViewRow["OA_InvoiceStockUnitsID"] = ItemsViewRow["OA_StockUnitsID"];
			InvoiceExpensesItemsViewRow["Invoice amount"] = ItemsViewRow["Amount"];
			InvoiceExpensesItemsViewRow["OA_InvoiceCurrenciesID"] = _OA_CurrenciesID;
			InvoiceExpensesItemsViewRow["Invoice currency"] = _Currency;
			// Both equivalents are the line amount times the given rate, rounded to 8 decimals.
			// For example, amount 100 at rate 1.95583 gives 195.583.
			InvoiceExpensesItemsViewRow["Invoice equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8) * CurrentRate, 8);
			InvoiceExpensesItemsViewRow["Invoice equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsViewRow["Amount"].ToString(), 8) * CurrentRate2, 8);
			// Stock is the line quantity times the item's register rate for the line's unit. This
			// is the base that the EST_ByStock sharing uses.
			InvoiceExpensesItemsViewRow["Invoice stock"] = MyORIS_Tools.GetDoubleValue(ItemsViewRow["Quantity"].ToString(), 8) * MyItem.StockRegisterRate(MyORIS_Tools.GetIntValue(InvoiceExpensesItemsViewRow["OA_ItemsID"].ToString()), MyORIS_Tools.GetIntValue(InvoiceExpensesItemsViewRow["OA_StockUnitsID"].ToString()), ActiveDatabase, "");
			// "Unit" is the item's own stock unit, read through OA_Items, while "Invoice unit"
			// above keeps the unit written on the document line.
			InvoiceExpensesItemsViewRow["Unit"] = MyORIS_Tools.GetValue("SELECT [Unit] FROM [OA_StockUnits] WHERE [OA_StockUnitsID] IN (SELECT [OA_StockUnitsID] FROM [OA_Items] WHERE [OA_ItemsID]= "
				+ InvoiceExpensesItemsViewRow["OA_ItemsID"].ToString() + " )", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		}

		/// <summary>
		/// Returns true only when ItemsView has at least one row with Item type 2 and "Is invoice
		/// expense" set. Otherwise it logs an information message and returns false, and
		/// AddNewInvoiceExpensesFromTransaction then adds nothing.
		/// </summary>
		private bool CheckIsInvoiceExpense()
		{
			bool Result = true;
			if (ItemsView.Rows.Count == 0)
			{
				Result = false;
			}
			else
			{
				DataRow[] Rows = ItemsView.Select("[Item type]=2 AND [Is invoice expense]=1");
				if (Rows.Length == 0)
				{
					Result = false;
				}
			}
			if (Result==false)
			{
				ActiveDatabase.ErrorAdd(0, "Attention!", "<T>Service record with checked: [Is invoice expense] not found in items list.</T>"
                    , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Information
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckIsInvoiceExpense", "JaldaDor", 0);
			}
			return Result;
		}

		/// <summary>
		///     Method for checking input parameters (ID or properties).
		/// </summary>
		private bool CheckInputsForTransaction()
		{
			// ActionResult collects errors, so every row is checked and all problems are reported
			// before the method returns false. OneErrFound limits message 51156 to one per call.
			bool OneErrFound = false;
			bool ActionResult = false;
            bool FoundVAT_Items = false;
			double SumAmount = 0, SumInvoices = 0, ItemAmountSum = 0;

			// An empty item list fails at once, before any other check.
			if (ItemsView.Rows.Count == 0)
			{
				ActiveDatabase.ErrorAdd(51158, "", TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
				return false;
			}
			for (int i = 0; i < ItemsView.Rows.Count; i++)
			{
				DataRow curRow = ItemsView.Rows[i];

				// A missing item ID is an error only for rows that are not services (type 2).
				if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0 && MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) != 2)
				{
                    if(!OneErrFound)
                    {
                        OneErrFound = true;
                        ActiveDatabase.ErrorAdd(51156, "", TransactionsID_AndEntryIndexMessage(curRow, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        ActionResult = true;
                    }
				}
                else
                {
                    // An account is required for item types below 2, and for services not flagged
                    // as invoice expense. Flagged service rows may have no account because their
                    // amount is redistributed rather than posted to their own account.
                    if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0 &&
                    (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) < 2 ||
                        (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString()) == 2 &&
                            !MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Is invoice expense"].ToString())
                        )
                    ))
                    {
                        ActiveDatabase.ErrorAdd(51163, "", "<T>Item</T> [" + ItemsView.Rows[i]["Code"].ToString() + "]" + ItemsView.Rows[i]["Item"].ToString() + TransactionsID_AndEntryIndexMessage(curRow, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        ActionResult = true;
                    }
                    // Only rows that reach this branch can set FoundVAT_Items, which later decides
                    // whether the paid-VAT account is required.
                    if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["VAT"].ToString(), 8) > 0)
                        FoundVAT_Items = true;
                    // For an item with a double registration unit, a non-zero quantity with a zero
                    // quantity in the register unit is rejected (error 51246).
                    if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()) && MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity"].ToString(), 8) != 0 && MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n<T>Item</T> [" + ItemsView.Rows[i]["Code"].ToString() + "]" + ItemsView.Rows[i]["Item"].ToString() + TransactionsID_AndEntryIndexMessage(curRow, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        ActionResult = true;
                    }
                }

				// Each free-accept row needs the incomes account parameter, so the 51155 message
				// repeats once for every such row.
				if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free accept"].ToString()))
				{
					if (_OA_IncomesAccountForFreeAcceptID < 1)
					{
						ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null, "<T>Incomes account for free accept</T>\n _OA_IncomesAccountForFreeAcceptID =0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
						ActionResult = true;
					}
				}
			}
			// Runs before the early return, so _VAT and _Excise are refreshed even when row errors
			// were found. SumInvoices receives the redistributable expense, the same output
			// ExpenseCostSharing stores in _RedistributableInvoiceExpense.
			CalculateAmountAndExpenceSums(ref ItemAmountSum, ref SumInvoices, ref _VAT, ref _Excise);

			// Row errors stop here, so the seller and parameter-account checks below run only on a
			// clean item list.
			if (ActionResult)
			{
				return false;
			}
			if (_SellerID < 1)
			{
				ActiveDatabase.ErrorAdd(51164, "", TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
				ActionResult = true;
			}
			if (OA_ParentAccountForSellerID < 1)
			{
				ActiveDatabase.ErrorAdd(51165, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
				ActionResult = true;
			}
			// The paid-VAT account matters only when some line carries VAT above 0.
			if (FoundVAT_Items && OA_PayedVATAccountID < 1)
			{
				ActiveDatabase.ErrorAdd(51166, "", CheckPars() + TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
				ActionResult = true;
			}
			// Totals the shared expense and validates every link to an item line. A
			// ManagerialEntrySequenceNumber of 0 means the row is not linked to this document, for
			// example a row taken from another transaction.
			for (int i = 0; i < InvoiceExpensesItemsView.Rows.Count; i++)
			{
				SumAmount += MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Expense amount"].ToString().Trim(), 8);

				int tmpManagerialEntrySequenceNumber = MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["ManagerialEntrySequenceNumber"].ToString());
				if (tmpManagerialEntrySequenceNumber != 0)
				{
					// A quick bound check that needs no search. Sequence number 5 with 3 item
					// lines gives error 51168.
					if (tmpManagerialEntrySequenceNumber > ItemsView.Rows.Count)
					{
						ActiveDatabase.ErrorAdd(51168, "", "[<T>Invoice expenses items</T>] <T>Row number</T>[" + (i + 1) + "]\n<T>Field</T>[ManagerialEntrySequenceNumber]=[" + tmpManagerialEntrySequenceNumber 
							+ "]\n<T>Items list rows count</T> [" + ItemsView.Rows.Count+"]" + TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
						ActionResult = true;
					}
					else
					{
						int Inv_OA_ItemsID = MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ItemsID"].ToString());
						// The sequence number must exist in ItemsView, and that line's item ID
						// must equal the row's item ID (error 51169).
						int R = MyORIS_Tools.FindInDataTable(ItemsView, "SequenceNumber", tmpManagerialEntrySequenceNumber.ToString(), 0, false);
						if (R == -1)
						{
							ActiveDatabase.ErrorAdd(51168, "", "[<T>Invoice expenses items</T>] <T>Row number</T>[" + (i + 1) + "]\n<T>Field</T>[ManagerialEntrySequenceNumber]=[" + tmpManagerialEntrySequenceNumber
								+ "]\n" + TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
							ActionResult = true;
						}
						else
						{
							int Lst_OA_ItemsID = MyORIS_Tools.GetIntValue(ItemsView.Rows[R]["OA_ItemsID"].ToString());
							if (Inv_OA_ItemsID != Lst_OA_ItemsID)
							{
								ActiveDatabase.ErrorAdd(51169, "", "[<T>Invoice expenses items</T>] <T>Row number</T>[" + (i + 1) 
									+ "]\n<T>Item ID in invoice expenses items list</T> [" + Inv_OA_ItemsID.ToString() + "] <T>Item</T>[" + InvoiceExpensesItemsView.Rows[i]["Code"].ToString() + "] " + InvoiceExpensesItemsView.Rows[i]["Item"].ToString()
									+ "\n<T>Item ID in items list</T> [" + Lst_OA_ItemsID.ToString() + "] <T>Item</T>[" + ItemsView.Rows[R]["Code"].ToString() + "] " + ItemsView.Rows[R]["Item"].ToString() 
									+ TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
								ActionResult = true;
							}
						}
					}
				}
			}
			if (ActionResult)
			{
				return false;
			}
			// Both totals are rounded to 8 decimals and must be exactly equal. For example, 100.00
			// against 99.99 fails with 51167. ExpenseCostSharing produces matching totals because
			// its last row absorbs the remainder.
			if (Math.Round(SumInvoices, 8) != Math.Round(SumAmount, 8))
			{
				ActiveDatabase.ErrorAdd(51167, "", "<T>Redistributable invoice expense</T> [" + Math.Round(SumInvoices, 8).ToString()
					+ "]\n<T>Total expense amount in [invoice expenses items] list</T>[" + Math.Round(SumAmount, 8).ToString() + "]" + TransactionsID_AndEntryIndexMessage(null, ""), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
				ActionResult = true;
			}
			if (ActionResult)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		///     Is send as Method name when Check is Error.
		/// </summary>
		private string CheckPars()
		{
			// Prepended to the messages for 51155, 51165 and 51166, which all concern missing
			// system parameter accounts.
			return "<T>Check the system parameters!</T>\n";
		}

		/// <summary>
		///     Clear Transaction Entries.
		/// </summary>
		public bool ClearTransactionEntries()
		{

			// Deletes from the last row to the first, so deleting by index never shifts a row not
			// yet visited. AcceptChanges then commits the deletions, leaving the entry table
			// empty. The comment is cleared too, and the method always returns true.
			for (int r = BOTransaction.EntriesListView.Rows.Count - 1; r >= 0; r--)
			{
				BOTransaction.EntriesListView.Rows[r].Delete();
			}
			BOTransaction.EntriesListView.AcceptChanges();
			BOTransaction.TransactionComment = "";
			return true;
		}

		/// <summary>
		///     Loads transaction values in to properties, values in properties are checked, on base table with transaction entries are
		///     created entries map to edit.
		/// </summary>
		public bool CreateTransaction()
		{
			// Validation comes first, so a failing check leaves BOTransaction untouched.
			if (!CheckInputsForTransaction())
			{
				return false;
			}
			BOTransaction.TransactionDate = _DocumentDate;
			BOTransaction.TransactionComment = DocumentComment;
			// On failure the partly built entries and the comment are cleared. The transaction
			// date set above is kept.
			if (!CreateTransactionEntries())
			{
				ClearTransactionEntries();
				return false;
			}

			return true;
		}

		/// <summary>
		///     Calculates base for expense sharing and then performs the expense sharing.
		///     Is valid for InvoiceExpensesItemsView.Rows.Count>0
		/// </summary>
		public void ExpenseCostSharing()
		{
			// Requires at least one expense row, because the last row receives the remainder.
			double SumBaseForCostSharing = 0;
			// Refreshes _Amount, _RedistributableInvoiceExpense, _VAT and _Excise before sharing,
			// so the split uses current line values.
			CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
			int i;
			// Sums the sharing base over all rows for the chosen type. If ExpenseSharingType
			// matches no case, the base stays 0.
			for (i = 0; i < InvoiceExpensesItemsView.Rows.Count; i++)
			{
				switch (ExpenseSharingType)
				{
					case (int)ExpenseSharingTypeEnum.EST_ByAmount:
						SumBaseForCostSharing += MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice equivalent"].ToString(), 8);
						break;
					case (int)ExpenseSharingTypeEnum.EST_ByQuantity:
						SumBaseForCostSharing += MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice quantity"].ToString(), 8);
						break;
					case (int)ExpenseSharingTypeEnum.EST_ByStock:
						SumBaseForCostSharing += MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice stock"].ToString(), 8);
						break;
				}
			}

			// TmpExpense is what is left to assign. It drops by each rounded share and ends as the
			// last row's amount.
			double TmpExpense = _RedistributableInvoiceExpense;
			for (i = 0; i < InvoiceExpensesItemsView.Rows.Count; i++)
			{
				// Every row except the last gets its proportional share rounded to 2 decimals. For
				// example, an expense of 100 over three equal bases gives 33.33 and 33.33, and the
				// last row gets 33.34. A single row skips straight to the else branch and takes
				// the whole expense.
				if (i < InvoiceExpensesItemsView.Rows.Count - 1)
				{
					// With a zero base, the earlier rows get 0 and the last row receives the whole
					// expense through TmpExpense.
					if(SumBaseForCostSharing==0)
					{
						InvoiceExpensesItemsView.Rows[i]["Expense amount"] = 0;
					}
					else
					{
						switch (ExpenseSharingType)
						{
							case (int)ExpenseSharingTypeEnum.EST_ByAmount:
								InvoiceExpensesItemsView.Rows[i]["Expense amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice equivalent"].ToString(), 8) * _RedistributableInvoiceExpense / SumBaseForCostSharing, 2);
								break;
							case (int)ExpenseSharingTypeEnum.EST_ByQuantity:
								InvoiceExpensesItemsView.Rows[i]["Expense amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice quantity"].ToString(), 8) * _RedistributableInvoiceExpense / SumBaseForCostSharing, 2);
								break;
							case (int)ExpenseSharingTypeEnum.EST_ByStock:
								InvoiceExpensesItemsView.Rows[i]["Expense amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Invoice stock"].ToString(), 8) * _RedistributableInvoiceExpense / SumBaseForCostSharing, 2);
								break;
						}
					}
					TmpExpense -= MyORIS_Tools.GetDoubleValue(InvoiceExpensesItemsView.Rows[i]["Expense amount"].ToString(), 8);
					// Rounding to 8 decimals keeps floating-point noise from subtracting 2-decimal
					// shares out of the remainder written to the last row.
					TmpExpense = Math.Round(TmpExpense, 8);
				}
				else
				{
					InvoiceExpensesItemsView.Rows[i]["Expense amount"] = TmpExpense;
				}
			}
			// Commits the new amounts, so the rows are no longer marked as modified.
			InvoiceExpensesItemsView.AcceptChanges();
		}

		#endregion For ItemsView

		/// <summary>
		/// Handles an entry ID entered in an expense row. It finds that entry's transaction,
		/// returning false with error 51265 when there is none. It then loads the transaction into
		/// MyTransaction and fills the row from the entry if the entry has an item. If the entry is
		/// not found or is rejected by the item filter, it still returns true and leaves the row as
		/// it was. A zero value clears the row.
		/// </summary>
		private bool FillInvoiceInfoByEntriesID(string NewValue, DataRow CurrentRow)
		{
			ResetingFlag = true;
			if (MyORIS_Tools.GetIntValue(NewValue) != 0)
			{
				int tmpOA_TransactionsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionsID", "OA_Entries","[OA_EntriesID]="+MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
				if (tmpOA_TransactionsID == 0)
				{
					ActiveDatabase.ErrorAdd(51265, "", RecordVisualizer() + "[OA_EntriesID]=" + NewValue + "."
						, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
						, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
						"FillInvoiceInfoByManagerialEntrySequenceNumber", "JaldaDor", 0);
					return false;
				}
				// The new row ID is taken before MyTransaction.Get replaces the loaded
				// transaction.
				int MinOA_InvoiceExpensesItemsID = GetInvoiceExpensesMinID();

				if (MyTransaction.Get(tmpOA_TransactionsID, ActiveDatabase, true))
				{
					DataRow[] Rows = MyTransaction.EntriesListView.Select("[OA_EntriesID]=" + NewValue + " AND [OA_ItemsID]>0");
					if (Rows.Length > 0)
					{
						FillItemInfoForInvoiceByExternalTranaction(CurrentRow, Rows[0], tmpOA_TransactionsID, MinOA_InvoiceExpensesItemsID);
					}
				}
				return true;
			}
			else
			{
				ClearInfoForInvoiceByInternalTranaction(CurrentRow, false);
				return true;
			}

		}

		/// <summary>
		/// Handles a sequence number entered in an expense row. It links the row to this document's
		/// item line with that number, using the current rates, which default to 1 if GetRates
		/// leaves them unchanged. An unknown number gives 51168, and a service line (type 2 or
		/// above) gives 51265; both return false. A zero value clears the row and returns true.
		/// </summary>
		private bool FillInvoiceInfoByManagerialEntrySequenceNumber(string NewValue, DataRow CurrentRow)
		{
			ResetingFlag = true;
			if (MyORIS_Tools.GetIntValue(NewValue) != 0)
			{
				double CurrentRate=1, CurrentRate2=1;
				GetRates(ref CurrentRate,ref CurrentRate2);
				
				int Row = MyORIS_Tools.FindInDataTable(ItemsView, "SequenceNumber", NewValue, 0, false);
				if (Row==-1)
				{
					ActiveDatabase.ErrorAdd(51168, "", RecordVisualizer() + "[SequenceNumber]=" + NewValue + "."
						, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
						, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
						"FillInvoiceInfoByManagerialEntrySequenceNumber", "JaldaDor", 0);
					return false;
				}

				if (MyORIS_Tools.GetIntValue(ItemsView.Rows[Row]["Item type"].ToString()) < 2) // item
				{
					int MinOA_InvoiceExpensesItemsID = GetInvoiceExpensesMinID();
					FillItemInfoForInvoiceByInternalTranaction(CurrentRow, ItemsView.Rows[Row], MinOA_InvoiceExpensesItemsID, CurrentRate, CurrentRate2);
				}
				else
				{
					ActiveDatabase.ErrorAdd(51265, "", RecordVisualizer() + "[SequenceNumber]=" + NewValue + "."
						, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
						, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
						"FillInvoiceInfoByManagerialEntrySequenceNumber", "JaldaDor", 0);
					return false;
				}
			}
			else
			{
				ClearInfoForInvoiceByInternalTranaction(CurrentRow, true);
			}
			return true;
		}

		/// <summary>
		/// Returns one less than the smallest row ID, with the starting minimum capped at 0. For
		/// example, IDs 12, -1 and -3 give -4, and an empty list gives -1. New rows therefore never
		/// reuse an ID already in the list.
		/// </summary>
		private int GetInvoiceExpensesMinID()
		{
			int MinOA_InvoiceExpensesItemsID = 0;
			foreach (DataRow dr in InvoiceExpensesItemsView.Rows)
			{
				if (MyORIS_Tools.GetIntValue(dr["OA_InvoiceExpensesItemsID"].ToString()) < MinOA_InvoiceExpensesItemsID)
				{
					MinOA_InvoiceExpensesItemsID = MyORIS_Tools.GetIntValue(dr["OA_InvoiceExpensesItemsID"].ToString());
				}
			}
			MinOA_InvoiceExpensesItemsID--;
			return MinOA_InvoiceExpensesItemsID;
		}
		/// <summary>
		///     Adding data in to invoice expenses list by transaction id (By Transaction ID)
		/// </summary>
		public bool AddNewInvoiceExpensesFromTransaction(int ChoosedTransactionID)
		{
			// The ID is reserved before the gate check. It is decremented only when a row is
			// actually added, so added rows get consecutive IDs such as -1, -2, -3.
			int MinOA_InvoiceExpensesItemsID = GetInvoiceExpensesMinID();
			bool Result = false;
			// Nothing is added unless the item list holds a service line flagged as invoice
			// expense.
			if (!CheckIsInvoiceExpense())
			{
				return Result;
			}
			if (MyTransaction.Get(ChoosedTransactionID, ActiveDatabase, true))
			{
				// Every entry with an item is offered. FillItemInfoForInvoiceByExternalTranaction
				// then drops services and entries without a positive debit quantity.
				DataRow[] Rows = MyTransaction.EntriesListView.Select("[OA_ItemsID]>0");
				if (Rows.Length > 0)
				{
					for (int i = 0; i < Rows.Length; i++)
					{
						if (FillItemInfoForInvoiceByExternalTranaction(null, Rows[i], ChoosedTransactionID, MinOA_InvoiceExpensesItemsID))
						{
							MinOA_InvoiceExpensesItemsID--;
							// Result becomes true if at least one row was added. If the
							// transaction cannot be loaded or yields no rows, the method returns
							// false.
							Result = true;
						}
					}
					InvoiceExpensesItemsView.AcceptChanges();
				}
			}
			return Result;
		}


		/// <summary>
		/// Reads the entry's item from the database; the RIGHT JOIN keeps the item even when it has
		/// no stock unit. It accepts only non-service items (type below 2) with a debit quantity
		/// above 0. With a null target row it creates and appends a new row, otherwise it
		/// overwrites the given row. It returns whether anything was written.
		/// </summary>
		private bool FillItemInfoForInvoiceByExternalTranaction(DataRow InvoiceExpensesItemsViewRow, DataRow EntriesRows, int ChoosedTransactionID, int MinOA_InvoiceExpensesItemsID)
		{
			bool Result = false;
			DataRow ir;
			DataTable TMPDT = new DataTable();
			MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_Items].[Code],[OA_Items].[Name],[OA_Items].[OA_StockUnitsID],[OA_Items].[ItemType],[OA_StockUnits].[Unit] "
				+ "FROM [OA_StockUnits] RIGHT JOIN [OA_Items] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID] "
				+ "WHERE [OA_ItemsID]=" + EntriesRows["OA_ItemsID"].ToString(), TMPDT
				, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			if (TMPDT.Rows.Count > 0 && MyORIS_Tools.GetIntValue(TMPDT.Rows[0]["ItemType"].ToString()) < 2 && MyORIS_Tools.GetDoubleValue(EntriesRows["Debit quantity"].ToString(), 8) > 0)
			{
                if (InvoiceExpensesItemsViewRow==null)
				{
					ir = InvoiceExpensesItemsView.NewRow();
					FillItemFieldsForInvoice(ir, EntriesRows, TMPDT.Rows[0], ChoosedTransactionID, MinOA_InvoiceExpensesItemsID);
					InvoiceExpensesItemsView.Rows.Add(ir);
				}
				else
				{
					FillItemFieldsForInvoice(InvoiceExpensesItemsViewRow, EntriesRows, TMPDT.Rows[0], ChoosedTransactionID, MinOA_InvoiceExpensesItemsID);
				}
				Result = true;
			}
			TMPDT = null;
			return Result;
		}

		/// <summary>
		/// Descriptive fields come from the item row, and amounts come from the entry's debit side.
		/// Invoice number and date are read from MyTransaction, so the related transaction must
		/// already be loaded there.
		/// </summary>
		private void FillItemFieldsForInvoice(DataRow InvoiceExpensesItemsViewRow, DataRow EntriesRows, DataRow TMPDT, int ChoosedTransactionID, int MinOA_InvoiceExpensesItemsID)
		{
			InvoiceExpensesItemsViewRow["Code"] = TMPDT["Code"];
			InvoiceExpensesItemsViewRow["Item"] = TMPDT["Name"];
			InvoiceExpensesItemsViewRow["Item type"] = TMPDT["ItemType"];
			InvoiceExpensesItemsViewRow["Unit"] = TMPDT["Unit"];
			InvoiceExpensesItemsViewRow["OA_StockUnitsID"] = TMPDT["OA_StockUnitsID"];
			InvoiceExpensesItemsViewRow["OA_InvoiceExpensesItemsID"] = MinOA_InvoiceExpensesItemsID;
			InvoiceExpensesItemsViewRow["OA_TransactionsID"] = _ID;
			InvoiceExpensesItemsViewRow["Related_OA_TransactionsID"] = ChoosedTransactionID;
			InvoiceExpensesItemsViewRow["OA_EntriesID"] = EntriesRows["OA_EntriesID"];
			InvoiceExpensesItemsViewRow["OA_AccountsID"] = EntriesRows["OA_AccountsID"];
			InvoiceExpensesItemsViewRow["OA_ItemsID"] = EntriesRows["OA_ItemsID"];
			InvoiceExpensesItemsViewRow["Invoice number"] = MyTransaction.TransactionDocumentNumber;
			InvoiceExpensesItemsViewRow["Invoice date"] = MyTransaction.TransactionDate;
			InvoiceExpensesItemsViewRow["Invoice quantity"] = EntriesRows["Debit quantity"];
			InvoiceExpensesItemsViewRow["Invoice unit"] = EntriesRows["Unit"];
			InvoiceExpensesItemsViewRow["OA_InvoiceStockUnitsID"] = EntriesRows["OA_StockUnitsID"];
			InvoiceExpensesItemsViewRow["OA_InvoiceCurrenciesID"] = EntriesRows["OA_CurrenciesID"];
			InvoiceExpensesItemsViewRow["Invoice currency"] = EntriesRows["Currency"];
			InvoiceExpensesItemsViewRow["Invoice stock"] = EntriesRows["Debit stock"];
			InvoiceExpensesItemsViewRow["Invoice amount"] = EntriesRows["Debit amount"];
			InvoiceExpensesItemsViewRow["Invoice equivalent"] = EntriesRows["Debit equivalent"];
			InvoiceExpensesItemsViewRow["Invoice equivalent2"] = EntriesRows["Debit equivalent2"];
			InvoiceExpensesItemsViewRow["OA_CostCentreID"] = EntriesRows["OA_CostCentreID"];
			InvoiceExpensesItemsViewRow["Cost centre"] = EntriesRows["Cost centre"];
		}

		/// <summary>
		///     Return DataTable with last document data where can be found items with same itemcode and a same supplier.
		/// </summary>
		public DataTable GetDataTableBySupplierIDAndItemCode(int SupplierID, string SupplierItemCode, DataBase pActiveDatabase)
		{
			// Finds the most recent line of another document from the same supplier with the same
			// supplier item code, ordered by transaction date and then ID, newest first. The
			// current transaction is excluded, and single quotes in the code are doubled before it
			// is placed in the SQL. The result is also kept in SellerItemDT.
			SellerItemDT = new DataTable();
			string SQL = "SELECT TOP(1) " +
			"[OA_ManagerialEntries].[OA_ItemsID],[OA_ManagerialEntries].[OA_StockUnitsID],[OA_ManagerialEntries].[Item] AS [Seller item]" +
			",[OA_ManagerialEntries].[Unit] AS [Seller unit],[OA_ManagerialEntries].[Amount],[OA_ManagerialEntries].[Price]" +
			",[OA_ManagerialEntries].[Excise],[OA_ManagerialEntries].[ExciseRate],[OA_ManagerialEntries].[Quantity],[OA_ManagerialEntries].[VAT]" +
			",[OA_ManagerialEntries].[VATRate],[OA_ManagerialEntries].[FreeSupply] AS [Free supply],[OA_ManagerialEntries].[SupplierItemVATType]," +
			"[OA_Items].[Code] AS [Item code],[OA_Items].[Name] AS [Item name],[OA_Items].[ItemType] AS [Item type],[OA_Items].[VATType] AS [VAT type],[OA_StockUnits].[Unit] AS [Stock unit]," +
			"[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account]" +
			"FROM [OA_Transactions] RIGHT JOIN" +
			" ([OA_Accounts] RIGHT JOIN" +
			"  ([OA_Items] RIGHT JOIN" +
			"   ([OA_StockUnits] RIGHT JOIN  [OA_ManagerialEntries] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ManagerialEntries].[OA_StockUnitsID])" +
			"  ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID])" +
			" ON [OA_Accounts].[OA_AccountsID]=[OA_Items].[OA_AccountsID])" +
			"ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]" +
			"WHERE [OA_ManagerialEntries].[OA_TransactionsID]<>" + ID.ToString() +
			"AND [OA_ManagerialEntries].[ItemCode]=N'" + SupplierItemCode.Replace("'", "''") + "' AND [OA_Transactions].[SupplierID]=" + SupplierID.ToString()
			+ " ORDER BY [OA_Transactions].[TransactionDate] DESC,[OA_Transactions].[OA_TransactionsID] DESC";
			MyORIS_Tools.FillDataTableFromDatabase(SQL, SellerItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
			if (SellerItemDT.Rows.Count != 0)
			{
				// A match not linked to an item is discarded, so the caller gets an empty table,
				// the same as when nothing matches.
				if (Object.Equals(SellerItemDT.Rows[0]["OA_ItemsID"], DBNull.Value))
				{
					SellerItemDT.Clear();
				}
			}
			return SellerItemDT;
		}

		/// <summary>
		/// Gets the currency rate at the document date and converts it to a rate per single unit
		/// when NumberOfUnits is non-zero. For example, 1.5 per 100 units becomes 0.015.
		/// </summary>
		private void GetCurrencyRate(string NewValue)
		{
			Currency tmpCurrency = new Currency();
			double tmpRate = tmpCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
			if (tmpCurrency.NumberOfUnits != 0)
			{
				tmpRate = tmpRate / tmpCurrency.NumberOfUnits;
			}
			Rate = tmpRate;
		}

		/// <summary>
		///     Resets prices(and discounts) of invoice items (Automatically call me when _OA_SalePriceTypesID is changed) Event call cancelos.
		/// </summary>
		public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
		{
			// The cancellable before-event is raised only when a handler is attached and the item
			// list is not empty. If a handler sets Cancel, the method returns before recording the
			// reason or raising totals.
			if (BeforeAcceptResetPricesEvent!=null && ItemsView.Rows.Count != 0)
			{
				BeforeAcceptResetPricesEventArgs AcceptResetPricesEventArgs;
				bool Cancel=false;
				AcceptResetPricesEventArgs = new BeforeAcceptResetPricesEventArgs(Cancel, pSalePriceChangingReason);
				OnBeforeAcceptResetPrices(AcceptResetPricesEventArgs);
				if (AcceptResetPricesEventArgs.Cancel)
				{
					return;
				}
			}
            SalePriceChangingLastReason = pSalePriceChangingReason; 
			foreach (DataRow dr in ItemsView.Rows)
			{
				// For each row with a positive excise rate and a non-zero stock unit, the stock
				// unit ID read from the row is written back to the same column.
				if (MyORIS_Tools.GetDoubleValue(dr["ExciseRate"].ToString(), 8) > 0)
				{
					int tmpOA_StockUnitsID = MyORIS_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString());
					if (tmpOA_StockUnitsID != 0)
					{
						dr["OA_StockUnitsID"] = tmpOA_StockUnitsID;
					}
				}
			}

			// Totals are raised whenever the reset is not cancelled, including when the item list
			// is empty.
			RiseTotalsEvent();
		}

		#endregion Private methods
	}
}
