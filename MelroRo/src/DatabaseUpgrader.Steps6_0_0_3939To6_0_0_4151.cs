/*
 * Four database upgrade steps of the partial DatabaseUpgrader class. Each is a private
 * parameterless method returning bool. Each step calls MyORIS_Interface.Progress with -1 and puts
 * its target build in the status bar label. It then makes a fixed sequence of calls that add table
 * columns, views and view fields, or register system options, tasks, macros and styles. Each call
 * is guarded, so the first one returning false makes the step return false at once and skips
 * everything after it. A step returns true only when every call in it succeeded, and the steps
 * keep no state of their own between calls.
 */
using System;
using GalmeBex;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Sets up the return-to-supplier operation. It adds a flag column to transaction types,
        /// registers its system options, task, transaction type and grid styles, creates two views,
        /// and fills them with field rows. Calls that create a column or view come before the calls
        /// that name it.
        /// </summary>
        private bool UpgradeTo_6_0_0_4151()
        {
            // The label is set before any schema work, so if a later call returns false the status
            // bar still names the build whose step stopped.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4151");
            // The bit column ContainsManagerialInformation goes onto OA_TransactionTypes first.
            // The view field and the dedicated helper on the next two lines both name this column,
            // so they follow it.
            if (!Upgrade_AddRemoveTableFields("OA_TransactionTypes", "ContainsManagerialInformation", "bit", "true", "", true, false)) return false;
            // Unlike every other view-field row in this file, this one passes true in the boolean
            // that follows the four string arguments. Every row shown passes "-1" as the final
            // argument.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionTypes", "", "Contains manager information", "ContainsManagerialInformation", "8578daa7-0e43-4ebb-96f3-378bde011ac0", false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1")) return false;
            // This runs only after both the column and its view field were added. It is a
            // per-column helper specific to ContainsManagerialInformation, with no arguments.
            if (!Upgrade_OA_TransactionTypes_ContainsManagerialInformation()) return false;
            // The first ReturnToSupplier call passes an empty second argument. The six calls that
            // follow each pass one option name: parent account of supplier, purchased item return,
            // item write-off expense, fixed asset write-off expense, paid VAT and paid excise.
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "ParentAccountOfSupplier")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "PurchasedItemReturnAccount")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "ExpenseForWriteOffAccount")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "ExpenseAccountForFixedAssetWriteOff")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "PayedVATAccount")) return false;
            if (!Upgrade_OA_SystemOptions("ReturnToSupplier", "PayedExciseAccount")) return false;
            // The task is identified by two GUID strings, with an empty third argument and false.
            if (!Upgrade_Task("2c91a652-c4f5-47d6-aa43-11e24dff634f", "73719d41-55a3-4a70-9b15-a9b0517d1092", "", false)) return false;
            // Registers one transaction type by its GUID; a false result aborts the rest of the
            // step.
            if (!Upgrade_OA_TransactionTypes("BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8")) return false;
            // The same grid style name is applied to the operations form, and on the next line to
            // a path of the form "FormName/GridName" for the items grid of the update form.
            if (!Upgrade_Style("FormReturnToSupplierOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            // Creates the operations view over OA_Transactions. Every field row from here down to
            // the second view creation names this view, so it has to exist first.
            if (!Upgrade_AddRemoveViews("ViewOA_ReturnToSupplierOperations", "OA_Transactions", "Return To Supplier Operations", true, "JaldaDor")) return false;
            // Six nullable int columns with default "0" are added to OA_Transactions. The account
            // and address field rows further down read columns such as OA_PayedExciseAccountsID
            // and ReturnToSupplierOperationsSupplierAddressID.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ParentAccountOfSupplierID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_PurchasedItemReturnAccountID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_PayedExciseAccountsID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReturnToSupplierOperationsSupplierAddressID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ParentAReturnToSupplierOperationsReceiverAddressesIDccountOfSupplierID", "int", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReturnToSupplierOperationsReceiverAddressesID", "int", "true", "0", true, false)) return false;
            // The key column row. It and the matching row in the items view are the only ones in
            // this step that pass true in the second boolean.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_TransactionsID", "OA_TransactionsID", "23338ecb-2385-4f0c-9e05-080c8f3d0b34", false, true, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Document date", "DocumentDate", "59550cfc-d12d-431e-9c87-c34580b5cc14", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Document number", "NumericDocumentNumber", "3c37bbd9-07f4-4f49-8dc3-8aa7b6d1189a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Foreign keys appear as a group of rows on the same column. The first row carries
            // only the source table. Later rows add a display column ("Code", "Name") and a source
            // view, so "Seller code" and "Seller" both read SellerID through ViewOA_Organizations.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "SellerID", "SellerID", "b2ea4178-a375-450a-9aad-9695c590c976", false, false, false, false, "", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Seller code", "SellerID", "855257db-4bcb-471a-8540-9e63b1c25830", false, false, false, false, "Code", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Seller", "SellerID", "e2921b12-e824-47e7-8286-407bdfcaee94", false, false, false, false, "Name", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1")) return false;
            // Supplier rows follow the same pattern on SupplierID. Only the "Supplier code" row
            // supplies a display column and source view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "SupplierID", "SupplierID", "dda8e4e8-942c-40aa-ab39-3d6a7d9d907e", false, false, false, false, "", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Supplier code", "SupplierID", "363467db-6bbc-40c4-8806-8780c38d7a43", false, false, false, false, "Code", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Supplier", "SupplierID", "6906ba77-7235-4855-866e-ad553ef1d14f", false, false, false, false, "", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Supplier address, receiver and receiver address are plain columns with no source
            // table.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Supplier address", "SupplierAddress", "1d058076-6c85-43e2-a636-bd0786f019e7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Receiver", "Receiver", "8375ec6f-0bef-46ad-8e35-ba9de512d1aa", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Receiver address", "ReceiverAddress", "5301a494-ec8c-4f2c-9fd6-8c6d3da5c303", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // The cost centre is shown as an ID row plus a "Name" row looked up through
            // ViewOA_CostCentre.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_CostCentreID", "OA_CostCentreID", "b8c2b9b7-0c67-498f-974a-453ee772b1a6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Cost centre", "OA_CostCentreID", "3149ace1-03e1-402e-9502-9be1d9bec97e", false, false, false, false, "Name", "OA_CostCentre", "ViewOA_CostCentre", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Comment", "DocumentComment", "ae8f1243-fec9-4983-afeb-98549b251d35", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_TransactionTypesID", "OA_TransactionTypesID", "617416bc-5222-4fdb-9457-0b96ef71ee89", false, false, false, false, "", "OA_TransactionTypes", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Each account column is listed twice: once as its raw ID with empty lookup arguments,
            // and once with the "Account" display column from OA_Accounts via ViewOA_Accounts. The
            // same pattern repeats for the purchased item return, write-off, fixed asset
            // write-off, paid VAT and paid excise accounts below.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_ParentAccountOfSupplierID", "OA_ParentAccountOfSupplierID", "9ba83049-736a-4ca9-9b62-6c0e3bfcdfa3", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Parent account of supplier", "OA_ParentAccountOfSupplierID", "e69ebbbe-ff59-4e7a-be93-d89185ef88d8", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_PurchasedItemReturnAccountID", "OA_PurchasedItemReturnAccountID", "7c702f15-8759-457a-be29-f177b036ced9", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Purchased item return account", "OA_PurchasedItemReturnAccountID", "381827af-6ad7-46e0-afc5-b511404aced9", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_ExpenseForWriteOffAccountsID", "OA_ExpenseForWriteOffAccountsID", "84c32c2f-8a95-4443-9d66-880a1710f8b5", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Expense account for item write off", "OA_ExpenseForWriteOffAccountsID", "4adcdbbc-f0f4-481c-b754-0bf4969cc755", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_ExpenseAccountForFixedAssetWriteOffID", "OA_ExpenseAccountForFixedAssetWriteOffID", "5d4cfb53-edaa-45f6-bc8b-c9c426c43fa5", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Expense account for fixed asset write off", "OA_ExpenseAccountForFixedAssetWriteOffID", "7c0bd164-b42c-47de-a535-b966670ee0c9", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_PayedVATAccountID", "OA_PayedVATAccountID", "770994fb-9a32-4bec-9a05-e51590577c2a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Payed VAT account", "OA_PayedVATAccountID", "5b77de9a-61ae-4c9b-8d3d-cc7e81a1d2de", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_PayedExciseAccountsID", "OA_PayedExciseAccountsID", "83c2fcf4-a338-4086-97b9-d26facf1fc87", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Payed excise account", "OA_PayedExciseAccountsID", "d650c36a-443e-4102-8812-33ea845c6867", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1")) return false;
            // The currency is exposed as the OA_CurrenciesID row and a "Currency" row looked up
            // through ViewOA_Currencies. Rate, fixed-rate flag, delay, confirmation and amount are
            // plain columns.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_CurrenciesID", "OA_CurrenciesID", "3af74715-3add-4deb-9548-a8830ff544a5", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Currency", "OA_CurrenciesID", "a0277234-6b27-42bd-b517-11297cee43e5", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Rate", "Rate", "9e825306-b2d7-45dc-a3f8-6f1868c17286", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Is rate fixed", "IsRateFixed", "efed8602-1f5e-42d4-9cfe-252cf2e3114e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Delay", "Delay", "fb2820d4-08c5-43fa-9e9d-e757b804834f", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Documental confirm", "DocumentalConfirm", "b82cafe3-48b6-4d56-960c-33faa6eaa908", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Amount", "Amount", "f9b8d292-8ce3-4c39-8ac4-2be892ade81c", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Has entries", "HasEntries", "9ae6e364-7395-4fc7-b695-c317833d076d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // These two rows show the address ID columns added to OA_Transactions earlier in this
            // step, under the shorter captions SupplierAddressID and ReceiverAddressesID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "SupplierAddressID", "ReturnToSupplierOperationsSupplierAddressID", "7666cd40-83d5-4dda-a0e2-3e3661f97d0e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "ReceiverAddressesID", "ReturnToSupplierOperationsReceiverAddressesID", "81ec3a35-9893-4a97-b176-81c4a4475552", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "VAT", "VAT", "57b75a7f-d6bd-45f7-80fc-6eb58056b35f", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Excise", "Excise", "2beb89f9-4194-4123-8691-b0501d630760", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // The four RS_ waybill and VAT columns are plain rows with no source table or display
            // column.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS_Waybill_ID", "RS_Waybill_ID", "10201068-b6db-4e9e-9917-c3f489b9dacf", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS_Waybill_Number", "RS_Waybill_Number", "07de4b20-3f28-4224-96d0-ff1d65292464", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS_VAT_ID", "RS_VAT_ID", "e784c245-779b-4cb8-b279-e9316106b103", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS_VAT_Number", "RS_VAT_Number", "1fd8b7ea-9c79-409b-bd78-90c213107954", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // User and department appear only as ID rows, carrying their source tables and no
            // display rows.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_UsersID", "OA_UsersID", "887eac0b-6914-4b92-8b06-8c696a1a9133", false, false, false, false, "", "OA_Users", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "OA_DepartmentsID", "OA_DepartmentsID", "85e8a01f-d305-47bb-a834-5de426ad1e26", false, false, false, false, "", "OA_Departments", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Creates the second view, this time over OA_ManagerialEntries. It must come before
            // the item field rows that name it, the same way the operations view precedes its
            // rows.
            if (!Upgrade_AddRemoveViews("ViewOA_ReturnToSupplierOperationItems", "OA_ManagerialEntries", "Return to supplier operation items", true, "JaldaDor")) return false;
            // In this view the integer argument varies by row: 1 on ID columns, 22 or 20 on lookup
            // display rows, 10 on the supplier item rows, and 0 elsewhere. The key row again
            // passes true in the second boolean.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_ManagerialEntriesID", "OA_ManagerialEntriesID", "ace59cf1-e245-49fb-b58e-9f9e59f202ae", false, true, false, false, "", "", "", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_TransactionsID", "OA_TransactionsID", "ab4f5cca-f4a6-4609-a780-b07fc061d540", false, false, false, false, "", "OA_Transactions", "", "", false, "", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_ItemsID", "OA_ItemsID", "9c8160a5-3ceb-4154-8f0a-4452d88d0cf3", false, false, false, false, "", "OA_Items", "", "", false, "", 1, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_StockUnitsID", "OA_StockUnitsID", "3de99e1b-7862-4dac-a722-d121e841fdd7", false, false, false, false, "", "OA_StockUnits", "", "", false, "", 1, false, false, true, "-1")) return false;
            // "Unit" reads OA_StockUnitsID with the "Unit" display column from ViewOA_StockUnits.
            // It is the lookup companion of the ID row just above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Unit", "OA_StockUnitsID", "43d33065-e065-41b9-a52d-b0db18330068", false, false, false, false, "Unit", "OA_StockUnits", "ViewOA_StockUnits", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Amount", "Amount", "7102d933-02ba-43eb-918a-d4d2db9162d4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // "Item" and, further down, "Code" and "Item type" all read OA_ItemsID. They differ
            // only in the display column taken from ViewOA_Items ("Name", "Code", "ItemType") and
            // in the integer, which is 20 for item type and 22 for the others.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Item", "OA_ItemsID", "9a992841-868e-4c68-96a7-36e02a760932", false, false, false, false, "Name", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1")) return false;
            // Price, excise, excise rate, quantity, VAT and VAT rate are plain numeric rows with
            // the integer set to 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Price", "Price", "8892f830-ec03-4066-ad4e-34fe5a7c0714", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Excise", "Excise", "a6c83805-dd4e-49a2-b5c4-e76405bcf1b8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "ExciseRate", "ExciseRate", "18a8d553-955f-4647-ac8b-ac50df6dac7c", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Quantity", "Quantity", "730f0fa4-04f9-4e9c-90da-9b008a4e3304", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "VAT", "VAT", "2686b8a6-22f4-4493-8fe3-aecd1fd9069f", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "VATRate", "VATRate", "b4966697-8b71-4d39-a2d3-5a68c1b3d6af", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Code", "OA_ItemsID", "b38f1ff3-2d22-4283-a911-5405c239dc73", false, false, false, false, "Code", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Item type", "OA_ItemsID", "0d259be7-93b9-42a5-82bd-53a061297b4b", false, false, false, false, "ItemType", "OA_Items", "ViewOA_Items", "", false, "", 20, false, false, true, "-1")) return false;
            // Captioned OA_AccountsID, this row reads OA_ItemsID and takes its OA_AccountsID
            // display column from ViewOA_Items. It is the only row in the file that also passes a
            // non-empty string just before the integer, the same name OA_AccountsID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_AccountsID", "OA_ItemsID", "be307acf-902e-4f29-91fc-92a553267604", false, false, false, false, "OA_AccountsID", "OA_Items", "ViewOA_Items", "", false, "OA_AccountsID", 1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "OA_EntriesID", "OA_EntriesID", "23bbfe45-60bf-46d6-9e0f-222b758defee", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1")) return false;
            // Three supplier item rows map to the columns ItemCode, Item and Unit, all with the
            // integer 10. The supply operation step below adds rows on the same three columns to
            // another view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Supplier item code", "ItemCode", "08f43f61-5bba-45d8-b63c-adb4142199e4", false, false, false, false, "", "", "", "", false, "", 10, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Supplier item name", "Item", "661088b9-4b5c-4eed-a91e-ed6f168004a6", false, false, false, false, "", "", "", "", false, "", 10, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Supplier item unit", "Unit", "871ce5f1-7af2-4ff8-9d4b-86388c11df72", false, false, false, false, "", "", "", "", false, "", 10, false, false, true, "-1")) return false;
            // SequenceNumber is a plain row with the integer 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "SequenceNumber", "SequenceNumber", "f124c68e-1c40-40d6-9e09-3ee49de9290a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Reads OA_AccountsID, the name the "OA_AccountsID" row above passes, and shows
            // "Account" from OA_Accounts through ViewOA_Accounts with the integer 22.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Register parent account", "OA_AccountsID", "97574f3c-e4af-4cc4-9610-5dd955985836", false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 22, false, false, true, "-1")) return false;
            // Reached only when every call above returned true.
            return true;
        }
        /// <summary>
        /// Registers salary-related macros and two tasks, then several export macros for salary and
        /// foreign bank transfer forms. The sequence is arranged so that names and IDs are
        /// registered before later calls refer to them.
        /// </summary>
        private bool UpgradeTo_6_0_0_4094()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4094");
            // The macro call takes a name plus two more string arguments and false. Here the
            // second argument is another macro name and the third is empty.
            if (!Upgrade_Macro("SalaryPaymentEntries", "SalaryAccruedEntries", "", false)) return false;
            // The first GUID given here is passed again as the second GUID of the task call
            // further down, which therefore has to come after this one.
            if (!Upgrade_Task("04a8d857-135f-4e58-a650-6b83b81723ae", "e14f742e-7093-4871-8e03-89dee25a53d0", "", false)) return false;
            // "Salary" is registered with empty extra arguments before the next call, which passes
            // "Salary" as its third argument.
            if (!Upgrade_Macro("Salary", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "Salary", false)) return false;
            // Its second GUID repeats the first GUID of the earlier task call in this step, so the
            // two must keep this order.
            if (!Upgrade_Task("7662b816-6893-467d-97d4-792c91abae15", "04a8d857-135f-4e58-a650-6b83b81723ae", "", false)) return false;
            // Six export macros follow, one for the foreign bank transfer form and five for the
            // salary results form. Each takes only a name, empty strings and false, so their order
            // among themselves has no dependency shown here.
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForAlta", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG", "", "", false)) return false;
            // True only when all macro and task calls succeeded.
            return true;
        }
        /// <summary>
        /// Adds three rows to ViewOA_SupplyOperationItems on the columns ItemCode, Item and Unit,
        /// captioned as RS item code, name and unit. These rows pass the integer 0, where the
        /// return-to-supplier item view uses 10 for the same columns.
        /// </summary>
        private bool UpgradeTo_6_0_0_4028()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4028");
            // No table column call precedes these rows in this step. They name columns the supply
            // operation view is expected to already expose.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "RS item code", "ItemCode", "9c05eaf7-b95e-459f-86b2-fd03e9f8d54b", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "RS item name", "Item", "4126d79a-1f01-4cc5-9578-5721af5d3566", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "RS item unit", "Unit", "515e5a43-0f94-4c02-92b1-bfce45585dfc", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // True only when all three view field calls succeeded.
            return true;
        }
        /// <summary>
        /// Adds an int BuildNumber column to OA_Parameters. It then shows that column in both the
        /// brief and full parameter views, and adds Major, Minor and Revision rows to the full
        /// view.
        /// </summary>
        private bool UpgradeTo_6_0_0_3939()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.3939");
            // The column is created before either view names it. It is nullable with default "0",
            // so existing rows get 0 rather than failing the step.
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "BuildNumber", "int", "true", "0", true, false)) return false;

            // Each view-field row carries its own GUID. BuildNumber therefore gets one GUID in
            // ViewOA_ParametersBrief and a different one in ViewOA_Parameters further down.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ParametersBrief", "", "Build number", "BuildNumber", "2aa9cfb0-d1bf-461b-b3f7-fb4bcf9e2cb3", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Major, Minor and Revision have no column call in this step. Only their view rows are
            // added here, each with empty lookup arguments and the integer 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Major", "Major", "148b6c9e-998b-4678-9140-6c57c6b7d543", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Minor", "Minor", "85705264-6cbe-4be9-a77b-042545e79aa2", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Revision", "Revision", "c4d3f6e8-9efa-4f58-9c10-ea18f9ec0ce0", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // The second BuildNumber row, this time in the full parameters view, with a GUID
            // distinct from the brief view's row.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Build number", "BuildNumber", "10d7ca69-d9b6-40b5-8806-c9faea5e0602", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // True only when the column and all five view field calls succeeded.
            return true;
        }
    }
}
