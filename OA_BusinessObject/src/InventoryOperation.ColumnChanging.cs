/*
 * Keeps the item rows of an inventory count consistent while they are edited in a DataTable.
 * Handlers for new rows, column changes and row deletion look up items, units, accounts and cost
 * objects in the database. They turn the book and counted quantities into an excess or a shortage,
 * and derive amount, VAT, excise and prime cost from those. The handlers share the ResetingFlag
 * field: while it is true, OnColumnChanging ignores further changes, so values a handler writes
 * into the same row are not processed again. Failed lookups report through ActiveDatabase.ErrorAdd
 * and put the old value back as the proposed value. After most recalculations the document totals
 * are summed and passed to TotalsChangedEvent subscribers.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class InventoryOperation : IDisposable
    {
        /// <summary>
        /// Validates a row's quantities, reports each problem found and returns false if any check
        /// fails. Values are parsed with 8 decimals. A shortage larger than the book balance is an
        /// error for every item type; the remaining checks apply only to commodity items.
        /// </summary>
        private bool CheckQuantities(DataRow CurrentRow)
        {
            bool CheckReturn = true;

            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) > MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8))
            {
                ActiveDatabase.ErrorAdd(
                    51256,
                    "",
                    RecordVisualizer() +
                    "<T>Shortage</T> [" + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) + "]" +
                    "\n" +
                    "<T>Stock balance</T> [" + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) + "]" +
                    "\n" +
                    " <T>Item</T>: [" + CurrentRow["Inventory number"].ToString() + "] " + CurrentRow["Code"].ToString() + " - " + CurrentRow["Item"].ToString()
                    ,
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetItem",
                    "JaldaDor",
                    0);
                CheckReturn = false;
            }

            // For commodities, ActualStockFlag marks a nonzero counted balance below the book
            // balance, or a nonzero shortage below it. WarningFlag marks a nonzero counted balance
            // above a nonzero book balance, or any excess against a nonzero book balance. Example:
            // book 10 and counted 8 sets ActualStockFlag; book 10 and counted 12 sets only
            // WarningFlag.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == (int) ItemTypeENUM.Commodity)
            {
                bool ActualStockFlag = false;
                bool WarningFlag = false;

                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8) != 0 &&
                    MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8) < MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8))
                {
                    ActualStockFlag = true;
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8) != 0 &&
                    MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) != 0 &&
                    MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8) > MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8))
                {
                    WarningFlag = true;
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Excess"].ToString(), 8) != 0 &&
                    MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) != 0 )
                {
                    WarningFlag = true;
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) != 0 &&
                    MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) < MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8))
                {
                    ActualStockFlag = true;
                }

                // Both flags lead to one message. ActualStockFlag wins the choice of code (51254
                // over 51255), and either flag makes the method return false.
                if (ActualStockFlag || WarningFlag)
                {
                    ActiveDatabase.ErrorAdd(
                        ActualStockFlag ? 51254 : 51255,
                        "",
                        RecordVisualizer() +
                        "<T>Stock balance</T> [" + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) + "]" +
                        "\n" +
                        " <T>Actual stock balance</T> [" + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8) + "]" +
                        "\n" +
                        " <T>Item</T>: [" + CurrentRow["Inventory number"].ToString() + "] " + CurrentRow["Code"].ToString() + " - " + CurrentRow["Item"].ToString()
                        ,
                        "",
                        ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "SetItem",
                        "JaldaDor",
                        0);
                    CheckReturn = false;
                }
            }

            return CheckReturn;
        }

        /// <summary>
        /// Decides whether the object may be saved for the given action and returns false at the
        /// first failing check. An error already pending in ActiveDatabase stops it before any new
        /// error is added.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false;

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(
                    51214,
                    "",
                    "You can not use this object.",
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh",
                    "JaldaDor",
                    0);
                return false;
            }

            if (_OA_SalePriceTypesID != 0 && ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(
                    51214,
                    "",
                    "<T>The action is allowed without specifying the type of selling price.</T>" +
                    "\n" +
                    "<T>Sale price type</T> [" + _SalePriceType + "]",
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh",
                    "JaldaDor",
                    0);
                return false;
            }

            // Evaluation copies are limited to 200 transactions that are not start balances,
            // counted in the database; deletions are not limited. An insert is refused once the
            // count reaches 200, an update only once it exceeds 200. So with exactly 200
            // transactions an existing one can still be updated, but no new one can be added.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                String StrTransactionsCounnt = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0",
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout,
                        ActiveDatabase.oCeTrans,
                        ActiveDatabase.oTrans);
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(StrTransactionsCounnt) >= 200) ||
                    (UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(StrTransactionsCounnt) > 200))
                {
                    ActiveDatabase.ErrorAdd(
                        51205,
                        "",
                        "<T>You have reached the maximum number of transactions allowed.</T> (200)",
                        "",
                        ErrorTypeENUM.ErrorType_Permission,
                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckProperties",
                        "JaldaDor",
                        0);
                    return false;
                }
            }

            // Only these four owner VAT types pass; any other value falls through to error 51056.
            switch (_OwnerVATType)
            {
                case (int)VATTypeENUM.Standard: // Не е регистриран по ЗДДС
                case (int)VATTypeENUM.ZeroRate: // Нормален
                case (int)VATTypeENUM.Undefined: //неначислява ДДС
                case (int)VATTypeENUM.Untaxed: // Касов ДДС
                    return true;
            }
            ActiveDatabase.ErrorAdd(
                51056,
                "",
                "<T>Wrong Owner VAT Type.</T> OwnerVATType=" + _OwnerVATType,
                "",
                ErrorTypeENUM.ErrorType_Permission,
                System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                GetType().Name, "CheckProperties",
                "JaldaDor",
                0);
            return false;
        }

        /// <summary>
        /// Recomputes the document totals from scratch by summing Amount, VAT and Excise over the
        /// item rows. Rows in the Deleted state are skipped, because ADO.NET does not allow reading
        /// the current values of a deleted row.
        /// </summary>
        public void CalculateTotals()
        {
            _Amount = 0;
            _VAT = 0;
            _Excise = 0;

            foreach (DataRow dr in ItemsView.Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    _Amount += MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString().Trim(), 8);
                    _VAT += MyDORVOTRO_Tools.GetDoubleValue(dr["VAT"].ToString().Trim(), 8);
                    _Excise += MyDORVOTRO_Tools.GetDoubleValue(dr["Excise"].ToString().Trim(), 8);
                }
            }
        }

        /// <summary>
        /// Totals are recomputed only when there is a subscriber. AcceptChanges runs first: it
        /// commits pending edits and removes deleted rows from the table, so the sums reflect the
        /// rows as they now stand.
        /// </summary>
        private void RiseTotalsEvent()
        {
            if (TotalsChangedEvent != null)
            {
                ItemsView.AcceptChanges();
                CalculateTotals();
                TotalsChangedEvent(_Amount, _VAT, _Excise);
            }
        }

        /// <summary>
        /// After a row is removed, the totals are refreshed and the remaining rows are renumbered
        /// so SequenceNumber runs 1..n without gaps.
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            RiseTotalsEvent();

            ReasignSequenceNumberSequenceNumber();
        }

        /// <summary>
        /// Commits pending changes first so deleted rows are gone, then numbers the rows by
        /// position. It commits again so the new numbers do not stay as pending modifications.
        /// Example: rows 1, 2, 3 with row 2 deleted become 1 and 2.
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            for (int RowNumber = 0; RowNumber < ItemsView.Rows.Count; RowNumber++)
            {
                int NewSequenceNumber = RowNumber + 1;
                ItemsView.Rows[RowNumber]["SequenceNumber"] = NewSequenceNumber;
            }
            ItemsView.AcceptChanges();
        }

        /// <summary>
        /// Returns VATRate only when owner and item are both Standard and the counterparty is
        /// Standard or Undefined; every other combination gives 0. Because &amp;&amp; binds tighter
        /// than ||, the two counterparty tests form the last term of the condition.
        /// </summary>
        private int GenerateVATRate(
            int OwnerVATType,
            int ItemVATType,
            int DebitorCreditorVATType)
        {
            if (OwnerVATType != (int)VATTypeENUM.Standard ||
                ItemVATType != (int)VATTypeENUM.Standard ||
                DebitorCreditorVATType != (int)VATTypeENUM.Standard && DebitorCreditorVATType != (int)VATTypeENUM.Undefined)
            {
                return 0;
            }

            return VATRate;
        }

        /// <summary>
        /// Takes VAT out of a price only when owner and item are Standard and the counterparty is
        /// ZeroRate or Untaxed; otherwise the price comes back unchanged. Example: with VATRate 20,
        /// a price of 120 becomes 120 / 1.2 = 100.
        /// </summary>
        private double GeneratePriceWithoutVAT(
            int OwnerVATType,
            int ItemVATType,
            int DebitorCreditorVATType,
            double Price)
        {
            if (OwnerVATType != (int)VATTypeENUM.Standard ||
                ItemVATType != (int)VATTypeENUM.Standard ||
                DebitorCreditorVATType != (int)VATTypeENUM.ZeroRate &&
                DebitorCreditorVATType != (int)VATTypeENUM.Untaxed)
            {
                return Price;
            }

            return Price / ((100 + VATRate) / 100.0);
        }

        /// <summary>
        /// Fills defaults into a freshly created row. The flag is raised so these assignments are
        /// not processed by OnColumnChanging.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;

            // The new row is not yet in the table at this point, so with 3 existing rows it gets
            // number 4.
            int NewSequenceNumber = ItemsView.Rows.Count + 1;

            args.Row["SequenceNumber"] = NewSequenceNumber;
            // The initial rate comes from the owner's VAT type together with the item's and
            // counterparty's VAT types already present in the new row.
            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), MyDORVOTRO_Tools.GetIntValue(args.Row["DebitorCreditorVATType"].ToString()));

            ResetingFlag = false;
        }
        /// <summary>
        /// Handles a proposed change to one column. It validates or resolves the new value, writes
        /// the dependent columns of the same row, and in most cases refreshes the totals. When
        /// validation fails, ProposedValue is replaced with the current value, so the edit has no
        /// effect.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            double TransactionAmountTempTransferFactor = 1;
            double TransactionPriceTempTransferFactor = 1;

            // Set by the outer call before it writes other columns; each of those writes raises
            // ColumnChanging again and ends here, so no case runs twice.
            if (ResetingFlag == true)
                return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        // The VAT rate and the totals are refreshed even when the item is
                        // rejected; they then use the row's existing values.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        SetVATRateAndVAT(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "Code":
                    case "Inventory number":
                        // Both columns resolve the item through SetItem; the third argument tells
                        // it whether the value is a code or an inventory number.
                        if (args.Column.ColumnName == "Code")
                        {
                            if (!SetItem(args.ProposedValue.ToString(), args.Row, true))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                        }
                        else
                        {
                            if (!SetItem(args.ProposedValue.ToString(), args.Row, false))
                            {
                                args.ProposedValue = args.Row[args.Column.ColumnName];
                                ResetingFlag = true;
                            }
                        }
                        ResetingFlag = true;
                        SetVATRateAndVAT(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "Stock balance":
                    case "Actual stock balance":
                        // During ColumnChanging the proposed value is not yet stored in the row.
                        // It is therefore written explicitly, with the flag set, before the unit
                        // conversion reads it. After a failed check, this writes back the old
                        // value.
                        if (!CheckQuantities(args.ProposedValue.ToString(), args.Row, args.Column.ColumnName))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row[args.Column.ColumnName] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        CalculateActualStockInBalanceUnit(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "Stock balance unit":
                        ResetingFlag = true;
                        // Resolves the typed unit name to its ID, doubling single quotes inside
                        // the N'' literal; an unknown name reverts the edit. Both name and ID are
                        // written so that the conversion below sees the new unit.
                        String StrValue = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + args.ProposedValue.ToString().Replace("'", "''") + "'",
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);

                        if (StrValue != "")
                        {
                            args.Row[args.Column.ColumnName] = args.ProposedValue.ToString();
                            args.Row["OA_StockUnitsIDStockBalance"] = MyDORVOTRO_Tools.GetIntValue(StrValue);
                        }
                        else
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                        CalculateActualStockInBalanceUnit(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "Actual stock balance unit":
                        ResetingFlag = true;
                        // Same as the stock balance unit, but for the unit of the counted
                        // quantity, whose ID is kept in OA_StockUnitsIDActualStockUnit.
                        String StrValue2 = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + args.ProposedValue.ToString().Replace("'", "''") + "'",
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);

                        if (StrValue2 != "")
                        {
                            args.Row[args.Column.ColumnName] = args.ProposedValue.ToString();
                            args.Row["OA_StockUnitsIDActualStockUnit"] = MyDORVOTRO_Tools.GetIntValue(StrValue2);
                        }
                        else
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                        CalculateActualStockInBalanceUnit(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsIDStockBalance":
                        ResetingFlag = true;
                        // Reverse lookup from a unit ID to its name, keeping "Stock balance unit"
                        // in step. When no unit is found, the name stays as it was and the
                        // proposed ID is not reverted.
                        String StrValue3 = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()),
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);

                        if (StrValue3 != "")
                        {
                            args.Row["Stock balance unit"] = StrValue3;
                            args.Row[args.Column.ColumnName] = args.ProposedValue.ToString();
                        }
                        CalculateActualStockInBalanceUnit(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsIDActualStockUnit":
                        ResetingFlag = true;
                        // Same reverse lookup for the counted unit, keeping "Actual stock balance
                        // unit" in step.
                        String StrValue4 = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()),
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);

                        if (StrValue4 != "")
                        {
                            args.Row["Actual stock balance unit"] = StrValue4;
                            args.Row[args.Column.ColumnName] = args.ProposedValue.ToString();
                        }
                        CalculateActualStockInBalanceUnit(args.Row);
                        RiseTotalsEvent();
                        break;
                    case "Excess":
                        if (!CheckQuantities(args.ProposedValue.ToString(), args.Row, args.Column.ColumnName))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        double ExcessValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);

                        // A negative excess is put back to the old value and the row is not
                        // recalculated.
                        if (ExcessValue < 0)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            break;
                        }

                        // The counted balance is rebuilt as book balance (in the counted unit)
                        // plus excess, and the shortage is cleared, so only one of the two is
                        // nonzero. Example: balance 10 with excess 2 gives an actual stock balance
                        // of 12.
                        args.Row["Actual stock balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Balance stock in actual unit"].ToString(), 8) + ExcessValue, 8);
                        args.Row["Excess"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Shortage"] = 0;
                        CalculateAmounts(args.Row);
                        break;
                    case "Shortage":
                        if (!CheckQuantities(args.ProposedValue.ToString(), args.Row, args.Column.ColumnName))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        double ShortageValue = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);

                        // A negative shortage is put back to the old value and the row is not
                        // recalculated.
                        if (ShortageValue < 0)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            break;
                        }

                        // The counted balance becomes book balance minus shortage, and the excess
                        // is cleared. Example: 10 minus a shortage of 3 gives 7.
                        args.Row["Actual stock balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Balance stock in actual unit"].ToString(), 8) - ShortageValue, 8);
                        args.Row["Shortage"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Excess"] = 0;
                        CalculateAmounts(args.Row);
                        break;
                    case "Price":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // Amount is shortage times price, rounded to 2 decimals. VAT is then taken
                        // out of that amount as a gross figure, Amount / (1 + 100 / VATRate).
                        // Example: amount 120 at rate 20 gives VAT 120 / 6 = 20.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Amount":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // An amount typed directly fixes the price as amount divided by shortage.
                        // With no shortage the price is 0 rather than a division by zero. Example:
                        // 120 / 3 = 40. VAT is derived from the amount as in the Price case.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8) != 0)
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "ExciseRate":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // Excise is shortage times excise rate, rounded to 2 decimals.
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;
                    case "Excise":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // A typed excise fixes the rate as excise divided by shortage, or 0 when
                        // there is no shortage.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        args.Row["ExciseRate"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8) != 0)
                            args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Shortage"].ToString(), 8);
                        RiseTotalsEvent();
                        break;
                    case "VATRate":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // VAT is re-derived from the current amount with the new rate; a rate of 0
                        // gives VAT 0.
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "VAT":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref TransactionAmountTempTransferFactor, ref TransactionPriceTempTransferFactor))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // A typed VAT is only rounded; the amount and the rate stay as they are.
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;
                    case "Register parent account":
                        ResetingFlag = true;
                        // Resolves the account name to its ID. When no account matches, the ID
                        // becomes 0 and the proposed name is replaced with an empty string, which
                        // clears the column.
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'",
                                ActiveDatabase.DBCeConnection,
                                ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                            args.ProposedValue = "";
                        break;
                    case "OA_AccountsID":
                        ResetingFlag = true;
                        // Keeps the account name in step with a typed ID; the ID itself is
                        // accepted without a check.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()),
                                ActiveDatabase.DBCeConnection,
                                ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.oTrans);
                        break;
                    case "Cost centre":
                        // Cost centre, counterparty, expense account and cost unit columns are
                        // handed to helpers that resolve the related record; a false result
                        // reverts the edit.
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
                    case "OA_DebitorCreditorID":
                        if (!SetDebitorCreditorByID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Identity number":
                        if (!SetDebitorCreditor(args.ProposedValue.ToString(), args.Row))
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
                    case "Unit prime cost":
                        ResetingFlag = true;
                        // Prime cost is excess times unit prime cost and is not rounded here;
                        // CalculateAmounts rounds it to 2 decimals later.
                        args.Row["Unit prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excess"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Unit prime cost"].ToString(), 8);
                        RiseTotalsEvent();
                        break;
                    case "Prime cost":
                        ResetingFlag = true;
                        // A typed prime cost fixes the unit cost as prime cost divided by excess,
                        // or 0 when there is no excess.
                        args.Row["Prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Unit prime cost"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excess"].ToString(), 8) != 0)
                            args.Row["Unit prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Prime cost"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excess"].ToString(), 8);
                        RiseTotalsEvent();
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
            catch
            {
            }
            // Exceptions from any case are discarded, and the flag is cleared here in every path
            // so the next edit is handled again. Helpers such as SetCostUnit leave the flag set
            // and depend on this line.
            ResetingFlag = false;
        }

        /// <summary>
        /// Resolves a cost unit name to OA_CostUnitID. A blank name clears the ID to DBNull and
        /// succeeds. An unknown name adds error 51052 and returns false, and the caller then
        /// reverts the edit. The flag is raised and left set for OnColumnChanging to clear.
        /// </summary>
        private bool SetCostUnit(String NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostUnitID"] = DBNull.Value; return true;
            }
            String StrValue = "";
            StrValue = MyDORVOTRO_Tools.GetValue("OA_CostUnitID", "OA_CostUnit", "Name =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);

            if (StrValue == "")
            {
                ActiveDatabase.ErrorAdd(
                    51052,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetCostUnit",
                    "JaldaDor",
                    0);
                return false;
            }
            else
                CurrentRow["OA_CostUnitID"] = int.Parse(StrValue); return true;
        }
        /// <summary>
        /// Resolves a cost unit ID to its name. "0" or a blank value clears the name and succeeds;
        /// an unknown ID adds error 51053. RegetResponsibePersone runs only after a successful
        /// lookup, because both other branches return before it.
        /// </summary>
        private bool SetOA_CostUnitID(String NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost Unit"] = ""; 
                return true;
            }
            String StrValue = "";
            StrValue = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID = " + MyDORVOTRO_Tools.GetIntValue(NewValue),
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);

            if (StrValue == "")
            {
                ActiveDatabase.ErrorAdd(
                    51053,
                    "",
                    "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetOA_CostUnitID",
                    "JaldaDor",
                    0);
                return false;
            }
            else
                CurrentRow["Cost Unit"] = StrValue;  RegetResponsibePersone(CurrentRow); return true;
        }

        /// <summary>
        /// Recomputes the money columns from the quantities: a shortage is charged at price and
        /// excise rate, and an excess is valued at unit prime cost. All results are rounded to 2
        /// decimals. Example: shortage 3, price 40, VATRate 20, excise rate 0.5 gives amount 120,
        /// VAT 20 and excise 1.5.
        /// </summary>
        private void CalculateAmounts(
            DataRow CurrentRow
            )
        {
            ResetingFlag = true;
            CurrentRow["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Price"].ToString(), 8), 2);
            CurrentRow["VAT"] = 0;
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8) != 0)
            {
                CurrentRow["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8)), 2);
            }
            CurrentRow["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Shortage"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString(), 8), 2);
            CurrentRow["Prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Excess"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Unit prime cost"].ToString(), 8), 2);
        }

        /// <summary>
        /// Converts the book balance into the counted unit and splits the difference into excess or
        /// shortage. It writes Excess and Shortage without raising the flag itself, so callers must
        /// set ResetingFlag first. Otherwise those writes would be processed again by
        /// OnColumnChanging.
        /// </summary>
        private void CalculateActualStockInBalanceUnit(
            DataRow CurrentRow
            )
        {
            // MyItem is reused across calls and reloaded only when the row refers to a different
            // item. If loading fails, the method returns with the row unchanged.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != MyItem.ID)
            {
                if (MyItem.GetByID(
                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()),
                    ActiveDatabase,
                    true, 0) == false)
                    return;
            }

            // Factor is the stock-balance unit's rate divided by the counted unit's rate. Example:
            // rates 12 and 1 give factor 12, so a balance of 2 becomes 24. A counted-unit rate of
            // 0 leaves the factor at 0, and the converted balance becomes 0.
            double ActualRate = MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDActualStockUnit"].ToString()));
            double Factor = 0;

            if (ActualRate != 0)
                Factor = MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDStockBalance"].ToString())) / ActualRate;

            CurrentRow["Balance stock in actual unit"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) * Factor;
            CurrentRow["Excess"] = 0;
            CurrentRow["Shortage"] = 0;

            // Both columns are reset first so only one ends up nonzero. A zero or positive
            // difference is a shortage, and a negative one becomes a positive excess. Example: 24
            // - 20 gives shortage 4, while 24 - 26 gives excess 2.
            double Difference = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Balance stock in actual unit"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Actual stock balance"].ToString(), 8), 8);
            if (Difference < 0)
            {
                Difference *= -1;
                CurrentRow["Excess"] = Difference;
            }
            else
            {
                CurrentRow["Shortage"] = Difference;
            }

            double TransactionAmountTempTransferFactor = MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDStockBalance"].ToString())) / MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDActualStockUnit"].ToString()));
            // The item's excise rate is converted from its excise unit to the counted unit and
            // divided by _Rate. When _Rate is 0, the row keeps its existing excise rate. The
            // amounts are then refreshed from the new quantities.
            if (_Rate != 0)
            { 
                CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) * MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDActualStockUnit"].ToString())) / _Rate;
            }
            CalculateAmounts(CurrentRow);
        }
    }
}
