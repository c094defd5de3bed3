/*
 * Keeps one return-to-supplier line consistent while the user edits it in a grid. OnColumnChanging
 * runs before an edited value is stored, and picks a branch from the column name. Each branch
 * writes dependent cells (price, amount, excise, VAT, names and IDs) and then raises totals. While
 * it writes, the shared ResetingFlag makes the column-changing events that those writes raise
 * return at once. Lookups that fail put the old value back into the proposed value.
 * CalculateStock, CalculateAvarageStockByQuantity and the two SQL builders turn a quantity into
 * "Quantity in register unit" from the sums of earlier entries.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class ReturnToSupplier : IDisposable
    {
        //OnColumnChanging are called only whet one of the column value  are chanhgeg in grid by user.
        //different actions based  on one valuess are taken (if user change OA_ItemsID, Price or VATRate are calculated)
        private void OnColumnChanging(Object sender, DataColumnChangeEventArgs args)
        {
            // Both dividers start at 1, so the unit branches leave Price as it is unless SetUnit
            // or SetOA_StockUnitsID changes them through the ref parameters.
            double DeviderQuantity = 1, DeviderRate = 1;
            // Writing a cell of args.Row inside this handler raises ColumnChanging again for that
            // cell. The flag makes those nested calls return here, so only the user's own edit
            // runs the branch logic.
            if (ResetingFlag) return;
            // Any exception from a lookup or conversion in the branches is caught and dropped
            // below, so a failed recalculation leaves the cells already written as they are.
            try
            {
                // Column names that have no case here are stored unchanged, with no side effects.
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        // When the item cannot be set from the proposed ID, the proposed value is
                        // swapped for the value the row holds now, so the cell keeps its old item.
                        // The recalculation below still runs.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // The flag is set on both paths, because every write to args.Row below
                        // would otherwise run this handler again.
                        ResetingFlag = true;
                        // Price is recomputed from the owner, item and debtor/creditor VAT types
                        // and the current row price. The other cells derive from it, so this comes
                        // before Amount and VAT.
                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8));
                        // With a zero quantity, Excise and Amount keep their old values rather
                        // than becoming zero.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        // VAT is zeroed first, so a VAT rate of 0 leaves it at 0. This also keeps
                        // the 100 / VATRate division below from running with a zero divisor.
                        args.Row["VAT"] = 0;
                        // The rate is regenerated from the same three VAT types, so choosing a new
                        // item replaces any rate the user typed.
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            // Amount is treated as including VAT and the VAT part is taken out.
                            // For example, Amount 121 and rate 21 give 100/21 = 4.7619, so 121 /
                            // 5.7619 = 21.00.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        // Totals are raised after Amount and VAT are final, so listeners read the
                        // updated row.
                        RiseTotalsEvent();
                        break;
                    case "Code":
                        // Same flow as the OA_ItemsID branch, but the item is located from the
                        // typed code through SetItem.
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;

                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8));
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Unit":
                        // SetUnit can change the two dividers. When it fails, the old unit is put
                        // back and the dividers stay at whatever SetUnit left them.
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref DeviderQuantity, ref DeviderRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // The price is rescaled for the new unit. For example, Price 10 with
                        // DeviderQuantity 2 and DeviderRate 1 gives 10 / 2 * 1 = 5. Unlike the
                        // item branches, Excise is not recomputed here.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8) / DeviderQuantity * DeviderRate;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        // The existing VATRate is kept and only VAT is rederived from the new
                        // Amount.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsID":
                        // Same rescaling as the Unit branch, with the unit chosen by ID through
                        // SetOA_StockUnitsID.
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref DeviderQuantity, ref DeviderRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8) / DeviderQuantity * DeviderRate;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Quantity":
                        ResetingFlag = true;
                        // The row still holds the old quantity while this event runs. Writing the
                        // parsed value now lets CalculateStock and the Excise and Amount lines
                        // below read the new quantity. The proposed value is still what gets
                        // stored after the handler returns.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        // The raw proposed text is passed in, and CalculateStock parses it itself
                        // to fill "Quantity in register unit".
                        CalculateStock(args.ProposedValue.ToString(), args.Row);
                        // A quantity of 0 leaves the old Excise and Amount in place.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Price":
                        ResetingFlag = true;
                        // The new price is written early for the same reason as Quantity, so the
                        // Amount line below uses it.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            // For example, Quantity 3 and Price 4.125 give 12.375, which rounds to
                            // 12.38 (banker's rounding in Math.Round can differ at exact
                            // midpoints).
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Amount":
                        ResetingFlag = true;
                        // Amount is rounded to two decimals and written early so the price and VAT
                        // lines below read it.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        // Price is zeroed first, so a zero quantity ends with Price 0 rather than
                        // a division by zero.
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            // Price is derived back from the amount. For example, Amount 50 and
                            // Quantity 4 give Price 12.5. The result is not rounded, so it can
                            // carry many decimals.
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "ExciseRate":
                        ResetingFlag = true;
                        // Only Excise depends on the excise rate, so Amount and VAT are left
                        // alone.
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            // For example, Quantity 4 and ExciseRate 0.35 give Excise 1.40.
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Excise":
                        ResetingFlag = true;
                        // A typed excise is rounded to two decimals and written early so the rate
                        // below divides the new value.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        // The rate is zeroed first, so a zero quantity gives rate 0 instead of a
                        // division by zero.
                        args.Row["ExciseRate"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            // For example, Excise 1.40 and Quantity 4 give ExciseRate 0.35.
                            args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        }
                        RiseTotalsEvent();
                        ResetingFlag = false;
                        break;
                    case "VATRate":
                        ResetingFlag = true;
                        // The new rate is written early so the VAT formula below uses it, not the
                        // old rate.
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            // Amount is kept and only the VAT share is rederived, using the same
                            // inclusive formula as the other branches.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "VAT":
                        ResetingFlag = true;
                        // A VAT typed by hand is only rounded and stored. It is not checked
                        // against Amount and VATRate, so it can differ from the formula until one
                        // of those columns is edited again.
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;
                    case "Supplier item code":
                        // Re-entering the same code does nothing, so the lookup below runs only on
                        // a real change.
                        if (args.ProposedValue.ToString() != args.Row["Supplier item code"].ToString())
                        {
                            // A blank code clears the supplier's item name and unit but leaves the
                            // stock item fields as they are.
                            if (args.ProposedValue.ToString().Trim() == "")
                            {
                                args.Row["Supplier item name"] = "";
                                args.Row["Supplier item unit"] = "";
                            }
                            else
                            {
                                // Historical matching only happens while no stock item is set
                                // (OA_ItemsID resolves to 0), so a row that already has an item is
                                // never overwritten by this lookup.
                                if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) == 0) // if user enety new Seller item Code then try to match with hist data
                                {
                                    ResetingFlag = true;
                                    // The flag is set before the fill, so the many writes below do
                                    // not start the Code, Price or OA_AccountsID branches in turn.
                                    DataTable myDataTable = GetDataTableBySupplierIDAndItemCode(SupplierID, args.ProposedValue.ToString(), ActiveDatabase);
                                    // When the supplier and code have no earlier match, nothing
                                    // else changes. Only the first returned row is used when there
                                    // are several.
                                    if (myDataTable.Rows.Count > 0)
                                    {
                                        // Price, VATRate and ExciseRate are copied as stored.
                                        // Amount, Excise and VAT are not recomputed here, and
                                        // totals are not raised.
                                        args.Row["OA_ItemsID"] = myDataTable.Rows[0]["OA_ItemsID"];
                                        args.Row["OA_StockUnitsID"] = myDataTable.Rows[0]["OA_StockUnitsID"];
                                        args.Row["Supplier item name"] = myDataTable.Rows[0]["Seller item"];
                                        args.Row["Supplier item unit"] = myDataTable.Rows[0]["Seller unit"];
                                        args.Row["Supplier item VAT type"] = myDataTable.Rows[0]["SupplierItemVATType"];
                                        args.Row["Code"] = myDataTable.Rows[0]["Item code"];
                                        args.Row["Item"] = myDataTable.Rows[0]["Item name"];
                                        args.Row["Unit"] = myDataTable.Rows[0]["Stock unit"];
                                        args.Row["Price"] = myDataTable.Rows[0]["Price"];
                                        args.Row["VATRate"] = myDataTable.Rows[0]["VATRate"];
                                        args.Row["ExciseRate"] = myDataTable.Rows[0]["ExciseRate"];
                                        args.Row["Item type"] = myDataTable.Rows[0]["Item type"];
                                        args.Row["Item VAT type"] = myDataTable.Rows[0]["VAT type"];
                                        args.Row["OA_AccountsID"] = myDataTable.Rows[0]["OA_AccountsID"];
                                        args.Row["Register parent account"] = myDataTable.Rows[0]["Account"];
                                    }
                                }
                            }
                        }
                        break;
                    case "Register parent account":
                        ResetingFlag = true;
                        // The typed account text is matched against OA_Accounts with quotes
                        // doubled, and the ID found is written to the row.
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + args.ProposedValue.ToString().Replace("'", "''") + "'",
                                                                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        // If no account matches, the ID resolves to 0 and the proposed text
                        // becomes empty, so the cell is cleared instead of keeping unknown text.
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                        {
                            args.ProposedValue = "";
                        }
                        else
                        {
                            args.Row["Register parent account"] = args.ProposedValue.ToString();
                        }
                        // Runs on both outcomes, so the stock and fixed-asset values follow the
                        // account that is now on the row, or the lack of one.
                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;
                    case "OA_AccountsID":
                        ResetingFlag = true;
                        // The account text is fetched for the proposed ID and shown in the paired
                        // column. The ID is stored as an integer on the next line.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(),
                                                                                              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());
                        // The same refresh as the account-text branch is needed after the ID
                        // changes.
                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;
                    case "Item type":
                        ResetingFlag = true;
                        // The value is stored unchanged and totals are raised.
                        args.Row["Item type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    case "Supplier item VAT type":
                        ResetingFlag = true;
                        // The value is stored as given and totals are raised.
                        args.Row["Supplier item VAT type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    case "Cost centre":
                        // The cost-centre and expense-account columns below only resolve the
                        // paired name or ID. On failure the old value is restored, and totals are
                        // not raised.
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostCentreID":
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Item write-off expense account":
                        if (!ItemWriteOffExpenseAccount(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_AccountsIDExpenseAccount":
                        if (!SetOA_AccountsIDExpenseAccount(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Cost unit":
                        if (!SetCostUnit(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostUnitID":
                        if (!SetOA_CostUnitID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                }

            }
            catch
            {
            }
            // The flag is cleared after every branch and after any swallowed exception, so the
            // next user edit is handled again.
            ResetingFlag = false;
        }

        /// <summary>
        /// Resolves a cost-unit name typed by the user into OA_CostUnitID on the row. It returns
        /// false, after logging an error, when no row of OA_CostUnit has that name.
        /// </summary>
        private bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            // The flag is set before writing the ID, so that write does not re-enter the
            // OA_CostUnitID branch.
            ResetingFlag = true;
            // A blank name clears the ID to DBNull and counts as success.
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostUnitID"] = System.DBNull.Value;
                return true;
            }
            string OA_StockUnitsID = "";
            // The variable OA_StockUnitsID holds the cost-unit ID read from OA_CostUnit by name.
            // Single quotes in the name are doubled inside the N'' literal.
            OA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_CostUnitID", "OA_CostUnit", "Name =N'" + NewValue.Replace("'", "''") + "'",
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // An empty result means no match or no permission to read. The error text gives the
            // typed name and the row's transaction and entry position.
            if (OA_StockUnitsID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostUnit", "JaldaDor", 0);
                return false;
            }
            // int.Parse throws if the lookup returns text that is not an integer, and
            // OnColumnChanging swallows that exception.
            CurrentRow["OA_CostUnitID"] = int.Parse(OA_StockUnitsID);
            return true;
        }


        /// <summary>
        /// This is the reverse of SetCostUnit: it shows the cost-unit name for a chosen ID in the
        /// "Cost Unit" column.
        /// </summary>
        private bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // The ID "0" and blank both mean no cost unit, so the name is cleared and no lookup
            // runs.
            if (NewValue=="0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost Unit"] = "";
                return true;
            }
            string CostUnitName = "";
            // The ID is passed through GetIntValue before it is put into the SQL condition.
            CostUnitName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // An unknown ID logs an error and returns false, and the caller restores the previous
            // ID.
            if (CostUnitName == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostUnitID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost Unit"] = CostUnitName;
            return true;
        }



        /// <summary>
        /// Resolves an account text typed in "Item write-off expense account" into
        /// OA_AccountsIDExpenseAccount. Blank clears it to DBNull.
        /// </summary>
        private bool ItemWriteOffExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = System.DBNull.Value;
                return true;
            }
            string OA_AccountsID = "";
            // The account is matched by its Account text with quotes doubled, the same way the
            // parent-account lookup works.
            OA_AccountsID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account =N'" + NewValue.Replace("'", "''") + "'",
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (OA_AccountsID == "")
            {
                // On no match the error is logged and false is returned, so the old text is put
                // back.
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItemWriteOffExpenseAccount", "JaldaDor", 0);
                return false;
            }
            // The parsed integer ID is stored beside the text.
            CurrentRow["OA_AccountsIDExpenseAccount"] = int.Parse(OA_AccountsID);
            return true;
        }


        /// <summary>
        /// Fills the write-off expense account text from a chosen account ID. An ID of "0" or blank
        /// clears the text.
        /// </summary>
        private bool SetOA_AccountsIDExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue=="0" || NewValue.Trim() == "")
            {
                CurrentRow["Item write-off expense account"] = "";
                return true;
            }
            string AccountNumber = "";
            // The text is read from OA_Accounts by the integer form of the proposed ID.
            AccountNumber = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (AccountNumber == "")
            {
                // An unknown ID logs an error and returns false, so the caller keeps the old ID.
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            // Only the text column is written here, and the ID cell receives the proposed value
            // when the handler returns.
            CurrentRow["Item write-off expense account"] = AccountNumber;
            return true;
        }

        /// <summary>
        /// Resolves a cost-centre name into OA_CostCentreID and then refreshes stock and
        /// fixed-asset values for the row's unit.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            // The flag is set before the row writes, so the ID write does not re-enter the
            // OA_CostCentreID branch.
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = System.DBNull.Value;
                // Clearing the cost centre also triggers the refresh, so values tied to the old
                // cost centre are recalculated.
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                return true;
            }
            string OA_CostCentreID = "";
            // The name is matched in OA_CostCentre with single quotes doubled.
            OA_CostCentreID= MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'",
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // No match logs an error and returns false before any write, so the row keeps its old
            // cost centre and no refresh runs.
            if (OA_CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            // The integer ID is written before the refresh, so
            // ChangeFixedAssetQuantityAndCommodityStock sees the new cost centre.
            CurrentRow["OA_CostCentreID"] = int.Parse(OA_CostCentreID);
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            return true;
        }


        /// <summary>
        /// Fills the cost-centre name for a chosen ID and refreshes stock and fixed-asset values.
        /// "0" or blank clears the name.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue=="0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                return true;
            }
            string OA_CostCentreIDName = "";
            // The name is read by the integer form of the ID. An empty result is treated as
            // unknown.
            OA_CostCentreIDName= MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (OA_CostCentreIDName == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre"] = OA_CostCentreIDName;
            // The ID is written before the refresh because the row still holds the old ID while
            // its changing event is running.
            CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            return true;
        }

        /// <summary>
        /// Fills "Quantity in register unit" for the row from the quantity text the user entered.
        /// </summary>
        private void CalculateStock(string NewValue, DataRow CurrentRow)
        {
            // Rows without a double registration unit get 0 and skip the database work.
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Quantity in register unit"] = 0;
                return;
            }
            double Stock = 0;
            // The account comes from MyAccount.GetAccountByParent using the row's account and
            // item. The cost centre and its group come from the _OA_CostCentreID field, not from
            // the row's own cost-centre cell.
            CalculateAvarageStockByQuantity(MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false),
                                                         _OA_CostCentreID, MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "WHERE OA_CostCentreID=" + _OA_CostCentreID,
                                                                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)),
                                                                                               MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8), ref Stock);
            // The result is written only on this path. With no history,
            // CalculateAvarageStockByQuantity leaves it at 0.
            CurrentRow["Quantity in register unit"] = Stock;
        }

        /// <summary>
        /// Calculates the stock that corresponds to the given quantity, based on the average of earlier entries.
        /// </summary>
        /// <param name="OA_AccountsID">Account whose entries are used to calculate the stock.</param>
        /// <param name="OA_CostCentreID">Cost centre in which stock is calculated.</param>
        /// <param name="OA_CostCentreGroupID">Department ID in which stock was calculated.</param>
        /// <param name="Quantity">Quantity in register simple unit for which you need to calculate stock.</param>
        /// <param name="Stock"> out variable will have Stock of Quantity in register simple unit. </param>
        private bool CalculateAvarageStockByQuantity(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, double Quantity, ref double Stock)
        {
            // Stock is reset first, so every exit path leaves a defined value in the ref
            // parameter.
            Stock = 0;
            DataTable myDataTable = new DataTable();

            // The query returns one row with the summed Stock and Quantity of earlier entries for
            // the account.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(AvarageStockSQL_Command_FromPrevTrnsaction(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID), myDataTable,
                                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A missing row or a zero sum leaves Stock at 0, which also avoids dividing by a zero
            // quantity.
            if (myDataTable.Rows.Count > 0 && MyDORVOTRO_Tools.GetDoubleValue(myDataTable.Rows[0]["Stock"].ToString(), 8) != 0 && MyDORVOTRO_Tools.GetDoubleValue(myDataTable.Rows[0]["Quantity"].ToString(), 8) != 0)
            {
                // The given quantity is scaled by the historical ratio. For example, summed Stock
                // 30 over summed Quantity 10 with Quantity 4 gives 4 * 30 / 10 = 12.
                Stock = Math.Round((Quantity * MyDORVOTRO_Tools.GetDoubleValue(myDataTable.Rows[0]["Stock"].ToString(), 8)) / MyDORVOTRO_Tools.GetDoubleValue(myDataTable.Rows[0]["Quantity"].ToString(), 8), 8);
            }
            Stock = Math.Round(Stock, 8);
            myDataTable = null;
            // The method returns true on every path, so callers cannot tell a missing history from
            // a real zero.
            return true;
        }

        //This method generates the SQL command for the average stock calculation.
        private string AvarageStockSQL_Command_FromPrevTrnsaction(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID)
        {
            // A positive group ID sums across all cost centres in that group. Otherwise only the
            // single cost centre is used.
            if(OA_CostCentreGroupID > 0)
            {//grouped stock
                // Entries where TransferWithinCostCentreGroup is 0 or NULL are included, and the
                // rest are left out of the sums.
                return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] "+GetTransactionJoin()+")ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]="+OA_CostCentreGroupID + " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();

            }
            // Without a group, entries are filtered by both the account and the exact cost centre.
            return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
        }

        /// <summary>
        /// Builds the ON clause that limits the joined transactions to those with Delay 0 that come
        /// before this document.
        /// </summary>
        private string GetTransactionJoin()
        {
            // When ID is greater than zero, a transaction counts if it has an earlier date and is
            // not _ID, or the same date and a lower ID than _ID. For example, with _ID 500 on date
            // D: 480 on D is included, 520 on D is not, and any ID on an earlier date is included.
            // Otherwise every transaction dated on or before DocumentDate counts.
            return " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " +
                   (ID>0 ? " AND (([T].[TransactionDate]<"  + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + _ID.ToString() + ") OR " +
                                 "([T].[TransactionDate]="+ MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + _ID.ToString() + " )) " : " AND [T].[TransactionDate]<=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition));            
        }
    }
}
