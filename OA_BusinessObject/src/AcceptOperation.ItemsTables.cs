/*
 * Edits stock units on item rows and recomputes their conversion rates and excise. It also copies
 * the edited item and invoice-expense views into their data tables, writes fixed-asset records,
 * and sums free-supply values. SetUnit works from a unit name and SetOA_StockUnitsID from a unit
 * ID; each resolves the other half of the pair, then calls RealSetStockUnit. RealSetStockUnit
 * loads the item into the shared MyItem and returns the old and new unit factors through ref
 * parameters. The two Fill_*DataTable methods share one pattern: drop table rows whose key is zero
 * or missing from the view, update or append rows from the view, then AcceptChanges. Excise and
 * asset amounts depend on the shared _Rate, which is treated as 1 when it is 0 in asset amounts,
 * and excise is not recomputed when it is 0.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class AcceptOperation: IDisposable
    {
#region Private Section
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            // Both rates start at 1, so every early return below reports no unit conversion to the
            // caller.
            PrevRate = 1;
            NewRate = 1;

            // when Documental Confirm is checked and then new item unit is entered
            ResetingFlag = true;

            int ItemID = MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());

            // An empty unit, or a row with no item yet, is accepted as it is: the method returns
            // true, changes nothing in the row and leaves both rates at 1.
            if (NewValue == "")
            {
                return true;
            }

            if (ItemID == 0)
            {
                return true;
            }

            string sID = "";

            // The unit name is looked up to get its ID. Single quotes are doubled so that a name
            // containing ' stays inside the N'...' string literal of the filter.
            sID = MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // An unknown unit logs error 51159, with the transaction and entry position appended,
            // and returns false without touching the row.
            if (sID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            // The old ID and unit are captured before RealSetStockUnit runs, because that call can
            // overwrite both columns.
            int OldOA_StockUnitsID = MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
            object OldUnit = CurrentRow["Unit"];

            if (RealSetStockUnit(ItemID, sID, CurrentRow, ref PrevRate, ref NewRate))
            {
                // RealSetStockUnit has already written Unit from the ID, so only the ID column is
                // left to store here.
                CurrentRow["OA_StockUnitsID"] = sID;
                return true;
            }
            else
            {
                // Both the ID and Unit are restored, since RealSetStockUnit may already have
                // overwritten them with the sale unit.
                CurrentRow["OA_StockUnitsID"] = OldOA_StockUnitsID;
                CurrentRow["Unit"] = OldUnit;
                return false;
            }
        }

        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            // Rates default to 1 for the same reason as in SetUnit. Here the item check comes
            // before the empty-value check, but either case returns true.
            PrevRate = 1;
            NewRate = 1;

            // when Documental Confirm is checked and then new item unit is entered
            ResetingFlag = true;

            int OA_ItemsID = 0;

            OA_ItemsID = MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());

            if (OA_ItemsID == 0)
            {
                return true;
            }

            if (NewValue == "")
            {
                return true;
            }

            string Unit = "";

            // The unit name is fetched for the given ID, with NewValue parsed as an integer before
            // it goes into the filter.
            Unit = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Unit is written before the call below. Unlike SetUnit, a false result leaves this
            // value, or the sale unit forced by RealSetStockUnit, in the row.
            CurrentRow["Unit"] = Unit;

            return RealSetStockUnit(OA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            // The item is loaded into the shared MyItem, which every later line reads. A failed
            // load returns false with the rates unchanged.
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase))
            {
                return false;
            }

            // For an item with a double registration unit, the row is forced back to the item's
            // sale unit and false is returned. SetUnit then restores the previous values, while
            // SetOA_StockUnitsID keeps the sale unit.
            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            else
            {
                int iNewValue = 0;

                iNewValue = MyORIS_Tools.GetIntValue(NewValue);

                int OA_StockUnitsID_StockPrimaryUnit = MyItem.OA_StockUnitsID;

                // PrevRate is read from the row's current unit, so OA_StockUnitsID must still hold
                // the unit the quantity was entered in when this runs; SetUnit writes the new ID
                // only after this returns.
                if (MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
                {
                    // ItemUnitsView holds one row per alternative unit, with Measure as its
                    // factor. Only the first match is used, and with no match the rate stays 1.
                    // Example: the old unit is a box with Measure 12, so PrevRate is 12.
                    DataRow[] DataRow4_1_3 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");

                    if (DataRow4_1_3.Length != 0)
                    {
                        PrevRate = MyORIS_Tools.GetDoubleValue(DataRow4_1_3[0]["Measure"].ToString());
                    }
                }

                if (MyORIS_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
                {
                    // The same lookup is done for the new unit. Choosing the item's primary unit
                    // skips it, which gives NewRate 1; so box to primary yields PrevRate 12 and
                    // NewRate 1.
                    DataRow[] DataRow4_1_3 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");

                    if (DataRow4_1_3.Length != 0)
                    {
                        NewRate = MyORIS_Tools.GetDoubleValue(DataRow4_1_3[0]["Measure"].ToString());
                    }
                }
            }

            // Unit is re-read from the database by ID, which overrides any name written earlier,
            // including the one set by SetOA_StockUnitsID.
            CurrentRow["Unit"] = MyORIS_Tools.GetValue("[Unit]", "[OA_StockUnits]", "OA_StockUnitsID = " + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The excise rate per excise unit is converted to the new unit and divided by _Rate.
            // Example: 5 / register rate 1 × register rate 10 / _Rate 2 gives 25. When _Rate is 0
            // the old ExciseRate is kept.
            if (_Rate != 0)
            {
                CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) * MyItem.StockRegisterRate(MyORIS_Tools.GetIntValue(NewValue)) / _Rate;
            }

            // Excise is recomputed even when ExciseRate was not: Quantity × ExciseRate, rounded to
            // 2 decimals with Math.Round's default to-even midpoint rule. Example: 3 × 25 gives
            // 75.
            CurrentRow["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString()) * MyORIS_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString()), 2);

            return true;
        }

        /// <summary>
        /// Builds the suffix for error messages. The text starts with a newline, with PrefixString
        /// placed before it when given. It includes the transaction ID only when ID is nonzero.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow = null, string PrefixString = "")
        {
            string S;
            if ((CurrentRow != null))
            {
                int I;
                // Entry numbers are 1-based positions in the row's table. A row not found in its
                // table gets index -1, so it shows as entry 0.
                I = (CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1);
                // The managerial entry ID appears only when it is nonzero. Example: ID 42 with the
                // third row gives a newline, OA_TransactionsID [42] and Entry number [3].
                S = (PrefixString == "" ? "\n" : PrefixString + "\n") + MyORIS_Tools.GetStringValue(ID == 0 ? "" : "OA_TransactionsID [" + ID.ToString() + "] ") + " " + (MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + " <T>Entry number</T> [" + I.ToString() + "]";
            }
            else
            {
                // Without a row, only the prefix, the newline and the transaction part are
                // produced.
                S = (PrefixString == "" ? "\n" : PrefixString + "\n") + MyORIS_Tools.GetStringValue(ID == 0 ? "" : "OA_TransactionsID [" + ID.ToString() + "] ");
            }
            return S;
        }
#endregion


#region Public Section

        public int ID
        {
            get { return _ID; }
        }

        public bool DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }

        public int ExpenseSharingType
        {
            get { return _ExpenseSharingType; }
            // Values outside 0..2 are silently ignored and the previous type is kept.
            set { if (value >= 0 && value < 3) _ExpenseSharingType = value; }
        }

        /// <summary>
        /// RelTableIdFieldName names the key column shared by ItemsView and ItemsDataTable; rows
        /// are matched on its string value.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow newRow;

            // The loop runs backwards so that Delete, which removes Added rows from the collection
            // at once, does not shift the indexes still to be visited. A row is deleted when its
            // key is zero or the view no longer has that key.
            for (int i = ItemsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(ItemsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    ItemsDataTable.Rows[i].Delete();
                }
            }
            // AcceptChanges removes the rows marked deleted, so the FindInDataTable indexes below
            // refer only to surviving rows.
            ItemsDataTable.AcceptChanges();

            bool Flag = false;
            int RowIndex;

            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                Flag = false;
                RowIndex = -1;
                // A view row whose key is zero or negative is never looked up, so it always
                // produces a new table row.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    RowIndex = MyORIS_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (RowIndex == -1)
                {
                    Flag = true;
                }
                if (Flag)
                {
                    newRow = ItemsDataTable.NewRow();
                }
                else
                {
                    // A matching row is edited in place, and every column below is overwritten
                    // from the view.
                    newRow = ItemsDataTable.Rows[RowIndex];
                }

                // For this and the other ID columns, a zero ID from the view is stored as DBNull
                // rather than 0.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    newRow["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
                }

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    newRow["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
                }

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    newRow["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsID"];
                }

                // Money and quantity columns are copied as they are, including any nulls.
                newRow["Amount"] = ItemsView.Rows[i]["Amount"];
                newRow["Price"] = ItemsView.Rows[i]["Price"];
                newRow["Excise"] = ItemsView.Rows[i]["Excise"];
                newRow["ExciseRate"] = ItemsView.Rows[i]["ExciseRate"];
                newRow["Quantity"] = ItemsView.Rows[i]["Quantity"];
                newRow["VAT"] = ItemsView.Rows[i]["VAT"];
                newRow["VATRate"] = ItemsView.Rows[i]["VATRate"];

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0)
                {
                    newRow["OA_EntriesID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_EntriesID"] = ItemsView.Rows[i]["OA_EntriesID"];
                }

                newRow["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];

                // View columns carry display names with spaces. Each is mapped here to its table
                // column name.
                newRow["IsInvoiceExpense"] = ItemsView.Rows[i]["Is invoice expense"];
                
                // Empty supplier code, name and unit strings become DBNull.
                if (ItemsView.Rows[i]["Supplier item code"].ToString() == "")
                {
                    newRow["ItemCode"] = System.DBNull.Value;
                }
                else
                {
                    newRow["ItemCode"] = ItemsView.Rows[i]["Supplier item code"];
                }

                if (ItemsView.Rows[i]["Supplier item name"].ToString() == "")
                {
                    newRow["Item"] = System.DBNull.Value;
                }
                else
                {
                    newRow["Item"] = ItemsView.Rows[i]["Supplier item name"];
                }

                if (ItemsView.Rows[i]["Supplier item unit"].ToString() == "")
                {
                    newRow["Unit"] = System.DBNull.Value;
                }
                else
                {
                    newRow["Unit"] = ItemsView.Rows[i]["Supplier item unit"];
                }

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
                {
                    newRow["OA_AccountsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
                }

                newRow["ItemType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString());
                newRow["ItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                newRow["SupplierItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["Supplier item VAT type"].ToString());

                // FreeSupply ends up either true or DBNull. It is never stored as false.
                if (!MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free accept"].ToString()))
                {
                    newRow["FreeSupply"] = System.DBNull.Value;
                }
                else
                {
                    newRow["FreeSupply"] = MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Free accept"].ToString());
                }
                
                // QuantityInRegisterUnit is filled only for items with a double registration unit;
                // otherwise it is DBNull.
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()))
                {
                    newRow["QuantityInRegisterUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString());
                }
                else
                {
                    newRow["QuantityInRegisterUnit"] = System.DBNull.Value;
                }

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0)
                {
                    newRow["OA_CostCentreID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                }

                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
                {
                    newRow["OA_CostUnitID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString());
                }

                if (MyORIS_Tools.GetStringValue(ItemsView.Rows[i]["Comment"].ToString()) == "")
                {
                    newRow["Comment"] = System.DBNull.Value;
                }
                else
                {
                    newRow["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
                }

                // Only new rows are added. Matched rows were already changed in place above.
                if (Flag)
                {
                    ItemsDataTable.Rows.Add(newRow);
                }
            }

            // After this call every row is Unchanged, so the table shows no pending inserts or
            // edits from this merge.
            ItemsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Follows the same delete-then-merge pattern as Fill_ItemsDataTable, keyed on the
        /// OA_InvoiceExpensesItemsID column.
        /// </summary>
        public void Fill_InvoiceExpensesItemsDataTable()
        {
            DataRow newRow;

            for (int i = InvoiceExpensesItemsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsDataTable.Rows[i]["OA_InvoiceExpensesItemsID"].ToString()) == 0)
                {
                    InvoiceExpensesItemsDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(InvoiceExpensesItemsView, "OA_InvoiceExpensesItemsID", InvoiceExpensesItemsDataTable.Rows[i]["OA_InvoiceExpensesItemsID"].ToString(), 0, false) == -1)
                {
                    InvoiceExpensesItemsDataTable.Rows[i].Delete();
                }
            }
            InvoiceExpensesItemsDataTable.AcceptChanges();

            bool Flag = false;
            int RowIndex;

            for (int i = 0; i < InvoiceExpensesItemsView.Rows.Count; i++)
            {
                Flag = false;
                RowIndex = -1;
                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_InvoiceExpensesItemsID"].ToString()) > 0)
                {
                    RowIndex = MyORIS_Tools.FindInDataTable(InvoiceExpensesItemsDataTable, "OA_InvoiceExpensesItemsID", InvoiceExpensesItemsView.Rows[i]["OA_InvoiceExpensesItemsID"].ToString(), 0, false);
                }

                if (RowIndex == -1)
                {
                    Flag = true;
                }

                if (Flag)
                {
                    newRow = InvoiceExpensesItemsDataTable.NewRow();
                }
                else
                {
                    newRow = InvoiceExpensesItemsDataTable.Rows[RowIndex];
                }

                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    newRow["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_TransactionsID"] = InvoiceExpensesItemsView.Rows[i]["OA_TransactionsID"];
                }
                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["Related_OA_TransactionsID"].ToString()) == 0)
                {
                    newRow["Related_OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["Related_OA_TransactionsID"] = InvoiceExpensesItemsView.Rows[i]["Related_OA_TransactionsID"];
                }
                // When the view gives no related transaction, it defaults to this transaction's
                // _ID. The column is therefore never left null here.
                if (MyORIS_Tools.GetIntValue(newRow["Related_OA_TransactionsID"].ToString()) == 0)
                {
                    newRow["Related_OA_TransactionsID"] = _ID;
                }

                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0)
                {
                    newRow["OA_EntriesID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_EntriesID"] = InvoiceExpensesItemsView.Rows[i]["OA_EntriesID"];
                }

                // With no explicit account, but with both a parent account and an item, the
                // account is resolved under that parent for the item. Otherwise the view's value
                // is copied as it is, even when it is 0.
                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0 && MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ParentAccountsID"].ToString()) > 0 && MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ItemsID"].ToString()) > 0)
                {
                    newRow["OA_AccountsID"] = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ParentAccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                }
                else
                {
                    newRow["OA_AccountsID"] = InvoiceExpensesItemsView.Rows[i]["OA_AccountsID"];
                }

                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    newRow["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_StockUnitsID"] = InvoiceExpensesItemsView.Rows[i]["OA_StockUnitsID"];
                }

                // Invoice figures and dates are copied from the display-named view columns without
                // conversion.
                newRow["ExpenseAmount"] = InvoiceExpensesItemsView.Rows[i]["Expense amount"];
                newRow["InvoiceNo"] = InvoiceExpensesItemsView.Rows[i]["Invoice number"];
                newRow["InvoiceDate"] = InvoiceExpensesItemsView.Rows[i]["Invoice date"];
                newRow["InvoiceQuantity"] = InvoiceExpensesItemsView.Rows[i]["Invoice quantity"];
                newRow["InvoiceAmount"] = InvoiceExpensesItemsView.Rows[i]["Invoice amount"];

                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_InvoiceCurrenciesID"].ToString()) == 0)
                {
                    newRow["OA_InvoiceCurrenciesID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_InvoiceCurrenciesID"] = InvoiceExpensesItemsView.Rows[i]["OA_InvoiceCurrenciesID"];
                }

                newRow["InvoiceEquivalent"] = InvoiceExpensesItemsView.Rows[i]["Invoice equivalent"];
                newRow["InvoiceEquivalent2"] = InvoiceExpensesItemsView.Rows[i]["Invoice equivalent2"];
                newRow["InvoiceStock"] = InvoiceExpensesItemsView.Rows[i]["Invoice stock"];

                if (MyORIS_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[i]["OA_InvoiceStockUnitsID"].ToString()) == 0)
                {
                    newRow["OA_InvoiceStockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    newRow["OA_InvoiceStockUnitsID"] = InvoiceExpensesItemsView.Rows[i]["OA_InvoiceStockUnitsID"];
                }

                // Once AcceptChanges runs below, new and edited rows alike are left Unchanged.
                newRow["ManagerialEntrySequenceNumber"] = InvoiceExpensesItemsView.Rows[i]["ManagerialEntrySequenceNumber"];

                if (Flag)
                {
                    InvoiceExpensesItemsDataTable.Rows.Add(newRow);
                }
            }

            InvoiceExpensesItemsDataTable.AcceptChanges();
        }

        private bool Fill_AssetsInformation()
        {
            // Only rows whose Item type reads exactly "1" are processed. The loop stops at the
            // first failure, and assets already updated for earlier rows stay updated.
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                if (ItemsView.Rows[i]["Item type"].ToString() == "1")
                {
                    if (!SetAssetInfo(i))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool SetAssetInfo(int Index)
        {
            // Rows with no item count as success and are skipped.
            int OA_ItemsID = MyORIS_Tools.GetIntValue(ItemsView.Rows[Index]["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                return true;
            }
            int OA_StockUnitsID = MyORIS_Tools.GetIntValue(ItemsView.Rows[Index]["OA_StockUnitsID"].ToString());
            double Quantity = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[Index]["Quantity"].ToString());

            double VAT;
            double Amount;

            // VAT and Amount are converted by _Rate (1 when it is 0), and Amount is taken net of
            // VAT. Example: VAT 20, Amount 120 and _Rate 2 give VAT 40 and Amount 240 − 40 = 200.
            VAT = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsView.Rows[Index]["VAT"].ToString()) * (_Rate == 0 ? 1 : _Rate), 2);
            Amount = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsView.Rows[Index]["Amount"].ToString()) * (_Rate == 0 ? 1 : _Rate) - VAT, 2);

            // The asset record is loaded into the shared MyFixedAssets. A failed load aborts the
            // whole Fill_AssetsInformation pass.
            if (!MyFixedAssets.Get(OA_ItemsID, ActiveDatabase))
            {
                return false;
            }

            // Only empty fields are filled, so values already on the asset are kept. A missing
            // income date takes the document date.
            if (MyFixedAssets.IsIncomeDateNULL)
            {
                MyFixedAssets.IsIncomeDateNULL = false;
                MyFixedAssets.IncomeDate = _DocumentDate;
            }

            // Quantity and unit are set together, and only when no quantity has been recorded yet.
            if (MyFixedAssets.Quantity == 0)
            {
                MyFixedAssets.Quantity = Quantity;
                MyFixedAssets.OA_StockUnitsID = OA_StockUnitsID;
            }

            // Cost centre and balance cost are set together only when the balance cost is zero.
            // VAT and depreciation cost are then each filled only if they are still zero.
            if (MyFixedAssets.BalanceCost == 0)
            {
                MyFixedAssets.OA_CostCentreID = _OA_CostCentreID;
                MyFixedAssets.BalanceCost = Amount;
                if (MyFixedAssets.VAT == 0)
                {
                    MyFixedAssets.VAT = VAT;
                }
                if (MyFixedAssets.DepreciationCost == 0)
                {
                    MyFixedAssets.DepreciationCost = Amount;
                }
            }

            // Update's result becomes the result for this row.
            if (!MyFixedAssets.Update())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds IncomesFreeSupply to the running total of one cost centre and cost unit pair in
        /// FreeSupplyAccs, creating the row on first use.
        /// </summary>
        private void FillFreeSupplyAccs(DataTable FreeSupplyAccs, double IncomesFreeSupply, int pOA_CostCentreID, int pOA_CostUnitID)
        {
            int OA_CostCentreID = pOA_CostCentreID;
            // A zero cost centre falls back to the document's centre, and a zero cost unit falls
            // back to the database default. Rows are grouped by these resolved values.
            if (OA_CostCentreID == 0) OA_CostCentreID = this.OA_CostCentreID;

            int OA_CostUnitID = pOA_CostUnitID;
            if (OA_CostUnitID == 0) OA_CostUnitID = ActiveDatabase.OA_CostUnitID;

            DataRow[] DataRows;

            // The filter is built from integers, so no quoting is needed. If several rows matched,
            // only the first would be updated.
            DataRows = FreeSupplyAccs.Select("[OA_CostCentreID]=" + OA_CostCentreID + " AND [OA_CostUnitID]=" + OA_CostUnitID);

            if (DataRows.Length == 0)
            {
                DataRow DataRow4_1_3;
                DataRow4_1_3 = FreeSupplyAccs.NewRow();
                DataRow4_1_3["OA_CostCentreID"] = OA_CostCentreID;
                DataRow4_1_3["OA_CostUnitID"] = OA_CostUnitID; 
                DataRow4_1_3["FreeValue"] =  IncomesFreeSupply;
                FreeSupplyAccs.Rows.Add(DataRow4_1_3);
            }
            else
            {
                // Example: calls with 10 and then 5 for the same pair leave one row with FreeValue
                // 15.
                DataRows[0]["FreeValue"] = MyORIS_Tools.GetDoubleValue(DataRows[0]["FreeValue"].ToString()) + IncomesFreeSupply;
            }
        }

#endregion
    }
}
