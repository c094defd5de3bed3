/*
 * Provides helper routines for the accounting business layer: enum name lists, readable labels
 * built from account, currency, cost centre and cost unit IDs, comma-separated ID lists, splitting
 * a date range into report periods, finding the accounting period from transactions, and plain or
 * paged table reads. Database work goes through the single MyORIS_Tools instance the class owns,
 * using the connections, timeout and transactions carried by the DataBase argument, and Dispose
 * releases that instance. GetDataTable writes _PageCount and _RowCount, which PageCount and
 * RowCount expose to the caller afterwards. GetStartDate, FullPeriodStart and FullPeriodEnd all
 * build on GetFullPeriod, which falls back to the first day of the current year and the current
 * moment.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class Tools : IDisposable
    {
        /// <summary>
        /// Each entry starts with its numeric code, then " - " and a description, and codes run
        /// from 0 in array order, so an entry's index equals its code.
        /// </summary>
        public string[] AmountCalculationType = new string[] { "0 - Credit amount calculation (for write-off the item)",
                                                        "1 - Debit amount calculation (for return the item)",
                                                        "2 - None (for manualy set amount values)"};

        public string[] ActionInCaseDisbalance = new string[] { "0 - Add disbalance to main entry",
                                                        "1 - Distribute disbalance to non main entries" };

        /// <summary>
        /// Same layout as AmountCalculationType: the leading digit is the code and equals the
        /// index.
        /// </summary>
        public string[] BudgetTransactionType = new string[] { "0 - Approved",
                                                        "1 - Modification",
                                                        "2 - Commitment" };

        /// <summary>
        /// Same codes and layout as BudgetTransactionType; only the text for code 2 differs.
        /// </summary>
        public string[] PurchasePlanTransactionType = new string[] { "0 - Approved",
                                                        "1 - Modification",
                                                        "2 - Agreement" };

        /// <summary>
        /// Owned helper that runs every query in this class; Dispose(bool) disposes it, so a Tools
        /// object cannot run queries once it has been disposed.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// _PageCount and _RowCount are written only inside GetDataTable and start at zero.
        /// </summary>
        private int _PageCount;
        private int _RowCount;

        /// <summary>
        /// Starts as "."; the constructor probes the culture only when this field is empty.
        /// </summary>
        string DecimalSeparator = ".";

        public Tools()
        {
            // Formatting 1.2 through a double DataTable cell gives a three-character string such
            // as "1.2" or "1,2", so the character at index 1 is the separator of the current
            // culture.
            if (DecimalSeparator == "")
            {
                DataTable DT = new DataTable();
                DT.Columns.Add("DoubleField", typeof(double));
                DT.Rows.Add(1.2);
                DecimalSeparator = DT.Rows[0][0].ToString().Substring(1, 1);
                DT = null;
            }
        }
        /// <summary>
        /// Standard dispose pattern: releases the helper and tells the garbage collector that no
        /// finalizer call is needed for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the managed helper is released, and only when disposing is true; on the finalizer
        /// path there is nothing for this class to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// Set only by a paged GetDataTable call, meaning a positive row limit and a positive page
        /// number; other calls leave the previous value in place.
        /// </summary>
        public int PageCount
        {
            get
            {
                return _PageCount;
            }
        }
        /// <summary>
        /// Updated by GetDataTable from either the COUNT query or the number of rows fetched; with
        /// a positive page number and no row limit on SQL Server it is not updated.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _RowCount;
            }
        }
        /// <summary>
        /// Lists every name and numeric value of the enum named by EnumName, each name wrapped in
        /// &lt;T&gt; tags and followed by "-" and its value, joined by ", " and ended with ". ".
        /// For an enum with A=0 and B=1 the result is "&lt;T&gt;A&lt;/T&gt;-0,
        /// &lt;T&gt;B&lt;/T&gt;-1. ". The foreach casts each value to int, so it relies on the
        /// enums having int values.
        /// </summary>
        public string GetEnumAllValueNames(string EnumName)
        {
            string RetVal = "";
            switch (EnumName)
            {
                case "ErrorTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(ErrorTypeENUM)))
                    {
                        // The separator is added only once RetVal holds text, so the first entry
                        // has no leading comma.
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(ErrorTypeENUM), I) + "</T>-" + I;
                    }
                    break;
                case "VATTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(VATTypeENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(VATTypeENUM), I) + "</T>-" + I;
                    }
                    break;
                case "VATTypeItemENUM":
                    foreach (int I in Enum.GetValues(typeof(VATTypeItemENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(VATTypeItemENUM), I) + "</T>-" + I;
                    }
                    break;
                case "AccountTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(AccountTypeENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(AccountTypeENUM), I) + "</T>-" + I;

                    }
                    break;
                case "DepreciationAccrueMethodENUM":
                    foreach (int I in Enum.GetValues(typeof(DepreciationAccrueMethodENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(DepreciationAccrueMethodENUM), I) + "</T>-" + I;
                    }
                    break;
                case "AccountCategoryENUM":
                    foreach (int I in Enum.GetValues(typeof(AccountCategoryENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(AccountCategoryENUM), I) + "</T>-" + I;
                    }
                    break;
                case "AccountWriteOffMethodENUM":
                    foreach (int I in Enum.GetValues(typeof(AccountWriteOffMethodENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(AccountWriteOffMethodENUM), I) + "</T>-" + I;
                    }
                    break;
                case "AmountCalculationTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(AmountCalculationTypeENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(AmountCalculationTypeENUM), I) + "</T>-" + I;
                    }
                    break;
                case "ItemTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(ItemTypeENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(ItemTypeENUM), I) + "</T>-" + I;
                    }
                    break;
                case "DebitorCteditorTypeENUM":
                    foreach (int I in Enum.GetValues(typeof(DebitorCteditorTypeENUM)))
                    {
                        RetVal += (RetVal == "" ? "" : ", ") + "<T>" + Enum.GetName(typeof(DebitorCteditorTypeENUM), I) + "</T>-" + I;
                    }
                    break;
            }


            // The ". " ending is appended in every case, so an EnumName matching no case returns
            // ". " rather than an empty string.
            return RetVal += ". ";
        }
        /// <summary>
        /// Builds a one-line label for up to four IDs, skipping each that is empty. For each ID
        /// that is present, GetValue reads one column (Account, Currency or Name) from the matching
        /// table row, and the result is placed in brackets after a tagged caption. The ID text is
        /// concatenated straight into the condition, so it must be a bare numeric key such as
        /// IDList produces.
        /// </summary>
        public string ConstructAccountCurrencyCostString(string OA_AccountsID, string OA_CurrenciesID, string OA_CostCentreID, string OA_CostUnitID, DataBase pActiveDatabase)
        {
            string RetVal = "";
            if (OA_AccountsID != "")
            {
                RetVal += " <T>Account</T> [" + MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + OA_AccountsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + "]";
            }
            if (OA_CurrenciesID != "")
            {
                RetVal += " <T>Currency</T> [" + MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + OA_CurrenciesID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + "]";
            }
            if (OA_CostCentreID != "")
            {
                RetVal += " <T>Cost centre</T> [ " + MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + OA_CostCentreID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + "]";
            }
            if (OA_CostUnitID != "")
            {
                RetVal += " <T>Cost unit</T> [" + MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + OA_CostUnitID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + "]";
            }
            return RetVal;
        }
        /// <summary>
        /// Merges the non-empty values of IDFieldName from every row into PreviousCollection,
        /// giving a comma-separated list without duplicates in which the earlier entries come
        /// first. For example, "3,5" with rows holding 5, 7 and an empty value gives "3,5,7". Any
        /// exception, such as a missing column or a null table, makes the result "".
        /// </summary>
        public string CollectIDs(DataTable FromDatatable, string IDFieldName, string PreviousCollection = "")
        {
            string ReturnValue = "";
            try
            {
                // Wrapping the list in commas lets the duplicate check search for ",id,", so 1
                // does not match inside 11; with the default empty PreviousCollection the list
                // starts as ",,".
                ReturnValue = "," + PreviousCollection + ",";
                foreach (DataRow DR in FromDatatable.Rows)
                {
                    if ((DR[IDFieldName].ToString() != "") && (ReturnValue.IndexOf("," + DR[IDFieldName].ToString() + ",") == -1))
                    {
                        ReturnValue += DR[IDFieldName].ToString() + ",";
                    }
                }
                // Trimming commas removes the guard commas at both ends, including the doubled one
                // left by an empty start.
                ReturnValue = ReturnValue.Trim(new char[] { ',' });
            }
            catch
            {
                ReturnValue = "";
            }
            return ReturnValue;
        }
        /// <summary>
        /// Keeps only the comma-separated parts that parse as integers and writes them back in
        /// invariant form, for an IN (...) list in SQL text. For example, " 3, x,5" gives "3,5".
        /// A null input gives "".
        /// </summary>
        public string IDList(string ids)
        {
            List<string> parts = new List<string>();
            if (ids == null)
            {
                return "";
            }
            foreach (string part in ids.Split(','))
            {
                long id;
                // NumberStyles.Integer allows surrounding white space and a leading sign, so "-4"
                // is kept, while "4.0", an empty part and values outside the long range fail to
                // parse and are dropped.
                if (long.TryParse(part.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out id))
                {
                    // Writing the parsed value back normalises forms such as "+007" to "7".
                    parts.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// Builds a multi-line label from the comma-separated ID lists in the struct, with one
        /// section per non-empty list. Each section begins with a newline and a tagged caption, and
        /// each ID in it costs one GetValue lookup. The ", " appended after the last name is cut
        /// off by dropping the final two characters.
        /// </summary>
        public string ConstructDPCCString(DPCCstruct pDPCCstruct, DataBase pActiveDatabase)
        {
            string RetVal = "";

            if (pDPCCstruct.CurrenciesIDs != "")
            {
                RetVal += "\n<T>Currency</T>: ";
                string[] CurrenciesIDs = pDPCCstruct.CurrenciesIDs.ToString().Split(',');
                for (int I = 0; I < CurrenciesIDs.Length; I++)
                {
                    RetVal += MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + CurrenciesIDs[I], pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + ", ";
                }
                // For the IDs "1,2" the loop leaves "name1, name2, ", and removing two characters
                // gives "name1, name2".
                RetVal = RetVal.Substring(0, RetVal.Length - 2);
            }
            if (pDPCCstruct.CostCentreIDs != "")
            {
                RetVal += "\n<T>Cost centre</T>: ";
                string[] CostCentreIDs = pDPCCstruct.CostCentreIDs.ToString().Split(',');
                for (int I = 0; I < CostCentreIDs.Length; I++)
                {
                    RetVal += MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + CostCentreIDs[I], pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + ", ";
                }
                RetVal = RetVal.Substring(0, RetVal.Length - 2);
            }
            if (pDPCCstruct.CostUnitIDs != "")
            {
                RetVal += "\n<T>Cost unit</T>: ";
                string[] CostUnitIDs = pDPCCstruct.CostUnitIDs.ToString().Split(',');
                for (int I = 0; I < CostUnitIDs.Length; I++)
                {
                    RetVal += MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + CostUnitIDs[I], pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + ", ";
                }
                RetVal = RetVal.Substring(0, RetVal.Length - 2);
            }
            return RetVal;
        }
        /// <summary>
        /// Default period start: midnight on 1 January of the current local year.
        /// </summary>
        private DateTime PreparedStartDate()
        {
            return new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
        }
        /// <summary>
        /// Default period end: the current local date and time.
        /// </summary>
        private DateTime PreparedEnd()
        {
            return DateTime.Now;
        }
        /// <summary>
        /// Fills SplettedInfoDT with consecutive periods from StartDate to EndDate, where each
        /// row's ToDate equals the next row's FromDate. When AddTotalColumn is set, a Total row
        /// covering the whole range is added at the end. Day steps one day at a time; the other
        /// kinds snap to calendar boundaries through the End* and StartOfWeek helpers, each capped
        /// at EndDate. For Month, a range from the 15th of one month to the 10th of two months
        /// later gives the rows 15th–1st, 1st–1st and 1st–10th, plus Total. The only return value
        /// is true.
        /// </summary>
        public bool GetSplitPeriods(string splitperiod, DateTime StartDate, DateTime EndDate, ref DataTable SplettedInfoDT, bool AddTotalColumn = true)
        {
            // endOfPeriod starts at EndDate, so a splitperiod that matches no case, such as
            // "None", produces a single StartDate–EndDate row and leaves the loop on its first
            // pass.
            DateTime curDate = StartDate, endOfPeriod = EndDate;
            DataRow NewRow = null;
            // Quarter label indexed by month minus one: months 1–3 map to "1" through months 10–12
            // mapping to "4".
            string[] QuarterNames = { "1", "1", "1", "2", "2", "2", "3", "3", "3", "4", "4", "4" };
            // Columns are added only to a table without any; a table that already has columns must
            // include FromDate, ToDate and Description, because the rows are written by those
            // names.
            if (SplettedInfoDT.Columns.Count == 0)
            {
                SplettedInfoDT.Columns.Add("FromDate", typeof(DateTime));
                SplettedInfoDT.Columns.Add("ToDate", typeof(DateTime));
                SplettedInfoDT.Columns.Add("Description", typeof(string));
            }
            // Clear removes rows from earlier calls but keeps the columns, so the same table can
            // be passed again.
            SplettedInfoDT.Clear();
            while (true)
            {
                switch (splitperiod)
                {
                    case "Day":
                        endOfPeriod = curDate.AddDays(1);
                        break;
                    case "FiveDay":
                        endOfPeriod = EndOfDays(curDate, EndDate);
                        break;
                    case "Week":
                        endOfPeriod = StartOfWeek(curDate, EndDate);
                        break;
                    case "TenDay":
                        endOfPeriod = EndOfDays(curDate, EndDate, 10);
                        break;
                    case "Month":
                        endOfPeriod = EndOfMonth(curDate, EndDate);
                        break;
                    case "Quarter":
                        endOfPeriod = EndOfQuarter(curDate, EndDate);
                        break;
                    case "Year":
                        endOfPeriod = EndOfYear(curDate, EndDate);
                        break;
                }
                NewRow = SplettedInfoDT.NewRow();
                NewRow["FromDate"] = curDate;
                NewRow["ToDate"] = endOfPeriod;
                SplettedInfoDT.Rows.Add(NewRow);
                switch (splitperiod)
                {
                    case "Day":
                        NewRow["Description"] = curDate.ToString("yyyy.MM.dd");
                        break;
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        NewRow["Description"] = curDate.ToString("yyyy.MM.dd");
                        break;
                    case "Month":
                        NewRow["Description"] = curDate.ToString("yyyy.MM");
                        break;
                    case "Quarter":
                        // Month 5 gives index 4 and label "2", so any date in that month of year Y
                        // is described as "Y.2".
                        NewRow["Description"] = curDate.Year + "." + QuarterNames[curDate.Month - 1];
                        break;
                    case "Year":
                        NewRow["Description"] = curDate.Year;
                        break;
                }

                // The period that reaches or passes EndDate is the last one; for Day the final row
                // can end after EndDate because that step is not capped.
                if (endOfPeriod >= EndDate)
                    break;
                curDate = endOfPeriod;
            }
            if (AddTotalColumn)
            {
                // For "None" the single loop row is itself renamed Total below, because NewRow
                // still refers to it; other values get a separate Total row.
                if (splitperiod != "None")
                {
                    NewRow = SplettedInfoDT.NewRow();
                    NewRow["FromDate"] = StartDate;
                    NewRow["ToDate"] = EndDate;
                    SplettedInfoDT.Rows.Add(NewRow);
                }
                NewRow["Description"] = "Total";
            }
            return true; ;
        }
        /// <summary>
        /// Extracts a SQL WHERE clause from filter XML. Null or empty input gives "". When the text
        /// fails to parse as XML, it is returned unchanged if it is longer than five characters and
        /// does not start with "&lt;?xml"; otherwise the result is "". When the XML parses, the
        /// SQL_WHERESring attribute of the first MainInfo element is used, and "WHERE " is added in
        /// front when needed.
        /// </summary>
        public string GetWHERE_From_FilterXML(string _FilterXML)
        {
            string RetVal = "";

            if (_FilterXML == null)
                return ("");
            if (_FilterXML == "")
                return ("");

            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(_FilterXML);
            }
            catch
            {
                // This raw-text return skips the WHERE-prefix step below, so a plain condition
                // comes back exactly as given.
                if ((_FilterXML != "") && (_FilterXML.Length > 5) && (_FilterXML.Substring(0, 5) != "<?xml"))
                    return (_FilterXML);
                return "";
            }


            RetVal = "";
            try
            {
                XmlNodeList ItemElements = xmlDoc.GetElementsByTagName("MainInfo");
                RetVal = ItemElements.Item(0).Attributes["SQL_WHERESring"].Value.ToString();
            }
            catch { }

            // The prefix is added only to text longer than five characters that does not already
            // start with WHERE in any case: "A=1 AND B=2" becomes "WHERE A=1 AND B=2", while "A=1"
            // is returned as is.
            if ((RetVal.ToString().Trim().Length > 5) && (RetVal.Trim().ToUpper().Substring(0, 5) != "WHERE"))
                RetVal = "WHERE " + RetVal;

            return RetVal;
        }

        /// <summary>
        /// AddYears(1) moves to a later year, so the result is 1 January of the next year, or
        /// EndDate if that comes first.
        /// </summary>
        private DateTime EndOfYear(DateTime StartOfPeriod, DateTime EndDate)
        {
            DateTime retVal = StartOfPeriod.AddYears(1);
            if (retVal.Year > StartOfPeriod.Year)
                retVal = new DateTime(retVal.Year, 1, 1);
            if (retVal > EndDate)
                return EndDate;
            return retVal;
        }
        /// <summary>
        /// (Month + 2) / 3 maps months 1–3 to quarter 1 and so on, and the result is the first day
        /// of the next quarter: month 5 gives quarter 2 and 1 July of the same year, while quarter
        /// 4 rolls over to 1 January of the next year.
        /// </summary>
        private DateTime EndOfQuarter(DateTime StartOfPeriod, DateTime EndDate)
        {
            int intQuarter = (StartOfPeriod.Month + 2) / 3;
            DateTime retVal = new DateTime(StartOfPeriod.Year, 4, 1);
            if (intQuarter == 2)
                retVal = new DateTime(StartOfPeriod.Year, 7, 1);
            if (intQuarter == 3)
                retVal = new DateTime(StartOfPeriod.Year, 10, 1);
            if (intQuarter == 4)
                retVal = new DateTime(StartOfPeriod.Year + 1, 1, 1);
            if (retVal > EndDate)
                return EndDate;
            return retVal;
        }
        /// <summary>
        /// The result is the first day of the month after StartOfPeriod, or EndDate if that is
        /// earlier; a year change resets to 1 January.
        /// </summary>
        private DateTime EndOfMonth(DateTime StartOfPeriod, DateTime EndDate)
        {
            DateTime retVal = StartOfPeriod.AddMonths(1);
            if (retVal.Year > StartOfPeriod.Year)
                retVal = new DateTime(retVal.Year, 1, 1);
            else if (retVal.Month > StartOfPeriod.Month)
                retVal = new DateTime(retVal.Year, retVal.Month, 1);
            if (retVal > EndDate)
                return EndDate;
            return new DateTime(retVal.Year, retVal.Month, 1);
        }
        /// <summary>
        /// Adds AddDays days and snaps to a day of the form 5k+1 (1, 6, 11, …), capped by the month
        /// length. Crossing into a new month or year goes to its 1st instead. With ten-day steps
        /// from the 1st of a 31-day month, the boundaries are the 11th, 21st, 31st, then the 1st of
        /// the next month.
        /// </summary>
        private DateTime EndOfDays(DateTime StartOfPeriod, DateTime EndDate, int AddDays = 5)
        {
            DateTime retVal = StartOfPeriod.AddDays(AddDays);
            if (retVal.Year > StartOfPeriod.Year)
                retVal = new DateTime(retVal.Year, 1, 1);
            else if (retVal.Month > StartOfPeriod.Month)
                retVal = new DateTime(retVal.Year, retVal.Month, 1);
            if (retVal > EndDate)
                return EndDate;
            // Integer division floors the day: day 8 gives 8/5*5+1 = 6, and day 31 gives 31.
            return new DateTime(retVal.Year, retVal.Month, Math.Min(retVal.Day / 5 * 5 + 1, DateTime.DaysInMonth(retVal.Year, retVal.Month)));
        }
        /// <summary>
        /// Returns midnight on the Monday of the week that lies seven days ahead, or EndDate if
        /// that Monday is later. From a Wednesday, the next Wednesday with diff 2 gives the next
        /// Monday; from a Sunday, diff 6 gives the very next day.
        /// </summary>
        private DateTime StartOfWeek(DateTime StartOfPeriod, DateTime EndDate)
        {
            DateTime retVal = StartOfPeriod.AddDays(7);
            int diff = (int)retVal.DayOfWeek - 1;
            // DayOfWeek numbers Sunday as 0, so Sunday's -1 becomes 6, making diff the number of
            // days back to Monday.
            if (diff < 0) diff += 7;
            DateTime test = retVal.AddDays(-1 * diff);
            if (test.Date > EndDate)
                return EndDate;
            return retVal.AddDays(-1 * diff).Date;
        }
        /// <summary>
        /// With the compact edition the local clock is used. Otherwise GETDATE() is read from the
        /// server; an empty result is recorded through ErrorAdd with the helper's error details,
        /// and local time is returned instead.
        /// </summary>
        public DateTime GetServerDateTime(DataBase pActiveDatabase)
        {
            if (pActiveDatabase.isDBCompactEdition)
                return DateTime.Now;

            string SQL = "SELECT GETDATE() AS DateTime ";
            string SQL_DateTime = MyORIS_Tools.GetValue(SQL, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oTrans);
            if (SQL_DateTime == "")
            {
                pActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                   ErrorTypeENUM.ErrorType_Error,
                                   System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                   this.GetType().Name,
                                   "ListRefresh", "JaldaDor", 0);
                return DateTime.Now;
            }
            // The server value comes back as text and is parsed with the current culture, so the
            // text must be in a form that culture can parse.
            return DateTime.Parse(SQL_DateTime);
        }
        /// <summary>
        /// Returns the latest start-balance transaction date, passed through GetDateTimeValue.
        /// Without start balances it returns the day before GetFullPeriod's start; if the earliest
        /// regular transaction falls on day D, the result is D minus one day.
        /// </summary>
        public DateTime GetStartDate(DataBase pActiveDatabase)
        {
            DateTime RetVal;
            RetVal = PreparedStartDate();

            string StartDateString = MyORIS_Tools.GetValue("SELECT MAX([TransactionDate]) FROM [OA_Transactions] WHERE [IsStartBalance]=1", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            if (StartDateString != "")
            {
                RetVal = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(StartDateString), true);
            }
            else
            {
                DateTime LastTransactionDate = PreparedEnd();
                GetFullPeriod(ref RetVal, ref LastTransactionDate, pActiveDatabase);
                // without start balances the start date is the day before the full period, as their date is
                RetVal = RetVal.AddDays(-1);
            }

            return RetVal;
        }
        /// <summary>
        /// Runs the full three-query GetFullPeriod and keeps only its start.
        /// </summary>
        public DateTime FullPeriodStart(DataBase pActiveDataBase)
        {
            DateTime StartDate = PreparedStartDate();
            DateTime LastTransactionDate = PreparedEnd();
            GetFullPeriod(ref StartDate, ref LastTransactionDate, pActiveDataBase);
            return StartDate;
        }
        /// <summary>
        /// Runs the full GetFullPeriod as well and keeps only its end, which is the day after the
        /// last transaction.
        /// </summary>
        public DateTime FullPeriodEnd(DataBase pActiveDataBase)
        {
            DateTime StartDate = PreparedStartDate();
            DateTime LastTransactionDate = PreparedEnd();
            GetFullPeriod(ref StartDate, ref LastTransactionDate, pActiveDataBase);
            return LastTransactionDate;
        }
        /// <summary>
        /// Incoming ref values are ignored and reset to the defaults first. The start becomes the
        /// day after the latest start balance, or else the earliest regular transaction date. The
        /// end becomes the day after the latest regular transaction, or else StartDate plus one
        /// day. For a start balance on day S and a last transaction on day L, the period is S+1 to
        /// L+1. If the read fails, both refs keep their defaults.
        /// </summary>
        public void GetFullPeriod(ref DateTime StartDate, ref DateTime LastTransactionDate, DataBase pActiveDatabase)
        {
            StartDate = PreparedStartDate();
            LastTransactionDate = PreparedEnd();

            // The three queries are read in one ReadDataFromDatabase call, and DTs[i] receives the
            // result of DBs[i].
            ORIS_Tools.SaveDataToDatabasestruct[] DBs = new ORIS_Tools.SaveDataToDatabasestruct[3];
            DataTable[] DTs = new DataTable[3];

            DBs[0].SQL_SELECT_String = "SELECT MAX([TransactionDate]) FROM [OA_Transactions] WHERE [IsStartBalance]=1";
            DBs[1].SQL_SELECT_String = "SELECT MIN([TransactionDate]) FROM [OA_Transactions] WHERE [IsStartBalance]=0";
            DBs[2].SQL_SELECT_String = "SELECT MAX([TransactionDate]) FROM [OA_Transactions] WHERE [IsStartBalance]=0";
            if (!MyORIS_Tools.ReadDataFromDatabase(1, DBs, DTs, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, 
                                                    pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                DTs = null;
                return;
            }
            string StartDateString = "";
            string EarlyTransactionDateString = "";
            string LastTransactionDateString = "";
            // An aggregate with no matching rows still returns one row holding DBNull, whose
            // ToString is "", and the checks below treat that as absent.
            StartDateString = DTs[0].Rows[0][0].ToString();
            EarlyTransactionDateString = DTs[1].Rows[0][0].ToString();
            LastTransactionDateString = DTs[2].Rows[0][0].ToString();

            if (StartDateString.ToString() != "")
                StartDate = DateTime.Parse(StartDateString).Date.AddDays(1);
            else if (EarlyTransactionDateString != "")
                StartDate = DateTime.Parse(EarlyTransactionDateString).Date;

            if (LastTransactionDateString != "")
                LastTransactionDate = DateTime.Parse(LastTransactionDateString).Date.AddDays(1);
            else LastTransactionDate = StartDate.AddDays(1);

            DTs = null;
        }

        /// <summary>
        /// Returns true only when DateForCheck is set (not MinValue) and falls strictly after
        /// GetStartDate; with start date D, D itself gives false and D+1 gives true. GetStartDate
        /// is queried even when DateForCheck is MinValue.
        /// </summary>
        public bool CheckStartDate(DataBase ActiveDatabase, DateTime DateForCheck)
        {
            DateTime StartDate = GetStartDate(ActiveDatabase);
            if (DateForCheck != DateTime.MinValue)
            {
                if (DateForCheck.CompareTo(StartDate) <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the table, key column and value to GetProgenyParents on the connection and
        /// transaction that match the database kind. It returns the text the helper writes into
        /// ReturnValue, or "" if nothing is written.
        /// </summary>
        public string GetProgenyParentIDs(DataBase ActiveDatabase, string TableName, string ID_FieldName, string ParentID_Value)
        {
            string ReturnValue = "";

            if (ActiveDatabase.isDBCompactEdition)
                MyORIS_Tools.GetProgenyParents(ref ReturnValue, TableName, ID_FieldName, ParentID_Value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            else
                MyORIS_Tools.GetProgenyParents(ref ReturnValue, TableName, ID_FieldName, ParentID_Value.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            return ReturnValue;
        }
        /// <summary>
        /// Same dispatch as GetProgenyParentIDs, but through GetProgeny.
        /// </summary>
        public string GetProgenyIDs(DataBase ActiveDatabase, string TableName, string ID_FieldName, string ID_Value)
        {
            string ReturnValue = "";

            if (ActiveDatabase.isDBCompactEdition)
                MyORIS_Tools.GetProgeny(ref ReturnValue, TableName, ID_FieldName, ID_Value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            else
                MyORIS_Tools.GetProgeny(ref ReturnValue, TableName, ID_FieldName, ID_Value.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            return ReturnValue;
        }

        /// <summary>
        /// Runs SQLCommand through the helper together with the database's logging flag, user ID,
        /// read-only mode and the optional table name and ID for the log. On failure, the helper's
        /// error details are recorded on ActiveDatabase and false is returned.
        /// </summary>
        public bool RunSQLCommand(DataBase ActiveDatabase, string SQLCommand, string TableNameForLog = "", int ID_ValueForLog = 0)
        {
            if (!MyORIS_Tools.RunSQLCommand(SQLCommand,
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MakeActionLog,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                            ActiveDatabase.OA_UsersID, "OA_BusinessObject.Tools", TableNameForLog, ID_ValueForLog,
                                            ActiveDatabase.ReadonlyMode))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                   ErrorTypeENUM.ErrorType_Error,
                                   System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                   this.GetType().Name,
                                   "ListRefresh", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a table or view into a new DataTable, optionally limited to
        /// SELECT_TOP_RecordsCount rows or, when PageNumber is also positive, to that page counted
        /// from 1. With the compact edition, a view declaration stored in OA_Views is used as a
        /// subquery, and paging fetches every row up to the page's end before deleting the earlier
        /// pages from the table. On SQL Server, paging is done in SQL, using OFFSET/FETCH on
        /// version 12 or later and ROW_NUMBER over a TOP subquery before that.
        /// </summary>
        public DataTable GetDataTable(DataBase ActiveDatabase, string TableOrViewName, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable RetVal = new DataTable();
            string SQL = "";
            string ViewDeclaration = "";
            string SELECT_TOP = "";
            string SQL_RowCount = "";

            if (SELECT_TOP_RecordsCount > 0)
            {
                SELECT_TOP = " TOP (" + SELECT_TOP_RecordsCount.ToString() + ")";
            }


            string ViewPermissionFilter_String = "";
            // Without read permission the filter 1=2 matches no rows; otherwise GetViewPermission
            // combines Filter_String with the permission rules.
            if (!ActiveDatabase.IsTableReadable(TableOrViewName, TableOrViewName))
            {
                ViewPermissionFilter_String = "1=2";
            }
            else
            {
                ViewPermissionFilter_String = ActiveDatabase.GetViewPermission(TableOrViewName, Filter_String, -1);
            }

            if (ActiveDatabase.isDBCompactEdition)
            {
                // Doubling single quotes keeps the view name inside the N'…' literal, and a null
                // name is looked up as an empty name.
                ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + (TableOrViewName ?? "").Replace("'", "''") + "'",
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                if ((SELECT_TOP_RecordsCount > 0) && (PageNumber > 0))
                {
                    if (ViewDeclaration != "")
                        SQL_RowCount = MyORIS_Tools.GetValue("SELECT COUNT(*) AS [RouCount] FROM (" + ViewDeclaration + " ) AS " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    else
                        SQL_RowCount = MyORIS_Tools.GetValue("SELECT COUNT(*) AS [RouCount] FROM " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String), 
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // TestDouble is the fractional part of rows divided by page size, so 25 rows
                    // in pages of 10 gives 0.5 and 3 pages, while 20 rows gives exactly 2.
                    double TestDouble = MyORIS_Tools.GetDoubleValue(SQL_RowCount, 8) / SELECT_TOP_RecordsCount - MyORIS_Tools.GetIntValue(SQL_RowCount) / SELECT_TOP_RecordsCount;
                    _PageCount = MyORIS_Tools.GetIntValue(SQL_RowCount) / SELECT_TOP_RecordsCount + ((TestDouble > 0) ? 1 : 0);
                    _RowCount = MyORIS_Tools.GetIntValue(SQL_RowCount);

                    // Page N holds zero-based rows (N-1)*size to N*size-1; page 3 of size 10 is
                    // rows 20–29, so the compact query reads TOP(30).
                    int IndexFrom = (PageNumber - 1) * SELECT_TOP_RecordsCount;
                    int IndexTo = IndexFrom + SELECT_TOP_RecordsCount;
                    SELECT_TOP = " TOP(" + IndexTo.ToString() + ")";
                }

                SQL = "SELECT " + SELECT_TOP + " * FROM " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String) + " " + MyORIS_Tools.GlueORDERBY(SORT_String);
                if (ViewDeclaration != "")
                    SQL = "SELECT " + SELECT_TOP + " * FROM (" + ViewDeclaration + " ) AS " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String) + " " + MyORIS_Tools.GlueORDERBY(SORT_String);
            }
            else
            {
                if ((SELECT_TOP_RecordsCount > 0) && (PageNumber > 0))
                {
                    SQL_RowCount = MyORIS_Tools.GetValue("SELECT COUNT(*) AS [RouCount] FROM " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String), 
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    double TestDouble = MyORIS_Tools.GetDoubleValue(SQL_RowCount, 8) / SELECT_TOP_RecordsCount - MyORIS_Tools.GetIntValue(SQL_RowCount) / SELECT_TOP_RecordsCount;
                    _PageCount = MyORIS_Tools.GetIntValue(SQL_RowCount) / SELECT_TOP_RecordsCount + ((TestDouble > 0) ? 1 : 0);
                    _RowCount = MyORIS_Tools.GetIntValue(SQL_RowCount);

                    int IndexFrom = (PageNumber - 1) * SELECT_TOP_RecordsCount;
                    int IndexTo = IndexFrom + SELECT_TOP_RecordsCount;


                    if (MyORIS_Tools.GetSQLVersion(ActiveDatabase.MSSQLProductVersion) >= 12)
                    {
                        // OFFSET needs an ORDER BY, so NUM_ROW is appended as the last sort key,
                        // which also gives an ORDER BY when SORT_String is empty. @@SPID is
                        // constant within a session, so it numbers rows without imposing an order
                        // of its own. Brackets are stripped before re-bracketing, so "[T]" and "T"
                        // both become "[T]".
                        SQL = "SELECT *,ROW_NUMBER() OVER (ORDER BY @@SPID) AS [NUM_ROW] FROM [" + TableOrViewName.Replace("[", "").Replace("]", "") + "]  " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String) + " " + MyORIS_Tools.GlueORDERBY(SORT_String + ((SORT_String.Trim() == "") ? "" : ",") + "[NUM_ROW]") + " OFFSET " + IndexFrom.ToString() + " ROWS  FETCH NEXT " + SELECT_TOP_RecordsCount.ToString() + " ROWS ONLY";
                    }
                    else
                    {
                        // The inner TOP(IndexTo) numbers rows from 1, and the outer filter keeps
                        // those above IndexFrom; for page 3 of size 10 that is rows 21–30 of the
                        // inner set.
                        SQL = "SELECT * FROM " +
                            "(SELECT TOP(" + IndexTo.ToString() + ") *," +
                            "ROW_NUMBER() OVER (" + ((SORT_String.Trim() == "") ? "ORDER BY @@SPID" : MyORIS_Tools.GlueORDERBY(SORT_String)) + ") AS [NUM_ROW] " +
                            "FROM [" + TableOrViewName.Replace("[", "").Replace("]", "") + "]  " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String) + " " + MyORIS_Tools.GlueORDERBY(SORT_String) + ") AS [TMP_TABLE] " +
                            "WHERE [TMP_TABLE].[NUM_ROW]>" + IndexFrom.ToString() + " ORDER BY [TMP_TABLE].[NUM_ROW]; ";
                    }
                }
                else
                {
                    SQL = "SELECT " + SELECT_TOP + " * FROM " + TableOrViewName + " " + MyORIS_Tools.GlueWHERE(ViewPermissionFilter_String) + " " + MyORIS_Tools.GlueORDERBY(SORT_String);
                }
            }

            MyORIS_Tools.FillDataTableFromDatabase(SQL, RetVal, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (ActiveDatabase.isDBCompactEdition)
            {
                if ((SELECT_TOP_RecordsCount > 0) && (PageNumber > 0))
                {
                    // IndexForRemove is the last index of the earlier pages, 19 for page 3 of size
                    // 10. Rows are deleted from it down to 0 so that removing a row never shifts
                    // one still to be deleted. Page 1 gives -1, so nothing is deleted.
                    int IndexForRemove = (PageNumber - 1) * SELECT_TOP_RecordsCount - 1;

                    if (IndexForRemove < RetVal.Rows.Count)
                    {
                        for (int I = IndexForRemove; I >= 0; I--)
                        {
                            RetVal.Rows.Remove(RetVal.Rows[I]);
                        }
                    }
                    else
                    {
                        // Fewer rows than the earlier pages hold means the requested page is
                        // empty.
                        RetVal.Clear();
                    }
                    RetVal.AcceptChanges();
                }
                else
                {
                    // Without paging, the row count is the number of rows fetched, which TOP may
                    // have capped.
                    _RowCount = RetVal.Rows.Count;
                }
            }
            else
            {
                // Only an unpaged read on SQL Server takes its row count from the fetched rows;
                // paged reads already set it from the COUNT query.
                if (PageNumber == 0)
                {
                    _RowCount = RetVal.Rows.Count;
                }
            }


            return RetVal;
        }

        /// <summary>
        /// Runs the given SQL text as it stands and returns the rows in a new DataTable, passing
        /// both connection kinds and transactions just as the other reads here do.
        /// </summary>
        public DataTable GetDataTableUsingSQLCommand(DataBase ActiveDatabase, string SQLCommand)
        {
            DataTable RetVal = new DataTable();

            MyORIS_Tools.FillDataTableFromDatabase(SQLCommand, RetVal, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            return RetVal;
        }
    }
}
