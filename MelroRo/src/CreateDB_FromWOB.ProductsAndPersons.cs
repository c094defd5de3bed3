/*
 * Copies rows from in-memory source tables into a new database by building SQL text, covering
 * manufacturing designs, their material lines, employee departments and persons with their
 * employee records. Fill_PRODUCTS loads the shared DBMAccounts table keyed by Account, and
 * Fill_MATERIALS reuses it without reloading, so Fill_PRODUCTS must run first. Fill_MATERIALS also
 * expects SourceTD2 to carry the OA_ManufacturingDesignID values that Fill_PRODUCTS writes back
 * into its source rows. Departments inserted by Fill_EMPLOYEE_DEPARTMENT are later found by name
 * in Fill_PERSON. New keys are read back with SELECT MAX after each insert, and each method
 * returns false at the first ErrorAnalizer failure, leaving rows already inserted in place.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using OA_BusinessObject;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        //PRODUCTS
        private Boolean Fill_PRODUCTS(DataTable SourceTD)
        {
            // CurrRec starts at 1 so the label shows the position of the row being handled; here
            // the label is updated on every row, while the department and person methods update it
            // only every hundredth of the table.
            Int32 CurrRec = 1;
            Int32 AllRecs = SourceTD.Rows.Count;

            // The added column receives the generated design key for each source row, so later
            // steps can map a source row to its new record; it is added only when missing, because
            // adding an existing column name throws.
            if (!SourceTD.Columns.Contains("OA_ManufacturingDesignID"))
                SourceTD.Columns.Add("OA_ManufacturingDesignID", Type.GetType("System.Int32"));

            // The result goes into the shared DBMAccounts field, which Fill_MATERIALS also looks
            // accounts up in.
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account], [OA_ItemsID] FROM [OA_Accounts]",
                this.DBMAccounts, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                this.NewDataBase.CommandTimeout, null, null);

            if (!ErrorAnalizer())
                return false;

            // CaseSensitive is set before the key so that Find treats "A1" and "a1" as different
            // accounts; setting PrimaryKey throws if Account values repeat or are null.
            this.DBMAccounts.CaseSensitive = true;
            this.DBMAccounts.PrimaryKey = new DataColumn[] { this.DBMAccounts.Columns["Account"] };

            // Local table that maps an item key to its stock unit key; it lives only for this
            // call.
            DataTable DBItemsTD = new DataTable();
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StockUnitsID], [OA_ItemsID] FROM [OA_Items]",
                DBItemsTD, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                this.NewDataBase.CommandTimeout, null, null);

            if (!ErrorAnalizer())
                return false;

            DBItemsTD.CaseSensitive = true;
            // Keyed on OA_ItemsID so Find can locate the stock unit of an account's item in one
            // lookup.
            DBItemsTD.PrimaryKey = new DataColumn[] { DBItemsTD.Columns["OA_ItemsID"] };

            // These two values are declared outside the loop and are reset for each row, so a row
            // whose Account or item is not found gets NULL for the item and stock unit.
            String _OA_ItemsID = "";
            String _OA_StockUnitsID = "";

            foreach (DataRow REC in SourceTD.Rows)
            {
                this.MyDORVOTRO_Interface.SetStatusBarLabel("DBMProducts -> OA_ManufacturingDesign. " +
                    MyDORVOTRO_Interface.TextualProgress(AllRecs, CurrRec, 20, ".", "|") +
                    " " + AllRecs + "/" + CurrRec.ToString());
                CurrRec++;

                // An Account that is not in DBMAccounts gives null here, and the row is still
                // inserted, with NULL item and stock unit.
                DataRow DBMAccountsRow = this.DBMAccounts.Rows.Find(REC["Account"]);
                _OA_ItemsID = "";
                _OA_StockUnitsID = "";

                if (DBMAccountsRow != null)
                {
                    _OA_ItemsID = DBMAccountsRow["OA_ItemsID"].ToString();
                    // GetIntValue turns the text form of the item key back into a number, so the
                    // value matches the numeric key column for Find.
                    DataRow DBItemsRow = DBItemsTD.Rows.Find(this.MyORIS_Tools.GetIntValue(_OA_ItemsID));
                    if (DBItemsRow != null)
                        _OA_StockUnitsID = DBItemsRow["OA_StockUnitsID"].ToString();
                }

                // Quantity is always 1; an empty item or stock unit becomes the SQL literal NULL,
                // and single quotes in Comment are doubled so the text stays inside its string
                // literal.
                this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ManufacturingDesign] (OA_ItemsID,Quantity,OA_StockUnitsID,Comment)" +
                    " VALUES (" + (_OA_ItemsID == "" ? "NULL" : _OA_ItemsID.ToString()) +
                    ",1" + "," + (_OA_StockUnitsID == "" ? "NULL" : _OA_StockUnitsID.ToString()) +
                    ",'" + REC["Comment"].ToString().Replace("'", "''") + "')",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                if (!ErrorAnalizer())
                    return false;

                // Reading MAX right after the insert yields the new row's key only while keys grow
                // and nothing else writes to the table between the two calls.
                String _OA_ManufacturingDesignID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_ManufacturingDesignID) FROM [OA_ManufacturingDesign]",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, null, null);

                // The text key is stored in the Int32 column added above; the DataRow converts it
                // on assignment.
                REC["OA_ManufacturingDesignID"] = _OA_ManufacturingDesignID;
            }

            return true;
        }

        //MATERIALS
        private Boolean Fill_MATERIALS(DataTable SourceTD, DataTable SourceTD1, DataTable SourceTD2, DataTable SourceTD3)
        {
            // SourceTD holds the material lines, SourceTD1 maps a Material pointer to an Account,
            // SourceTD2 maps a Product pointer to its design key, and SourceTD3 maps a Unit
            // pointer to a unit name.
            Int32 CurrRec = 1;
            Int32 AllRecs = SourceTD.Rows.Count;

            // The account row and item key are reset for each line, so a material pointer with
            // no match leaves the item NULL.
            DataRow DBMAccountsRow = null;
            String _OA_ItemsID = "";
            Int32 _SequenceNumber = 1;

            foreach (DataRow REC in SourceTD.Rows)
            {
                this.MyDORVOTRO_Interface.SetStatusBarLabel("DBMDesign -> OA_ManufacturingDesignBOM. " +
                    MyDORVOTRO_Interface.TextualProgress(AllRecs, CurrRec, 20, ".", "|") +
                    " " + AllRecs + "/" + CurrRec.ToString());
                CurrRec++;

                // The design key starts as the literal text NULL and stays so when the Product
                // pointer has no match in SourceTD2.
                String _OA_ManufacturingDesignID = "NULL";
                String _OA_StockUnitsID = "";
                String _Unit = "";
                DBMAccountsRow = null;
                _OA_ItemsID = "";

                // A line missing either pointer is skipped before anything is written, so it uses
                // no sequence number.
                if (REC["Material"].ToString() == "" || REC["Product"].ToString() == "")
                    continue;

                // The Select filter runs once to test for a match and again to read it; with
                // several matching pointers only the first row is used.
                if (SourceTD1.Select("POINTER = '" + REC["Material"].ToString() + "'").Length > 0)
                {
                    DBMAccountsRow = this.DBMAccounts.Rows.Find(SourceTD1.Select("POINTER = '" + REC["Material"].ToString() + "'")[0]["Account"]);
                }
                if (SourceTD2.Select("POINTER = '" + REC["Product"].ToString() + "'").Length > 0)
                {
                    // A product row whose design key is DBNull gives an empty string here, which
                    // the insert below turns into NULL.
                    _OA_ManufacturingDesignID = SourceTD2.Select("POINTER = '" + REC["Product"].ToString() + "'")[0]["OA_ManufacturingDesignID"].ToString();
                }

                if (DBMAccountsRow != null)
                {
                    _OA_ItemsID = DBMAccountsRow["OA_ItemsID"].ToString();
                }

                // Only a non-blank Unit pointer leads to a stock unit; if the pointer has no match
                // in SourceTD3, _Unit stays empty and the lookup and insert below run with the
                // empty name.
                if (REC["Unit"].ToString().Trim() != "")
                {
                    if(SourceTD3.Select("POINTER = '" + REC["Unit"].ToString() + "'").Length > 0)
                    {
                        _Unit = SourceTD3.Select("POINTER = '" + REC["Unit"].ToString() + "'")[0]["Unit"].ToString();
                    }
                    // An empty result from GetValue is treated as "no such unit", which leads to
                    // creating one.
                    _OA_StockUnitsID = this.MyORIS_Tools.GetValue("SELECT [OA_StockUnitsID] FROM [OA_StockUnits] WHERE Unit = N'" + _Unit.Replace("'", "''") + "'",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, null, null);
                    if (_OA_StockUnitsID == "")
                    {
                        this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_StockUnits] (Unit)" +
                        " VALUES (N'" + _Unit.Trim().Replace("'", "''") + "')",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                        if (!ErrorAnalizer())
                            return false;

                        // The key of the unit just inserted is taken as the highest key in the
                        // table.
                        _OA_StockUnitsID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_StockUnitsID) FROM [OA_StockUnits]",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, null, null);
                    }
                }

                // Quantity passes through SqlNumberLiteral so it is written as a number in
                // invariant format whenever it parses.
                this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ManufacturingDesignBOM] " +
                    "(OA_ManufacturingDesignID,OA_ItemsID,OA_StockUnitsID,SequenceNumber,Quantity)" +
                    " VALUES (" + (_OA_ManufacturingDesignID == "" ? "NULL" : _OA_ManufacturingDesignID) +
                    "," + (_OA_ItemsID == "" ? "NULL" : _OA_ItemsID.ToString()) +
                    "," + (_OA_StockUnitsID == "" ? "NULL" : _OA_StockUnitsID.ToString()) +
                    "," + _SequenceNumber + "," + SqlNumberLiteral(REC["Quantity"]) + ")",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                if (!ErrorAnalizer())
                    return false;

                // Increased only after a successful insert, so failed or skipped lines never leave
                // a gap.
                _SequenceNumber++;
            }

            return true;
        }

        /// <summary>
        /// Parses the value in the current culture and writes it back with invariant formatting, so
        /// SQL always sees a dot as the decimal separator. For example, under a culture that uses a
        /// decimal comma, "2,5" becomes 2.5. Text that does not parse is returned as a quoted
        /// literal with its quotes doubled: "abc" becomes 'abc', and DBNull, whose text is empty,
        /// becomes ''.
        /// </summary>
        private static String SqlNumberLiteral(Object value)
        {
            String text = value.ToString().Trim();
            Decimal number;
            if (Decimal.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "'" + text.Replace("'", "''") + "'";
        }

        //EMPLOYEE_DEPARTMENT
        private Boolean Fill_EMPLOYEE_DEPARTMENT(DataTable SourceTD)
        {
            Int32 CurrRec = 1;
            // One update per hundredth of the rows: 250 rows give 2, so the label changes on every
            // second row. With fewer than 100 rows this is 0, and the guard below both skips all
            // updates and avoids a modulo by zero.
            Int64 LocalCyclesForInfo = SourceTD.Rows.Count / 100;
            Int32 AllRecs = SourceTD.Rows.Count;

            foreach (DataRow REC in SourceTD.Rows)
            {
                if (LocalCyclesForInfo != 0 && CurrRec % LocalCyclesForInfo == 0)
                {
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("SECTIONS -> OA_EmployeeDepartment. " +
                        MyDORVOTRO_Interface.TextualProgress(AllRecs, CurrRec, 20, ".", "|") +
                        " " + AllRecs + "/" + CurrRec.ToString());
                }
                CurrRec++;

                // The trimmed name is looked up first, so a name repeated in the source, or
                // already present in the database, gives only one department.
                String RES = this.MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + REC["NAME"].ToString().Trim().Replace("'", "''") + "'",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, null, null);

                if (RES != "")
                    continue;

                // Every department is created at the top level, with ParentID 0 and Level 0.
                this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_EmployeeDepartment] (ParentID,Level,Name)" +
                    " VALUES (0,0,N'" + REC["NAME"].ToString().Trim().Replace("'", "''") + "')",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                if (!ErrorAnalizer())
                    return false;
            }

            return true;
        }

        //PERSON
        private Boolean Fill_PERSON(DataTable SourceTD)
        {
            // Same progress scheme as the department method, with one label update per hundredth
            // of the rows.
            Int32 CurrRec = 1;
            Int64 LocalCyclesForInfo = SourceTD.Rows.Count / 100;

            // These columns receive the new person and employee keys for each source row; each is
            // added only if missing.
            if (!SourceTD.Columns.Contains("OA_DebitorCreditorID"))
                SourceTD.Columns.Add("OA_DebitorCreditorID", Type.GetType("System.Int32"));
            if (!SourceTD.Columns.Contains("OA_EmployeeID"))
                SourceTD.Columns.Add("OA_EmployeeID", Type.GetType("System.Int32"));

            // City and bank lists are reloaded into the shared tables, and the Prevous* fields are
            // reset right after each reload, so no value from an earlier run carries over.
            this.MyCity.ListFillData(this.NewDataBase, ref this.CityDT, 0, "", "", 0);
            this.PrevousCity = "";
            this.PrevousCityID = 0;
            this.MyBanks.ListFillData(this.NewDataBase, ref this.BanksDT, 0, "", "", 0);
            this.PrevousBankCode = "";
            this.PrevousBanksID = 0;
            // Local counter that starts at the current highest person key. Each new person
            // increments it and uses it as the foreign key for its bank, phone, identifier and
            // employee rows. For example, with MAX 40, the first new person's child rows point to
            // 41, which assumes the new row really received 41.
            Int32 _DebitorCreditoreIDInt = this.MyORIS_Tools.GetIntValue(
                this.MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorID) FROM [OA_DebitorCreditor]",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, null, null));

            Int32 AllRecs = SourceTD.Rows.Count;

            foreach (DataRow REC in SourceTD.Rows)
            {
                if (LocalCyclesForInfo != 0 && CurrRec % LocalCyclesForInfo == 0)
                {
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("KDR -> OA_DebitorCreditor,OA_DebitorCreditorBankAccounts,OA_DebitorCreditorPhones,OA_LegalIdentifiers. " +
                        MyDORVOTRO_Interface.TextualProgress(AllRecs, CurrRec, 20, ".", "|") +
                        " " + AllRecs + "/" + CurrRec.ToString());
                }
                CurrRec++;

                // The SECT text picks the department by name; an empty or "0" result becomes the
                // SQL literal NULL.
                String _Section = REC["SECT"].ToString().Trim();
                String _OA_EmployeeDepartmentID = this.MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + _Section.Replace("'", "''") + "'",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, null, null);
                if (_OA_EmployeeDepartmentID == "" || _OA_EmployeeDepartmentID == "0")
                    _OA_EmployeeDepartmentID = "NULL";

                String _OA_EmployeePositionTitleID = "";
                // On the server, ISNULL lets a title whose department is NULL match a department
                // value of 0; the Compact query compares directly, and in SQL a NULL column never
                // equals a number, so such titles are not found there.
                if(!NewDataBase.isDBCompactEdition)
                    _OA_EmployeePositionTitleID = this.MyORIS_Tools.GetValue("SELECT OA_EmployeePositionTitleID FROM [OA_EmployeePositionTitle] WHERE Name = N'" + REC["STATUS"].ToString().Trim().Replace("'", "''") + "' AND ISNULL(OA_EmployeeDepartmentID, 0) = " + this.MyORIS_Tools.GetIntValue(_OA_EmployeeDepartmentID),
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, null, null);
                else
                    _OA_EmployeePositionTitleID = this.MyORIS_Tools.GetValue("SELECT OA_EmployeePositionTitleID FROM [OA_EmployeePositionTitle] WHERE Name = N'" + REC["STATUS"].ToString().Trim().Replace("'", "''") + "' AND OA_EmployeeDepartmentID = " + this.MyORIS_Tools.GetIntValue(_OA_EmployeeDepartmentID),
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, null, null);
                if (_OA_EmployeePositionTitleID == "" || _OA_EmployeePositionTitleID == "0")
                    _OA_EmployeePositionTitleID = "NULL";

                // Child keys default to the literal NULL and are replaced only when the matching
                // row is created or found.
                String _OA_DebitorCreditorPhonesID = "NULL";
                String _OA_DebitorCreditorBankAccountsID = "NULL";
                String _OA_LegalIdentifiersID = "NULL";

                String _ValidFrom = "";
                String _Comment = "";

                // The person's Code is the passport number, or POINT when the passport number is
                // blank.
                String _SaistitaarMima = REC["PSP_NUM"].ToString().Trim() == "" ? REC["POINT"].ToString().Trim() : REC["PSP_NUM"].ToString().Trim();

                // The count of rows with this Code decides the path: "0" inserts a new person, any
                // other value updates the existing one.
                String _SaistitaarMimas = this.MyORIS_Tools.GetValue("SELECT COUNT (*) AS RecCount FROM [OA_DebitorCreditor] WHERE Code = '" + _SaistitaarMima.Replace("'", "''") + "'",
                    this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                    this.NewDataBase.CommandTimeout, null, null);

                // An empty date or the zero placeholder "0-00-00 00:00:00" becomes NULL; any other
                // value is passed through as quoted text.
                _ValidFrom = REC["FROM_DATE"].ToString() == "" || REC["FROM_DATE"].ToString() == "0-00-00 00:00:00" ? "NULL" : "'" + REC["FROM_DATE"].ToString().Replace("'", "''") + "'";
                _Comment = REC["Comment"].ToString();
                
                if (_SaistitaarMimas == "0")
                {
                    // A city key of 0 is written as NULL in the insert.
                    Int32 _OA_CityID = GetCityID(REC["TOWN"].ToString());

                    // LOG keeps whether the person insert ran, and it later decides whether the
                    // pair lists are filled. Name is NAME and OWN_NAME joined by a space, and
                    // IsPerson is set to 1.
                    Boolean LOG = this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditor] (Code,ClockNumber,BirthDay,Name,IsPerson,Address,Zip,OA_CityID,Comment)" +
                        " VALUES (N'" + _SaistitaarMima.Replace("'", "''") + "',N'" + REC["WHU_IS"].ToString().Trim().Replace("'", "''") + "'," +
                        (REC["BORN"].ToString() == "" || REC["BORN"].ToString() == "0-00-00 00:00:00" ? "NULL," : "'" + REC["BORN"].ToString().Replace("'", "''") + "',") + "N'" +
                        REC["NAME"].ToString().Replace("'", "''") + " " +
                        REC["OWN_NAME"].ToString().Replace("'", "''") + "',1,N'" +
                        REC["STRIT"].ToString().Replace("'", "''") + "','" +
                        REC["ADR_INDX"].ToString().Replace("'", "''") + "'," +
                        (_OA_CityID == 0 ? "NULL" : _OA_CityID.ToString()) + ",N'" +
                        REC["Comment"].ToString().Replace("'", "''") + "')",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                    if (!ErrorAnalizer())
                        return false;

                    // Quotes in the bank code are doubled before the lookup.
                    Int32 _OA_BanksID = GetBANKsID(REC["BankCode"].ToString().Trim().Replace("'", "''"));

                    // Incremented only after the person insert succeeded, so the counter follows
                    // the key the database is expected to have assigned.
                    _DebitorCreditoreIDInt++;
                    // A bank account row is created when the bank is known or the account text is
                    // non-empty; a row with both missing would carry no data.
                    if (_OA_BanksID != 0 || REC["AccountInBank"].ToString() != "")
                    {
                        this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditorBankAccounts] (OA_DebitorCreditorID,OA_BanksID,Account)" +
                            " VALUES (" + (_DebitorCreditoreIDInt == 0 ? "NULL" : _DebitorCreditoreIDInt.ToString()) +
                            "," + (_OA_BanksID == 0 ? "NULL" : _OA_BanksID.ToString()) +
                            ",'" + REC["AccountInBank"].ToString().Trim().Replace("'", "''") + "')",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                        if (!ErrorAnalizer())
                            return false;

                        _OA_DebitorCreditorBankAccountsID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorBankAccountsID) FROM [OA_DebitorCreditorBankAccounts]",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, null, null);

                        // A MAX of "0" is mapped to NULL so that the employee row does not point
                        // to key 0.
                        _OA_DebitorCreditorBankAccountsID = _OA_DebitorCreditorBankAccountsID == "0" ? "NULL" : _OA_DebitorCreditorBankAccountsID;
                    }
                    else
                    {
                        _OA_DebitorCreditorBankAccountsID = "NULL";
                    }

                    if (REC["PHONE"].ToString() != "")
                    {
                        this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditorPhones] (OA_DebitorCreditorID,Phone)" +
                            " VALUES (" + (_DebitorCreditoreIDInt == 0 ? "NULL" : _DebitorCreditoreIDInt.ToString()) +
                            ",'" + REC["PHONE"].ToString().Trim().Replace("'", "''") + "')",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                        if (!ErrorAnalizer())
                            return false;

                        _OA_DebitorCreditorPhonesID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorPhonesID) FROM [OA_DebitorCreditorPhones]",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, null, null);

                        _OA_DebitorCreditorPhonesID = _OA_DebitorCreditorPhonesID == "0" ? "NULL" : _OA_DebitorCreditorPhonesID;
                    }
                    else
                    {
                        _OA_DebitorCreditorPhonesID = "NULL";
                    }

                    // An identifier row is written when any of number, date or issuer is present.
                    if (_SaistitaarMima != "" ||
                        REC["PSP_YEAR"].ToString() != "" ||
                        REC["PSP_WHU"].ToString() != "")
                    {
                        this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_LegalIdentifiers] (OA_DebitorCreditorID,Number,Date,IssuedBy)" +
                            " VALUES (" + (_DebitorCreditoreIDInt == 0 ? "NULL" : _DebitorCreditoreIDInt.ToString()) +
                            ",'" + _SaistitaarMima.Replace("'", "''") + "'," +
                            (REC["PSP_YEAR"].ToString() == "" || REC["PSP_YEAR"].ToString() == "0-00-00 00:00:00" ? "NULL," : "'" + REC["PSP_YEAR"].ToString().Replace("'", "''") + "',") +
                            "N'" + REC["PSP_WHU"].ToString().Trim().Replace("'", "''") + "')",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                        if (!ErrorAnalizer())
                            return false;

                        _OA_LegalIdentifiersID = this.MyORIS_Tools.GetValue("SELECT MAX(OA_LegalIdentifiersID) FROM [OA_LegalIdentifiers]",
                            this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                            this.NewDataBase.CommandTimeout, null, null);

                        _OA_LegalIdentifiersID = _OA_LegalIdentifiersID == "0" ? "NULL" : _OA_LegalIdentifiersID;
                    }
                    else
                    {
                        _OA_LegalIdentifiersID = "NULL";
                    }

                    // OA_CostCentreID is always written as 1, and the child keys are spliced in as
                    // text that is already a number or NULL.
                    this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Employee] (OA_DebitorCreditorID,OA_EmployeeDepartmentID,OA_EmployeePositionTitleID" +
                        ",OA_DebitorCreditorPhonesID,OA_DebitorCreditorBankAccountsID,OA_LegalIdentifiersID" +
                        ",OA_CostCentreID,ValidFrom,Comment)" +
                        " VALUES (" + (_DebitorCreditoreIDInt == 0 ? "NULL," : _DebitorCreditoreIDInt.ToString() + ",") +
                        _OA_EmployeeDepartmentID + "," + _OA_EmployeePositionTitleID + "," + _OA_DebitorCreditorPhonesID + "," +
                        _OA_DebitorCreditorBankAccountsID + "," + _OA_LegalIdentifiersID + ", 1" +
                        "," + _ValidFrom + ",N'" + _Comment.Replace("'", "''") + "')",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                    if (!ErrorAnalizer())
                        return false;

                    // The source row gets the new person key; the employee key is the table
                    // maximum read right after the employee insert.
                    REC["OA_DebitorCreditorID"] = _DebitorCreditoreIDInt;
                    REC["OA_EmployeeID"] = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT MAX(OA_EmployeeID) FROM [OA_Employee]",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, null, null));

                    // Each entry is "pointer,key". Commas are removed from the pointer so the pair
                    // splits on a single comma, and entries are added only when the person insert
                    // reported success.
                    if(LOG)
                    {
                        this.PersonList.Add(REC["POINT"].ToString().Trim().Replace(",","") + "," + _DebitorCreditoreIDInt.ToString());
                        this.EmployeeList.Add(REC["KADR"].ToString().Trim().Replace(",", "") + "," + _DebitorCreditoreIDInt.ToString());
                    }
                }
                else
                {
                    // Existing person path: the business object is loaded by Code, marked as a
                    // person if it was not, recorded in PersonList and saved.
                    OA_BusinessObject.DebitorCreditor DC = new DebitorCreditor();
                    DC.Get(_SaistitaarMima, NewDataBase, true);
                    if (!DC.IsPerson)
                        DC.IsPerson = true;
                    this.PersonList.Add(REC["POINT"].ToString().Trim() + "," + DC.ID);
                    DC.Update();

                    // The counter is moved to the real maximum so that a later new person
                    // continues from the current highest key, after the update just made.
                    _DebitorCreditoreIDInt = this.MyORIS_Tools.GetIntValue(
                                    this.MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorID) FROM [OA_DebitorCreditor]",
                                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                                        this.NewDataBase.CommandTimeout, null, null));

                    // The existing record is reloaded, and each field below is overwritten only
                    // when the source value is non-blank, so stored data survives empty source
                    // fields.
                    MyPerson.Get(_SaistitaarMima, NewDataBase, true);

                    Int32 _DibsIR = 0;
                    _DibsIR = GetCityID(REC["TOWN"].ToString());

                    if (REC["WHU_IS"].ToString().Trim() != "")
                        MyPerson.ClockNumber = REC["WHU_IS"].ToString().Trim();
                    if (REC["BORN"].ToString().Trim() != "" && REC["BORN"].ToString().Trim() != "0-00-00 00:00:00")
                    {
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read.
                        MyPerson.BirthDay = DateTime.Parse(REC["BORN"].ToString());
                        MyPerson.IsBirthDayNull = false;
                    }
                    if (REC["NAME"].ToString().Trim() != "")
                        MyPerson.Name = REC["NAME"].ToString().Trim() + " " + REC["OWN_NAME"].ToString().Trim();
                    if (REC["STRIT"].ToString().Trim() != "")
                        MyPerson.Address = REC["STRIT"].ToString().Trim();
                    if (REC["ADR_INDX"].ToString().Trim() != "")
                        MyPerson.Zip = REC["ADR_INDX"].ToString().Trim();
                    if (_DibsIR != 0)
                        MyPerson.OA_CityID = _DibsIR;
                    if (REC["Comment"].ToString().Trim() != "")
                        MyPerson.Comment = REC["Comment"].ToString().Trim();

                    // FindInDataTable returns -1 when no row has this account number; a missing
                    // account is added, and an existing one only gets its bank updated when a bank
                    // was found.
                    Int32 _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonBankAccountsView,
                        "Account", REC["AccountInBank"].ToString().Trim(), 0, false);
                    Int32 _OA_BanksID = GetBANKsID(REC["BankCode"].ToString().Trim().Replace("'", "''"));

                    if (_index == -1)
                    {
                        DataRow Visible_DataRow = MyPerson.PersonBankAccountsView.NewRow();
                        if (_OA_BanksID == 0)
                            Visible_DataRow["OA_BanksID"] = DBNull.Value;
                        else
                            Visible_DataRow["OA_BanksID"] = _OA_BanksID;
                        Visible_DataRow["Account"] = REC["AccountInBank"].ToString().Trim();
                        MyPerson.PersonBankAccountsView.Rows.Add(Visible_DataRow);
                    }
                    else if (_OA_BanksID != 0)
                    {
                        MyPerson.PersonBankAccountsView.Rows[_index]["OA_BanksID"] = _OA_BanksID;
                    }


                    // A phone not present in the view is added as a new row; an existing match is
                    // rewritten only when PHONE is non-blank.
                    _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonPhonesView,
                        "Phone", REC["PHONE"].ToString().Trim(), 0, false);

                    if (_index == -1)
                    {
                        DataRow Visible_DataRow = MyPerson.PersonPhonesView.NewRow();
                        Visible_DataRow["Phone"] = REC["PHONE"].ToString().Trim();
                        MyPerson.PersonPhonesView.Rows.Add(Visible_DataRow);
                    }
                    else if (REC["PHONE"].ToString().Trim() != "")
                    {
                        MyPerson.PersonPhonesView.Rows[_index]["Phone"] =
                            REC["PHONE"].ToString().Trim();
                    }


                    // The identifier is matched by Number, which is the same value as the Code. A
                    // new row takes the date only when it is real; an existing row keeps each
                    // stored field that the source leaves blank.
                    _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonLegalIdentifiersView,
                        "Number", _SaistitaarMima, 0, false);

                    if (_index == -1)
                    {
                        DataRow Visible_DataRow = MyPerson.PersonLegalIdentifiersView.NewRow();
                        Visible_DataRow["Number"] = _SaistitaarMima;
                        if (REC["PSP_YEAR"].ToString().Trim() != "" && REC["PSP_YEAR"].ToString().Trim() != "0-00-00 00:00:00")
                            Visible_DataRow["Date"] = REC["PSP_YEAR"].ToString().Trim();
                        Visible_DataRow["Issued by"] = REC["PSP_WHU"].ToString().Trim();
                        MyPerson.PersonLegalIdentifiersView.Rows.Add(Visible_DataRow);
                    }
                    else
                    {
                        if (_SaistitaarMima != "")
                            MyPerson.PersonLegalIdentifiersView.Rows[_index]["Number"] =
                                _SaistitaarMima;

                        if (REC["PSP_YEAR"].ToString().Trim() != "" && REC["PSP_YEAR"].ToString().Trim() != "0-00-00 00:00:00")
                            MyPerson.PersonLegalIdentifiersView.Rows[_index]["Date"] =
                                DateTime.Parse(REC["PSP_YEAR"].ToString());

                        if (REC["PSP_WHU"].ToString().Trim() != "")
                            MyPerson.PersonLegalIdentifiersView.Rows[_index]["Issued by"]
                                = REC["PSP_WHU"].ToString().Trim();
                    }

                    // Update saves the person and the rows added or changed in its views.
                    MyPerson.Update();

                    // The counter is refreshed again after the save, for the same reason as above.
                    _DebitorCreditoreIDInt = this.MyORIS_Tools.GetIntValue(
                                    this.MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorID) FROM [OA_DebitorCreditor]",
                                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                                        this.NewDataBase.CommandTimeout, null, null));

                    // Reloading gives the view rows their database keys, including those of rows
                    // added just before the save, which the lookups below read.
                    MyPerson.Get(_SaistitaarMima, NewDataBase, true);

                    _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonBankAccountsView, "Account",
                        REC["AccountInBank"].ToString().Trim(), 0, false);

                    // Without a match the bank account key stays NULL in the employee row.
                    if (_index > -1)
                    {
                        _OA_DebitorCreditorBankAccountsID = MyPerson.PersonBankAccountsView.Rows[_index]["OA_DebitorCreditorBankAccountsID"].ToString();
                    }


                    _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonPhonesView, "Phone",
                        REC["PHONE"].ToString().Trim(), 0, false);

                    if (_index > -1)
                    {
                        _OA_DebitorCreditorPhonesID = MyPerson.PersonPhonesView.Rows[_index]["OA_DebitorCreditorPhonesID"].ToString();
                    }


                    _index = this.MyORIS_Tools.FindInDataTable(MyPerson.PersonLegalIdentifiersView, "Number",
                        _SaistitaarMima, 0, false);

                    if (_index > -1)
                    {
                        _OA_LegalIdentifiersID = MyPerson.PersonLegalIdentifiersView.Rows[_index]["OA_LegalIdentifiersID"].ToString();
                    }

                    // The employee row points to the existing person's ID rather than to the
                    // counter.
                    this.MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Employee] (OA_DebitorCreditorID,OA_EmployeeDepartmentID,OA_EmployeePositionTitleID"+
                        ",OA_DebitorCreditorPhonesID,OA_DebitorCreditorBankAccountsID,OA_LegalIdentifiersID"+
                        ",OA_CostCentreID,ValidFrom,Comment)"+
                        " VALUES (" + MyPerson.ID + "," + _OA_EmployeeDepartmentID + "," + _OA_EmployeePositionTitleID + "," + _OA_DebitorCreditorPhonesID + "," +
                        _OA_DebitorCreditorBankAccountsID + "," + _OA_LegalIdentifiersID + ", 1,"+
                        _ValidFrom + ",N'" + _Comment.Replace("'", "''") + "')",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, false, null, null, 0, "", "", 0, false);

                    if (!ErrorAnalizer())
                        return false;

                    REC["OA_DebitorCreditorID"] = MyPerson.ID;
                    // Int32.Parse throws if the MAX query returns empty text, whereas the
                    // new-person path goes through GetIntValue.
                    REC["OA_EmployeeID"] = Int32.Parse(this.MyORIS_Tools.GetValue("SELECT MAX(OA_EmployeeID) FROM [OA_Employee]",
                        this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                        this.NewDataBase.CommandTimeout, null, null));
                }
            }

            // Counts every employee in the table, not only those added in this call, and records
            // it next to the number of source rows.
            Int32 EmployeeNumber = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Employee]",
                this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection,
                this.NewDataBase.CommandTimeout, null, null));
            this.Stats.Add("Employees," + SourceTD.Rows.Count + "," + EmployeeNumber);
            return true;
        }
    }
}
