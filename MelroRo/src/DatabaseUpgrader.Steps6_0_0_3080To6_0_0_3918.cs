/*
 * Schema and metadata upgrade steps, one method per target version. Each step first shows a status
 * label, then runs a fixed list of helper calls (macros, views and view fields, table columns,
 * indexes, tasks, system options, styles) and returns false at the first helper that fails, so the
 * rest of that step is not run. Steps depend on one another's results: a column added to a table
 * in one step is exposed in a view by a later one, and task GUIDs registered in the 3080 step are
 * referenced again in the 3913 step. Upgrade_DatabaseVersion writes a dotted version string into
 * OA_Parameters, and GenerateInitDBName builds the file path of an init database from the active
 * database's type and language codes.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        #region Macros and tasks updates

        /// <summary>
        /// Re-applies four macros by name. The names are lookup keys and must keep their exact
        /// spelling ("Eeasy", "Weybill"), since any other spelling passes a different name to
        /// Upgrade_Macro. If the first call fails, the other three are not attempted.
        /// </summary>
        private bool UpgradeTo_6_0_0_3918()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3918");

            if (!Upgrade_Macro("RS_WaybillUploader", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) return false;

            return true;
        }

        /// <summary>
        /// Adds two write-off views, ViewOA_WriteOffOperations over OA_Transactions and
        /// ViewOA_WriteOffOperationItems over OA_ManagerialEntries, then fills each with fields.
        /// Each view is registered before any of its fields are added. After that, the step links
        /// two tasks, adds a transaction-type column, registers write-off system options and
        /// applies two grid styles.
        /// </summary>
        private bool UpgradeTo_6_0_0_3913()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3913");


            if (!Upgrade_AddRemoveViews("ViewOA_WriteOffOperations", "OA_Transactions", "Write off operations", true, "JaldaDor")) return false;
            // Foreign keys come in pairs: a raw ID field, then a display field with the same
            // source column that pulls a column through a lookup view. Here OA_DepartmentsID is
            // followed by "Department", which reads Name from OA_Departments via
            // ViewOA_Departments. Only the first field of each new view passes true in the second
            // bool position.
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_DepartmentsID", "OA_DepartmentsID", "cfdbbf6e-9c69-4e07-a949-e7d7722d1948", false, true, false , false  , "" , "OA_Departments", ""  , "" , false, "" , 0, false, false, true , "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Department", "OA_DepartmentsID", "a2151a8e-c3ee-4e61-9b41-fa5452b5d0cb", false, false, false, false, "Name", "OA_Departments", "ViewOA_Departments", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_ExpenseForWriteOffAccountsID", "OA_ExpenseForWriteOffAccountsID", "3b39ae3b-34a1-4659-8ddc-6ae53a06d7d1", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Expense account for item write off", "OA_ExpenseForWriteOffAccountsID", "08ad7da0-24a2-49bb-8c32-fb0a27c39216", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_ExpenseAccountForFixedAssetWriteOffID", "OA_ExpenseAccountForFixedAssetWriteOffID", "72e63531-5d29-41e9-8863-8b5487474579", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Expense account for fixed asset write off", "OA_ExpenseAccountForFixedAssetWriteOffID", "db6338d6-d492-464a-a412-24adf3a9c130", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_TransactionsID", "OA_TransactionsID", "07f981a7-d4ed-4a6b-993d-d69e4c320f30", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Document date", "DocumentDate", "9ac1647c-5b5a-4de7-8f9f-89dcd1d35bd0", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_TransactionTypesID", "OA_TransactionTypesID", "1077ff94-e615-4257-a149-7497556613ee", false, false, false, false, "", "OA_TransactionTypes", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Comment", "DocumentComment", "e12cd35a-cfb1-4b89-8849-ccdd9739eb6a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Document number", "NumericDocumentNumber", "e81524e2-1960-4802-aad0-7938a02d8a3f", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "OA_CostCentreID", "OA_CostCentreID", "99b68645-ce21-4cd8-8ba7-63ba4beef80a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Cost centre", "OA_CostCentreID", "61eddddc-fa94-45b0-ae7f-acfb090e9808", false, false, false, false, "Name", "OA_CostCentre", "ViewOA_CostCentre", "", false, "", 0, false, false, true, "-1")) return false;
            // Delay, Documental confirm and Has entries are the only fields in this step that pass
            // true in the bool following the lookup-view and empty-string arguments.
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Delay", "Delay", "cc8ddb3c-e437-44ab-89c3-fcd321c74dc7", false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Documental confirm", "DocumentalConfirm", "0d143dab-66bf-430d-a673-d0dd6c0f40b7", false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "Has entries", "HasEntries", "1a08eec9-c131-4c27-9414-2a877da6de13", false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperations", "", "User", "OA_UsersID", "aece7365-f253-438e-8f2e-c86e30b8f376", false, false, false, false, "UserName", "OA_Users", "ViewOA_Users", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViews("ViewOA_WriteOffOperationItems", "OA_ManagerialEntries", "Write off operation items", true, "JaldaDor")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_ManagerialEntriesID", "OA_ManagerialEntriesID", "ee0ee2fa-8f56-4f6e-8eb1-04a3c2010855", false, true, false, false, "", "", "", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_TransactionsID", "OA_TransactionsID", "6655e90f-a201-4880-8d78-3142b139e9d1", false, false, false, false, "", "OA_Transactions", "", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_ItemsID", "OA_ItemsID", "381f8fa9-470e-4f35-9dd6-0ef7230071c7", false, false, false, false, "", "OA_Items", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_StockUnitsID", "OA_StockUnitsID", "f71713de-be54-40be-bbd2-be2fb8ac3fe2", false, false, false, false, "", "OA_StockUnits", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Unit", "OA_StockUnitsID", "2bd00ea0-6d52-4f69-81c0-d1da98254cba", false, false, false, false, "Unit", "OA_StockUnits", "ViewOA_StockUnits", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Quantity", "Quantity", "44565e3d-7b34-4825-9ccd-8b188f10fd92", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Item type", "OA_ItemsID", "b926ddb7-85a6-44d9-bc2e-7bce84c66685", false, false, false, false, "ItemType", "OA_Items", "ViewOA_Items", "", false, "", 1, false, false, true, "-1")) return false;
            // The item's account is reached in two hops. This field reads the OA_AccountsID column
            // of OA_Items through ViewOA_Items, and the next field uses OA_AccountsID as its
            // source column to show Account from ViewOA_Accounts.
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_AccountsID", "OA_ItemsID", "26845c0d-3188-4ae2-b6bc-96a27de49f61", false, false, false, false, "OA_AccountsID", "OA_Items", "ViewOA_Items", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Register parent account", "OA_AccountsID", "65dd59ef-081e-432a-8b0c-c602e855cd48", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "OA_EntriesID", "OA_EntriesID", "d1965f89-977c-461d-b0fa-5e3bf39911be", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Code", "OA_ItemsID", "94e7794f-1ce6-4232-a0aa-f86ea7f98720", false, false, false, false, "Code", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Item", "OA_ItemsID", "1be8352c-6e53-46fc-9297-b8b9f152960b", false, false, false, false, "Name", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1")) return false;


            // Tasks are chained by GUID. 741ebbce is registered as the first argument of a call in
            // UpgradeTo_6_0_0_3080 and is referenced here. 211b0ee6 is upgraded first and then
            // passed as the second argument of the next call.
            if (!Upgrade_Task("211b0ee6-9598-404b-be7c-4a8d4edc9327", "741ebbce-eb34-4c12-b54c-736a253b1240", "", false)) return false;
            if (!Upgrade_Task("73719d41-55a3-4a70-9b15-a9b0517d1092", "211b0ee6-9598-404b-be7c-4a8d4edc9327", "", false)) return false;



            // The bit column is added to OA_TransactionTypes, with "true" in the same argument
            // position as every other column added here, before the single transaction type
            // identified by GUID is upgraded.
            if (!Upgrade_AddRemoveTableFields("OA_TransactionTypes", "ContainsManagerialInformation", "bit", "true", "", true, false)) return false;
            if (!Upgrade_OA_TransactionTypes("D8EBEA85-FF7A-4459-8293-6F280D17A818")) return false;

            // The section itself is registered first, with an empty key, then two keys. Their
            // names match the two expense-account ID fields added to ViewOA_WriteOffOperations
            // above, minus the ID suffix.
            if (!Upgrade_OA_SystemOptions("WriteOffOperation", "")) return false;
            if (!Upgrade_OA_SystemOptions("WriteOffOperation", "ExpenseForWriteOffAccount")) return false;
            if (!Upgrade_OA_SystemOptions("WriteOffOperation", "ExpenseAccountForFixedAssetWriteOff")) return false;



            // Style targets are form names, optionally followed by a slash-separated path to a
            // grid inside the form.
            if (!Upgrade_Style("FormReturnToSupplierOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            return true;
        }

        /// <summary>
        /// Adds an int SequenceNumber column with default "0" to OA_EmployeePositionTitle, then
        /// exposes it in ViewOA_EmployeePositionTitle. The table column is created before the view
        /// field that names it. The second salary macro is the only one here with a non-empty
        /// second argument.
        /// </summary>
        private bool UpgradeTo_6_0_0_3907()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3907");

            if (!Upgrade_AddRemoveTableFields("OA_EmployeePositionTitle", "SequenceNumber", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeePositionTitle", "", "SequenceNumber", "SequenceNumber", "b1d80f6d-fd81-4f65-85aa-3cc261ca0d17", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "SalaryPaymentInformation", "", false)) return false;

            return true;
        }

        /// <summary>
        /// Refreshes three drill-down macros, then the retail-sale macro pair in the reverse order
        /// from UpgradeTo_6_0_0_3080. The parameters macro passes "RetailSale_Easy" as its third
        /// argument in both steps.
        /// </summary>
        private bool UpgradeTo_6_0_0_3807()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3807");

            if (!Upgrade_Macro("FormTurnover_DrillDownButtonTurnover", "", "", false)) return false;
            if (!Upgrade_Macro("FormAccounts_DrillDownButtonChartOfAccounts", "", "", false)) return false;
            if (!Upgrade_Macro("FormBalances_DrillDownButtonAccountStatementDetailed", "", "", false)) return false;

            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "RetailSale_Easy", false)) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;

            if (!Upgrade_Style("RetailSaleParameters_Eeasy/Table1/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("RetailSale_Easy/SupplyOperationTable/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            return true;
        }

        /// <summary>
        /// Adds four closing-state fields to ViewOA_Items. This step adds no table columns, so
        /// their source columns must already exist on the item table.
        /// </summary>
        private bool UpgradeTo_6_0_0_3738()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3738");

            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Close date", "CloseDate", "9205f010-abe5-4960-88b3-c45ea6f98275", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Written off", "WrittenOff", "f722bd00-29e7-49e0-bb58-2698435aeab8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Closed by desintegration", "ClosedByDesintegration", "65945ebd-870f-4653-866d-2142ef584e5d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Closed by integration", "ClosedByIntegration", "f85b50dd-0ec8-4cce-8f27-edbc07103675", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            return true;
        }

        /// <summary>
        /// Exposes in ViewOA_SalaryResults the two account columns that UpgradeTo_6_0_0_3418 adds
        /// to OA_SalaryResults.
        /// </summary>
        private bool UpgradeTo_6_0_0_3433()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3433");

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_AccountsID_AccruedSalary", "OA_AccountsID_AccruedSalary", "b8f47dcb-3f25-4c3d-9066-07368c2777b5", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_AccountsID_AccruedBulletin", "OA_AccountsID_AccruedBulletin", "de69a8a1-f368-4cac-9345-e9d00f5c550d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            return true;
        }

        /// <summary>
        /// Adds two int account columns to OA_SalaryResults and an int OA_SalaryResultsID column to
        /// OA_Entries, each with default "0". The last column is then exposed in both
        /// ViewOA_TransactionEntries and ViewOA_Entries.
        /// </summary>
        private bool UpgradeTo_6_0_0_3418()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3418");

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_AccountsID_AccruedSalary", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_AccountsID_AccruedBulletin", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_SalaryResultsID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_SalaryResultsID", "OA_SalaryResultsID", "bbd9e80a-db4a-48c4-bd3c-010fc9fbad85", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_SalaryResultsID", "OA_SalaryResultsID", "8f8e52ee-33a3-44c2-b8c0-116baca67606", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            return true;
        }

        /// <summary>
        /// Declared without an access modifier, so it is private like the other steps. Reworks the
        /// account-balance unit columns, moves the corresponding account of OA_Transactions into
        /// OA_AccountsID, and rebuilds the corresponding-account fields of both cash order views.
        /// </summary>
        bool UpgradeTo_6_0_0_3304()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3304");

            // The two "Unit price" calls, like the two "Corresponding account" calls further down,
            // pass an empty source column, an empty GUID and false in the last bool. Every other
            // view-field call in the file passes true there.
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Unit price", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Unit price2", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // All three unit-cost fields use the same source, FieldDouble, and differ only in
            // caption and GUID.
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Unit cost", "FieldDouble", "223bcf1a-d399-47e9-adb7-beb664ed0854", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Unit cost by equivalent", "FieldDouble", "0c274e2d-4414-4cf5-b298-528af26dafa7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Unit cost by equivalent2", "FieldDouble", "a6b1cbf2-34b9-4394-8543-abdbcb7566b4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // Guarded so the move runs only while OA_Transactions still lacks OA_AccountsID. The
            // order is fixed: add the column, copy CorrAccount into it, then make the CorrAccount
            // call with flags reversed. If the copy or the last call fails after the column was
            // added, a later run finds OA_AccountsID present and skips the whole block.
            if (!TableFieldExists("OA_Transactions", "OA_AccountsID", ActiveDatabase))
            {
                if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_AccountsID", "int", "true", "0", true, false)) return false;
                if (!Upgrade_CopyCorrAccount2OA_AccountsID()) return false;
                if (!Upgrade_AddRemoveTableFields("OA_Transactions", "CorrAccount", "", "", "", false, true)) return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "Corresponding account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "Corresponding account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // OA_AccountsID is added to each cash order view before the item and debtor fields.
            // Those fields are the only calls in the file that pass "OA_AccountsID" in the string
            // after the bool, hanging them off this field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "OA_AccountsID", "OA_AccountsID", "a01c1fcb-d7ee-4d65-9a7c-17430fde4407", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "OA_ItemsID", "OA_ItemsID", "1625673d-90fa-4309-9068-f07757d6f8b5", false, false, false, false, "OA_ItemsID", "OA_Items", "ViewOA_Items", "", false, "OA_AccountsID", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "OA_DebitorCreditorID", "OA_DebitorCreditorID", "af94cd74-2726-41f8-a417-1f43229081cb", false, false, false, false, "OA_DebitorCreditorID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "OA_AccountsID", 0, false, false, true, "-1")) return false;
            // Builds the display name per row. If the account has an item, the result is item
            // Code, a space and item Name; for example, code A1 and name Chair give "A1 Chair".
            // Otherwise, if the account has a debtor/creditor, that record's Code and Name are
            // joined the same way; otherwise the account's own Name is used. The result is cast to
            // nvarchar(500). The aliases OA_Accounts3, OA_Items1 and OA_DebitorCreditor1 must
            // exist in the view's query. This and the matching outlay-order field are the only
            // calls in the file with true in the third bool.
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "Corresponding account name", "CAST((CASE WHEN [OA_Accounts3].[OA_ItemsID] IS NOT NULL THEN [OA_Items1].[Code]+ ' ' + [OA_Items1].[Name] WHEN [OA_Accounts3].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor1].[Code]+ ' ' + [OA_DebitorCreditor1].[Name] ELSE [OA_Accounts3].[Name] END)AS nvarchar(500))", "e0636683-9769-469d-8f7a-38d61abfb613", false, false, true, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "OA_AccountsID", "OA_AccountsID", "b93c3001-6c1f-4420-8411-24f3c83d552c", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "OA_ItemsID", "OA_ItemsID", "04ef1d9f-9895-4260-99eb-2931ff5ed554", false, false, false, false, "OA_ItemsID", "OA_Items", "ViewOA_Items", "", false, "OA_AccountsID", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "OA_DebitorCreditorID", "OA_DebitorCreditorID", "785e4626-de1b-416d-aa34-bb0e25faa29a", false, false, false, false, "OA_DebitorCreditorID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "OA_AccountsID", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "Corresponding account name", "CAST((CASE WHEN [OA_Accounts3].[OA_ItemsID] IS NOT NULL THEN [OA_Items1].[Code]+ ' ' + [OA_Items1].[Name] WHEN [OA_Accounts3].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor1].[Code]+ ' ' + [OA_DebitorCreditor1].[Name] ELSE [OA_Accounts3].[Name] END)AS nvarchar(500))", "e3715cd6-6253-48fe-aa9e-d0e64843938d", false, false, true, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_Style("FormCashIncomeOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCashOutlayOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            return true;
        }

        /// <summary>
        /// Adds seven OA_Parameters columns, including BuildNumber, which Upgrade_DatabaseVersion
        /// writes. It also adds indexes and two OA_ManagerialEntries columns, refreshes the
        /// retail-sale macros and styles, and registers three tasks.
        /// </summary>
        private bool UpgradeTo_6_0_0_3080()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3080");

            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "BuildNumber", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "OA_CityID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "OwnerZip", "nvarchar", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "MakeActionLog", "bit", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "SetTransactionCreateAndLastUpdateDateTime", "bit", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "DatabaseType", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "DatabaseLanguage", "int", "true", "", true, false)) return false;

            // Index calls take table, index name, column list and two flags. Only the OA_ItemGroup
            // index passes true in the first flag, and only IndxOA_SystemOptions3 passes false in
            // the second.
            if (!Upgrade_AddRemoveIndexes("OA_Transactions", "TransactionDate", "TransactionDate", false, true)) return false;
            if (!Upgrade_AddRemoveIndexes("OA_Entries", "OA_AccountsID", "OA_AccountsID", false, true)) return false;
            if (!Upgrade_AddRemoveIndexes("OA_ItemGroup", "IndxOA_ItemGroup1", "Name", true, true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries ", "OA_AccountsID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries ", "ItemType", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveIndexes("OA_SystemOptions", "IndxOA_SystemOptions3", "OA_UsersID", false, false)) return false;
            if (!Upgrade_AddRemoveIndexes("OA_SystemOptions", "IndxOA_SystemOptions1", "SectionName", false, true)) return false;
            // Multi-column indexes take their columns as one bracketed, comma-separated string.
            if (!Upgrade_AddRemoveIndexes("OA_SystemOptions", "IndxOA_SystemOptions2", "[ParentID],[KeyName]", false, true)) return false;

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "RetailSale_Easy", false)) return false;

            if (!Upgrade_Style("RetailSale_Easy/SupplyOperationTable/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("RetailSaleParameters_Eeasy/Table1/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;



            // The third argument links tasks by GUID. 888e29f4 refers to 50c02318, which is
            // upgraded just before it. 741ebbce is reused as the parent in UpgradeTo_6_0_0_3913.
            if (!Upgrade_Task("741ebbce-eb34-4c12-b54c-736a253b1240", "", "f4ffbb60-a35a-4c5c-91f4-9bcee668bc1b", false)) return false;
            if (!Upgrade_Task("50c02318-b410-4562-b1d0-7ccbfffd49f4", "", "ea692608-1297-4ef4-9078-19877b3dd3bf", false)) return false;
            if (!Upgrade_Task("888e29f4-d5fd-4afc-a772-ef0033788cdb", "", "50c02318-b410-4562-b1d0-7ccbfffd49f4", false)) return false;

            return true;
        }

        #endregion


        /// <summary>
        /// Writes a four-part version into OA_Parameters. For "6.0.0.3918" the command is UPDATE
        /// [OA_Parameters] SET [Major] = 6,[Minor] = 0,[Revision] = 0,[BuildNumber] = 3918, with no
        /// WHERE clause, so every row is set. Fewer than four parts, or a part that is not an int,
        /// returns false before any SQL runs. Parts beyond the fourth are ignored, so
        /// "6.0.0.3918.1" passes. A null argument throws at Split. Success is judged by
        /// ErrorAnalizer on the active database, not by the value RunSQLCommand returns. The values
        /// are parsed ints, so only digits and a sign can reach the SQL text.
        /// </summary>
        private bool Upgrade_DatabaseVersion(string SystemVersion)
        {
            MyORIS_Interface.SetStatusBarLabel("Upgrade database version");
            var strVer = SystemVersion.Split('.');
            int major, minor, revision, buildNumber;
            if (strVer.Length < 4 || !int.TryParse(strVer[0], out major) || !int.TryParse(strVer[1], out minor) || !int.TryParse(strVer[2], out revision) || !int.TryParse(strVer[3], out buildNumber)) return false;
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Parameters] SET [Major] = " + major + ",[Minor] = " + minor + ",[Revision] = " + revision + ",[BuildNumber] = " + buildNumber, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!ErrorAnalizer(ActiveDatabase)) return false;

            return true;
        }

        /// <summary>
        /// Maps the active database's type and language codes to a file name. DatabaseType and
        /// DatabaseLanguage are strings parsed as indexes 0 to 2. For example, type "1" and
        /// language "2" give StartupPath\InitDatabasePublicRu.sdf. A code outside 0 to 2 throws
        /// IndexOutOfRangeException, and a non-numeric code throws FormatException.
        /// </summary>
        private string GenerateInitDBName()
        {
            var databaseTypes = new []{"Entrepreneurial", "Public", "Microfinance"};
            var languages = new []{"Ge", "En", "Ru"};
            return Application.StartupPath + "\\InitDatabase" + databaseTypes[int.Parse(this.ActiveDatabase.DatabaseType)] + languages[int.Parse(this.ActiveDatabase.DatabaseLanguage)] + ".sdf";
        }
    }
}
