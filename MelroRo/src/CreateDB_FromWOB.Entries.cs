/*
 * Converts the source entry rows in SourceTD1 into transaction headers in OA_Transactions and,
 * through Generate_Entries, into their entries; SourceTD2 is used only for header comments and for
 * the statistics. Fill_ENTRIES first loads the register currencies, the transaction types and the
 * class-level Accounts table, then walks SourceTD1. Rows with tree point "0" each get their own
 * header. The first row of any other tree point starts an inner pass that writes every row of that
 * tree under one new header, under one header per row, or under a header already listed in the
 * shared TreePointTransactionID list. Each new header's id is read back as MAX(OA_TransactionsID),
 * so every insert must be followed by that read. A false from ErrorAnalizer after a database step
 * ends the method with false, and success appends two lines to Stats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        /// <summary>
        /// Returns true only after every row of SourceTD1 has been written and the statistics
        /// recorded; any earlier return is false.
        /// </summary>
        bool Fill_ENTRIES(DataTable SourceTD1, DataTable SourceTD2)
        {
            // RecordCount is the outer progress counter. It starts at 1 and is checked before it
            // is incremented, so it equals the 1-based position of the current row.
            int RecordCount = 1;
            // The new transaction id is read back as this maximum after each successful INSERT
            // into OA_Transactions, so every such INSERT below must be followed by that read.
            string TransactionID = MyORIS_Tools.GetValue("SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            // An empty table gives an empty string, which is treated as 0 until the first insert.
            TransactionID = TransactionID == "" ? "0" : TransactionID;

            // Filled with one row holding the currency codes of the two register currencies.
            DataTable Parameters = new DataTable();
            // Maps each OA_TransactionTypesID to its GUID, which the inner pass uses to choose
            // which account column of a reused header to fill.
            DataTable TransactionTypes = new DataTable();

            #region Получаем валюты учета и регл.
            string RegisterCurrenciesID = "";
            string RegisterCurrenciesID2 = "";
            // The RIGHT JOINs keep the OA_Parameters row even when either currency id matches no
            // OA_Currencies row; the missing code then comes back as DBNull. The query selects the
            // Currency column, not the id.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [R1].[Currency] AS [RegisterCurrenciesID],[R2].[Currency] AS [RegisterCurrenciesID2] FROM [OA_Currencies] AS [R1] RIGHT JOIN ([OA_Currencies] AS [R2] RIGHT JOIN  [OA_Parameters] ON [R2].[OA_CurrenciesID]=[OA_Parameters].[RegisterCurrenciesID2]) ON [R1].[OA_CurrenciesID]=[OA_Parameters].[RegisterCurrenciesID]", Parameters, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            // Each ErrorAnalizer check follows a database call, and a false result stops the
            // method at once.
            if (!ErrorAnalizer()) return false;

            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionTypesID], [GUID] FROM [OA_TransactionTypes]", TransactionTypes, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            // Accounts is a class member, not a local, and the inner pass looks up account ids in
            // it by code.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID], [Account], [Comment] FROM [OA_Accounts]", Accounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            if (!ErrorAnalizer()) return false;

            // With CaseSensitive set, codes such as "a1" and "A1" are distinct keys. Setting the
            // primary key throws if two rows share an Account value under that comparison.
            Accounts.CaseSensitive = true;
            // The key on Account is what lets Accounts.Rows.Find below look up a row by the KREDIT
            // or DEBET code.
            Accounts.PrimaryKey = new DataColumn[] { Accounts.Columns["Account"] };

            // Rows[0] requires OA_Parameters to hold a row. A DBNull currency becomes an empty
            // string through ToString.
            RegisterCurrenciesID = Parameters.Rows[0]["RegisterCurrenciesID"].ToString();
            RegisterCurrenciesID2 = Parameters.Rows[0]["RegisterCurrenciesID2"].ToString();
            #endregion

            // Эти деревья уже добавлены
            List<string> AlreadyAdded_Trees = new List<string>();

            // With 2,500 rows PercentVal is 25, so the label updates on the 25th, 50th and later
            // rows. Below 100 rows the integer division gives 0, and no progress is shown.
            long PercentVal = (long)SourceTD1.Rows.Count / 100;
            // Counts down once per outer row. When it reaches 0 the database is reopened and the
            // count starts again at 1000.
            int Connection_Reopening = 1000;

            // Used only as the total in the progress label.
            int RecordsCount = SourceTD1.Rows.Count;

            foreach (DataRow WOBEntries in SourceTD1.Rows)
            {

                if ((PercentVal != 0) && (RecordCount % PercentVal == 0))
                {
                    // The label shows the total first and the current position second, for example
                    // "2500/25".
                    MyDORVOTRO_Interface.SetStatusBarLabel("WIRING -> OA_Transactions, OA_Entries. " + MyDORVOTRO_Interface.TextualProgress(RecordsCount, RecordCount, 20, ".", "|") + " " + RecordsCount.ToString() + "/" + RecordCount.ToString());
                }
                // Starting at 1000 and decremented after this check, the counter first hits 0
                // before the 1001st row. Rows written by the inner pass do not move it, because
                // that pass keeps its own counter.
                if (Connection_Reopening == 0)
                {
                    Connection_Reopening = 1000;
                    // A false from ReopernDatabase ends the method with false.
                    if (!ReopernDatabase()) return false;
                }
                
                // Both counters move for every outer row, including rows skipped further down
                // because their tree was already written.
                RecordCount++;
                // Decremented after the check above, so the reopen happens at the top of the next
                // row.
                Connection_Reopening--;

                // Only the text before the first backslash is kept, so "ab\cd" looks up user "ab".
                string UserName = WOBEntries["USER_NAME"].ToString().Split('\\')[0];
                // The user is looked up once per outer row. Inside a tree pass, every row reuses
                // the user of the tree's first row.
                int UserID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_UsersID FROM [OA_Users] WHERE UserName = N'" + UserName.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
                // Cost centre matched by its name in PROJ. A value of 0 is sent to
                // Generate_Entries as is.
                int OA_CostCentreID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_CostCentreID FROM [OA_CostCentre] WHERE Name = N'" + WOBEntries["PROJ"].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));

                // A trimmed TREE_POINT of "0" marks a standalone row. It gets its own header
                // without a comment and is never added to AlreadyAdded_Trees.
                if (WOBEntries["TREE_POINT"].ToString().Trim() == "0") // подвал обособленный
                {
                    //Стандартные подвалы операций
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] (DocumentNumber,OA_UsersID,CreateDate,Delay,DocumentalConfirm,TransactionDate) " + " VALUES (N'" + WOBEntries["DOC"].ToString().Trim().Replace("'", "''") + "',"
                        + ((UserID == 0) ? "NULL" : UserID.ToString()) + ","
                        + ((WOBEntries["REAL_DATE"].ToString() == "" || WOBEntries["REAL_DATE"].ToString() == "0-00-00 00:00:00")?"NULL,":"'" + WOBEntries["REAL_DATE"].ToString().Replace("'", "''") + "',") + "'"
                        + WOBEntries["DELAYOPER"].ToString().Trim().Replace("'", "''") + "','"
                        + ((WOBEntries["CONFIRMOPER"].ToString().Trim() == "1") ? "TRUE" : "FALSE") + "',"
                        + ((WOBEntries["DATE"].ToString() == "" || WOBEntries["DATE"].ToString() == "0-00-00 00:00:00")?"NULL":"'"+WOBEntries["DATE"].ToString().Replace("'", "''")+"'") + ")", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    // Without this check a failed insert would go unnoticed, and the MAX read
                    // below would return the previous header's id.
                    if (!ErrorAnalizer()) return false;

                    // Reads back the id of the header just inserted.
                    TransactionID = MyORIS_Tools.GetValue("SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                    // Standalone rows always start at record number 1.
                    if (!Generate_Entries(WOBEntries, TransactionID, RegisterCurrenciesID, RegisterCurrenciesID2, 1, OA_CostCentreID)) return false;
                    // Skips the tree handling below, which does not apply to tree point "0".
                    continue;
                }

                // подвал в дереве, в т.ч. первая проводка подвала операции
                if (!AlreadyAdded_Trees.Contains(WOBEntries["TREE_POINT"].ToString().Trim()))
                {
                    // Recording the tree point here makes later outer rows with the same tree
                    // point skip both branches and fall to the loop's end, because the inner pass
                    // below writes every row of that tree at once.
                    AlreadyAdded_Trees.Add(WOBEntries["TREE_POINT"].ToString().Trim());

                    // Items of TreePointTransactionID are "treepoint,transactionid" strings. For
                    // an item "17,342", tree point "17" gives ContainsIndex 0 and Contains "342".
                    // No match leaves ContainsIndex at -1.
                    int ContainsIndex = TreePointTransactionID.FindIndex(str => str.Split(',')[0] == WOBEntries["TREE_POINT"].ToString().Trim());
                    bool AlreadyContains = false;
                    string Contains = "";
                    if (ContainsIndex != -1)
                    {
                        AlreadyContains = true;
                        Contains = TreePointTransactionID[ContainsIndex].Split(',')[1];
                    }

                    //Для заголовка дерева ищем примечание, если он только там
                    string Comment = "";
                    // The comment is built from MENU_LINE, a space and LINE of the first SourceTD2
                    // row whose POINTER equals the untrimmed tree point, and stays empty when
                    // there is none.
                    if (SourceTD2.Select("POINTER = '" + WOBEntries["TREE_POINT"].ToString() + "'").Length > 0)
                    {
                        Comment = SourceTD2.Select("POINTER = '" + WOBEntries["TREE_POINT"].ToString() + "'")[0]["MENU_LINE"].ToString() + " " + SourceTD2.Select("POINTER = '" + WOBEntries["TREE_POINT"].ToString() + "'")[0]["LINE"].ToString();
                    }

                    // Set when one header is created for the whole tree. The inner pass then
                    // updates that header instead of inserting one per row.
                    bool SingleTransactionAdded = false;

                    // Если это только одна проводка в заголовке (проверяем не только по дереву, но и по документу и дате)
                    if (!AlreadyContains && (SourceTD1.Select("TREE_POINT = '" + WOBEntries["TREE_POINT"].ToString().Trim() + "'").Length == SourceTD1.Select("TREE_POINT = '" + WOBEntries["TREE_POINT"].ToString().Trim() + "' AND DATE = '" + WOBEntries["DATE"].ToString().Trim() + "' AND DOC = '" + WOBEntries["DOC"].ToString().Trim().Replace("'", "''") + "'").Length))
                    {
                        //Стандартные подвалы операций
                        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] (DocumentNumber,OA_UsersID,CreateDate,Delay,DocumentalConfirm,TransactionDate,Comment) " + " VALUES (N'" + WOBEntries["DOC"].ToString().Trim().Replace("'", "''") + "',"
                        + ((UserID == 0) ? "NULL" : UserID.ToString()) + ","
                        + ((WOBEntries["REAL_DATE"].ToString() == "" ||
                           WOBEntries["REAL_DATE"].ToString() == "0-00-00 00:00:00" ) ? "NULL," : "'" + WOBEntries["REAL_DATE"].ToString().Replace("'", "''") + "',") + "'"
                        + WOBEntries["DELAYOPER"].ToString().Trim().Replace("'", "''") + "','"
                        + ((WOBEntries["CONFIRMOPER"].ToString().Trim() == "1") ? "TRUE" : "FALSE") + "',"
                        + ((WOBEntries["DATE"].ToString() == "" || WOBEntries["DATE"].ToString() == "0-00-00 00:00:00") ? "NULL" : "'" + WOBEntries["DATE"].ToString().Trim().Replace("'", "''") + "'") + ",N'" + Comment.Replace("'", "''") + "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                        // The condition above chooses the single header only when every row of the
                        // tree shares this row's DATE and DOC. For example, with 3 rows in the
                        // tree and 3 matching rows a single header is written, while with only 2
                        // matching rows each row gets its own header.
                        if (!ErrorAnalizer()) return false;

                        // The single header's id stays in TransactionID for the whole inner pass,
                        // unless a copy below replaces it.
                        TransactionID = MyORIS_Tools.GetValue("SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                        // Set to true here and never cleared during this tree's pass.
                        SingleTransactionAdded = true;
                    }

                    // Advances by 2 for each row of the tree, so the rows receive 1, 3, 5 and so
                    // on.
                    int RecordNo = 1;
                    
                    // All rows of this tree, including the current one, in the order the Select
                    // returns them.
                    DataRow[] WOBEntriesByDocument = SourceTD1.Select("TREE_POINT = '" + WOBEntries["TREE_POINT"].ToString().Trim() + "'");
                    int DocCount = 1;
                    // Same percentage scheme as the outer loop, applied to this tree's rows only.
                    long PercentVal2 = (long)WOBEntriesByDocument.Length / 100;
                    // An independent reopen counter, so a tree with more than 1000 rows also gets
                    // its connection reopened.
                    int Connection_Reopening2 = 1000;
                    int RecordsCount2 = WOBEntriesByDocument.Length;

                    // Перебираем в цикле проводки для данного дерева и записываем их в транзакцию
                    foreach (DataRow row in WOBEntriesByDocument)
                    {
                        if ((PercentVal2 != 0) && (DocCount % PercentVal2 == 0))
                        {
                            MyDORVOTRO_Interface.SetStatusBarLabel("WIRING -> OA_Transactions, OA_Entries. (Ext.)" + MyDORVOTRO_Interface.TextualProgress(RecordsCount2, DocCount, 20, ".", "|") + " " + RecordsCount2.ToString() + "/" + DocCount.ToString());
                        }
                        if (Connection_Reopening2 == 0)
                        {
                            Connection_Reopening2 = 1000;
                            if (!ReopernDatabase()) return false;
                        }

                        DocCount++;
                        Connection_Reopening2--;

                        // Each row of the tree has its own cost centre, and this overwrites the
                        // value from the outer lookup.
                        OA_CostCentreID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_CostCentreID FROM [OA_CostCentre] WHERE Name = N'" + row["PROJ"].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
                        // The branch for a new tree that is neither listed nor single-header. DOC
                        // and DATE come from each row, while REAL_DATE, DELAYOPER, CONFIRMOPER and
                        // the user come from the tree's first row.
                        if (!AlreadyContains && !SingleTransactionAdded)
                        {
                            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] (DocumentNumber,OA_UsersID,CreateDate,Delay,DocumentalConfirm,TransactionDate,Comment) " + " VALUES (N'" + row["DOC"].ToString().Trim().Replace("'", "''") + "',"
                            + ((UserID == 0) ? "NULL" : UserID.ToString()) + ","
                            + ((WOBEntries["REAL_DATE"].ToString() == "" || WOBEntries["REAL_DATE"].ToString() == "0-00-00 00:00:00") ? "NULL," : "'" + WOBEntries["REAL_DATE"].ToString().Replace("'", "''") + "',") + "'"
                            + WOBEntries["DELAYOPER"].ToString().Trim().Replace("'", "''") + "','"
                            + ((WOBEntries["CONFIRMOPER"].ToString().Trim() == "1") ? "TRUE" : "FALSE") + "',"
                            + ((row["DATE"].ToString() == "" || row["DATE"].ToString() == "0-00-00 00:00:00") ? "NULL" : "'" + row["DATE"].ToString().Trim().Replace("'", "''") + "'") + ",N'" + Comment.Replace("'", "''") + "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                            if (!ErrorAnalizer()) return false;
                            // Each row's own header id becomes its UID below, because
                            // AlreadyContains is false in this branch.
                            TransactionID = MyORIS_Tools.GetValue("SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                        }
                        else
                        {
                            // The listed header for a known tree, otherwise the single header
                            // created above.
                            string ActTranID = AlreadyContains ? Contains : TransactionID;
                            // Despite its name, ActTranDate holds the header's
                            // OA_TransactionTypesID. It is empty when the header has no type.
                            string ActTranDate = MyORIS_Tools.GetValue("SELECT [OA_TransactionTypesID] FROM [OA_Transactions] WHERE OA_TransactionsID = " + ActTranID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                            // These stay as the literal text NULL unless the type switch sets
                            // them, and they are spliced unquoted into the UPDATE below.
                            string TransactionReceiverCashAccountInRegisterCurrencyID = "NULL";
                            string TransactionReceiverCashAccountInOtherCurrencyID = "NULL";
                            string BankAccountsID = "NULL";

                            // A header without a type skips the switch, so the UPDATE writes NULL
                            // to all three account columns.
                            if (ActTranDate != "")
                            {
                                // Для заполнения данной информации по операции пользуйся GUID типом операции из строки
                                switch (TransactionTypes.Select("OA_TransactionTypesID = '" + ActTranDate + "'")[0]["GUID"].ToString())
                                {
                                    // For this type, the KREDIT account goes to the
                                    // register-currency column when MON_TYPE is "GEL" or blank,
                                    // and to the other-currency column otherwise.
                                    case "FB8EB091-B40A-459E-986B-336C4EEC0E48":
                                        if ((row["MON_TYPE"].ToString().Trim() == "GEL") || (row["MON_TYPE"].ToString().Trim() == ""))
                                            TransactionReceiverCashAccountInRegisterCurrencyID = Accounts.Rows.Find(row["KREDIT"].ToString().Trim())["OA_AccountsID"].ToString();
                                        else
                                            TransactionReceiverCashAccountInOtherCurrencyID = Accounts.Rows.Find(row["KREDIT"].ToString().Trim())["OA_AccountsID"].ToString();
                                        break;
                                    // Same rule as the case above, but the account is taken from
                                    // DEBET.
                                    case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD":
                                        if ((row["MON_TYPE"].ToString().Trim() == "GEL") || (row["MON_TYPE"].ToString().Trim() == ""))
                                            TransactionReceiverCashAccountInRegisterCurrencyID = Accounts.Rows.Find(row["DEBET"].ToString().Trim())["OA_AccountsID"].ToString();
                                        else
                                            TransactionReceiverCashAccountInOtherCurrencyID = Accounts.Rows.Find(row["DEBET"].ToString().Trim())["OA_AccountsID"].ToString();
                                        break;
                                    // Both of these types store the KREDIT account as
                                    // BankAccountsID. Any other type leaves all three columns
                                    // NULL.
                                    case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE":
                                    case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6":
                                        BankAccountsID = Accounts.Rows.Find(row["KREDIT"].ToString().Trim())["OA_AccountsID"].ToString();
                                        break;
                                }
                            }

                            // если дата SQL-транзакции не соответствует записи в ВОБе и у нее уже есть проводки - копируем транзакцию и записываем ее с новой датой
                            // A header without a date reads back as an empty string, which the zero date matches.
                            if (MyORIS_Tools.GetValue("SELECT TransactionDate FROM [OA_Transactions] WHERE OA_TransactionsID = '" + ActTranID + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null).ToString() != ((row["DATE"].ToString() == "0-00-00 00:00:00") ? "" : row["DATE"].ToString().Trim())
                                && MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Entries WHERE OA_TransactionsID = '" + ActTranID + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) != 0)
                            {
                                //Копируем базовые параметры операции
                                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] (Comment,DocumentalConfirm,Delay,DocumentNumber,TransactionDate,CreateDate,LastUpdateDate,OA_UsersID,OA_TransactionTypesID,OA_DepartmentsID,IsStartBalance,PayerID,Payer,PayerBankID,PayerBankAccount,TaxPayerCode,TaxPayerName,Receiver,ReceiverID,ReceiverBankID,Amount,AdditionalInfo,PayerBankCode,ReceiverBankCode,ReceiverBankName,NumericDocumentNumber,ReceiverBankAccount,PayerBankName,TreasuryCode,SupplierID,Supplier,SupplierBankID,SupplierBankAccount,SupplierBankCode,SupplierBankName,ReceiverAddress,SupplierAddress,ReceiverBankSWIFT,IntermediateBankName,IntermediateBankSWIFT,IntermediateBankServiceType,DebitAmountAccount,DebitTransfersAccount,CompanyManager,ChiefAccountant,ReceiverAccount,IntermediateBankAddress,BankAccountsID,OA_CostCentreID,ReceiverParentAccountsID,DocumentDate,PayerCode,Currency,ReceiverCode,ReceiverName,OA_CashflowCategoriesID,OA_CurrenciesID,PurposeCode,TransactionReceiverCashAccountInRegisterCurrencyID,TransactionReceiverCashAccountInOtherCurrencyID,AnalyticalAccountingCode,DocumentComment,Document,DateAndPlace,BuyerID,OA_ParentForBuyerAccountsID,OA_ExpenseForWriteOffAccountsID,OA_PayableVATAccountsID,OA_PayableExciseAccountsID,OA_IncomesAccountForSupplyID,PayerAddress,SellerID,OA_PayedVATAccountID,Rate,IsRateFixed,RedistributableInvoiceExpense,HasEntries,VAT,Excise,RS_Waybill_ID,RS_Waybill_Number,RS_VAT_ID,RS_VAT_Number,OA_ParentAccountForSellerID,OA_ItemsID,OA_StockUnitsID,Quantity,OA_ManufacturingExecutionOrderID,OA_ExpenseAccountForFixedAssetWriteOffID,ToOA_CostCentreID,OA_AccountsID,OA_ParentAccountOfSupplierID,OA_PurchasedItemReturnAccountID,OA_PayedExciseAccountsID,OA_ParentAccountForBuyerID,OA_IncomeAccountForEqualizeID,OA_ReturnedGoodLossAccountID,OA_PayedExciseAccountID,OwnerVATType,DebitorCreditorVATType,SupplierCode,RegistrationCountryCode,CountryCode,City,ReportingValue,SupplierAddressID,ReceiverAddressID,RS_TaxDocument_ID,RS_TaxDocument_Number,OA_IncomeAccountForZeroVATID,OA_IncomeAccountForUntaxedID,OA_IncomeAccountForFreeSupplyID,OA_ExpenseAccountForFreeSupplyID,OA_SalePriceTypesID) " +
                                    "SELECT Comment,DocumentalConfirm,Delay,DocumentNumber,TransactionDate,CreateDate,LastUpdateDate,OA_UsersID,OA_TransactionTypesID,OA_DepartmentsID,IsStartBalance,PayerID,Payer,PayerBankID,PayerBankAccount,TaxPayerCode,TaxPayerName,Receiver,ReceiverID,ReceiverBankID,Amount,AdditionalInfo,PayerBankCode,ReceiverBankCode,ReceiverBankName,NumericDocumentNumber,ReceiverBankAccount,PayerBankName,TreasuryCode,SupplierID,Supplier,SupplierBankID,SupplierBankAccount,SupplierBankCode,SupplierBankName,ReceiverAddress,SupplierAddress,ReceiverBankSWIFT,IntermediateBankName,IntermediateBankSWIFT,IntermediateBankServiceType,DebitAmountAccount,DebitTransfersAccount,CompanyManager,ChiefAccountant,ReceiverAccount,IntermediateBankAddress,BankAccountsID,OA_CostCentreID,ReceiverParentAccountsID,DocumentDate,PayerCode,Currency,ReceiverCode,ReceiverName,OA_CashflowCategoriesID,OA_CurrenciesID,PurposeCode,TransactionReceiverCashAccountInRegisterCurrencyID,TransactionReceiverCashAccountInOtherCurrencyID,AnalyticalAccountingCode,DocumentComment,Document,DateAndPlace,BuyerID,OA_ParentForBuyerAccountsID,OA_ExpenseForWriteOffAccountsID,OA_PayableVATAccountsID,OA_PayableExciseAccountsID,OA_IncomesAccountForSupplyID,PayerAddress,SellerID,OA_PayedVATAccountID,Rate,IsRateFixed,RedistributableInvoiceExpense,HasEntries,VAT,Excise,RS_Waybill_ID,RS_Waybill_Number,RS_VAT_ID,RS_VAT_Number,OA_ParentAccountForSellerID,OA_ItemsID,OA_StockUnitsID,Quantity,OA_ManufacturingExecutionOrderID,OA_ExpenseAccountForFixedAssetWriteOffID,ToOA_CostCentreID,OA_AccountsID,OA_ParentAccountOfSupplierID,OA_PurchasedItemReturnAccountID,OA_PayedExciseAccountsID,OA_ParentAccountForBuyerID,OA_IncomeAccountForEqualizeID,OA_ReturnedGoodLossAccountID,OA_PayedExciseAccountID,OwnerVATType,DebitorCreditorVATType,SupplierCode,RegistrationCountryCode,CountryCode,City,ReportingValue,SupplierAddressID,ReceiverAddressID,RS_TaxDocument_ID,RS_TaxDocument_Number,OA_IncomeAccountForZeroVATID,OA_IncomeAccountForUntaxedID,OA_IncomeAccountForFreeSupplyID,OA_ExpenseAccountForFreeSupplyID,OA_SalePriceTypesID" +
                                    " FROM [OA_Transactions] WHERE [OA_TransactionsID] = " + ActTranID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                                // The INSERT…SELECT copied every listed column of the header
                                // except its id, so the copy gets a new id, which is read back
                                // next.
                                if (!ErrorAnalizer()) return false;
                                TransactionID = MyORIS_Tools.GetValue("SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                                // Clearing this makes the UID below pick the copy's id and not the
                                // tree's original header; it is set back after the UID, so the
                                // tree's later rows still link to the existing header.
                                AlreadyContains = false;
                                // Points the UPDATE below at the copy, so the original header
                                // keeps its date and existing entries.
                                ActTranID = TransactionID;
                            }

                            //Изменяем параметры транзакции
                            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [TransactionDate] = " + ((row["DATE"].ToString() == "" || row["DATE"].ToString() == "0-00-00 00:00:00") ? "NULL" : "'" + row["DATE"].ToString().Trim().Replace("'", "''") + "'") + ", [OA_UsersID] = " + ((UserID == 0) ? "NULL" : UserID.ToString()) + ", [CreateDate] = " + ((WOBEntries["REAL_DATE"].ToString() == "" || WOBEntries["REAL_DATE"].ToString() == "0-00-00 00:00:00") ? "NULL" : "'" + WOBEntries["REAL_DATE"].ToString().Replace("'", "''") + "'") + ", [OA_CostCentreID] = " + ((OA_CostCentreID == 0) ? "NULL" : OA_CostCentreID.ToString()) + ", [TransactionReceiverCashAccountInRegisterCurrencyID] = " + TransactionReceiverCashAccountInRegisterCurrencyID + ", [TransactionReceiverCashAccountInOtherCurrencyID] = " + TransactionReceiverCashAccountInOtherCurrencyID + ", [BankAccountsID] = " + BankAccountsID + " WHERE [OA_TransactionsID] = "+ActTranID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

                            // The UPDATE just run overwrites the target header's date, user,
                            // create date, cost centre and account columns with this row's values.
                            // For a shared header, the last row of the tree that reaches it
                            // decides the final values.
                            if (!ErrorAnalizer()) return false;
                        }

                        // Listed trees use the listed id unless a copy was made just above. All
                        // other cases use TransactionID.
                        string UID = AlreadyContains?Contains:TransactionID;
                        // Restores the flag from ContainsIndex, so a copy made for one row does
                        // not stop the next row from using the listed header.
                        AlreadyContains = ContainsIndex != -1;

                        // Entries are attached to UID, with this row's cost centre and its record
                        // number within the tree.
                        if (!Generate_Entries(row, UID, RegisterCurrenciesID, RegisterCurrenciesID2, RecordNo, OA_CostCentreID)) return false;
                        // Keeps record numbers unique within the header, whether it is shared or
                        // one per row.
                        RecordNo += 2;
                    }

                    // The outer loop moves on. Rows of this tree met later do nothing, since they
                    // were all written here.
                    continue;
                }
            }

            // Доп. контроль для статистики
            int OACount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions RIGHT JOIN OA_Entries ON OA_Transactions.OA_TransactionsID = OA_Entries.OA_TransactionsID WHERE OA_Transactions.IsStartBalance=0", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));
            // OACount above counts entries whose header has IsStartBalance 0. This counts every
            // header in OA_Transactions, including any that existed before this method ran.
            int OA2Count = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT (*) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null));

            // Each Stats line has the form "name,source count,target count". Here the SourceTD1
            // rows are set against the counted entries.
            Stats.Add("Entries,"+SourceTD1.Rows.Count + "," + OACount);
            // Headers are compared with the number of SourceTD2 rows, not with the SourceTD1 rows.
            Stats.Add("Transactions," + SourceTD2.Rows.Count + "," + OA2Count);

            // Reached only when no step returned false.
            return true;
        }
    }
}
