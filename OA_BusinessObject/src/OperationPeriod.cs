/*
 * Checks transaction dates against the accounting start balance and against the operation period
 * that applies to the current user, and also works out the bounds of that period. Check and
 * CheckDate load the single most specific period row into ProgrPeriod. They then build a UNION
 * query that returns only violation rows for each date that is not delayed, fill OperPeriod with
 * those rows, and let ErrorAddOperPeriod turn the first row into an error on the DataBase object.
 * Get instead loads the most specific period row into OperPeriod and turns its type into DateFrom,
 * DateTo and OperationPeriodType, asking the server for the day, week, month, quarter or year
 * boundaries. Both paths share ActiveDatabase and the OperPeriod table, so each call overwrites
 * what the previous one left there.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using System.Data;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class OperationPeriod : IDisposable
    {
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Shared by both paths: after Check it holds the violation rows, and after Get it holds
        /// the one detected period row.
        /// </summary>
        private DataTable OperPeriod = new DataTable();
        /// <summary>
        /// Holds at most one row, the period chosen for the user by FillProgrammaticalOperPeriodDT.
        /// Its Type and owner IDs decide which period clause RealConstructSQL_ForCheckOperPeriod
        /// appends.
        /// </summary>
        private DataTable ProgrPeriod = new DataTable();
        private Tools MyTools = new Tools();
        /// <summary>
        /// Stays empty until Get runs. Get sets it to U first and replaces it only when a period
        /// row is found.
        /// </summary>
        private String _OperationPeriodType = "";
        private DataBase ActiveDatabase;
        private DateTime _DateFrom;
        private DateTime _DateTo;
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Copies of the last Check arguments. CheckOperPeriod also receives the same values as
        /// parameters.
        /// </summary>
        private DateTime PreviousTransactionDate;
        private DateTime TransactionDate;
        private bool TransactionDelay;
        private bool PreviousTransactionDelay;

        /// <summary>
        /// Disposes the two tool objects and drops both tables; no finalizer runs afterwards.
        /// </summary>
        public void Dispose()          // Реализация интерфейса IDisposable.
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                OperPeriod = null;           // Освобождаем управляемые ресурсы, вызывая объекты-информеры.
                ProgrPeriod = null;          // Освобождаем управляемые ресурсы, вызывая объекты-информеры.
                //------------------------
                MyORIS_Tools.Dispose();      // Освобождаем собственные ресурсы объектов.
                MyTools.Dispose();           // Освобождаем собственные ресурсы объектов.
            }
        }
        /// <summary>
        /// DateFrom
        /// </summary>
        public DateTime DateFrom
        {
            // Set by Get. It keeps its previous value, DateTime.MinValue if never set, when the
            // user ID is zero.
            get
            {
                return (_DateFrom);
            }
        }

        /// <summary>
        /// DateTo
        /// </summary>
        public DateTime DateTo
        {
            get
            {
                return (_DateTo);
            }
        }

        /// <summary>
        /// OperationPeriodType
        /// </summary>
        public String OperationPeriodType
        {
            get
            {
                return (_OperationPeriodType);
            }
        }
        /// <summary>
        /// Checks one date as both the current and the previous date, with neither delayed. The
        /// built SQL therefore holds the same SELECT twice, and UNION removes the duplicate rows.
        /// </summary>
        public bool CheckDate(DateTime pDate, DataBase pActiveDataBase)
        {
            return (Check(false, false, pDate, pDate, pActiveDataBase, null, null));
        }

        /// <summary>
        /// Stores the arguments, then runs the check inside the transactions held by
        /// pActiveDatabase. Returns true when no violation row comes back; otherwise an error has
        /// been added to pActiveDatabase.
        /// </summary>
        public bool Check(bool pPreviousTransactionDelay, bool pTransactionDelay, DateTime pPreviousTransactionDate, DateTime pTransactionDate, DataBase pActiveDatabase, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            TransactionDelay = pTransactionDelay;
            PreviousTransactionDelay = pPreviousTransactionDelay;
            PreviousTransactionDate = pPreviousTransactionDate;
            TransactionDate = pTransactionDate;
            ActiveDatabase = pActiveDatabase;
            return (CheckOperPeriod(pActiveDatabase, TransactionDate, TransactionDelay, PreviousTransactionDate, PreviousTransactionDelay, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans));

        }

        /// <summary>
        /// An empty SQL string means both dates are delayed. The table is then cleared, so
        /// ErrorAddOperPeriod sees no rows and returns true.
        /// </summary>
        private bool CheckOperPeriod(DataBase pActiveDataBase, DateTime pTransactionDate, bool pTransactionDelay, DateTime pPreviousTransactionDate, bool pPreviousTransactionDelay, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            ActiveDatabase = pActiveDataBase;
            String S = ConstructSQLCommand_ForCheckOperPeriod(pActiveDataBase, pTransactionDate, pTransactionDelay, pPreviousTransactionDate, pPreviousTransactionDelay);
            //---------------------------------------------
            if (S != "")
            {
                //---Странность в том, что при перекачке, она не подключается к DBCeConnection, read, write операция
                if (ActiveDatabase.isDBCompactEdition)
                {
                    MyORIS_Tools.FillDataTableFromDatabase(S, OperPeriod, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                }
                else
                {
                    MyORIS_Tools.FillDataTableFromDatabase(S, OperPeriod, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
                }
            }
            else
            {
                OperPeriod.Clear();
            }
            // The flag is passed as true, so a start-balance row is ignored for an administrator
            // on this path.
            return (ErrorAddOperPeriod(pActiveDataBase, OperPeriod, true));
        }

        /// <summary>
        /// Reloads ProgrPeriod first, so the period clause reflects the database at call time. A
        /// delayed date is left out of the check. With only the current date delayed, the result is
        /// just the previous-date query, and with both delayed it is empty.
        /// </summary>
        public String ConstructSQLCommand_ForCheckOperPeriod(DataBase pActiveDataBase, DateTime pTransactionDate, bool pTransactionDelay, DateTime pPreviousTransactionDate, bool pPreviousTransactionDelay, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            FillProgrammaticalOperPeriodDT(pActiveDataBase);
            //------------------------------
            String TD = MyORIS_Tools.SQLDateTime(pTransactionDate, pActiveDataBase.isDBCompactEdition);
            // The date-only values feed only the start-balance part, which compares against
            // midnight of the checked day.
            String OnlyDate = MyORIS_Tools.SQLDateTime(pTransactionDate.Date, pActiveDataBase.isDBCompactEdition);
            String PreviousTD = MyORIS_Tools.SQLDateTime(pPreviousTransactionDate, pActiveDataBase.isDBCompactEdition);
            String PreviousOnlyDate = MyORIS_Tools.SQLDateTime(pPreviousTransactionDate.Date, pActiveDataBase.isDBCompactEdition);
            //---------------
            String S = "";
            if (!pTransactionDelay)
            {
                S = RealConstructSQL_ForCheckOperPeriod(pActiveDataBase, TD, OnlyDate);
            }
            //------------            
            if (!pPreviousTransactionDelay)
            {
                S = S + (S == "" ? "" : " UNION ") + RealConstructSQL_ForCheckOperPeriod(pActiveDataBase, PreviousTD, PreviousOnlyDate);
            }
            //------------
            return S;
        }

        /// <summary>
        /// Picks the one period that applies. Rows tied to the user sort first because NULL user
        /// IDs sort lowest in a descending order, then the deepest department by Level wins. The
        /// RIGHT JOIN keeps periods without a department, and the Type test drops both empty and
        /// NULL types.
        /// </summary>
        private void FillProgrammaticalOperPeriodDT(DataBase pActiveDataBase)
        {
            MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [OA_OperPeriods].[ProgPeriodSQLStart],[OA_OperPeriods].[ProgPeriodSQLEnd],[OA_OperPeriods].[OA_UsersID],[OA_OperPeriods].[OA_DepartmentsID],[OA_OperPeriods].[Type], [OA_OperPeriods].[DateFrom],[OA_OperPeriods].[DateTo]FROM [OA_Departments] RIGHT JOIN [OA_OperPeriods] ON [OA_Departments].[OA_DepartmentsID]=[OA_OperPeriods].[OA_DepartmentsID] WHERE ([OA_OperPeriods].[OA_UsersID]=" + pActiveDataBase.OA_UsersID + " OR [OA_OperPeriods].[OA_DepartmentsID] IN (" + pActiveDataBase.DepartmentAncestryIDs + ")) AND [OA_OperPeriods].[Type]<>'' ORDER BY [OA_OperPeriods].[OA_UsersID] DESC,[OA_Departments].[Level] DESC", ProgrPeriod, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
        }

        /// <summary>
        /// Returns rows only for violations. The first SELECT yields a type S row for each
        /// start-balance transaction dated on or after the checked day. With a start balance on the
        /// 10th, a check on the 10th is a violation while one on the 11th is not.
        /// </summary>
        private String RealConstructSQL_ForCheckOperPeriod(DataBase pActiveDatabase, String TD, String OnlyDate)
        {
            String S;
            //---------------
            S =
                //-------Начальные остатки
                "SELECT " + TD + " AS [DateForCheck]," +
                "'S' AS [Type]," +
                "[TransactionDate] AS [DateFrom]," +
                "null AS [DateTo]," +
                "null AS [OA_UsersID]," +
                "null AS [OA_DepartmentsID]," +
                "[Comment] " +
                "FROM [OA_Transactions] " +
                "WHERE [IsStartBalance]=1 AND [TransactionDate]>=" + OnlyDate;

            //------------
            if (ProgrPeriod.Rows.Count != 0)
            {
                // This part returns the period row itself when TD lies outside the half-open range
                // from start (inclusive) to end (exclusive). Each case below writes that test with
                // a different range.
                String FiltersForPeriod = " UNION " +
                    " SELECT " + TD + " AS [DateForCheck]," +
                    "[OA_OperPeriods].[Type]," +
                    "[OA_OperPeriods].[DateFrom]," +
                    "[OA_OperPeriods].[DateTo]," +
                    "[OA_OperPeriods].[OA_UsersID]," +
                    "[OA_OperPeriods].[OA_DepartmentsID]," +
                    "[OA_OperPeriods].[Comment] " +
                    "FROM [OA_Departments] RIGHT JOIN [OA_OperPeriods] ON [OA_Departments].[OA_DepartmentsID]=[OA_OperPeriods].[OA_DepartmentsID] " +
                    "WHERE ";
                //-----------
                if (MyORIS_Tools.GetStringValue(ProgrPeriod.Rows[0]["OA_UsersID"].ToString()) != "")
                {
                    // The filter added depends on which ID the loaded ProgrPeriod row carries. The
                    // user filter uses the current user's ID, and the department filter uses the
                    // row's own department ID.
                    FiltersForPeriod += "[OA_OperPeriods].[OA_UsersID]=" + pActiveDatabase.OA_UsersID;
                }
                if (MyORIS_Tools.GetStringValue(ProgrPeriod.Rows[0]["OA_DepartmentsID"].ToString()) != "")
                {
                    FiltersForPeriod += "[OA_OperPeriods].[OA_DepartmentsID]=" + ProgrPeriod.Rows[0]["OA_DepartmentsID"].ToString();
                }
                //-----------
                switch (ProgrPeriod.Rows[0]["Type"].ToString())
                {
                    // F uses the stored DateFrom and DateTo. Example for M: with the server date
                    // in mid-May the range is 1 May to 1 June, so a TD of 1 June 00:00 returns a
                    // row. A Type not listed appends no period clause, leaving only the
                    // start-balance check.
                    case ("F"):
                        S = S + FiltersForPeriod + " AND ([DateFrom] > " + TD + " OR [DateTo] <=  " + TD + " ) ";
                        break;
                    case ("D"):
                        // Midnight today up to midnight tomorrow, taken from the server clock
                        // through GETDATE.
                        S = S + FiltersForPeriod + " AND (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())) > " + TD + " OR DATEADD(dd, 1, DATEDIFF(dd, 0, GETDATE())) <=  " + TD + ")";
                        break;
                    case ("W"):
                        // Start of the current week, counted by DATEDIFF in whole weeks from day
                        // 0, up to seven days later.
                        S = S + FiltersForPeriod + " AND (DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 0) > " + TD + " OR DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 7) <=  " + TD + ") ";
                        break;
                    case ("M"):
                        S = S + FiltersForPeriod + " AND (DATEADD(MONTH,DATEDIFF(MONTH,0,GETDATE()),0) > " + TD + " OR DATEADD(MONTH,DATEDIFF(MONTH,0,GETDATE())+1, 0) <= " + TD + ") ";
                        break;
                    case ("Q"):
                        S = S + FiltersForPeriod + " AND (DATEADD(qq,DATEDIFF(qq,0,GETDATE()),0) > " + TD + " OR DATEADD(qq,DATEDIFF(qq,0,GETDATE())+1,0) <=  " + TD + ") ";
                        break;
                    case ("Y"):
                        S = S + FiltersForPeriod + " AND (DATEADD(yy, DATEDIFF(yy,0,getdate()), 0) > " + TD + " OR DATEADD(yy, DATEDIFF(yy,0,getdate())+1, 0) <=  " + TD + ") ";
                        break;
                    case ("P"):
                        // The start and end are SQL expressions stored in the period row and
                        // inserted into the query as text.
                        S = S + FiltersForPeriod + " AND (" + ProgrPeriod.Rows[0]["ProgPeriodSQLStart"].ToString() + " > " + TD + " OR " + ProgrPeriod.Rows[0]["ProgPeriodSQLEnd"].ToString() + " <=  " + TD + ")";
                        break;
                }
            }
            //------
            return S;
        }

        /// <summary>
        /// Builds an OR clause matching type P periods whose stored range excludes TD. Returns an
        /// empty string when ProgrPeriod has no row.
        /// </summary>
        private String Construct_ForCheckProgrammaticalOperPeriod(String TD)
        {
            String S = "";
            if (ProgrPeriod.Rows.Count > 0)
            {
                S = S + "OR ([OA_OperPeriods].[Type]='P' AND (" + ProgrPeriod.Rows[0]["ProgPeriodSQLStart"].ToString() + " > " + TD + " OR " + ProgrPeriod.Rows[0]["ProgPeriodSQLEnd"].ToString() + " <=  " + TD + "))";
            }
            return (S);
        }

        /// <summary>
        /// Only the first row decides the message, and false means an error was added to
        /// pActiveDatabase. The administrator test reads the ActiveDatabase field, not the
        /// parameter, so Check, CheckDate or Get must have set it before a table with S rows is
        /// passed.
        /// </summary>
        public bool ErrorAddOperPeriod(DataBase pActiveDatabase, DataTable pOperPeriod, bool ForceCheckStartBalanceForAdministrator = true)
        {
            //-------------
            if (pOperPeriod.Rows.Count == 0)
                return ((true));
            //------------------
            DataRow RS;
            //------------------
            RS = pOperPeriod.Rows[0];
            //-----------
            if (RS["Type"].ToString() == "S")
            {
                // A start-balance violation is ignored for an administrator only when
                // ForceCheckStartBalanceForAdministrator is true. With false, it is reported for
                // everyone. In the ignored case, the remaining rows of other types are still
                // checked.
                if ((ForceCheckStartBalanceForAdministrator && (!ActiveDatabase.UserIsAdministrator)) || (!ForceCheckStartBalanceForAdministrator))
                {
                    pActiveDatabase.ErrorAdd(51070, "", "<T>Transaction date</T> [<D>" + RS["DateForCheck"] + "</D>] \n" +
                                                    "<T>Start date</T>  [<D>" + RS["DateFrom"] + "</D>]\n\n" +
                                                    "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
                                                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo");
                    return ((false));
                }
                // Clone copies only the columns, so the loop imports the rows of other types into
                // an empty table of the same shape. The recursive call returns true if that table
                // stays empty.
                DataTable OtherRows = pOperPeriod.Clone();
                foreach (DataRow R in pOperPeriod.Rows)
                {
                    if (R["Type"].ToString() != "S")
                    {
                        OtherRows.ImportRow(R);
                    }
                }
                return (ErrorAddOperPeriod(pActiveDatabase, OtherRows, ForceCheckStartBalanceForAdministrator));
            }
            else
            {
                // The description comes from the row's Type. A Type outside F, D, W, M, Q, Y and P
                // leaves it empty, but error 51071 is still added.
                String Data;
                Data = "";
                //-------
                if (RS["Type"].ToString() == "F")
                {
                    Data = "\n<T>Operation period</T> [<d>" + RS["DateFrom"].ToString() + "</d> - <d>" + RS["DateTo"].ToString() + "</d>]";
                }
                if (RS["Type"].ToString() == "D")
                {
                    Data = "\n<T>Operation period</T> [<T>Current day</T>]";
                }
                if (RS["Type"].ToString() == "W")
                {
                    Data = "\n<T>Operation period</T> [<T>Current week</T>]";
                }
                if (RS["Type"].ToString() == "M")
                {
                    Data = "\n<T>Operation period</T> [<T>Current month</T>]";
                }
                if (RS["Type"].ToString() == "Q")
                {
                    Data = "\n<T>Operation period</T> [<T>Current quarter</T>]";
                }
                if (RS["Type"].ToString() == "Y")
                {
                    Data = "\n<T>Operation period</T> [<T>Current year</T>]";
                }
                if (RS["Type"].ToString() == "P")
                {
                    Data = "\n<T>Operation period</T> [" + MyORIS_Tools.GetStringValue(RS["Comment"].ToString()) + "]";
                }
                // Owner IDs are appended only when they read as a positive number.
                if (MyORIS_Tools.GetIntValue(RS["OA_UsersID"].ToString()) > 0)
                {
                    Data = Data + " OA_UsersID=" + RS["OA_UsersID"].ToString();
                }
                if (MyORIS_Tools.GetIntValue(RS["OA_DepartmentsID"].ToString()) > 0)
                {
                    Data = Data + " OA_DepartmentsID=" + RS["OA_DepartmentsID"].ToString();
                }
                //------------
                pActiveDatabase.ErrorAdd(51071, "", "<T>Transaction date</T> [<D>" + RS["DateForCheck"] + "</D>]" + Data,
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo");
                return ((false));
            }
            //-----------
            return ((true));
        }

        /// <summary>
        /// Must run before DateFrom, DateTo or OperationPeriodType are read, and each call
        /// recomputes them.
        /// </summary>
        public void Get(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;

            //----------------------- PeriodFrom & PeriodTo -------------
            DetectOperPeriodRow();
        }

        /// <summary>
        /// Type U is the fallback. A user ID of zero returns at once with only the type reset, and
        /// when no period row matches, GetFullPeriod fills the dates.
        /// </summary>
        private void DetectOperPeriodRow()
        {
            _OperationPeriodType = "U";
            if (MyORIS_Tools.GetIntValue(ActiveDatabase.OA_UsersID.ToString()) == 0)
            {
                return;
            }
            //----------
            String SQL;

            // Uses the same selection order as FillProgrammaticalOperPeriodDT, but takes every
            // period column plus the department Level.
            SQL = "SELECT TOP (1) [OA_OperPeriods].*,[OA_Departments].[Level] FROM [OA_Departments] RIGHT JOIN [OA_OperPeriods] ON [OA_Departments].[OA_DepartmentsID]=[OA_OperPeriods].[OA_DepartmentsID] WHERE [OA_OperPeriods].[Type] IS NOT NULL AND [OA_OperPeriods].[Type]<>'' AND ([OA_OperPeriods].[OA_UsersID]=" + ActiveDatabase.OA_UsersID + " OR [OA_OperPeriods].[OA_DepartmentsID] IN (" + ActiveDatabase.DepartmentAncestryIDs + ")) ORDER BY [OA_OperPeriods].[OA_UsersID] DESC,[OA_Departments].[Level] DESC";
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyORIS_Tools.FillDataTableFromDatabase(SQL, OperPeriod, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                MyORIS_Tools.FillDataTableFromDatabase(SQL, OperPeriod, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            //-----------------
            if (OperPeriod.Rows.Count == 0)
            {
                MyTools.GetFullPeriod(ref _DateFrom, ref _DateTo, ActiveDatabase);
                return;
            }
            //--------------
            CheckPeriod(0);
        }

        /// <summary>
        /// Called here with index 0 and no flag, so the range goes straight into the fields. With
        /// the flag true, the range is instead merged into the stored one by DetectSmallestPeriod.
        /// </summary>
        private void CheckPeriod(int index, bool CallDetectsmallestPeriod = false)
        {
            String Type;
            // Both bounds start at the current time, and that is what remains for a Type none of
            // the cases handles.
            DateTime DateCheckFrom = DateTime.Now;
            DateTime DateCheckTo = DateTime.Now;

            //---------
            Type = OperPeriod.Rows[index]["Type"].ToString().Trim();
            //--------- 
            switch (OperPeriod.Rows[index]["Type"].ToString().Trim())
            {
                case ("F"):
                    DateCheckFrom = (DateTime)OperPeriod.Rows[index]["DateFrom"];
                    DateCheckTo = (DateTime)OperPeriod.Rows[index]["DateTo"];
                    break;
                case ("U"):
                    MyTools.GetFullPeriod(ref DateCheckFrom, ref DateCheckTo, ActiveDatabase);
                    break;
                case ("D"):
                    // GetDateBySQL drops the time, so D runs from midnight today to midnight
                    // tomorrow.
                    DateCheckFrom = GetDateBySQL("GETDATE()");
                    DateCheckTo = DateCheckFrom.AddDays(1);
                    break;
                case ("W"):
                    DateCheckFrom = GetDateBySQL("DATEADD(wk, DATEDIFF(wk,0,GETDATE()), 0)");
                    DateCheckTo = DateCheckFrom.AddDays(7);
                    break;
                case ("M"):
                    DateCheckFrom = GetDateBySQL("DATEADD(MONTH, DATEDIFF(MONTH,0,GETDATE()) , 0)");
                    DateCheckTo = GetDateBySQL("DATEADD(MONTH, DATEDIFF(MONTH,0,GETDATE()) + 1, 0)");
                    break;
                case ("Q"):
                    DateCheckFrom = GetDateBySQL("DATEADD(qq,DATEDIFF(qq,0,GETDATE()),0)");
                    // DATEDIFF from day -1 counts one more quarter boundary than from day 0, so
                    // this gives the start of the next quarter. For a date in May the range is 1
                    // April to 1 July.
                    DateCheckTo = GetDateBySQL("DATEADD(qq,DATEDIFF(qq,-1,GETDATE()),0)");
                    break;
                case ("Y"):
                    DateCheckFrom = GetDateBySQL("DATEADD(yy, DATEDIFF(yy,0,GETDATE()), 0)");
                    DateCheckTo = GetDateBySQL("DATEADD(yy, DATEDIFF(yy,0,GETDATE()) + 1, 0)");
                    break;
                case ("P"):
                    // The stored expressions run as SELECT statements, and each must yield a value
                    // that DateTime.Parse accepts.
                    DateCheckFrom = GetDateBySQL(OperPeriod.Rows[index]["ProgPeriodSQLStart"].ToString());
                    DateCheckTo = GetDateBySQL(OperPeriod.Rows[index]["ProgPeriodSQLEnd"].ToString());
                    break;
            }
            //--------
            if (CallDetectsmallestPeriod)
            {
                DetectSmallestPeriod(Type, DateCheckFrom, DateCheckTo);
            }
            else
            {
                _OperationPeriodType = Type;
                _DateFrom = DateCheckFrom;
                _DateTo = DateCheckTo;
            }
        }

        /// <summary>
        /// Sends SELECT plus the expression through the active connection and transaction, then
        /// parses the returned text with DateTime.Parse. That parse follows the current culture and
        /// throws FormatException on text it cannot read. Only the date part is kept.
        /// </summary>
        private DateTime GetDateBySQL(String SQLForGetDate)
        {
            DateTime D;
            String S;
            ///----------------------------------------------
            S = "";
            if (ActiveDatabase.isDBCompactEdition)
            {
                S = MyORIS_Tools.GetValue("SELECT " + SQLForGetDate, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                S = MyORIS_Tools.GetValue("SELECT " + SQLForGetDate, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            D = DateTime.Parse(S).Date;
            return (D);
        }

        /// <summary>
        /// Intersects the new range with the stored one: the later start and the earlier end win,
        /// and the stored type is kept. Example: a stored month of 1 May to 1 June and a week of 13
        /// to 20 May give 13 to 20 May. Empty and U ranges change nothing, and a stored empty or U
        /// type is replaced outright.
        /// </summary>
        private void DetectSmallestPeriod(String Type, DateTime DateCheckFrom, DateTime DateCheckTo)
        {
            if ((Type == "") || (Type == "U"))
            {
                return;
            }
            if ((_OperationPeriodType == "") || (_OperationPeriodType == "U"))
            {
                _OperationPeriodType = Type;
                _DateFrom = DateCheckFrom;
                _DateTo = DateCheckTo;
                return;
            }
            //---------Если перск меньше
            if (_DateFrom <= DateCheckFrom)
            {
                _DateFrom = DateCheckFrom;
            }
            //---------Если перск больше
            if (_DateTo > DateCheckTo)
            {
                _DateTo = DateCheckTo;
            }
        }
    }
}
