/*
 * Helpers on the partial Tools class that forward database work to MyORIS_Tools, taking the
 * connection, transaction and timeout from a DataBase object. DBBeginTransaction stores the open
 * transaction back into that DataBase object, so later calls given the same object run inside it
 * until DBCommitTransaction or DBRollbackTransaction ends it. The schema and record methods check
 * MyORIS_Tools.ErrorNumber after each command and copy any failure into the DataBase error list
 * through ErrorAdd. The file also holds standalone helpers for dates, work days and rounding, and
 * a static expression calculator whose only shared state is the static Error string. The
 * transaction-moving methods shift same-day transaction times by whole seconds to change the order
 * in which rows sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Tools : IDisposable
    {
        #region ORIS method to setting  

        /// <summary>
        /// Writes a setting through MyORIS_Tools, passing along both connection kinds and both
        /// transaction slots of pActiveDatabase so the write joins any transaction already open.
        /// </summary>
        public void SetSetting(string SectionName, string KeyName, string Value, DataBase pActiveDatabase, bool UseUserID = true)
        {
            // With UseUserID the value is keyed to pActiveDatabase.OA_UsersID; otherwise 0 is
            // passed in the user id position instead.
            if (UseUserID == true)
                MyORIS_Tools.SetSetting(SectionName, KeyName, Value, pActiveDatabase.OA_UsersID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                    pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            else
                MyORIS_Tools.SetSetting(SectionName, KeyName, Value, 0, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                    pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }

        /// <summary>
        /// Reads a setting and falls back to DefaultValue; CreateSettingIfNotExists is passed
        /// straight through to MyORIS_Tools.GetSetting.
        /// </summary>
        public string GetSetting(string SectionName, string KeyName, string DefaultValue, DataBase pActiveDatabase,  bool CreateSettingIfNotExists = true, bool UseUserID = true)
        {
            // The user id comes before DefaultValue in this call, which is the reverse of the
            // SetSetting argument order; with UseUserID false the id passed is 0.
            if (UseUserID == true)
                return(MyORIS_Tools.GetSetting(SectionName, KeyName, pActiveDatabase.OA_UsersID, DefaultValue, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                    pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, CreateSettingIfNotExists));
            else
                return(MyORIS_Tools.GetSetting(SectionName, KeyName, 0, DefaultValue,pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                    pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, CreateSettingIfNotExists));
        }

        #endregion ORIS method to setting

        /// <summary>
        /// WHERE_string is handed over unchanged, so the caller must supply valid, escaped SQL
        /// condition text.
        /// </summary>
        public bool IsRecordExists(string TableName, string WHERE_string, DataBase pActiveDatabase)
        {
            return (MyORIS_Tools.IsRecordExists(TableName, WHERE_string, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,  pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout));
        }

        #region DeformatDate ... Old unused - compatibility
        /// <summary>
        /// Reads fixed-width numbers from DateInString at the same offsets where the tokens yyyy,
        /// MM, dd, hh, mm and ss appear in pFormat. For example, with a format beginning
        /// "yyyy-MM-dd", the year comes from the four characters at offset 0 and the month from the
        /// two at offset 5. Tokens are matched case-sensitively, so "MM" is the month and "mm" is
        /// minutes.
        /// </summary>
        public DateTime DeformatDate(string DateInString, string pFormat)
        {
            // DateTime.MinValue is the failure result; every early return and the empty catch hand
            // it back.
            DateTime RetValue = DateTime.MinValue;
            int DayPart = 0, MonthPart = 0, YearPart = 0, Hour = 0, Minut = 0, Second = 0;
            try
            {
                ///Fill day, monthc, year part
                //year part
                int position = pFormat.IndexOf("yyyy");
                // Without a four-digit year token, the branch below ends with DateTime.MinValue on
                // both of its paths, either by returning directly or through the catch.
                if (position != -1)
                {
                    FillDatePart("yyyy", DateInString.Substring(position, 4), ref DayPart, ref MonthPart, ref YearPart);
                }
                else
                {
                    position = pFormat.IndexOf("yy");
                    if (position == -1)
                    {
                        FillDatePart("yy", DateInString.Substring(position, 2), ref DayPart, ref MonthPart, ref YearPart);
                    }
                    else
                    {
                        return (RetValue);
                    }
                }

                //month part
                position = pFormat.IndexOf("MM");
                // Month and day are required; if either token is missing, MinValue is returned.
                if (position != -1)
                {
                    FillDatePart("MM", DateInString.Substring(position, 2), ref DayPart, ref MonthPart, ref YearPart);
                }
                else
                {
                    return (RetValue);
                }

                //day part
                position = pFormat.IndexOf("dd");
                if (position != -1)
                {
                    FillDatePart("dd", DateInString.Substring(position, 2), ref DayPart, ref MonthPart, ref YearPart);
                }
                else
                {
                    return (RetValue);
                }

                ///Fill Hours, Minutes & Seconds part
                position = pFormat.IndexOf("hh");
                // A missing hh, mm or ss token leaves that clock part at 0. The RetValue
                // assignments in the else branches are replaced by the final constructor call
                // below.
                if (position != -1)
                {
                    FillClockPart("hh", DateInString.Substring(position, 2), ref Hour, ref Minut, ref Second);
                }
                else
                {
                    RetValue = new DateTime(YearPart, MonthPart, DayPart);
                }
                position = pFormat.IndexOf("mm");
                if (position != -1)
                {
                    FillClockPart("mm", DateInString.Substring(position, 2), ref Hour, ref Minut, ref Second);
                }
                else
                {
                    RetValue = new DateTime(YearPart, MonthPart, DayPart);
                }
                position = pFormat.IndexOf("ss");
                if (position != -1)
                {
                    FillClockPart("ss", DateInString.Substring(position, 2), ref Hour, ref Minut, ref Second);
                }
                else
                {
                    RetValue = new DateTime(YearPart, MonthPart, DayPart);
                }

                // Out-of-range parts, such as month 13 or day 31 in a 30-day month, make the
                // constructor throw. The empty catch swallows this, and the method returns
                // MinValue.
                RetValue = new DateTime(YearPart, MonthPart, DayPart, Hour, Minut, Second);
            }
            catch
            {

            }

            return (RetValue);
        }

        /// <summary>
        /// Sets only the ref parameter that matches FormmtStr and leaves the other two untouched.
        /// Any other token changes nothing. int.Parse throws on non-digit text, and DeformatDate's
        /// catch handles that.
        /// </summary>
        private void FillDatePart(string FormmtStr, string PartStr, ref int DayPart, ref int MonthPart, ref int YearPart)
        {
            //DayPart
            if (FormmtStr == "dd")
            {
                DayPart = int.Parse(PartStr);
            }

            //MonthPart
            if (FormmtStr == "MM")
            {
                MonthPart = int.Parse(PartStr);
            }

            //YearPart
            if (FormmtStr == "yyyy")
            {
                YearPart = int.Parse(PartStr);
            }
        }

        /// <summary>
        /// Works the same way as FillDatePart for the clock tokens hh, mm and ss; any other token
        /// leaves all three parts unchanged.
        /// </summary>
        private void FillClockPart(string FormmtStr, string PartStr, ref int HourPart, ref int MinutPart, ref int SecondPart)
        {
            //hh
            if (FormmtStr == "hh")
            {
                HourPart = int.Parse(PartStr);
            }

            //mm - minut
            if (FormmtStr == "mm")
            {
                MinutPart = int.Parse(PartStr);
            }

            //ss - second
            if (FormmtStr == "ss")
            {
                SecondPart = int.Parse(PartStr);
            }
        }
        #endregion DeformatDate

        #region DaysInMonth
        /// <summary>
        /// Delegates to DateTime.DaysInMonth; for example, February of a leap year gives 29. A
        /// month outside 1 to 12 makes it throw ArgumentOutOfRangeException.
        /// </summary>
        public int DaysInMonth(int year, int month)
        {
            return (DateTime.DaysInMonth(year, month));
        }
        #endregion DaysInMonth

        #region FormatDate
        /// <summary>
        /// Formats pDate under the en-US culture, so culture-dependent specifiers such as month
        /// names, AM/PM and separators come out the same on every machine.
        /// </summary>
        public string FormatDate(DateTime pDate, string pFormat)
        {
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture is compared by name; when the thread already runs en-US, no swap is
            // needed.
            if (ci.ToString() != "en-US")
            {
                System.Globalization.CultureInfo NewCi = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentCulture = NewCi;
                string DateStr = pDate.ToString(pFormat);
                // Restores the caller's culture before returning, because CurrentCulture is
                // thread-wide state that other code on the thread also reads.
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                return (DateStr);
            }
            else
                return (pDate.ToString(pFormat));
        }
        #endregion FormatDate

        #region GetWorkDays
        /// <summary>
        /// Counts the days from `from` (inclusive) up to `to` (exclusive) whose day of week is not
        /// Saturday or Sunday; when from &gt;= to it returns 0.
        /// </summary>
        public int GetWorkDays(DateTime from, DateTime to)
        {
            // compute how many weekdays are between two dates
            int days = 0;
            // The comparison uses the full DateTime, including the time of day. For example,
            // Monday 00:00 to Friday 12:00 visits Monday through Friday 00:00 and returns 5.
            for (DateTime date = from; date < to; date = date.AddDays(1))
                if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    days++;

            return days;
        }
        #endregion GetWorkDays

        #region GetDbl
        /// <summary>
        /// Turns "." into the current DecimalSeparator before parsing, so text such as "1.5" is
        /// read the same way when the separator is ",".
        /// </summary>
        public double GetDbl(string Number)
        {
            double RetValue = 0;
            RetValue = MyORIS_Tools.GetDoubleValue(Number.Replace(".", DecimalSeparator), 8);
            return (RetValue);
        }
        #endregion GetDbl

        #region GetInt
        /// <summary>
        /// Plain delegation to MyORIS_Tools.GetIntValue.
        /// </summary>
        public int GetInt(string Number)
        {
            return (MyORIS_Tools.GetIntValue(Number));
        }
        #endregion GetInt

        #region GetBool
        /// <summary>
        /// Plain delegation to MyORIS_Tools.GetBooleanValue; the parameter is text despite its
        /// name.
        /// </summary>
        public bool GetBool(string Number)
        {
            return (MyORIS_Tools.GetBooleanValue(Number));
        }
        #endregion GetBool

        #region GetValue
        /// <summary>
        /// Reads one field from the first matching row. The argument in the position where
        /// DBTableFieldExists passes CommandTimeout is 0 here.
        /// </summary>
        public string GetValue(string FieldName, string TableName, string WHEREString, DataBase pActiveDatabase)
        {
            return (MyORIS_Tools.GetValue(FieldName, TableName, WHEREString, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, 0, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans));
        }

        /// <summary>
        /// Runs a complete SQL statement supplied by the caller and returns its value as text,
        /// again passing 0 in the timeout position.
        /// </summary>
        public string GetValue(string SQLCommand, DataBase pActiveDatabase)
        {
            return (MyORIS_Tools.GetValue(SQLCommand, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, 0, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans));
        }
        #endregion GetValue

        #region RoundUp
        /// <summary>
        /// Rounds to RoundGrade decimals and returns text. The dropped digit decides how: a 4 gets
        /// plain Math.Round, and any other digit gets a nudge of one unit in the next decimal place
        /// first. For example, 2.345 with grade 2 becomes 2.346, which rounds to "2.35", while
        /// 2.344 stays "2.34".
        /// </summary>
        public string RoundUp(double Number, int RoundGrade = 0)
        {
            string RetValue = Number.ToString();
            int TestDotPosition = 0;
            string ShortString = "";
            string TestString = "";
            
            try
            {
                //It will be used for Hungarian version "," sign in number!
                TestDotPosition = RetValue.IndexOf(DecimalSeparator, 0);

                // Integers have no separator and are returned as they are.
                if (TestDotPosition == -1) { return (RetValue); }
                ShortString = RetValue.Substring(TestDotPosition + 1);

                // When there are no more decimals than RoundGrade, the value is returned
                // unchanged.
                if (ShortString.Length <= RoundGrade) return(RetValue); //No need to round nothing
                
                // Picks the first digit beyond the kept ones; with grade 2 and decimals "345",
                // this is "5".
                TestString = ShortString.Substring(RoundGrade, 1);

                // For a dropped 4 the nudge is skipped. A 4 plus one unit in the next place would
                // still sit below the halfway point, so plain rounding gives the same result.
                if (TestString == "4") 
                {
                    return( Math.Round(Number, RoundGrade).ToString());
                }
                
                else if (TestString == "5" && RoundGrade > 0)
                {
                        // The nudge 1 / 10^(RoundGrade+1) pushes a value that sits exactly on 5
                        // away from Math.Round's to-even rule. For example, 0.125 becomes 0.126
                        // and then 0.13, where plain rounding would give 0.12.
                        return( Math.Round(Number + 1 / Math.Pow(10, RoundGrade+1), RoundGrade).ToString());
                }
                else if (TestString == "5" && RoundGrade == 0)
                    return (Math.Round(Number + 1 / Math.Pow(10, (RoundGrade+1) ), RoundGrade).ToString());

                else
                    return( Math.Round(Number + 1 / Math.Pow(10, RoundGrade+1), RoundGrade).ToString());
            }
            catch
            {

            }

            // Any exception ends here, and the method returns the text "0".
            return ("0");
        }
        #endregion RoundUp

        #region GetDataTableByRSItemCode
        /// <summary>
        /// Fills ItemDT with at most one row: the latest managerial entry whose ItemCode equals
        /// RSItemCode, excluding transaction ExcludeID and limited to the three transaction types
        /// listed by GUID. The same DataTable instance is returned.
        /// </summary>
        public DataTable GetDataTableByRSItemCode(string RSItemCode, DataTable ItemDT, DataBase pActiveDatabase, int ExcludeID)
        {
            // The numbered comments give each column's position in the result. Ties on
            // TransactionDate are broken by the higher transaction id. RSItemCode has its single
            // quotes doubled before being embedded.
            MyORIS_Tools.FillDataTableFromDatabase(

                       "SELECT TOP(1) " +
                      /* 0*/ "[OA_ManagerialEntries].[OA_ItemsID]," +
                      /* 1*/ "[OA_ManagerialEntries].[OA_StockUnitsID]," +
                      /* 2*/ "[OA_ManagerialEntries].[Item] AS [Seller item]," +
                      /* 3*/ "[OA_ManagerialEntries].[Unit] AS [Seller unit]," +
                      /* 4*/ "[OA_ManagerialEntries].[Amount]," +
                      /* 5*/ "[OA_ManagerialEntries].[Price]," +
                      /* 6*/ "[OA_ManagerialEntries].[Excise]," +
                      /* 7*/ "[OA_ManagerialEntries].[ExciseRate]," +
                      /* 8*/ "[OA_ManagerialEntries].[Quantity]," +
                      /* 9*/ "[OA_ManagerialEntries].[VAT]," +
                      /* 10*/ "[OA_ManagerialEntries].[VATRate]," +
                      /* 11*/ "[OA_ManagerialEntries].[RSItemVATType]," +
                      /* 12*/ "[OA_Items].[Code] AS [Item code]," +
                      /* 13*/ "[OA_Items].[Name] AS [Item name]," +
                      /* 14*/ "[OA_Items].[ItemType] AS [Item type]," +
                      /* 15*/ "[OA_Items].[VATType] AS [VAT type]," +
                      /* 16*/ "[OA_StockUnits].[Unit] AS [Stock unit]," +
                      /* 17*/ "[OA_Accounts].[OA_AccountsID]," +
                      /* 18*/ "[OA_Accounts].[Account]," +
                      /* 19*/ "[OA_Transactions].[OA_TransactionsID]," +
                      /* 20*/ "[OA_TransactionTypes].[Name] AS [Transaction type]" +
                        "FROM [OA_TransactionTypes] RIGHT JOIN ([OA_Transactions] RIGHT JOIN ([OA_Accounts] RIGHT JOIN ([OA_Items] RIGHT JOIN ([OA_StockUnits] RIGHT JOIN [OA_ManagerialEntries] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ManagerialEntries].[OA_StockUnitsID])ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID])ON [OA_Accounts].[OA_AccountsID]=[OA_Items].[OA_AccountsID])ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID])ON " +
                        "[OA_TransactionTypes].[OA_TransactionTypesID]=[OA_Transactions].[OA_TransactionTypesID]" +
                        "WHERE [OA_ManagerialEntries].[OA_ItemsID]>0 AND [OA_ManagerialEntries].[OA_ItemsID] IS NOT NULL " +
                        "AND [OA_ManagerialEntries].[OA_TransactionsID]<>"+ ExcludeID.ToString() + "" +
                        "AND [OA_ManagerialEntries].[ItemCode]=N'" + RSItemCode.Replace("'", "''") + "' " +
                        "AND [OA_TransactionTypes].[GUID] IN ('51FB3A8D-1B84-4668-B7F9-1F69D269E9B6','FD27857F-2AA4-45E6-9C51-C6DF6284D0B9','D535E216-9A2E-4049-AF77-70B03859F948') " +
                        " ORDER BY [OA_Transactions].[TransactionDate] DESC,[OA_Transactions].[OA_TransactionsID] DESC",

                       ItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            // ItemDT is the caller's table, filled in place; if no row matches, nothing is added
            // to it.
            return (ItemDT);
        }
        #endregion GetDataTableByRSItemCode

        #region Calculate

        /// <summary>
        /// Evaluates an arithmetic or logical expression given as text. For example, "2+3*4" gives
        /// "14" and "1&lt;2" gives "true". A form "cond?a:b" returns a when cond evaluates to 1,
        /// and b otherwise. On any problem the method returns "" and leaves the reason in the
        /// static Error field.
        /// </summary>
        public static string Calculate(string input)
        {
            // Error is static and shared by every helper below, so it is cleared here and read
            // after each evaluation step.
            Error = "";
            if (String.IsNullOrWhiteSpace(input)) return "";

            // Words and two-character comparisons become single-character operators before
            // validation, because CheckInputString accepts no letters.
            input = CastInputString(input);


            // Rejects letters and other characters that are not allowed, and parentheses whose
            // counts differ.
            if (!CheckInputString(input)) return "";

            bool IsLogicalResult = false;

            // Without '?', the whole input is one expression: it is converted to postfix, then
            // evaluated.
            if (input.IndexOf('?') == -1)
            {
                input = GetExpression(input);
                double result = Counting(input, ref IsLogicalResult);

                String RetValue = result.ToString();
                // If any logical or comparison operator ran, the numeric 1 or 0 is reported as
                // "true" or "false".
                if (IsLogicalResult)
                    return (RetValue == "1") ? "true" : "false";

                if (Error != "")
                    return "";
                else
                    return RetValue;
            }
            else
            {
                string ConditionStr = "", TrueStr = "", FalseStr = "";
                // Each part is checked for balanced parentheses on its own, then converted to
                // postfix and evaluated separately.
                if (!SplitInputString(input, ref ConditionStr, ref TrueStr, ref FalseStr))
                    return "";

                ConditionStr = GetExpression(ConditionStr);
                TrueStr = GetExpression(TrueStr);
                FalseStr = GetExpression(FalseStr);

                // Only the branch the condition selects is evaluated; for example, "1<2?10:20"
                // gives "10". The ternary result is always numeric text, even when a branch uses
                // logical operators.
                string RetValue = (Counting(ConditionStr, ref IsLogicalResult) == 1 ? Counting(TrueStr, ref IsLogicalResult) : Counting(FalseStr, ref IsLogicalResult)).ToString();
                if (Error != "")
                    return "";
                else
                    return RetValue;
            }
        }

        /// <summary>
        /// Converts infix to space-separated postfix with an operator stack. For example, "2+3*4"
        /// becomes "2 3 4 * + ". Every stacked operator of equal or higher priority is popped
        /// before the new one is pushed.
        /// </summary>
        private static string GetExpression(string input)
        {
            string output = "";
            Stack<char> operators = new Stack<char>();

            for (int i = 0; i < input.Length; i++)
            {
                if (IsDelimeter(input[i]))
                    continue;

                // A number is every character up to the next space or operator, so decimal points
                // stay inside the token.
                if (Char.IsDigit(input[i]))
                {
                    while (!IsDelimeter(input[i]) && !IsOperator(input[i]))
                    {
                        output += input[i];
                        i++;

                        if (i == input.Length) break;
                    }

                    output += " ";
                    // Steps back one character, because the loop header's i++ would otherwise skip
                    // the operator that ended the number.
                    i--;
                }

                else if (IsOperator(input[i]))
                {
                    // '(' is pushed at priority 0, which is never above anything else, so it stays
                    // on the stack until its ')' arrives.
                    if (input[i] == '(')
                        operators.Push(input[i]);

                    else if (input[i] == ')')
                    {
                        // Pops operators to the output until the matching '(' is found. The '('
                        // itself is dropped, and this needs an opening parenthesis on the stack,
                        // since Stack.Pop throws when the stack is empty.
                        char s = operators.Pop();

                        while (s != '(')
                        {
                            output += s.ToString() + ' ';
                            s = operators.Pop();
                        }
                    }
                    else
                    {
                        // Popping at equal priority makes operators left-associative, so "8-3-2"
                        // becomes "8 3 - 2 - ", which gives 3.
                        while (operators.Count > 0 && GetPriority(input[i]) <= GetPriority(operators.Peek()))
                                output += operators.Pop().ToString() + " ";

                        operators.Push(char.Parse(input[i].ToString()));
                    }
                }
            }

            // Whatever remains on the stack is appended in pop order, highest-priority operator
            // last pushed first.
            while (operators.Count > 0)
                output += operators.Pop() + " ";

            operators = null;

            return output;
        }

        /// <summary>
        /// Evaluates space-separated postfix on a stack of doubles and returns the top value.
        /// IsLogical is set to true by any logical or comparison operator and is never reset here.
        /// Any exception, such as too few operands or an unparsable number, sets Error to its
        /// message and returns 0.
        /// </summary>
        private static double Counting(string input, ref bool IsLogical)
        {

            double result = 0;
            Stack<double> temp = new Stack<double>();

            try
            {
                for (int i = 0; i < input.Length; i++)
                {
                    //if it's a number add it to the temp
                    if (Char.IsDigit(input[i]))
                    {
                        string a = "";

                        // Collects the same token that GetExpression emitted; double.Parse reads
                        // it with the current culture's decimal separator.
                        while (!IsDelimeter(input[i]) && !IsOperator(input[i])) //collect all digits
                        {
                            a += input[i];
                            i++;
                            if (i == input.Length) break;
                        }
                        temp.Push(double.Parse(a));
                        // Steps back one character so the loop header's i++ does not skip the
                        // character that ended the number.
                        i--;
                    }

                    else if (IsOperator(input[i]))//if it's an operator
                    {
                        double a = 0;
                        double b = 0;
                        bool bii = false;
                        bool bjj = false;

                        // The top value is the right operand (a) and the one below it is the left
                        // operand (b); for "5 2 - " this gives b=5, a=2 and a result of 3.
                        a = temp.Pop();
                        bii = (a == 0) ? false : true;

                        // '!' is the only unary operator, so it takes just one value off the
                        // stack.
                        if (input[i] != '!')
                        {
                            b = temp.Pop(); // take the last two
                            bjj = (b == 0) ? false : true;
                        }
              
                        switch (input[i]) // and operate
                        {
                            case '+': result = b + a; break;
                            case '-': result = b - a; break;
                            case '*': result = b * a; break;
                            case '/':
                                // Division by zero yields 0 instead of infinity.
                                result = a == 0 ? 0 : b / a;
                                break;
                            case '^':
                                result =double.Parse(Math.Pow(double.Parse(b.ToString()),double.Parse(a.ToString())).ToString()) ;
                                break;
                            // Any nonzero value counts as true. '|' is 0 only when both operands
                            // are 0, '&' is 1 only when both are nonzero, and '#' and '$' stand
                            // for <= and >=.
                            case '|': result =( !bjj && !bii)?0:1 ; IsLogical = true; break;
                            case '&': result = (!bjj || !bii)?0:1; IsLogical = true; break;
                            case '!': result = bii?0:1; IsLogical = true; break;
                            case '<': result = b < a ? 1 : 0; IsLogical = true; break;
                            case '>': result = b > a ? 1 : 0; IsLogical = true; break;
                            case '=': result = b == a ? 1 : 0; IsLogical = true; break;
                            case '#': result = b <= a ? 1 : 0; IsLogical = true; break;
                            case '$': result = b >= a ? 1 : 0; IsLogical = true; break;

                        }
                        temp.Push(result);
                    }
                }

                // The result is the top of the stack after all tokens; an empty stack throws here,
                // and that lands in the catch.
                result = temp.Peek();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return (0);
            }
            return result;
        }
        
        /// <summary>
        /// Only the space character separates tokens.
        /// </summary>
        private static bool IsDelimeter(char c)
        {
            if ((" ".IndexOf(c) != -1))
                return true;
            return false;
        }

        /// <summary>
        /// Parentheses count as operators as well, so a number token ends at them.
        /// </summary>
        private static bool IsOperator(char с)
        {
            if (("^+-/*()!|&<>=#$".IndexOf(с) != -1))
                return true;
            return false;
        }
        
        /// <summary>
        /// A higher value binds tighter. '|' binds loosest, then '&amp;', then '!', then the
        /// comparisons, then + and -, then * and /, then '^'.
        /// </summary>
        private static byte GetPriority(char s)
        {
            switch (s)
            {
                case '(': return 0;
                case ')': return 1;
                case '|': return 2;
                case '&': return 3;
                case '!': return 4;
                case '<':
                case '>':
                case '=':
                case '#':
                case '$': return 5;
                case '+':
                case '-': return 6;
                case '*':
                case '/': return 7;
                case '^': return 8;
                default: return 9;
            }
        }

        /// <summary>
        /// Reports the first character not in OkChars as "Wrong char [x]". The allowed set has no
        /// letters and no spaces.
        /// </summary>
        private static bool CheckInputString(string input)
        {
            char[] OkChars = new char[] { '!', '#', '$','^', '&', '*', '(', ')', '-', '=', '+', '|', ':', '<', '>', '?', ',', '.', '/', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };

            for (int i = 0; i < input.Length; ++i)
            {
                if ( new String(input[i],1).IndexOfAny(OkChars) == -1 )
                {
                    Error = "Wrong char [" + input[i].ToString() + "]";
                    return(false);
                }
            }

            // Splitting on a character yields one more piece than that character has occurrences,
            // so equal piece counts mean equal numbers of '(' and ')'; "(1+2" gives 2 against 1.
            // Only the counts are compared, not the order.
            if ( input.Split(new char[]{'('}).Length != input.Split(new char[]{')'}).Length )
                {
                    Error = "Wrong number of (' and ')'";
                    return(false);
                }

            return (true);
        }

        /// <summary>
        /// Normalises the expression text for the calculator. The input is upper-cased so OR, AND
        /// and NOT match in any case; spaces are removed; and a 0 is placed before a unary minus so
        /// it becomes binary subtraction, for example "(-3)" becomes "(0-3)".
        /// </summary>
        private static string CastInputString(string input)
        {
            // "<=" and ">=" are replaced before the "<-" and ">-" rules run, so "<=-1" becomes
            // "#0-1". Spaces are removed before the minus rules so that "( -3" also matches "(-".
            string RetValue = input.ToUpper().Replace("OR", "|").Replace("AND", "&").Replace("NOT", "!").Replace("<=", "#").Replace(">=", "$").Replace(" ", "").Replace("(-", "(0-").Replace("?-", "?0-").Replace(":-", ":0-").Replace("<-", "<0-").Replace(">-", ">0-").Replace("=-", "=0-").Replace("#-", "#0-").Replace("$-", "$0-").Replace(" ", "");
            // Calculate has already rejected blank input, so at least one character remains to
            // test here. A leading minus gets a leading 0, so "-5+2" becomes "0-5+2".
            if (RetValue[0] == '-')
            {
                RetValue = "0" + RetValue;
            }
            return (RetValue);
        }

        /// <summary>
        /// Cuts "cond?a:b" at the first '?' and the first ':' and returns false if any of the three
        /// parts has unequal '(' and ')' counts. It needs a ':' after the '?'.
        /// </summary>
        private static bool SplitInputString(string input, ref string ConditionStr, ref string TrueStr, ref string FalseStr)
        {
                ConditionStr = input.Substring(0, input.IndexOf('?')).Trim();
                if ( ConditionStr.Split(new char[]{'('}).Length != ConditionStr.Split(new char[]{')'}).Length )
                {
                    return(false);
                }
                
                // The true part lies strictly between the first '?' and the first ':'.
                TrueStr = input.Substring(input.IndexOf('?') + 1, input.IndexOf(':') - input.IndexOf('?') - 1).Trim();
                if ( TrueStr.Split(new char[]{'('}).Length != TrueStr.Split(new char[]{')'}).Length )
                {
                    return(false);
                }
                
                
                FalseStr = input.Substring(input.IndexOf(':') + 1).Trim();
                if ( FalseStr.Split(new char[]{'('}).Length != FalseStr.Split(new char[]{')'}).Length )
                {
                    return(false);
                }
                
                
                return (true);
        }


        #endregion Calculate

        #region Transaction

        #region DBBeginTransaction
        /// <summary>
        /// Opens a transaction on whichever connection isDBCompactEdition selects and stores it
        /// into ActiveDatabase.oCeTrans or oTrans through ref, so later calls on this DataBase pick
        /// it up.
        /// </summary>
        public void DBBeginTransaction(DataBase ActiveDatabase)
        {
            MyORIS_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion DBBeginTransaction

        #region DBRollbackTransaction
        /// <summary>
        /// Rolls back the transaction held in ActiveDatabase; the ref arguments let MyORIS_Tools
        /// update the stored transaction fields. The first argument is false, where
        /// DBTableAddNewRecord passes its InTransaction flag.
        /// </summary>
        public void DBRollbackTransaction(DataBase ActiveDatabase)
        {
            MyORIS_Tools.DB_RollbackTransaction(false,ActiveDatabase.isDBCompactEdition,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        }
        #endregion DBRollbackTransaction

        #region DBCommitTransaction
        /// <summary>
        /// Commits the stored transaction and, like the rollback, passes false as the first
        /// argument and the transaction fields by ref.
        /// </summary>
        public void DBCommitTransaction(DataBase ActiveDatabase)
        {
            MyORIS_Tools.DB_CommitTransaction(false, ActiveDatabase.isDBCompactEdition,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        }
        #endregion DBCommitTransaction

        #region DBTableFieldExists
        /// <summary>
        /// Counts matching rows in INFORMATION_SCHEMA.COLUMNS and returns true for any nonzero
        /// count. A null name is treated as an empty string, and single quotes are doubled. No
        /// schema is specified, so a same-named table in any schema counts.
        /// </summary>
        public bool DBTableFieldExists(DataBase ActiveDatabase, string TableName, string FieldName)
        {
            int n = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE table_name = '" + (TableName ?? "").Replace("'", "''") +
												"' AND column_name = '" + (FieldName ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (n != 0) return(true);
            return(false);
        }
        #endregion DBTableFieldExists

        #region DBAddTable
        /// <summary>
        /// Creates a table after rejecting an empty name and any name starting with "OA_" in any
        /// letter case; both rejections are logged as warnings through ErrorAdd.
        /// </summary>
        public bool DBAddTable(DataBase ActiveDatabase, string TableName, bool CreatePrimeryKey = true)
        {
            if (TableName.Length == 0)
            {
                ActiveDatabase.ErrorAdd(-1, "Table name can not be name empty!", "",  MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "OA_BusinessObject", "Tools", "DBTableAddField", "OA_BusinessObject", 0);
                return(false);
            }

            if (TableName.Length >= 3 && TableName.ToUpper().StartsWith("OA_"))
            {
                ActiveDatabase.ErrorAdd(-1, "Table name can not be stsrts with 'OA_'!", "",  MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "OA_BusinessObject", "Tools", "DBTableAddField", "OA_BusinessObject", 0);
                return(false);
            }
            
			// With CreatePrimeryKey, the name "Notes" gives CREATE TABLE [Notes]([NotesID] [int]
			// IDENTITY(1,1) PRIMARY KEY). Any ']' is doubled so the name stays inside the
			// brackets.
			MyORIS_Tools.RunSQLCommand("CREATE TABLE [" + TableName.Replace("]", "]]") + "]"+
                (CreatePrimeryKey ? "([" + TableName.Replace("]", "]]") + "ID] [int]  IDENTITY(1,1) PRIMARY KEY)" : ""),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
	
            // RunSQLCommand reports failure only through MyORIS_Tools.ErrorNumber, which is copied
            // into ActiveDatabase's errors before returning false.
            if (MyORIS_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "OA_BusinessObject", "Tools", "DBTableAddField", "OA_BusinessObject", 0);
                return(false);
            }

            return(true);
        }
        #endregion DBAddTable

        #region DBTableAddField
        /// <summary>
        /// Builds ALTER TABLE [T] ADD [C] type(len[,scale]) [DEFAULT d] NULL|NOT NULL. With the
        /// defaults, column "Note" becomes nvarchar(50) NULL. With "decimal", "18", "2", a default
        /// of "0" and no nulls allowed, it becomes decimal(18,2) DEFAULT 0 NOT NULL.
        /// </summary>
        public bool DBTableAddField(DataBase ActiveDatabase, string TableName, string ColumnName, string ColumnType = "nvarchar", string TypeLenght = "50", string TypeScale = "", bool ColumnAllowNulls = true, string ColumnDefault = " ")
        {

            // An empty TypeLenght drops the parentheses, for example for int. The single space in
            // ColumnDefault means no DEFAULT clause. ColumnType and ColumnDefault are inserted
            // verbatim, so a text default must carry its own quotes.
            MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + (TableName ?? "").Replace("]", "]]") + "] ADD [" + (ColumnName ?? "").Replace("]", "]]") + "] " + ColumnType +
                                (TypeLenght == "" ? "" : "(" + (TypeScale == "" ? TypeLenght + ")" : TypeLenght + "," + TypeScale + ")")) +
                 ((ColumnDefault == " ") ?" ":" DEFAULT " + ColumnDefault + " ") + 
                 (ColumnAllowNulls ? "NULL" : "NOT NULL"),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (MyORIS_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "OA_BusinessObject", "Tools", "DBTableAddField", "OA_BusinessObject", 0);
                return(false);
            }

            return(true);
        }
        #endregion DBTableAddField

        #region DBTableAddNewRecord
        /// <summary>
        /// Inserts one new row and returns its id; 0 or a partial value means failure. With no
        /// DefaultValuesStr, it saves a one-row DataTable through SaveOneToManyDataToDatabase
        /// inside a transaction. Otherwise it passes DefaultValuesStr to InsertIntoDB on the
        /// connection that isDBCompactEdition selects.
        /// </summary>
        public int DBTableAddNewRecord(DataBase ActiveDatabase, string TableName, string IDFieldName, string DefaultFieldName, string DefaultValuesStr = "")
        {
            
            int RetValue = 0;

            // This path saves a row that holds only the ID column, so every other column takes the
            // database default.
            if (DefaultValuesStr == "")
            {
                // One table descriptor and one matching DataTable, both at index 0, because the
                // save call works on parallel arrays.
                ORIS_Tools.SaveDataToDatabasestruct[] TableProperty = new ORIS_Tools.SaveDataToDatabasestruct[1];
                DataTable[] TableData = new DataTable[1];
                TableData[0] = new DataTable();
                TableData[0].Columns.Add(IDFieldName, System.Type.GetType("System.Int32"));
                DataRow DR = TableData[0].NewRow();
                TableData[0].Rows.Add(DR);
                TableProperty[0].TableName = TableName;
                TableProperty[0].ID_FieldName =  IDFieldName;
                // The WHERE clause targets id 0, so no existing row matches, and the row is saved
                // as new.
                TableProperty[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
                TableProperty[0].ViewForPermission = TableName;
                bool InTransaction = false;

                // This overload reports through InTransaction whether it opened the transaction
                // itself; that flag goes to the matching rollback and commit so they act
                // accordingly.
                MyORIS_Tools.DB_BeginTransaction(ref InTransaction,ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

                bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(0, ref RetValue, -1, DefaultFieldName, TableProperty, TableData, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, "OA_BusinessObject.Tools");
                // On failure, the transaction is rolled back and the error is logged as
                // ErrorType_Error. RetValue is returned as the save left it.
                if (!Result)
                {
                    MyORIS_Tools.DB_RollbackTransaction(InTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",  MyORIS_Tools.ErrorDescription,MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,"Update", "MelroRo", 0);
                    TableData = null;
                    return(RetValue);
                }
                MyORIS_Tools.DB_CommitTransaction(InTransaction, ActiveDatabase.isDBCompactEdition,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // After the commit, the new id is read from the ID column of the saved row.
                RetValue = MyORIS_Tools.GetIntValue(TableData[0].Rows[0][IDFieldName].ToString());

                TableData = null;
            }
            else if (ActiveDatabase.isDBCompactEdition)
            {
                // The compact-edition path uses the Ce connection and transaction; the next branch
                // uses the regular ones.
                RetValue = MyORIS_Tools.InsertIntoDB(TableName, IDFieldName, DefaultFieldName, DefaultValuesStr, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            }
            else
            {
                RetValue = MyORIS_Tools.InsertIntoDB(TableName, IDFieldName, DefaultFieldName, DefaultValuesStr, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            return (RetValue);
        }
        #endregion DBTableAddNewRecord

        #region DBTableDeleteRecord
        /// <summary>
        /// Deletes the single row whose ID column equals IDValue and returns false, after logging,
        /// if MyORIS_Tools.ErrorNumber is set.
        /// </summary>
        public bool DBTableDeleteRecord(DataBase ActiveDatabase, string TableName, string IDFieldName, int IDValue)
        {
            // This call passes MakeActionLog, the user id, the table name and the id into the
            // slots that the CREATE and ALTER calls fill with false, 0 and empty strings.
            MyORIS_Tools.RunSQLCommand("DELETE [" + (TableName ?? "").Replace("]", "]]") +
                                "] WHERE [" + (IDFieldName ?? "").Replace("]", "]]") + "]=" + IDValue,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "OA_BusinessObject.Tools", TableName, IDValue, false);

            if (MyORIS_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, "OA_BusinessObject", "Tools", "DBTableAddField", "OA_BusinessObject", 0);
                return(false);
            }

            return(true);
        }
        #endregion DBTableDeleteRecord

        #endregion Transaction

        #region FormatSQLValues

        /// <summary>
        /// Plain delegation to MyORIS_Tools.SQLDate.
        /// </summary>
        public string SQLDate(DateTime SourceDate)
        {
            return (MyORIS_Tools.SQLDate(SourceDate));
        }
        /// <summary>
        /// isDBCompactEdition defaults to true and is passed through, so callers on the regular
        /// connection must set it explicitly.
        /// </summary>
        public string SQLDateTime(DateTime SourceDate, bool isDBCompactEdition=true)
        {
            return (MyORIS_Tools.SQLDateTime(SourceDate,isDBCompactEdition));
        }
        public string SQLNumber(string SourceNumber)
        {
            return (MyORIS_Tools.SQLNumber(SourceNumber));
        }
        /// <summary>
        /// Gives the literal "1" or "0" to embed in SQL text.
        /// </summary>
        public string SQLBoolean(bool SourceBoolean)
        {
            if (SourceBoolean)
                return ("1");
            else
                return ("0");
        }
        #endregion FormatSQLValues

        #region Moving transaction

        #region MoveTransactionUp
        /// <summary>
        /// Moves the row one second later so it sorts above its neighbour, then shifts the
        /// following same-day rows as needed. Exceptions are reported as failure.
        /// </summary>
        public bool MoveTransactionUp(DataBase ActiveDatabase, DataTable ListDataTable, int CurrenctIndex, ref String WarningText)
        {
            try
            {
                WarningText = "";
                // Both columns are read from the row at CurrenctIndex; a DBNull date makes the
                // cast throw, and the method then returns false.
                int IDValue = MyORIS_Tools.GetIntValue(ListDataTable.Rows[CurrenctIndex]["OA_TransactionsID"].ToString());
                DateTime CurrentDate = MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[CurrenctIndex]["Transaction date"],true );
                // The target is one second later than the row's current time.
                DateTime NewDate = CurrentDate.AddSeconds(1);

                int UpperTransactionsID = 0;
                // UpdatePreviuosTransaction may change NewDate and reports the id of the other
                // transaction involved through UpperTransactionsID.
                if (!UpdatePreviuosTransaction(ActiveDatabase, ListDataTable, CurrenctIndex, IDValue, ref NewDate, ref UpperTransactionsID, ref WarningText))
                    return (false);
                // The following rows are then adjusted from CurrenctIndex onwards, skipping both
                // the moved transaction and UpperTransactionsID.
                if (!UpdateNextTransactions(ActiveDatabase, ListDataTable, CurrenctIndex, UpperTransactionsID, IDValue, NewDate))
                    return (false);
            }
            catch
            {
                return (false);
            }

            return (true);
        }
        #endregion MoveTransactionUp

        #region MoveTransactionDown
        /// <summary>
        /// Takes its new time from the next transaction and then adjusts the rows after NextIndex.
        /// Exceptions are reported as failure.
        /// </summary>
        public bool MoveTransactionDown(DataBase ActiveDatabase, DataTable ListDataTable, int CurrenctIndex, ref String WarningText)
        {
            try
            {
                WarningText = "";
                // Reads the id and time of the row being moved; the adjustment later starts from
                // NextIndex, not from this row.
                int IDValue = MyORIS_Tools.GetIntValue(ListDataTable.Rows[CurrenctIndex]["OA_TransactionsID"].ToString());
                DateTime CurrentDate = MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[CurrenctIndex]["Transaction date"], true);
                DateTime NewDate = CurrentDate;

                int LowerTransactionsID =0;
                int NextIndex=0;
                // GetDateFromNextTransaction supplies NewDate, the index to continue from and the
                // id of the other transaction involved.
                if (!GetDateFromNextTransaction(ActiveDatabase, ListDataTable, CurrenctIndex, IDValue, CurrentDate, ref NewDate, ref NextIndex, ref LowerTransactionsID, ref WarningText))
                    return (false);
                // The two ids are the ones the walk skips; here LowerTransactionsID goes into the
                // parameter named UpperTransactionsID and IDValue into the one named
                // LowerTransactionsID.
                if (!UpdateNextTransactions(ActiveDatabase, ListDataTable, NextIndex, LowerTransactionsID, IDValue, NewDate))
                    return (false);
            }
            catch
            {
                return (false);
            }


            return (true);
        }
        #endregion MoveTransactionDown

        #region UpdateNextTransactions
        /// <summary>
        /// Walks the rows after CurrenctIndex and moves earlier same-day rows up to NewDate.
        /// ListDataTable is only read; changes go through SetTransactionDate, so the rows keep
        /// their old dates during the walk. For example, with NewDate 10:00:01, a following row at
        /// 10:00:00 is set to 10:00:01, and a row already at 10:00:01 is left alone.
        /// </summary>
        private bool UpdateNextTransactions(DataBase ActiveDatabase, DataTable ListDataTable, int CurrenctIndex, int UpperTransactionsID, int LowerTransactionsID, DateTime NewDate)
        {

            for (int i = CurrenctIndex + 1; i < ListDataTable.Rows.Count; i++)
            {
                // The walk stops at the first row whose SortType is not "1".
                if (ListDataTable.Rows[i]["SortType"].ToString() != "1")
                    break;
                // It also stops at the first row on a different calendar day from NewDate.
                if (NewDate.Date != MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[i]["Transaction date"],true).Date)
                    break;

                // The two transactions that take part in the move are skipped.
                if (MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["OA_TransactionsID"].ToString()) != UpperTransactionsID && MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["OA_TransactionsID"].ToString()) != LowerTransactionsID)
                {
                    // A row earlier than NewDate is set to NewDate.
                    if (MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[i]["Transaction date"],true) < NewDate)
                    {
                        if (!SetTransactionDate(ActiveDatabase, MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["OA_TransactionsID"].ToString()), NewDate))
                            return (false);
                    }
                    else if (MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[i]["Transaction date"],true) != NewDate)
                    {
                        // A later row directly after the starting row ends the walk.
                        if (i == CurrenctIndex + 1)
                            break;
                        // A later row further down continues the walk only when the starting row's
                        // time equals NewDate plus one second. The walk then recurses from that
                        // row with the one-second-later time.
                        DateTime NewDate1 = NewDate.AddSeconds(1);
                        if ( MyORIS_Tools.GetDateTimeValue((DateTime)ListDataTable.Rows[CurrenctIndex]["Transaction date"], true) != NewDate1 )
                            break;
                        // A failure in the recursive call ends this walk with false as well.
                        if (!UpdateNextTransactions(ActiveDatabase, ListDataTable, i, UpperTransactionsID, LowerTransactionsID, NewDate1))
                            return (false);
                    }
                }
            }

            return (true);
        }
        #endregion UpdateNextTransactions

        #endregion Moving transaction


    }
}
