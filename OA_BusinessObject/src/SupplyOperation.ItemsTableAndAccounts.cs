/*
 * Keeps a supply operation's item rows and its posting groupings in step. Fill_ItemsDataTable
 * first prunes ItemsDataTable rows whose link id is zero or no longer found in ItemsView. It then
 * copies every ItemsView row into a matching or new ItemsDataTable row, storing zero ids, empty
 * strings and zero prices as DBNull. CalculateUnitRate loads the row's item into the shared MyItem
 * and reads unit measures for the sale unit and the row's unit. FillIncomeAccs and
 * FillFreeSupplyAccs add amounts into caller-owned tables keyed by account, cost centre and cost
 * unit, while PrevExpenceAccountIsDiff keeps the last grouping in the caller's ref variables so a
 * change can be detected.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;
using System.IO;
using OA_BusinessObject;

namespace OA_BusinessObject
{
    public partial class SupplyOperation : IDisposable
    {
        /// <summary>
        /// RelTableIdFieldName names the column that links rows in both tables, and rows are
        /// matched only on its value. For example, if ItemsDataTable holds ids 7 and 9 and
        /// ItemsView holds 9 and a new row with id 0, then 7 is deleted, 9 is updated in place and
        /// a new row is appended.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {

        // Сначала убирем строки которые были из Алгола, если был маркер провести, но при этом например уменьшили число в ItemsList,
        // тогда из Алгола, так как в ней были опеределены ID записей для последующего проведения, которых удалены из ItemsList,
        // то с таким id записей Алгол не провел данные.
        for (int i = ItemsDataTable.Rows.Count - 1; i >= 0; i--)
        {
            // The loop runs backwards so that deleting a row cannot shift the index of rows still
            // to be visited. Rows with a zero or unparsable link id are always dropped, because
            // they cannot be matched in the second pass.
            if (MyORIS_Tools.GetIntValue(ItemsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
            {
                ItemsDataTable.Rows[i].Delete();
            }
            else
            {
                // A result of -1 from FindInDataTable is treated as "not found", so the row has
                // been removed from ItemsView and is deleted here as well.
                if (MyORIS_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    ItemsDataTable.Rows[i].Delete();
                }
            }
        }
        // Committing here physically removes the rows marked as deleted. Without it the lookups
        // below would meet rows in the Deleted state, and reading fields from such rows throws.
        ItemsDataTable.AcceptChanges();

        // потом заполняем и обновляем
        DataRow CurrentRow;
        bool ItemFound;
        for (int i = 0; i < ItemsView.Rows.Count; i++)
        {
            ItemFound = false;
            int j = -1;
            // Only a positive link id is searched for. A zero id leaves j at -1 and forces a new
            // row.
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
            {
                j = MyORIS_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
            }
            // Despite its name, ItemFound is true when no existing row matched, which means a new
            // row must be created.
            if (j == -1) ItemFound = true;
            if (ItemFound)
            {
                CurrentRow = ItemsDataTable.NewRow();
            }
            else
            {
                CurrentRow = ItemsDataTable.Rows[j];
            }
            // Each id column follows the same rule: zero or unparsable becomes DBNull, and
            // otherwise the raw ItemsView value is copied.
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
            {
                CurrentRow["OA_TransactionsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
            {
                CurrentRow["OA_ItemsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
            {
                CurrentRow["OA_StockUnitsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsID"];
            }
            // These numeric values are copied as they are, with no conversion and no null
            // substitution.
            CurrentRow["Amount"] = ItemsView.Rows[i]["Amount"];
            CurrentRow["Price"] = ItemsView.Rows[i]["Price"];
            CurrentRow["Excise"] = ItemsView.Rows[i]["Excise"];
            CurrentRow["ExciseRate"] = ItemsView.Rows[i]["ExciseRate"];
            CurrentRow["Quantity"] = ItemsView.Rows[i]["Quantity"];
            CurrentRow["VAT"] = ItemsView.Rows[i]["VAT"];
            CurrentRow["VATRate"] = ItemsView.Rows[i]["VATRate"];
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0)
            {
                CurrentRow["OA_EntriesID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_EntriesID"] = ItemsView.Rows[i]["OA_EntriesID"];
            }

            CurrentRow["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];
            // A DBNull source also gives "" from ToString, so both an empty and a missing code end
            // up as DBNull.
            if (ItemsView.Rows[i]["RS item code"].ToString() == "")
            {
                CurrentRow["ItemCode"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["ItemCode"] = ItemsView.Rows[i]["RS item code"];
            }
            if (ItemsView.Rows[i]["RS item name"].ToString() == "")
            {
                CurrentRow["Item"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["Item"] = ItemsView.Rows[i]["RS item name"];
            }
            if (ItemsView.Rows[i]["RS item unit"].ToString() == "")
            {
                CurrentRow["Unit"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["Unit"] = ItemsView.Rows[i]["RS item unit"];
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
            {
                CurrentRow["OA_AccountsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
            }
            // The type columns are always stored as parsed integers, so zero is kept rather than
            // turned into DBNull.
            CurrentRow["ItemType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString());
            CurrentRow["ItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
            CurrentRow["RSItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["RS item VAT type"].ToString());
            // FreeSupply ends up either true or DBNull; false is never stored.
            if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free supply"].ToString()) == false)
            {
                CurrentRow["FreeSupply"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["FreeSupply"] = MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free supply"].ToString());
            }
            // A sale price that parses to zero is stored as DBNull. A nonzero price is stored as
            // the parsed double rather than the raw cell.
            if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price"].ToString(), 8) == 0)
            {
                CurrentRow["ItemSalePrice"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["ItemSalePrice"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price"].ToString(), 8);
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["ItemSalePriceOA_CurrenciesID"].ToString()) == 0)
            {
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = ItemsView.Rows[i]["ItemSalePriceOA_CurrenciesID"];
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["ItemSalePriceOA_StockUnitsID"].ToString()) == 0)
            {
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = ItemsView.Rows[i]["ItemSalePriceOA_StockUnitsID"];
            }
            if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price in sale currency and unit"].ToString(), 8) == 0)
            {
                CurrentRow["ItemSalePriceInSaleCurrencyAndUnit"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["ItemSalePriceInSaleCurrencyAndUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price in sale currency and unit"].ToString(), 8);
            }
            // QuantityInRegisterUnit is filled only for items flagged with a double registration
            // unit. For all other items it is DBNull, even if ItemsView holds a quantity.
            if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()) == true)
            {
                CurrentRow["QuantityInRegisterUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8);
            }
            else
            {
                CurrentRow["QuantityInRegisterUnit"] = System.DBNull.Value;
            }
            // 15.05.2014
            // ExpencesAccounting
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0)
            {
                CurrentRow["OA_CostCentreID"] = System.DBNull.Value;
            }
            else
            {
                // Unlike the earlier id columns, the cost centre and expense account are stored as
                // parsed integers.
                CurrentRow["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
            }

            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString()) == 0)
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString());
            }
            // A blank comment becomes DBNull; any other text is stored as its string form.
            if (MyORIS_Tools.GetStringValue(ItemsView.Rows[i]["Comment"].ToString()) == "")
            {
                CurrentRow["Comment"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
            }
            if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
            {
                CurrentRow["OA_CostUnitID"] = System.DBNull.Value;
            }
            else
            {
                CurrentRow["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString());
            }

            // New rows are attached only after all their fields are set. Matched rows have already
            // been edited in place.
            if (ItemFound)
            {
                ItemsDataTable.Rows.Add(CurrentRow);
            }

        }
        // After this, every row is Unchanged, so row states no longer show what this method added
        // or modified.
        ItemsDataTable.AcceptChanges();
        }

		/// <summary>
		/// Empties the transaction's entry rows and blanks its comment, and always reports true.
		/// Deleting backwards and then committing leaves EntriesListView with no rows.
		/// </summary>
		public bool ClearTransactionEntries()
		{
		for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
		{
		BOTransaction.EntriesListView.Rows[i].Delete();
		}
        BOTransaction.EntriesListView.AcceptChanges();
        BOTransaction.TransactionComment = "";
        return true;
		}

		/// <summary>
		/// Returns false, leaving the rates untouched, when the item cannot be loaded. It also
		/// returns false when the row's unit differs from the item's base unit and no unit row
		/// exists for it; in that case error 51162 is logged. PrevRate and NewRate are written only
		/// when a matching unit row exists, so otherwise the caller's values survive. Example: base
		/// unit 1, sale unit 3, row unit 5 gives PrevRate = Measure of unit 3 and NewRate = Measure
		/// of unit 5. With row unit 1, NewRate keeps the caller's value.
		/// </summary>
		bool CalculateUnitRate(DataRow CurrentRow, ref double PrevRate, ref double NewRate)
		{
			DataRow[] dataRow;
			// This flag is set before GetByID so that it is in effect for this load of MyItem.
			MyItem.SaleUnitIfIsNullGetUnit = true;
			if (!MyItem.GetByID(MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true, 0))
			{
			return false;
			}
			string newMeasureID = CurrentRow["OA_StockUnitsID"].ToString();
			if (MyORIS_Tools.GetIntValue(newMeasureID) != MyItem.OA_StockUnitsID)
			{
				// An item with no unit rows cannot convert to any other unit, so the row is
				// rejected.
				if (MyItem.ItemUnitsView.Rows.Count == 0)
				{
                    ActiveDatabase.ErrorAdd(51162, "", "[" + newMeasureID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
				return false;
				}
                // newMeasureID is the raw cell text and is inserted quoted into the filter.
                dataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + newMeasureID + "'");
				if (dataRow.Length == 0)
				{
                    ActiveDatabase.ErrorAdd(51162, "", "[" + newMeasureID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
					return false;
				}
			}
			// PrevRate is looked up only when the item's sale unit differs from its base unit.
			if (MyItem.OA_StockUnitsID != MyItem.OA_StockUnitsID_SaleUnit)
			{
				dataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
				if (dataRow.Length!= 0)
				{
				PrevRate = MyORIS_Tools.GetDoubleValue(dataRow[0]["Measure"].ToString(), 8);
				}
			}
			if (MyORIS_Tools.GetIntValue(newMeasureID) != MyItem.OA_StockUnitsID)
			{
				// This lookup repeats the one made above. The earlier check has already returned
				// false if it finds nothing, so a row is found here.
				dataRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + newMeasureID + "'");
				if (dataRow.Length!= 0)
				{
				NewRate = MyORIS_Tools.GetDoubleValue(dataRow[0]["Measure"].ToString(), 8);
				}
			}
			return true;
		}


        // 19.07.2014 While correspond statistic accounts by C# code in OnSaveDocument.cs. Prev for zero in Algol
        private void FillIncomeAccs(DataTable IncomeAccs, double ItemIncomes, double VATAmount, int ItemVatType, int pOA_CostCentreID, int pOA_CostUnitID)
        {
            // ByDefault
            int OA_CostCentreID_Local = pOA_CostCentreID;
            // Zero cost centre or cost unit arguments fall back to the operation's OA_CostCentreID
            // and the database's OA_CostUnitID, so the grouping key never carries a zero for these
            // two.
            if (OA_CostCentreID_Local == 0) OA_CostCentreID_Local = OA_CostCentreID;
            int OA_CostUnitID_Local = pOA_CostUnitID;
            if (OA_CostUnitID_Local == 0) OA_CostUnitID_Local = ActiveDatabase.OA_CostUnitID;

            int SelectedAccountID = 0;
            // Any item with a nonzero VAT amount goes to the supply incomes account, whatever the
            // VAT types are.
            if (VATAmount != 0)
            {
                SelectedAccountID = _OA_IncomesAccountForSupplyID;

            }
            else
            {
                // With OwnerVATType 0, the counterparty's VAT type decides first and the item's
                // VAT type decides only when that is neither zero rate nor untaxed. Any other
                // OwnerVATType sends everything to the supply account. If no case matches,
                // SelectedAccountID stays 0 and the amount is still accumulated under account 0.
                switch (OwnerVATType)
                {
                    case 0:
                        // если ДДС включен                           // 19.07.2014 SelectedTaxCode_VatTypeNo => ItemVatType           
                        switch (DebitorCreditorVATType)
                        {
                            case (int)VATTypeENUM.ZeroRate: //DebitorCreditorVATType = 1          - без ДДС
                                SelectedAccountID = _OA_IncomesAccountForZeroVATID;

                                break;
                            case (int)VATTypeENUM.Untaxed:
                                SelectedAccountID = _OA_IncomesAccountForUntaxedID;

                                break;
                            default:
                                // VATType = 0= не определено - ничего не делаем

                                // taxCodeDT is DataSet             SelectedTaxCode_VatTypeNo - in service table TaxGroups
                                switch (ItemVatType)
                                {
                                    case (int)VATTypeItemENUM.Standard:
                                        SelectedAccountID = _OA_IncomesAccountForSupplyID;

                                        break;
                                    case (int)VATTypeItemENUM.ZeroRate:
                                        SelectedAccountID = _OA_IncomesAccountForZeroVATID;

                                        break;
                                    case (int)VATTypeItemENUM.Untaxed:
                                        SelectedAccountID = _OA_IncomesAccountForUntaxedID;

                                        break;
                                    default:
                                        // to nothing                                    
                                        break;
                                }
                                break;
                        }
                        break;
                    default: // 19.07.2014 VatTypeENUM.ZeroVAT - код не тот  VATType = 1   if ДДС выключен
                        
                        SelectedAccountID = _OA_IncomesAccountForSupplyID;
                        // 08.11.2013 иначе - 300 Приходы Без НДС
                        break;
                }
            }
            // Amounts are summed per account, cost centre and cost unit. For example, two calls
            // for account 5, centre 2, unit 1 with incomes 100 and 50 leave one row with
            // IncomeValue 150.
            DataRow[] FindRow = IncomeAccs.Select("[OA_AccountsID]=" + SelectedAccountID + " AND [OA_CostCentreID]=" + OA_CostCentreID_Local + " AND [OA_CostUnitID]=" + OA_CostUnitID_Local);
            if (FindRow.Length == 0)
            {
                DataRow newrow = IncomeAccs.NewRow();
                newrow["OA_AccountsID"] = SelectedAccountID;
                newrow["OA_CostCentreID"] = OA_CostCentreID_Local;
                newrow["OA_CostUnitID"] = OA_CostUnitID_Local;
                newrow["IncomeValue"] = ItemIncomes;
                IncomeAccs.Rows.Add(newrow);
            }
            else
            {
                FindRow[0]["IncomeValue"] = MyORIS_Tools.GetDoubleValue(FindRow[0]["IncomeValue"].ToString(), 8) + ItemIncomes;
            }
        }

        /// <summary>
        /// Works like FillIncomeAccs but groups only by cost centre and cost unit, summing
        /// FreeValue, with the same zero-to-default fallback.
        /// </summary>
        private void FillFreeSupplyAccs(DataTable FreeSupplyAccs, double IncomesFreeSupply, int pOA_CostCentreID, int pOA_CostUnitID)
        {
            // ByDefault
            int OA_CostCentreID_Local = pOA_CostCentreID;
            if (OA_CostCentreID_Local == 0) OA_CostCentreID_Local = OA_CostCentreID;
            int OA_CostUnitID_Local = pOA_CostUnitID;
            if (OA_CostUnitID_Local == 0) OA_CostUnitID_Local = ActiveDatabase.OA_CostUnitID;

            // The first call for a centre and unit pair adds a row; later calls add to its
            // FreeValue.
            DataRow[] FindRow = FreeSupplyAccs.Select("[OA_CostCentreID]=" + OA_CostCentreID_Local + " AND [OA_CostUnitID]=" + OA_CostUnitID_Local);
            if (FindRow.Length == 0)
            {
                DataRow newrow = FreeSupplyAccs.NewRow();
                newrow["OA_CostCentreID"] = OA_CostCentreID_Local;
                newrow["OA_CostUnitID"] = OA_CostUnitID_Local;
                newrow["FreeValue"] = IncomesFreeSupply;
                FreeSupplyAccs.Rows.Add(newrow);
            }
            else
            {
                FindRow[0]["FreeValue"] = MyORIS_Tools.GetDoubleValue(FindRow[0]["FreeValue"].ToString(), 8) + IncomesFreeSupply;
            }
        }

        // 13.05.2014 for compare
        private bool PrevExpenceAccountIsDiff(int pOA_ExpenseForWriteOffAccountsID, int pOA_CostCentreID, int pOA_CostUnitID,
            ref int SavedOA_ExpenseForWriteOffAccountsID, ref int SavedOA_CostCentreID, ref int SavedOA_CostUnitID)

        {
            // ByDefault
            int OA_ExpenseForWriteOffAccountsID_Local = pOA_ExpenseForWriteOffAccountsID;
            // A zero expense account falls back to the operation's
            // OA_ExpenseForWriteOffAccountsID, just as centre and unit fall back to their
            // defaults.
            if (OA_ExpenseForWriteOffAccountsID_Local == 0) OA_ExpenseForWriteOffAccountsID_Local = OA_ExpenseForWriteOffAccountsID;
            int OA_CostCentreID_Local = pOA_CostCentreID;
            if (OA_CostCentreID_Local == 0) OA_CostCentreID_Local = OA_CostCentreID;
            int OA_CostUnitID_Local = pOA_CostUnitID;
            if (OA_CostUnitID_Local == 0) OA_CostUnitID_Local = ActiveDatabase.OA_CostUnitID;

            // The resolved values are compared with the ones saved by the caller. On any
            // difference the saved values are overwritten and true is returned, so the next call
            // compares against the new group. Example: saved (10,2,1) and a call with (0,2,1)
            // while the default account is 10 returns false and leaves the saved values unchanged.
            if ((OA_ExpenseForWriteOffAccountsID_Local != SavedOA_ExpenseForWriteOffAccountsID) ||
                (SavedOA_CostCentreID != OA_CostCentreID_Local) ||
                (SavedOA_CostUnitID != OA_CostUnitID_Local))
            {
                SavedOA_ExpenseForWriteOffAccountsID = OA_ExpenseForWriteOffAccountsID_Local;
                SavedOA_CostCentreID = OA_CostCentreID_Local;
                SavedOA_CostUnitID = OA_CostUnitID_Local;
                return true;
            }
            else
            {
                return false;
            }


        }
    }
}
