/*
 * Two database upgrade steps of DatabaseUpgrader. Each is a chain of Upgrade_ helper calls against
 * the active database that returns false at the first failing call and true once every call
 * succeeds. UpgradeTo_6_0_0_7965 creates the OA_BinaryDocuments table with its view, view fields
 * and grid style, and adds transaction-derived fields to the two account statement views.
 * UpgradeTo_6_0_0_8078 builds on that step: it adds and back-fills
 * OA_Entries.RelatedOA_TransactionsID, registers macros, tasks and a bank row, and gives twenty
 * views a per-record count of attached binary documents. Both steps share the connection, timeout
 * and transaction objects held by ActiveDatabase, and the 8078 SQL reads OA_BinaryDocuments
 * columns that the 7965 step adds.
 */
using System;
using System.Windows.Forms;

namespace MelroRo
{
    /// <summary>
    /// მოცემული კლასი შეიცავს ოცემული სისტემის მონაცემთა ბაზის განახლების (upgrade) მეთოდებს.
    /// </summary>
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Runs the 8078 upgrade as one ordered sequence. Any helper that returns false makes the
        /// method return false at once, so every later step in the sequence is skipped. Steps that
        /// already ran are not undone here. Direct RunSQLCommand calls have no return value
        /// checked, so they cannot stop the sequence.
        /// </summary>
        private bool UpgradeTo_6_0_0_8078()
        {
            MyORIS_Interface.Progress(-1);                  // ვუთითებთ, რომ ვიწყებთ მონაცემთა ბაზის განახლებისას პროცესის შეტყობინების ზოლის გამოყენებას
            // The label names the target version, so a failure seen during the upgrade can be
            // traced to this method.
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.8078");

            // Adds a "Type" field to ViewAllStartBalances bound through OA_AccountsID. It passes
            // "Type" and "OA_Accounts" in the same argument slots that the later "Related document
            // number" call uses for DocumentNumber and OA_Transactions.
            if (!Upgrade_AddRemoveViewFields("ViewAllStartBalances", "", "Type", "OA_AccountsID", "756241ec-8f07-41bf-bc74-ee155f84f047", false, false, false, false, "Type", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            // The new column must exist before the back-fill below writes into it. If this call
            // fails, the method stops before any UPDATE runs against a missing column.
            if (!Upgrade_AddRemoveTableFields("OA_Entries", "RelatedOA_TransactionsID", "int", "True", "", true, false)) { return false; }
            // Collects, for each entry that points at another entry, the transaction that the
            // other entry belongs to. The self-join on OA_Entries maps E1's RelatedOA_EntriesID to
            // E2's OA_TransactionsID.
            System.Data.DataTable oRelatedTransactions = new System.Data.DataTable();
            // Rows whose RelatedOA_EntriesID is null are filtered out. Rows pointing at an entry
            // id that no longer exists are dropped by the inner join, so their new column is left
            // as the ALTER left it. The query runs on the active connection and transaction, so it
            // sees the column added just above.
            MyORIS_Tools.FillDataTableFromDatabase(@"SELECT E1.OA_EntriesID, E2.OA_TransactionsID FROM OA_Entries AS E1 INNER JOIN  OA_Entries AS E2 ON E1.RelatedOA_EntriesID = E2.OA_EntriesID WHERE E1.RelatedOA_EntriesID IS NOT NULL ", oRelatedTransactions, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // One UPDATE per row. For example, entry 10 with RelatedOA_EntriesID 25, where entry
            // 25 belongs to transaction 7, yields "UPDATE [OA_Entries] SET
            // [RelatedOA_TransactionsID]=7 WHERE [OA_EntriesID]=10". An empty result table means
            // no UPDATE is issued.
            foreach (System.Data.DataRow oRow in oRelatedTransactions.Rows)
                MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_Entries] SET [RelatedOA_TransactionsID]=" + oRow["OA_TransactionsID"].ToString() + @" WHERE [OA_EntriesID]=" + oRow["OA_EntriesID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Each of these two view fields is passed first with empty column and id arguments and
            // the last flag false, then again just below with a column, id and the last flag true.
            // The pair of calls must stay in this order.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Related OA_TransactionsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, true, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Related document number", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, true, false, "-1")) { return false; }

            // Second pass for both fields, now bound to the back-filled RelatedOA_TransactionsID
            // column. "Related OA_TransactionsID" shows the raw id.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Related OA_TransactionsID", "RelatedOA_TransactionsID", "b82f7d33-2066-4b1d-9122-38fc6ac9eacf", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }
            // "Related document number" is bound to the same id but also names DocumentNumber and
            // OA_Transactions, the same pattern used for the account statement fields in the 7965
            // step.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Related document number", "RelatedOA_TransactionsID", "2a95ac32-aae0-4f40-b3f8-92d9ba4937ca", false, false, false, false, "DocumentNumber", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            // FormSalaryResults WS Upload  
            if (!Upgrade_Macro(@"FormSalaryResults_ExportSalaryWSTBC", "", "", false)) { return false; }
            // Each Upgrade_Macro call here passes only the macro name with empty second and third
            // arguments. The chain still stops on the first one that fails.
            if (!Upgrade_Macro(@"FormSalaryResults_ExportSalaryWSBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormSalaryResults_ExportSalaryWSTERA", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormSalaryResults_Separator4", "", "", false)) { return false; }

            // The same name-only pattern, for the two import macros.
            if (!Upgrade_Macro(@"ImportWSFromTBC", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"ImportWSFromBOG", "", "", false)) { return false; }

            // bank transfer WS Upload  
            if (!Upgrade_Macro(@"FormBankTransferForeign_ExportPaymentForeignWSForTERA", "", "", false)) { return false; }
            // Export and separator macros for the two bank transfer forms, in the same name-only
            // form.
            if (!Upgrade_Macro(@"FormBankTransfers_ExportPaymentWSForTERA", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormBankTransfers_Separator3", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormBankTransferForeign_Separator3", "", "", false)) { return false; }

            // Unlike the calls above, this one passes "ImportFromAltaSoftware" as its second
            // argument.
            if (!Upgrade_Macro(@"terabankStatement", @"ImportFromAltaSoftware", "", false)) { return false; }
            // Names terabankStatement in its third argument, and runs after the call that handles
            // terabankStatement.
            if (!Upgrade_Macro(@"ImportWSFromTERA", "", "terabankStatement", false)) { return false; }

            // Five FixedAssets form macros, all passed by name only.
            if (!Upgrade_Macro(@"FormFixedAssets_AddNewStartBalances", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormFixedAssets_Integration", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormFixedAssets_Desintegration", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormFixedAssets_Revaluation", "", "", false)) { return false; }
            if (!Upgrade_Macro(@"FormFixedAssets_AccrueOfDepreciation", "", "", false)) { return false; }

            // The six task calls form three two-step chains. In each pair, the second call's
            // second GUID is the first call's first GUID: 40d63054 names 19f02d93, 1240f904 names
            // 9189cb00, and 9bd8c93b names 71ac91d3. Each referenced task is processed just before
            // the task that names it.
            if (!Upgrade_Task(@"19f02d93-70b2-4dbe-83a4-20a8b9032f11", "e52eeab7-70b9-4b25-a66d-4e039075569b", "", false)) { return false; }
            if (!Upgrade_Task(@"40d63054-d12d-4229-9d59-19eb4ab1aac3", "19f02d93-70b2-4dbe-83a4-20a8b9032f11", "", false)) { return false; }
            if (!Upgrade_Task(@"9189cb00-bece-4f75-a141-f2df21c92f2d", "cdc94d4e-7556-486b-a360-ffa97be4064b", "", false)) { return false; }
            if (!Upgrade_Task(@"1240f904-1598-47c5-b822-eaa947b1954a", "9189cb00-bece-4f75-a141-f2df21c92f2d", "", false)) { return false; }
            if (!Upgrade_Task(@"71ac91d3-775c-44e3-b2f9-d68d71f483b1", "7a222d0e-525c-4be6-a509-94af8592020f", "", false)) { return false; }
            if (!Upgrade_Task(@"9bd8c93b-f134-4ce0-8647-d51c3c4eff7b", "71ac91d3-775c-44e3-b2f9-d68d71f483b1", "", false)) { return false; }

            // Adds a bank row with code TEBAGE22 through raw SQL on the active transaction. Its
            // result isn't checked, so this insert neither stops the upgrade nor affects the
            // method's return value.
            MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_Banks] (Code,Name) VALUES ('TEBAGE22',N'ტერაბანკი')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // First pass over all twenty views for the field "Record related documents". Each call
            // has empty column and id arguments and false in the last three flag slots. The second
            // pass further down uses a different field name, "Record related binary documents".
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransfers", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Service", "", "Record related documents", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { return false; }

            // ViewOA_Entries, ViewOA_Transactions, ViewOA_BankTransferForeign, ViewOA_BankTransfers, ViewOA_CashIncomeOrders, ViewOA_CashOutlayOrders,
            // ViewOA_ManufacturingExecution, ViewOA_TransferOperations, ViewOA_WriteOffOperations, ViewOA_ProformaInvoices, ViewOA_ReturnFromCustomerOperations,
            // ViewOA_ReturnToSupplierOperations, ViewOA_SupplyOperations, ViewOA_AcceptOperations, ViewOA_DebitorCreditors, ViewOA_Person, ViewOA_Organizations
            // ViewOA_Items, ViewOA_FixedAssets და ViewOA_Service - სულ 20 ცხრილში ემატება მიბმული დოკუმენტების ველი
            string RecordRelatedDocuments = "Record related binary documents";
            // The column every second-pass call binds to. It resolves because each join subquery
            // below is aliased as [OA_BinaryDocuments] and exposes COUNT(*) as [Attach document].
            string RecordRelatedDocumentsRelatedColumn = "[OA_BinaryDocuments].[Attach document]";
            // Together with the next variable, this carries over from call to call. Every call
            // uses whichever subquery and join condition were assigned last, so moving a view's
            // call to another block changes what it counts.
            string RecordRelatedDocsJoinTable;
            string RecordRelatedDocsJoinCondition;

            // Record Documents
            RecordRelatedDocsJoinTable = "(SELECT [OA_TransactionsID],COUNT(*) AS [Attach document] FROM [OA_BinaryDocuments] WHERE [OA_TransactionsID] IS NOT NULL GROUP BY [OA_TransactionsID]) AS [OA_BinaryDocuments]";
            // Matches on the entry's transaction, so every entry of transaction 7 shows that
            // transaction's count of 3, not a count per entry.
            RecordRelatedDocsJoinCondition = "[OA_BinaryDocuments].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]";
            // Besides the joined subquery, this call differs from the first pass by true in the
            // eighth slot and true in the last flag.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "e2efbc64-f774-481f-97a6-d2c95d6806ac", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            // This assigns the same subquery text again. Only the join condition changes, to key
            // on OA_Transactions.
            RecordRelatedDocsJoinTable = "(SELECT [OA_TransactionsID],COUNT(*) AS [Attach document] FROM [OA_BinaryDocuments] WHERE [OA_TransactionsID] IS NOT NULL GROUP BY [OA_TransactionsID]) AS [OA_BinaryDocuments]";
            // This condition stays in force for every call through ViewOA_AcceptOperations below.
            // Each of those views is therefore joined through
            // [OA_Transactions].[OA_TransactionsID], and they differ only in view name and id.
            RecordRelatedDocsJoinCondition = "[OA_BinaryDocuments].[OA_TransactionsID]=[OA_Transactions].[OA_TransactionsID]";
            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "cd056484-072d-4da3-a9d3-eb7ca94959ef", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "f8e044e4-834d-4309-8150-16276a9ca822", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransfers", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "e717b9df-c211-4cfa-87cd-8bad508683cf", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "3e83ed10-a021-4a42-a300-3fb21b2b7799", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "3df204ae-65df-472a-aa14-704f33fc0606", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "a072dbc0-c728-4226-a57b-b8d7e3feab0d", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "68f92d45-2738-4d8a-8ad3-348adbb637da", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "de56b8cf-4c2e-4e8e-a515-d580de90f3d0", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "dbf262c7-6037-4176-9606-d609c0dec4a3", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "82f3f87f-81a4-4eee-99c8-691aeea80bf6", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "00b90d33-86dd-40ed-96de-b105e508a444", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "02e47fd6-fdba-4a3d-953b-2aa302359b5d", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "4909f1a1-cc80-4a62-a7b2-477eaee6d3a4", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            // Switches the count to documents attached by OA_DebitorCreditorID, grouped the same
            // way as the transaction count.
            RecordRelatedDocsJoinTable = "(SELECT [OA_DebitorCreditorID],COUNT(*) AS [Attach document] FROM [OA_BinaryDocuments] WHERE [OA_DebitorCreditorID] IS NOT NULL GROUP BY [OA_DebitorCreditorID]) AS [OA_BinaryDocuments]";
            // Used unchanged by the next three calls, ViewOA_DebitorCreditors, ViewOA_Person and
            // ViewOA_Organizations, all joined through [OA_DebitorCreditor].
            RecordRelatedDocsJoinCondition = "[OA_BinaryDocuments].[OA_DebitorCreditorID]=[OA_DebitorCreditor].[OA_DebitorCreditorID]";
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "a7f95aa9-79c1-4b2a-a1e5-32e0dec8096d", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "77e58cd3-44c0-4a16-b487-c2a19ab8bb81", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "ac9b1dc5-ca5c-49d4-9e34-71fe488bc111", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            // Switches the count to documents attached by OA_ItemsID. A document with both an item
            // id and a transaction id is counted once in each grouping.
            RecordRelatedDocsJoinTable = "(SELECT [OA_ItemsID],COUNT(*) AS [Attach document] FROM [OA_BinaryDocuments] WHERE [OA_ItemsID] IS NOT NULL GROUP BY [OA_ItemsID]) AS [OA_BinaryDocuments]";
            // Used unchanged by the three calls for ViewOA_Items, ViewOA_FixedAssets and
            // ViewOA_Service, all joined through [OA_Items].
            RecordRelatedDocsJoinCondition = "[OA_BinaryDocuments].[OA_ItemsID]=[OA_Items].[OA_ItemsID]";
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "4a86dfee-5885-4ca8-8b2b-d5da3c95409e", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            // This is the only call in this group that passes 1 instead of 0 in the integer slot
            // before the last four flags.
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "67c6fbf2-60bf-402f-bc13-984f9729d25f", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 1, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Service", "", RecordRelatedDocuments, RecordRelatedDocumentsRelatedColumn, "4e90eaf5-ef80-4efa-9ba4-719548bbf8ae", false, false, true, false, "", RecordRelatedDocsJoinTable, "", RecordRelatedDocsJoinCondition, false, "", 0, false, false, true, "-1")) { return false; }

            // style ების განახლება
            if (!Upgrade_Style("FormEntries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            // Three grid styles of FormEntries, whose view received the related-transaction and
            // attachment-count fields above.
            if (!Upgrade_Style("FormEntries", "StyleOrisBreaf", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormEntries", "StyleOrisShowCorrAccount", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // The remaining form styles mostly match the views that gained the attachment-count
            // field. As with every call here, the first failure returns false and skips every
            // style after it.
            if (!Upgrade_Style("FormDebitorCreditors", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormPerson", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormFixedAssets", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormTransactions", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBankTransferForeign", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBankTransfers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormCashIncomeOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormCashOutlayOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormManufacturingExecutions", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormTransferOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormWriteOffOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormProformaInvoices", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormReturnFromCustomers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormReturnToSupplierOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormSupplyOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormAcceptOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormItemsBalances", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // Reached only when every checked call above has returned true.
            return true;
        }

        /// <summary>
        /// Runs the 7965 upgrade as one ordered chain. It creates OA_BinaryDocuments and its view
        /// before any field or style refers to them. The 8078 step's subqueries read
        /// OA_DebitorCreditorID, OA_ItemsID and OA_TransactionsID from this table, so this step
        /// must have run on the database first.
        /// </summary>
        private bool UpgradeTo_6_0_0_7965()
        {
            MyORIS_Interface.Progress(-1);                  // ვუთითებთ, რომ ვიწყებთ მონაცემთა ბაზის განახლებისას პროცესის შეტყობინების ზოლის გამოყენებას
            // Same progress and status pattern as the 8078 step, with this method's target version
            // in the label.
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.7965");

            // OA_BinaryDocuments
            if (!Upgrade_AddRemoveTables(@"OA_BinaryDocuments", true, false, true)) { return false; }
            // Each column call follows the table call, so it always adds to an existing table. The
            // three int columns are the keys the attachment-count subqueries later group by.
            // "Image" has the SQL Server image type, and "Comment" and "Type" are nvarchar
            // columns.
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "Comment", "nvarchar(255)", @"True", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "Type", "nvarchar(50)", @"True", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "OA_DebitorCreditorID", "int", @"True", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "OA_ItemsID", "int", @"True", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "OA_TransactionsID", "int", @"True", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields(@"OA_BinaryDocuments", "Image", "image", @"True", "", true, false)) { return false; }

            // The view is created over OA_BinaryDocuments after all of its columns exist, so the
            // field calls below can bind to them.
            if (!Upgrade_AddRemoveViews("ViewOA_BinaryDocuments", "OA_BinaryDocuments", "ViewOA_BinaryDocuments", true, "JaldaDor")) { return false; }
            // The id field is the only one here with true in the seventh slot.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "OA_BinaryDocumentsID", "OA_BinaryDocumentsID", "e5d4e1b3-663e-46cb-af41-846ba2750ee0", false, true, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            // Comment is the only field in this group that passes 22 instead of 0 in the integer
            // slot.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "Comment", "Comment", "1dbca513-4c00-4f2d-9121-6e4c3c83878e", false, false, false, false, "", "", "", "", false, "", 22, false, false, true, "-1")) { return false; }
            // The remaining fields are bound one-to-one to the same-named table columns. The Image
            // column gets no view field in this method.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "Type", "Type", "3bfcfbb0-656f-43b3-90aa-5235b0f49d22", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "OA_DebitorCreditorID", "OA_DebitorCreditorID", "cd1c519f-6f46-40a5-98eb-01073d608ec1", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "OA_ItemsID", "OA_ItemsID", "aeadc725-b609-48db-af76-6cb86d15a5ea", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "OA_TransactionsID", "OA_TransactionsID", "9f649ec8-311e-40a0-addb-019beeb8ccf0", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // style ების განახლება
            if (!Upgrade_Style("FormBinaryDocuments", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            // The two account statement styles are set here, before the view fields below are
            // added to their views.
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormAccountStatement", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // All three fields are bound through OA_TransactionsID and name a column of
            // OA_Transactions: DocumentNumber, RS_Waybill_Number and RS_VAT_Number.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Document number", "OA_TransactionsID", "158d6572-6fd6-47b0-8726-4651375cd2b6", false, false, false, false, "DocumentNumber", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "RS Waybill number", "OA_TransactionsID", "387d4da5-5f47-41c0-ac14-75f6f52f2102", false, false, false, false, "RS_Waybill_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "RS VAT number", "OA_TransactionsID", "646c3adc-8296-4402-bbeb-c1a138899511", false, false, false, false, "RS_VAT_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // The same three fields with the same source columns, added to the detailed statement
            // view under their own ids.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Document number", "OA_TransactionsID", "28fb1782-a20c-4222-b17d-fcd0a48cb0fc", false, false, false, false, "DocumentNumber", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "RS Waybill number", "OA_TransactionsID", "33a6899c-5ca7-479b-b240-40c163df727c", false, false, false, false, "RS_Waybill_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "RS VAT number", "OA_TransactionsID", "76b57172-e8f8-486c-9480-5f610a27a797", false, false, false, false, "RS_VAT_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // Reached only when every call in this chain has returned true.
            return true;
        }
    }
}
