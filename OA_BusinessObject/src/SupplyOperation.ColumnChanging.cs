/*
 * Keeps the derived fields of a supply-operation row consistent while the user edits it.
 * OnColumnChanging receives each column change, switches on the column name, checks or looks up
 * the proposed value through a Set or Check helper, and then rewrites the dependent columns of the
 * same row: Price, Excise, Amount, VATRate, VAT and the account or cost-centre pairs. The shared
 * ResetingFlag field makes the handler's own writes to the row re-enter it and return at once, and
 * it is cleared when the handler ends. When a helper rejects a value, the column's current value
 * is put back into ProposedValue so the row keeps it. The remaining helpers translate between a
 * name column and its id column with single-value queries, and they derive the quantity in the
 * register unit from previous transactions.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

using GalmeBex;

namespace OA_BusinessObject
{
    public partial class SupplyOperation: IDisposable
    {
        #region "Private methods"

        /// <summary>
        /// generate price with VAT etc
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Both unit rates start at 1 on every event and are passed by reference to the unit
            // and item check helpers below.
            double StockUnitRate = 1;
            double StockUnitRegisterRate = 1;

            //Exit If on reset mode
            if (ResetingFlag)
            {
                // Assigning a column of args.Row from inside this handler raises the
                // column-changing event again for that row. While the flag is set, those nested
                // calls stop here, so only the outer call does the recalculation.
                return;
            }


            // An exception from any case is caught and discarded below. The flag is still cleared
            // at the end, and the row then applies whatever ProposedValue holds at that point.
            try
            {
                // Each case handles one edited column. Most cases write the new value into the row
                // themselves, because during this event the row still holds the old value and the
                // recalculations read from the row.
                switch (args.Column.ColumnName)
                {
                    // item FK ذخیره می شود OA_ItemsID
                    case "OA_ItemsID":
                        {
                            // When SetOA_ItemsID refuses the id, the column's current value goes
                            // back into ProposedValue, so the row keeps its old item. The price,
                            // excise and VAT recalculation below runs in either case.
                            if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            // The flag is set before any write to the row, so each assignment
                            // below passes through the handler without running its own case.
                            ResetingFlag = true;
                            // internal price translation
                            args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()));
                            //calculate excise and amount on item changed
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                // Excise and Amount are recomputed only when Quantity is nonzero;
                                // otherwise their previous values stay. For example, Quantity 3
                                // with ExciseRate 1.5 and Price 12.5 gives Excise 4.5 and Amount
                                // 37.5.
                                args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            //recalculate VAT
                            args.Row["VAT"] = 0;
                            // The rate comes from three inputs: the owner's VAT type, the item's
                            // VAT type stored on the row by the item lookup, and the
                            // debtor/creditor VAT type.
                            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                // VAT is the share of the amount at this rate, which equals Amount
                                // × rate / (100 + rate). For example, Amount 120 at rate 20 gives
                                // 120 / (1 + 5) = 20. With a zero rate, VAT stays 0 and no
                                // division happens.
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            // A successful item change clears the row's ErrorPointer.
                            args.Row["ErrorPointer"] = 0;

                            // Totals are raised only after every dependent column of the row has
                            // been rewritten.
                            RiseTotalsEvent();
                            break;
                        }


                    //item code
                    case "Code":
                        {
                            // This is the same sequence as the OA_ItemsID case, except that the
                            // item is resolved from the typed code through SetItem.
                            if (!SetItem(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // internal price translation
                            args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()));
                            //calculate excise and amount on item changed
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            //recalculate VAT
                            args.Row["VAT"] = 0;
                            // The rate is regenerated from the VAT types, so a newly selected item
                            // brings its own rate before VAT is recomputed.
                            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            args.Row["ErrorPointer"] = 0;

                            RiseTotalsEvent();
                            break;
                        }


                    // item unit
                    case "Unit":
                        {
                            // SetUnit receives the two unit rates by reference. A refused unit is
                            // reverted through ProposedValue, and the rest of the case still runs.
                            if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // The current Price is copied into the sale-price column before Amount
                            // is recomputed from it.
                            args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                            // calculate Amount
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            // recalculate VAT amount according to new amount
                            args.Row["VAT"] = 0;
                            // Unlike the item cases, the existing VATRate is reused; only the VAT
                            // amount follows the new Amount.
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // stock unit
                    case "OA_StockUnitsID":
                        {
                            // This case handles an edit by stock-unit id and follows the same
                            // steps as the Unit case, through SetOA_StockUnitsID.
                            if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                            // calculate Amount
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            // recalculate VAT amount according to new amount
                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }

                    // item quantity
                    case "Quantity":
                        {
                            // CheckOA_ItemsID is given the proposed quantity text together with
                            // the row. When it returns false, the old quantity is restored through
                            // ProposedValue.
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }


                            ResetingFlag = true;
                            // The quantity is written explicitly so that the stock and amount
                            // calculations below read the new value rather than the old one. A
                            // text that GetDoubleValue cannot read is converted to whatever number
                            // that method returns.
                            args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                            // The register-unit quantity is recalculated from the proposed
                            // quantity before Excise and Amount are computed.
                            CalculateStock(args.ProposedValue.ToString(), args.Row);

                            //calculate excise and amount on quantity changed
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            //recalculate VAT
                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            // A valid quantity edit also clears ErrorPointer.
                            args.Row["ErrorPointer"] = 0;

                            RiseTotalsEvent();
                            break;
                        }


                    // price changed calculate Amount
                    case "Price":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // The new price is stored first; Amount is then Quantity × Price,
                            // rounded to 2 places, and VAT follows Amount.
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }

                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // amount changed calculate price
                    case "Amount":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // The entered amount is rounded to 2 places and kept. Price is derived
                            // backwards without rounding: Amount 100 with Quantity 3 gives Price
                            // 33.333…, and with Quantity 0 the Price becomes 0.
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                            args.Row["Price"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                            }

                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // ExciseRate changed
                    case "ExciseRate":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // Only Excise depends on the excise rate. Amount and VAT are left
                            // untouched here.
                            args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // Excise changed
                    case "Excise":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // This mirrors the Amount case: the rounded excise is kept, and the
                            // rate is derived as Excise / Quantity. For example, 10 / 4 gives 2.5,
                            // and the rate is 0 when Quantity is 0.
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                            args.Row["ExciseRate"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                            {
                                args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                            }

                            // As in the other cases, the totals event is raised after an excise
                            // change.
                            RiseTotalsEvent();
                            // The flag is cleared here as well as at the end of the handler.
                            ResetingFlag = false;
                            break;
                        }


                    // VAT rate change
                    case "VATRate":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // The new rate is stored before VAT is computed, so the formula uses
                            // it against the current Amount.
                            args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // VAT amount change
                    case "VAT":
                        {
                            if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref StockUnitRate, ref StockUnitRegisterRate))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }

                            ResetingFlag = true;
                            // A typed VAT amount is only rounded to 2 places. It is not checked
                            // against Amount or VATRate.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                            RiseTotalsEvent();
                            break;
                        }


                    // RS item code
                    case "RS item code":
                        {
                            // Nothing happens when the code is unchanged, so re-entering the same
                            // code does not overwrite values the user edited afterwards.
                            if (args.ProposedValue.ToString() != args.Row["RS item code"].ToString())
                            {
                                // if the code is not empty
                                if (args.ProposedValue.ToString().Trim() != "")
                                {

                                    ResetingFlag = true;
                                    // The lookup result is used only through its first row.
                                    // Because the flag is set, the copies below land in the row
                                    // without running the OA_ItemsID, Code, Price or VATRate
                                    // cases, so Amount and VAT are not recalculated here.
                                    var Data = GetDataTableByRSItemCode(args.ProposedValue.ToString(), ActiveDatabase);

                                    // if there is a corrspondnig record in RS_DORVOTRO_Corespondness table
                                    if (Data.Rows.Count > 0)
                                    {
                                        // Item, unit, price, rates, VAT types and account are
                                        // taken as a group from the matched record. When no record
                                        // matches, the row is left as it was.
                                        args.Row["OA_ItemsID"] = Data.Rows[0]["OA_ItemsID"];
                                        args.Row["OA_StockUnitsID"] = Data.Rows[0]["OA_StockUnitsID"];
                                        args.Row["RS item name"] = Data.Rows[0]["Seller item"];
                                        args.Row["RS item unit"] = Data.Rows[0]["Seller unit"];
                                        args.Row["RS item VAT type"] = Data.Rows[0]["RSItemVATType"];
                                        args.Row["Code"] = Data.Rows[0]["Item code"];
                                        args.Row["Item"] = Data.Rows[0]["Item name"];
                                        args.Row["Unit"] = Data.Rows[0]["Stock unit"];
                                        args.Row["Price"] = Data.Rows[0]["Price"];
                                        args.Row["VATRate"] = Data.Rows[0]["VATRate"];
                                        args.Row["ExciseRate"] = Data.Rows[0]["ExciseRate"];
                                        args.Row["Item type"] = Data.Rows[0]["Item type"];
                                        args.Row["Item VAT type"] = Data.Rows[0]["VAT type"];
                                        args.Row["OA_AccountsID"] = Data.Rows[0]["OA_AccountsID"];
                                        args.Row["Register parent account"] = Data.Rows[0]["Account"];
                                    }
                                }
                                // if the code is empty clear corresponding fields
                                else
                                {
                                    // Clearing the code also blanks the descriptive RS name and
                                    // unit. The linked item fields keep their values.
                                    args.Row["RS item name"] = "";
                                    args.Row["RS item unit"] = "";
                                }
                            }
                            break;
                        }


                    // Register parent account
                    case "Register parent account":
                        {
                            ResetingFlag = true;

                            // The account is resolved from its name. A name with no matching
                            // account gives id 0, and then an empty ProposedValue, so the name
                            // column is cleared as well.
                            string Account = args.ProposedValue.ToString();
                            string AccSQL = "SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(Account) + "'";

                            // The single-value query runs on whichever connection and transaction
                            // ActiveDatabase holds, and its result is read as an int.
                            args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(AccSQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                            {
                                args.ProposedValue = "";
                            }

                            // Changing the register account also refreshes the quantity and stock
                            // values for the row's current Unit.
                            ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue((args.Row["Unit"].ToString())));

                            break;
                        }


                    // OA_AccountsID
                    case "OA_AccountsID":
                        {
                            ResetingFlag = true;

                            // This is the reverse lookup: the account name is fetched by the
                            // numeric id, and the id is written back as an int. The name is
                            // written while the flag is set, so it does not trigger the Register
                            // parent account case.
                            args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                            args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());

                            ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue((args.Row["Unit"].ToString())));

                            break;
                        }


                    // VAT type for RS item
                    case "RS item VAT type":
                        {
                            ResetingFlag = true;
                            // The new type is written first because the else branch below reads it
                            // from the row.
                            args.Row["RS item VAT type"] = args.ProposedValue;
                            // When the row is linked to an item (nonzero OA_ItemsID), the item's
                            // VAT type still decides the rate. Only rows without an item take it
                            // from the RS VAT type.
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) != 0)
                            {
                                args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                            }
                            else
                            {
                                args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["RS item VAT type"].ToString()), _DebitorCreditorVATType);
                            }

                            args.Row["VAT"] = 0;
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                            {
                                args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + (100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()))), 2);
                            }

                            RiseTotalsEvent();
                            break;
                        }


                    // cost center
                    case "Cost centre":
                        {
                            // The cost-centre, cost-unit and expense-account helpers set the flag
                            // themselves before writing to the row, so this case does not set it
                            // here.
                            if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }

                    // cost center
                    case "OA_CostCentreID":
                        {
                            // A refused cost-centre id restores the previous value. The helper has
                            // already logged an error through ActiveDatabase.
                            if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }


                    // Item write-of? expense corresponding account
                    case "Item write-off expense account":
                        {
                            // The expense account is entered by account name and resolved to its
                            // id by the helper.
                            if (!ItemWriteOffExpenseAccount(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }


                    // Item write-of? expense corresponding account
                    case "OA_AccountsIDExpenseAccount":
                        {
                            // The expense account is entered by id and resolved to its account
                            // name by the helper.
                            if (!SetOA_AccountsIDExpenseAccount(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }



                    // cost unit
                    case "Cost unit":
                        {
                            // Cost unit by name; its id is filled in by SetCostUnit.
                            if (!SetCostUnit(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }



                    // cost unit
                    case "OA_CostUnitID":
                        {
                            // Cost unit by id; its name is filled in by SetOA_CostUnitID.
                            if (!SetOA_CostUnitID(args.ProposedValue.ToString(), args.Row))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                            break;
                        }


                }
            }
            catch
            {
            }

            // Clearing the flag after every case, including after a caught exception, lets the
            // next user edit be handled normally.
            ResetingFlag = false;
        }

        /// <summary>
        /// Translates a cost-unit name into OA_CostUnitID on the row. An empty or blank name sets
        /// the id to DBNull and counts as success. A name with no match is logged with code 51052
        /// and returns false, which makes the caller revert the edit.
        /// </summary>
        private bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostUnitID"] = DBNull.Value;
                return true;
            }

            string Value = "";

            // Single quotes in the name are doubled before it is placed inside the N'...' literal
            // of the condition.
            Value = MyDORVOTRO_Tools.GetValue("OA_CostUnitID", "OA_CostUnit", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // GetValue yields an empty string when no value comes back, so an empty result is
            // treated as "not found or not readable".
            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostUnit", "JaldaDor", 0);
                return false;
            }
            else
            {
                // The id is written to the row while the flag is set, so this write does not run
                // the OA_CostUnitID case.
                CurrentRow["OA_CostUnitID"] = int.Parse(Value);
            }
            return true;
        }

        /// <summary>
        /// Translates a cost-unit id into its name in the "Cost Unit" column. "0" or blank clears
        /// the name and succeeds; an id with no match is logged with code 51053 and returns false.
        /// The id column itself receives the proposed value from the row after the event.
        /// </summary>
        private bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost Unit"] = "";
                return true;
            }

            string Value = "";

            // The id is passed through GetIntValue before being concatenated, so only its numeric
            // form reaches the condition.
            Value = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostUnitID", "JaldaDor", 0);
                return false;
            }
            else
            {
                CurrentRow["Cost Unit"] = Value;
            }
            return true;
        }

        /// <summary>
        /// Resolves an expense account name to OA_AccountsIDExpenseAccount. A blank name stores
        /// DBNull; an unknown name logs error 51004 and returns false.
        /// </summary>
        private bool ItemWriteOffExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = DBNull.Value;
                return true;
            }

            string Value = "";

            // Accounts are matched on the Account column, with single quotes doubled.
            Value = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItemWriteOffExpenseAccount", "JaldaDor", 0);
                return false;
            }
            else
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = int.Parse(Value);
            }
            return true;
        }
        /// <summary>
        /// The reverse of ItemWriteOffExpenseAccount: an id is turned into the account name shown
        /// in "Item write-off expense account". "0" or blank clears that name and succeeds.
        /// </summary>
        private bool SetOA_AccountsIDExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Item write-off expense account"] = "";
                return true;
            }

            string Value = "";

            Value = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            else
            {
                CurrentRow["Item write-off expense account"] = Value;
            }
            return true;
        }
        /// <summary>
        /// Resolves a cost-centre name to OA_CostCentreID. After both a clear and a successful
        /// match, it refreshes the fixed-asset quantity and stock for the row's Unit and then calls
        /// GetUnitCost with -1 for both trailing arguments. An unknown name is logged and returns
        /// false, with neither refresh run.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                // The refresh runs after the id is cleared so that it sees the row without a cost
                // centre.
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                GetUnitCost(CurrentRow, -1, -1);
                return true;
            }

            string Value = "";

            Value = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            else
            {
                // The id is stored before the refresh calls, so they read the new cost centre from
                // the row.
                CurrentRow["OA_CostCentreID"] = int.Parse(Value);
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                GetUnitCost(CurrentRow, -1, -1);
            }
            return true;
        }
        /// <summary>
        /// Resolves a cost-centre id to its name. Unlike the name-based helper, it also writes the
        /// id itself and passes the new id as the first trailing argument to GetUnitCost instead of
        /// -1.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                GetUnitCost(CurrentRow, -1, -1);
                return true;
            }

            string Value = "";

            Value = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (Value == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            else
            {
                CurrentRow["Cost centre"] = Value;
                // The id is normalised through GetIntValue before being stored, so the row holds
                // an int.
                CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                GetUnitCost(CurrentRow, MyDORVOTRO_Tools.GetIntValue(NewValue), -1);
            }
            return true;
        }

        /// <summary>
        /// Calculate item's current stock and sets corresponding row value.
        /// </summary>
        private void CalculateStock(string NewValue, DataRow CurrentRow)
        {
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Quantity in register unit"] = 0;
                return;
            }

            // The account comes from MyAccount.GetAccountByParent for the row's account and item.
            // The cost centre is the _OA_CostCentreID field, not the row's own cost-centre column,
            // and its group is looked up from OA_CostCentre.
            double Stock = 0;
            CalculateAvarageStockByQuantity(MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true), _OA_CostCentreID, MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "WHERE OA_CostCentreID=" + _OA_CostCentreID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)), MyDORVOTRO_Tools.GetDoubleValue(NewValue), ref Stock);
            // Stock is 0 when no earlier data is found, so the column is then set to 0.
            CurrentRow["Quantity in register unit"] = Stock;
        }

        /// <summary>
        /// Calculates avarage price bases on Quantity given.
        /// </summary>
        private bool CalculateAvarageStockByQuantity(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, double Quantity, ref double Stock)
        {
            // Stock is reset first, so every early return leaves it at 0. The method returns true
            // on every path.
            Stock = 0;
            DataTable Data = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase(AvarageStockSQL_Command_FromPrevTrnsaction(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID), Data, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // No earlier transaction for this account and cost centre means there is no ratio to
            // apply.
            if (Data.Rows.Count == 0)
            {
                return true;
            }
            // The first returned row gives a register-unit to base-unit ratio. Both values must be
            // nonzero, which also keeps the division away from zero.
            if (MyDORVOTRO_Tools.GetDoubleValue(Data.Rows[0]["Stock"].ToString()) != 0 && MyDORVOTRO_Tools.GetDoubleValue(Data.Rows[0]["Quantity"].ToString()) != 0)
            {
                // The quantity is scaled by that ratio and rounded to 8 places. For example,
                // earlier Stock 10 and Quantity 4 with a new quantity of 6 give 6 × 10 / 4 = 15.
                Stock = Math.Round(Quantity * MyDORVOTRO_Tools.GetDoubleValue(Data.Rows[0]["Stock"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(Data.Rows[0]["Quantity"].ToString()), 8);
            }

            Stock = Math.Round(Stock, 8);
            Data = null;
            return true;
        }
        #endregion
    }
}
