/*
 * Schema and data upgrade steps for database versions 6.0.0.6280 through 6.0.0.6674, each a
 * private method on the partial DatabaseUpgrader, listed here from the newest version down. Every
 * step starts the loading spinner, shows its target version in the status bar and then runs a
 * fixed sequence of helper calls for table columns, view fields, macros, tasks, styles and foreign
 * keys. Raw SQL goes through MyORIS_Tools with ActiveDatabase's connections, timeout and current
 * transaction objects, so it runs inside the same open transaction. A helper that returns false
 * makes the step return false at once, and the later calls in that step are not run. BreakProgress
 * is the counterpart: it rolls that transaction back and resets the spinner, the status label and
 * News.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.ServiceProcess;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;


namespace MelroRo
{
    public partial class DatabaseUpgrader : Object
    {
        /// <summary>
        /// Raises a database to 6.0.0.6674. It first adds the int column FieldInt to
        /// OA_ManagerialEntries. It then defines an ErrorPointer field over the expression FieldInt
        /// in five operation-item and entry views, each with its own identifier. Finally it applies
        /// a long list of macros, three tasks and three grid styles. Every call is checked, and any
        /// false ends the step.
        /// </summary>
        private bool UpgradeTo_6_0_0_6674()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6674");
                                    
            // The column step comes first because the five ErrorPointer fields that follow all use
            // FieldInt as their expression, so keep this order when inserting new steps.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "FieldInt", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "ErrorPointer", "FieldInt", "d5319f9e-63fb-4867-9b7d-c4452169bcff", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "ErrorPointer", "FieldInt", "488f531a-64a0-47fb-bb78-b4011e46dcb3", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "ErrorPointer", "FieldInt", "1d51125b-a757-4deb-810f-e1065c8063f7", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "ErrorPointer", "FieldInt", "61ec4b90-3965-4900-94a8-f6d50013646b", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "ErrorPointer", "FieldInt", "cb007218-d0d6-4c8a-a3ad-d3a7037008ed", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            // Macros are handled one by one in list order. A false from any of them stops the
            // step, so the macros further down are not applied on that run.
            if (!Upgrade_Macro("FormTransferOperations_UploadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormCurrencyRates_DownloadCurrencyRate", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentInFileForTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentInFileForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentInFileForAlta", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForAlta", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForAlta", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false)) return false;
            if (!Upgrade_Macro("ImportXMLFromPCB", "", "", false)) return false;
            if (!Upgrade_Macro("ImportXMLFromAS", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSFromTBC", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSFromBOG", "", "", false)) return false;
            if (!Upgrade_Macro("ImportXMLFromTBC", "", "", false)) return false;
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) return false;
            if (!Upgrade_Macro("Premium", "", "", false)) return false;
            if (!Upgrade_Macro("FormCurrencies_CorrectRate2", "", "", false)) return false;
            if (!Upgrade_Macro("FormCurrencyRates_CorrectRate2", "", "", false)) return false;

            // The identifiers are passed as literals. The first two tasks leave the second
            // argument empty, while the third task leaves the third argument empty, so keep each
            // triple intact when editing.
            if (!Upgrade_Task("4ce6f955-3a70-44e7-a761-ddf78b4708be", "", "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", false)) return false;
            if (!Upgrade_Task("a43b79d7-eb7e-48a5-a9dd-46e8dc8b3714", "", "67adfbe6-f807-4c75-92b9-d7e72957bec2", false)) return false;
            if (!Upgrade_Task("9febf26a-7f33-4a4f-8bf6-7e94fd90a16d", "ebab1b5d-433b-4f03-9171-2b852ab1f457", "", false)) return false;

            // Three detail forms get the StyleOris grid style, the same name that the 6.0.0.6348
            // step writes into the default style rows.
            if (!Upgrade_Style("FormWaybillDetails", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormVATInvoiceDetails", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormVATInvoiceDetailsWaybill", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            return true;
        }

        /// <summary>
        /// Raises a database to 6.0.0.6612. It applies one macro and a grid style for FormEntries,
        /// adds three correspondent-account fields to ViewOA_Entries, and then fills in missing
        /// accounts on managerial entries from their items. Only the helper calls are checked. This
        /// method does not inspect the results of the backfill loop's commands, and it returns true
        /// once the loop ends.
        /// </summary>
        private bool UpgradeTo_6_0_0_6612()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6612");

            if (!Upgrade_Macro("RS_WaybillUploader", "", "", false)) return false;

            if (!Upgrade_Style("FormEntries", "StyleOrisShowCorrAccount", StyleTypeENUM.GridStyle)) return false;

            // The first two fields expose the correspondent account's keys: OA_ItemsID with
            // OA_Items in the lookup positions, and OA_DebitorCreditorID with OA_DebitorCreditor
            // in the next call.
            if (!Upgrade_AddRemoveViewFields(
"ViewOA_Entries",
"",
"Correspondent OA_ItemsID",
"OA_ItemsID",
"e00f7057-cea4-4671-a3b6-fceb78e8cd32",
false, false, false, false,
"OA_ItemsID",
"OA_Items",
"",
"",
false,
"Correspondent account",
0,
false,
false,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_Entries",
"",
"Correspondent OA_DebitorCreditorID",
"OA_DebitorCreditorID",
"73fea002-8ebb-494d-9706-0d80b6ffdeaa",
false, false, false, false,
"OA_DebitorCreditorID",
"OA_DebitorCreditor",
"",
"",
false,
"Correspondent account",
0,
false,
false,
true,
"-1")) return false;

            // The name column picks one of three sources in order of precedence. It uses the
            // item's Code and Name when the correspondent account has OA_ItemsID, otherwise the
            // OA_DebitorCreditor Code and Name when that key is set, otherwise the account's own
            // Name. For example, an item with Code 101 and Name Cash yields '101 Cash'. The result
            // is cast to nvarchar(500), and the expression relies on the aliases OA_Accounts2,
            // OA_Items3 and OA_DebitorCreditor3 existing in the view's query.
            if (!Upgrade_AddRemoveViewFields(
"ViewOA_Entries",
"",
"Correspondent account name",
"CAST((CASE WHEN [OA_Accounts2].[OA_ItemsID] IS NOT NULL THEN [OA_Items3].[Code]+ ' ' + [OA_Items3].[Name] WHEN [OA_Accounts2].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor3].[Code]+ ' ' + [OA_DebitorCreditor3].[Name] ELSE [OA_Accounts2].[Name] END)AS nvarchar(500))",
"e6ebec6f-cbde-4a6a-9887-d590885fece5",
false, false, true, false,
"",
"",
"",
"",
false,
"CorrAccountID",
0,
false,
false,
true,
"-1")) return false;

            // Selects managerial entries that have an item but no account, together with the
            // account set on that item. The WHERE test on [OA_Items].[OA_AccountsID] discards any
            // row the RIGHT JOIN kept without a matching item, so every returned row carries a
            // non-null account. The query is given the current transaction objects.
            DataTable dt = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ManagerialEntries].[OA_ManagerialEntriesID],[OA_Items].[OA_AccountsID]FROM [OA_Items] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID]WHERE [OA_ManagerialEntries].[OA_ItemsID] IS NOT NULL AND [OA_ManagerialEntries].[OA_AccountsID] IS NULL AND [OA_Items].[OA_AccountsID] IS NOT NULL  ", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Issues one UPDATE per row, and an empty result leaves the table untouched. Both ids
            // pass through Convert.ToInt64 before being joined into the SQL text. For example,
            // entry 15 whose item points at account 42 gives SET [OA_AccountsID]=42 WHERE
            // [OA_ManagerialEntriesID]=15.
            foreach (DataRow item in dt.Rows)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_AccountsID]=" + Convert.ToInt64(item["OA_AccountsID"]).ToString() + " WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + Convert.ToInt64(item["OA_ManagerialEntriesID"]).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            return true;
        }

        /// <summary>
        /// Raises a database to 6.0.0.6591 by adding three fields to both
        /// ViewOA_TransferOperationItems and ViewOA_ReturnFromCustomerOperationItems: RS item code,
        /// RS item name and RS item unit, over the columns ItemCode, Item and Unit. Each call names
        /// OA_Accounts in the table position. The same three identifiers are used in both views, so
        /// each field keeps one identifier across the pair.
        /// </summary>
        private bool UpgradeTo_6_0_0_6591()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6591");

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_TransferOperationItems",
                "",
                "RS item code",
                "ItemCode",
                "d76b2757-0b60-4389-b619-24eb30d9503c",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_TransferOperationItems",
                "",
                "RS item name",
                "Item",
                "272d4666-3c44-49c2-8041-064d6bd0ea6d",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_TransferOperationItems",
                "",
                "RS item unit",
                "Unit",
                "b5d6cfc3-0f58-4704-a6e7-0a51373f7204",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            // Repeats the three definitions above for the return-from-customer view, with the same
            // arguments apart from the view name.
            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_ReturnFromCustomerOperationItems",
                "",
                "RS item code",
                "ItemCode",
                "d76b2757-0b60-4389-b619-24eb30d9503c",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_ReturnFromCustomerOperationItems",
                "",
                "RS item name",
                "Item",
                "272d4666-3c44-49c2-8041-064d6bd0ea6d",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_ReturnFromCustomerOperationItems",
                "",
                "RS item unit",
                "Unit",
                "b5d6cfc3-0f58-4704-a6e7-0a51373f7204",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                0,
                false,
                false,
                true,
                "-1")) return false;

            return true;
        }

        /// <summary>
        /// Raises a database to 6.0.0.6553. It applies two macros and adds the int column
        /// OA_AccountsIDTo to OA_ManagerialEntries. Then, for five operation-item views, it
        /// redefines the OA_AccountsID and Register parent account fields. The transfer view also
        /// gets OA_AccountsIDTo and Parent account for destination item.
        /// </summary>
        private bool UpgradeTo_6_0_0_6553()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6553");

            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormTurnover_DrillDownEntries", "", "", false)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_AccountsIDTo", "int", "true", "", true, false)) return false;

            // Each view follows the same order. First come two bare calls with an empty
            // expression, identifier and lookup values for the two field names, and then the full
            // definitions of those same names, so in each view the full definitions are the last
            // ones applied.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "OA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
                        
            if (!Upgrade_AddRemoveViewFields(
"ViewOA_TransferOperationItems",
"",
"OA_AccountsID",
"OA_AccountsID",
"1d5f0879-d891-4b7a-b4b3-046c598fe662",
false, false, false, false,
"",
"OA_Accounts",
"",
"",
false,
"",
1,
false,
true,
true,
"-1")) return false;

            // Defined over the same OA_AccountsID column as the previous field, but with Account
            // in the first lookup position and 22 rather than 1 in the numeric position. The same
            // pattern repeats in the other four views.
            if (!Upgrade_AddRemoveViewFields(
"ViewOA_TransferOperationItems",
"",
"Register parent account",
"OA_AccountsID",
"1d5f0879-d891-4b7a-b4b3-046c598fe662",
false, false, false, false,
"Account",
"OA_Accounts",
"",
"",
false,
"",
22,
false,
false,
true,
"-1")) return false;

            // Only the transfer view gets this destination pair, which reads the OA_AccountsIDTo
            // column. Its two fields are defined directly, without the bare calls that precede the
            // other pairs.
            if (!Upgrade_AddRemoveViewFields(
"ViewOA_TransferOperationItems",
"",
"OA_AccountsIDTo",
"OA_AccountsIDTo",
"b450920e-18dc-4dae-b164-c78fa4c703c1",
false, false, false, false,
"",
"OA_Accounts",
"",
"",
false,
"",
1,
false,
true,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_TransferOperationItems",
"",
"Parent account for destination item",
"OA_AccountsIDTo",
"b2b80a0a-d35a-4c9c-b6b6-81a54ebe026e",
false, false, false, false,
"Account",
"OA_Accounts",
"",
"",
false,
"",
22,
false,
true,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_WriteOffOperationItems",
"",
"OA_AccountsID",
"OA_AccountsID",
"26845c0d-3188-4ae2-b6bc-96a27de49f61",
false, false, false, false,
"",
"OA_Accounts",
"",
"",
false,
"",
1,
false,
true,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_WriteOffOperationItems",
"",
"Register parent account",
"OA_AccountsID",
"65dd59ef-081e-432a-8b0c-c602e855cd48",
false, false, false, false,
"Account",
"OA_Accounts",
"",
"",
false,
"",
22,
false,
false,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "OA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_SupplyOperationItems",
"",
"OA_AccountsID",
"OA_AccountsID",
"68aeb9e1-748e-401c-9881-82bd69060baf",
false, false, false, false,
"",
"OA_Accounts",
"",
"",
false,
"",
1,
false,
true,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_SupplyOperationItems",
"",
"Register parent account",
"OA_AccountsID",
"47a657e7-4937-496a-9b01-77e5bde21626",
false, false, false, false,
"Account",
"OA_Accounts",
"",
"",
false,
"",
22,
false,
false,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_ReturnFromCustomerOperationItems",
"",
"OA_AccountsID",
"OA_AccountsID",
"47380d97-88cb-427a-b55f-abf8e2f73f22",
false, false, false, false,
"",
"OA_Accounts",
"",
"",
false,
"",
1,
false,
true,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
"ViewOA_ReturnFromCustomerOperationItems",
"",
"Register parent account",
"OA_AccountsID",
"4b0ef407-df0d-4b6e-bf19-dd482e2afa1a",
false, false, false, false,
"Account",
"OA_Accounts",
"",
"",
false,
"",
22,
false,
false,
true,
"-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_AccountsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_ReturnToSupplierOperationItems",
                "",
                "OA_AccountsID",
                "OA_AccountsID",
                "dc5841e1-918c-46e0-905d-96694e34f64c",
                false, false, false, false,
                "",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                1,
                false,
                true,
                true,
                "-1")) return false;

            if (!Upgrade_AddRemoveViewFields(
                "ViewOA_ReturnToSupplierOperationItems",
                "",
                "Register parent account",
                "OA_AccountsID",
                "97574f3c-e4af-4cc4-9610-5dd955985836",
                false, false, false, false,
                "Account",
                "OA_Accounts",
                "",
                "",
                false,
                "",
                22,
                false,
                false,
                true,
                "-1")) return false;

            return true;
        }

        /// <summary>
        /// Raises a database to 6.0.0.6472 by applying two grid styles and two macros.
        /// FormTurnover_DrillDownEntries is applied here and again in the 6.0.0.6553 step.
        /// </summary>
        private bool UpgradeTo_6_0_0_6472()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6472");

            if (!Upgrade_Style("FormAccounts", "SortOrisDebitorCreditorItem", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormDownloadWaybill", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Macro("FormTurnover_DrillDownEntries", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false)) return false;

            return true;
        }

        /// <summary>
        /// Raises a database to 6.0.0.6348. It sets up the salary field AF and applies salary
        /// macros, a task and grid styles. It also renames default style descriptions to StyleOris
        /// and clears main-entry links on non-balance entries. The two raw SQL steps followed by
        /// ErrorAnalizer stop the step on error, but the two style renames and the final entry
        /// update have no such check after them.
        /// </summary>
        private bool UpgradeTo_6_0_0_6348()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6348");

            // Gives the accrued field K a fixed Unicode declaration only when its Declaration is
            // NULL or empty. A declaration that is already set is written back unchanged, so
            // rerunning the step keeps any edits.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryAccruedFields] SET Declaration = CASE WHEN Declaration IS NULL OR Declaration = '' THEN N'პრემია' ELSE Declaration END WHERE Name = 'K'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!ErrorAnalizer(ActiveDatabase)) return false;

            // Inserts the result field AF, with the same declaration and EnablePrint 'False', only
            // when no row named AF exists, so a second run adds no duplicate.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) SELECT  N'AF',N'პრემია','False' WHERE NOT EXISTS (SELECT Name FROM [OA_SalaryResultFields] WHERE Name = 'AF')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!ErrorAnalizer(ActiveDatabase)) return false;

            // The numeric column AF on OA_SalaryResults comes after the AF row in
            // OA_SalaryResultFields, and the view field of the same name over it follows right
            // after. That view field passes -1 in the numeric position, where the other view
            // fields in this file pass 0, 1 or 22.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AF", "numeric", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AF", "AF", "b1d0dcd9-ede4-49c5-865f-7260aef7a55e", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;

            if (!Upgrade_Macro("Premium", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_PremiumReport", "", "", false)) return false;

            if (!Upgrade_Task("88f3423a-2a48-492a-8764-2a9843780db5", "894a71bf-24d5-41f0-992b-3a9a4bd73e25", "4F2C7595-BEDB-4595-9E6C-BF0CD1F85DE3", false)) return false;

            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResults", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Macro("FormTransactions_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("Exchange", "", "", false)) return false;

            // These two updates change default style rows described as OrisStyle or SortOris into
            // StyleOris, and rows whose IsDefaultStyle is not 1 keep their description. They run
            // after the salary form styles above and before FormLog and FormRecordLog.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [Description]='StyleOris'WHERE [Description]='OrisStyle' AND [IsDefaultStyle]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [Description]='StyleOris'WHERE [Description]='SortOris' AND [IsDefaultStyle]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_Style("FormLog", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormRecordLog", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            // Clears MainEntryID on every entry whose account has Nonbalance=1, and entries on
            // other accounts keep their link.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [MainEntryID]=NULL WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Nonbalance]=1)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Abandons an upgrade in progress. It rolls back the current transaction through
        /// DB_RollbackTransaction, passing both transaction fields by reference so the helper may
        /// replace them. It then stops the spinner, blanks the status bar and empties News.
        /// </summary>
        private void BreakProgress()
        {
            MyORIS_Tools.DB_RollbackTransaction(false, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            MyORIS_Interface.ProgressFinish();//Stop LoadingSpiner                
            MyORIS_Interface.SetStatusBarLabel("");
            News.Clear();
        }

        /// <summary>
        /// Raises a database to 6.0.0.6280 by working on ten foreign keys of OA_Transactions, each
        /// named by its full constraint name with the remaining strings empty and false.
        /// </summary>
        private bool UpgradeTo_6_0_0_6280()
        {
            MyORIS_Interface.Progress(-1);//Start LoadingSpiner        
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6280");

            // START Remove FK if exists
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_AcceptOperationsReceiverAddressesID", "", "", false)) return false;
            // A false from any of these calls returns before the later keys are handled and before
            // ErrorAnalizer runs.
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_AcceptOperationsSupplierAddressID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_BuyerID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_Accounts_ExpenseForWriteOffAccountsID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_AccountsTransactionReceiverCashAccountInOtherCurrencyID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_ReceiverID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_SellerID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_SupplierID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_SupplyOperationReceiverAddressesID", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_SupplyOperationSupplierAddressID", "", "", false)) return false;
            // ErrorAnalizer receives ActiveDatabase once, after all ten calls. A false from it
            // fails the step even when every call above returned true.
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            // STOP Remove FK if exists

            return true;
        }

    }
}
