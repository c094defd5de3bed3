/*
 * Keeps each row of an item table consistent while it is edited. OnColumnChanging picks the column
 * being changed and does one of two things: it resolves a reference (item, code, unit, account,
 * cost centre, cost unit) against ActiveDatabase, or it recomputes the dependent money columns
 * Amount, Price, Excise, ExciseRate and VAT. The shared ResetingFlag makes nested column events,
 * raised by the handler's own row writes, return at once. The Set* helpers set that flag and
 * return false when the edit should be undone, and the handler then puts the row's current value
 * back into the proposed value. Lookup failures are reported through ActiveDatabase.ErrorAdd with
 * a numeric code and the method name.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class AcceptOperation : IDisposable
    {
        /// <summary>
        /// Runs before a column value is committed, while the row still holds the old value. That
        /// is why most cases first write the new value into the row, so that the reads after it see
        /// the new number. Derived columns are written straight into args.Row. Overwriting
        /// args.ProposedValue changes what the edited column finally receives, and several cases
        /// use this to undo an edit.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Both start at 1 and are passed by reference to SetUnit and SetOA_StockUnitsID.
            double NewRate = 1;
            double NewRegisterRate = 1;
            // While the flag is set, every column change made by the code below comes back here
            // and returns at once, so those writes never recurse into a second recalculation.
            if (ResetingFlag)
            {
                return;
            }
            try
            {
                // Columns not listed fall to the default case and are committed unchanged.
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        // SetOA_ItemsID copies the item's fields into the row. On false the
                        // proposed ID is replaced by the ID already in the row, which rejects the
                        // edit.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // Set whatever the lookup returned, because the recalculation below writes
                        // several columns that must not trigger their own cases.
                        ResetingFlag = true;
                        // With a zero quantity, Excise, Price and Amount keep their values and
                        // only VAT is rebuilt below.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            // Excise is the per-unit rate times the quantity, rounded to 2 places.
                            // For example, 3 units at 0.5 give 1.5.
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            // For a fixed asset the Amount is kept and the Price is derived from
                            // it. For example, Amount 605 with Quantity 1 gives Price 605. Other
                            // items take Amount = Quantity × Price.
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) == (int)ItemTypeENUM.FixedAsset)
                            {
                                args.Row["Price"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()), 2);
                            }
                            else
                            {
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }
                        }
                        // VAT is zeroed first so that a zero rate leaves no stale value. The rate
                        // is rebuilt from _OwnerVATType, the row's "Item VAT type" and
                        // _DebitorCreditorVATType.
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            // VAT is taken out of an Amount that already includes it. With Amount
                            // 121 and VATRate 21: 100 / 21 = 4.7619, plus 1 gives 5.7619, and 121
                            // / 5.7619 = 21.00.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Code":
                        // Same recalculation as the OA_ItemsID case, after SetItem resolves the
                        // typed code. When SetItem returns false after a match made by code and
                        // weight, the proposed Code becomes the code SetOA_ItemsID has just
                        // written into the row.
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) == (int)ItemTypeENUM.FixedAsset)
                            {
                                args.Row["Price"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()), 2);
                            }
                            else
                            {
                                args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                            }
                        }
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Unit":
                        // The unit setters may change the two rates passed by reference. No money
                        // column is recomputed in this case; only the totals event is raised.
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref NewRate, ref NewRegisterRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsID":
                        // Same handling as Unit, keyed by the unit's ID instead of its text.
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref NewRate, ref NewRegisterRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        RiseTotalsEvent();
                        break;
                    case "Quantity":
                        ResetingFlag = true;
                        // The row gets the new quantity before the reads below, because during
                        // this event it still holds the old one.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            // With Quantity 4 and Price 2.5, Amount becomes 10.00.
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        else
                        {
                            // With a zero quantity only a service changes its Amount, which
                            // becomes the unrounded Price. Any other item keeps its previous
                            // Amount.
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) == (int)ItemTypeENUM.Service)
                            {
                                args.Row["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString());
                            }
                        }
                        // Excise is recomputed even when the quantity is zero, and then becomes 0.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Price":
                        ResetingFlag = true;
                        // Written first so that the Amount product below uses the new price.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        else
                        {
                            // With no quantity, a non-zero price becomes the whole Amount. A
                            // non-service item also gets Quantity 1. For example, Price 5 on goods
                            // with Quantity 0 gives Amount 5 and Quantity 1.
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()) != 0)
                            {
                                args.Row["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                                if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) != (int)ItemTypeENUM.Service)
                                {
                                    args.Row["Quantity"] = 1;
                                }
                            }
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Amount":
                        ResetingFlag = true;
                        // Amount is rounded to 2 places, but the Price derived below is not
                        // rounded.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        // A zero quantity leaves Price at 0, since nothing can be divided.
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            // With Amount 10 and Quantity 3, Price becomes 3.333….
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "ExciseRate":
                        ResetingFlag = true;
                        // Stored before use. With a zero quantity, the existing Excise is left as
                        // it was.
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Excise":
                        ResetingFlag = true;
                        // The reverse of the ExciseRate case: the rate is derived from the total.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        args.Row["ExciseRate"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            // With Excise 1.5 and Quantity 3, ExciseRate becomes 0.5.
                            args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                        }
                        RiseTotalsEvent();
                        ResetingFlag = false;
                        break;
                    case "VATRate":
                        ResetingFlag = true;
                        // Only VAT is rebuilt from the new rate; Amount is not touched.
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "VAT":
                        ResetingFlag = true;
                        // Only the rounded VAT is stored and VATRate is left alone. A later edit
                        // of Amount, Price, Quantity or VATRate recomputes VAT from the rate and
                        // replaces this value.
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        RiseTotalsEvent();
                        break;
                    case "Supplier item code":
                        // Nothing happens unless the code actually differs from the stored one.
                        if (args.ProposedValue.ToString() != args.Row["Supplier item code"].ToString())
                        {
                            // A blank code clears only the supplier name and unit. The linked item
                            // stays.
                            if (args.ProposedValue.ToString().Trim() == "")
                            {
                                args.Row["Supplier item name"] = "";
                                args.Row["Supplier item unit"] = "";
                            }
                            else
                            {
                                // The supplier code is used to find an item only while no item is
                                // linked yet. Once OA_ItemsID is set, only the code itself
                                // changes.
                                if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) == 0)
                                {
                                    ResetingFlag = true;
                                    // If several rows match, the first one wins.
                                    DataTable CodesTable = GetDataTableBySupplierIDAndItemCode(SupplierID, args.ProposedValue.ToString(), ActiveDatabase);
                                    if (CodesTable.Rows.Count > 0)
                                    {
                                        // Because ResetingFlag is set, these writes fill the row
                                        // directly and skip the item, code, price and VAT
                                        // recalculation cases above.
                                        args.Row["OA_ItemsID"] = CodesTable.Rows[0]["OA_ItemsID"];
                                        args.Row["OA_StockUnitsID"] = CodesTable.Rows[0]["OA_StockUnitsID"];
                                        args.Row["Supplier item name"] = CodesTable.Rows[0]["Seller item"];
                                        args.Row["Supplier item unit"] = CodesTable.Rows[0]["Seller unit"];
                                        args.Row["Supplier item VAT type"] = CodesTable.Rows[0]["SupplierItemVATType"];
                                        args.Row["Code"] = CodesTable.Rows[0]["Item code"];
                                        args.Row["Item"] = CodesTable.Rows[0]["Item name"];
                                        args.Row["Unit"] = CodesTable.Rows[0]["Stock unit"];
                                        args.Row["Price"] = CodesTable.Rows[0]["Price"];
                                        args.Row["VATRate"] = CodesTable.Rows[0]["VATRate"];
                                        args.Row["ExciseRate"] = CodesTable.Rows[0]["ExciseRate"];
                                        args.Row["Item type"] = CodesTable.Rows[0]["Item type"];
                                        args.Row["Item VAT type"] = CodesTable.Rows[0]["VAT type"];
                                        args.Row["OA_AccountsID"] = CodesTable.Rows[0]["OA_AccountsID"];
                                        args.Row["Register parent account"] = CodesTable.Rows[0]["Account"];
                                    }
                                }
                            }
                        }
                        break;
                    case "Register parent account":
                        ResetingFlag = true;
                        // The account is looked up by its text, with single quotes doubled inside
                        // the N'' literal.
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(
                            MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + args.ProposedValue.ToString().Replace("'", "''") + "'",
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans));
                        // When the lookup yields 0, the proposed text is replaced by "" so the
                        // column ends up empty, and OA_AccountsID has already been written as that
                        // 0.
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                        {
                            args.ProposedValue = "";
                        }
                        else
                        {
                            args.Row["Register parent account"] = args.ProposedValue.ToString();
                        }
                        break;
                    case "OA_AccountsID":
                        ResetingFlag = true;
                        // The reverse of the previous case: the name is looked up by ID. The ID
                        // passes through GetIntValue, so only an integer's text reaches the query.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue(
                            "SELECT [Account] " +
                            "FROM [OA_Accounts] " +
                            "WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(),
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());
                        break;
                    case "Item type":
                        // When an item is linked, the proposed type is still committed by the
                        // table, but without the explicit write and the totals event below.
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) != 0)
                        {
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["Item type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    case "Supplier item VAT type":
                        ResetingFlag = true;
                        // The supplier's VAT type becomes the item VAT type, and VATRate and VAT
                        // are rebuilt exactly as in the item cases.
                        args.Row["Supplier item VAT type"] = args.ProposedValue;
                        args.Row["Item VAT type"] = args.ProposedValue;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        break;
                    case "Is invoice expense":
                        ResetingFlag = true;
                        // Written explicitly so that the totals event already sees the new value.
                        args.Row["Is invoice expense"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    case "Cost centre":
                        // Each of the four cost cases rejects an unknown value by putting the
                        // row's current value back into the proposed value. The setters set
                        // ResetingFlag themselves before writing the linked column.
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
                    default:
                        break;
                }
            }
            catch { }
            // Cleared on every path, so the next edit made outside this handler is processed
            // again.
            ResetingFlag = false;
        } 
        #region Cost center
        /// <summary>
        /// Maps a cost centre name to its ID in the row and returns false when the name is unknown.
        /// It sets ResetingFlag first, so the ID write does not run the OA_CostCentreID case.
        /// </summary>
        bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // A blank name unlinks the cost centre by storing DBNull and counts as success.
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = System.DBNull.Value;
                return true;
            }
            string CostCentreID = "";
            // The name is matched exactly in OA_CostCentre, with quotes doubled for the N''
            // literal.
            CostCentreID = MyDORVOTRO_Tools.GetValue(
                "OA_CostCentreID",
                "OA_CostCentre",
                "Name =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // An empty result means no readable row. Error 51052 is logged with the row's
            // transaction and entry details.
            if (CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(
                    51052,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetCostCentre",
                    "JaldaDor",
                    0);
                return false;
            }
            // The looked-up text is parsed as an int. A non-numeric result would throw, and the
            // handler's catch would end the case.
            CurrentRow["OA_CostCentreID"] = int.Parse(CostCentreID);
            return true;
        }
        /// <summary>
        /// The reverse of SetCostCentre: fills "Cost centre" from an ID and returns false when the
        /// ID is not found.
        /// </summary>
        bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // An ID of "0" or blank text clears the name and counts as success.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                return true;
            }
            string CostCentreName = "";
            CostCentreName = MyDORVOTRO_Tools.GetValue(
                "Name",
                "OA_CostCentre",
                "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // Not found is reported as error 51053.
            if (CostCentreName == "")
            {
                ActiveDatabase.ErrorAdd(
                    51053,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetOA_CostCentreID",
                    "JaldaDor",
                    0);
                return false;
            }
            CurrentRow["Cost centre"] = CostCentreName;
            return true;
        } 
        #endregion
        #region Cost unit
        /// <summary>
        /// The same pattern as SetCostCentre, applied to OA_CostUnit: a name becomes OA_CostUnitID,
        /// blank stores DBNull, and an unknown name logs 51052 and returns false.
        /// </summary>
        bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostUnitID"] = System.DBNull.Value;
                return true;
            }
            string CostUnitID = "";
            CostUnitID = MyDORVOTRO_Tools.GetValue(
                "OA_CostUnitID",
                "OA_CostUnit",
                "Name =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (CostUnitID == "")
            {
                ActiveDatabase.ErrorAdd(
                    51052,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetCostUnit",
                    "JaldaDor",
                    0);
                return false;
            }
            CurrentRow["OA_CostUnitID"] = int.Parse(CostUnitID);
            return true;
        }
        /// <summary>
        /// The same pattern as SetOA_CostCentreID, applied to cost units: an ID becomes the unit's
        /// name, "0" or blank clears it, and an unknown ID logs 51053 and returns false.
        /// </summary>
        bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost Unit"] = "";
                return true;
            }
            string CostUnitName = "";
            CostUnitName = MyDORVOTRO_Tools.GetValue(
                "Name",
                "OA_CostUnit",
                "OA_CostUnitID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (CostUnitName == "")
            {
                ActiveDatabase.ErrorAdd(
                    51053,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetOA_CostUnitID",
                    "JaldaDor",
                    0);
                return false;
            }
            CurrentRow["Cost Unit"] = CostUnitName;
            return true;
        } 
        #endregion
        /// <summary>
        /// Links only an item's ID, code and name, without the units, VAT, account or price fields
        /// that SetOA_ItemsID fills. Returns false and clears those three columns when no item has
        /// the ID.
        /// </summary>
        bool SetInvoiceExpensesOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Unlike the cost setters, the empty test does not trim, so "0" and "" are the only
            // inputs that clear.
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return true;
            }
            DataTable MyTable = new DataTable();
            // The ID passes through GetIntValue, so only an integer's text is placed between the
            // quotes.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(
                "SELECT [OA_ItemsID], [Code], [Name] " +
                "FROM [OA_Items] " +
                "WHERE OA_ItemsID = '" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString() + "'",
                MyTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // A missing item leaves the row with ID 0 and empty code and name.
            if (MyTable.Rows.Count == 0)
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                MyTable = null;
                return false;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = MyTable.Rows[0]["OA_ItemsID"];
                CurrentRow["Code"] = MyTable.Rows[0]["Code"];
                CurrentRow["Item"] = MyTable.Rows[0]["Name"];
            }
            MyTable = null;
            return true;
        }
        /// <summary>
        /// Copies an item's master data into the row: IDs, code, name, units, account, VAT type,
        /// excise rate and, for fixed assets, the cost centre and default amounts. It returns false
        /// when the ID cannot be loaded. It sets ResetingFlag first, so none of these writes
        /// re-runs the handler's cases.
        /// </summary>
        bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // "0" or "" unlinks the item. Every item-derived column is cleared, including cost
            // unit, cost centre and the register-unit columns. Quantity, Price and Amount are
            // kept.
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["OA_CostUnitID"] = 0;
                CurrentRow["Cost unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["Unit"] = "";
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["ExciseRate"] = 0;
                CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                return true;
            }
            // int.Parse throws on non-numeric text. When the call comes from OnColumnChanging, the
            // catch there ends the case.
            if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                // The cost unit is only overwritten when the item has one, so a cost unit entered
                // earlier survives an item without one.
                if (MyItem.OA_CostUnitID != 0)
                {
                    CurrentRow["OA_CostUnitID"] = MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = MyItem.CostUnit;
                }
                #region Cost Centre
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    // The fixed-asset record is loaded with the same ID as the item.
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    }
                }
                #endregion
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["Item VAT type"] = MyItem.VATType;
                // With _Rate at 0 the ExciseRate column keeps its old value. Otherwise, for
                // example, an item excise of 10 with StockRegisterRate 2 and _Rate 1 gives 10 / 2
                // / 1 = 5.
                if (_Rate != 0)
                {
                    CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) / _Rate;
                }
                // двойные единицы измерения
                if (MyItem.HasDoubleRegisterUnit)
                {
                    // For double-unit items the row shows the sale unit and its ID, while the
                    // item's own stock unit is kept in the register-unit columns.
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {
                    // Without a double unit, all four register columns are reset, so nothing is
                    // left over from a previous item.
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }

                if (MyItem.ItemType != ItemTypeENUM.Service)
                {
                    // Тип операции инвоис- расходы - только для услуг
                    CurrentRow["Is invoice expense"] = false;
                }

                //Если у осн. ср-ва остаточная стоимость больше 0, то подставить это значение, как цену и кол-во
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset && MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                {
                    // The asset values are filled in only when the asset has quantity and balance
                    // cost and the row has neither a quantity nor an amount yet. Values the user
                    // has typed are never overwritten.
                    if (MyFixedAssets.Quantity > 0
                        && MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString()) == 0
                        && MyFixedAssets.BalanceCost > 0
                        && MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Amount"].ToString()) == 0)
                    {
                        CurrentRow["Quantity"] = MyFixedAssets.Quantity;
                        double NewVAT = MyFixedAssets.VAT;
                        // In the register currency, Amount is BalanceCost plus the asset's VAT,
                        // unrounded.
                        double NewAmount = MyFixedAssets.BalanceCost + NewVAT;
                        if (OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                        {
                            // In another currency both values are divided by _Rate, with 0 treated
                            // as 1, and rounded. For example, BalanceCost 1000, VAT 210 and _Rate
                            // 2 give Amount 605 and VAT 105.
                            NewVAT = Math.Round(MyFixedAssets.VAT / (_Rate == 0 ? 1 : _Rate), 2);
                            NewAmount = Math.Round((MyFixedAssets.BalanceCost + MyFixedAssets.VAT) / (_Rate == 0 ? 1 : _Rate), 2);
                        }
                        CurrentRow["Amount"] = NewAmount;
                        CurrentRow["VAT"] = NewVAT;
                    }
                }
            }
            else
            {
                // An ID that cannot be loaded clears only the ID, code and name, and the edit is
                // rejected.
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves typed text to an item. It first asks MyItem for an ID plus a weight; if that
        /// fails, it looks for an exact Code in OA_Items. The result is written to the row through
        /// SetOA_ItemsID.
        /// </summary>
        bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Empty text changes nothing and counts as success.
            if (NewValue == "")
            {
                return true;
            }
            string ItemID = "";
            double TempWeight = 0;
            // Fills TempWeight by reference along with the ID. An empty ID means this route found
            // nothing.
            ItemID = MyItem.GetIDAndWeightByCode(NewValue, ref TempWeight, ActiveDatabase);
            if (ItemID != "")
            {
                if (SetOA_ItemsID(ItemID, CurrentRow))
                {
                    // The flag is dropped so that the Quantity write runs the Quantity case, which
                    // recomputes Amount, Excise and VAT and raises totals. That nested call clears
                    // the flag at its end, so it is set again right after.
                    ResetingFlag = false;
                    CurrentRow["Quantity"] = TempWeight;
                    ResetingFlag = true;
                    // False makes OnColumnChanging copy the row's current Code, which
                    // SetOA_ItemsID just wrote, into the proposed value.
                    return false;
                }
            }
            // Reached when the first route finds no ID or SetOA_ItemsID rejects it: the text is
            // matched exactly against OA_Items.Code.
            ItemID = MyDORVOTRO_Tools.GetValue(
                "OA_ItemsID",
                "OA_Items",
                "Code =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // Error 51111 is logged when no code matches.
            if (ItemID == "")
            {
                ActiveDatabase.ErrorAdd(
                    51111,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetItem",
                    "JaldaDor",
                    0);
                return false;
            }
            return SetOA_ItemsID(ItemID, CurrentRow);
        }
        /// <summary>
        /// The same as SetItem without the weight route: the text must match OA_Items.Code exactly,
        /// an unknown code logs 51111, and a match is applied through SetOA_ItemsID.
        /// </summary>
        bool SetCode(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "")
            {
                return true;
            }
            string ItemID = "";
            ItemID = MyDORVOTRO_Tools.GetValue(
                "OA_ItemsID",
                "OA_Items",
                "Code =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (ItemID == "")
            {
                ActiveDatabase.ErrorAdd(
                    51111,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow, ""),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "SetCode",
                    "JaldaDor",
                    0);
                return false;
            }
            return SetOA_ItemsID(ItemID, CurrentRow);
        }
    }
}
