using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using OA_InterfaceTools;
using TreeGridViewLib;
using Excel = Microsoft.Office.Interop.Excel;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Applies the 7.0.0.1076 schema and metadata changes as a fixed sequence of steps. Each
        /// helper call returns a Boolean, and the first false ends the method with false, so none
        /// of the later steps run. The single exception is the vehicle index step, which clears the
        /// recorded error and carries on. The method returns true only when every step before the
        /// final return has succeeded.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_1076()
        {

            // Updates the progress indicator and then the status bar label before any database
            // work, so the user sees which version step is running while it executes.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.1076");

            ///1076
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_CostCentreID", "int", "true", "", true, false)) return false;
            // These three calls add typed columns to OA_CashflowCategories: a decimal column, an
            // integer column and a bit column. numeric(38, 8) holds up to 38 digits in total, 8 of
            // them after the decimal point. The call for OA_SalaryResults.OA_CostCentreID above
            // uses the same argument pattern.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategories", "FieldDouble", "numeric(38, 8)", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategories", "FieldInteger", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategories", "FieldBoolean", "bit", "true", "", true, false)) return false;


            // Loads every vehicle's ID and Number, sorted by Number, so rows that share a Number
            // come out next to each other and one pass can find the repeats.
            DataTable MyTable = new DataTable();
            // The query runs through the active database's Ce connection, its regular connection
            // and both transaction objects, so it shares the transaction that the other upgrade
            // steps use.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_VehiclesID],[Number] FROM [OA_Vehicles] ORDER BY [Number]",MyTable,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.ConnectionTimeout,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
            // OldNumber holds the Number of the previous row. Its starting value is only a seed
            // for comparing against the first row, so the first row is kept unless its Number
            // equals that exact string.
            string OldNumber = "{9EAE1496-4A78-4CD1-8A31-F7FE005678EE}";
            // Each row is compared with the row just before it. Example with Numbers A, A, A, B:
            // rows 2 and 3 match the preceding A and are deleted, and rows 1 and 4 remain. The
            // order among rows with equal Numbers depends on what the query returns, so which row
            // of a run survives is not fixed.
            for (int i = 0; i < MyTable.Rows.Count; i++)
            {
              // The comparison must run before OldNumber is updated. If the two steps were
              // swapped, every row would match itself and be deleted.
              if (OldNumber == MyTable.Rows[i]["Number"].ToString())
              {
                // Removes the duplicate row by its ID. Because the command runs inside the same
                // connection and transaction as the query, it can be undone along with the rest of
                // the upgrade if the transaction is rolled back.
                MyORIS_Tools.RunSQLCommand("DELETE [OA_Vehicles] WHERE [OA_VehiclesID]=" + MyTable.Rows[i]["OA_VehiclesID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
              }
              // OldNumber is updated after a deleted row as well. Its value equals the kept row's
              // Number anyway, so a run of three or more identical Numbers is reduced to one.
              OldNumber = MyTable.Rows[i]["Number"].ToString();
            }

            // Runs after the duplicate removal, so the index is built on a Number column that has
            // no adjacent repeats left from the sorted scan.
            if (!Upgrade_AddRemoveIndexes("OA_Vehicles", "IndxOA_Vehicles1", "Number", true, true))
            {
              // Failure here does not stop the upgrade. Instead, the error recorded on
              // ActiveDatabase is reset so that the following steps start from a clear state, and
              // execution moves on to the view updates.
              ActiveDatabase.ErrorClear();
            }
            // Updates the two account statement views. Their failure aborts the upgrade, unlike
            // the index step above.
            if (!AddUpdateView("ViewOA_AccountStatement", true)) return false;
            if (!AddUpdateView("ViewOA_AccountStatementDetailed", true)) return false;

            // This pair adds OA_CostCentreID to ViewOA_SalaryResults. The first call registers the
            // raw ID field. The second adds "Cost centre", which takes Name from OA_CostCentre
            // through that ID. The two calls differ in caption, source column and table, and the
            // nineteenth argument, which is true only for the raw ID field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_CostCentreID", "OA_CostCentreID", "42b7dc9f-8fac-45fe-80e9-df93720bb703", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "Cost centre", "OA_CostCentreID", "7fdb69eb-3f37-4339-a22f-b60a7219b0fd", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Each of the six analyse and managerial views receives the same five fields. "Entry
            // amount", "Entry equivalent" and "Entry equivalent2" take Amount, Equivalent and
            // Equivalent2 from OA_Entries through OA_EntriesID. Every call carries its own
            // identifier string.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Entry amount", "OA_EntriesID", "54330942-b7ec-48fc-b09e-50af6687b9a1", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Entry equivalent", "OA_EntriesID", "19b4ad99-80cb-4cdc-80ea-cec327bfbff1", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Entry equivalent2", "OA_EntriesID", "c86cd60a-ddb8-4e82-bbdb-14dd3da6dee3", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            // OA_ItemGroupID is taken from OA_Items through OA_ItemsID. It is registered before
            // "Item group" because the next call links through this field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "OA_ItemGroupID", "OA_ItemsID", "23bab275-11fe-454c-9ad8-e12e3d6cb90d", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            // "Item group" takes Name from OA_ItemGroup through OA_ItemGroupID, the field added by
            // the previous call. It is also the only field in each group of five that passes
            // OA_ItemGroupID as its sixteenth argument.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Item group", "OA_ItemGroupID", "e14a05c4-5da7-4f77-981c-c2da4b5950d8", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for
            // ViewOA_ReturnFromCustomerOperationItemsAnalyse, keeping the OA_ItemGroupID field
            // ahead of "Item group".
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Entry amount", "OA_EntriesID", "935ab67d-556f-403c-929a-7be3df46dce8", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Entry equivalent", "OA_EntriesID", "496b5b9f-cbe6-4354-8d54-ed79155c19d3", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Entry equivalent2", "OA_EntriesID", "8d2242b7-40a4-4b58-93fd-7dab32055dd7", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "OA_ItemGroupID", "OA_ItemsID", "6dd8aeba-5983-4df3-87bf-7b63aac69b0b", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Item group", "OA_ItemGroupID", "b0ce07c3-ee70-4608-8f42-42b5fdf657a8", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for ViewOA_ReturnToSupplierOperationsAnalyse.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Entry amount", "OA_EntriesID", "d0c312d7-c862-4a88-b9dd-65c68b292686", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Entry equivalent", "OA_EntriesID", "75a27147-1ccf-4b78-bcc6-20953ea6372d", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Entry equivalent2", "OA_EntriesID", "53ba3464-859c-44ac-b7a2-5d152cecbf3d", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "OA_ItemGroupID", "OA_ItemsID", "3c5a7235-01a9-46c9-a872-619a029ca08c", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Item group", "OA_ItemGroupID", "082b002d-41b0-4807-b25d-a64839c2f0d8", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for ViewOA_SupplyOperationItemsAnalyse.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Entry amount", "OA_EntriesID", "776c6219-3a78-4ba0-bf49-1842b223c204", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Entry equivalent", "OA_EntriesID", "51340bd5-3cd3-47d4-b7c8-d7647c4d6636", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Entry equivalent2", "OA_EntriesID", "48cef375-35fd-487c-a97b-7025927a1a1b", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "OA_ItemGroupID", "OA_ItemsID", "a838d2c9-4b96-42d2-890a-1c8da78e0d2e", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Item group", "OA_ItemGroupID", "77dded0b-36fa-4398-9a9e-dfdc95244f80", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for ViewOA_TransferOperationItemsAnalise, using
            // that view name exactly as spelled.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Entry amount", "OA_EntriesID", "31d7eb4c-ea87-4048-a6a1-4f5c8f6768b7", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Entry equivalent", "OA_EntriesID", "52394a5e-8e62-42a8-90b3-421215e943da", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Entry equivalent2", "OA_EntriesID", "2c8efd47-54cb-482f-9111-68d8b7a65952", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "OA_ItemGroupID", "OA_ItemsID", "4bea40ff-a893-48a2-8f5a-0424b5d8e900", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Item group", "OA_ItemGroupID", "21cc953b-dce0-4d74-a7f2-6c325f4cbd8c", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for ViewOA_WriteOffOperationsAnalyse.
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Entry amount", "OA_EntriesID", "b6a3bc4d-b545-4515-82a3-cb80cf5b1725", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Entry equivalent", "OA_EntriesID", "2daa4d93-b8b1-47cb-a01f-0064675bb9fa", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Entry equivalent2", "OA_EntriesID", "2cbde8ba-f43d-46df-8044-df89d90a4ef9", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "OA_ItemGroupID", "OA_ItemsID", "5db76a82-4c45-499b-a9a7-3c180944ad3a", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Item group", "OA_ItemGroupID", "0604242a-d484-4c7e-8a1a-d787da8260be", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            // Repeats the same five-field block for ViewOA_ManagerialEntries, which ends the view
            // field changes.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "Entry amount", "OA_EntriesID", "2cf9d042-cc31-4d9f-b820-3e997adb77bb", false, false, false, false, "Amount", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "Entry equivalent", "OA_EntriesID", "61edcd37-2435-4a36-b528-048beee9227f", false, false, false, false, "Equivalent", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "Entry equivalent2", "OA_EntriesID", "66534d12-94f9-4932-b754-b7dcbe296955", false, false, false, false, "Equivalent2", "OA_Entries", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "OA_ItemGroupID", "OA_ItemsID", "fa8c4cd5-435a-4adc-ab6e-c47d6e32e323", false, false, false, false, "OA_ItemGroupID", "OA_Items", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "Item group", "OA_ItemGroupID", "bb7fa92b-247d-4d8d-b5e5-068294f4ac1f", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "OA_ItemGroupID", 0, false, false, true, "-1")) return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false)) return false;
            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", "", false)) return false;

            // These calls update the form-bound macros, again with empty second and third
            // arguments and false as the last argument.
            if (!Upgrade_Macro("FormDebitorCreditorTurnover_ToolBoxButton1", "", "", false)) return false;
            if (!Upgrade_Macro("FormDebitorCreditorTurnover_DrillDownButton1", "", "", false)) return false;
            if (!Upgrade_Macro("FormProformaInvoices_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormTurnover_DrillDownEntries", "", "", false)) return false;
            if (!Upgrade_Macro("FormCashFlow_ToolBoxButton1", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormCashFlow_DrillDownEntries", "", "", false)) return false;
            if (!Upgrade_Macro("FormCashFlow_DrillDownTurnover", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_PrintTaxDocument", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_PrintTaxDocument", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadTaxDocument", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_UploadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_UploadTaxDocument", "", "", false)) return false;

            // The task B2C6C1EE-BA4B-411B-BA41-CD4EF641624B is processed first. The next two calls
            // pass that same identifier as their third argument, so it is handled before the tasks
            // that refer to it.
            if (!Upgrade_Task("B2C6C1EE-BA4B-411B-BA41-CD4EF641624B", "6E0ACFA7-0038-4E03-AF87-3560A8BC43A3", "", false)) return false;
            if (!Upgrade_Task("90d11ab1-584a-4021-af1a-971c146749d9", "", "B2C6C1EE-BA4B-411B-BA41-CD4EF641624B", false)) return false;
            if (!Upgrade_Task("1394910b-b8d0-414b-ab9c-5cf86ed8c2ce", "", "B2C6C1EE-BA4B-411B-BA41-CD4EF641624B", false)) return false;
            // Each of the remaining tasks passes a value in either the second or the third
            // argument, never both, as the earlier calls do.
            if (!Upgrade_Task("694dae96-d754-483a-9fc3-b07b377145a4", "", "d8014d4a-9eb1-41f5-bd72-5dc6333334ab", false)) return false;
            if (!Upgrade_Task("676e928d-f8c5-4c86-b89c-475521cb9b78", "ff172f05-4338-4302-85a0-a732ad436589", "", false)) return false;
            if (!Upgrade_Task("4947eb41-3bdb-46d0-b69c-dc068243a992", "", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", false)) return false;
            if (!Upgrade_Task("c06ab2c2-c894-439d-9892-f2444b2466bb", "", "22113f15-5366-4abf-968a-27240d18b7e4", false)) return false;

            // Updates the grid styles named "StyleOris" for the two debitor/creditor forms.
            if (!Upgrade_Style("FormDebitorCreditorTurnover", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormDebitorCreditorBalances", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            // Updates the same style for each of the seven views that received new fields above.
            // The list includes ViewOA_ManagerialEntries but not ViewOA_SalaryResults.
            if (!Upgrade_Style("ViewOA_AcceptOperationItemsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_TransferOperationItemsAnalise", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_WriteOffOperationsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperationsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ManagerialEntries", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            // ViewOA_SupplyOperationItemsAnalyse also gets a "Profit and loss" style. The next
            // call uses a slash-separated name that combines the view, Group and that style name.
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "Profit and loss", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse/Group/Profit and loss", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            // The remaining style names mix plain form names with slash-separated paths, all using
            // "StyleOris" and GridStyle.
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse/Group/", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOptions/ToolBar", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryCalculation", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", StyleTypeENUM.GridStyle)) return false;


            // Reached only after every aborting step has returned true.
            return true;
        }

        private Boolean UpgradeTo_7_0_0_930()
        {

            // Shows the version being applied before its steps run.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.930");

            /// Обработка 229. Добавление реквизита в таблицу ТипыПроводок	
            if (!Upgrade_OA_TransactionTypes("A7EE7CE6-3056-4840-8DA1-0D9BD995D459")) return false;
            // Together with the call above, three transaction type records are processed, each by
            // its own identifier.
            if (!Upgrade_OA_TransactionTypes("E09C209E-037D-4AA3-A323-8F6B2307FC1C")) return false;
            if (!Upgrade_OA_TransactionTypes("44A2C359-0B26-4DE9-8B80-E28C36C09477")) return false;

            // ExpenseAccrualFromExcel is processed here with "Exchange" as the second argument,
            // while the 7.0.0.1076 step passes it with empty arguments.
            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "Exchange", "", false)) return false;
            // Treasury is processed with "ImportBankStatements" before the following six macros,
            // which all pass "Treasury" as their third argument.
            if (!Upgrade_Macro("Treasury", "ImportBankStatements", "", false)) return false;
            if (!Upgrade_Macro("ImportTreasuryInpaymentFromExcel", "", "Treasury", false)) return false;
            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", "Treasury", false)) return false;
            // FormSupplyOperations_UploadTaxDocument, FormSupplyOperations_DownloadWaybill and
            // FormSupplyOperations_DownloadTaxDocument also appear in other version steps with
            // empty arguments. Here they are passed with "Treasury".
            if (!Upgrade_Macro("FormSupplyOperations_UploadTaxDocument", "", "Treasury", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "Treasury", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "Treasury", false)) return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "Treasury", false)) return false;
            // The only style change in this version, and a failure here aborts just like the macro
            // steps.
            if (!Upgrade_Style("FormCostCentre", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            return true;
        }
        private Boolean UpgradeTo_7_0_0_878()
        {

            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.878");

            /// Обработка 229. Изменение индекса в таблице проводок OA_Entries	
            if (!Upgrade_AddRemoveIndexes("OA_Entries", "IndxOA_EntriesOA_TransactionsIDSequenceNumber", "OA_TransactionsID, SequenceNumber", false, true)) return false;

            // A failed index step returns false before this line is reached, unlike the vehicle
            // index in 7.0.0.1076, where the error is cleared and the method continues.
            return true;
        }
        /// <summary>
        /// Changes no data. It only updates the progress and status label, so this version step
        /// always succeeds.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_800()
        {

            // Even with no changes, the status bar names the version being passed through.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.800");

            // Always returns true, because there are no steps that could fail.
            return true;
        }
        private Boolean UpgradeTo_7_0_0_744()
        {

            // Shows the version being applied.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.744");

            if (!Upgrade_AddRemoveReference("OA_InvoiceExpensesItems", "FK_OA_InvoiceExpensesItems_OA_Accounts", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_Accounts", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_ManufacturingAccounts", "FK_OA_ManufacturingAccounts_OA_Accounts", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_TrialBalanceAccounts", "FK_OA_TrialBalanceAccounts_OA_Accounts", "", "", false)) return false;
            // The table name is passed together with the constraint name as written, and each pair
            // is processed on its own.
            if (!Upgrade_AddRemoveReference("OA_TrialBalanceAccounts", "FK_OA_TrialBalanceAccountsRelations_OA_AccountsCorrAccount", "", "", false)) return false;

            // OA_TrialBalanceAccountsRelations and OA_TrialBalanceCategories follow the same
            // pattern. OA_TrialBalanceCategories has two constraints, one of them with the suffix
            // 2.
            if (!Upgrade_AddRemoveReference("OA_TrialBalanceAccountsRelations", "FK_OA_TrialBalanceAccountsRelations_OA_AccountsMainAccount", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_TrialBalanceCategories", "FK_OA_TrialBalanceCategories_OA_Accounts", "", "", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_TrialBalanceCategories", "FK_OA_TrialBalanceCategories_OA_Accounts2", "", "", false)) return false;

            // Reached only if all eight reference calls returned true.
            return true;

        }
        private Boolean UpgradeTo_7_0_0_650()
        {

            // Shows the version being applied.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.650");

            if (!Upgrade_Macro("RecoverIncomeAndExpencesBalances", "", "", false)) return false;
            if (!Upgrade_Macro("RecoverProfitAndLossBalances", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "", false)) return false;

            // Reached only if all five macro calls returned true.
            return true;

        }

    }
}
