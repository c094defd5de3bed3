/*
 * Imports salary archives, salary header fields, yearly accrual rows, and organization phones and
 * bank accounts from the WOB source tables into the new database. It builds SQL text and runs it
 * through MyORIS_Tools. Fill_SALARYARCHIVE expects Fill_SALARYARCHIVEHEAD to have run first: that
 * method fills DocName with the macro IDs that archive rows index by TYPE, and it gives
 * SalaryResultFields a Declaration primary key and reloads it, and H2SMapping and MakeHeaderList
 * read that table to line up columns with values. Each fill method walks its source rows, reports
 * progress on the status bar, and returns false once ErrorAnalizer reports a failed command. Bank
 * lookups reuse the last code and ID kept in PrevousBankCode and PrevousBanksID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        /// <summary>
        /// For each archive row whose TYPE is not "0", finds the employee by matching KDR against
        /// the KADR column of the WOB KDR table. It takes the report number and the caption row
        /// from SourceTD2 for the same Year, MONTH and TYPE, and maps S1..S22 onto the result
        /// columns. It then inserts an OA_SalaryResults row, or updates the one found by employee,
        /// macro, year, month and report number. Rows with no matching employee are skipped. After
        /// the loop, CloseDate is set to now for every employee who has no result row sharing
        /// macro, year, month and report number with the row that has the highest
        /// OA_SalaryResultsID.
        /// </summary>
        private bool Fill_SALARYARCHIVE(DataTable SourceTD1, DataTable SourceTD2)
        {
            int counter = 1;
            // One hundredth of the row count, so the status bar refreshes about every 1% of
            // counted rows; for example, 250 rows give 2, which means an update on every second
            // row. Below 100 rows it is 0, and the guard skips status updates altogether.
            long divider = SourceTD1.Rows.Count / 100;
            DataTable _MyORIS_OA_Employee = WOB_DataSet.Tables["KDR"];
            // Keeps its value across iterations, but it is only read inside the branch that has
            // just assigned it.
            string OA_EmployeeID = "NULL";

            int TotalRows = SourceTD1.Rows.Count;
            foreach (DataRow RowSource1 in SourceTD1.Rows)
            {
                // TYPE "0" rows are neither imported nor counted. Any other TYPE is a 1-based
                // index into DocName, so TYPE 3 selects DocName[2].
                if (RowSource1["TYPE"].ToString()!="0")
                {
                    if (divider != 0 && counter % divider == 0) MyDORVOTRO_Interface.SetStatusBarLabel("ARC_SAL -> OA_SalaryResults. " + MyDORVOTRO_Interface.TextualProgress(TotalRows, counter, 20, ".", "|") + " " + TotalRows + "/" + counter);
                    counter++;

                    //OA_EmployeeID
                    if (MyORIS_Tools.FindInDataTable(_MyORIS_OA_Employee, "KADR", RowSource1["KDR"].ToString(), 0, false) != -1)
                    {
                        // FindInDataTable returns -1 when nothing matches, which the test above
                        // excludes; the same search runs again here to get the row index.
                        OA_EmployeeID = _MyORIS_OA_Employee.Rows[MyORIS_Tools.FindInDataTable(_MyORIS_OA_Employee, "KADR", RowSource1["KDR"].ToString(), 0, false)]["OA_EmployeeID"].ToString();

                        //ReportNumber
                        string ReportNumber = SourceTD2.Select("Year = '" + EscapeSql(RowSource1["Year"]) + "' AND MONTH = '" + EscapeSql(RowSource1["MONTH"]) + "' AND TYPE = '" + EscapeSql(RowSource1["TYPE"]) + "'")[0]["UCK_NUMB"].ToString();
                        // Indexing [0] requires SourceTD2 to hold at least one caption row for
                        // this Year, MONTH and TYPE. An empty Select result makes [0] throw
                        // IndexOutOfRangeException.
                        DataRow SalaryParameterRow = SourceTD2.Select("Year = '" + EscapeSql(RowSource1["Year"]) + "' AND MONTH = '" + EscapeSql(RowSource1["MONTH"]) + "' AND TYPE = '" + EscapeSql(RowSource1["TYPE"]) + "'")[0];

                        //Mapping
                        string InsertItemsList = H2SMapping(RowSource1, SalaryParameterRow);

                        //Header Name List
                        string HeaderNameList = MakeHeaderList();

                        //Update or Insert Process...
                        string ROWID = MyORIS_Tools.GetValue("SELECT OA_SalaryResultsID FROM [OA_SalaryResults] WHERE OA_EmployeeID = N'" + EscapeSql(OA_EmployeeID) + "' AND OA_MacrosID = N'" + EscapeSql(DocName[int.Parse(RowSource1["TYPE"].ToString()) - 1]) + "' AND Year = N'" + EscapeSql(RowSource1["Year"]) + "' AND Month = N'" + EscapeSql(RowSource1["MONTH"]) + "' AND ReportNumber = N'" + EscapeSql(ReportNumber) + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout); 

                        // An empty ROWID is treated as no existing result row, so a row is
                        // inserted; otherwise the row with that ID is updated in place.
                        if (ROWID == "")
                        {
                            // H2SMapping returns bare values with NULL for unmapped columns. Every
                            // non-NULL entry is wrapped as N'...' while NULL stays a keyword, so
                            // "NULL,1500.5" becomes "NULL,N'1500.5'".
                            string InsertValues = string.Join(",", InsertItemsList.Split(',').Select(v => v == "NULL" ? v : "N'" + v + "'"));
                            // The value list follows the five key columns and then HeaderNameList.
                            // HeaderNameList and H2SMapping both walk SalaryResultFields in row
                            // order, so each value lands under its own column. A null DocName
                            // entry is written as Null.
                            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResults] (OA_EmployeeID,OA_MacrosID,Year,Month,ReportNumber," + HeaderNameList + ")  VALUES (N'" + EscapeSql(OA_EmployeeID) + "'," + (DocName[int.Parse(RowSource1["TYPE"].ToString()) - 1] == null ? "Null" : "N'" + EscapeSql(DocName[int.Parse(RowSource1["TYPE"].ToString()) - 1]) + "'") + ",N'" + EscapeSql(RowSource1["Year"]) + "',N'" + EscapeSql(RowSource1["MONTH"]) + "',N'" + EscapeSql(ReportNumber) + "'," + InsertValues + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                            if (!ErrorAnalizer()) return false;
                        }
                        else
                        {
                            // One entry per SalaryResultFields row, at the same positions as
                            // NamesArr below.
                            string[] Number = InsertItemsList.Split(',');
                            // Stays true only if every entry is exactly "0". Unmapped entries are
                            // "NULL", so "0,0,0" skips the update while "0,NULL" still runs it.
                            bool IsZero = true;
                            foreach (string n in Number)
                            {
                                if (n != "0") IsZero = false;
                            }

                            if (!IsZero)
                            {
                                string[] NamesArr = HeaderNameList.Split(',');
                                string UpdateList = "";
                                // Pairs each column with its value, leaving NULL bare; names
                                // [C],[G] with values 100,NULL give "[C] = N'100',[G] = NULL".
                                for (int iter = 0; iter < NamesArr.Length; iter++)
                                    UpdateList += (UpdateList == "" ? "" : ",") + NamesArr[iter] + (Number[iter] == "NULL" ? " = " + Number[iter] : " = N'" + Number[iter] + "'");

                                // ROWID is placed unquoted, so it is used as a numeric literal.
                                MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryResults] SET " + UpdateList + " WHERE OA_SalaryResultsID = " + ROWID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                                if (!ErrorAnalizer()) return false;
                            }
                        }
                    }
                }
            }

            //CloseDate
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Employee] SET [CloseDate] = " + MyORIS_Tools.SQLDateTime(DateTime.Now, true) + " WHERE [OA_EmployeeID] NOT IN ( SELECT [OA_EmployeeID] FROM [OA_SalaryResults] AS a INNER JOIN ( SELECT [OA_MacrosID],[Year],[Month],[ReportNumber] FROM [OA_SalaryResults] WHERE [OA_SalaryResultsID] IN ( SELECT MAX([OA_SalaryResultsID]) FROM [OA_SalaryResults] ) ) b ON a.Year = b.Year AND a.Month = b.Month AND a.ReportNumber = b.ReportNumber AND a.OA_MacrosID = b.OA_MacrosID )", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
            if (!ErrorAnalizer()) return false;

            return true;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside an N'...' literal; O'Neil becomes
        /// O''Neil. A null reference gives "", and DBNull.Value also converts to "".
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Joins the bracketed Name of every SalaryResultFields row in row order, for example
        /// "[C],[G],[W5_AA]". H2SMapping and the update loop depend on this same order.
        /// </summary>
        private string MakeHeaderList()
        {
            string[] HeaderArr = new string[SalaryResultFields.Rows.Count];
            for (int i = 0; i < HeaderArr.Length; i++)
            {
                HeaderArr[i] = "[" + SalaryResultFields.Rows[i]["Name"] + "]";
            }

            return string.Join(",", HeaderArr);
        }

        /// <summary>
        /// Maps a space-compressed caption to a fixed column letter by exact, case-sensitive
        /// comparison. Unknown captions, and the caption paired with "", return "", so the caller
        /// falls back to looking the caption up by Declaration.
        /// </summary>
        private string GetHeaderLetter(string header)
        {
            string headerLetter = "";
            string[,] LetterHeaderMatchArr = new string[,] {{"C", "დარიცხული"},{"G", "ბიულეტენი"},{"F", "შვებულება"},{"H", "სულ დარიცხული"},
                                                    {"BA", "დასაქმებულ. საპენსიო"},{"BB", "დამსაქმებლ. საპენსიო"},{"BC", "სულ დარიცხ.დასაბეგრი"},
                                                    {"L", "დარიცხ წლ.დასაწყ-დან"},{"J", "საშემოსავლო"},{"","ჯამური დაკავება"},{"K", "ხელზე"}};

            // Length of a two-dimensional array counts every element, so Length / 2 is the number
            // of pairs: 22 / 2 = 11.
            for (int i = 0; i < LetterHeaderMatchArr.Length / 2; i++)
            {
                if (LetterHeaderMatchArr[i, 1] == header)
                {
                    headerLetter = LetterHeaderMatchArr[i, 0];
                    break;
                }
            }

            return headerLetter;
        }

        /// <summary>
        /// Builds one value per SalaryResultFields row, with every slot starting as NULL. For each
        /// caption slot H1..H22 of the caption row, it finds the target field in one of two ways:
        /// by the letter from GetHeaderLetter matched against Name, or by the caption itself
        /// matched against the Declaration key. It then writes the salary row's S value of the same
        /// number into that position. The result is comma-joined and unquoted, with single quotes
        /// already doubled.
        /// </summary>
        private string H2SMapping(DataRow S_Row, DataRow H_Row)
        {
            string uckNumber;
            int SalaryResultFieldIndex;
            string[] InsertArr = new string[SalaryResultFields.Rows.Count];

            for (int i = 0; i < InsertArr.Length; i++)
                InsertArr[i] = "NULL";

            // Slots run from 1 to 22 inclusive, and caption Hi pairs with value Si.
            for (int i = 1; i < 23; i++)
            {
                // The letter path uses Select on Name with [0], so each letter returned must exist
                // as a Name in SalaryResultFields; otherwise indexing the empty result throws.
                uckNumber = GetHeaderLetter(CompressSpaces(H_Row["H" + i].ToString()));
                if (uckNumber != "")
                    SalaryResultFieldIndex = SalaryResultFields.Rows.IndexOf(SalaryResultFields.Select("Name = '" + EscapeSql(uckNumber) + "'")[0]);
                else
                {
                    // Rows.Find searches the primary key, which Fill_SALARYARCHIVEHEAD sets to
                    // Declaration. A missing caption gives null, IndexOf then gives -1, and that
                    // slot is left out.
                    DataRow t = SalaryResultFields.Rows.Find(CompressSpaces(H_Row["H" + i].ToString()));
                    SalaryResultFieldIndex = SalaryResultFields.Rows.IndexOf(SalaryResultFields.Rows.Find(CompressSpaces(H_Row["H" + i].ToString())));
                }

                // Invariant culture writes decimals with a dot, as 1234.5 rather than 1234,5,
                // which keeps the comma-joined list splittable.
                if (SalaryResultFieldIndex >= 0)
                    InsertArr[SalaryResultFieldIndex] = EscapeSql(Convert.ToString(S_Row["S" + i], CultureInfo.InvariantCulture));
            }

            return string.Join(",", InsertArr);
        }

        /// <summary>
        /// Creates up to ten OA_Macros rows named WobSalaryFormula1 onward from DOCNAME1..10 of the
        /// first source row, stopping at the first blank name. Each macro gets a one-line
        /// message-box command, and DocName records MAX(OA_MacrosID) after each insert. It then
        /// scans captions H1..H22 of every caption row. Each caption that is not one of the fixed
        /// captions, not already a Declaration and not already queued gets a generated name, a
        /// numeric column in OA_SalaryResults and a view field. Finally the queued fields are
        /// inserted into OA_SalaryResultFields and SalaryResultFields is reloaded.
        /// </summary>
        private bool Fill_SALARYARCHIVEHEAD(DataTable SourceTD1, DataTable SourceTD2)
        {
            int counter = 1;
            // Fill_SALARYARCHIVE reads this by TYPE - 1; entries after the first blank DOCNAME
            // stay null.
            DocName = new string[10];
            Macro m = new Macro();
            int z;
            for (int i = 1; i <= 10; i++)
            {
                // Reads SourceTD1.Rows[0], so the source needs at least one row.
                if (SourceTD1.Rows[0]["DOCNAME" + i].ToString().Trim() == "") break;

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Macros] (Name,ParentID,Level,Comment,Leaf,MacroType,SequenceNumber,IsDefault)  VALUES ('WobSalaryFormula" + i + "'," + "0" + "," + "0" + ",N'" + SourceTD1.Rows[0]["DOCNAME" + i].ToString().Trim().Replace("'", "''") + "'," + 1 + "," + 4 + "," + 0 + "," + 0 + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                if (!ErrorAnalizer()) return false;

                // The same Macro object is reused on every pass; Get loads the macro just
                // inserted, by its name.
                m.Visualisation = OwnerApp.ToUpper();
                if (m.Get("WobSalaryFormula" + i, NewDataBase, ""))
                {
                    // The loaded macro has no code rows yet, so one row is added, and row 0
                    // receives the single command line.
                    m.MacroCode.Rows.Add(m.MacroCode.NewRow());
                
                    m.MacroCode.Rows[0]["Command line"] = "Interface.MessageBox( \"ყურადღება!\", \"ხელფასის ფორმულები არ გადმოდის ვერსიიდან [ორის ბუღალტერია 5].\\n\\nამ უწყისისთვის ააწყვეთ მაკროსი თავიდან.\", \"Button1\", \"\", \"JaldaDor\", ActiveDatabase , \"OK\", \"Asterisk\")";
                    m.Update("", false);
                }

                //Documents Relations (Name-ID)
                DocName[i - 1] = MyORIS_Tools.GetValue("SELECT MAX(OA_MacrosID) FROM [OA_Macros]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            }

            //Insert process starting...
            SalaryResultFields.CaseSensitive = true;
            // Declaration becomes the key, so Rows.Find can look fields up by caption here and in
            // H2SMapping; CaseSensitive makes those lookups exact.
            SalaryResultFields.PrimaryKey = new DataColumn[] { SalaryResultFields.Columns["Declaration"] };
            // Iter2 is the first letter of a generated name and Iter1 + 65 the second (65 is 'A'),
            // so names run W5_AA, W5_AB … W5_AZ.
            int Iter1 = 0;
            char Iter2 = 'A';
            List<string> MatchStrings = new List<string>() {"დარიცხული"
                                                            ,"ბიულეტენი"
                                                            ,"შვებულება"
                                                            ,"სულ დარიცხული"
                                                            ,"დასაქმებულ. საპენსიო"
                                                            , "დამსაქმებლ. საპენსიო"
                                                            , "სულ დარიცხ.დასაბეგრი"
                                                            , "დარიცხ წლ.დასაწყ-დან"
                                                            , "საშემოსავლო"
                                                            , "ჯამური დაკავება"
                                                            , "ხელზე"};

            int TotalRows = SourceTD2.Rows.Count * 23;

            // An empty copy of the schema, including the Declaration key, that collects new fields
            // so a caption repeated within this import is queued only once.
            DataTable SFields = SalaryResultFields.Clone();
            foreach (DataRow RowSourceHead in SourceTD2.Rows)
            {
                for (z = 1; z < 23; z++)
                {
                    // Progress refreshes for every caption slot, not once per 1% as in the archive
                    // import.
                    MyDORVOTRO_Interface.SetStatusBarLabel("ARC_HED -> OA_SalaryResultFields. " + MyDORVOTRO_Interface.TextualProgress(TotalRows, counter, 20, ".", "|") + " " + TotalRows + "/" + counter);
                    counter++;

                    // The fixed captions match the ones in GetHeaderLetter and map to existing
                    // lettered columns, so they get no generated column.
                    if (!MatchStrings.Contains(CompressSpaces(RowSourceHead["H" + z].ToString())))
                    {
                        if (SalaryResultFields.Rows.Find(CompressSpaces(RowSourceHead["H" + z].ToString())) == null)
                        {
                            if (RowSourceHead["H" + z].ToString() != "")
                            {
                                if (SFields.Rows.Find(CompressSpaces(RowSourceHead["H" + z].ToString())) == null)
                                {
                                    DataRow Field = SFields.NewRow();

                                    Field["Name"] = "W5_" + Iter2.ToString() + (char)(Iter1 + 65);
                                    Field["Declaration"] = CompressSpaces(RowSourceHead["H" + z].ToString());
                                    Field["EnablePrint"] = "False";

                                    SFields.Rows.Add(Field);
                                    // Each new field gets a nullable numeric(38,8) column in
                                    // OA_SalaryResults before its view field is registered.
                                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_SalaryResults] ADD [" + Field["Name"].ToString() + "] [numeric] (38,8) NULL", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                                    if (!ErrorAnalizer()) return false;

                                    //ViewOA_SalaryResults - ViewFields
                                    if (!AddViewFields(Field["Name"].ToString())) return false;

                                    // Trace: after W5_AZ, Iter1 is 25, so Iter2 moves from A to B
                                    // and Iter1 becomes -1; the increment then makes it 0, and the
                                    // next name is W5_BA.
                                    if (Iter1 > 24)
                                    {
                                        Iter2 = Convert.ToChar(char.ToUpper(Iter2) + 1);
                                        Iter1 = -1;
                                    }

                                    Iter1++;
                                }
                            }
                        }
                    }
                }
            }

            // Columns are read by position 1, 2 and 3, so the column order of the
            // SalaryResultFields schema decides which values go into Name, Declaration and
            // EnablePrint.
            foreach (DataRow RowSource in SFields.Rows)
            {
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint)  VALUES (N'" + EscapeSql(RowSource[1]) + "',N'" + EscapeSql(RowSource[2]) + "',N'" + EscapeSql(RowSource[3]) + "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                if (!ErrorAnalizer()) return false;
            }

            //SalaryResultFields => Table
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SalaryResultFields]", SalaryResultFields, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            return true;
        }

        /// <summary>
        /// Registers a column as a field of the ViewOA_SalaryResults view and returns true early if
        /// a view field with that Field already exists. Otherwise it inserts an OA_ViewFields row
        /// with ID and SequenceNumber each set to MAX + 1, rebuilds the view SQL from all fields of
        /// that view in sequence order, and stores the SQL in OA_Views. On non-compact databases it
        /// also drops and recreates the real view. It returns false only when the insert reports
        /// failure.
        /// </summary>
        private bool AddViewFields(string FieldName)
        {
            if (MyORIS_Tools.GetValue("SELECT [Field] FROM [OA_ViewFields] WHERE Field = '" + FieldName.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout) != "") return true;

            //Data Preparing Process
            string OA_ViewsID = "",
                   NewFieldID = "",
                   NewSequenceNumber = "",
                   ViewS = "";

            //OA_ViewsID
            OA_ViewsID = MyORIS_Tools.GetValue("SELECT [OA_ViewsID] FROM [OA_Views] WHERE ViewName = 'ViewOA_SalaryResults'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            //=============================================
            
            //NewFieldID
            NewFieldID = MyORIS_Tools.GetValue("SELECT MAX(ID) FROM [OA_ViewFields]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            // For example, if MAX(ID) is 57, the new field gets ID 58.
            int IntNewFieldID = MyORIS_Tools.GetIntValue(NewFieldID) + 1;
            NewFieldID = IntNewFieldID.ToString();
            //=============================================

            //NewSequenceNumber
            NewSequenceNumber = MyORIS_Tools.GetValue("SELECT MAX(SequenceNumber) FROM [OA_ViewFields]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            // The maximum is taken across every view's fields, so the new field sorts after all of
            // them in the ORDER BY below.
            int IntNewSequenceNumber = MyORIS_Tools.GetIntValue(NewSequenceNumber) + 1;
            NewSequenceNumber = IntNewSequenceNumber.ToString();
            //=============================================

            //Add View Field====================================================
            if (!MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ViewFields] (Description,Field,GUID,ID,IsAutoIncrement,OA_ViewsID,SequenceNumber,ParentID,Level,Hide)  " +
                                                "VALUES (N'" + FieldName.Replace("'", "''") + "',N'" + FieldName.Replace("'", "''") + "','C706FDB3-4C09-4BF5-AC39-F22FBD165C48','" + NewFieldID + "','False','" + OA_ViewsID + "','" + NewSequenceNumber + "',0,0,'False')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, NewDataBase.MakeActionLog))
                return false;
            //=============================================

            //Create View SQL Expression=========================================
            DataTable ViewFieldsTemp = new System.Data.DataTable();
            // Read after the insert, so the new field appears in the rebuilt view SQL.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE OA_ViewsID = '" + OA_ViewsID + "' ORDER BY [SequenceNumber]", ViewFieldsTemp, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            // ConstructSQLForView receives the connection that matches the database edition.
            if (NewDataBase.isDBCompactEdition)
                ViewS = MyORIS_Tools.ConstructSQLForView("OA_SalaryResults", "OA_SalaryResultsID", ViewFieldsTemp, NewDataBase.DBCeConnection);
            else ViewS = MyORIS_Tools.ConstructSQLForView("OA_SalaryResults", "OA_SalaryResultsID", ViewFieldsTemp, NewDataBase.DBConnection);
            
            // Quotes in the view SQL are doubled so it can be stored as a string literal.
            // OA_ViewsID is placed unquoted.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] SET [ViewDeclaration] = '" + ViewS.Replace("'", "''") + "' WHERE OA_ViewsID = " + OA_ViewsID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, NewDataBase.MakeActionLog);

            //Create view process (only client server edition-სკალის გარეშე ფიქსირდება ხშირად პრობლემა)....
            if (!NewDataBase.isDBCompactEdition)
            {
                // The existing view is dropped first because CREATE VIEW fails if the view is
                // already there.
                MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_SalaryResults') DROP VIEW [ViewOA_SalaryResults]", NewDataBase.DBConnection);
                // Newlines are removed from the generated SQL before the view is created.
                MyORIS_Tools.RunSQLCommand("CREATE VIEW [ViewOA_SalaryResults] AS " + ViewS.Replace("\n", ""), NewDataBase.DBConnection);
            }

            return true;
        }

        /// <summary>
        /// Trims, then keeps replacing double spaces with single ones until nothing changes. Trace:
        /// "a    b" becomes "a  b", then "a b", and the next pass leaves it unchanged, so the loop
        /// stops. Only spaces are collapsed.
        /// </summary>
        private string CompressSpaces(string str)
        {
            string TempStr = str.Trim();
            string TempStr1 = str.Trim();

            do
            {
                TempStr = TempStr1;
                TempStr1 = TempStr.Replace("  ", " ");
            }
            while (TempStr != TempStr1);
            return TempStr1;
        }

        /// <summary>
        /// Reads the integer inside the first parentheses of value, such as 25 from "(25)". It
        /// replaces the "3000" or "6000" text in the Declaration of SalaryResultFields row i + 7,
        /// and everything after it, with that number. i picks the template through i - 6, so it
        /// must be 6 or 7. For example, with i = 6 a Declaration "X 3000" becomes "X 25".
        /// </summary>
        private void Check30006000(int i, string value)
        {
            string[] templates = new string[] { "3000", "6000" };

            //3000 + value in parentheses
            int start = value.IndexOf('(') + 1;
            // start points just past the first '(', or is 0 when there is none; end is the first
            // ')' at or after start. The method returns when no ')' is found.
            int end = value.IndexOf(')', start);

            if (start < 0 || end < 0)
                return;

            string extraParameter = value.Substring(start, end - start);
            int objInt;
            if (int.TryParse(extraParameter, out objInt))
            {
                // The Declaration must contain the template; otherwise IndexOf gives -1 and
                // Remove(-1) throws.
                start = SalaryResultFields.Rows[i + 7]["Declaration"].ToString().IndexOf(templates[i - 6]);
                SalaryResultFields.Rows[i + 7]["Declaration"] = SalaryResultFields.Rows[i + 7]["Declaration"].ToString().Remove(start) + objInt.ToString();
            }
        }

        /// <summary>
        /// Writes one set of salary parameters: the document year and month with fixed defaults for
        /// report number, working days and column letters. It then inserts twelve OA_SalaryAccrueds
        /// rows, months 1 to 12 from VALUE1..VALUE12, for each employee pointer N_KDR other than
        /// '0', taking only that employee's first row in the sort order.
        /// </summary>
        private bool Fill_SALARY(DataTable SourceTD1, DataTable SourceTD2)
        {
            int counter = 1;
            List<string> MatchStrings = new List<string>() {"იანვარი",
                                                            "თებერვალი",
                                                            "მარტი",
                                                            "აპრილი",
                                                            "მაისი",
                                                            "ივნისი",
                                                            "ივლისი",
                                                            "აგვისტო",
                                                            "სექტემბერი",
                                                            "ოქტომბერი",
                                                            "ნოემბერი",
                                                            "დეკემბერი"};

            // A YEARDOC of "0" falls back to the current year.
            string year = SourceTD1.Rows[0]["YEARDOC"].ToString() == "0" ? DateTime.Now.Year.ToString() : SourceTD1.Rows[0]["YEARDOC"].ToString();
            string CheckParameters = MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_SalaryParameters]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            // With no parameter rows it inserts one; otherwise the UPDATE has no WHERE and
            // rewrites every row. The month is the position of MONTHDOC in the twelve captions
            // plus one: the first caption gives 1, and an unlisted caption gives -1 + 1 = 0.
            if (MyORIS_Tools.GetIntValue(CheckParameters) == 0)
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryParameters] (Year,Month,ReportNumber,MonthWorkingDays,MonthWorkingDaysColumnInAccruedTable,WorkedDaysColumnInAccruedTable)  VALUES (N'" + EscapeSql(year) + "'," + (MatchStrings.IndexOf(SourceTD1.Rows[0]["MONTHDOC"].ToString()) + 1) + ",'1','22','AA','J')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
            else MyORIS_Tools.RunSQLCommand("UPDATE[OA_SalaryParameters] SET Year=N'" + EscapeSql(year) + "',Month=" + (MatchStrings.IndexOf(SourceTD1.Rows[0]["MONTHDOC"].ToString()) + 1) + ",ReportNumber='1',MonthWorkingDays='22',MonthWorkingDaysColumnInAccruedTable='AA',WorkedDaysColumnInAccruedTable='J'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);

            if (!ErrorAnalizer()) return false;

            counter = 1;
            DataTable _MyORIS_OA_Employee = WOB_DataSet.Tables["KDR"];
            int TotalRows = SourceTD2.Select("N_KDR <> '0'").Length * 13;

            string Process = "";
            foreach (DataRow RowSource1 in SourceTD2.Select("N_KDR <> '0'", "N_KDR ASC, POINTER DESC"))
            {
                // Rows come sorted by N_KDR, so only the first row of each employee passes this
                // check, and POINTER DESC makes that the row with the highest POINTER.
                if (Process != RowSource1["N_KDR"].ToString())
                {
                    Process = RowSource1["N_KDR"].ToString();
                    for (int i = 1; i < 13; i++)
                    {
                        MyDORVOTRO_Interface.SetStatusBarLabel("KDRSAL -> OA_SalaryAccrueds. " + MyDORVOTRO_Interface.TextualProgress(TotalRows, counter, 20, ".", "|") + " " + TotalRows + "/" + counter);
                        counter++;

                        // Matches N_KDR against the POINTER column of the KDR table; the result
                        // does not depend on i, yet the lookup repeats for each month.
                        int x = MyORIS_Tools.FindInDataTable(_MyORIS_OA_Employee, "POINTER", RowSource1["N_KDR"].ToString(), 0, false);
                        if (x != -1)
                        {
                            //OA_EmployeeID
                            string OA_EmployeeID = _MyORIS_OA_Employee.Rows[x]["OA_EmployeeID"].ToString();

                            //Insert Into => OA_SalaryAccrueds
                            string AccruedValues = string.Join(",", RowSource1["VALUE" + i].ToString().Split(',').Select(v => v.Trim() == "NULL" ? "NULL" : "N'" + EscapeSql(v.Trim()) + "'"));
                            // VALUEi is split on commas into the 26 values for columns A..Z.
                            // Trimmed NULL stays bare and the rest are quoted, so "5, NULL"
                            // becomes N'5',NULL. The count must match the 26 listed columns.
                            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccrueds] (OA_EmployeeID,Year,Month,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,V,W,X,Y,Z)  VALUES (N'" + EscapeSql(OA_EmployeeID) + "',N'" + EscapeSql(year) + "'," + i + "," + AccruedValues + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
                            if (!ErrorAnalizer()) return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns 0 for a blank code and reuses the cached ID when the code repeats the previous
        /// call. Otherwise it searches BanksDT by Code. If the bank is absent, it creates one
        /// through MyBanks with an empty name, reloads BanksDT and caches the new ID.
        /// </summary>
        private int GetBANKsID(string BankCode)
        {
            if (BankCode.Trim() == "") return 0;

            // The cache is checked before the table search, so consecutive rows with the same code
            // skip the search.
            if (PrevousBankCode == BankCode) return PrevousBanksID;

            if (BanksDT != null && BanksDT.Rows.Count != 0)
            {
                int x = MyORIS_Tools.FindInDataTable(BanksDT, "Code", BankCode, 0, false);
                if (x != -1)
                {
                    PrevousBankCode = BankCode;
                    PrevousBanksID = MyORIS_Tools.GetIntValue(BanksDT.Rows[x]["OA_BanksID"].ToString());
                    return PrevousBanksID;
                }
            }

            //AddNew Bank
            MyBanks.AddNew(NewDataBase);
            MyBanks.Name = "";
            MyBanks.Code = BankCode;
            MyBanks.Update();

            // Reloading BanksDT lets later calls find the new bank instead of creating it again.
            MyBanks.ListFillData(NewDataBase, ref BanksDT, 0);

            PrevousBankCode = BankCode;
            PrevousBanksID = MyBanks.ID;
            return MyBanks.ID;
        }

        /// <summary>
        /// For each organization row, inserts every non-empty TO_PHONE1_2..TO_PHONE5_2 value. The
        /// row's 1-based position is used as its OA_DebitorCreditorID, so row 0 is written with ID
        /// 1. The status bar updates on every row.
        /// </summary>
        private bool Fill_ORGANIZATION_PHONES(DataTable SourceTD)
        {
            int TotalRows = SourceTD.Rows.Count;
            for (int i = 0; i < SourceTD.Rows.Count; i++)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("TOO -> OA_DebitorCreditorPhones. " + MyDORVOTRO_Interface.TextualProgress(TotalRows, i + 1, 20, ".", "|") + " " + TotalRows + "/" + (i + 1));
                
                int j = i + 1;

                //Main........
                if (SourceTD.Rows[i]["TO_PHONE1_2"].ToString() != "")
                {
                    // The return value of AddOrgPhone is not read; ErrorAnalizer is checked again
                    // here instead.
                    AddOrgPhone(SourceTD.Rows[i]["TO_PHONE1_2"].ToString(), j);
                    if (!ErrorAnalizer()) return false;
                }

                if (SourceTD.Rows[i]["TO_PHONE2_2"].ToString() != "")
                {
                    AddOrgPhone(SourceTD.Rows[i]["TO_PHONE2_2"].ToString(), j);
                    if (!ErrorAnalizer()) return false;
                }

                if (SourceTD.Rows[i]["TO_PHONE3_2"].ToString() != "")
                {
                    AddOrgPhone(SourceTD.Rows[i]["TO_PHONE3_2"].ToString(), j);
                    if (!ErrorAnalizer()) return false;
                }

                if (SourceTD.Rows[i]["TO_PHONE4_2"].ToString() != "")
                {
                    AddOrgPhone(SourceTD.Rows[i]["TO_PHONE4_2"].ToString(), j);
                    if (!ErrorAnalizer()) return false;
                }

                if (SourceTD.Rows[i]["TO_PHONE5_2"].ToString() != "")
                {
                    AddOrgPhone(SourceTD.Rows[i]["TO_PHONE5_2"].ToString(), j);
                    if (!ErrorAnalizer()) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts one phone, doubling quotes in the number, and returns the ErrorAnalizer result
        /// for that insert.
        /// </summary>
        private bool AddOrgPhone(string PhoneNumber, int OA_DebitorCreditorID)
        {
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditorPhones] (Phone,OA_DebitorCreditorID)  VALUES ('" + PhoneNumber.Replace("'", "''") + "'," + OA_DebitorCreditorID.ToString() + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);
            if (!ErrorAnalizer()) return false;

            return true;
        }

        /// <summary>
        /// For each account row, resolves the organization from ToPoint and the bank from
        /// BankPoint, and inserts the account. Either ID is written as NULL when the lookup gives
        /// 0.
        /// </summary>
        private bool Fill_ORGANIZATION_BANKE(DataTable SourceTD)
        {
            int counter = 1;
            long divider = SourceTD.Rows.Count / 100;
            int TotalRows = SourceTD.Rows.Count;
            foreach (DataRow RowSource in SourceTD.Rows)
            {
                if (divider != 0 && counter % divider == 0) MyDORVOTRO_Interface.SetStatusBarLabel("TOOACC -> OA_DebitorCreditorBankAccounts. " + MyDORVOTRO_Interface.TextualProgress(TotalRows, counter, 20, ".", "|") + " " + TotalRows + "/" + counter);
                counter++;

                int OA_DebitorCreditorID = GetOrgID(RowSource["ToPoint"].ToString());
                int OA_BanksID = GetBNKID(RowSource["BankPoint"].ToString());
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditorBankAccounts] (Account,OA_DebitorCreditorID,OA_BanksID)  VALUES ('" + RowSource["TO_COUNT"].ToString().Replace("'", "''") + "'," + (OA_DebitorCreditorID == 0 ? "NULL" : OA_DebitorCreditorID.ToString()) + "," + (OA_BanksID == 0 ? "NULL" : OA_BanksID.ToString()) + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false);

                if (!ErrorAnalizer()) return false;
            }

            return true;
        }

        /// <summary>
        /// Gives the position of the TOO row with this POINTER plus one, the same 1-based
        /// convention as the phone import. No match gives -1 + 1 = 0, which the caller writes as
        /// NULL.
        /// </summary>
        private int GetOrgID(string ToPoint)
        {
            //OA_DebitorCreditorID
            return MyORIS_Tools.FindInDataTable(WOB_DataSet.Tables["TOO"], "POINTER", ToPoint, 0, false) + 1;
        }

        /// <summary>
        /// Finds the BANK row by POINTER and looks up OA_Banks by its TO_CODE, or by POINT when
        /// TO_CODE is empty. It returns 0 when no BANK row matches. Unlike GetBANKsID, it never
        /// creates a bank.
        /// </summary>
        private int GetBNKID(string BankPoint)
        {
            //BANK_ID
            int x = MyORIS_Tools.FindInDataTable(WOB_DataSet.Tables["BANK"], "POINTER", BankPoint, 0, false);

            if (x == -1)
                return 0;
            else
            {
                string Code = "";
                if (WOB_DataSet.Tables["BANK"].Rows[x]["TO_CODE"].ToString() == "") Code = WOB_DataSet.Tables["BANK"].Rows[x]["POINT"].ToString();
                else Code = WOB_DataSet.Tables["BANK"].Rows[x]["TO_CODE"].ToString();

                return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_BanksID FROM [OA_Banks] WHERE Code = '" + Code.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout));
            }
        }
    }
}
