/*
 * Reorders accounting transactions shown in a list table by rewriting their stored transaction
 * dates. A neighbouring transaction that shares a calendar date with the moved entry gets an exact
 * time, and the other one gets that time plus one second. Only rows whose SortType is "1" can take
 * part. The neighbour search runs backward in UpdatePreviuosTransaction and forward in
 * GetDateFromNextTransaction. Each write goes through SetTransactionDate, which runs an UPDATE on
 * the active database's connections and transactions. Two small helpers read a file's version and
 * run the debtor/creditor index correction.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Net.NetworkInformation;
using System.Reflection;

namespace OA_BusinessObject
{
    #region "Export class"
    public partial class Tools : IDisposable
    {
        public static string Error = "";
        /// <summary>
        /// Shared helper for value conversion, SQL formatting and command execution. After a failed
        /// command, its error fields are read by SetTransactionDate.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools;

        /// <summary>
        /// Walks upward from the row above CurrenctIndex, skipping rows of the same transaction,
        /// since one transaction may span several rows. With the first different transaction found,
        /// the current transaction takes that row's date and the previous one gets that date plus
        /// one second. Example: the previous row is at 10:00:00, so current becomes 10:00:00 and
        /// previous becomes 10:00:01. NewDate returns holding 10:00:01.
        /// </summary>
        private bool UpdatePreviuosTransaction(DataBase ActiveDatabase, DataTable ListDataTable, int CurrenctIndex, Int32 CurrentTransactionsID, ref DateTime NewDate, ref Int32 PreviuosTransactionsID, ref string WarningText)
        {

            Int32 c;
            for (c = CurrenctIndex - 1; c >= 0; c--)
            {
                if (ListDataTable.Rows[c]["SortType"].ToString() != "1")
                {
                    // A row with any other SortType ends the movable block, so the method returns
                    // false without changing anything.
                    break;
                }

                if (MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[c]["OA_TransactionsID"].ToString()) != CurrentTransactionsID)
                {
                    // Moving is only allowed within one calendar day, so a different date sets
                    // WarningText and stops before any update.
                    if (NewDate.Date != MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[c]["Transaction date"], true).Date)
                    {
                        WarningText = "<T>Moving entries enable within one date.</T> \n[<d>" + NewDate.ToString("yyyy-MM-dd") + "</d>] <> [<d>" + MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[c]["Transaction date"], true).Date.ToString("yyyy-MM-dd") + "</d>]";
                        return false;
                    }

                    PreviuosTransactionsID = MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[c]["OA_TransactionsID"].ToString());
                    NewDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[c]["Transaction date"], true);
                    if (SetTransactionDate(ActiveDatabase, CurrentTransactionsID, NewDate) == false)
                    {
                        return false;
                    }

                    NewDate = NewDate.AddSeconds(1);

                    // If this second write fails, the first UPDATE has already been issued.
                    if (SetTransactionDate(ActiveDatabase, PreviuosTransactionsID, NewDate) == false)
                    {
                        return false;
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirror of UpdatePreviuosTransaction that searches downward. The next transaction takes
        /// the current row's stored date, and the current transaction gets CurrentDate plus one
        /// second. Example: the current row is at 09:00:00 with CurrentDate 09:00:00, so next
        /// becomes 09:00:00 and current becomes 09:00:01. NextRowIndex and LowerTransactionsID tell
        /// the caller which row and transaction were swapped.
        /// </summary>
        private bool GetDateFromNextTransaction(DataBase ActiveDatabase, DataTable ListDataTable, int CurrenctIndex, Int32 CurrentTransactionsID, DateTime CurrentDate, ref DateTime NewDate, ref int NextRowIndex, ref Int32 LowerTransactionsID, ref string WarningText)
        {

            Int32 c;
            for (c = CurrenctIndex + 1; c < ListDataTable.Rows.Count; c++)
            {
                if (ListDataTable.Rows[c]["SortType"].ToString() != "1")
                {
                    break;
                }

                if (MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[c]["OA_TransactionsID"].ToString()) != CurrentTransactionsID)
                {
                    if (CurrentDate.Date != MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[c]["Transaction date"], true).Date)
                    {
                        WarningText = "<T>Moving entries enable within one date.</T> \n[<d>" + NewDate.ToString("yyyy-MM-dd") + "</d>] <> [<d>" + MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[c]["Transaction date"], true).Date.ToString("yyyy-MM-dd") + "</d>]";
                        return false;
                    }

                    NextRowIndex = c;
                    LowerTransactionsID = MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[c]["OA_TransactionsID"].ToString());
                    NewDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[CurrenctIndex]["Transaction date"], true);

                    if (SetTransactionDate(ActiveDatabase, MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[c]["OA_TransactionsID"].ToString()), NewDate) == false)
                    {
                        return false;
                    }

                    NewDate = CurrentDate.AddSeconds(1);

                    if (SetTransactionDate(ActiveDatabase, MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[CurrenctIndex]["OA_TransactionsID"].ToString()), NewDate) == false)
                    {
                        return false;
                    }

                    return true;
                }
            }
            // Reached when the table ends or no different transaction precedes a non-"1" row.
            return false;
        }

        /// <summary>
        /// Returns true on success. On failure it copies the helper's error into ActiveDatabase's
        /// error list and then clears the helper, so the next command starts without a stale error.
        /// </summary>
        private bool SetTransactionDate(DataBase ActiveDatabase, Int32 TransactionsID, DateTime NewDate)
        {
            if (MyDORVOTRO_Tools.RunSQLCommand("Update [OA_Transactions] SET [TransactionDate]=" + MyDORVOTRO_Tools.SQLDateTime(NewDate, true) + " WHERE [OA_TransactionsID]=" + TransactionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "AccountStatement", "OA_Transactions", TransactionsID, false) == true)
            {
                return true;
            }
            else
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can run command!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetTransactionDate", "JaldaDor", 0);
                MyDORVOTRO_Tools.ClearError();
                return false;
            }

        }

        public string GetExeFileVersion(string TathAndFileName)
        {
            // Throws FileNotFoundException for a missing path. The returned FileVersion is null
            // when the file has no version resource.
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(TathAndFileName);
            return myFileVersionInfo.FileVersion;
        }


        public bool CorrectDebitorCreditor(DataBase ActiveDatabase)
        {
            // Each call builds a fresh corrector bound to ActiveDatabase and returns its result
            // unchanged.
            CorrectDebitorCreditorIndex tmpCorrectDebitorCreditorIndex=new CorrectDebitorCreditorIndex(ActiveDatabase);
            return tmpCorrectDebitorCreditorIndex.CorrectDebitorCreditorUniqueIndex();
        }


    }
    #endregion
}
