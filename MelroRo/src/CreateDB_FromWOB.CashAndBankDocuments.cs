/*
 * Copies source documents from DataTables into OA_Transactions in the new database, with one fill
 * method per document kind chosen by the doc column: '0' bank transfers, '1' foreign transfers,
 * '2' cash income, '6' cash outlay and '3' proforma invoices. Proforma invoices also get line
 * items from a second table. Each method looks up its transaction type by GUID once, then for
 * every row resolves lookup keys with queries, builds an INSERT by concatenating text with single
 * quotes doubled, runs it, and checks ErrorAnalizer. It then reads the new key back as MAX and
 * appends a "Tree_Point,key" pair to TreePointTransactionID. All of them share MyORIS_Tools, the
 * NewDataBase connections and timeout, and the status bar in MyDORVOTRO_Interface.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using System.Data.SqlServerCe;
using System.Data.SqlClient;

using MelroRo;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        /// <summary>
        /// Each SourceTD1 row with doc '3' becomes one OA_Transactions row. The SourceTD2 rows with
        /// DOC '3' and REC equal to that row's POINTER become its OA_ManagerialEntries lines.
        /// Returns false at the first statement ErrorAnalizer rejects, skipping all later rows and
        /// lines. Returns true once every row is copied, including when no row has doc '3'.
        /// </summary>
        private bool Fill_PROFORMAINVOICE(System.Data.DataTable SourceTD1, System.Data.DataTable SourceTD2)
        {
            #region ----- DOCUMENTS  -> OA_Transactions (PROFORMAINVOICE ) -----
            // The counter starts at 1 and is raised after the progress check, so during the check
            // it holds the 1-based position of the row being processed.
            int Public_ReceiveOperationCounter = 1;
            // The progress step is one hundredth of the matching rows, by integer division. With
            // 250 rows the step is 2 and the label refreshes on every second row. With fewer than
            // 100 rows the step is 0, and the guard in the loop turns refreshes off.
            long Public_ReceiveStepLoader = SourceTD1.Select("doc = '3'").Length / 100;

            //------------- TransactionTypeGUID -> OA_TransactionTypesID
            string ProformainvoiceTransactionTypesID = this.MyORIS_Tools.GetValue(@"SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = '34B0FE1C-94A0-4F47-8266-29FF87F10EE6'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

            //------------ Get MAX Key
            string NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
            // On an empty table MAX returns nothing and GetValue gives an empty string. Starting
            // from "0" keeps NewKey a number before the first insert.
            NewKey = (NewKey == "") ? "0" : NewKey;

            // The same doc '3' filter runs here, above for the step and again in the foreach. The
            // count, the step and the loop therefore cover the same rows as long as SourceTD1 is
            // unchanged in between.
            int RecordCount = SourceTD1.Select("doc = '3'").Length;
            // Rows are taken in the order Select returns them. Each header is inserted and its key
            // read back before the next header starts, so each MAX read sees that header's own
            // insert as the latest.
            foreach (System.Data.DataRow TransactionRow in SourceTD1.Select("doc = '3'"))
            {
                // Testing the step for zero first keeps the modulo from dividing by zero on small
                // tables. With a step of 2, rows 2, 4, 6 and so on refresh the label.
                if (Public_ReceiveStepLoader != 0 && Public_ReceiveOperationCounter % Public_ReceiveStepLoader == 0)
                {
                    // The label shows the total first and the position second, e.g. "250/120".
                    // Beside it is the text bar that TextualProgress builds from the same two
                    // numbers, with 20, "." and "|" as its other arguments.
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions(proformainvoice). " +
                        this.MyDORVOTRO_Interface.TextualProgress(RecordCount, Public_ReceiveOperationCounter, 20, ".", "|") + " " + RecordCount.ToString() + "/" + Public_ReceiveOperationCounter.ToString());
                }
                // The counter is raised for every row, whether or not the label was refreshed, so
                // it stays in step with the loop.
                Public_ReceiveOperationCounter++;

                // The bank is found by the trimmed to_bank_code against OA_Banks.Code. The result
                // is not checked here. An empty result reaches the account lookup below as an
                // empty OA_BanksID value in its WHERE clause.
                string LParam_OA_BanksID = this.MyORIS_Tools.GetValue(@"SELECT OA_BanksID FROM [OA_Banks] WHERE Code = '" + TransactionRow["to_bank_code"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                //------------ PaymentSourceBankID -> OA_DebitorCreditorBankAccounts
                string LParam_PaymentSourceBankID = this.MyORIS_Tools.GetValue(@"SELECT OA_DebitorCreditorID FROM [OA_DebitorCreditorBankAccounts] WHERE OA_BanksID = '" + LParam_OA_BanksID.Replace("'", "''") + "' AND Account = '" + TransactionRow["to_bank_acc"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                //------------- DocumentNumber
                string LParam_DocumentNumber = ((TransactionRow["numb"].ToString().Trim() == "0") ? "1" : TransactionRow["numb"].ToString().Trim());

                //------------ Insert OA_Transactions --------------------
                string LParam_SQL = @"INSERT INTO [OA_Transactions] " +
                                         @"(NumericDocumentNumber,DocumentNumber,DocumentDate,Supplier,SupplierBankName,SupplierBankCode,SupplierBankAccount,ReceiverName,ReceiverAccount,ReceiverBankName,ReceiverBankCode,ReceiverBankAccount," +
                                         @"ReceiverCode,DocumentComment,Amount,SupplierAddress,ReceiverAddress,ReceiverID,OA_TransactionTypesID) " +
                                         @" VALUES ('" + this.MyORIS_Tools.GetIntValue(LParam_DocumentNumber) + @"',N'" + LParam_DocumentNumber.Replace("'", "''") + @"'," +
                                         (((TransactionRow["date"].ToString() == "") || (TransactionRow["date"].ToString() == "0-00-00 00:00:00")) ? "NULL," : "'" + TransactionRow["date"].ToString().Replace("'", "''") + "',") +
                                         @"N'" + TransactionRow["fr_"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["fr_bank"].ToString().Trim().Replace("'", "''") + @"',
                                                  '" + TransactionRow["fr_bank_code"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["fr_acc"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["to_"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_bank_acc"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["to_bank"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_bank_code"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + TransactionRow["to_acc"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["task"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["price"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["fr_town"].ToString().Trim().Replace("'", "''") + @", " + TransactionRow["fr_strit"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["to_town"].ToString().Trim().Replace("'", "''") + @", " + TransactionRow["to_strit"].ToString().Trim().Replace("'", "''") + @"',
                                    " + ((LParam_PaymentSourceBankID == "") ? "NULL" : "'" + LParam_PaymentSourceBankID + "'") + @",'" + ProformainvoiceTransactionTypesID + @"')";
                // The INSERT above pairs columns and values by position. NumericDocumentNumber
                // gets GetIntValue of the document number, and a numb of "0" is stored as "1". A
                // date that is empty or "0-00-00 00:00:00" becomes NULL. Both addresses are built
                // as town + ", " + street. ReceiverID is the key found through the bank account,
                // or NULL when that lookup came back empty.
                this.MyORIS_Tools.RunSQLCommand(LParam_SQL, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // ErrorAnalizer is checked right after the header insert. A false result ends the
                // fill before the key read-back, so a failed header never gets line items.
                if (ErrorAnalizer() == false) return false;

                // The proforma key is read back as MAX after the insert, like the other fills.
                // This holds only while nothing else writes to OA_Transactions meanwhile. Line
                // items below use this key.
                NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // TreePointTransactionID collects text pairs of source Tree_Point and new key. For
                // example, Tree_Point "17" and key 905 give "17,905". Every fill method in this
                // file appends in this same format.
                TreePointTransactionID.Add(TransactionRow["Tree_Point"].ToString().Trim() + "," + NewKey);
                /////////////////// FILL OA_ManagerialEntries  ///////////////
                System.Data.DataRow[] doc2Row = SourceTD2.Select("DOC = '3' AND REC = '" + TransactionRow["POINTER"].ToString().Trim().Replace("'", "''") + "'");
                // Lines are matched on text. DOC must be '3' and REC must equal the header's
                // trimmed POINTER, with quotes doubled. A header with no matching lines is still
                // kept, just without entries.
                foreach (System.Data.DataRow itemRow in doc2Row)
                {
                    #region FILL OA_ManagerialEntries
                    //------------ OA_ItemslID  -> OA_Items
                    string LParam_OA_ItemsID = this.MyORIS_Tools.GetValue(@"SELECT OA_ItemsID FROM [OA_Items] WHERE Name = N'" + itemRow["NAME"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                    // Items are matched by exact trimmed NAME. An unknown name creates a new
                    // OA_Items row, and later lines with the same name then find that row here
                    // instead of creating another.
                    if (LParam_OA_ItemsID == "")
                    {
                        //------------ Insert OA_Items --------------------
                        string LParam_SQL1 = @"INSERT INTO [OA_Items] (Name) " +
                                             @" VALUES (N'" + itemRow["NAME"].ToString().Trim().Replace("'", "''") + @"')";
                        // Only Name is given at insert time. The Code is set by the UPDATE below
                        // once the new key is known.
                        this.MyORIS_Tools.RunSQLCommand(LParam_SQL1, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                        // A failure here stops the fill before the key read-back, so no Code
                        // update and no entry run for this item.
                        if (ErrorAnalizer() == false) return false;

                        //------------------------ Get MAX Key ---------------
                        LParam_OA_ItemsID = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_ItemsID) FROM [OA_Items]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                        //------------ Update OA_Items -- Код для элемент должен быть '['oa_itmescl.id']' --------------------
                        string LParam_SQL2Code = @"UPDATE [OA_Items] SET [Code] = N'[" + LParam_OA_ItemsID.ToString() + @"]'" +
                            @"WHERE OA_ItemsID = " + LParam_OA_ItemsID.ToString();
                        // The Code is the new key in square brackets, so key 57 gives "[57]". The
                        // SELECT below reads this Code back, and the entry stores it in ItemCode.
                        this.MyORIS_Tools.RunSQLCommand(LParam_SQL2Code, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                        // Stopping here leaves the new item without a Code, and no entry is
                        // written for it.
                        if (ErrorAnalizer() == false) return false;
                    }
                    //--Код элемент
                    string LParam_ItemsCode = this.MyORIS_Tools.GetValue(@"SELECT Code FROM [OA_Items] WHERE OA_ItemsID = " + LParam_OA_ItemsID, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                    //------------ OA_StockUnitsID  -> OA_StockUnits
                    string LParam_OA_StockUnitsID = this.MyORIS_Tools.GetValue(@"SELECT OA_StockUnitsID FROM [OA_StockUnits] WHERE Unit = N'" + itemRow["DIM"].ToString().Trim().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                    // Units are matched by trimmed DIM text against OA_StockUnits.Unit. A missing
                    // unit is inserted and its key taken as MAX, as for items, but no Code step
                    // follows.
                    if (LParam_OA_StockUnitsID == "")
                    {
                        //------------ Insert OA_StockUnits --------------------
                        string LParam_SQL2 = @"INSERT INTO [OA_StockUnits] (Unit) " +
                                             @" VALUES (N'" + itemRow["DIM"].ToString().Trim().Replace("'", "''") + @"')";
                        // An empty DIM also goes through this path. It is matched and stored as an
                        // empty Unit, like any other text.
                        this.MyORIS_Tools.RunSQLCommand(LParam_SQL2, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                        // A failure here stops the fill before the entry that would point to this
                        // unit.
                        if (ErrorAnalizer() == false) return false;

                        //------------------------ Get MAX Key ---------------
                        LParam_OA_StockUnitsID = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_StockUnitsID) FROM [OA_StockUnits]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                    }

                    //------------ Insert OA_ManagerialEntries --------------------
                    string LParam_SQL3 = @"INSERT INTO [OA_ManagerialEntries] (Item,ItemCode,OA_ItemsID,OA_StockUnitsID,Quantity,Price,Amount,OA_TransactionsID) " +
                                         @" VALUES (N'" + itemRow["NAME"].ToString().Trim().Replace("'", "''") + @"',
                                                            N'" + LParam_ItemsCode.Replace("'", "''") + @"','" + LParam_OA_ItemsID + @"','" + LParam_OA_StockUnitsID + @"',
                                                            '" + itemRow["QTY"].ToString().Trim().Replace("'", "''") + @"','" + itemRow["COST"].ToString().Trim().Replace("'", "''") + @"',
                                                             '" + itemRow["PRISE"].ToString().Trim().Replace("'", "''") + @"','" + NewKey + @"')";
                    // The entry stores the item name as text next to the item and unit keys.
                    // Quantity comes from QTY, Price from COST and Amount from PRISE. NewKey, read
                    // after this header's insert, links the entry to its header.
                    this.MyORIS_Tools.RunSQLCommand(LParam_SQL3, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                    // A failed entry ends the whole fill. Entries already written for this header
                    // remain, and later lines are not attempted.
                    if (ErrorAnalizer() == false) return false;
                    #endregion
                }
            }
            #endregion --------- PROFORMAINVOICE ------------------
            // Reached only when every insert and update reported success, or when there were no
            // doc '3' rows.
            return true;
        }

        /// <summary>
        /// Turns each SourceTD row with doc '2' into one OA_Transactions row under the cash income
        /// transaction type. There are no line items, and no lookup table is added to. Unmatched
        /// lookups become NULL, or 1 for the currency. Returns false at the first failure
        /// ErrorAnalizer reports, and true otherwise.
        /// </summary>
        private bool Fill_CASH_INCOME(System.Data.DataTable SourceTD)
        {
            #region ===== DOCUMENTS -> OA_Transactions (CASH_INCOME OPERATIONS) =====
            int Public_ReceiveOperationCounter = 1;
            // Progress uses the same scheme as the proforma fill: a 1-based position and a step of
            // one hundredth of the doc '2' rows, which is zero below 100 rows.
            long Public_ReceiveStepLoader = SourceTD.Select("doc = '2'").Length / 100;

            //------------- TransactionTypeGUID -> OA_TransactionTypesID
            string CashorderTransactionTypesID = this.MyORIS_Tools.GetValue(@"SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = 'E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

            // The doc '2' filter is evaluated three times, for the step, the count and the loop,
            // and all three see the same rows while SourceTD is unchanged.
            int RecordCount = SourceTD.Select("doc = '2'").Length;
            foreach (System.Data.DataRow TransactionRow in SourceTD.Select("doc = '2'"))
            {
                // The zero guard again prevents a modulo by zero when there are fewer than 100
                // rows.
                if (Public_ReceiveStepLoader != 0 && Public_ReceiveOperationCounter % Public_ReceiveStepLoader == 0)
                {
                    // "(income)" in the label marks this pass on the status bar apart from the
                    // other fills.
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions(income). " +
                        this.MyDORVOTRO_Interface.TextualProgress(RecordCount, Public_ReceiveOperationCounter, 20, ".", "|") + " " + RecordCount.ToString() + "/" + Public_ReceiveOperationCounter.ToString());
                }
                // The counter is raised after the check, so the next row is compared with the next
                // position.
                Public_ReceiveOperationCounter++;

                //------------ CurrenciesID -------------------------
                int LParam_CurrenciesID = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue(@"SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + TransactionRow["mon_type"].ToString().Replace("'", "''") + @"'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout));
                // A currency ID of 0 falls back to 1, so OA_CurrenciesID is never 0 in the insert.
                // A result of 0 becomes 1, while 3 stays 3. The raw mon_type text is still stored
                // in the Currency column.
                LParam_CurrenciesID = (LParam_CurrenciesID == 0) ? 1 : LParam_CurrenciesID;

                //------------ CashflowCategories -------------------
                string LParam_CashflowCategories = this.MyORIS_Tools.GetValue(@"SELECT OA_CashflowCategoriesID FROM [OA_CashflowCategories] WHERE Abridgment = N'" + TransactionRow["to_bank_acc"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);


                //------------- DocumentNumber
                string LParam_DocumentNumber = ((TransactionRow["numb"].ToString().Trim() == "0") ? "1" : TransactionRow["numb"].ToString().Trim());

                //------------ PaymentSourceBankID -> OA_Accounts
                string LParam_PaymentSourceBankID = this.MyORIS_Tools.GetValue(@"SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = '" + TransactionRow["to_acc"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                //------------ Insert OA_Transactions --------------------
                string LParam_SQL = @"INSERT INTO [OA_Transactions] " +
                                         @"(NumericDocumentNumber,DocumentNumber,DocumentDate,Payer,AdditionalInfo," +
                                         @"OA_AccountsID,PurposeCode,DocumentComment,Amount,Currency,OA_CurrenciesID,OA_CashflowCategoriesID,OA_TransactionTypesID) " +
                                         @" VALUES ('" + this.MyORIS_Tools.GetIntValue(LParam_DocumentNumber) + @"',N'" + LParam_DocumentNumber.Replace("'", "''") + @"'," +
                                         (((TransactionRow["date"].ToString() == "") || (TransactionRow["date"].ToString() == "0-00-00 00:00:00")) ? "NULL," : "'" + TransactionRow["date"].ToString().Replace("'", "''") + "',") +
                                         @"N'" + TransactionRow["fr_"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["fr_bank"].ToString().Trim().Replace("'", "''") + @"',
                                                  " + ((LParam_PaymentSourceBankID == "") ? "NULL," : "'" + LParam_PaymentSourceBankID + "',") +
                                      @"'" + TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["task"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["price"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + TransactionRow["mon_type"].ToString().Trim().Replace("'", "''") + @"',
                                     " + LParam_CurrenciesID + @",
                                     " + ((LParam_CashflowCategories == "") ? "NULL" : LParam_CashflowCategories) + @",
                                    '" + CashorderTransactionTypesID + @"')";
                // Payer comes from fr_, AdditionalInfo from fr_bank and PurposeCode from
                // to_indcode. OA_AccountsID is the account found by to_acc, quoted, or NULL when
                // not found. The cash flow category, found by matching to_bank_acc against
                // Abridgment, is placed unquoted, or NULL. The currency ID goes in as a bare
                // number.
                this.MyORIS_Tools.RunSQLCommand(LParam_SQL, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // Any failure reported after this insert ends the fill with false. Rows already
                // inserted by earlier passes of the loop stay as they are.
                if (ErrorAnalizer() == false) return false;
                // The key is read only after a successful insert. It is local to this pass, since
                // nothing else in this method uses it.
                string NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The pair uses the same "Tree_Point,key" format as the proforma fill, with
                // Tree_Point trimmed.
                TreePointTransactionID.Add(TransactionRow["Tree_Point"].ToString().Trim() + "," + NewKey);
            }
            #endregion --------- End CASH_INCOME OPERATIONS --
            // Reached when every doc '2' row was inserted, or when there were none.
            return true;
        }
        /// <summary>
        /// Turns each SourceTD row with doc '6' into one OA_Transactions row under the cash outlay
        /// transaction type. It follows the cash income flow, with the same lookups and the same
        /// currency fallback. Its columns differ: Receiver takes fr_, Document takes fr_val_acc and
        /// DateAndPlace takes to_val_acc. Returns false at the first reported failure, and true
        /// otherwise.
        /// </summary>
        private bool Fill_CASH_OUTLAY(System.Data.DataTable SourceTD)
        {
            #region ===== DOCUMENTS -> OA_Transactions (CASH OUTLAY OPERATIONS) =====
            int Public_ReceiveOperationCounter = 1;
            // The step is the doc '6' row count divided by 100, so 1,000 rows refresh the label
            // every 10 rows.
            long Public_ReceiveStepLoader = SourceTD.Select("doc = '6'").Length / 100;

            //------------- TransactionTypeGUID -> OA_TransactionTypesID
            string CashorderTransactionTypesID = this.MyORIS_Tools.GetValue(@"SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = N'FB8EB091-B40A-459E-986B-336C4EEC0E48'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

            // The count feeds the label total. It matches the loop because it uses the same doc
            // '6' filter on the same table.
            int RecordCount = SourceTD.Select("doc = '6'").Length;
            foreach (System.Data.DataRow TransactionRow in SourceTD.Select("doc = '6'"))
            {
                // Zero-step guard: below 100 rows the label is never refreshed during this pass.
                if (Public_ReceiveStepLoader != 0 && Public_ReceiveOperationCounter % Public_ReceiveStepLoader == 0)
                {
                    // "(Outlay)" in the label marks this pass on the status bar.
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions(Outlay). " +
                        this.MyDORVOTRO_Interface.TextualProgress(RecordCount, Public_ReceiveOperationCounter, 20, ".", "|") + " " + RecordCount.ToString() + "/" + Public_ReceiveOperationCounter.ToString());
                }
                // As in the other fills, the counter moves after the check, so the label shows
                // 1-based positions.
                Public_ReceiveOperationCounter++;

                //------------ CurrenciesID -------------------------
                int LParam_CurrenciesID = this.MyORIS_Tools.GetIntValue(this.MyORIS_Tools.GetValue(@"SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + TransactionRow["mon_type"].ToString().Replace("'", "''") + @"'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout));
                // The same fallback as cash income applies: a currency ID of 0 becomes 1 before it
                // is written as a bare number.
                LParam_CurrenciesID = (LParam_CurrenciesID == 0) ? 1 : LParam_CurrenciesID;

                //------------ CashflowCategories -------------------
                string LParam_CashflowCategories = this.MyORIS_Tools.GetValue(@"SELECT OA_CashflowCategoriesID FROM [OA_CashflowCategories] WHERE Abridgment = N'" + TransactionRow["to_bank_acc"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);


                //------------- DocumentNumber
                string LParam_DocumentNumber = ((TransactionRow["numb"].ToString().Trim() == "0") ? "1" : TransactionRow["numb"].ToString().Trim());

                //------------ PaymentSourceBankID -> OA_Accounts
                string LParam_PaymentSourceBankID = this.MyORIS_Tools.GetValue(@"SELECT OA_AccountsID FROM [OA_Accounts] WHERE Account = '" + TransactionRow["to_acc"].ToString().Replace("'", "''") + "'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                //------------ Insert OA_Transactions --------------------
                string LParam_SQL = @"INSERT INTO [OA_Transactions] " +
                                         @"(NumericDocumentNumber,DocumentNumber,DocumentDate,Receiver,AdditionalInfo,Document," +
                                         @"OA_AccountsID,DateAndPlace,PurposeCode,DocumentComment,Amount,Currency,OA_CurrenciesID,OA_CashflowCategoriesID,OA_TransactionTypesID) " +
                                         @" VALUES ('" + this.MyORIS_Tools.GetIntValue(LParam_DocumentNumber) + @"',N'" + LParam_DocumentNumber.Replace("'", "''") + @"'," +
                                         (((TransactionRow["date"].ToString() == "") || (TransactionRow["date"].ToString() == "0-00-00 00:00:00")) ? "NULL," : "'" + TransactionRow["date"].ToString().Replace("'", "''") + "',") +
                                         @"N'" + TransactionRow["fr_"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["fr_bank"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["fr_val_acc"].ToString().Trim().Replace("'", "''") + @"',
                                                  " + ((LParam_PaymentSourceBankID == "") ? "NULL," : "'" + LParam_PaymentSourceBankID + "',") +
                                      @"N'" + TransactionRow["to_val_acc"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["task"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["price"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + TransactionRow["mon_type"].ToString().Trim().Replace("'", "''") + @"',
                                    " + LParam_CurrenciesID + @",
                                     " + ((LParam_CashflowCategories == "") ? "NULL" : LParam_CashflowCategories) + @",
                                    '" + CashorderTransactionTypesID + @"')";
                // Columns and values pair by position. After DocumentDate come fr_, fr_bank,
                // fr_val_acc, the account key or NULL, to_val_acc, to_indcode, task, price and
                // mon_type, followed by the currency ID, the category key or NULL, and the type
                // ID. A column added to one list needs its value at the same place in the other.
                this.MyORIS_Tools.RunSQLCommand(LParam_SQL, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // A false from ErrorAnalizer ends the fill here, before the key is read, so no
                // pair is recorded for the failed row.
                if (ErrorAnalizer() == false) return false;
                // The key is read as MAX right after this row's insert, as in the other fills.
                string NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The pair is appended once per inserted outlay row.
                TreePointTransactionID.Add(TransactionRow["Tree_Point"].ToString().Trim() + "," + NewKey);
            }
            #endregion --------- End CASH OUTLAY OPERATIONS --
            // Reached when every doc '6' row was inserted, or when there were none.
            return true;
        }

        /// <summary>
        /// Turns each SourceTD row with doc '1' into one OA_Transactions row under its own
        /// transaction type. The receiver is looked up as an OA_DebitorCreditor key by Code equal
        /// to the trimmed to_indcode. Nothing is created when a lookup fails. Returns false at the
        /// first reported failure, and true otherwise.
        /// </summary>
        private bool Fill_BANK_TRANSFERS_FOREIGN(System.Data.DataTable SourceTD)
        {
            #region ===== DOCUMENTS -> OA_Transactions =====
            int Public_ReceiveOperationCounter = 1;
            // The step is the doc '1' row count divided by 100, and it is zero, with no refresh,
            // below 100 rows.
            long Public_ReceiveStepLoader = SourceTD.Select("doc = '1'").Length / 100;

            //------------- TransactionTypeGUID -> OA_TransactionTypesID
            string WARRANTTransactionTypesID = this.MyORIS_Tools.GetValue(@"SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = '229D16CA-96C9-4AB2-8BE9-C61FA8B724E6'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

            // This count and the loop below use the same doc '1' filter, so the label total
            // matches the rows processed.
            int RecordCount = SourceTD.Select("doc = '1'").Length;
            foreach (System.Data.DataRow TransactionRow in SourceTD.Select("doc = '1'"))
            {
                // The zero guard keeps the modulo valid on small tables.
                if (Public_ReceiveStepLoader != 0 && Public_ReceiveOperationCounter % Public_ReceiveStepLoader == 0)
                {
                    // "(Foreign)" in the label marks this pass on the status bar.
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions(Foreign). " +
                        this.MyDORVOTRO_Interface.TextualProgress(RecordCount, Public_ReceiveOperationCounter, 20, ".", "|") + " " + RecordCount.ToString() + "/" + Public_ReceiveOperationCounter.ToString());
                }
                // The counter advances for every row.
                Public_ReceiveOperationCounter++;

                //--------- получить идентификатор contractoragent -------
                string LParam_Contractor = this.MyORIS_Tools.GetValue(@"SELECT OA_DebitorCreditorID FROM [OA_DebitorCreditor] WHERE Code = '" +
                     TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                //------------- DocumentNumber
                string LParam_DocumentNumber = ((TransactionRow["numb"].ToString().Trim() == "0") ? "1" : TransactionRow["numb"].ToString().Trim());

                //------------ Insert OA_Transactions --------------------
                string LParam_SQL = @"INSERT INTO [OA_Transactions] " +
                                         @"(NumericDocumentNumber,DocumentNumber,DocumentDate,Payer,DebitTransfersAccount,PayerBankName,PayerBankCode,PayerCode," +
                                         @"Receiver,ReceiverAccount,ReceiverBankName,ReceiverBankCode,ReceiverID,DocumentComment,Amount,Currency,IntermediateBankName," +
                                         @"ReceiverBankSWIFT,DebitAmountAccount,IntermediateBankSWIFT,ReceiverBankAccount,OA_TransactionTypesID) " +
                                         @" VALUES ('" + this.MyORIS_Tools.GetIntValue(LParam_DocumentNumber) + @"',N'" + LParam_DocumentNumber.Replace("'", "''") + @"'," +
                                         (((TransactionRow["date"].ToString() == "") || (TransactionRow["date"].ToString() == "0-00-00 00:00:00")) ? "NULL," : "'" + TransactionRow["date"].ToString().Replace("'", "''") + "',") +
                                         @"N'" + TransactionRow["fr_"].ToString().Trim().Replace("'", "''") + @"',
                                                  '" + TransactionRow["fr_acc"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["fr_bank"].ToString().Trim().Replace("'", "''") + @"',
                                                  '" + TransactionRow["fr_bank_code"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["fr_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["to_"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_acc"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["to_bank"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_bank_code"].ToString().Trim().Replace("'", "''") + @"',
                                    " + ((LParam_Contractor == "") ? "NULL" : LParam_Contractor) + @",N'" + TransactionRow["task"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["price"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + TransactionRow["mon_type"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["int_bank"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + TransactionRow["swift_code"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["commis_acc"].ToString().Trim().Replace("'", "''") + @"',
                                     N'" + TransactionRow["to_strit"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["fr_strit"].ToString().Trim().Replace("'", "''") + @"',
                                    '" + WARRANTTransactionTypesID + @"')";
                // Values follow the column list by position. The receiver key goes in unquoted, or
                // NULL when the lookup was empty. After Currency come int_bank into
                // IntermediateBankName, swift_code into ReceiverBankSWIFT, commis_acc into
                // DebitAmountAccount, to_strit into IntermediateBankSWIFT and fr_strit into
                // ReceiverBankAccount. Changing a column means changing its value at the same
                // place.
                this.MyORIS_Tools.RunSQLCommand(LParam_SQL, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The first failure ends the fill with false, before any key or pair is recorded
                // for this row.
                if (ErrorAnalizer() == false) return false;
                // The key is read after a successful insert and used only for the pair below.
                string NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The pair uses the same "Tree_Point,key" format as the other fills, so all
                // document kinds end up in one list.
                TreePointTransactionID.Add(TransactionRow["Tree_Point"].ToString().Trim() + "," + NewKey);
            }
            #endregion --------- WARRANT OPERATIONS --
            // Reached when every doc '1' row was inserted, or when there were none.
            return true;
        }
        /// <summary>
        /// Turns each SourceTD row with doc '0' into one OA_Transactions row under its own
        /// transaction type. As in the foreign fill, to_indcode is used to look up the receiver
        /// key, and here it is also stored as ReceiverCode. The insert also fills tax payer fields
        /// from fr_2 and fr_indcode2, AdditionalInfo from DamInfo and TreasuryCode from SaxazCode.
        /// Returns false at the first reported failure, and true otherwise.
        /// </summary>
        private bool Fill_BANK_TRANSFERS(System.Data.DataTable SourceTD)
        {
            #region ===== DOCUMENTS -> OA_Transactions =====
            int Public_ReceiveOperationCounter = 1;
            // The step is the doc '0' row count divided by 100. For example, 99 rows give 0, so
            // there is no refresh, and 300 rows give 3.
            long Public_ReceiveStepLoader = SourceTD.Select("doc = '0'").Length / 100;

            //------------- TransactionTypeGUID -> OA_TransactionTypesID
            string PRTransactionTypesID = this.MyORIS_Tools.GetValue(@"SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = '1C4345B5-D0C3-448C-BF64-CA76E5E124EE'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

            // This count and the loop use the same doc '0' filter on the same table.
            int RecordCount = SourceTD.Select("doc = '0'").Length;
            foreach (System.Data.DataRow TransactionRow in SourceTD.Select("doc = '0'"))
            {
                // The zero guard keeps the modulo valid when there are fewer than 100 rows.
                if (Public_ReceiveStepLoader != 0 && Public_ReceiveOperationCounter % Public_ReceiveStepLoader == 0)
                {
                    // The label for this pass has no tag in parentheses, unlike the other fills.
                    this.MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions. " +
                        this.MyDORVOTRO_Interface.TextualProgress(RecordCount, Public_ReceiveOperationCounter, 20, ".", "|") + " " + RecordCount.ToString() + "/" + Public_ReceiveOperationCounter.ToString());
                }
                // The counter advances for every row, refreshed or not.
                Public_ReceiveOperationCounter++;

                //--------- получить идентификатор contractoragent -------
                string LParam_Contractor = this.MyORIS_Tools.GetValue(@"SELECT OA_DebitorCreditorID FROM [OA_DebitorCreditor] WHERE Code = '" +
                     TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"'", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);

                //------------- DocumentNumber
                string LParam_DocumentNumber = ((TransactionRow["numb"].ToString().Trim() == "0") ? "1" : TransactionRow["numb"].ToString().Trim());

                //------------ Insert OA_Transactions --------------------
                string LParam_SQL = @"INSERT INTO [OA_Transactions] " +
                                         @"(NumericDocumentNumber,DocumentNumber,DocumentDate,Payer,PayerCode,TaxPayerName,PayerBankAccount,PayerBankName,PayerBankCode,TaxPayerCode,
                                                  Receiver,ReceiverCode,ReceiverBankAccount,ReceiverBankName,ReceiverBankCode,ReceiverID,DocumentComment,Amount,AdditionalInfo,TreasuryCode,OA_TransactionTypesID) " +
                                         @" VALUES ('" + this.MyORIS_Tools.GetIntValue(LParam_DocumentNumber) + @"',N'" + LParam_DocumentNumber.Replace("'", "''") + @"'," +
                                         (((TransactionRow["date"].ToString() == "") || (TransactionRow["date"].ToString() == "0-00-00 00:00:00")) ? "NULL," : "'" + TransactionRow["date"].ToString().Replace("'", "''") + "',") +
                                         @"N'" + TransactionRow["fr_"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["fr_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["fr_2"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["fr_acc"].ToString().Trim().Replace("'", "''") + @"',
                                                  N'" + TransactionRow["fr_bank"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["fr_bank_code"].ToString().Trim().Replace("'", "''") + @"',
                                                  '" + TransactionRow["fr_indcode2"].ToString().Trim().Replace("'", "''") + @"',
                                    N'" + TransactionRow["to_"].ToString().Trim().Replace("'", "''") + @"','" + TransactionRow["to_indcode"].ToString().Trim().Replace("'", "''") + @"',
                                     '" + TransactionRow["to_acc"].ToString().Trim().Replace("'", "''") + @"',N'" + TransactionRow["to_bank"].ToString().Trim().Replace("'", "''") + @"',
                                     '" + TransactionRow["to_bank_code"].ToString().Trim().Replace("'", "''") + @"',
                                     " + ((LParam_Contractor == "") ? "NULL" : LParam_Contractor) + @",N'" + TransactionRow["task"].ToString().Trim().Replace("'", "''") + @"',
                                     '" + TransactionRow["price"].ToString().Trim().Replace("'", "''") + @"',
                                      N'" + TransactionRow["DamInfo"].ToString().Trim().Replace("'", "''") + @"',
                                     '" + TransactionRow["SaxazCode"].ToString().Trim().Replace("'", "''") + @"',
                                     '" + PRTransactionTypesID + @"')";
                // The 21 columns pair with 21 values by position. The receiver key is unquoted, or
                // NULL when the lookup was empty. Every text value is trimmed and has its quotes
                // doubled, and the date follows the same empty or "0-00-00 00:00:00" to NULL rule
                // as the other fills.
                this.MyORIS_Tools.RunSQLCommand(LParam_SQL, this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The first failure ErrorAnalizer reports ends the fill with false. Rows inserted
                // before it stay.
                if (ErrorAnalizer() == false) return false;
                // The key is read back as MAX right after this row's insert.
                string NewKey = this.MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", this.NewDataBase.DBCeConnection, this.NewDataBase.DBConnection, this.NewDataBase.CommandTimeout);
                // The pair is appended in the same "Tree_Point,key" format as the other fills.
                TreePointTransactionID.Add(TransactionRow["Tree_Point"].ToString().Trim() + "," + NewKey);
            }
            #endregion --------- PR OPERATIONS --
            // Reached when every doc '0' row was inserted, or when there were none.
            return true;
        }
    }
}
