/*
 * Fills a new accounting database from the tables of a source data set. It writes start-balance
 * transactions and entries, managerial entries grouped by supplier, the chart of accounts with
 * parent links and leaf flags, owner bank accounts, and employee departments with position titles.
 * Each Fill_ method walks a source DataTable, updates a status-bar progress label, resolves
 * foreign keys by querying the target database through MyORIS_Tools, and inserts rows as SQL text.
 * After each write it calls ErrorAnalizer and returns false at the first failure.
 * Fill_STARTBALANCES and Fill_MANAGERIALENTRIES read the start-balance transaction that
 * Fill_OPERATIONALPERIOD inserts, and Fill_ACCOUNTS reads the OA_OwnerBankAccounts column that
 * Fill_BANKS adds and fills on its source table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;
using System.Xml.XPath;
using System.Net.Mail;
using System.IO.Ports;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        //------------------------------------------------------
        // Состояния счетов 
        // {1-активный, 2-пассивный, 3-активно-пассивный, 
        //  4-Контрактов, 5-Забалансового учета}
        //------------------------------------------------------

        //---------------  Fill Start balances  ------------------------------
        private bool Fill_STARTBALANCES(DataTable SourceTD)
        {
            // RowNumber counts processed rows from 1 and only drives the progress label.
            int RowNumber = 1;
            // roof is one percent of the row count, so the label refreshes every roof-th row: with
            // 250 rows roof is 2. Below 100 rows roof is 0, and the guard in the loop skips every
            // refresh rather than taking a modulo by zero.
            long roof = (long)SourceTD.Rows.Count / 100;

            // Operational period table
            DataTable TransactionDT = new DataTable();
            // Only the first start-balance transaction returned is used below.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_TransactionsID, TransactionDate FROM [OA_Transactions] WHERE  IsStartBalance = 'true'", TransactionDT, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;
            // Precondition: a transaction with IsStartBalance true must already exist, because
            // Rows[0] needs at least one row.
            int TransactionsID = MyORIS_Tools.GetIntValue(TransactionDT.Rows[0]["OA_TransactionsID"].ToString());
            // If the start-balance transaction is dated on day D, StartDate becomes D minus one
            // day and is later handed to StartBalances.
            DateTime StartDate = MyORIS_Tools.GetDateTimeValue((DateTime)TransactionDT.Rows[0]["TransactionDate"], true).AddDays(-1);
            // EndDate is day D again, the only DateRel value whose rows are turned into entries.
            DateTime EndDate = StartDate.AddDays(1);

            // Process each row of source table
            int Num = MultiCurrency ? SourceTD.Select("MON_TYPE <> ''").Length : SourceTD.Select("MON_TYPE = ''").Length;
            // In multi-currency mode only rows that carry a currency code are taken; otherwise
            // only rows with an empty MON_TYPE.
            foreach (DataRow SourceRow in MultiCurrency ? SourceTD.Select("MON_TYPE <> ''") : SourceTD.Select("MON_TYPE = ''"))
            {
                if (roof != 0 && RowNumber % roof == 0) MyDORVOTRO_Interface.SetStatusBarLabel("ACC_YEAR -> OA_Transactions. OA_Entries " + MyDORVOTRO_Interface.TextualProgress(Num, RowNumber, 20, ".", "|") + " " + Num + "/" + RowNumber.ToString());
                RowNumber++;

                // Если вводное сальдо на бухгалтерских счетах не на последний день предудущего периода, то оно далее не анализируется 
                if (EndDate.CompareTo(DateTime.Parse(SourceRow["DateRel"].ToString())) != 0) continue;
                // Each lookup passes through GetIntValue, and a result of 0 is written as NULL in
                // the insert below.
                int Account = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + SourceRow["COUNT"].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
                int CCID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_CostCentreID FROM [OA_CostCentre] WHERE Name = N'" + SourceRow["PROJECT"].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
                // Without multi-currency every entry is tied to the currency row whose code is
                // GEL.
                int CurrencyID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = N'" + (MultiCurrency ? SourceRow["MON_TYPE"].ToString().Replace("'", "''") : "GEL") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));

                // Amount
                double Amount = MyORIS_Tools.GetDoubleValue(SourceRow["YER_D"].ToString(), 8);
                // Debit YER_D is taken as a positive amount; only when it is zero is credit YER_K
                // used, negated. Example: YER_D 0 and YER_K 150 give -150. If both are nonzero,
                // the credit is ignored.
                if (Amount == 0) Amount = MyORIS_Tools.GetDoubleValue(SourceRow["YER_K"].ToString(), 8) * (-1);
                // Equivalent
                double Equivalent = MyORIS_Tools.GetDoubleValue(SourceRow["EkvYER_D"].ToString(), 8);
                // The equivalent follows the same debit-or-negated-credit rule using EkvYER_D and
                // EkvYER_K.
                if (Equivalent == 0) Equivalent = MyORIS_Tools.GetDoubleValue(SourceRow["EkvYER_K"].ToString(), 8) * (-1);
                // In single-currency mode the equivalent is the amount itself, whatever the Ekv
                // columns hold.
                if (!MultiCurrency) Equivalent = Amount;

                // Quantity
                double Quantity = MyORIS_Tools.GetDoubleValue(SourceRow["YER_D_STO"].ToString(), 8);
                // Quantity uses the same rule on YER_D_STO and YER_K_STO, so credited stock is
                // negative.
                if (Quantity == 0) Quantity = MyORIS_Tools.GetDoubleValue(SourceRow["YER_K_STO"].ToString(), 8) * (-1);
                // StockBit is 1 for any nonzero quantity, including a negative one, and is stored
                // as StockRegisterRate.
                int StockBit = (Quantity == 0) ? StockBit = 0 : StockBit = 1;
                // The stock unit comes from the item linked to the account, not from the source
                // row.
                int StockUnitID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_StockUnitsID FROM [OA_Items] WHERE OA_ItemsID IN (SELECT OA_ItemsID FROM [OA_Accounts] WHERE Account = '" + SourceRow["COUNT"].ToString().Replace("'", "''") + "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
                // Quantity is written to both Quantity and Stock, and OA_CostUnitID is fixed at 1.
                MyORIS_Tools.RunSQLCommand(
                      "INSERT INTO [OA_Entries] (OA_TransactionsID,OA_AccountsID,OA_CostCentreID,OA_CurrenciesID,Amount,Equivalent,Quantity,Stock,OA_StockUnitsID,OA_CostUnitID,StockRegisterRate) " +
                      "VALUES (" + (TransactionsID == 0 ? "NULL" : TransactionsID.ToString()) + "," +
                                   (Account == 0 ? "NULL" : Account.ToString()) + "," +
                                   (CCID == 0 ? "NULL" : CCID.ToString()) + "," +
                                   (CurrencyID == 0 ? "NULL" : CurrencyID.ToString()) + ",'" +
                                   MyORIS_Tools.SQLNumber(Amount.ToString()) + "','" +
                                   MyORIS_Tools.SQLNumber(Equivalent.ToString()) + "','" +
                                   MyORIS_Tools.SQLNumber(Quantity.ToString()) + "','" +
                                   MyORIS_Tools.SQLNumber(Quantity.ToString()) + "'," +
                                   (StockUnitID == 0 ? "NULL" : StockUnitID.ToString()) + ",1,'" + StockBit + "')",
                                   NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                // Any failed insert ends the method, leaving entries written so far in place.
                if (!ErrorAnalizer()) return false;
            }

            // Вычисление остатков по счету в ТМЗ 
            StartBalances SB = new StartBalances();
            // Runs after every entry row is inserted, so the balance computation sees all of them.
            SB.SetStartDate(StartDate, false, true, NewDataBase);

            // Удалить записи для Системных счетов
            MyORIS_Tools.RunSQLCommand(
                  "DELETE " +
                  "[OA_Entries] " +
                  "WHERE [OA_AccountsID] " +
                  "IN " +
                  "(SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Leaf] = 0 OR [Leaf] IS NULL)",
                  NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);

            // The delete before this check removes entries booked on accounts whose Leaf is 0 or
            // NULL. Those flags are set by SetLeaf in Fill_ACCOUNTS, so accounts must be filled
            // before this method runs. The delete also comes after SetStartDate, so that
            // computation still saw those entries.
            if (!ErrorAnalizer()) return false;
            // Success means every insert, the balance computation call and the delete passed
            // ErrorAnalizer.
            return true;
        } // Fill_STARTBALANCES


        //---------------  Fill operational period  ------------------------------
        private bool Fill_OPERATIONALPERIOD(DataTable SourceTD)
        {
            int RowNumber = 1;
            // Here roof is the full row count, and the label is refreshed on every row.
            int roof = SourceTD.Rows.Count;

            // Each source row becomes one transaction flagged as a start balance.
            foreach (DataRow SourceRow in SourceTD.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("DTD -> OA_Transactions. " + MyDORVOTRO_Interface.TextualProgress(roof, RowNumber, 20, ".", "|") + " " + roof + "/" + RowNumber.ToString());
                RowNumber++;

                // YEAR_DATE goes in as quoted text, so turning it into a date is left to the
                // database.
                MyORIS_Tools.RunSQLCommand(
                "INSERT INTO [OA_Transactions] (TransactionDate,IsStartBalance) " +
                "VALUES ('" +
                SourceRow["YEAR_DATE"].ToString().Trim().Replace("'", "''") + "'," +
                "'True'" +
                ")",
                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                // Stops at the first failed insert; earlier transactions stay in the table.
                if (!ErrorAnalizer()) return false;
            }

            // An empty source table inserts nothing and still returns true.
            return true;
        } // Fill_OPERATIONALPERIOD


        //---------------  Fill managerial records  ------------------------------
        private bool Fill_MANAGERIALENTRIES(DataTable SourceTD)
        {
            int RowNumber = 1;

            // Операционные точки 
            DataTable DT_PPoint = new DataTable();
            // Items are loaded once and matched in memory against each row's PPOINT, avoiding a
            // query per row.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID], [Code] FROM [OA_Items]", DT_PPoint, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            // LastSupplierCode starts empty so the first row opens a transaction, unless its own
            // supplier code is also empty.
            string LastSupplierCode = "";
            // Holds the id of the transaction that the current supplier's rows are attached to.
            string ManEntr_TransactionID = "NULL";

            // OA_Transactions.TransactionDate
            DateTime TransactionDate = DateTime.Parse(MyORIS_Tools.GetValue("SELECT TransactionDate FROM [OA_Transactions] WHERE IsStartBalance = 'TRUE'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));

            // Rows are visited sorted by RS_SUPPLIERCODE, so each supplier's rows are consecutive
            // and share one transaction. Example: codes A, B, A are read as A, A, B and yield two
            // transactions.
            int roof = SourceTD.Rows.Count;
            foreach (DataRow SourceRow in SourceTD.Select("", "RS_SUPPLIERCODE"))
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("SUPPLGOODS -> OA_Transactions,OA_ManagerialEntries. " + MyDORVOTRO_Interface.TextualProgress(roof, RowNumber, 20, ".", "|") + " " + roof + "/" + RowNumber.ToString());
                RowNumber++;

                // New OA_Transactions
                if (LastSupplierCode != SourceRow["RS_SUPPLIERCODE"].ToString())
                {
                    // SupplierID is built as SQL text: either NULL or a quoted id.
                    string SupplierID = "";
                    // The code OWN means no external supplier, so the transaction gets no
                    // supplier.
                    if (SourceRow["RS_SUPPLIERCODE"].ToString().Trim() == "OWN") SupplierID = "NULL";
                    else
                    {
                        // The id is wrapped in quotes before the empty check below.
                        SupplierID = "'" + MyORIS_Tools.GetValue("SELECT OA_DebitorCreditorID FROM [OA_DebitorCreditor] WHERE Code = N'" + SourceRow["RS_SUPPLIERCODE"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null) + "'";
                        // A supplier code not found in OA_DebitorCreditor yields two bare quotes,
                        // which are turned into NULL.
                        if (SupplierID == "''") SupplierID = "NULL";
                    }

                    // Операции подтверждающие ввод бух операций 
                    MyORIS_Tools.RunSQLCommand(
                        "INSERT INTO [OA_Transactions] (TransactionDate,IsStartBalance,SupplierID) " +
                        "VALUES (" + MyORIS_Tools.SQLDateTime(TransactionDate, true) + "," +
                        "'True'," +
                        SupplierID +
                        ")",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                    // A failed transaction insert stops the method before any entry can point at
                    // it.
                    if (!ErrorAnalizer()) return false;

                    // ID создвнной операции подтверждения ввода бух операций
                    ManEntr_TransactionID = MyORIS_Tools.GetValue("SELECT MAX (OA_TransactionsID) FROM [OA_Transactions] ", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                    // Updated only after the transaction is created, so the next row with the same
                    // code reuses it.
                    LastSupplierCode = SourceRow["RS_SUPPLIERCODE"].ToString();
                }

                // Меневая запись
                string OA_AccountsID = MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + SourceRow["ParentAcc"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                // Unit and account lookups return empty text when nothing matches, and the insert
                // writes NULL for that.
                string OA_StockUnitsID = MyORIS_Tools.GetValue("SELECT OA_StockUnitsID FROM [OA_StockUnits] WHERE Unit = N'" + SourceRow["RS_UNIT"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                // Stays NULL when the row's PPOINT matches no item code.
                string OA_ItemsID="NULL";
                // PPOINT is passed through GetIntValue before matching, so a code written as 007
                // matches Code 7.
                if (DT_PPoint.Select("Code = '" + MyORIS_Tools.GetIntValue(SourceRow["PPOINT"].ToString().Trim()).ToString() + "'").Length != 0)
                    OA_ItemsID = "'" + DT_PPoint.Select("Code = '" + MyORIS_Tools.GetIntValue(SourceRow["PPOINT"].ToString().Trim()).ToString() + "'")[0]["OA_ItemsID"].ToString() + "'";

                // Amount, price, excise, quantity and VAT go in as trimmed, quoted text, leaving
                // the number conversion to the database.
                MyORIS_Tools.RunSQLCommand(
                   "INSERT INTO [OA_ManagerialEntries] (OA_TransactionsID,OA_ItemsID,OA_AccountsID,OA_StockUnitsID,Amount,Price,Excise,Quantity,VAT,ItemCode,Unit,Item) " +
                   "VALUES ('" +
                   ManEntr_TransactionID + "'," +
                   OA_ItemsID + "," +
                   (OA_AccountsID == "" ? "NULL" : OA_AccountsID.ToString()) + "," +
                   (OA_StockUnitsID == "" ? "NULL" : OA_StockUnitsID.ToString()) + ",'" +
                   SourceRow["RS_AMOUNT"].ToString().Trim().Replace("'", "''") + "','" +
                   SourceRow["RS_PRICE"].ToString().Trim().Replace("'", "''") + "','" +
                   SourceRow["RS_AXIZ"].ToString().Trim().Replace("'", "''") + "','" +
                   SourceRow["RS_QUANTITY"].ToString().Trim().Replace("'", "''") + "','" +
                   SourceRow["RS_VAT"].ToString().Trim().Replace("'", "''") + "','" +
                   SourceRow["RS_BAR_CODE"].ToString().Trim().Replace("'", "''") + "',N'" +
                   SourceRow["RS_UNIT"].ToString().Trim().Replace("'", "''") + "',N'" +
                   SourceRow["RS_NAME"].ToString().Trim().Replace("'", "''") + "' " +
                   ")",
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                // The first failed entry insert stops the method; the current supplier transaction
                // stays.
                if (!ErrorAnalizer()) return false;
            }

            // Returns true once every row has been written.
            return true;
        } // Fill_MANAGERIALENTRIES


        //---------------  Fill ACCOUNTS  ------------------------------
        private bool Fill_ACCOUNTS(DataTable SourceTD)
        {
            int RowNumber = 1;
            // Progress is refreshed every one percent of rows, and never below 100 rows.
            long roof = (long)SourceTD.Rows.Count / 100;

            // DebitorCreditor 
            DataTable DebCredDT = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID], [Name] FROM [OA_DebitorCreditor]", DebCredDT, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            // Items 
            DataTable ItemsDT = new DataTable();
            // Item codes are used to link commodity accounts to OA_Items.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID], [Code] FROM [OA_Items]", ItemsDT, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            // Data base tables
            DataTable DB = WOB_DataSet.Tables["TOOACC"];

            // After each insert this is set to the row count of OA_Accounts and used as the new
            // account's id for the bank link and the stats line.
            string AccountBalanceID = "";

            int Num = SourceTD.Rows.Count;
            // Rows are processed sorted by COUNT. A parent code such as 10 sorts before its child
            // 10 5, so CalcParentID finds the parent already inserted.
            foreach (DataRow SourceRow in SourceTD.Select("", "COUNT"))
            {
                if (roof != 0 && RowNumber % roof == 0) MyDORVOTRO_Interface.SetStatusBarLabel("ACC_NAME -> OA_Accounts. " + MyDORVOTRO_Interface.TextualProgress(SourceTD.Rows.Count, RowNumber, 20, ".", "|") + " " + Num + "/" + RowNumber.ToString());
                RowNumber++;

                string Type = "";
                bool Nonbalance = false;
                string OA_DebitorCreditor = "NULL";
                string OA_ItemsID = "NULL";
                string Category = "0";
                string Name = "";
                bool OABankAccount = false;
                // Only the exact text 0 means open; any other value, blank included, marks the
                // account closed.
                bool AccClosed = SourceRow["AccClosed"].ToString().Trim() == "0" ? false : true;
                string LastNumber="";

                // Type
                switch (int.Parse(SourceRow["TypeF"].ToString()))
                {
                    // TypeF 1, 3 and 4 share Type 0 on the balance sheet.
                    case 1:
                    case 3:
                    case 4: Type = "0"; Nonbalance = false; break;
                    // Only TypeF 2 gets Type 1.
                    case 2: Type = "1"; Nonbalance = false; break;
                    // TypeF 5 keeps Type 0 but marks the account off-balance. A TypeF that is not
                    // a number throws outside the try and ends the method.
                    case 5: Type = "0"; Nonbalance = true; break;
                }

                // These accounts has attribute 
                if (SourceRow["COUNT"].ToString().Contains(" "))
                {
                    // attribute labels the error logged in the catch, and each case sets it before
                    // the step that can throw.
                    string attribute = "Wrong finance account";
                    try
                    {
                        // 1-Finance; 2-Commodities; 3-Clients; 4-Employees; 5-Cash desks; 6-Bank accounts
                        switch (int.Parse(SourceRow["Type_Flag"].ToString()))
                        {
                            // 1-Finance
                            case 1:
                                // Finance accounts take their name from NAME.
                                Name = SourceRow["NAME"].ToString().Trim().Replace("'", "''");
                                break;
        
                            // 2-Commodities
                            case 2:
                                // A commodity account is named by no source column, so Name stays
                                // empty.
                                attribute = "Wrong commodity account";
                                // The segment after the last space is parsed as an integer and
                                // re-formatted, dropping leading zeros: 10 007 gives 7. Text that
                                // is not numeric throws and is caught below.
                                LastNumber = int.Parse(SourceRow["COUNT"].ToString().Substring(SourceRow["COUNT"].ToString().LastIndexOf(" "))).ToString("####0");

                                // Find OA_Items.ID
                                int index = MyORIS_Tools.FindInDataTable(ItemsDT, "Code", LastNumber, 0, false);
                                // An item code not found leaves the account without an item.
                                if (index == -1) OA_ItemsID = "NULL";
                                else OA_ItemsID = ItemsDT.Rows[index]["OA_ItemsID"].ToString();

                                // Account category
                                Category = "1";
                                break;

                            // 3-Clients   
                            case 3:
                                attribute = "Wrong organization account";
                                // Unlike commodity codes, the client number is only trimmed, so
                                // leading zeros must match the list entry.
                                LastNumber = SourceRow["COUNT"].ToString().Substring(SourceRow["COUNT"].ToString().LastIndexOf(" ")).Trim();
                                // Each OrganizationList entry is comma-separated text; the first
                                // field is matched with the number and the second is taken as the
                                // OA_DebitorCreditor id.
                                int index1 = OrganizationList.FindIndex(str => str.Split(',')[0].Equals(LastNumber));
                                if (index1 != -1)
                                {
                                    // With no match OA_DebitorCreditor stays NULL and the account
                                    // is still created.
                                    OA_DebitorCreditor = OrganizationList[index1].Split(',')[1];
                                }
                                // Account category
                                Category = "2";
                                break;

                            // 4-Employees
                            case 4:
                                // Employee accounts resolve their debtor-creditor id from
                                // PersonList by the same comma-separated lookup.
                                attribute = "Wrong employee account";
                                LastNumber = SourceRow["COUNT"].ToString().Substring(SourceRow["COUNT"].ToString().LastIndexOf(" ")).Trim();
                                int index2 = PersonList.FindIndex(str => str.Split(',')[0].Equals(LastNumber));
                                if (index2 != -1)
                                {
                                    OA_DebitorCreditor = PersonList[index2].Split(',')[1];
                                }
                                // Account category
                                Category = "2";
                                break;

                            // 5-Cash desks
                            case 5:
                                // Cash-desk accounts are flagged here so they are linked to an
                                // owner bank account after insertion.
                                attribute = "Wrong bank account";
                                LastNumber = SourceRow["COUNT"].ToString().Substring(SourceRow["COUNT"].ToString().LastIndexOf(" ")).Trim();
                                // A Type_Flag that matches no case leaves the name empty, the
                                // category 0 and no link.
                                OABankAccount = true;
                                Name = SourceRow["NAME"].ToString().Trim().Replace("'", "''");
                                break;

                        }

                    }
                    catch (Exception exc)
                    {
                        // A failed parse or lookup is logged and the account is skipped; the loop
                        // goes on, and the error count checked after the loop makes the method
                        // return false.
                        NewDataBase.ErrorAdd(-1, attribute, SourceRow["COUNT"].ToString(), exc.Message.ToString(), ErrorTypeENUM.ErrorType_Error, "MelroRo", "CreateDB_FromWOB", "ErrorAnalizer", "MelroRo");
                        continue;
                    }
                }
                else Name = SourceRow["NAME"].ToString().Trim().Replace("'", "''");

                // Create new account
                MyORIS_Tools.RunSQLCommand(
                    "INSERT INTO [OA_Accounts] (Account,Name,Level,[Close],Type,Leaf,Nonbalance,ParentID,OA_ItemsID,OA_DebitorCreditorID,Comment,Category) " +
                    "VALUES (N'" +
                    SourceRow["COUNT"].ToString().Trim().Replace("'", "''") + "',N'" +
                    Name.Replace("'", "''") + "'," +
                    ((int.Parse(SourceRow["LEVEL"].ToString()) - 1).ToString().Trim().Replace("'", "''")) + ",'" +
                    AccClosed + "'," +
                    Type.Replace("'", "''") + ",'FALSE','" +
                    Nonbalance + "'," +
                    CalcParentID(SourceRow["COUNT"].ToString()) + "," +
                    OA_ItemsID + "," +
                    OA_DebitorCreditor + ",'" +
                    SourceRow["Mon_type"].ToString().Trim().Replace("'", "''") + "'," +
                    Category + ")",
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                // The insert above stores LEVEL minus one, so source level 1 becomes 0, and writes
                // Leaf as FALSE until SetLeaf runs. ParentID comes from CalcParentID, and Mon_type
                // goes into Comment.
                if (!ErrorAnalizer()) return false;

                // Последний id вновь созданного счета
                AccountBalanceID = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM [OA_Accounts]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                // OAOwnerAccID
                if (OABankAccount)
                {
                    // TOOACC rows whose POINT equals the cash-desk number hold the owner bank
                    // account id that Fill_BANKS stored.
                    DataRow[] rows = DB.Select("POINT = '" + LastNumber + "'");

                    // Вычислить значение счета OA_OwnerBankAccountsID для текущего кассового ордера
                    if (rows.Length != 0)
                    {
                        // Only the first matching row is used. An empty value makes the WHERE
                        // clause compare with NULL.
                        string OA_OwnerBankAccountsID = rows[0]["OA_OwnerBankAccounts"].ToString();

                        // Обновить запись счета OA_OwnerBankAccounts
                        MyORIS_Tools.RunSQLCommand(
                            "UPDATE " +
                            "[OA_OwnerBankAccounts] " +
                            "SET [OA_AccountsID] = '" + AccountBalanceID + "' " +
                            "WHERE OA_OwnerBankAccountsID = " +
                            (OA_OwnerBankAccountsID == "" ? "NULL" : OA_OwnerBankAccountsID),
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        // A failed update stops the method after the account itself was already
                        // inserted.
                        if (!ErrorAnalizer()) return false;

                        // Обработка этого счета закончена 
                        OABankAccount = false;
                    }
                }
            }
            // Catches errors logged by skipped rows, which ErrorAnalizer calls inside the loop did
            // not stop on.
            if (NewDataBase.ErrorsCount() != 0) return false;
            // Leaf flags can only be set once every account and its ParentID exist.
            if (!SetLeaf()) return false;
            // The stats line records the source row count and the last account count.
            Stats.Add("Accounts," + SourceTD.Rows.Count + "," + AccountBalanceID);
            return true;
        } // Fill_ACCOUNTS

        // Установить поля Leaf для счетов
        private bool SetLeaf()
        {
            // Make leafs
            Account Ac = new Account();
            DataTable SyntAccDT = new DataTable();
            // Loads the accounts with their ParentID values so child lookups run in memory.
            Ac.ListFillData(NewDataBase, ref SyntAccDT);
            foreach (DataRow row in SyntAccDT.Rows)
            {
                // An account that no row names as its parent is a leaf. Example: with 10 and 10 5,
                // only 10 5 is marked; 10 keeps FALSE from its insert.
                if (SyntAccDT.Select("ParentID = '" + row["OA_AccountsID"].ToString() + "'").Length == 0)
                {
                    MyORIS_Tools.RunSQLCommand("UPDATE " +
                    "[OA_Accounts] " +
                    "SET [Leaf] = 'TRUE' " +
                    "WHERE OA_AccountsID = " +
                    row["OA_AccountsID"].ToString(),
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                }
                // Checked after every row, including rows that issued no update.
                if (!ErrorAnalizer()) return false;
            }
            return true;
        }

        // ---------------------------------------------------------------------------------------
        //                        Вычислить значение ParentID для синтетического счета
        private string CalcParentID(string Account)
        {
            // A code without a space is top-level and gets parent 0.
            if (!Account.Contains(" ")) return "0";
            string ParentAccount;
            // Dropping the last segment gives the parent code: 10 5 3 becomes 10 5.
            ParentAccount = Account.Remove(Account.LastIndexOf(" "));
            ParentAccount = MyORIS_Tools.GetValue("SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = N'" + ParentAccount.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            // A parent not yet in OA_Accounts also yields 0. The result is raw SQL text that
            // Fill_ACCOUNTS inserts unquoted.
            if (ParentAccount == "") return "0"; else return ParentAccount;
        } // CalcParentID

        //---------------------  Fill_BANKS  --------------------------------------------
        private bool Fill_BANKS(DataTable SourceTD)
        {
            // Visual tools
            int RowNumber = 1;
            // Progress is refreshed every one percent of rows, and never below 100 rows.
            long roof = (long)SourceTD.Rows.Count / 100;

            // Массив кассовых ордеров с говоряшим названем банка { ToPoint = -1}
            DataRow[] CashOrders = SourceTD.Select("ToPoint = '-1'");

            // Data source tables 
            DataTable DB = WOB_DataSet.Tables["BANK"];
            // Filled below with the OA_Banks list, used to map a bank code to its id.
            DataTable BanksDT = new DataTable();

            // В таблице кассовых ордеров добавить столбец связанный с ID из таблицы OA_OwnerBankAccounts
            if (!SourceTD.Columns.Contains("OA_OwnerBankAccounts")) SourceTD.Columns.Add("OA_OwnerBankAccounts", typeof(int));

            // OA_Banks list
            MyBanks.ListFillData(NewDataBase, ref BanksDT);
            // ID counts inserted owner bank accounts from 1 and is stored on the source row as
            // that account's OA_OwnerBankAccountsID; Fill_ACCOUNTS later uses it in its WHERE
            // clause.
            int ID = 1;

            // Process CashOrders rows
            int Num = CashOrders.Length;
            foreach (DataRow DataRow in CashOrders)
            {
                // RowNumber advances on every row, even when the label is not refreshed.
                if (roof != 0 && RowNumber % roof == 0) MyDORVOTRO_Interface.SetStatusBarLabel("TOOACC -> OA_OwnerBankAccounts. " + MyDORVOTRO_Interface.TextualProgress(Num, RowNumber, 20, ".", "|") + " " + Num + "/" + RowNumber.ToString()); RowNumber++;

                string OA_Acc_Account = DataRow["To_Count"].ToString().Trim();
                // BankPoint is matched to a BANK row by POINTER to get the bank code.
                int i = MyORIS_Tools.FindInDataTable(DB, "POINTER", DataRow["BankPoint"].ToString().Trim(), 0, false);
                string BankCode = "";
                // Rows whose bank point or bank code cannot be resolved are skipped without an
                // error and keep an empty OA_OwnerBankAccounts value.
                if (i != -1)
                {
                    BankCode = DB.Rows[i]["TO_CODE"].ToString().Trim();
                    i = MyORIS_Tools.FindInDataTable(BanksDT, "Code", BankCode, 0, false);
                    if (i != -1)
                    {
                        // The bank code is then matched against OA_Banks.Code to get the id for
                        // the insert.
                        string OA_BanksID = BanksDT.Rows[i]["OA_BanksID"].ToString().Trim();

                        // OA_OwnerBankAccounts
                        MyORIS_Tools.RunSQLCommand(
                              "INSERT INTO [OA_OwnerBankAccounts] (OA_BanksID,Account,OA_ParametersID) " +
                              "VALUES ('" + OA_BanksID + "','" +
                              OA_Acc_Account.Replace("'", "''") + "'," + "1" + ")",
                              NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer()) return false;
                        // Written only after a successful insert, so ID stays in step with the
                        // inserted rows.
                        DataRow["OA_OwnerBankAccounts"] = ID++;
                    }
                }
            }
            // Returns true even when some rows found no bank.
            return true;
        } // Fill_BANKS

        //-----------------------------------------------------------
        private void DataTableToCSV(DataTable SourceDT, string FileName, string CellsDelimiter = ",")
        {
            List<string> Content = new List<string>();

            #region create header
            // The header line is the column names joined by the delimiter.
            var headerFields = SourceDT.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
            var headerString = string.Join(CellsDelimiter, headerFields);
            Content.Add(headerString);
            #endregion

            #region add rows
            // Each row's values are joined through ToString, so a DBNull becomes an empty field;
            // values are written unquoted.
            var newLines = SourceDT.AsEnumerable().Select(row => string.Join(CellsDelimiter, row.ItemArray));
            Content.AddRange(newLines);
            #endregion

            // Any existing file at FileName is replaced.
            File.WriteAllLines(FileName, Content);
        }

        // --------------------  Fill EMPLOYEE_POSITION_TITLE  -------------------------
        private bool Fill_EMPLOYEE_POSITION_TITLE(DataTable SourceTD)
        {
            int RowNumber = 1;
            // Here roof is the full row count, and the label is refreshed on every row.
            int roof = SourceTD.Rows.Count;

            foreach (DataRow SourceRow in SourceTD.Rows)
            {
                MyDORVOTRO_Interface.SetStatusBarLabel("KDR -> OA_EmployeeDepartment. " + MyDORVOTRO_Interface.TextualProgress(roof, RowNumber, 20, ".", "|") + " " + roof + "/" + RowNumber.ToString());
                RowNumber++;
                string Department = SourceRow["SECT"].ToString().Trim();
                // The title is escaped here, once, for the lookup queries below.
                string PositionTitle = SourceRow["STATUS"].ToString().Trim().Replace("'", "''");
                // Only rows with neither department nor title are skipped; a title without a
                // department is filed under a department with an empty name.
                if (Department == "" && PositionTitle == "") continue;

                string DepartmentID = "NULL";
                string PositionTitleID = "NULL";

                // Находим в базе данные идентификатор для "Department"
                DepartmentID = MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + Department.Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                // Если не нашли, то создаем запись в таблице OA_EmployeeDepartment
                if (DepartmentID == "")
                {
                    // New departments are created top-level with ParentID 0 and Level 0.
                    MyORIS_Tools.RunSQLCommand(
                    "INSERT INTO [OA_EmployeeDepartment] (ParentID,Level,Name) " +
                    "VALUES (0,0,N'" + SourceRow["SECT"].ToString().Trim().Replace("'", "''") + "')",
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                    // The id of the new department is read back by name, so the department name
                    // doubles as its key.
                    if (!ErrorAnalizer()) return false;

                    // Находим идентификатор для вставленной записи
                    DepartmentID = MyORIS_Tools.GetValue("SELECT OA_EmployeeDepartmentID FROM [OA_EmployeeDepartment] WHERE Name = N'" + Department.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                }

                // Находим в базе данные идентификатор для "PositionTitle"
                PositionTitleID = MyORIS_Tools.GetValue("SELECT OA_EmployeePositionTitleID FROM [OA_EmployeePositionTitle] WHERE Name = N'" + PositionTitle + "' AND OA_EmployeeDepartmentID = " + DepartmentID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                // Если не нашли, то создаем запись в таблице OA_EmployeePositionTitle
                if (PositionTitleID == "")
                {
                    // Titles are keyed by name within a department, so the same title under two
                    // departments gives two rows.
                    MyORIS_Tools.RunSQLCommand(
                    "INSERT INTO [OA_EmployeePositionTitle] (Name,OA_EmployeeDepartmentID) " +
                    "VALUES (N'" + SourceRow["STATUS"].ToString().Trim().Replace("'", "''") + "' ," + DepartmentID + ")",
                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                    // Stops at the first failed insert; departments created earlier stay.
                    if (!ErrorAnalizer()) return false;
                }
            } // foreach

            // Returns true after all rows are processed.
            return true;
        } // Fill_EMPLOYEE_POSITION_TITLE

    }
}
