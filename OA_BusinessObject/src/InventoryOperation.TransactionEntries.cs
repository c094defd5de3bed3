/*
 * Builds and maintains the rows of an inventory count document and turns them into ledger entries.
 * ChangeQuantity refreshes a row's stock balance and costs from an item-balance query. On some
 * paths it also recomputes the row's excise, amount and VAT through SetVATRateAndVAT. SetItem and
 * CalculateUnitRate resolve an item and its unit conversion measures, and lookup failures are
 * reported through ActiveDatabase.ErrorAdd with a false return. Fill_ItemsDataTable copies the
 * edited ItemsView rows into ItemsDataTable, matched on a caller-supplied key column.
 * CreateTransactionEntries rebuilds BOTransaction's entry list from ItemsView, with one branch per
 * row that has an excess or a shortage, and then hands the list to BOTransaction for balancing and
 * checks.
 */
using System;
using System.Data;

namespace OA_BusinessObject
{
    public partial class InventoryOperation : IDisposable
    {
        /// <summary>
        /// Refreshes a row's stock figures from its item's balance as of the document date. The
        /// query filter MyDPCCstruct is shared object state and is overwritten on each call.
        /// Excise, Amount and VAT are recomputed only when the balance query returns false, or when
        /// ItemChanged is true and a balance row exists; the other paths return early.
        /// </summary>
        private void ChangeQuantity(DataRow CurrentRow, bool ItemChanged)
        {
            MyDPCCstruct.Date = _DocumentDate;
            // The row's own cost centre is used when it is non-zero; otherwise the document's cost
            // centre is used.
            if (MyORIS_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0)
            {
                MyDPCCstruct.CostCentreIDs = CurrentRow["OA_CostCentreID"].ToString();
            }
            else
            {
                MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
            }
            // A single-currency licence filters the balance to the register currency; any other
            // licence passes "0" as the currency filter.
            if (ActiveDatabase.LicenseType == GalmeBex.LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
            }
            else
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }
            MyDPCCstruct.CostUnitIDs = ActiveDatabase.OA_CostUnitID.ToString();
            // Fills AccountDatatable with the balance of this one item; only its first row is read
            // below.
            if (MyItemsBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, "[ViewOA_Items].[OA_ItemsID]=" + MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), "", false, false, false, 0, 0)) // ok, can use it
            {
                if (AccountDatatable.Rows.Count > 0)
                {
                    // Both branches copy the same stock, unit and unit-cost columns. Only a
                    // changed item also takes Prime cost from the balance, and only that branch
                    // goes on to recalculate the money columns at the end.
                    if (ItemChanged)
                    {
                        CurrentRow["Stock balance"] = AccountDatatable.Rows[0]["Stock"];
                        CurrentRow["Balance stock in actual unit"] = AccountDatatable.Rows[0]["Stock"];
                        CurrentRow["Stock balance unit"] = AccountDatatable.Rows[0]["unit"];
                        CurrentRow["OA_StockUnitsIDStockBalance"] = AccountDatatable.Rows[0]["OA_StockUnitsID"];
                        CurrentRow["Unit prime cost"] = AccountDatatable.Rows[0]["Unit cost"];
                        CurrentRow["Prime cost"] = AccountDatatable.Rows[0]["Cost"];
                        CalculateActualStockInBalanceUnit(CurrentRow);
                    }
                    else
                    {
                        CurrentRow["Stock balance"] = AccountDatatable.Rows[0]["Stock"];
                        CurrentRow["Balance stock in actual unit"] = AccountDatatable.Rows[0]["Stock"];
                        CurrentRow["Stock balance unit"] = AccountDatatable.Rows[0]["unit"];
                        CurrentRow["OA_StockUnitsIDStockBalance"] = AccountDatatable.Rows[0]["OA_StockUnitsID"];
                        CurrentRow["Unit prime cost"] = AccountDatatable.Rows[0]["Unit cost"];
                        CalculateActualStockInBalanceUnit(CurrentRow);
                        return;
                    }
                }
                else
                {
                    // No balance row for the item: stock and unit cost are reset to zero, and the
                    // method returns before Excise and Amount are touched.
                    CurrentRow["Stock balance"] = 0;
                    CurrentRow["Balance stock in actual unit"] = 0;
                    CurrentRow["Unit prime cost"] = 0;
                    if (AccountDatatable.Rows.Count > 0)
                    {
                        CurrentRow["Unit prime cost"] = AccountDatatable.Rows[0]["Unit cost"];
                    }
                    CalculateActualStockInBalanceUnit(CurrentRow);
                    return;
                }
            }
            // Excise and Amount are both priced on the shortage quantity and rounded to 2
            // decimals; for example, Shortage 3 and Price 12.50 give Amount 37.50.
            // SetVATRateAndVAT must run after this, because it reads Amount.
            CurrentRow["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString(), 8), 2);
            CurrentRow["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Price"].ToString(), 8), 2);
            SetVATRateAndVAT(CurrentRow);
            CurrentRow["ErrorPointer"] = 0;    // ok
        }

        /// <summary>
        /// Derives the row's VAT rate from the owner's, the item's and the counterparty's VAT
        /// types, then extracts the VAT already contained in Amount.
        /// </summary>
        private void SetVATRateAndVAT(DataRow CurrentRow)
        {
            CurrentRow["VAT"] = 0;
            CurrentRow["VATRate"] = GenerateVATRate(_OwnerVATType, MyORIS_Tools.GetIntValue(CurrentRow["Item VAT type"].ToString()), MyORIS_Tools.GetIntValue(CurrentRow["DebitorCreditorVATType"].ToString()));
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8) != 0)
            {
                // Amount is treated as gross, so dividing it by 1 + 100/rate leaves the VAT part.
                // For example, Amount 120 at rate 20 gives 120 / (1 + 5) = 20. A zero rate skips
                // this branch, which also avoids dividing by zero, and VAT stays 0.
                CurrentRow["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8)), 2);
            }
        }

        /// <summary>
        /// Returns the factor that converts a price from FromCurrencyID into ToCurrencyID as of
        /// DocumentDate; an ID of 0 stands for the register currency. Some branches leave the
        /// result at 0 when a looked-up rate is zero.
        /// </summary>
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            double Result = 0;
            int RegisterCurrenciesID;
            RegisterCurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            if (ToCurrencyID == 0) ToCurrencyID = RegisterCurrenciesID;
            if (FromCurrencyID == 0) FromCurrencyID = RegisterCurrenciesID;
            if (FromCurrencyID == ToCurrencyID)
            {
                Result = 1;
            }
            else if (FromCurrencyID == RegisterCurrenciesID)
            {
                // A fixed document rate replaces the table rate only in the branches that test
                // _IsRateFixed; converting into the register currency always uses the stored rate.
                if (_IsRateFixed == true)
                {
                    if (_Rate != 0) Result = 1 / _Rate; else Result = 1;
                }
                else
                {
                    // The rate is quoted per NumberOfUnits of the foreign currency, so the inverse
                    // is multiplied by that count. For example, a rate of 25 for 100 units
                    // gives 100/25 = 4.
                    double TempValue = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (TempValue != 0) Result = 1 / TempValue;
                    if (MyCurrency.NumberOfUnits != 0) Result = Result * MyCurrency.NumberOfUnits;
                }
            }
            else if (ToCurrencyID == RegisterCurrenciesID)
            {
                // Converting into the register currency divides the quoted rate by its unit count;
                // for example, a rate of 25 per 100 units gives 0.25.
                Result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                if (MyCurrency.NumberOfUnits != 0) Result = Result / MyCurrency.NumberOfUnits;
            }
            else
            {
                // Conversion between two foreign currencies. With a fixed rate, the source
                // currency's stored rate is divided by _Rate and then by NumberOfUnits; if _Rate
                // is 0, the result stays 0.
                if (_IsRateFixed == true)
                {
                    if (_Rate != 0) Result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / _Rate;
                    if (MyCurrency.NumberOfUnits != 0) Result = Result / MyCurrency.NumberOfUnits;
                }
                else
                {
                    // The target rate is reduced to a per-unit figure first, then the source rate
                    // is divided by it and by NumberOfUnits again. The second division uses
                    // whatever NumberOfUnits holds after the FromCurrencyID lookup. Example with
                    // NumberOfUnits 100 at both reads: a target of 25 gives 0.25, a source of 50
                    // gives 50 / 0.25 = 200, and 200 / 100 = 2.
                    double TempValue = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (MyCurrency.NumberOfUnits != 0) TempValue = TempValue / MyCurrency.NumberOfUnits;
                    if (TempValue != 0) Result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / TempValue;
                    if (MyCurrency.NumberOfUnits != 0) Result = Result / MyCurrency.NumberOfUnits;
                }
            }
            return Result;
        }

        /// <summary>
        /// Resolves the typed text to an item ID, by Code when GetByCode is true and otherwise by
        /// InventoryNumber, then passes the ID to SetOA_ItemsID. Empty text clears the row and
        /// counts as success.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow, bool GetByCode)
        {
            ResetingFlag = true;
            if (NewValue == "")
            {
                ClearRowFields(CurrentRow);
                return true;
            }
            string DBResult = "";
            if (GetByCode == true)
            {
                // Single quotes are doubled so the value stays inside the N'' literal of the
                // filter. The value is also trimmed, so surrounding spaces do not affect the
                // match.
                DBResult = MyORIS_Tools.GetValue("[OA_ItemsID]", "[OA_Items]", "[Code]=N'" + NewValue.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
            {
                DBResult = MyORIS_Tools.GetValue("[OA_ItemsID]", "[OA_Items]", "[InventoryNumber]=N'" + NewValue.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            // An empty result means no item matched. Error 51111 names the text and the row
            // position, and the row is left as it was.
            if (DBResult == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(DBResult, CurrentRow);
        }

        private bool CheckOA_ItemsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            return true;
        }

        /// <summary>
        /// Builds the location suffix that is appended to error messages: a line break, the
        /// transaction ID when _ID is non-zero, the managerial entry ID when the row has one, and
        /// the row's 1-based position in its table.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            // IndexOf is zero-based, so the first row is reported as 1. A row that is not in its
            // table's Rows gives -1, which is reported as 0.
            int EntryIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            return "\n" + MyORIS_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ") + " " + (MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + " <T>Entry number</T> [" + EntryIndex.ToString() + "]";
        }

        public int ID
        {
            get
            {
                return _ID;
            }
        }

        public bool DocumentalConfirm
        {
            get
            {
                return _DocumentalConfirm;
            }
        }

        /// <summary>
        /// Synchronises ItemsDataTable with ItemsView, matching rows on the RelTableIdFieldName
        /// column. Table rows with no key, or with a key missing from the view, are deleted first.
        /// Then each view row either updates its matching row or adds a new one. The view's display
        /// column names are mapped to the table's compact names.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow NewRow;
            int i;
            // Walks backwards so that deleting a row does not shift the indexes still to be
            // visited.
            for (i = ItemsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(ItemsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[i].Delete();
                }
                else
                {
                    if (MyORIS_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                    {
                        ItemsDataTable.Rows[i].Delete();
                    }
                }
            }
            // Commits the deletions so the lookups below find only surviving rows, and the indexes
            // they return point straight into Rows.
            ItemsDataTable.AcceptChanges();
            bool NeedCreate = false;
            for (i = 0; i < ItemsView.Rows.Count; i++)
            {
                NeedCreate = false;
                int AccRowIndex = -1;
                // A view row whose key is 0 never matches, so it always produces a new table row;
                // for example, two unsaved view rows add two rows.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    AccRowIndex = MyORIS_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (AccRowIndex == -1)
                {
                    NeedCreate = true;
                }
                if (NeedCreate)
                {
                    NewRow = ItemsDataTable.NewRow();
                }
                else
                {
                    NewRow = ItemsDataTable.Rows[AccRowIndex];
                }
                // Each foreign key follows the same rule: 0 is stored as DBNull, and any other
                // value is copied as it is.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    NewRow["OA_TransactionsID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    NewRow["OA_ItemsID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_DebitorCreditorID"].ToString()) == 0)
                {
                    NewRow["OA_DebitorCreditorID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_DebitorCreditorID"] = ItemsView.Rows[i]["OA_DebitorCreditorID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsIDStockBalance"].ToString()) == 0)
                {
                    NewRow["OA_StockUnitsIDStockBalance"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_StockUnitsIDStockBalance"] = ItemsView.Rows[i]["OA_StockUnitsIDStockBalance"];
                }
                // Quantities and money columns are copied without conversion, and a DBNull in the
                // view stays DBNull.
                NewRow["StockBalance"] = ItemsView.Rows[i]["Stock balance"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsIDActualStockUnit"].ToString()) == 0)
                {
                    NewRow["OA_StockUnitsID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsIDActualStockUnit"];
                }
                NewRow["ActualStockBalance"] = ItemsView.Rows[i]["Actual stock balance"];
                NewRow["BalanceStockInActualUnit"] = ItemsView.Rows[i]["Balance stock in actual unit"];
                NewRow["Excess"] = ItemsView.Rows[i]["Excess"];
                NewRow["Shortage"] = ItemsView.Rows[i]["Shortage"];
                NewRow["Amount"] = ItemsView.Rows[i]["Amount"];
                NewRow["Price"] = ItemsView.Rows[i]["Price"];
                NewRow["Excise"] = ItemsView.Rows[i]["Excise"];
                NewRow["ExciseRate"] = ItemsView.Rows[i]["ExciseRate"];
                NewRow["VAT"] = ItemsView.Rows[i]["VAT"];
                NewRow["VATRate"] = ItemsView.Rows[i]["VATRate"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0)
                {
                    NewRow["OA_EntriesID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_EntriesID"] = ItemsView.Rows[i]["OA_EntriesID"];
                }
                NewRow["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];
                NewRow["UnitPrimeCost"] = ItemsView.Rows[i]["Unit prime cost"];
                NewRow["PrimeCost"] = ItemsView.Rows[i]["Prime cost"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
                {
                    NewRow["OA_AccountsID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
                }
                NewRow["ItemType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString());
                NewRow["ItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                // The sale price is parsed to 8 decimals, and a zero price is stored as DBNull,
                // the same as a missing one.
                if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price"].ToString(), 8) == 0)
                {
                    NewRow["ItemSalePrice"] = DBNull.Value;
                }
                else
                {
                    NewRow["ItemSalePrice"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price"].ToString(), 8);
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["ItemSalePriceOA_CurrenciesID"].ToString()) == 0)
                {
                    NewRow["ItemSalePriceOA_CurrenciesID"] = DBNull.Value;
                }
                else
                {
                    NewRow["ItemSalePriceOA_CurrenciesID"] = ItemsView.Rows[i]["ItemSalePriceOA_CurrenciesID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["ItemSalePriceOA_StockUnitsID"].ToString()) == 0)
                {
                    NewRow["ItemSalePriceOA_StockUnitsID"] = DBNull.Value;
                }
                else
                {
                    NewRow["ItemSalePriceOA_StockUnitsID"] = ItemsView.Rows[i]["ItemSalePriceOA_StockUnitsID"];
                }
                if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price in sale currency and unit"].ToString(), 8) == 0)
                {
                    NewRow["ItemSalePriceInSaleCurrencyAndUnit"] = DBNull.Value;
                }
                else
                {
                    NewRow["ItemSalePriceInSaleCurrencyAndUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Item sale price in sale currency and unit"].ToString(), 8);
                }
                // The register-unit quantity is kept only for items with a double registration
                // unit; otherwise it is cleared, even if the view holds a value.
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()) == true)
                {
                    NewRow["QuantityInRegisterUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8);
                }
                else
                {
                    NewRow["QuantityInRegisterUnit"] = DBNull.Value;
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0)
                {
                    NewRow["OA_CostCentreID"] = DBNull.Value;
                }
                else
                {
                    // Unlike the keys above, the cost centre, expense account and cost unit are
                    // stored as the parsed integer rather than as the view's original value.
                    NewRow["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString()) == 0)
                {
                    NewRow["OA_AccountsIDExpenseAccount"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_AccountsIDExpenseAccount"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString());
                }
                if (ItemsView.Rows[i]["Comment"].Equals(DBNull.Value))
                {
                    NewRow["Comment"] = DBNull.Value;
                }
                else
                {
                    NewRow["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
                {
                    NewRow["OA_CostUnitID"] = DBNull.Value;
                }
                else
                {
                    NewRow["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString());
                }
                // Matched rows were edited in place, so only new rows need adding.
                if (NeedCreate)
                {
                    ItemsDataTable.Rows.Add(NewRow);
                }
            }
            // Marks every row Unchanged, so the table's row states do not record which rows this
            // call added or changed.
            ItemsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Empties BOTransaction's entry list and its comment. AcceptChanges after the deletes
        /// removes the rows outright, so no pending deletions remain. Always returns true.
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
        /// Loads the row's item and reads the conversion measures of its units against the item's
        /// own unit. PrevRate receives the sale unit's measure and NewRate the counted unit's
        /// measure. Each is left as passed in when its unit is the item's own unit or has no
        /// matching entry. Returns false if the item cannot be loaded or the counted unit is not
        /// among the item's units.
        /// </summary>
        private bool CalculateUnitRate(DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            // Set before GetByID so it is in effect for that load.
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (MyItem.GetByID(MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true, 0) == false)
            {
                return false;
            }
            string ActualOA_StockUnitsID = CurrentRow["OA_StockUnitsIDActualStockUnit"].ToString();
            // The counted unit must be listed among the item's related units unless it is the
            // item's own unit. Both failures below report error 51162 with the unit ID.
            if (MyORIS_Tools.GetIntValue(ActualOA_StockUnitsID) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + ActualOA_StockUnitsID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }
                // The unit ID is compared as a quoted string in the Select filter.
                DataRow[] rowset = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + ActualOA_StockUnitsID + "'");
                if (rowset.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + ActualOA_StockUnitsID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }
            }
            if (MyItem.OA_StockUnitsID != MyItem.OA_StockUnitsID_SaleUnit)
            {
                DataRow[] rowset = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
                if (rowset.Length > 0)
                {
                    // If no entry matches, PrevRate keeps the caller's value.
                    PrevRate = MyORIS_Tools.GetDoubleValue(rowset[0]["Measure"].ToString(), 8);
                }
            }
            if (MyORIS_Tools.GetIntValue(ActualOA_StockUnitsID) != MyItem.OA_StockUnitsID)
            {
                DataRow[] rowset = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + ActualOA_StockUnitsID + "'");
                if (rowset.Length > 0)
                {
                    NewRate = MyORIS_Tools.GetDoubleValue(rowset[0]["Measure"].ToString(), 8);
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the inputs and rebuilds BOTransaction's entries from ItemsView. Returns false
        /// only when CheckInputsForTransaction fails.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            if (CheckInputsForTransaction() == false) return false;
            DataTable Temp = new DataTable();
            Temp.Columns.Add("OA_AccountsIDExpenseAccount", typeof(int));
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                // Clear removes all existing rows, so entries from an earlier call are not mixed
                // in.
                BOTransaction.EntriesListView.Clear();
            }
            // This column carries each entry's document-row SequenceNumber, or -1 for the counter
            // entry. It is added once, and later calls find it already present.
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            }
            // Renumbering runs before the loop because the entries copy each row's SequenceNumber.
            ReasignSequenceNumberSequenceNumber();
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                // A row with a non-zero Excess is handled as an excess only, even if Shortage is
                // also set. Rows where both are zero add no entries.
                if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Excess"].ToString(), 8) != 0)
                {
                    AddExcessEntries(ItemsView.Rows[i]);
                }
                else if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Shortage"].ToString(), 8) != 0)
                {
                    AddShortageEntries(ItemsView.Rows[i]);
                }
            }
            // Called once after all rows are added, so it sees the complete entry list.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            return true;
        }

        /// <summary>
        /// Adds a pair of entries for a counted surplus. The first goes to the non-operating profit
        /// account in the register currency, with ManagerialSequenceNumber -1 and Main entry set,
        /// and no amount or quantity is set on it here. The second debits the item's account. Each
        /// row is added before it is filled and is then reached as the last row of the list.
        /// </summary>
        private void AddExcessEntries(DataRow ItemsViewRow)
        {
            DataRow BOEntriesRow;
            BOEntriesRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(BOEntriesRow);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_NonOperatingProfitAccountID;
            // The row's cost centre is used when it is non-zero; otherwise the document's cost
            // centre is used.
            if (MyORIS_Tools.GetIntValue(ItemsViewRow["OA_CostCentreID"].ToString()) != 0)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsViewRow["OA_CostCentreID"].ToString());
            }
            else
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
            }
            // The first entry takes the row's cost unit, while the second takes ActiveDatabase's
            // cost unit.
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsViewRow["OA_CostUnitID"].ToString());
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
            BOEntriesRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(BOEntriesRow);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(ItemsViewRow["SequenceNumber"].ToString());
            // The item's account is resolved under the row's account, for the Item category and
            // this item.
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(ItemsViewRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(ItemsViewRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyORIS_Tools.GetDoubleValue(ItemsViewRow["OA_StockUnitsIDActualStockUnit"].ToString(), 8);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = MyORIS_Tools.GetDoubleValue(ItemsViewRow["Excess"].ToString(), 8);
            // The debit amount is the row's total Prime cost, not a per-unit figure; for example,
            // Excess 2 with Prime cost 40 debits quantity 2 and amount 40.
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = MyORIS_Tools.GetDoubleValue(ItemsViewRow["Prime cost"].ToString(), 8);
            // Debit stock is set only for items with a double registration unit.
            if (MyORIS_Tools.GetBooleanValue(ItemsViewRow["Has a double registration unit"].ToString()) == true)
            {
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit stock"] = MyORIS_Tools.GetDoubleValue(ItemsViewRow["Quantity in register unit"].ToString(), 8);
            }
        }
    }
}
