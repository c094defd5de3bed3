/*
 * Moves the database schema and application metadata forward through a series of version steps,
 * one private method per target version, from 6.0.0.5128 up to 6.0.0.5278. Each step first calls
 * MyORIS_Interface to reset the progress indicator and show its version on the status bar. It then
 * makes its helper calls in a fixed order: views and view fields, tables and table fields,
 * indexes, styles or macros. Every helper returns a bool. The first false makes the step return
 * false at once, so the later calls in that step never run. A step returns true only when all of
 * its calls have succeeded. The methods declare no fields and pass nothing to each other; the
 * partial class's helpers and the interface object are all they have in common.
 */
using System;
using System.Linq;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Reworks the City lookup on the employee view, then defines two views for
        /// return-from-customer operations and their items, field by field. The calls run strictly
        /// in order and stop at the first failure. A false return leaves every call made before it
        /// in place, because nothing in this method reverses them.
        /// </summary>
        private bool UpgradeTo_6_0_0_5278()
        {
            // Every step in this file opens with the same two lines: Progress(-1), then the step's
            // version text on the status bar, both before any helper runs.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5278");

            // The four employee-view calls form nested pairs. City runs with its next-to-last flag
            // false, then OA_CityID with it false, then OA_CityID and City again with it true.
            // Within each pair every other argument, including the GUID, is repeated unchanged. If
            // you edit these calls, keep the two halves of each pair identical apart from that
            // flag, and keep the nesting.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "City", "OA_CityID", "63b0c702-d931-45f3-bde7-c6103dca86e1",
                false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "OA_CityID", 0, false, false, false, "-1"))
            { return false; }
            // Here OA_CityID reads the OA_CityID column through OA_DebitorCreditorID from
            // ViewOA_Organizations. The middle one of its last three flags is true, whereas City
            // passes false in that position.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_CityID", "OA_DebitorCreditorID", "609f0c12-da07-414e-ade1-4565150de0a7",
                false, false, false, false, "OA_CityID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, true, false, "-1"))
            { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_CityID", "OA_DebitorCreditorID", "609f0c12-da07-414e-ade1-4565150de0a7",
                false, false, false, false, "OA_CityID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, true, true, "-1"))
            { return false; }
            // City is the only employee entry that passes OA_CityID in the string argument after
            // its fifth flag. The nesting keeps the OA_CityID entry between City's two calls. The
            // 5129 step repeats these same true-flag calls for City and OA_CityID, GUIDs included.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "City", "OA_CityID", "63b0c702-d931-45f3-bde7-c6103dca86e1",
                false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "OA_CityID", 0, false, false, true, "-1"))
            { return false; }
            #region OA_ReturnFromCustomerOperations
                // Both views are first passed with an empty table and caption and the flag false.
                // Only after that are they passed again with their table, their caption and the
                // flag true: the main view in the third call below, the item view just before its
                // own fields. Each view's field calls come after its true-flag call.
                if (!Upgrade_AddRemoveViews("ViewOA_ReturnFromCustomerOperations", "", "", false, "JaldaDor"))
                { return false; }
                if (!Upgrade_AddRemoveViews("ViewOA_ReturnFromCustomerOperationItems", "", "", false, "JaldaDor"))
                { return false; }
                if (!Upgrade_AddRemoveViews("ViewOA_ReturnFromCustomerOperations", "OA_Transactions", "Return from customer operations", true, "JaldaDor"))
                { return false; }
                // Every field call has the same shape: view name, empty string, caption, column, a
                // fixed GUID, four flags, then three strings that name a column, a table and a
                // view for lookup entries. OA_TransactionsID is the only field of this view with
                // the second of the four flags set, and it matches the OA_Transactions table given
                // to the view in the call above.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_TransactionsID", "OA_TransactionsID", "4f2024c2-33f4-431b-9628-7b034b0d5f36",
                    false, true, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Document date", "DocumentDate", "24f9f3aa-cc58-4dce-9e12-5d8c5a33d305",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // ReceiverID names only the OA_DebitorCreditor table, with no display column and
                // no view. The Receiver code and Receiver name entries further down reuse the same
                // ReceiverID column and take Code and Name from ViewOA_Organizations. Buyer, the
                // account IDs, user, department and currency follow the same split: one raw ID
                // entry plus one or two display entries on the same column.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "ReceiverID", "ReceiverID", "e828a4b0-a714-4617-b972-fd2adcdef19c",
                    false, false, false, false, "", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Amount", "Amount", "e289351e-f5fa-4d18-8beb-99e1f7a62045",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "SupplierID", "SupplierID", "24d37760-5c2c-4b56-8209-88a774035b32",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Supplier", "Supplier", "a24baffc-a1a0-44cf-a306-5bb4e87135a4",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Supplier address", "SupplierAddress", "a46669b9-39a2-4307-8b02-9a25321c4dab",
                    false, false, false, false, "", "OA_TransactionTypes", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_TransactionTypesID", "OA_TransactionTypesID", "2940f247-5a6f-4c6e-9d2f-f1c22e7c7c2b",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Comment", "DocumentComment", "2d68bbaf-8ef2-437c-ab8a-d8096db064b3",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Document number", "NumericDocumentNumber", "5f9ed06d-1ad3-4547-84b3-6e861e4130c0",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "BuyerID", "BuyerID", "cabb1f3f-6a6f-451b-8029-169a3e686ddd",
                    false, false, false, false, "", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // Buyer code and Buyer name both sit on BuyerID. They differ only in caption, GUID
                // and which column they read from ViewOA_Organizations: Code or Name.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Buyer code", "BuyerID", "22ff937b-553a-4ca0-a93c-6a7896dc5ee0",
                    false, false, false, false, "Code", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Buyer name", "BuyerID", "b4c4de52-e6c3-4e33-b9b9-9e4310048186",
                    false, false, false, false, "Name", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_CostCentreID", "OA_CostCentreID", "601ff230-1f1e-4e10-bcad-02d347417236",
                    false, false, false, false, "Name", "OA_CostCentre", "ViewOA_CostCentre", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Cost centre", "OA_CostCentreID", "eb93f9c7-8ae4-43a7-aaea-002b6d18f7db",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_ParentAccountForBuyerID", "OA_ParentAccountForBuyerID", "101341ba-dd1a-409f-8184-c85acb5aab28",
                    false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // Each account display entry reads the Account column through ViewOA_Accounts from
                // the ID column of the raw entry just before it. Examples are
                // OA_ParentAccountForBuyerID here, and the equalize, VAT and excise account IDs
                // that follow.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Parent account for a buyer", "OA_ParentAccountForBuyerID", "47faed27-0783-4400-9bca-32cbcf98c2e5",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_IncomeAccountForEqualizeID", "OA_IncomeAccountForEqualizeID", "2b8a3f70-c73e-4e28-b344-59ac18c2184e",
                    false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Income account for equalize", "OA_IncomeAccountForEqualizeID", "09cec435-5a55-4e9d-a0f7-766001a0885c",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_PayedVATAccountID", "OA_PayedVATAccountID", "eeedadbb-8079-44f0-abe5-773a9e822896",
                    false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Payed VAT account", "OA_PayedVATAccountID", "bfc77e06-abb3-4e32-bea1-5b89dc14c2fb",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_PayableExciseAccountsID", "OA_PayedExciseAccountID", "cbd4c3a4-ba08-459f-92d9-44f14030cd67",
                    false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Payed excise account", "OA_PayedExciseAccountID", "4a76b683-1f6f-4b2c-9494-8a94bcffa2e4",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Receiver code", "ReceiverID", "2195a37c-ad0e-485b-828e-b5d64f3e542c",
                    false, false, false, false, "Code", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Receiver name", "ReceiverID", "218de1ee-6510-430c-bbce-2946fa246b8b",
                    false, false, false, false, "Name", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Receiver address", "ReceiverAddress", "e22cbcd6-ca7b-4ed3-a7af-0384e1997774",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // Delay, Documental confirm and Is rate fixed are the only entries in either view
                // that pass true in the boolean after the three lookup strings and the extra empty
                // string.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Delay", "Delay", "f23b6486-7600-469b-95e5-5af895656323",
                    false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Documental confirm", "DocumentalConfirm", "c3af2a61-f803-435e-a855-61faf7716031",
                    false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Has entries", "HasEntries", "c9e283a9-cb04-4b04-83c4-9586c17511fe",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "ReceiverAddressID", "ReturnFromCustomerOperationsReceiverAddressID", "3c305f30-d7cd-46ce-b108-fe510591aaf5",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "SupplierAddressID", "ReturnFromCustomerOperationsSupplierAddressID", "a31469a8-a50e-47ea-b2f2-f0ab377490f3",
                    false, false, false, false, "Address", "OA_DebitorCreditorAddresses", "ViewOA_DebitorCreditorAddresses", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "VAT", "VAT", "5e67add8-0fa3-4355-bc9d-7369f5a5a5b4",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Excise", "Excise", "b55b3e55-e972-428c-b493-7f1eae230583",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // RS_Waybill_ID, RS_VAT_ID and OA_ReturnedGoodLossAccountID are the only fields of
                // this view whose middle flag of the last three is true. Their companion entries
                // (RS Waybill number, RS VAT number and the Returned good loss account display
                // entry) pass false there.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS_Waybill_ID", "RS_Waybill_ID", "93679631-199c-4ccb-9196-6c61e3e9ef58",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS Waybill number", "RS_Waybill_Number", "a95f7750-c73e-4853-a167-b2c8796e9189",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS_VAT_ID", "RS_VAT_ID", "61c12859-4692-4902-a6cf-09400c2a07ad",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS VAT number", "RS_VAT_Number", "95e4e3a5-3ff8-4faa-a856-28963e3c2fbc",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_ReturnedGoodLossAccountID", "OA_ReturnedGoodLossAccountID", "8d8a758f-c48d-4d97-96c3-6eb6f67152fb",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Returned good loss account", "OA_ReturnedGoodLossAccountID", "6302b4d9-161b-484a-8a4a-52ba873997ca",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_UsersID", "OA_UsersID", "e3b229fe-a7df-4623-a537-b1f8c45c979c",
                    false, false, false, false, "", "OA_Users", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_DepartmentsID", "OA_DepartmentsID", "3bb849a6-5842-4de3-9ec3-fa50174665a8",
                    false, false, false, false, "", "OA_Departments", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "User", "OA_UsersID", "b08d2e02-b9f9-411b-b13e-1bc7aefa5aae",
                    false, false, false, false, "UserName", "OA_Users", "ViewOA_Users", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Department", "OA_DepartmentsID", "550f8f8e-0dc4-4bc3-ba1a-35004ef52920",
                    false, false, false, false, "Name", "OA_Departments", "ViewOA_Departments", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_CurrenciesID", "OA_CurrenciesID", "2ffadc83-da20-4f84-bf6f-3fded3a839fa",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Currency", "OA_CurrenciesID", "84df76ee-328c-43eb-885a-fc618f93c29c",
                    false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Rate", "Rate", "f0eff579-5068-4e66-ae52-affb0f8c84e6",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // Is rate fixed is the last field of the main view. Every field of this view, like
                // every item field below, passes true as its next-to-last flag.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Is rate fixed", "IsRateFixed", "e0b46d4a-8f34-41a0-934b-5f7457eada18",
                    false, false, false, false, "", "", "", "", true, "", 0, false, false, true, "-1"))
                { return false; }
                // The item view is bound to OA_ManagerialEntries only here, well after its
                // false-flag call at the top of the region. All of its field calls come after this
                // one.
                if (!Upgrade_AddRemoveViews("ViewOA_ReturnFromCustomerOperationItems", "OA_ManagerialEntries", "Return from customer operation items", true, "JaldaDor"))
                { return false; }
                // Item entries also carry an integer argument. It is 1 for the managerial-entry,
                // transaction, item and entry IDs and for Item type, 22 for the Unit, Item, Code
                // and Register parent account display entries, and 0 for the rest.
                // OA_ManagerialEntriesID is the only item field with the second flag set.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_ManagerialEntriesID", "OA_ManagerialEntriesID", "0984dc51-26a4-426b-9e29-7126b5b10eac",
                    false, true, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_TransactionsID", "OA_TransactionsID", "b7906660-6def-49ad-8168-044a20846bb0",
                    false, false, false, false, "", "OA_Transactions", "", "", false, "", 1, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_ItemsID", "OA_ItemsID", "7bdaee5d-6474-44e7-86fd-fd081b9dfd36",
                    false, false, false, false, "", "OA_Items", "", "", false, "", 1, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_StockUnitsID", "OA_StockUnitsID", "1cf6aa02-44ac-4d3e-84a7-d6c3711ea7df",
                    false, false, false, false, "", "OA_StockUnits", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                // Unit, Item, Code and Register parent account read Unit, Name, Code and Account
                // through ViewOA_StockUnits, ViewOA_Items and ViewOA_Accounts, on the same ID
                // columns as their raw entries. Item and Code both sit on OA_ItemsID.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Unit", "OA_StockUnitsID", "a5b689c7-ed24-4974-a1ac-964af3ddabf5",
                    false, false, false, false, "Unit", "OA_StockUnits", "ViewOA_StockUnits", "", false, "", 22, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Amount", "Amount", "98587937-5be1-4df0-99a2-eb4da9239ed5",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Item", "OA_ItemsID", "5e992eb0-0810-4949-91c6-fee3a275429c",
                    false, false, false, false, "Name", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Price", "Price", "3dcfd081-757d-414d-be80-0a2504c44522",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Excise", "Excise", "77cb151e-28cd-45f3-bde7-556ac25339da",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "ExciseRate", "ExciseRate", "0006910c-092d-4c30-b83f-9b053de554f1",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Quantity", "Quantity", "8404fff4-1bc1-4143-8935-e7eecd7f0553",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VAT", "VAT", "b30efb26-444b-456b-8d22-9c2281076ea1",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VATRate", "VATRate", "ff21b2ef-523d-4c52-bfb7-d8443a5d41cb",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Code", "OA_ItemsID", "4f4867c9-9eee-4460-b9d5-21cbd8ccfe5b",
                    false, false, false, false, "Code", "OA_Items", "ViewOA_Items", "", false, "", 22, false, false, true, "-1"))
                { return false; }
                // OA_EntriesID names the OA_Entries table and uses the integer 1, like the other
                // ID entries that point at the transaction and item tables.
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_EntriesID", "OA_EntriesID", "1078642a-46be-417c-b77d-d6ada83aedd1",
                    false, false, false, false, "", "OA_Entries", "", "", false, "", 1, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "SequenceNumber", "SequenceNumber", "24753324-af07-4b35-8476-41d471670172",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "OA_AccountsID", "OA_AccountsID", "47380d97-88cb-427a-b55f-abf8e2f73f22",
                    false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Register parent account", "OA_AccountsID", "4b0ef407-df0d-4b6e-bf19-dd482e2afa1a",
                    false, false, false, false, "Account", "OA_Accounts", "ViewOA_Accounts", "", false, "", 22, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Item type", "ItemType", "247b2896-d413-49bf-af34-f3f280ddd0ff",
                    false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Unit prime cost", "UnitPrimeCost", "c048cf8f-616f-4ada-a09d-c56c7c988f2e",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
                if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Prime cost", "PrimeCost", "3c6312ba-ee29-4fa2-8a79-8156fbcd86cb",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                { return false; }
            #endregion
            // Reached only when every call above has returned true.
            return true;
        }
        /// <summary>
        /// Single-macro step. It passes ImportBankStatement to Upgrade_Macro with two empty strings
        /// and false, exactly as the 5129 step does.
        /// </summary>
        private bool UpgradeTo_6_0_0_5277()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5277");

            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
            { return false; }

            // Returns true only if the macro call succeeded; otherwise the step has already
            // returned false above.
            return true;
        }
        /// <summary>
        /// Handles two composite indexes on OA_Accounts. Each pairs ParentID with a second column,
        /// OA_DebitorCreditorID or OA_ItemsID, and ParentID always comes first.
        /// </summary>
        private bool UpgradeTo_6_0_0_5252()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5252");

            // The column list is one comma-separated string in index order. Both calls pass the
            // flags false, true, the same pair used for the OA_TreeBranches index in the 5128
            // step.
            if (!Upgrade_AddRemoveIndexes("OA_Accounts", "ParentDebitorCreditor_Index", "ParentID, OA_DebitorCreditorID",
                false, true))
            { return false; }
            if (!Upgrade_AddRemoveIndexes("OA_Accounts", "ParentItem_Index", "ParentID, OA_ItemsID",
                false, true))
            { return false; }

            return true;
        }
        /// <summary>
        /// Passes two salary archive forms to Upgrade_Style, each with StyleOris and
        /// VELVETRO.StyleTypeENUM.GridStyle, and stops at the first false.
        /// </summary>
        private bool UpgradeTo_6_0_0_5205()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5205");

            // The forms are processed in the order results archive, then accrueds archive. If the
            // first call fails, the second form is never touched.
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            { return false; }
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            { return false; }

            return true;
        }
        /// <summary>
        /// Handles two OA_CostCentre columns through the table-field helper and then the view-field
        /// helper. It then repeats the true-flag employee City calls and runs four macros, stopping
        /// at the first failure.
        /// </summary>
        private bool UpgradeTo_6_0_0_5129()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5129");

            // OA_CityID as int and Zip as nvarchar(50), both passed with the string "true", an
            // empty string and the flags true, false. The ID columns of OA_TreeBranches in the
            // 5128 step use the same argument shape.
            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "OA_CityID", "int", "true", "", true, false))
            { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "Zip", "nvarchar(50)", "true", "", true, false))
            { return false; }

            // The view entries come after the table-field calls for the same columns, so both
            // columns have been handled before any view entry names them.
            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "OA_CityID", "OA_CityID", "3944a311-09c7-423e-9bac-25973fadde0d", 
                false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            { return false; }
            // City reads Name through ViewOA_City on the OA_CityID column handled in the call
            // before it, the same lookup the employee view uses for its City entry.
            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "City", "OA_CityID", "ae030553-2627-4a71-9a50-6ba91518f8a0", 
                false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "", 0, false, false, true, "-1"))
            { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "Zip", "Zip", "0f2de7df-9dc3-4117-b968-b87b33cf129b", 
                false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            { return false; }
            // These two calls match the true-flag half of the employee City/OA_CityID pairs in the
            // 5278 step argument for argument. That step first runs them with the flag false, then
            // runs them again as here.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_CityID", "OA_DebitorCreditorID", "609f0c12-da07-414e-ade1-4565150de0a7", 
                false, false, false, false, "OA_CityID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "", 0, false, true, true, "-1"))
            { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "City", "OA_CityID", "63b0c702-d931-45f3-bde7-c6103dca86e1",
                false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "OA_CityID", 0, false, false, true, "-1"))
            { return false; }

            // Four macro calls, each with two empty strings and false. ImportBankStatement is the
            // same call the 5277 step makes on its own.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
            { return false; }
            if (!Upgrade_Macro("FormProformaInvoices_PrintOrder", "", "", false))
            { return false; }
            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false))
            { return false; }
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
            { return false; }

            // Reached only after the table fields, view fields and all four macros have succeeded.
            return true;
        }
        /// <summary>
        /// Handles the tables OA_TreeBranchesIdentity and OA_TreeBranches, their columns and one
        /// index, in the order table, columns, index. Each region finishes its table before the
        /// next region starts.
        /// </summary>
        private bool UpgradeTo_6_0_0_5128()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5128");

            #region OA_TreeBranchesIdentity
                // The two table calls differ only in their last flag: true for
                // OA_TreeBranchesIdentity, false for OA_TreeBranches.
                if (!Upgrade_AddRemoveTables("OA_TreeBranchesIdentity", true, false, true))
                { return false; }
                // TMP on the identity table is a bit column passed with the flags true, false. The
                // TMP of the same name on OA_TreeBranches is an int passed with false, true.
                if (!Upgrade_AddRemoveTableFields("OA_TreeBranchesIdentity", "TMP", "bit", "true", "", true, false))
                { return false; }
            #endregion
            #region OA_TreeBranches
                if (!Upgrade_AddRemoveTables("OA_TreeBranches", true, false, false))
                { return false; }
                // ID and OA_TreeBranchesIdentityID use the same shape as the OA_CostCentre columns
                // in the 5129 step: type int, the string "true", an empty string, and the flags
                // true, false.
                if (!Upgrade_AddRemoveTableFields("OA_TreeBranches", "ID", "int", "true", "", true, false))
                { return false; }
                if (!Upgrade_AddRemoveTableFields("OA_TreeBranches", "OA_TreeBranchesIdentityID", "int", "true", "", true, false))
                { return false; }
                // TMP comes after ID and OA_TreeBranchesIdentityID and is the only column in this
                // step whose flag pair is reversed.
                if (!Upgrade_AddRemoveTableFields("OA_TreeBranches", "TMP", "int", "true", "", false, true))
                { return false; }
                
                // The index covers only OA_TreeBranchesIdentityID, so it comes after the call for
                // that column. If it were moved earlier, it would name a column this step has not
                // yet handled.
                if (!Upgrade_AddRemoveIndexes("OA_TreeBranches", "IndxOA_TreeBranches1", "OA_TreeBranchesIdentityID", 
                    false, true))
                { return false; }
            #endregion

            // Reached only when both table regions and the index call have returned true.
            return true;
        }
    }
}
