/*
 * Brings a database up to version 7.0.0.6991 and also holds the 7.0.0.6971 step that adds turnover
 * difference columns. The 6991 step creates an OA_Status table and fills it with four status names
 * in the database's language, links transactions and many document views to it, adds
 * expense-account columns and view fields, copies item accounts into managerial entries, and
 * reworks macros, tasks and payroll fields. Every direct SQL call and the table fill pass the same
 * ActiveDatabase connections and transactions (oCeTrans, oTrans). Steps depend on order: a table
 * exists before its reference, a view before its fields, and chained renames move the current
 * holder of a name or GUID before the next one takes it. A false result from a checked call stops
 * the step at once.
 */
using System;
using System.Data;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only if every checked call succeeds, and false at the first checked call
        /// that fails, leaving later changes unapplied. Some calls treat failure as not fatal: they
        /// call ActiveDatabase.ErrorClear and go on. The helper methods and the direct SQL commands
        /// are not checked at all.
        /// </summary>
        private bool UpgradeTo_7_0_0_6991()
        {
            // The table must exist before the Name field, its index and the status rows below, so
            // a failure here ends the step, while the field and index calls only clear the error.
            if (!Upgrade_AddRemoveTables("OA_Status", true, false, true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Status", "Name", "nvarchar(50)", "false", "''", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveIndexes("OA_Status", "IndxOA_Status1", "Name", true, true)) ActiveDatabase.ErrorClear();
            // Language "1" gets the English names and "2" the Russian ones. Any other value,
            // including null, reaches the default branch. Exactly four rows are inserted in every
            // branch.
            switch (ActiveDatabase.DatabaseLanguage)
            {
                case "1":
                    InsertStatus(@"In progress");
                    InsertStatus(@"Confirmed");
                    InsertStatus(@"Completed");
                    InsertStatus(@"Rejected");
                    break;
                case "2":
                    InsertStatus(@"Выполнение");
                    InsertStatus(@"Подтвержденный");
                    InsertStatus(@"Завершенный");
                    InsertStatus(@"Отклоненный");
                    break;
                default:
                    InsertStatus(@"მომზადება");
                    InsertStatus(@"დადასტურებული");
                    InsertStatus(@"დასრულებული");
                    InsertStatus(@"უარყოფილი");
                    break;
            }

            // The nullable OA_StatusID column is added before the reference that uses it. The
            // reference to OA_Status comes only after that table was created at the top of the
            // method.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_StatusID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_StatusID", "OA_StatusID", "OA_Status", true)) return false;
            // Points the business trip view at the JaldaDor DLL. The return value of
            // RunSQLCommand is not checked.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [DLL]=N'JaldaDor' WHERE [ViewName]=N'ViewOA_BusinessTrip'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The same expense-account column goes onto OA_Items, with a reference to OA_Accounts,
            // and onto OA_ManagerialEntries without one. Failure to add either column is cleared,
            // but a failed reference stops the step.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_AccountsIDExpenseAccount", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveReference("OA_Items", "FK_OA_Items_OA_AccountsIDExpenseAccount", "OA_AccountsIDExpenseAccount", "OA_Accounts", true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_AccountsIDExpenseAccount", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();


            // The view over OA_Status has to exist before its two fields are added. It is
            // registered with the same JaldaDor DLL name that the UPDATE above writes for the
            // business trip view.
            if (!Upgrade_AddRemoveViews("ViewOA_Status", "OA_Status", "Status", true, "JaldaDor")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Status", "", "OA_StatusID", "OA_StatusID", "99a55972-9022-4507-8d7a-7cb2b6aa7e31", false, true, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Status", "", "Name", "Name", "c79eae87-f253-4ded-8113-6bd158db29b6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // The same SequenceNumber field, each with its own GUID, goes into six operation item
            // views. All six calls share the same flag values.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "SequenceNumber", "SequenceNumber", "18c02c8c-abc3-4260-b5e9-44ba64e13550", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "SequenceNumber", "SequenceNumber", "3940b3ef-e129-4685-9555-0cfbb54bc6fc", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "SequenceNumber", "SequenceNumber", "01f79ca9-d318-4621-907a-49423fb97570", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuersItems ", "", "SequenceNumber", "SequenceNumber", "ab7c49b6-97bb-4a0f-b3e9-55a40541364b", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfersItems ", "", "SequenceNumber", "SequenceNumber", "5f6edc9b-c04c-4bbf-aa5e-e61d9edc5925", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems ", "", "SequenceNumber", "SequenceNumber", "f4ae44f9-d01e-4ada-8b93-658b6988c33c", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            // Each view gets two fields here: the raw OA_AccountsIDExpenseAccount column and a
            // caption field. The caption field shows the Account column of OA_Accounts through
            // that id. The last caption call uses the 6eec… identifier, the same one used for that
            // caption in ViewOA_FixedAssets.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_AccountsIDExpenseAccount", "OA_AccountsIDExpenseAccount", "37797e13-109a-4833-86c2-4069520b11bb", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Item write-off expense account", "OA_AccountsIDExpenseAccount", "37797e13-109a-4833-86c2-4069520b11bb", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_AccountsIDExpenseAccount", "OA_AccountsIDExpenseAccount", "37797e13-109a-4833-86c2-4069520b11bb", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Item write-off expense account", "OA_AccountsIDExpenseAccount", "6eec5cc2-48ef-4115-b668-eb53d1426061", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "OA_AccountsIDExpenseAccount", "OA_AccountsIDExpenseAccount", "37797e13-109a-4833-86c2-4069520b11bb", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Item write-off expense account", "OA_AccountsIDExpenseAccount", "6eec5cc2-48ef-4115-b668-eb53d1426061", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 22, false, false, true, "-1")) return false;


            // Each of the two field names goes through two calls. The first pair passes an empty
            // source column, an empty identifier and false in the next-to-last flag. The second
            // pair passes OA_AccountsID, a GUID and true. The backfill runs only after these view
            // changes.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Material parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "MaterialOA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "MaterialOA_AccountsID", "OA_AccountsID", "12dee924-bc66-412b-bedf-76471a108945", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Material parent account", "OA_AccountsID", "d796ecb4-5ca9-4f61-95a6-3dfe6edca78a", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 22, false, false, true, "-1")) return false;
            // Its result is not checked, so a failed backfill does not stop the upgrade.
            UpdateAccountsInManufacturingExecutionBOM();


            // Adds the status id and its display field to fourteen document views. The helper
            // ignores the results of its calls.
            InsertStatusIntoView("ViewOA_AcceptOperations");
            InsertStatusIntoView("ViewOA_BankTransferForeign");
            InsertStatusIntoView("ViewOA_BankTransfers");
            InsertStatusIntoView("ViewOA_CashIncomeOrders");
            InsertStatusIntoView("ViewOA_CashOutlayOrders");
            InsertStatusIntoView("ViewOA_OrdersFromByuers");
            InsertStatusIntoView("ViewOA_OrdersOfTransfers");
            InsertStatusIntoView("ViewOA_OrdersToSupplyers");
            InsertStatusIntoView("ViewOA_ProformaInvoices");
            InsertStatusIntoView("ViewOA_ReturnFromCustomerOperations");
            InsertStatusIntoView("ViewOA_ReturnToSupplierOperations");
            InsertStatusIntoView("ViewOA_SupplyOperations");
            InsertStatusIntoView("ViewOA_TransferOperations");
            InsertStatusIntoView("ViewOA_WriteOffOperations");

            // Adds the expense account fields to three item views, with the same GUIDs for each
            // view. These results are not checked either.
            InsertExpenseAccount("ViewOA_SupplyOperationItems");
            InsertExpenseAccount("ViewOA_WriteOffOperationItems");
            InsertExpenseAccount("ViewOA_ReturnToSupplierOperationItems");

            if (!Upgrade_Task("23537291-6131-46B4-8BAE-ADBF3E487127", "22517632-CF86-4B3F-9D88-CEF4EE29D28A", "", false)) return false;
            if (!Upgrade_Task("a7c917c7-2489-472b-b98d-a6f5d7a3c682", "fa9158d3-60e8-4195-9110-6cdcddeb0a87", "", false)) return false;

            if (!Upgrade_Macro("Exchange", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            // Assigns the StyleDorvotro style, loaded from the database, to the new FormStatus
            // form.
            if (!Upgrade_Style(

                                "FormStatus", // FormName

                                "StyleDorvotro", // StyleName

                                VELVETRO.StyleTypeENUM.GridStyle) // StyleType

                ) return false;


            // Starts with the default-language text, so any language code other than "1" or "2"
            // keeps it. The text is used as the Declaration for both AI and AJ.
            string PercentK = @"დაკავების პროცენტი";
            switch (ActiveDatabase.DatabaseLanguage)
            {
                case "1":
                    PercentK = @"Percentage of deduction";
                    break;
                case "2":
                    PercentK = @"Процент удержания";
                    break;
            }


            //*******************************************************************************
            // HRPack 

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AI", "numeric(38, 8)", "true", "", true, false)) return false;
            // Unlike the earlier field additions, a failed payroll column returns false instead of
            // being cleared. The matching declaration row is inserted only after its column
            // exists.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration) VALUES (N'AI',N'" + PercentK + @"')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AJ", "numeric(38, 8)", "true", "", true, false)) return false;
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryResultFields] (Name,Declaration) VALUES (N'AJ',N'" + PercentK + @"')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Same pattern as PercentK: the default text is overwritten only for "1" and "2". The
            // result becomes the account Description and the AK declaration.
            string Persent = @"პროცენტული დაკავება";
            switch (ActiveDatabase.DatabaseLanguage)
            {
                case "1":
                    Persent = @"Persent deduction ";
                    break;
                case "2":
                    Persent = @"Вычет в процентах";
                    break;
            }
            // The account Name is always the fixed 'Persent deduction', and only Description
            // depends on the language. IsDefault is written as the string 'True'.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccounts] (Name,Description,IsDefault) VALUES (N'Persent deduction',N'" + Persent + @"','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AK", "numeric(38, 8)", "true", "", true, false)) return false;
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryResultFields] (Name,Declaration) VALUES (N'AK',N'" + Persent + @"')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_Macro("SalaryAccruedEntries", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("SalaryAccruedReport", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;




            // The rename chain runs in this order. WaybillBulkDownload is handled first, then
            // DownloadWaybillNumber is renamed onto WaybillBulkDownload, and then
            // DownloadTaxDocumentNumber is renamed onto DownloadWaybillNumber. Each target name is
            // dealt with by the call just before it.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("FormAcceptOperations_DownloadWaybillNumber", // CurrentName
                                "FormAcceptOperations_WaybillBulkDownload", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("FormAcceptOperations_DownloadTaxDocumentNumber", // CurrentName
                                "FormAcceptOperations_DownloadWaybillNumber", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            // Supply renames follow the same chain. The supply DownloadWaybillNumber macro moves
            // first, to FormAcceptOperations_TaxDocDownload. Only then does the supply
            // DownloadTaxDocumentNumber macro take its old name.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybillNumber", // CurrentName
                                "FormAcceptOperations_TaxDocDownload", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocumentNumber", // CurrentName
                                "FormSupplyOperations_DownloadWaybillNumber", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;


            // These task moves come in pairs. The task now at 68bf3db4… moves to 29c670aa… before
            // the task at 13f02777… is moved onto 68bf3db4…. The pairs at 223/230 and 249/256
            // follow the same order.
            if (!Upgrade_Task(
                                "68bf3db4-ffd2-40ce-a75f-6c8700c0d59e", // CurrentGUID
                                "29c670aa-debd-4e71-af43-f8b7219e22b0", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Task(
                                "13f02777-471f-4168-83f0-beca21dc1e56", // CurrentGUID
                                "68bf3db4-ffd2-40ce-a75f-6c8700c0d59e", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Task(
                                "b2632b49-3e09-43a8-8d3d-86971b03a4b5", // CurrentGUID
                                "940a8d7f-5f9b-4f87-85d5-9f43627c3f61", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Task(
                                "8aea5d32-b082-4b8c-9df3-d4f42d2fcf5c", // CurrentGUID
                                "b2632b49-3e09-43a8-8d3d-86971b03a4b5", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", // CurrentName
                                "", // NewName
                                "", // BaseMacroName
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Task(
                                "deb70279-0b19-452e-a346-4a0314425270", // CurrentGUID
                                "309fb98a-214b-4c7c-8d5b-a8240edf9ff7", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;

            if (!Upgrade_Task(
                                "8e92cc4c-1883-4894-bfd8-19049e3999ee", // CurrentGUID
                                "deb70279-0b19-452e-a346-4a0314425270", // NewGUID
                                "", // BaseTaskGUID
                                false) // IsActive
                 ) return false;


            // Конец HRPack
            //*******************************************************************************


            return true;
        }

        /// <summary>
        /// Fills in a missing account on managerial entries from their item's account. The rows
        /// come from transactions whose type has the GUID in the query. Each row carries the entry
        /// id, the entry account (A_…) and the item account (B_…).
        /// </summary>
        void UpdateAccountsInManufacturingExecutionBOM()
        {
            DataTable MyDataTable = new DataTable();
            // The SELECT uses ActiveDatabase.ConnectionTimeout, while the UPDATE commands in the
            // loop use CommandTimeout.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [A].[OA_ManagerialEntriesID] AS [OA_ManagerialEntriesID],[A].[OA_AccountsID] AS [A_OA_AccountsID], [B].[OA_AccountsID]  AS [B_OA_AccountsID]  FROM [OA_ManagerialEntries] AS [A] RIGHT JOIN  [OA_Items] AS [B] ON [A].[OA_ItemsID]=[B].[OA_ItemsID] WHERE [A].[OA_TransactionsID] IN  ( SELECT [OA_TransactionsID]  FROM [OA_Transactions] WHERE [OA_TransactionTypesID] IN  (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]='B5D522B1-79EE-432C-BAB3-FA42A677128E') )", MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            foreach (DataRow MyReader in MyDataTable.Rows)
            {
                // A row is updated only when the entry account reads as 0 and the item account
                // does not. For example, A_OA_AccountsID 0 with B_OA_AccountsID 57 qualifies. An
                // entry that already has 12 is left alone, and so is an item whose account reads
                // 0.
                if (MyDORVOTRO_Tools.GetIntValue(MyReader["A_OA_AccountsID"].ToString()) == 0 && MyDORVOTRO_Tools.GetIntValue(MyReader["B_OA_AccountsID"].ToString()) != 0)
                {
                    // Both ids pass through GetIntValue and are written as integers. For entry id
                    // 301 and item account 57 the command is UPDATE [OA_ManagerialEntries] SET
                    // [OA_AccountsID]=57 WHERE [OA_ManagerialEntriesID]=301.
                    MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_AccountsID]=" + MyDORVOTRO_Tools.GetIntValue(MyReader["B_OA_AccountsID"].ToString()).ToString() + " WHERE [OA_ManagerialEntriesID]=" + MyDORVOTRO_Tools.GetIntValue(MyReader["OA_ManagerialEntriesID"].ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
        }

        /// <summary>
        /// Adds one row to OA_Status with only the Name column filled. It relies on the table and
        /// its Name field having been added at the start of the 6991 step.
        /// </summary>
        void InsertStatus(string StatusName)
        {
            // Null becomes an empty name, and each single quote is doubled so the text stays
            // inside the literal: O'Neil becomes N'O''Neil'. The N prefix keeps the Georgian and
            // Cyrillic names as Unicode.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_Status] ([Name]) VALUES (N'" + (StatusName ?? "").Replace("'", "''") + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }

        /// <summary>
        /// Adds the status to one view in two fields. The raw OA_StatusID field comes first. The
        /// caption field "Status" then resolves OA_StatusID to the Name column of OA_Status. Both
        /// results are discarded, so a failure here never stops the upgrade.
        /// </summary>
        void InsertStatusIntoView(string ViewName)
        {
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_StatusID", "OA_StatusID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Status", "OA_StatusID", "cc4528e3-6e3b-4587-b7cc-e78387ca5926", false, false, false, false, "Name", "OA_Status", "", "", false, "", 0, false, false, true, "-1");
        }

        /// <summary>
        /// Adds the expense account to one item view as the raw id field plus a caption field
        /// showing Account from OA_Accounts. The GUIDs are the same for every view passed in, and
        /// the results are discarded.
        /// </summary>
        void InsertExpenseAccount(string ViewName)
        {
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_AccountsIDExpenseAccount", "OA_AccountsIDExpenseAccount", "b5293a6a-c49a-40a7-b3e7-6c9377104738", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Item write-off expense account", "OA_AccountsIDExpenseAccount", "bd33935e-ae75-4bc0-913e-67c379d12c8d", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 22, false, false, true, "-1");
        }

        /// <summary>
        /// Earlier upgrade step to 7.0.0.6971. It adds four FieldDouble turnover difference columns
        /// to ViewTurnover and applies the StyleDorvotro style to FormTurnover.
        /// </summary>
        private bool UpgradeTo_7_0_0_6971()
        {

            // All four fields share the FieldDouble source and the same flags, and differ only in
            // caption and GUID. A failure at any of them returns false before the later fields and
            // the style are applied.
            if (!Upgrade_AddRemoveViewFields("ViewTurnover", "", "Difference of turnover", "FieldDouble", "6c95e3ce-ee22-45ea-94a3-518217173b9d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewTurnover", "", "Difference of turnover equivalent", "FieldDouble", "b74e4327-f766-49fc-995b-d9b6de3add29", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewTurnover", "", "Difference of turnover equivalent2", "FieldDouble", "10003dd3-da82-4c85-ab3e-089b0412d1ff", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewTurnover", "", "Difference of turnover stock", "FieldDouble", "39aa9fdd-9ca6-4283-9abf-dc4add972814", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_Style("FormTurnover", "StyleDorvotro", VELVETRO.StyleTypeENUM.GridStyle)) return false;


            // Reached only when all four fields and the style call succeed.
            return true;
        }
    }
}
