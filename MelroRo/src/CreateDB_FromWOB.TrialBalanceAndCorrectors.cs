/*
 * Converts rows of tables loaded from the source dataset into the new database's trial-balance,
 * cash-flow, profit-and-loss and fixed-asset formula tables, and corrects item codes, account
 * numbers and parent write-off methods already stored there. Most fill methods first read
 * OA_Accounts into an in-memory table, match each source account string to an OA_AccountsID
 * through DataTable.Select, and send one INSERT or UPDATE per row through MyORIS_Tools on
 * NewDataBase's connections. After most commands ErrorAnalizer decides whether to go on, and a
 * false result is passed up as the method's own false. Progress is shown on the status bar through
 * MyDORVOTRO_Interface. Account reformatting goes through GenerateAccountString, which reads the
 * format strings from the first WOB_INI row of WOB_DataSet and uses CheckTemplate for one exact
 * entry format.
 */
using System;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using TreeGridViewLib;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using System.ServiceProcess;
using DataRelation = System.Data.DataRelation;
using DataColumn = System.Data.DataColumn;
using DataSet = System.Data.DataSet;
namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        /// <summary>
        /// Inserts one OA_CashFlowAccounts row for each source row whose ACCOUNT matches an
        /// OA_Accounts.Account, storing only the matched ID. It returns false at the first error
        /// ErrorAnalizer reports; an empty source table gives true with no inserts.
        /// </summary>
        private bool Fill_CASHFLOWACCOUNTS(DataTable SourceTD)
        {
            // j is a 1-based counter used only for progress text. It is increased before the
            // lookup, so skipped rows still count toward the shown position.
            int j = 1;

            DataTable Temp_Accounts = new DataTable();
            // The accounts are read once before the loop, so each source row is matched in memory
            // with Select and not by a separate query.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account] FROM [OA_Accounts]", Temp_Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            int SourceRowsCount = SourceTD.Rows.Count;

            foreach (DataRow dr in SourceTD.Rows)
            {
                // The label shows the total before the current position, so the third of ten rows
                // reads "10/3".
                MyDORVOTRO_Interface.SetStatusBarLabel("CashAcc -> OA_CashFlowAccounts. " +
                    MyDORVOTRO_Interface.TextualProgress(SourceRowsCount, j, 20, ".", "|") + " " + SourceRowsCount + "/" + j.ToString());
                j++;

                // If several OA_Accounts rows share the same Account text, only the first row
                // Select returns is used below.
                DataRow[] TempRow = Temp_Accounts.Select("Account = '" + dr["ACCOUNT"].ToString() + "'");

                // Source accounts with no match in OA_Accounts are skipped.
                if (TempRow.Length == 0) continue;

                string OA_AccountsID = TempRow[0]["OA_AccountsID"].ToString();
                
                // A database null in OA_AccountsID turns into "" through ToString, and "" is
                // written as SQL NULL; any other value is quoted.
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_CashFlowAccounts] (OA_AccountsID)  VALUES ("
                      + (OA_AccountsID == "" ? "NULL" : "'" + OA_AccountsID + "'") + ")",
                      NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                if (!ErrorAnalizer()) return false;
            }
            return true;
        }


        /// <summary>
        /// Flags every transaction that has at least one row in OA_Entries. Other transactions are
        /// left unchanged.
        /// </summary>
        private bool SetHasEntries()
        {
            // The flag is only ever set to TRUE, so running this again gives the same result; rows
            // with no entries keep whatever HasEntries they had.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] " +
            "SET [HasEntries] = 'TRUE' WHERE OA_TransactionsID IN (SELECT " +
            "OA_TransactionsID FROM OA_Entries)",
            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            if (!ErrorAnalizer()) return false;

            return true;
        }
        
        /// <summary>
        /// Writes one OA_TrialBalanceAccountsRelations row for every source row, with none skipped:
        /// COUNT maps to MainAccountID and CORCOUNT to CorrAccountID.
        /// </summary>
        private bool Fill_TRIALBALANCERELATIONS(DataTable SourceTD)
        {
            int j = 1;

            DataTable Temp_Accounts = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account] FROM [OA_Accounts]", Temp_Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            int SourceRowsCount = SourceTD.Rows.Count;

            foreach (DataRow dr in SourceTD.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("BALOPER -> OA_TrialBalanceAccountsRelations. " +
                    MyDORVOTRO_Interface.TextualProgress(SourceRowsCount, j, 20, ".", "|") + " " + SourceRowsCount + "/" + j.ToString());
                j++;

                // Both IDs start empty, so a failed lookup leaves them empty and they are written
                // as NULL.
                string OA_AccountsID1 = "";
                string OA_AccountsID2 = "";

                // A missing account makes the indexer throw. The ID then stays empty and is
                // inserted as NULL, so the row is still written.
                try { OA_AccountsID1 = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'")[0]["OA_AccountsID"].ToString(); }
                catch { }
                // The corresponding account is resolved the same way, independently of the main
                // one, so one of the two can be NULL while the other is set.
                try { OA_AccountsID2 = Temp_Accounts.Select("Account = '" + dr["CORCOUNT"].ToString() + "'")[0]["OA_AccountsID"].ToString(); }
                catch { }
                // A LastType of "1" stores DebitCredit as FALSE; any other value stores TRUE.
                if (dr["LastType"].ToString() == "1")
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_TrialBalanceAccountsRelations] (MainAccountID,CorrAccountID,DebitCredit)  VALUES ("
                      + (OA_AccountsID1 == "" ? "NULL" : "'" + OA_AccountsID1 + "'") + ","
                      + (OA_AccountsID2 == "" ? "NULL" : "'" + OA_AccountsID2 + "'") + ",'"
                      + "FALSE" + "')",
                      NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                else
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_TrialBalanceAccountsRelations] (MainAccountID,CorrAccountID,DebitCredit)  VALUES ("
                      + (OA_AccountsID1 == "" ? "NULL" : "'" + OA_AccountsID1 + "'") + ","
                      + (OA_AccountsID2 == "" ? "NULL" : "'" + OA_AccountsID2 + "'") + ",'"
                      + "TRUE" + "')",
                      NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                // This check follows whichever of the two inserts ran, so a failure in either
                // branch stops the method.
                if (!ErrorAnalizer()) return false;
            }
            return true;
        }

        /// <summary>
        /// Works like the relations fill without the DebitCredit column: COUNT goes to AccountsID1
        /// and CORCOUNT to AccountsID2, and every source row is written even when both lookups
        /// fail.
        /// </summary>
        private bool Fill_TRIALBALANCECATEGORIES(DataTable SourceTD)
        {
            int j = 1;

            DataTable Temp_Accounts = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account] FROM [OA_Accounts]", Temp_Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            int SourceRowsCount = SourceTD.Rows.Count;

            foreach (DataRow dr in SourceTD.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("BALSAXE -> OA_TrialBalanceCategories. " +
                    MyDORVOTRO_Interface.TextualProgress(SourceRowsCount, j, 20, ".", "|") + " " + SourceRowsCount + "/" + j.ToString());
                j++;

                string OA_AccountsID1 = "";
                string OA_AccountsID2 = "";

                // With no match Select returns an empty array, the [0] index throws, and the catch
                // leaves the ID as "".
                try { OA_AccountsID1 = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'")[0]["OA_AccountsID"].ToString(); }
                catch { }
                try { OA_AccountsID2 = Temp_Accounts.Select("Account = '" + dr["CORCOUNT"].ToString() + "'")[0]["OA_AccountsID"].ToString(); }
                catch { }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_TrialBalanceCategories] (AccountsID1,AccountsID2)  VALUES ("
                  + (OA_AccountsID1 == "" ? "NULL" : "'" + OA_AccountsID1 + "'") + ","
                  + (OA_AccountsID2 == "" ? "NULL" : "'" + OA_AccountsID2 + "'") + ")",
                  NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                if (!ErrorAnalizer()) return false;
            }
            return true;
        }
       
        /// <summary>
        /// Writes one OA_TrialBalanceAccounts row per source row, taken in SORT order, with a type,
        /// a display text and a running sequence number.
        /// </summary>
        private bool Fill_TRIALBALANCEACCOUNTS(DataTable SourceTD)
        {
            int j = 1;
            // YearType carries over from row to row. Because it starts at 1, the first row gets 2
            // unless it is the named category; names X, the category, Y, Z give sequence numbers
            // 2, 1, 2, 3.
            int YearType = 1;

            DataTable Temp_Accounts = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account], [Name] FROM [OA_Accounts]", Temp_Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            int SourceRowsCount = SourceTD.Rows.Count;

            // Rows are processed in SORT order because SequenceNumber depends on the previous row.
            foreach (DataRow dr in SourceTD.Select("", "SORT"))
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("BALACC -> OA_TrialBalanceAccounts. " +
                    MyDORVOTRO_Interface.TextualProgress(SourceRowsCount, j, 20, ".", "|") + " " + SourceRowsCount + "/" + j.ToString());
                j++;

                DataRow[] TemporaryRow = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'");
                // OA_AccountsID already holds SQL text: NULL for unmatched rows and for Level 1
                // rows even when they match, otherwise the quoted ID, so the insert adds no quotes
                // of its own.
                string OA_AccountsID = "NULL";
                if (TemporaryRow.Length != 0)
                    OA_AccountsID = dr["Level"].ToString() == "1" ? "NULL" : "'" + TemporaryRow[0]["OA_AccountsID"].ToString() + "'";

                // BalType is stored one lower than in the source, so a source value of 1 becomes
                // 0.
                int BalType = MyORIS_Tools.GetIntValue(dr["BalType"].ToString()) - 1;

                string AccName = "";
                // AccName stays empty when COUNT matches no account, so a non-header row with no
                // match is written with an empty Comment1.
                if (Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'").Length != 0)
                    AccName = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'")[0]["Name"].ToString();

                // Level 1 rows use the raw COUNT text as their comment; other rows use the
                // account's Name from OA_Accounts. The text is written as N'...' with single
                // quotes doubled.
                string MyComment1 = dr["Level"].ToString() == "1" ? dr["COUNT"].ToString() : AccName;
                // The sequence restarts at 1 on the category with this exact name and otherwise
                // counts up from the previous row.
                YearType = MyComment1 == "მიმდინარე ვალდებულებები" ? 1 : YearType + 1;

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_TrialBalanceAccounts] (OA_AccountsID,Type,Comment1,SequenceNumber)  VALUES ("
                  + OA_AccountsID + ",'"
                  + BalType + "',N'"
                  + MyComment1.Replace("'", "''") + "','"
                  + YearType + "')",
                  NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                if (!ErrorAnalizer()) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a two-level OA_ProfitAndLossCategories tree from the source rows whose BalType is
        /// '1', taken in SORT order: headers at the top and account leaves under the most recent
        /// header.
        /// </summary>
        private bool Fill_PROFITLOSS(DataTable SourceTD)
        {
            int j = 1;
            // currentLevel holds the ID of the last header inserted, not a level number. It starts
            // at 1, so leaves that come before any header get ParentID 1.
            int currentLevel = 1;

            DataTable Temp_Accounts = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account], [Name] FROM [OA_Accounts]", Temp_Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            int parentID = 0;
            // The total uses the same filter as the loop, so the progress count matches the rows
            // visited; skipped leaves still advance j.
            int SourceRowsCount = SourceTD.Select("BalType = '1'").Length;

            foreach (DataRow dr in SourceTD.Select("BalType = '1'", "SORT"))
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("MOGACC -> OA_ProfitAndLossCategories. " +
                    MyDORVOTRO_Interface.TextualProgress(SourceRowsCount, j, 20, ".", "|") + " " + SourceRowsCount + "/" + j.ToString());
                j++;

                string OA_AccountsID = "";
                string Name = "";
                string Leaf = "";
                string Level = "";

                // A Level 1 row is a category header, stored as a non-leaf with ParentID 0, and
                // its ID is remembered. Each following leaf row gets that remembered ID as its
                // ParentID, so the rows must arrive sorted by SORT.
                if (dr["Level"].ToString() == "1")
                {
                    OA_AccountsID = "NULL";
                    Name = dr["COUNT"].ToString();
                    Leaf = "False";
                    Level = "0";
                }
                else
                {
                    DataRow[] TemporaryRow = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'");
                    // Leaf rows whose account is not in OA_Accounts are skipped, with no insert.
                    if (TemporaryRow.Length == 0) continue;

                    OA_AccountsID = "'" + TemporaryRow[0]["OA_AccountsID"].ToString() + "'";
                    Name = Temp_Accounts.Select("Account = '" + dr["COUNT"].ToString() + "'")[0]["Name"].ToString();
                    Leaf = "True";
                    Level = "1";
                }

                // Example: a header inserted with ID 7 sets currentLevel to 7 after its insert,
                // the two leaves after it get ParentID 7, and the next header is stored with
                // ParentID 0 and then replaces currentLevel.
                if (Leaf == "False")
                    parentID = 0;
                else parentID = currentLevel;

                // ParentID is written unquoted as a number, and OA_AccountsID is already either
                // NULL or a quoted ID.
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ProfitAndLossCategories] (Name, Leaf, ParentID, Level, OA_AccountsID)  VALUES (N'"
                    + Name.Replace("'", "''") + "','"
                    + Leaf + "',"
                    + parentID + ",'"
                    + Level + "',"
                    + OA_AccountsID + ")",
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                if (!ErrorAnalizer()) return false;

                // The ID of the header just inserted is read back with MAX. This relies on IDs
                // growing with each insert and on no concurrent inserts.
                if (Leaf == "False")
                    currentLevel = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(OA_ProfitAndLossCategoriesID) FROM [OA_ProfitAndLossCategories]",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout));
                
            }
            return true;
        }

        /// <summary>
        /// Zero-pads the numeric item codes in OA_Items to five digits when StockCode5Digit in
        /// WOB_INI is "1", and to four otherwise. A single set-based UPDATE is tried first, and the
        /// per-row fallback runs only when that update reports an error.
        /// </summary>
        private bool Fill_ItemsCorrector()
        {
            // The setting comes from the first WOB_INI row, so that table must hold at least one
            // row.
            DataRow iniRow = WOB_DataSet.Tables["WOB_INI"].Rows[0];

            // The LIKE pattern excludes codes that begin with '['. The escape differs between SQL
            // Server Compact and SQL Server, so each edition gets its own pattern.
            string SurpassingChar = "";
            if (NewDataBase.isDBCompactEdition)
                SurpassingChar = "'[%'";
            else
                SurpassingChar = "'[[]%'";

            // This set-based padding converts Code to Int, which fails on non-numeric codes. When
            // that happens, the per-row fallback below pads only codes that parse to a positive
            // integer.
            if (iniRow["StockCode5Digit"].ToString() == "1")
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET " + "Code = " +
                    "CASE WHEN (convert(Int, [Code]) < 10) THEN '0000' + [Code] " +
                    "WHEN (convert(Int, [Code]) < 100) THEN '000' + [Code] " +
                    "WHEN (convert(Int, [Code]) < 1000) THEN '00' + [Code] " +
                    "WHEN (convert(Int, [Code]) < 10000) THEN '0' + [Code] ELSE [Code] END " +
                    "WHERE [Code] NOT LIKE " + SurpassingChar,
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            else
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET " + "Code = " +
                    "CASE WHEN (convert(Int, [Code]) < 10) THEN '000' + [Code] " +
                    "WHEN (convert(Int, [Code]) < 100) THEN '00' + [Code] " +
                    "WHEN (convert(Int, [Code]) < 1000) THEN '0' + [Code] ELSE [Code] END " +
                    "WHERE [Code] NOT LIKE " + SurpassingChar,
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            // The set-based update is judged by ErrorNumber and not by ErrorAnalizer. Its error is
            // cleared before the fallback, so the check after the loop reflects only the per-row
            // updates.
            if (MyORIS_Tools.ErrorNumber != 0)
            {
                MyORIS_Tools.ClearError();
                DataTable ForUpdate = new DataTable();
                // All items are read again, including ones already padded; re-padding does not
                // change them, since "00042" parses to 42 and formats back to "00042".
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Code],[OA_ItemsID] FROM [OA_Items]",
                    ForUpdate, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, NewDataBase.oCeTrans, NewDataBase.oTrans);

                int rowsCount = ForUpdate.Rows.Count;
                foreach (DataRow dr in ForUpdate.Rows)
                {
                    // IndexOf gives a 0-based position, so the first of 250 items shows as
                    // "250/0".
                    int j = ForUpdate.Rows.IndexOf(dr);
                    MyDORVOTRO_Interface.SetStatusBarLabel("Item code corrector. " +
                        MyDORVOTRO_Interface.TextualProgress(rowsCount, j, 20, ".", "|") + " "
                        + rowsCount + "/" + j.ToString());

                    int MyCode = MyORIS_Tools.GetIntValue(dr["Code"].ToString());
                    // Codes that are zero, negative or non-numeric are left as they are.
                    if (MyCode <= 0) continue;
                    // The format string sets only a minimum width: 42 becomes "00042" (or "0042"
                    // in four-digit mode), while 123456 stays "123456".
                    string MyCodeStr = MyCode.ToString("00000");
                    if (iniRow["StockCode5Digit"].ToString() != "1")
                        MyCodeStr = MyCode.ToString("0000");

                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET " + "Code = " +
                        "'" + MyCodeStr + "'" + " WHERE [OA_ItemsID] = " + dr["OA_ItemsID"].ToString(),
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                }
                // The error state is checked once, after all rows have been tried, so a failed row
                // does not stop the remaining updates.
                if (!ErrorAnalizer()) return false;
            }
            return true;
        }

        /// <summary>
        /// Copies WriteOffMethod from a chosen child account up to its parent account in
        /// OA_Accounts, with one statement on SQL Server and one update per parent on SQL Server
        /// Compact.
        /// </summary>
        private bool ParentWriteOffMethodCorrector()
        {
            MyDORVOTRO_Interface.SetStatusBarLabel("Set parent WriteOffMethod.");

            // SQL Server supports UPDATE ... FROM, so a single statement does the work there. SQL
            // Server Compact instead reads the same rows and updates each parent one at a time.
            if (!NewDataBase.isDBCompactEdition)
            {
                // For each parent that has item-linked children with a nonzero WriteOffMethod, the
                // parent takes the method of its child with the highest OA_AccountsID.
                MyORIS_Tools.RunSQLCommand("UPDATE OA_Accounts SET " +
                "WriteOffMethod = Accounts.WriteOffMethod FROM (" +
                "SELECT OA_AccountsID, ParentID, WriteOffMethod " +
                "FROM OA_Accounts WHERE OA_AccountsID IN (" +
                "SELECT max(OA_AccountsID) FROM OA_Accounts WHERE WriteOffMethod <> 0 " +
                "AND ParentID IN (SELECT DISTINCT ParentID FROM OA_Accounts WHERE OA_ItemsID IS NOT NULL " +
                "AND WriteOffMethod IS NOT NULL AND WriteOffMethod <> 0 ) GROUP BY ParentID ) ) Accounts " +
                "WHERE Accounts.ParentID = OA_Accounts.OA_AccountsID",
                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                if (!ErrorAnalizer()) return false;
            }
            else
            {
                DataTable DT = new DataTable();
                // The query matches the one inside the server UPDATE, so both editions choose the
                // same child. A parent qualifies through an item-linked child, but the highest-ID
                // child with a nonzero WriteOffMethod is chosen from among all of its children.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_AccountsID, ParentID, WriteOffMethod " +
                    "FROM OA_Accounts WHERE OA_AccountsID IN (" +
                    "SELECT max(OA_AccountsID) FROM OA_Accounts WHERE WriteOffMethod <> 0 " +
                    "AND ParentID IN (SELECT DISTINCT ParentID FROM OA_Accounts WHERE OA_ItemsID IS NOT NULL " +
                    "AND WriteOffMethod IS NOT NULL AND WriteOffMethod <> 0 ) GROUP BY ParentID ) ", DT,
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                foreach (DataRow dr in DT.Rows)
                {
                    // Both values are written unquoted, as numbers taken from the row just read.
                    MyORIS_Tools.RunSQLCommand("UPDATE OA_Accounts SET " +
                    "WriteOffMethod = " + dr["WriteOffMethod"].ToString() +
                    " WHERE OA_AccountsID = " + dr["ParentID"].ToString(),
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    if (!ErrorAnalizer()) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rewrites the Account of every OA_Accounts row through GenerateAccountString, adding a
        /// bracketed suffix when the new value collides with an existing one.
        /// </summary>
        private bool Fill_AccountsCorrector()
        {
            int j = 1;
            // returnValue records whether any update failed, so it is the opposite of the method's
            // result and is inverted at the end.
            bool returnValue = false;

            DataTable TempDT = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM OA_Accounts", TempDT, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            if (!ErrorAnalizer()) return false;

            int rowsCount = TempDT.Rows.Count;
            foreach (DataRow dr in TempDT.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("WOB_INI -> OA_Accounts (template). " +
                MyDORVOTRO_Interface.TextualProgress(rowsCount, j, 20, ".", "|") + " " + rowsCount + "/" + j.ToString());
                j++;

                // GenerateAccountString returns its input unchanged on any exception, so a row
                // whose format cannot be applied is written back as it was.
                string account = GenerateAccountString(dr["Account"].ToString());
                
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [Account] = N'"
                                            + account.Replace("'", "''")
                                            + "' WHERE OA_AccountsID = " + dr["OA_AccountsID"].ToString(),
                                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                // 51109 is treated as a collision with an existing account number. The row's index
                // is appended in brackets so the reformatted value stays distinct, and the update
                // is retried once.
                if (MyORIS_Tools.ErrorNumber == 51109)
                {
                    MyORIS_Tools.ClearError();
                    // Example: account "1410" at row index 3 is retried as "1410[3]". The index
                    // comes from TempDT, so no two rows get the same suffix.
                    string account2 = account + "[" + TempDT.Rows.IndexOf(dr) + "]";
                    
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [Account] = N'"
                                                + account2.Replace("'", "''")
                                                + "' WHERE OA_AccountsID = " + dr["OA_AccountsID"].ToString(),
                                                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                }

                // Errors do not stop the loop. Every account is still processed, and the method
                // returns false at the end if any update failed.
                if (!ErrorAnalizer()) returnValue = true;
            }

            if (returnValue) return false;
            return true;
        }

        /// <summary>
        /// Reformats one account string into the list layout given by WOB_INI. One exact entry
        /// format takes the first branch and any other entry format takes the mask branch; any
        /// exception returns the input unchanged.
        /// </summary>
        private string GenerateAccountString(string AccountStr)
        {
            try
            {
                DataRow iniRow = WOB_DataSet.Tables["WOB_INI"].Rows[0];

                // 2011-10-27
                Boolean isOldFormat = iniRow["Account_Format_Entry"].ToString() == "@K? # ## ??????????????????K";

                if (isOldFormat)
                {
                    //WOB
                    // Account_Format_Entry = @K? # ## ??????????????????K
                    // Account_Format_List = @K? ? # ?? ???????K
                    int lastListDelimiter = iniRow["Account_Format_Entry"].ToString().LastIndexOf(' ') - 2;

                    // For a list format such as "@K? ? # ?? ???????K", removing the spaces puts
                    // the first '#' at index 4, so lastOrisDelimiter is 3.
                    int lastOrisDelimiter = iniRow["Account_Format_List"].ToString().Replace(" ", "").LastIndexOf('#') - 1;

                    // The list format has no '#', so the account is left unchanged.
                    if (lastOrisDelimiter < -1)
                        return AccountStr;

                    // The first two characters are dropped before the check, leaving "? # ##
                    // ???...K", whose spaces are at 1, 3 and 6 and whose '#' marks are at 2, 4 and
                    // 5.
                    if (CheckTemplate(iniRow["Account_Format_entry"].ToString().Substring(2), AccountStr))
                    {
                        // Each pass removes the first space while it lies before
                        // lastOrisDelimiter. With a delimiter of 3, "1 2" loses its space and
                        // becomes "12".
                        while (AccountStr.IndexOf(' ') < lastOrisDelimiter && AccountStr.IndexOf(' ') > -1)
                            AccountStr = AccountStr.Remove(AccountStr.IndexOf(' '), 1);

                        // Short accounts have every space removed and are padded with zeros to
                        // lastOrisDelimiter, so "12" becomes "120". Longer ones keep everything
                        // from lastOrisDelimiter on and lose spaces only before it.
                        if (AccountStr.Length < lastListDelimiter)
                        {
                            AccountStr = AccountStr.Replace(" ", "");
                            AccountStr = AccountStr.PadRight(lastOrisDelimiter, '0');
                        }
                        else
                            AccountStr = AccountStr.Substring(0, lastOrisDelimiter).Replace(" ", "") + AccountStr.Substring(lastOrisDelimiter);
                    }
                }
                else
                {
                    // ORIS
                    // Account_Format_Entry = @K? __# ## ??????????????????K
                    // Account_Format_List = @K? ? # ?# ?????????  
                    String tempInput = iniRow["Account_Format_List"].ToString().Substring(2);

                    int listLen = tempInput.LastIndexOf('#') + 1;
                    String tempMask = "";
                    int masklen = 0;


                    for (int i = 0; i < listLen; i++)
                    {
                        // The '?' and '#' branches behave the same way: each takes the next
                        // non-space account character, or "0" once the account runs out, and any
                        // other mask character is copied as it is. With the mask "? ? # ?#",
                        // "14105" gives "1 4 1 05" and "31" gives "3 1 0 00".
                        if (tempInput.Substring(i, 1) == "?")
                        {
                            // Spaces in the account are skipped, so the source's own spacing does
                            // not move the digits into the wrong mask positions.
                            while ((masklen < AccountStr.Length) && (AccountStr.Substring(masklen, 1) == " "))
                                masklen++;

                            if (masklen < AccountStr.Length)
                                tempMask += AccountStr.Substring(masklen, 1);
                            else
                                tempMask += "0";

                            masklen++;
                        }
                        else if (tempInput.Substring(i, 1) == "#")
                        {
                            while ((masklen < AccountStr.Length) && (AccountStr.Substring(masklen, 1) == " "))
                                masklen++;

                            if (masklen < AccountStr.Length)
                                tempMask += AccountStr.Substring(masklen, 1);
                            else
                                tempMask += "0";

                            masklen++;
                        }
                        else
                            tempMask += tempInput.Substring(i, 1);
                    }

                    // Characters left after the mask are appended unchanged.
                    if (masklen < AccountStr.Length)
                        tempMask += AccountStr.Substring(masklen);

                    return tempMask;
                }
            }
            catch { }
            return AccountStr;
        }

        private bool CheckTemplate(String template, String str)
        {
            // Every space in the template must also be a space at the same index in the account
            // string. An account shorter than the template passes for the positions it lacks.
            int count = template.Split(' ').Length - 1;
            // count is the number of spaces in the template, so the loop visits each space once
            // and IndexOf moves on to the next one.
            int myindex = template.IndexOf(' ');

            for (int i = 0; i < count; i++)
            {
                if (str.Length <= myindex)
                    break;
                if (str[myindex] != ' ')
                    return false;

                myindex = template.IndexOf(' ', myindex + 1);
            }

            // The second pass applies the same rule to '#': where the account is long enough, each
            // '#' position must hold a single digit 0 to 9. With the old template, positions 2, 4
            // and 5 must be digits.
            count = template.Split('#').Length - 1;
            myindex = template.IndexOf('#');
            int res;

            for (int i = 0; i < count; i++)
            {
                if (str.Length <= myindex)
                    break;
                if (!int.TryParse(str[myindex].ToString(), out res))
                    return false;

                myindex = template.IndexOf('#', myindex + 1);
            }

            return true;
        }

        /// <summary>
        /// Updates the existing OA_FixedAssetsFormula rows with IDs 1 to 5 and inserts nothing.
        /// When the source has several rows, each row overwrites the same five rows, so the last
        /// row's values remain.
        /// </summary>
        private bool Fill_FORMULAS(DataTable SourceTD)
        {
            int j = 1;

            int rowsCount = SourceTD.Rows.Count;
            foreach (DataRow dr in SourceTD.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("WOB_INI -> OA_FixedAssetsFormula. " + 
                    MyDORVOTRO_Interface.TextualProgress(rowsCount, j, 20, ".", "|") + " " + rowsCount + "/" + j.ToString());
                j++;

                string[] str = { "E_Formula", "E_Formula_1", "E_Formula_2", "E_Formula_3", "E_Formula_4" };

                // Source columns E_Formula to E_Formula_4 map in order to formula rows 1 to 5.
                // G_Formula from the same source row is written into all five rows.
                for (int i = 0; i < 5; i++)
                {
                    // Each value is trimmed, converted and only then has its quotes doubled. An
                    // exception from FormulaConverter is not caught in this method.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_FixedAssetsFormula] SET [E] = '"
                        + FormulaConverter(dr[str[i]].ToString().Trim()).Replace("'", "''") + "', [G] = '"
                        + FormulaConverter(dr["G_Formula"].ToString().Trim()).Replace("'", "''")
                        + "' WHERE [OA_FixedAssetsFormulaID] = " + (i + 1),
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    if (!ErrorAnalizer()) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A choose(cond,a,b) expression becomes a ternary "cond?a:b". Example:
        /// "choose(x&gt;1,5,7)" gives "x&gt;1?5:7". Text without "choose" is returned unchanged.
        /// The last argument runs up to, but not including, the final character, which is assumed
        /// to be the closing parenthesis.
        /// </summary>
        private string FormulaConverter(string input)
        {
            // The check ignores case, but the parsing below relies only on the first '(' and the
            // commas, and anything before the first '(' is not copied to the output.
            if (input.ToLower().IndexOf("choose") == -1)
                return input;

            int tempCount = 0;
            int tempIndex = 0;

            string output = "";

            // For "choose(x>1,5,7)", '(' is at 6 and the first ',' is at 10, so the condition is
            // Substring(7, 3), which is "x>1".
            tempCount = input.IndexOf('(') + 1;
            tempIndex = input.IndexOf(',');
            output = input.Substring(tempCount, tempIndex - tempCount)
            + "?";

            // The second argument ends at the next comma after the first. A single comma makes
            // IndexOf return -1, and Substring then throws.
            tempCount = tempIndex + 1;
            // Continuing the example, the search starts at 11, finds ',' at 12 and takes "5"; the
            // first comma found always ends the condition, so a condition that contains a comma is
            // cut at it.
            tempIndex = input.IndexOf(',', tempCount);
            output += input.Substring(tempCount, tempIndex - tempCount) + ":";

            tempCount = tempIndex + 1;
            // The last argument runs from after the second comma up to the final character, which
            // gives "7" in the example.
            tempIndex = input.Length - 1;
            output += input.Substring(tempCount, tempIndex - tempCount);

            return output;
        }
    }
}
