/*
 * Validates and applies edits to single fields of a transaction entry row: stock unit, cost
 * centre, cost unit, debit and credit amounts, currency, fixed-rate flag and exchange rate. Each
 * setter raises the shared SecondSetValue flag, runs its checks and returns false after logging an
 * error through ActiveDatabase.ErrorAdd, or writes the row's columns and returns true. Cost
 * centres and cost units are looked up in the database over both the ActiveDatabase.DBCeConnection
 * and DBConnection connections and their open transactions. Currencies come from the in-memory
 * CurrencyList table. Amount changes recompute the "equivalent" columns as amount times Rate or
 * Rate2, rounded to 8 decimals, and then refresh the reverse-entry flag.
 */
using System;
using System.Data;
using OA_BusinessObject;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Transaction (VTransaction) object 
    /// </summary>
    public partial class Transaction : IDisposable
    {
        #region Private Data
        /// <summary>
        /// Applies a new stock unit to the entry. It runs the stock-account and cost-centre checks
        /// first, then either clears the stock fields (unit 0) or reloads item data and sets the
        /// unit, and finally recalculates the stock values and amounts.
        /// </summary>
        private bool SetEntryOA_StockUnitsID(string NewValue, DataRow CurrentRow)
        {
            // The flag is raised before any check, so it stays set even when one of the checks
            // below rejects the value.
            SecondSetValue = true;
            if (!CheckStockAccont(NewValue, CurrentRow, "OA_StockUnitsID")) return false;
            if (!CheckCostCentre(NewValue, CurrentRow, "SetEntryOA_StockUnitsID")) return false;
            int StockUnitsID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            // A value that GetIntValue turns into 0 (for example an empty string) means no stock
            // unit, so the stock fields are cleared instead of looked up.
            if (StockUnitsID == 0)
            {
                ClearStockFields(CurrentRow);
            }
            else
            {
                // Item information is reloaded from the row's current OA_ItemsID before the unit
                // is applied, so SetStockUnit works against the item already on the row.
                if (!GetItemInfo(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), CurrentRow)) return false;
                if (!SetStockUnit(StockUnitsID, CurrentRow)) return false;
            }
            // This runs for both branches, so clearing the unit also recalculates the stock values
            // and amounts.
            SetStockValues(CurrentRow);
            CalculateAmountByStockValues(CurrentRow);//SET VALUES OF STOCK EQIVALENT AND TEST FOR VALID INPUT FIELDS
            return true;
        }
        /// <summary>
        /// Returns false and logs error 51291 when the row is linked to a commitment, an
        /// approved-budget cost unit or a budget. Any of the three IDs being non-zero is enough to
        /// reject.
        /// </summary>
        private bool CheckBudgetExistance(DataRow CurrentRow)
        {
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString()) != 0
                || MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostUnitIDApprovedBudget"].ToString()) != 0
                || MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_BudgetID"].ToString()) != 0
                )
            {
                // The message holds one line for each non-zero link only. For example, a row with
                // a budget and a commitment but no approved-budget cost unit yields a Budget line
                // and a Commitment line, followed by the transaction and entry index text.
                ActiveDatabase.ErrorAdd(
                    51291
                    , ""
                    , (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_BudgetID"].ToString()) == 0 ? "" : "<T>Budget</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Budget"].ToString()) + "]\n")
                 + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostUnitIDApprovedBudget"].ToString()) == 0 ? "" : "<T>Approved budget cost unit code</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Approved budget cost unit code"].ToString()) + "]\n")
                 + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString()) == 0 ? "" : "<T>Commitment</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Commitment"].ToString()) + "]\n ")
                    + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCostCentre"
                    , "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the cost centre from its name. It looks up the ID, then separately the group ID,
        /// writes both with the name into the row and recalculates amounts from stock values.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            // An entry tied to a commitment cannot change its cost centre, so this check runs
            // before the value is even examined.
            if (!CheckCommitmentExistanceForCostUnit(CurrentRow)) return false;
            // A blank or whitespace-only name returns false and leaves the row's cost-centre
            // columns unchanged.
            if (NewValue.Trim() == "") 
            {
                NewValue = ActiveDatabase.RegisterCostCentre;
                return false;
            }
            // Unlike the stock-unit setter, the flag is raised only after the commitment and
            // blank-value exits.
            SecondSetValue = true;
            string OA_CostCentreID = "";
            // The name is matched exactly. Single quotes are doubled before the name goes into the
            // N'...' literal, so an input such as Main's becomes Name =N'Main''s'.
            OA_CostCentreID = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'","''") + "'"
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // An empty result means no row matched the name or the row could not be read. It is
            // reported as error 51052 with the name in brackets.
            if (OA_CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(
                    51052
                    , ""
                    , "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCostCentre"
                    , "JaldaDor", 0);
                return false;
            }
            // The looked-up ID text is parsed with int.Parse and stored as an integer, and the
            // "Cost centre" column keeps the name exactly as entered.
            CurrentRow["OA_CostCentreID"] = int.Parse(OA_CostCentreID);
            CurrentRow["Cost centre"] = NewValue;
            string OA_CostCentreGroupID = "";
            
            // The group ID is fetched by a second query with the same name filter, after the ID
            // and name have already been written to the row.
            OA_CostCentreGroupID = MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'"
                 , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                 , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A cost centre without a group stores DBNull rather than 0 in OA_CostCentreGroupID.
            if (OA_CostCentreGroupID == "")
                {
                    CurrentRow["OA_CostCentreGroupID"] = DBNull.Value;
                }
                else
                {
                    CurrentRow["OA_CostCentreGroupID"] = MyDORVOTRO_Tools.GetIntValue(OA_CostCentreGroupID);
                }
            // Amounts are recalculated after the cost-centre columns change, as in the ID-based
            // setter below.
            CalculateAmountByStockValues(CurrentRow);

            return true;
        }
        /// <summary>
        /// Sets the cost centre from its ID. It mirrors SetCostCentre but looks up the name instead
        /// of the ID, and it reports error 51053 when nothing matches.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            if (!CheckCommitmentExistanceForCostUnit(CurrentRow)) return false;
            // Both "0" and a blank value return false without touching the row.
            if (NewValue == "0" || NewValue.Trim() == "") 
            {
                NewValue = ActiveDatabase.OA_CostCentreID.ToString();
                return false;
            }
            SecondSetValue = true;
            string CostCentreNameValue = "";
            // The ID goes through GetIntValue before it is placed in the filter, so the WHERE
            // clause compares against an integer rather than the raw input text.
            CostCentreNameValue = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue)
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (CostCentreNameValue == "")
            {
                ActiveDatabase.ErrorAdd(
                    51053
                    , ""
                    , "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetOA_CostCentreID"
                    , "JaldaDor", 0);
                return false;
            }
            // The ID column receives NewValue as passed in, and "Cost centre" receives the name
            // found by the lookup.
            CurrentRow["OA_CostCentreID"] = NewValue; 
            CurrentRow["Cost centre"] = CostCentreNameValue;
            string OA_CostCentreGroupID = "";
            OA_CostCentreGroupID = MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue)
                 , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                 , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // As in SetCostCentre, a missing group becomes DBNull.
            if (OA_CostCentreGroupID == "")
            {
                CurrentRow["OA_CostCentreGroupID"] = DBNull.Value;
            }
            else
            {
                CurrentRow["OA_CostCentreGroupID"] = MyDORVOTRO_Tools.GetIntValue(OA_CostCentreGroupID);
            }
            CalculateAmountByStockValues(CurrentRow);
            return true;
        }
        /// <summary>
        /// Sets the cost unit from its ID by delegating to GetCostUnitInfo, which does the lookup,
        /// the checks and the row update.
        /// </summary>
        private bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // For a blank or "0" ID, the database's default cost unit
            // (ActiveDatabase.OA_CostUnitID) is loaded into the row. The method still returns
            // false, so the caller sees the entered value as rejected even though the row now
            // holds the default.
            if (NewValue.Trim() == "" || NewValue == "0")
            {
                GetCostUnitInfo(ActiveDatabase.OA_CostUnitID.ToString(), "", "", CurrentRow);
                return false;
            }
            if (!GetCostUnitInfo(NewValue, "", "", CurrentRow)) return false;
            return true;
        }
        /// <summary>
        /// Same pattern as SetOA_CostUnitID, but the lookup is by cost unit code. A blank code
        /// loads the default cost unit and returns false.
        /// </summary>
        private bool SetCostUnitCode(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() == "")
            {
                GetCostUnitInfo(ActiveDatabase.OA_CostUnitID.ToString(), "", "", CurrentRow);
                return false;
            }
            if (!GetCostUnitInfo("", "", NewValue, CurrentRow)) return false;
            return true;
        }
        /// <summary>
        /// Same pattern again, with the lookup by cost unit name.
        /// </summary>
        private bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() == "")
            {
                GetCostUnitInfo(ActiveDatabase.OA_CostUnitID.ToString(), "", "", CurrentRow);
                return false;
            }
            if (!GetCostUnitInfo("", NewValue, "", CurrentRow)) return false;
            return true;
        }
        /// <summary>
        /// Returns false and logs error 51305 when the row has a non-zero
        /// OA_ManagerialEntriesIDCommitment. Cost centre and cost unit changes call it before doing
        /// any work.
        /// </summary>
        private bool CheckCommitmentExistanceForCostUnit(DataRow CurrentRow)
        {
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString()) != 0)
            {
                ActiveDatabase.ErrorAdd(
                    51305
                    , ""
                    , (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesIDCommitment"].ToString()) == 0 ? "" : "<T>Commitment</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Commitment"].ToString()) + "]\n ")
                    + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCostCentre"
                    , "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Looks up one cost unit and copies its ID, name and code into the row. Callers pass
        /// exactly one non-empty key among ID, name and code. The method runs, in order: the
        /// commitment check, the cost-centre requirement, the query, the empty-result check and the
        /// license restriction. Any failure logs an error and returns false before the row is
        /// changed.
        /// </summary>
        private bool GetCostUnitInfo(string OA_CostUnitID, string CostUnitName, string CostUnitCode, DataRow CurrentRow)
        {
            if (!CheckCommitmentExistanceForCostUnit(CurrentRow)) return false;
            string WhereConstruct = "";
            // Each non-empty key overwrites WhereConstruct, so if several were given the code
            // would win over the name, and the name over the ID.
            if (OA_CostUnitID != "")
            {
                WhereConstruct = " WHERE [OA_CostUnitID]=" + MyDORVOTRO_Tools.GetIntValue(OA_CostUnitID);
            }
            if (CostUnitName != "")
            {
                WhereConstruct = " WHERE [Name]=N'" + CostUnitName.Replace("'", "''") + "'";
            }
            if (CostUnitCode != "")
            {
                WhereConstruct = " WHERE [Code]=N'" + CostUnitCode.Replace("'", "''") + "'";
            }

            // The three keys are joined to tell whether any cost unit was asked for. A default
            // call with ID "0" gives "0"+""+"" = "0", which skips the cost-centre requirement,
            // while any real key needs a cost centre on the row.
            if (!CheckCostCentreForCostUnit(OA_CostUnitID.Trim() + CostUnitName.Trim() + CostUnitCode.Trim(), CurrentRow)) return false;
            DataTable MyView = new DataTable();
            // A failed query is reported with the tool's own error number, description and command
            // text, not with a fixed error number.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Code],[Name] FROM [OA_CostUnit] " + WhereConstruct, MyView
                                        , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                                        , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                    )
            {
                ActiveDatabase.ErrorAdd(
                     MyDORVOTRO_Tools.ErrorNumber
                    , MyDORVOTRO_Tools.ErrorDescription                    
                    , "[" + MyDORVOTRO_Tools.ErrorCommand + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetOA_CostUnitID"
                    , "JaldaDor", 0);
                return false;
            } 
            // A query that runs but returns no rows is error 51055. The filter text is included in
            // the message.
            if (MyView.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(
                     51055
                    , ""
                    , "[" + WhereConstruct + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetOA_CostUnitID"
                    , "JaldaDor", 0);
                return false;
            }
            // When both the managerial and the budget accounting licenses are 0, only the cost
            // unit already on the row or the database default cost unit is accepted. Any other
            // unit is rejected with error 51214, and the message names the default unit, which is
            // fetched by a further lookup.
            if (ActiveDatabase.LicenseManagerialAccounting == 0 && ActiveDatabase.LicenseBudgetAccounting == 0
                && MyDORVOTRO_Tools.GetIntValue(MyView.Rows[0]["OA_CostUnitID"].ToString()) != MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostUnitID"].ToString())
                && MyDORVOTRO_Tools.GetIntValue(MyView.Rows[0]["OA_CostUnitID"].ToString()) != ActiveDatabase.OA_CostUnitID)
            {
                ActiveDatabase.ErrorAdd(
                    51214
                    , ""
                    , "<T>You can use only first cost unit.</T>"
                    + "[" + MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + ActiveDatabase.OA_CostUnitID
                        , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                        , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                    + "]\n" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCostUnit"
                    , "JaldaDor", 0);
                return false;
            } 
            
            // Values are copied from the first returned row, so if a name or code matched more
            // than one cost unit, the first one returned is used.
            CurrentRow["OA_CostUnitID"] = MyView.Rows[0]["OA_CostUnitID"];
            CurrentRow["Cost unit"] = MyView.Rows[0]["Name"];
            CurrentRow["Cost unit code"] = MyView.Rows[0]["Code"];
            // Commitment fields are cleared after every successful cost-unit change.
            ClearCommitmenFields(CurrentRow);
            return true;
        }
        /// <summary>
        /// Requires a cost centre on the row (non-zero OA_CostCentreID) before a cost unit can be
        /// set. An empty value or "0" means no cost unit and always passes.
        /// </summary>
        private bool CheckCostCentreForCostUnit(string NewValue, DataRow CurrentRow)
        {
            if (NewValue == "0" || NewValue == "") return true;
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) == 0)
            {
                ActiveDatabase.ErrorAdd(
                    51030
                    , ""
                    , "<T>Cost unit maintenance requires cost centre.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "CheckCostCentreForCostUnit"
                    , "JaldaDor", 0);
                return false;
            }
            return true;
        }
        private bool CheckMinusValue(double Value, string ErroSource, DataRow CurrentRow)
        {
            return true;
        }
        /// <summary>
        /// Sets a debit amount. A debit and a credit amount do not coexist on one row, so a
        /// non-zero debit zeroes the credit amount and both credit equivalents, then recomputes the
        /// debit equivalents from Rate and Rate2 and refreshes the reverse-entry flag.
        /// </summary>
        private bool SetDebitAmount(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            double AmountValue = MyDORVOTRO_Tools.GetDoubleValue(NewValue,8);
            if (!CheckMinusValue(AmountValue, "SetDebitAmount", CurrentRow)) return false;
            // Zero is always accepted. The debit equivalents are cleared only if the row already
            // holds a non-zero debit amount, and the method does not write "Debit amount" itself.
            if (AmountValue == 0)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(),8) != 0)
                {
                    CurrentRow["Debit equivalent"] = 0;
                    CurrentRow["Debit equivalent2"] = 0;
                }
                SetReverseEntry(CurrentRow);
                return true;
            }
            // A non-zero debit is normally refused while "Credit stock" is non-zero. It is allowed
            // only when the rate is fixed, Rate is 0 and "Amount calculation type" is 2, and every
            // other combination logs error 51057.
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(),8) != 0)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString())
                    || (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8) != 0
                         || MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) != 2)
                    )
                {
                    ActiveDatabase.ErrorAdd(
                        51057
                        , ""
                        , "<T>You can not set debit value if field [Credit stock] is not empty.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                        , ""
                        , ErrorTypeENUM.ErrorType_Error
                        , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                        , this.GetType().Name
                        , "SetDebitAmount"
                        , "JaldaDor", 0);
                    return false;
                }
            }

            // The credit side is cleared before the equivalents are recomputed. This happens even
            // on the fixed-rate main-entry path, which then leaves the debit equivalents as they
            // were.
            CurrentRow["Credit amount"] = 0;
            CurrentRow["Credit equivalent"] = 0;
            CurrentRow["Credit equivalent2"] = 0;
            // The condition equals "not (rate fixed and main entry)": only a main entry with a
            // fixed rate keeps its existing debit equivalents.
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()) || 
                (MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()) && !MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Main entry"].ToString())))
            {
                // A zero rate skips the update, so the previous equivalent stays. With Rate 1.25
                // and a new debit of 200, "Debit equivalent" becomes 250.
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8) != 0)
                {
                    CurrentRow["Debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(NewValue,8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8),8);
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8) != 0)
                {
                    CurrentRow["Debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(NewValue,8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8),8);
                }
            }
            // Runs on every accepted path so the reverse-entry flag matches the final equivalents.
            SetReverseEntry(CurrentRow);
            return true;
        }
        /// <summary>
        /// Marks the entry as reverse (1) when either the debit or the credit equivalent is
        /// negative, and otherwise resets it to 0. For example, a debit of -50 at rate 1 gives
        /// equivalent -50 and sets the flag to 1.
        /// </summary>
        private void SetReverseEntry(DataRow CurrentRow)
        {
            CurrentRow["Is reverse entry"] = 0;
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit equivalent"].ToString(),8) < 0 || MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit equivalent"].ToString(),8) < 0)
            {
                CurrentRow["Is reverse entry"] = 1;
            }
        }
        /// <summary>
        /// Mirror of SetDebitAmount for the credit side, with an extra rule for item accounts whose
        /// credit value the system calculates itself.
        /// </summary>
        private bool SetCreditAmount(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            double AmountValue = MyDORVOTRO_Tools.GetDoubleValue(NewValue,8);
            if (!CheckMinusValue(AmountValue, "SetCreditAmount", CurrentRow)) return false;
            // Zero is accepted. The credit equivalents are cleared only if the row already holds a
            // non-zero credit amount.
            if (AmountValue == 0)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(),8) != 0)
                {
                    CurrentRow["Credit equivalent"] = 0; 
                    CurrentRow["Credit equivalent2"] = 0;
                }
                SetReverseEntry(CurrentRow);
                return true;
            }
            // The rule applies only to an item account with "Amount calculation type" 0 and a
            // write-off method above 0 that is not a reverse entry. Such an entry is rejected with
            // error 51139 when either stock quantity is non-zero.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0
                && MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 0
                && MyDORVOTRO_Tools.GetIntValue( CurrentRow["Account writeOff method"].ToString()) > 0
                && !MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is reverse entry"].ToString())
                )
            {
                // The stock quantities are read as decimals here, so a fractional quantity below 1
                // still counts as a quantity.
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(),8) != 0 
                    || MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(),8) != 0)
                {
                    string TextWriteOffMethod = "";
                    // Maps the stored write-off method code to its enum name for the message: 1
                    // FIFO, 2 LIFO, 3 Avarage. Any other code leaves the text empty.
                    switch (CurrentRow["Account writeOff method"].ToString())
                    {
                        case "0":
                            {
                                TextWriteOffMethod = "<T>" + AccountWriteOffMethodENUM.None.ToString() + "</T>";
                                break;
                            }
                        case "1":
                            {
                                TextWriteOffMethod = "<T>" + AccountWriteOffMethodENUM.FIFO.ToString() + "</T>"; 
                                break;
                            }
                        case "2":
                            {
                                TextWriteOffMethod = "<T>" + AccountWriteOffMethodENUM.LIFO.ToString() + "</T>";
                                break;
                            }
                        case "3":
                            {
                                TextWriteOffMethod = "<T>" + AccountWriteOffMethodENUM.Avarage.ToString() + "</T>";
                                break;
                            }
                    }
                    ActiveDatabase.ErrorAdd(
                        51139
                        , ""
                        , "<T>You can not set credit value for item account if field</T>" 
                        + " [<T>Amount calculation type</T>] = [<T>" + MyTools.AmountCalculationType[0] + "</T>].\n"
                        + "<T>This value will be calculated by system.</T>\n"
                        + "<T>Write-off method</T> [" + TextWriteOffMethod + "]"
                        + TransactionsID_AndEntryIndexMessage(CurrentRow)
                        , ""
                        , ErrorTypeENUM.ErrorType_Error
                        , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                        , this.GetType().Name
                        , "SetCreditAmount"
                        , "JaldaDor", 0);
                    return false;
                }
            }
            // The debit side is cleared before the credit equivalents are recomputed.
            CurrentRow["Debit amount"] = 0;
            CurrentRow["Debit equivalent"] = 0; 
            CurrentRow["Debit equivalent2"] = 0;
            // Same rule as on the debit side: a fixed-rate main entry keeps its existing credit
            // equivalents, and a zero Rate or Rate2 skips that equivalent.
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()) || 
                (MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is rate fixed"].ToString()) && !MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Main entry"].ToString())))
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8) != 0)
                {
                    CurrentRow["Credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(NewValue,8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8),8);
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8) != 0)
                {
                    CurrentRow["Credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(NewValue,8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8),8);
                }
            }
            SetReverseEntry(CurrentRow);
            return true;
        }
        /// <summary>
        /// Returns false when the active license is the single-currency type, and true for any
        /// other license.
        /// </summary>
        private bool SingleCurrencyLicenseAnalizer(DataRow CurrentRow, string PropertyName)
        {
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns false when the active license is the multi-currency type, and true for any other
        /// license.
        /// </summary>
        private bool MultyCurrencyLicenseAnalizer(DataRow CurrentRow, string PropertyName)
        {
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the currency from its code. It checks the license, finds the code in CurrencyList
        /// and passes the found row to RealSetCurrenciesID, which writes the currency and, unless
        /// the rate is fixed, the rates and equivalents.
        /// </summary>
        private bool SetCurrency(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // "0" or empty returns false without logging an error, unlike SetOA_CurrenciesID.
            if (NewValue == "0" || NewValue == "")
            {
                return false;
            }
            // Under a single-currency license, only the register currency code is accepted. The
            // comparison is an exact string match against ActiveDatabase.RegisterCurrency.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && NewValue != ActiveDatabase.RegisterCurrency)
            {
                ActiveDatabase.ErrorAdd(
                    51117
                    , ""
                    , "<T>You can use only first register currency.</T>" + "[" + ActiveDatabase.RegisterCurrency + "]" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCurrency"
                    , "JaldaDor", 0);
                return false;
            }

            // A return of -1 means the code is not in CurrencyList. Any other value is the row
            // index used below.
            int CurrencyListRowIndex = MyDORVOTRO_Tools.FindInDataTable(CurrencyList, "Currency", NewValue, 0, false);
            if (CurrencyListRowIndex == -1)
            {                
                ActiveDatabase.ErrorAdd(
                    51058
                    ,""
                    , NewValue + " <T>Record is not in table or user have no permissions to read this record..</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetCurrency"
                    , "JaldaDor", 0);
                return false;
            }
            RealSetCurrenciesID(CurrencyListRowIndex, CurrentRow);

            return true;
        }
        /// <summary>
        /// Validates a change to the fixed-rate flag. Setting it to fixed is always accepted, and
        /// unfixing is refused in the item-account cases checked below. The method does not write
        /// the flag to the row.
        /// </summary>
        private bool SetIsRateFixed(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // The comparison is an exact string match, so only "True" takes the early exit. Any
            // other text, including "true", goes through the checks.
            if (NewValue == "True") return true;
            // The checks apply only to item accounts (OA_ItemsID above 0) with a write-off method
            // above 0.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) > 0 && MyDORVOTRO_Tools.GetIntValue(CurrentRow["Account writeOff method"].ToString()) > 0)
            {
                // Unfixing is rejected when "Amount calculation type" is 0 and "Credit stock" is
                // positive, or when the type is 1 and "Debit stock" is non-zero. Both cases log
                // error 51135.
                if (((MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 0
                    && MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit stock"].ToString(),8) > 0)
                    || (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Amount calculation type"].ToString()) == 1
                        && MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit stock"].ToString(),8) != 0)))
                {
                    // The array index is the stored write-off method code (0 None, 1 FIFO, 2 LIFO,
                    // 3 Avarage), and it is used to name the method in the message.
                    AccountWriteOffMethodENUM[] MyAccountWriteOffTypes = {AccountWriteOffMethodENUM.None, AccountWriteOffMethodENUM.FIFO, AccountWriteOffMethodENUM.LIFO, AccountWriteOffMethodENUM.Avarage };
                    ActiveDatabase.ErrorAdd(
                        51135
                        , ""
                        , "<T>Account writeOff method</T>" + "[" + "<T>" + MyAccountWriteOffTypes[int.Parse(CurrentRow["Account writeOff method"].ToString())] + "</T>] "
                        + "\n<T>Amount calculation type</T>" + "[" + "<T>" + MyTools.AmountCalculationType[int.Parse(CurrentRow["Amount calculation type"].ToString())] + "</T>]"   
                        + TransactionsID_AndEntryIndexMessage(CurrentRow)
                        , ""
                        , ErrorTypeENUM.ErrorType_Error
                        , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                        , this.GetType().Name
                        , "SetIsRateFixed"
                        , "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Sets the currency from its ID. The steps are the same as in SetCurrency, but the lookup
        /// comes before the license check, and an empty value is an error here.
        /// </summary>
        private bool SetOA_CurrenciesID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // "0" or empty logs error 51026 and returns false.
            if (NewValue == "0" || NewValue == "")
            {
                ActiveDatabase.ErrorAdd(
                    51026
                    , ""
                    , TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetOA_CurrenciesID"
                    , "JaldaDor", 0);
                return false;
            }
            // The ID is matched against the "OA_CurrenciesID" column of CurrencyList. A return of
            // -1 means it is not there.
            int CurrencyListRowIndex = MyDORVOTRO_Tools.FindInDataTable(CurrencyList, "OA_CurrenciesID", NewValue, 0, false);
            if (CurrencyListRowIndex == -1)
            {
                ActiveDatabase.ErrorAdd(
                    51059
                    , ""
                    , NewValue + " <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow)
                    , ""
                    , ErrorTypeENUM.ErrorType_Error
                    , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    , this.GetType().Name
                    , "SetOA_CurrenciesID"
                    , "JaldaDor", 0);
                return false;
            }
            // Under a single-currency license, the parsed ID must equal
            // ActiveDatabase.RegisterCurrenciesID. The message shows the register currency code
            // rather than its ID.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && int.Parse(NewValue) != ActiveDatabase.RegisterCurrenciesID)
            {
                ActiveDatabase.ErrorAdd(
            51117
            , ""
            , "<T>You can use only first register currency.</T>" + "[" + ActiveDatabase.RegisterCurrency + "]" + TransactionsID_AndEntryIndexMessage(CurrentRow)
            , ""
            , ErrorTypeENUM.ErrorType_Error
            , System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)
            , this.GetType().Name
            , "SetOA_CurrenciesID"
            , "JaldaDor", 0);
                return false;
            }
            RealSetCurrenciesID(CurrencyListRowIndex, CurrentRow);
            return true;
        }
        /// <summary>
        /// Writes the currency code and ID from the given CurrencyList row. If the rate is not
        /// fixed, it also derives Rate and Rate2 from that row and recomputes all four equivalents.
        /// The index must come from a successful FindInDataTable lookup.
        /// </summary>
        private void RealSetCurrenciesID(int CurrencyListRowIndex, DataRow CurrentRow)
        {
            CurrentRow["Currency"] = CurrencyList.Rows[CurrencyListRowIndex]["Currency"];
            CurrentRow["OA_CurrenciesID"] = CurrencyList.Rows[CurrencyListRowIndex]["OA_CurrenciesID"];
            // A fixed rate keeps the existing Rate, Rate2 and equivalents, so only the currency
            // columns change.
            if (CurrentRow["Is rate fixed"].ToString() != "True")
            {
                // The first register currency is read from row 0 of ParametersView, and its rate
                // is always 1.
                if (CurrentRow["OA_CurrenciesID"].ToString() == ParametersView.Rows[0]["RegisterCurrenciesID"].ToString())
                {
                    CurrentRow["Rate"] = 1;
                }
                else
                {
                    // A quoted rate is converted to a per-unit rate. For example, Rate 25.5 with
                    // NumberOfUnits 100 gives 0.255, and a NumberOfUnits of 0 uses the raw Rate
                    // instead.
                    if (MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["NumberOfUnits"].ToString(),8) != 0)
                    {
                        CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["Rate"].ToString(),8) / MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["NumberOfUnits"].ToString(),8);
                    }
                    else
                    {
                        CurrentRow["Rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["Rate"].ToString(),8);
                    }
                }
                // Rate2 follows the same steps, using the second register currency, Rate2 and
                // NumberOfUnits2.
                if (CurrentRow["OA_CurrenciesID"].ToString() == ParametersView.Rows[0]["RegisterCurrenciesID2"].ToString())
                {
                    CurrentRow["Rate2"] = 1;
                }
                else
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["NumberOfUnits2"].ToString(),8) != 0)
                    {
                        CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["Rate2"].ToString(),8) / MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["NumberOfUnits2"].ToString(),8);
                    }
                    else
                    {
                        CurrentRow["Rate2"] = MyDORVOTRO_Tools.GetDoubleValue(CurrencyList.Rows[CurrencyListRowIndex]["Rate2"].ToString(),8);
                    }
                }
                // The equivalents are recomputed from the amounts already on the row. With the
                // 0.255 rate above and a debit of 200, "Debit equivalent" becomes 51, and a zero
                // credit amount gives a zero credit equivalent.
                CurrentRow["Debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8),8);
                CurrentRow["Credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8),8);
                CurrentRow["Debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8),8);
                CurrentRow["Credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate2"].ToString(),8),8);
            }
        }
        /// <summary>
        /// Applies a manually entered Rate. It recomputes the first-currency equivalents with the
        /// new rate, then derives Rate2 from the new rate and recomputes the second-currency
        /// equivalents.
        /// </summary>
        private bool SetRate(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            double NewRate = MyDORVOTRO_Tools.GetDoubleValue(NewValue,8);
            // CheckIsRateFix receives the new rate and the row's current rate. A false result
            // stops the method before any column is written.
            if (!CheckIsRateFix(
                NewRate
                , MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Rate"].ToString(),8)
                , "SetRate"
                , CurrentRow
                , false
                )) return false;
            // The equivalents use NewValue directly. The "Rate" column itself is not written in
            // this method.
            CurrentRow["Debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(NewValue,8),8);
            CurrentRow["Credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(NewValue,8),8);

            // Rate2 stays 1 when the entry is already in the second register currency. Here that
            // currency comes from ActiveDatabase.RegisterCurrenciesID2, not from ParametersView as
            // in RealSetCurrenciesID.
            double CalculatedRate2 = 1;
            if (CurrentRow["OA_CurrenciesID"].ToString() != ActiveDatabase.RegisterCurrenciesID2.ToString())
            {
                // Rate2 is the new Rate times the register currency's own per-unit Rate2. For
                // example, a new Rate of 1.5 with a register Rate2 of 0.5 gives Rate2 0.75, and a
                // debit of 100 then gives "Debit equivalent2" 75.
                CalculatedRate2 = MyDORVOTRO_Tools.GetDoubleValue(NewValue,8) * Rate2IfRateIsFixed();
            }
            CurrentRow["Rate2"] = CalculatedRate2;
            CurrentRow["Debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Debit amount"].ToString(),8) * CalculatedRate2,8);
            CurrentRow["Credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Credit amount"].ToString(),8) * CalculatedRate2,8);

            return true;
        }
        /// <summary>
        /// Returns the per-unit Rate2 of the first register currency, taken from its row in
        /// CurrencyList, for SetRate to multiply by.
        /// </summary>
        private double Rate2IfRateIsFixed()
        {
            double RegisterRate2 = MyDORVOTRO_Tools.GetDoubleValue( MyDORVOTRO_Tools.GetValueFromDataTable(CurrencyList, "Rate2", "OA_CurrenciesID"
                                    , ActiveDatabase.RegisterCurrenciesID.ToString(), 0),8);
            double RegisterUnits2 = MyDORVOTRO_Tools.GetDoubleValue( MyDORVOTRO_Tools.GetValueFromDataTable(CurrencyList, "NumberOfUnits2", "OA_CurrenciesID"
                                    , ActiveDatabase.RegisterCurrenciesID.ToString(), 0),8);
            // Same per-unit rule as in RealSetCurrenciesID. For example, Rate2 40 with
            // NumberOfUnits2 100 gives 0.4, and a units value of 0 returns the raw Rate2.
            return RegisterUnits2 != 0 ? RegisterRate2 / RegisterUnits2 : RegisterRate2;
        }
        #endregion
    }
}
