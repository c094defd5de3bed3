/*
 * Keeps one entry row's linked columns consistent when a single field is edited: the
 * second-currency rate, debit and credit equivalents in both currencies, quantities, stock values,
 * stock unit, cash-flow category and related entry. Most Set methods take the new value as a
 * string plus the DataRow. They run checks such as CheckMinusValue, CheckStockAccont and
 * CheckCostCentre, and return false when an edit is refused. On success they zero the opposite
 * debit or credit side, so an entry carries only one side, and recompute dependent columns,
 * rounding products to 8 decimals. Stock setters end with CalculateAmountByStockValues so amounts
 * follow stock, and first-currency equivalent setters end with SetReverseEntry.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using GalmeBex;


namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Once rate changes, set all dependant values too
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetRate2(string NewValue, DataRow CurrentRow)
        {
            // The shared SecondSetValue flag is raised before any check, so it stays set even when
            // the method later returns false.
            SecondSetValue = true;
            if (
                !CheckIsRateFix(MyORIS_Tools.GetDoubleValue(NewValue), MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString()), "SetRate2", CurrentRow))
                return false;

            // Both second-currency equivalents are recomputed from the amounts times the new rate
            // and rounded to 8 places. For example, Debit amount 100 and NewValue 1.5 give Debit
            // equivalent2 150, while a zero Credit amount gives Credit equivalent2 0. Rate2 itself
            // is not assigned here.
            CurrentRow["Debit equivalent2"] =
                Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) *
                           MyORIS_Tools.GetDoubleValue(NewValue), 8);
            CurrentRow["Credit equivalent2"] =
                Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) *
                           MyORIS_Tools.GetDoubleValue(NewValue), 8);

            // Returns true once both equivalents are written; no other column changes.
            return true;
        }

        /// <summary>
        /// Set debit equivalent and base on rate change debit amount or rate
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetDebitequivalent(string NewValue, DataRow CurrentRow)
        {
            // The license check comes before the flag, so on refusal this method neither raises
            // SecondSetValue nor writes to the row.
            if (!SingleCurrencyLicenseAnalizer(CurrentRow, "SetDebitequivalent"))
                return false;

            SecondSetValue = true;
            if (
                !CheckIsRateFix(MyORIS_Tools.GetDoubleValue(NewValue), MyORIS_Tools.GetDoubleValue(CurrentRow["Debit equivalent"].ToString()), "SetDebitequivalent", CurrentRow))
                return false;

            // A negative equivalent is refused before any column is written.
            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetDebitequivalent", CurrentRow))
                return false;

            // A non-zero debit equivalent clears the credit equivalent, keeping the entry on one
            // side; a zero value leaves the credit side as it was.
            if (MyORIS_Tools.GetDoubleValue(NewValue) != 0) CurrentRow["Credit equivalent"] = 0;

            // With a fixed rate the amount follows the new equivalent; without one the rate
            // follows it. The edited equivalent column itself is not assigned in this method.
            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()))
            {
                // Both guards avoid dividing by a zero Rate and skip rows with no debit amount
                // yet, in which case nothing else changes.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) != 0 &&
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString()) != 0)
                {
                    // Example: NewValue 200 and Rate 2 give Debit amount 100. This quotient is not
                    // rounded, unlike the equivalent2 product below it.
                    CurrentRow["Debit amount"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                 MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString());
                    // The second currency is moved to the debit side and recomputed from the new
                    // amount, e.g. amount 100 and Rate2 0.9 give Debit equivalent2 90.
                    CurrentRow["Credit equivalent2"] = 0;
                    CurrentRow["Debit equivalent2"] =
                        Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) *
                                   MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString()), 8);

                }
            }
            else
            {
                // Example: Debit amount 50 and NewValue 200 give Rate 4. With a zero Debit amount
                // the rate is left unchanged, avoiding division by zero.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) != 0)
                    CurrentRow["Rate"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                         MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString());

            }
            // SetReverseEntry runs on every successful path, after the row's values have been
            // updated.
            SetReverseEntry(CurrentRow);
            return true;
        }

        /// <summary>
        /// Set credit equivalent and base on rate change credit amount or rate
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetCreditEquivalent(string NewValue, DataRow CurrentRow)
        {
            // Credit-side twin of SetDebitequivalent; the license check again comes before the
            // flag.
            if (!SingleCurrencyLicenseAnalizer(CurrentRow, "SetCreditEquivalent"))
                return false;

            SecondSetValue = true;
            if (
                !CheckIsRateFix(MyORIS_Tools.GetDoubleValue(NewValue), MyORIS_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString()), "SetCreditEquivalent", CurrentRow))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetCreditEquivalent", CurrentRow))
                return false;

            // Clearing the debit equivalent keeps the entry on the credit side only.
            if (MyORIS_Tools.GetDoubleValue(NewValue) != 0) CurrentRow["Debit equivalent"] = 0;

            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()))
            {
                // The fixed-rate path needs both a credit amount and a non-zero Rate; otherwise it
                // changes nothing.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) != 0 &&
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString()) != 0)
                {
                    // Example: NewValue 300 and Rate 3 give Credit amount 100. Credit equivalent2
                    // then becomes 100 times Rate2, rounded to 8 places.
                    CurrentRow["Credit amount"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                  MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString());
                    CurrentRow["Debit equivalent2"] = 0;
                    CurrentRow["Credit equivalent2"] =
                        Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) *
                                   MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString()), 8);

                }
            }
            else
            {
                // Example: Credit amount 40 and NewValue 100 give Rate 2.5.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) != 0)
                    CurrentRow["Rate"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                         MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString());

            }
            // As in the debit variant, the reverse entry is refreshed only after a successful
            // update.
            SetReverseEntry(CurrentRow);
            return true;
        }

        /// <summary>
        /// Set debit equivalent2 and base on rate2 change debit amount or rate2
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetDebitequivalent2(string NewValue, DataRow CurrentRow)
        {
            // Second-currency edits need both the single-currency and the multi-currency license
            // checks to pass, in that order.
            if (!SingleCurrencyLicenseAnalizer(CurrentRow, "SetDebitequivalent2"))
                return false;

            if (!MultyCurrencyLicenseAnalizer(CurrentRow, "SetDebitequivalent2"))
                return false;

            SecondSetValue = true;
            if (
                !CheckIsRateFix(MyORIS_Tools.GetDoubleValue(NewValue), MyORIS_Tools.GetDoubleValue(CurrentRow["Debit equivalent2"].ToString()), "SetDebitequivalent2", CurrentRow))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetDebitequivalent2", CurrentRow))
                return false;

            // A non-zero debit equivalent2 clears the credit equivalent2.
            if (MyORIS_Tools.GetDoubleValue(NewValue) != 0) CurrentRow["Credit equivalent2"] = 0;

            // Same split as the first-currency setters, but driven by Rate2. A fixed rate
            // recomputes the amount; otherwise Rate2 is derived.
            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()))
            {
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) != 0 &&
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString()) != 0)
                {
                    // Example: NewValue 180 and Rate2 1.8 give Debit amount 100. Debit equivalent
                    // then becomes 100 times Rate, rounded to 8 places, and the credit equivalent
                    // is cleared.
                    CurrentRow["Debit amount"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                 MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString());
                    CurrentRow["Credit equivalent"] = 0;
                    CurrentRow["Debit equivalent"] =
                        Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) *
                                   MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString()), 8);
                }
            }
            else
            {
                // Example: Debit amount 100 and NewValue 90 give Rate2 0.9.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString()) != 0)
                    CurrentRow["Rate2"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                          MyORIS_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString());
            }
            // Unlike the first-currency setters, this one does not call SetReverseEntry.
            return true;
        }

        /// <summary>
        /// Set credit equivalent2 and base on rate2 change credit amount or rate2
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetCreditEquivalent2(string NewValue, DataRow CurrentRow)
        {
            // Credit-side twin of SetDebitequivalent2, with the same two license checks in the
            // same order.
            if (!SingleCurrencyLicenseAnalizer(CurrentRow, "SetCreditEquivalent2"))
                return false;

            if (!MultyCurrencyLicenseAnalizer(CurrentRow, "SetCreditEquivalent2"))
                return false;

            SecondSetValue = true;
            if (
                !CheckIsRateFix(MyORIS_Tools.GetDoubleValue(NewValue), MyORIS_Tools.GetDoubleValue(CurrentRow["Credit equivalent2"].ToString()), "SetCreditEquivalent2", CurrentRow))
                return false;

            // A non-zero credit equivalent2 clears Debit equivalent2.
            if (MyORIS_Tools.GetDoubleValue(NewValue) != 0) CurrentRow["Debit equivalent2"] = 0;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetCreditEquivalent2", CurrentRow))
                return false;

            // With a fixed rate, Credit amount is recomputed through Rate2 and the first-currency
            // equivalent follows it; otherwise Rate2 is derived from the amount.
            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()))
            {
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) != 0 &&
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString()) != 0)
                {
                    // Example: NewValue 50 and Rate2 0.5 give Credit amount 100. Credit equivalent
                    // then becomes 100 times Rate, rounded to 8 places.
                    CurrentRow["Credit amount"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                  MyORIS_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString());
                    CurrentRow["Debit equivalent"] = 0;
                    CurrentRow["Credit equivalent"] =
                        Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) *
                                   MyORIS_Tools.GetDoubleValue(CurrentRow["Rate"].ToString()), 8);

                }
            }
            else
            {
                // Example: Credit amount 200 and NewValue 100 give Rate2 0.5.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString()) != 0)
                    CurrentRow["Rate2"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                          MyORIS_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString());
            }
            // No reverse-entry refresh here either.
            return true;
        }

        private bool CheckIsRateFix(double NewwValue, double OldValue, string ErroSource, DataRow CurrentRow, bool IsRateFiltedChecker = false)
        {
            return true;
        }

        /// <summary>
        /// Set debit stock
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetDebitquantity(string NewValue, DataRow CurrentRow)
        {
            // The flag is raised first, so it is set even for empty input.
            SecondSetValue = true;
            // Only the literal strings "0" and "" take this path. They clear debit stock and
            // recompute amounts without any stock, cost-centre or sign check.
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["Debit stock"] = 0;
                CurrentRow["Debit stock available"] = 0;
                CalculateAmountByStockValues(CurrentRow);
                return true;
            }

            // Stock account, cost centre and sign are checked in that order; the first failure
            // returns false before the row is touched.
            if (!CheckStockAccont(NewValue, CurrentRow, "Debit quantity"))
                return false;

            if (!CheckCostCentre(NewValue, CurrentRow, "SetDebitquantity"))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetDebitquantity", CurrentRow))
                return false;

            // Text such as "0.00" parses to zero but misses the string test above, so it lands in
            // the branch below.
            double DValue = MyORIS_Tools.GetDoubleValue(NewValue);

            if (DValue == 0)
            {
                // Debit stock is cleared only if the row already had a debit quantity, and this
                // path returns without recalculating amounts.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) != 0)
                {
                    CurrentRow["Debit stock"] = 0;
                    CurrentRow["Debit stock available"] = 0;
                }
                return true;
            }

            // A positive quantity moves the entry to the debit side by clearing every credit
            // quantity and stock column.
            CurrentRow["Credit quantity"] = 0;
            CurrentRow["Credit stock"] = 0;
            CurrentRow["Credit stock available"] = 0;
            // Example: quantity 3 and Stock register rate 2.5 give Debit stock 7.5, rounded to 8
            // places. Available stock starts equal to it, and Debit quantity itself is not
            // assigned here.
            CurrentRow["Debit stock"] =
                Math.Round(
                    DValue *
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString()),
                    8);
            CurrentRow["Debit stock available"] = CurrentRow["Debit stock"];

            // Amounts are recalculated from the new stock values as the last step.
            CalculateAmountByStockValues(CurrentRow);
            return true;
        }

        /// <summary>
        /// Set Credit stock
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetCreditquantity(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // For "0" or "", a row that had a credit quantity first has its fixed-rate state
            // cleared. Credit stock is then zeroed and amounts recalculated, with no checks run.
            if (NewValue == "0" || NewValue == "")
            {
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) != 0)
                    ClearIsRateFixed(CurrentRow);
                CurrentRow["Credit stock"] = 0;
                CurrentRow["Credit stock available"] = 0;
                CalculateAmountByStockValues(CurrentRow);
                return true;
            }

            // Same check chain as SetDebitquantity, in the same order.
            if (!CheckStockAccont(NewValue, CurrentRow, "Credit quantity"))
                return false;

            if (!CheckCostCentre(NewValue, CurrentRow, "SetCreditquantity"))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetCreditquantity", CurrentRow))
                return false;

            double DValue = MyORIS_Tools.GetDoubleValue(NewValue);
            // A value that parses to zero but was not literally "0" clears credit stock only when
            // a credit quantity existed, and skips the amount recalculation.
            if (DValue == 0)
            {
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) != 0)
                {
                    CurrentRow["Credit stock"] = 0;
                    CurrentRow["Credit stock available"] = 0;
                }
                return true;
            }

            // A positive credit quantity wipes the whole debit side, amounts and both equivalents
            // included, not only the stock columns.
            CurrentRow["Debit amount"] = 0;
            CurrentRow["Debit equivalent"] = 0;
            CurrentRow["Debit equivalent2"] = 0;
            CurrentRow["Debit quantity"] = 0;
            CurrentRow["Debit stock"] = 0;
            CurrentRow["Debit stock available"] = 0;

            // Single-unit items derive credit stock from the register rate, e.g. quantity 4 at
            // rate 0.25 gives 1. Items with a double registration unit take it from
            // CalculateCreditStock instead.
            if (!MyORIS_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Credit stock"] =
                    Math.Round(DValue *
                               MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString()), 8);
            }
            else
            {
                CalculateCreditStock(NewValue, CurrentRow);
            }
            // Available credit stock is copied from whichever branch set Credit stock.
            CurrentRow["Credit stock available"] = CurrentRow["Credit stock"];

            CalculateAmountByStockValues(CurrentRow);
            return true;

        }

        /// <summary>
        /// CalculateAvarageStockByQuantity gets the row's account, cost centre and cost-centre
        /// group ids, the quantity and the row's position, and hands back the credit stock value
        /// through the ref Total.
        /// </summary>
        private void CalculateCreditStock(string NewValue, DataRow CurrentRow)
        {
            // The row's zero-based position within its own table is passed along with the ids.
            int RowIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow);

            // Total starts at 0 and receives its value through the ref parameter.
            double Total = 0;
            CalculateAvarageStockByQuantity(MyORIS_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), MyORIS_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(CurrentRow["OA_CostCentreGroupID"].ToString()), MyORIS_Tools.GetDoubleValue(NewValue), ref Total, RowIndex);
            CurrentRow["Credit stock"] = Total;
            return;
        }

        /// <summary>
        /// Set stock register rate (debit or credit)
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetRegisterRate(string NewValue, DataRow CurrentRow)
        {
            // Raises the shared flag before anything is written.
            SecondSetValue = true;
            double DoubleNewValue = MyORIS_Tools.GetDoubleValue(NewValue);
            // The raw string is stored in the column, while the parsed copy is used for the
            // products below.
            CurrentRow["Stock register rate"] = NewValue;
            // Each side is recomputed only when its quantity is non-zero. If both are non-zero,
            // the credit block runs last and leaves debit stock at 0.
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) != 0)
            {
                CurrentRow["Credit stock"] = 0;
                CurrentRow["Credit stock available"] = 0;
                // Example: rate 2 and Debit quantity 5 give Debit stock 10.
                CurrentRow["Debit stock"] = Math.Round(
                    DoubleNewValue *
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()), 8);
                CurrentRow["Debit stock available"] = CurrentRow["Debit stock"];
            }
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) != 0)
            {
                CurrentRow["Debit stock"] = 0;
                CurrentRow["Debit stock available"] = 0;
                // Example: rate 0.5 and Credit quantity 10 give Credit stock 5.
                CurrentRow["Credit stock"] = Math.Round(
                    DoubleNewValue *
                    MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()), 8);
                CurrentRow["Credit stock available"] = CurrentRow["Credit stock"];
            }
            // Amounts are recalculated even when neither quantity is set.
            CalculateAmountByStockValues(CurrentRow);
            return true;
        }

        /// <summary>
        /// Set stock unit and check it for existance
        /// </summary>
        /// <param name="OA_StockUnitsID"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetStockUnit(int OA_StockUnitsID, DataRow CurrentRow)
        {
            // MyItemProperties[0] row 0 supplies the item's own unit data and MyItemProperties[1]
            // its related units. Both tables and that first row must exist before this runs.
            if (MyORIS_Tools.GetBooleanValue(MyItemProperties[0].Rows[0]["HasDoubleRegisterUnit"].ToString()))
            {
                // Double-unit items always take the sale unit, whatever id was passed in, with a
                // register rate of 0.
                CurrentRow["Unit"] = MyItemProperties[0].Rows[0]["Sale unit"];
                CurrentRow["OA_StockUnitsID"] = MyItemProperties[0].Rows[0]["OA_StockUnitsID_SaleUnit"];
                CurrentRow["Stock register rate"] = 0;
            }
            else
                if (OA_StockUnitsID == MyORIS_Tools.GetIntValue(MyItemProperties[0].Rows[0]["OA_StockUnitsID"].ToString()))
                {
                    // The item's base unit converts at rate 1.
                    CurrentRow["Unit"] =MyItemProperties[0].Rows[0]["Unit"];
                    CurrentRow["Stock register rate"] = 1;
                }
                 else
                 {
                     // Otherwise the id is searched among the related units; the first match
                     // supplies the rate and the unit name.
                     bool FoundFlag = false;
                     for (int i = 0; i <MyItemProperties[1].Rows.Count; i++)
                     {
                         if (OA_StockUnitsID == MyORIS_Tools.GetIntValue(MyItemProperties[1].Rows[i]["RelatedOA_StockUnitsID"].ToString()))
                         {
                             CurrentRow["Stock register rate"] =MyItemProperties[1].Rows[i]["StockRegisterRate"];
                             CurrentRow["Unit"] = MyItemProperties[1].Rows[i]["Unit"];
                             FoundFlag = true;
                             break;
                         }

                     }

                     // An unknown unit logs error 51060 with the item code and name and the unit
                     // name read from OA_StockUnits, then returns false. Unit and Stock register
                     // rate keep their previous values.
                     if (!FoundFlag)
                     {
                         ActiveDatabase.ErrorAdd(51060, "", "<T>Item</T> [" + MyItemProperties[0].Rows[0]["Code"] + " - " + MyItemProperties[0].Rows[0]["Name"] + "] <T>Unit</T> [" + MyORIS_Tools.GetValue("[Unit]", "[OA_StockUnits]", "OA_StockUnitsID = " + OA_StockUnitsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStockUnit", "JaldaDor", 0);
                         return false;
                     }
                 }
            // Every path that found a unit returns true.
            return true;
        }

        /// <summary>
        /// Based on stock register date calculate stock values
        /// </summary>
        /// <param name="CurrentRow"></param>
        private void SetStockValues(DataRow CurrentRow)
        {
            // Rows with a double registration unit are left as they are.
            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
                return;

            // Both sides are recomputed unconditionally, and a zero quantity simply gives zero
            // stock. For example, Debit quantity 6 at rate 1.5 gives 9.
            CurrentRow["Debit stock"] =
                Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) *
                           MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString()), 8);

            CurrentRow["Credit stock"] =
                Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) *
                           MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString()), 8);

            // Available stock on each side is reset to the freshly computed stock.
            CurrentRow["Debit stock available"] = CurrentRow["Debit stock"];
            CurrentRow["Credit stock available"] = CurrentRow["Credit stock"];
        }

        /// <summary>
        /// Empty stock related fields
        /// </summary>
        /// <param name="CurrentRow"></param>
        private void ClearStockFields(DataRow CurrentRow)
        {
            // Text columns go to "", ids and flags to DBNull and numbers to 0, so the row no
            // longer carries unit or stock data.
            CurrentRow["Unit"] = "";
            CurrentRow["Has a double registration unit"] = DBNull.Value;
            CurrentRow["Register unit"] = "";
            CurrentRow["OA_StockUnitsID"] = DBNull.Value;
            CurrentRow["Debit quantity"] = 0;
            CurrentRow["Credit quantity"] = 0;
            CurrentRow["Debit stock"] = 0;
            CurrentRow["Credit stock"] = 0;
            CurrentRow["Stock register rate"] = 0;
            CurrentRow["Debit stock available"] = 0;
            CurrentRow["Credit stock available"] = 0;
            CurrentRow["Amount calculation type"] = DBNull.Value;
        }

        /// <summary>
        /// Sets "Is rate fixed" to 0, then passes the row's own OA_CurrenciesID back through
        /// SetOA_CurrenciesID.
        /// </summary>
        private void ClearIsRateFixed(DataRow CurrentRow)
        {
            CurrentRow["Is rate fixed"] = 0;
            SetOA_CurrenciesID(CurrentRow["OA_CurrenciesID"].ToString(), CurrentRow);
            return;
        }

        /// <summary>
        /// Set debit stock value
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetDebitstock(string NewValue, DataRow CurrentRow)
        {
            // Raises the shared flag before anything is written.
            SecondSetValue = true;

            double DoubleNewValue = MyORIS_Tools.GetDoubleValue(NewValue);

            // The checks and the register-rate derivation run only for a non-zero value. Zero
            // skips them and just clears debit stock.
            if (DoubleNewValue != 0)
            {
                // A row with a credit quantity cannot take debit stock: error 51118 reports that
                // quantity and returns false.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) != 0)
                {
                    ActiveDatabase.ErrorAdd(51118, "", "<T>Credit quantity</T> = " + MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                        ErrorTypeENUM
                            .ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "SetDebitstock",
                        "JaldaDor", 0);
                    return false;
                }

                if (!CheckStockAccont(NewValue, CurrentRow, "Debit stock"))
                    return false;

                if (!CheckCostCentre(NewValue, CurrentRow, "SetDebitstock"))
                    return false;

                if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetDebitstock", CurrentRow))
                    return false;

                // The credit side is cleared and the register rate reset to 0 before it is
                // possibly derived below.
                CurrentRow["Credit stock"] = 0;
                CurrentRow["Credit stock available"] = 0;
                CurrentRow["Stock register rate"] = 0;
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) != 0)
                {
                    // Example: stock 12 and Debit quantity 4 give Stock register rate 3; with no
                    // debit quantity the rate stays 0.
                    CurrentRow["Stock register rate"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                        MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString());
                }
            }

            // Unlike the quantity setters, the value is stored unrounded, and available stock is
            // set to the same value.
            CurrentRow["Debit stock"] = DoubleNewValue;
            CurrentRow["Debit stock available"] = DoubleNewValue;
            CalculateAmountByStockValues(CurrentRow);
            return true;
        }
        /// <summary>
        /// Set credit stock value
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetCreditstock(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            double DoubleNewValue = MyORIS_Tools.GetDoubleValue(NewValue);
            if (DoubleNewValue != 0)
            {
                // A row with a debit quantity cannot take credit stock: error 51119 reports that
                // quantity and returns false.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) != 0)
                {
                    ActiveDatabase.ErrorAdd(51119, "", "<T>Debit quantity</T> = " + MyORIS_Tools.GetDoubleValue(CurrentRow["Debit quantity"].ToString()) +  TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                        ErrorTypeENUM
                            .ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "SetCreditstock",
                        "JaldaDor", 0);
                    return false;
                }

                if (!CheckStockAccont(NewValue, CurrentRow, "Credit stock"))
                    return false;

                if (!CheckCostCentre(NewValue, CurrentRow, "SetCreditstock"))
                    return false;

                if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetCreditstock", CurrentRow))
                    return false;

                // The debit side is cleared and the register rate reset before it is derived from
                // the credit quantity.
                CurrentRow["Debit stock"] = 0;
                CurrentRow["Debit stock available"] = 0;
                CurrentRow["Stock register rate"] = 0;
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString()) != 0)
                {
                    // Example: stock 9 and Credit quantity 3 give Stock register rate 3.
                    CurrentRow["Stock register rate"] = MyORIS_Tools.GetDoubleValue(NewValue) /
                                                        MyORIS_Tools.GetDoubleValue(CurrentRow["Credit quantity"].ToString());
                }
            }

            // Stored unrounded; amounts are then recalculated from it.
            CurrentRow["Credit stock"] = DoubleNewValue;
            CurrentRow["Credit stock available"] = DoubleNewValue;
            CalculateAmountByStockValues(CurrentRow);
            return true;
        }

        /// <summary>
        /// Set debit stock available value
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetDebitStockAvailable(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            // Only checks the value and clears the opposite available column. Debit stock
            // available itself is not assigned here, and amounts are not recalculated.
            if (!CheckStockAccont(NewValue, CurrentRow, "Debit stock available"))
                return false;

            if (!CheckCostCentre(NewValue, CurrentRow, "SetDebitStockAvailable"))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetDebitStockAvailable", CurrentRow))
                return false;
            CurrentRow["Credit stock available"] = 0;
            return true;
        }

        /// <summary>
        /// Set credit stock available value
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="CurrentRow"></param>
        /// <returns></returns>
        private bool SetCreditStockAvailable(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            // Credit-side twin: checks, then clears Debit stock available, without assigning the
            // credit column.
            if (!CheckStockAccont(NewValue, CurrentRow, "Credit stock available"))
                return false;

            if (!CheckCostCentre(NewValue, CurrentRow, "SetCreditStockAvailable"))
                return false;

            if (!CheckMinusValue(MyORIS_Tools.GetDoubleValue(NewValue), "SetCreditStockAvailable", CurrentRow))
                return false;
            CurrentRow["Debit stock available"] = 0;
            return true;
        }

        /// <summary>
        /// Logs error 51056 telling the user to edit quantities instead of stock values. It returns
        /// nothing, so the caller decides whether to stop.
        /// </summary>
        private void DisabletockFildUpdate(string ErroSource, DataRow CurrentRow)
        {
            ActiveDatabase.ErrorAdd(51056, "", "<T>You can not set stock value. Use debit or credit quantity fields.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, ErroSource, "JaldaDor", 0);
        }

        /// <summary>
        /// Builds the location suffix that is appended to this class's error messages.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            // The entry number is one-based: the third row in the table gives Entry number [3].
            int row_num = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            
            // The transaction date is always included. Account is omitted when empty, the
            // transaction id when _ID is 0, and the entry id when OA_EntriesID parses to 0.
            return
                " <T>Transaction date</T> [<D>" + TransactionDate.ToString() + "</D>] \n" +
                (MyORIS_Tools.GetStringValue(CurrentRow["Account"].ToString()) == "" ? "" : ("<T>Account</T> [" + CurrentRow["Account"].ToString() + "] ")) +
                (_ID             == 0 ? "" : ("OA_TransactionsID [" + _ID.ToString() + "] "))                                                                  +
                " " +   (MyORIS_Tools.GetIntValue(CurrentRow["OA_EntriesID"].ToString()) == 0 ? "" : "OA_EntriesID [" + CurrentRow["OA_EntriesID"].ToString() + "]") +
                " <T>Entry number</T> [" + row_num.ToString() + "]";
        }

        /// <summary>
        /// A transaction with _ID 0 yields an empty string; otherwise the saved row supplies the
        /// details.
        /// </summary>
        private string TransactionMessage()
        {
            if (_ID == 0)
                return "";
            else
            {
                DataTable MyElementRecordset2 = new DataTable();
                // _ID is an int, so only digits enter the query text.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [TransactionDate],[DocumentNumber] FROM [OA_Transactions] WHERE [OA_TransactionsID]=" + _ID.ToString(), MyElementRecordset2, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // When no saved row is found, the text carries only the transaction id.
                if (MyElementRecordset2.Rows.Count == 0)
                {
                    MyElementRecordset2 = null;
                    return "\nOA_TransactionsID [" + _ID.ToString() + "]\n"; 
                }
                // With a row found, the document number and the formatted transaction date are
                // added after the id.
                string SetValueSetValue = "\nOA_TransactionsID [" + _ID.ToString() + "]\n" + "<T>Document number</T> [" + this.MyORIS_Tools.GetStringValue(MyElementRecordset2.Rows[0]["DocumentNumber"].ToString()) + "]\n" + "<T>Date</T>[<D>" + this.MyORIS_Tools.GetDateTimeValue((System.DateTime)MyElementRecordset2.Rows[0]["TransactionDate"], true) + "</D>]";
                MyElementRecordset2 = null;
                return SetValueSetValue;
            }
        }

        /// <summary>
        /// Resolves a cash-flow category from its abridgment text and stores the category id on the
        /// row.
        /// </summary>
        private bool SetCashFlowAbridgment(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // Empty text clears the category id and succeeds.
            if (NewValue == "")
            {
                CurrentRow["OA_CashflowCategoriesID"] = DBNull.Value;
                return true;
            }
            else
            {
                string ResultValue = "";
                // Single quotes are doubled so the text fits inside the N'' literal of the filter.
                ResultValue = MyORIS_Tools.GetValue("OA_CashflowCategoriesID", "OA_CashflowCategories", "Abridgment =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // An empty result means no category was read; error 51061 is logged and the
                // existing id is kept.
                if (ResultValue == "")
                {
                    ActiveDatabase.ErrorAdd(51061, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetCashFlowAbridgment", "JaldaDor", 0);
                    return false;
                }
                else
                {
                    // int.Parse expects the id string returned by GetValue.
                    CurrentRow["OA_CashflowCategoriesID"] = int.Parse(ResultValue);
                    return true;
                }
            }
        }

        /// <summary>
        /// Reverse of SetCashFlowAbridgment: checks the category id and fills the "Cash flow"
        /// display text from its abridgment.
        /// </summary>
        private bool SetOA_CashflowCategoriesID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // Empty or "0" clears both the id and the display text.
            if (NewValue == "" || NewValue == "0")
            {
                CurrentRow["OA_CashflowCategoriesID"] = DBNull.Value;
                CurrentRow["Cash flow"] = "";
                return true;
            }
            else
            {
                string ResultValue = "";
                // GetIntValue turns NewValue into a number before it enters the query text.
                ResultValue = MyORIS_Tools.GetValue("Abridgment", "OA_CashflowCategories", "OA_CashflowCategoriesID = " + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ResultValue == "")
                {
                    ActiveDatabase.ErrorAdd(51062, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CashflowCategoriesID", "JaldaDor", 0);
                    return false;
                }
                else
                {
                    // Only the display text is written here; this method does not assign
                    // OA_CashflowCategoriesID.
                    CurrentRow["Cash flow"] = ResultValue;
                    return true;
                }
            }
        }

        /// <summary>
        /// Links the row to another entry and copies that entry's transaction id, document number
        /// and cost centre onto it.
        /// </summary>
        private bool SetRelatedOA_EntriesID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // The three related columns are cleared first, so any failure below leaves the link
            // empty.
            CurrentRow["Related OA_EntriesID"] = DBNull.Value;
            CurrentRow["Related OA_TransactionsID"] = DBNull.Value;
            CurrentRow["Related document number"] = DBNull.Value;
            SecondSetValue = true;
            // Empty or "0" returns false after the clearing, without logging an error.
            if (NewValue == "" || NewValue == "0")
            {
                return false;
            }

            DataTable MyElementRecordset2 = new DataTable();

            // The RIGHT JOINs keep the entry even without a matching transaction or cost centre;
            // those columns then come back as DBNull and are copied as such.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentre].[OA_CostCentreID],[OA_CostCentre].[OA_CostCentreGroupID],[OA_CostCentre].[Name] AS [Cost centre],[OA_Transactions].[DocumentNumber],[OA_Entries].[OA_TransactionsID] FROM [OA_CostCentre] RIGHT JOIN ([OA_Transactions] RIGHT JOIN [OA_Entries] ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]) ON [OA_CostCentre].[OA_CostCentreID]=[OA_Entries].[OA_CostCentreID] WHERE [OA_Entries].[OA_EntriesID]= " + MyORIS_Tools.GetIntValue(NewValue).ToString(), MyElementRecordset2, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // No entry with that id: error 51063 is logged and the related columns stay cleared.
            if (MyElementRecordset2.Rows.Count == 0)
            {
                MyElementRecordset2 = null;
                ActiveDatabase.ErrorAdd(51063, "", "OA_EntriesID = [" + NewValue + "]\n<T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetRelatedOA_EntriesID", "JaldaDor", 0);
                return false;
            }
            // The cost-centre columns below overwrite whatever cost centre the row already had.
            CurrentRow["Related OA_EntriesID"] = MyORIS_Tools.GetIntValue(NewValue);
            CurrentRow["Related OA_TransactionsID"] = MyElementRecordset2.Rows[0]["OA_TransactionsID"];
            CurrentRow["Related document number"] = MyElementRecordset2.Rows[0]["DocumentNumber"];
            CurrentRow["OA_CostCentreID"] = MyElementRecordset2.Rows[0]["OA_CostCentreID"];
            CurrentRow["Cost centre"] = MyElementRecordset2.Rows[0]["Cost centre"];
            CurrentRow["OA_CostCentreGroupID"] = MyElementRecordset2.Rows[0]["OA_CostCentreGroupID"];
            MyElementRecordset2 = null;
            return true;
        }
    }
}
