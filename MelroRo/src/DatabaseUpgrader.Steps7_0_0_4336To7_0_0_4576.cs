/*
 * Moves a database forward one version step at a time, through methods of DatabaseUpgrader that
 * each run a fixed list of calls against the shared ActiveDatabase. The calls go to the class's
 * Upgrade_ helpers, AddUpdateView, UpdateOA_SystemOptionsKeyValue and
 * MyDORVOTRO_Tools.RunSQLCommand. Within a method the calls run top to bottom, and the first
 * required call that returns false makes the method return false at once, so nothing after it
 * runs. A few calls cannot stop a step, because their result is ignored or the error they leave on
 * ActiveDatabase is cleared. Later calls often name tables, columns, view fields, macros or tasks
 * that earlier calls in the same method pass first, so reordering calls changes what each one
 * finds.
 */
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using GalmeBex;
using VELVETRO;
using OA_BusinessObject;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Handles the newest step shown. It widens two Comment columns in a way that tolerates
        /// failure, then runs required steps for manufacturers: a table, a Name column and index,
        /// an OA_Items column and reference, and manufacturer fields on several views. It continues
        /// with user and date fields on account statement views and price fields on transfer views,
        /// then macros, tasks and grid styles. It returns true only if every required call
        /// succeeded.
        /// </summary>
        bool UpgradeTo_7_0_0_4576()
        {

            // The column is altered only when its current character length is below 500. For
            // example, a length of 255 goes on to the nvarchar(500) change, while a length of 500
            // or more skips it, so running the step again leaves a wide column alone. The inner if
            // is the only body of the outer one.
            if (TableFieldCharLength("OA_Entries", "Comment", ActiveDatabase) < 500)
                if (!Upgrade_AddRemoveTableFields("OA_Entries", "Comment", "nvarchar(500)", "true", "", false, false))
                {
                    // A failed widening does not stop the upgrade. The error on ActiveDatabase is
                    // cleared and execution moves on instead of returning false.
                    ActiveDatabase.ErrorClear();
                }

            // Applies the same below-500 guard and the same failure handling to the Comment column
            // of OA_Transactions.
            if (TableFieldCharLength("OA_Transactions", "Comment", ActiveDatabase) < 500)
                if (!Upgrade_AddRemoveTableFields("OA_Transactions", "Comment", "nvarchar(500)", "true", "", false, false))
                {
                    ActiveDatabase.ErrorClear();
                }

            // From here on every step is required. The manufacturer objects follow a dependency
            // order: the OA_Manufacturers table, its Name column, the index on Name, the
            // OA_ManufacturersID column on OA_Items, and last the reference that names both that
            // column and that table.
            if (!Upgrade_AddRemoveTables("OA_Manufacturers", true, false, true))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_Manufacturers", "Name", "nvarchar(255)", "true", "", true, false))
                return false;

            // The index call passes "Name", the column added just above, so it must follow that
            // call.
            if (!Upgrade_AddRemoveIndexes("OA_Manufacturers", "IndxOA_Manufacturers1", "Name", true, true))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_ManufacturersID", "int", "true", "", true, false))
                return false;

            // This reference names both OA_ManufacturersID and OA_Manufacturers, which the four
            // calls above pass first; moving it earlier would make it name objects that have not
            // been handled yet.
            if (!Upgrade_AddRemoveReference("OA_Items", "FK_OA_Items_OA_Manufacturers", "OA_ManufacturersID", "OA_Manufacturers", true))
                return false;

            // Four transaction types, given only by GUID, are handled one call each. Any failure
            // here stops the method before any view is touched.
            if (!Upgrade_OA_TransactionTypes("264C3E41-C105-4373-89A0-ED2D94AAE7C3"))
                return false;
            if (!Upgrade_OA_TransactionTypes("562FB90B-039A-4BD5-A956-4C7BEBF9C028"))
                return false;
            if (!Upgrade_OA_TransactionTypes("FB7BCA02-995E-4E22-806E-068C344CB25D"))
                return false;
            if (!Upgrade_OA_TransactionTypes("17832B47-299F-4568-82BD-7CDECF9FDDFB"))
                return false;

            // "JaldaDor" is the same string that the 4336 step writes into the [DLL] column of
            // OA_Views for another view.
            if (!Upgrade_AddRemoveViews("ViewOA_Manufacturers", "OA_Manufacturers", "Manufacturers", true, "JaldaDor"))
                return false;
            // ViewOA_Manufacturers gets one Name field read straight from its own table. No lookup
            // column or table is given.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Manufacturers", "", "Name",
                             "Name", "e6e30d48-8e8c-4a36-9434-5d073b0389a8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            // -----------------------
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_ManufacturersID",
                                          "OA_ManufacturersID", "2c78078a-1f92-41e8-b7b6-4db08a15c876", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Pairs with the call above, which adds the OA_ManufacturersID field. This call adds
            // Manufacturer, taking Name from OA_Manufacturers through OA_ManufacturersID. Because
            // the ID is a direct column here, the ID call leaves its lookup slots empty, and this
            // call leaves empty the slot just before the 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Manufacturer",
                                  "OA_ManufacturersID", "434cd7c4-a13d-49a8-b405-625e96cecaed", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // -----------------------
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "OA_ManufacturersID",
                                         "OA_ManufacturersID", "ded1e2ed-42a2-46a4-85be-b98855377dae", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Repeats the ViewOA_Items pair for fixed assets. This call passes 22 where every
            // other view field call in this method passes 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Manufacturer",
                                 "OA_ManufacturersID", "0f1f79c7-4786-4fb9-8b71-e80cca37534b", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "", 22, false, false, true, "-1"))
                return false;

            // -----------------------

            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "OA_ManufacturersID",
                              "OA_ItemsID", "947b88bd-cc33-4581-b9d9-29590f7420c1", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // In the analysis views the manufacturer ID is not a column of the view's own rows.
            // The call above reaches it through OA_ItemsID, reading OA_ManufacturersID from
            // OA_Items. This call then passes "OA_ManufacturersID" in the slot before the 0,
            // naming that looked-up field, so each pair keeps its ID call first.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Manufacturer",
                                  "OA_ManufacturersID", "96fe9ed1-bc68-4f46-8dc2-ae126bd7bb62", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "OA_ManufacturersID",
                                "OA_ItemsID", "5370c204-b596-4ac2-82ca-20f24f644fce", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Applies the same two-step pattern (ID through OA_ItemsID, then Name through that ID
            // field) to the proforma invoice item analysis view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Manufacturer",
                                                 "OA_ManufacturersID", "32d21cd3-7264-4ff5-89c9-54dd3a3a28e1", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------


            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "OA_ManufacturersID",
                              "OA_ItemsID", "d6d22a3f-f57f-4611-bd6b-c7c3e7bc8e37", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Applies the same pair to customer returns, with its own field GUIDs.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Manufacturer",
                                   "OA_ManufacturersID", "3de6f592-cd01-4017-b056-60133bca0ef0", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "OA_ManufacturersID",
                              "OA_ItemsID", "b88f4cc5-ebc8-4a6b-80c5-172dbee79e14", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Applies the same pair to returns to suppliers.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Manufacturer",
                                   "OA_ManufacturersID", "c1da603b-2daa-4916-a26c-38913445bc3e", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "OA_ManufacturersID",
                              "OA_ItemsID", "aaaf155f-07f8-4271-8eb5-7770989f4c70", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Applies the same pair to supply operation items.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Manufacturer",
                                  "OA_ManufacturersID", "43d5efde-41e1-4193-9490-0957caccd29e", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "OA_ManufacturersID",
                              "OA_ItemsID", "532a4413-96e0-4592-95c7-98961aec7470", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // The view name string here must match the one used in the Price region and in the
            // style list below, because all three refer to the same view by that exact text.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Manufacturer",
                                  "OA_ManufacturersID", "cf71859d-36d5-4404-9318-7972ce30f3ab", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            // -----------------------
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "OA_ManufacturersID",
                              "OA_ItemsID", "9175ff87-610d-41c1-a8c3-e395d9a9e5b5", false, false, false, false, "OA_ManufacturersID", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // The write-off pair is the last of the analysis views; the style calls near the end
            // of this method cover all seven of them.
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Manufacturer",
                                  "OA_ManufacturersID", "17d574ef-0c31-4588-a3dd-d9b413d03293", false, false, false, false, "Name", "OA_Manufacturers", "", "", false, "OA_ManufacturersID", 0, false, false, true, "-1"))
                return false;

            #region OA_AccountStatement   AND   OA_AccountStatementDetailed

            // The region covers three views, each getting four fields in the same order. First the
            // user ID, read from OA_Transactions through OA_TransactionsID. Then the user name
            // from OA_Users, keyed by that ID field. Then CreateDate and LastUpdateDate, both from
            // OA_Transactions.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "OA_UsersID",
                                  "OA_TransactionsID", "92263b58-105e-4ab4-a497-616b19fb7aad", false, false, false, false, "OA_UsersID", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Passes "OA_UsersID" in the slot before the 0 because the ID itself was looked up
            // through OA_Transactions. This matches the analysis-view manufacturer pairs.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "User",
                                  "OA_UsersID", "88f7365f-b52d-4432-9ebb-bb5052c70f86", false, false, false, false, "UserName", "OA_Users", "", "", false, "OA_UsersID", 0, false, false, true, "-1"))
                return false;
            // Both date fields reach OA_Transactions directly through OA_TransactionsID. They do
            // not depend on the user fields and leave the key slot empty.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Create date",
                                      "OA_TransactionsID", "9362a148-1f91-48cd-adba-605b2f77ab69", false, false, false, false, "CreateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Last update date",
                                  "OA_TransactionsID", "fae7b1c1-c702-421b-a122-e739f64d06ec", false, false, false, false, "LastUpdateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            //------------------

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "OA_UsersID",
                                  "OA_TransactionsID", "df152ab8-b8db-4ed8-b283-a07a55ec4708", false, false, false, false, "OA_UsersID", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // The detailed statement repeats the user lookup, keyed by the OA_UsersID field added
            // just above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "User",
                                  "OA_UsersID", "b6fbd98e-d062-452c-8620-c3799ab20a97", false, false, false, false, "UserName", "OA_Users", "", "", false, "OA_UsersID", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Create date",
                                      "OA_TransactionsID", "7b7e87e4-f205-4f4a-ba7a-012395381548", false, false, false, false, "CreateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Last update date",
                                  "OA_TransactionsID", "10e7aea3-ab2c-41e1-9ccc-9c3bc466f23a", false, false, false, false, "LastUpdateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // The Stock variant sits inside the same region and repeats all four calls with its
            // own field GUIDs.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "OA_UsersID",
                                  "OA_TransactionsID", "99bf01dd-d429-409c-9e73-bb75e8e44df8", false, false, false, false, "OA_UsersID", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "User",
                                  "OA_UsersID", "fc8ebb3c-e1c8-45e6-94f2-6076fb8cd65b", false, false, false, false, "UserName", "OA_Users", "", "", false, "OA_UsersID", 0, false, false, true, "-1"))
                return false;
            // The date fields for the Stock view use the same source columns and empty key slot as
            // the other two statements.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Create date",
                                  "OA_TransactionsID", "2327c704-d092-41f0-a89e-4747853ba2ba", false, false, false, false, "CreateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Last update date",
                                  "OA_TransactionsID", "cb4ce7df-841b-47b4-8215-adc4764ae16b", false, false, false, false, "LastUpdateDate", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            #endregion

            #region ViewOA_Entries

            // Reads OA_Entries from OA_Entries itself: the view's MainEntryID selects another
            // OA_Entries row, and that row's OA_CashflowCategoriesID becomes this field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Correspondent OA_CashflowCategoriesID",
                              "MainEntryID", "36991ba7-a736-4b79-b9e2-3668156da1f8", false, false, false, false, "OA_CashflowCategoriesID", "OA_Entries", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // The readable value is Abridgment from OA_CashflowCategories. It is keyed by the
            // field added just above, which must be named exactly, including the "Correspondent "
            // prefix.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Correspondent account cash flow",
                             "OA_CashflowCategoriesID", "c80f64df-fc6b-41dc-9054-a21ab9b59714", false, false, false, false, "Abridgment", "OA_CashflowCategories", "", "", false, "Correspondent OA_CashflowCategoriesID", 0, false, false, true, "-1"))
                return false;

            #endregion

            #region Price

            // OA_SalePriceTypesID is a direct column of this view, so its lookup slots are empty.
            // The Price type field below likewise leaves its key slot empty, as on ViewOA_Items.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "OA_SalePriceTypesID",
                                 "OA_SalePriceTypesID", "1673679e-70a5-4548-88d4-f2acbb22f3ed", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // The price type's visible text is the Description column of OA_SalePriceTypes,
            // reached through OA_SalePriceTypesID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "Price type",
                     "OA_SalePriceTypesID", "a7b9870d-ea73-4fd6-bbe0-6dba073b6d11", false, false, false, false, "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            // Amount is a plain column with no lookup table, like Price on the item views below.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "Amount",
                 "Amount", "9c978b46-2156-4119-aa42-61d84689d600", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            //----------------- 		

            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "Price",
                             "Price", "7881359a-e4bc-4b50-85e5-51ff676a689e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            // The item view gets both Price and Amount as plain columns.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "Amount",
                                  "Amount", "ddc655c1-3a4d-483d-8089-9669fff20567", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;



            // The item analysis view gets only Price, not Amount.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Price",
                                 "Price", "1036ed36-4320-4ec5-8979-940fb7492bc1", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;



            #endregion


            //-----------------------

            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", ""))
                return false;

            //------------

            if (!Upgrade_Macro("ImportTreasuryInpaymentFromExcel", "", ""))
                return false;

            //----------------

            if (!Upgrade_Macro("ExpenseIncomeFromExcel", "ExpenseAccrualFromExcel", ""))
                return false;

            //----------------

            if (!Upgrade_Macro("FormCashFlow_DrillDownEntriesByCorrespontent", "", ""))
                return false;

            // ImportBankStatement also goes through Upgrade_Macro in the 4470, 4345 and 4336
            // steps, so a database passing through all of them handles it once per step.
            if (!Upgrade_Macro("ImportBankStatement", "", ""))
                return false;

            // The fixed asset macros for start balances, depreciation and revaluation are handled
            // in a row. Each must succeed before the next one starts.
            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", ""))
                return false;
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", ""))
                return false;
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", ""))
                return false;

            // These three export macros end in FileForBOG. The 4417 step handles the matching
            // names that end in WSForBOG or WSBOG.
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForBOG", "", ""))
                return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentInFileForBOG", "", ""))
                return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryInFileForBOG", "", ""))
                return false;

            // The bulk update macro for items and the batch update macro for fixed assets are each
            // required.
            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", ""))
                return false;

            if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", ""))
                return false;

            // The same macro name was already handled earlier in this method and is passed again
            // with the same arguments.
            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", ""))
                return false;

            // These task calls pass a fourth argument, false, which the task calls in the older
            // steps leave out. Each second argument is a GUID that appears nowhere else in this
            // file.
            if (!Upgrade_Task("6c229e84-af4a-45c8-9a58-930d6c7e312a", "ff172f05-4338-4302-85a0-a732ad436589", "", false))
                return false;
            // The first GUID is written in upper case, unlike most others here, and is passed
            // exactly as written.
            if (!Upgrade_Task("0AF7AEF1-A731-42E0-80B3-372F09785F85", "55a61d28-d5a7-4864-aed9-f9f21b343ff7", "", false))
                return false;
            // This is the last task of the step; the grid style updates follow only if it
            // succeeds.
            if (!Upgrade_Task("9e6d4170-b0e6-43e1-9868-408dda0b120d", "b8bb6a57-8251-4da3-94ee-9ea52b5456c0", "", false))
                return false;



            // Grid styles are handled per form name. StyleDorvotro is the style name used by most
            // calls.
            if (!Upgrade_Style("FormAccountStatement", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // The detailed account statement form gets the same grid style as the plain one.
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // FormEntries gets three styles, one call each; any failing call stops the method.
            if (!Upgrade_Style("FormEntries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // The second style for FormEntries is StyleDorvotroBreaf.
            if (!Upgrade_Style("FormEntries", "StyleDorvotroBreaf", StyleTypeENUM.GridStyle))
                return false;
            // The third style name matches the correspondent-account fields added to
            // ViewOA_Entries above.
            if (!Upgrade_Style("FormEntries", "StyleDorvotroShowCorrAccount", StyleTypeENUM.GridStyle))
                return false;

            // The target name contains a slash and is passed as one string.
            if (!Upgrade_Style("FormTransferOperationUpdate/TransferOperation", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // The transfer operations form gets the grid style, alongside the Price type and
            // Amount fields added to its view above.
            if (!Upgrade_Style("FormTransferOperations", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;


            // The items form gets the grid style after the item view gained manufacturer fields.
            if (!Upgrade_Style("FormItems", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // The fixed assets form gets the grid style after the fixed asset view gained
            // manufacturer fields.
            if (!Upgrade_Style("FormFixedAssets", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;


            //--


            if (!Upgrade_Style("ViewOA_ProformaInvoicesItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Style targets can also be view names. Together with the call above, these calls
            // cover all seven analysis views that gained manufacturer fields earlier in this
            // method.
            if (!Upgrade_Style("ViewOA_AcceptOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // This uses the same view name string as the transfer analysis field calls above.
            if (!Upgrade_Style("ViewOA_TransferOperationItemsAnalise", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Applies the grid style to the supply operation items analysis view.
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Applies the grid style to the write-off analysis view.
            if (!Upgrade_Style("ViewOA_WriteOffOperationsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Applies the grid style to the return-to-supplier analysis view.
            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperationsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Applies the grid style to the return-from-customer analysis view.
            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            //---

            if (!Upgrade_Style("FormManufacturers", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // Reached only when every required call above returned true.
            return true;
        }

        /// <summary>
        /// Handles three debitor-creditor analysis views, then the DrillDownButton1 macros and grid
        /// styles named after them. It also handles two cash macros, two system option updates that
        /// cannot fail the step, and a chain of six tasks.
        /// </summary>
        bool UpgradeTo_7_0_0_4470()
        {

            // The three views are processed before the macros and styles whose names are built
            // from the same view names.
            if (!AddUpdateView("ViewOA_DebitorCreditorBankAccountsAnalyse", true))
                return false;

            if (!AddUpdateView("ViewOA_DebitorCreditorAddressesAnalyse", true))
                return false;

            if (!AddUpdateView("ViewOA_DebitorCreditorPhonesAnalyse", true))
                return false;




            // The cash flow toolbox macro is required like every other macro call in this step.
            if (!Upgrade_Macro("FormCashFlow_ToolBoxButton1", "", ""))
                return false;

            // ImportBankStatement is handled here again, as in the other steps.
            if (!Upgrade_Macro("ImportBankStatement", "", ""))
                return false;
            //--------
            if (!Upgrade_Macro("ViewOA_DebitorCreditorBankAccountsAnalyse_DrillDownButton1", "", ""))
                return false;


            // Each drill-down macro name is its view's name followed by _DrillDownButton1.
            if (!Upgrade_Macro("ViewOA_DebitorCreditorAddressesAnalyse_DrillDownButton1", "", ""))
                return false;


            // This is the last of the three drill-down macros, matching the third view above.
            if (!Upgrade_Macro("ViewOA_DebitorCreditorPhonesAnalyse_DrillDownButton1", "", ""))
                return false;

            // Called as a statement with no check, so its outcome never stops the step. The same
            // second and third arguments are written for two different first arguments.
            UpdateOA_SystemOptionsKeyValue("Cash income orders",
                                           "Always reflect information in accounting entries after performing a managerial operation",
                                           "True");


            // Repeats the update for the cash outlay group, with identical key text and value
            // "True".
            UpdateOA_SystemOptionsKeyValue("Cash outlay orders",
                                    "Always reflect information in accounting entries after performing a managerial operation",
                                    "True");

            //------------------


            if (!Upgrade_Style("ViewOA_DebitorCreditorBankAccountsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // Styles are applied to the same three views that were processed at the start of this
            // method.
            if (!Upgrade_Style("ViewOA_DebitorCreditorAddressesAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            // The phones analysis view is the last of the three to get the grid style.
            if (!Upgrade_Style("ViewOA_DebitorCreditorPhonesAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            //----

            if (!Upgrade_Task("18141654-e6c4-4ebe-8c6b-0d51628f724e", "42194620-3bfa-44e8-b51a-88312c240260", ""))
                return false;
            // The six task calls form a chain. After the first call, every GUID passed as the
            // second or third argument is the first argument of an earlier call in this block,
            // alternating between the third slot and the second slot, so reordering them would
            // make a call name a task that has not been handled yet.
            if (!Upgrade_Task("30d7134b-b774-4134-994b-80dae36c12b2", "", "18141654-e6c4-4ebe-8c6b-0d51628f724e"))
                return false;
            // The second argument here refers to the first task of the chain.
            if (!Upgrade_Task("6a1fe028-a532-4e39-a2c3-4d41d34fbcc7", "18141654-e6c4-4ebe-8c6b-0d51628f724e", ""))
                return false;
            // The third argument refers to the task handled just above.
            if (!Upgrade_Task("4017794d-ef6f-4c9c-921f-d5dd52d88e4d", "", "6a1fe028-a532-4e39-a2c3-4d41d34fbcc7"))
                return false;
            // The second argument refers to the task handled two calls earlier.
            if (!Upgrade_Task("54aa0472-111b-46de-b68c-e670fded8a82", "6a1fe028-a532-4e39-a2c3-4d41d34fbcc7", ""))
                return false;
            // The chain ends by naming the task handled just above in the third slot.
            if (!Upgrade_Task("7163ebee-877d-45a6-89fd-6e5b218c6cbe", "", "54aa0472-111b-46de-b68c-e670fded8a82"))
                return false;

            // Returns true only after all six tasks succeed; the option updates above cannot
            // affect the result.
            return true;
        }

        /// <summary>
        /// Handles one view field, inserts one salary result field row with raw SQL whose failure
        /// is cleared rather than checked, and then runs required bank and payment macros.
        /// </summary>
        bool UpgradeTo_7_0_0_4417()
        {
            // Inventory number comes straight from the InventoryNumber column with no lookup
            // table.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Inventory number",
                          "InventoryNumber", "8ff86c11-250b-4a8a-a6a1-3c501fcd1a6a", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // A raw insert is run through MyDORVOTRO_Tools.RunSQLCommand, which receives both the
            // SqlServerCe and the SqlClient connections and transactions of ActiveDatabase. The N
            // prefix makes the literals Unicode, so the non-Latin Declaration text is passed
            // without conversion. EnablePrint is given as the string 'False'.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BG',N'საშემოსავლო შეღავათი','False')",
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
               false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The insert's result is not checked and any error it left on ActiveDatabase is
            // cleared, so a failed insert does not block the macros below.
            ActiveDatabase.ErrorClear();

            // The LibertyStatement call also passes "terabankStatement" as its second argument.
            // The last two macros of this step name LibertyStatement as their third argument,
            // after it has been handled here.
            if (!Upgrade_Macro("LibertyStatement", "terabankStatement", ""))
                return false;
            if (!Upgrade_Macro("ImportWSFromBOG", "", ""))
                return false;
            // The WS export macros for transfers, foreign transfers and salary correspond to the
            // FileForBOG exports handled in the 4576 step.
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForBOG", "", ""))
                return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG", "", ""))
                return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG", "", ""))
                return false;
            // Names LibertyStatement, which was handled at the start of this macro list.
            if (!Upgrade_Macro("ImportXMLFromLiberty", "", "LibertyStatement"))
                return false;

            // The 4576 step handles this macro name again, with an empty third argument.
            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", "LibertyStatement"))
                return false;



            //---------------------------

            return true;
        }

        /// <summary>
        /// Handles three macros and one task. The task's third argument is a GUID that no call in
        /// this file passes as a first argument.
        /// </summary>
        bool UpgradeTo_7_0_0_4357()
        {
            if (!Upgrade_Macro("FormItems_PrintButtonBarCode", "", ""))
                return false;

            // ExpenseAccrualFromExcel is handled on its own here. The 4576 step names it again as
            // the second argument for ExpenseIncomeFromExcel.
            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", ""))
                return false;

            if (!Upgrade_Macro("FormManufacturingExecutions_ShowExecutionOrderEntries", "", ""))
                return false;

            // Unlike the chains in the 4470 step, the referenced GUID here is not introduced by
            // any call in this file.
            if (!Upgrade_Task("015c506a-dcbf-4c72-a5a6-211a0d36209c", "", "852eb949-f7e0-43ad-87b8-c493f0f1014d"))
                return false;

            return true;
        }

        /// <summary>
        /// The smallest step, made of two required macros.
        /// </summary>
        bool UpgradeTo_7_0_0_4345()
        {
            // ImportBankStatement is handled in this step as in several others.
            if (!Upgrade_Macro("ImportBankStatement", "", ""))
                return false;

            // The salary payment information macro is required; a failure returns false before
            // true is reached.
            if (!Upgrade_Macro("SalaryPaymentInformation", "", ""))
                return false;

            return true;
        }

        /// <summary>
        /// Handles ImportBankStatement, then rewrites three OA_Views rows by direct SQL. None of
        /// the SQL results is checked.
        /// </summary>
        bool UpgradeTo_7_0_0_4336()
        {

            // This is the only call in the step that can make it return false.
            if (!Upgrade_Macro("ImportBankStatement", "", ""))
                return false;

            // Rows are matched by ViewName. An UPDATE that matches no row simply changes nothing.
            // Only this statement also sets [DLL], to the same 'JaldaDor' value that the 4576 step
            // passes when adding ViewOA_Manufacturers.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]='Cost driver products',[DLL]='JaldaDor' WHERE [ViewName]='ViewOA_CostDriverProducts'",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Changes only Description for the return-from-customer analysis view, leaving its
            // other columns as they are.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]='Return from customer operation items' WHERE [ViewName]='ViewOA_ReturnFromCustomerOperationItemsAnalyse'",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            // Changes only Description for the sale prices view.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]='Sale prices' WHERE [ViewName]='ViewOA_SalePrices'",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);






            // Reached whenever the macro above succeeded, since the three SQL updates cannot make
            // this step return false.
            return true;
        }



    }
}
