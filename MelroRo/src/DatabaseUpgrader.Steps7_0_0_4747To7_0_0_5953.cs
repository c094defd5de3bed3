/*
 * Upgrades the database schema and its stored objects, with one method per target build. Each
 * method returns false to stop the upgrade when a required step fails. Within a method the helper
 * calls run in order against ActiveDatabase, and they share its error state and its connection and
 * transaction objects. Adding or removing a column clears the error and continues, while table,
 * view, macro, transaction type, task, style, index and reference steps return false on failure.
 * ChangeFieldType changes a column's type by moving its data through a saved column, and
 * UpgradeTo_7_0_0_5953 uses it to turn three OA_Transactions identifiers from int into bigint.
 */
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
		/// <summary>
		/// Converts the three identifier columns first and then upgrades transaction types, views
		/// and a macro. The first of those later steps to fail returns false, and the steps after
		/// it do not run.
		/// </summary>
		bool UpgradeTo_7_0_0_5953()
		{
			// A false result from the conversion is cleared instead of stopping, so the upgrade
			// continues with whatever type the column has. The "true" and "" arguments become
			// ColumnAllowNulls and ColumnDefault for every add inside ChangeFieldType, so the
			// columns allow nulls and have no default.
			if (!ChangeFieldType("OA_Transactions", "RS_Waybill_ID", "int", "bigint", "true", "")) { ActiveDatabase.ErrorClear(); }
			if (!ChangeFieldType("OA_Transactions", "RS_VAT_ID", "int", "bigint", "true", "")) { ActiveDatabase.ErrorClear(); }
			if (!ChangeFieldType("OA_Transactions", "RS_TaxDocument_ID", "int", "bigint", "true", "")) { ActiveDatabase.ErrorClear(); }
			// Each identifier is passed as a string. A false result ends this step before any view
			// or macro is touched.
			if (!Upgrade_OA_TransactionTypes("F0581EAC-A11F-4590-9E31-3673666C9776")) { return false; }
			if (!Upgrade_OA_TransactionTypes("BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9")) { return false; }
			if (!Upgrade_OA_TransactionTypes("7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3")) { return false; }
			if (!Upgrade_OA_TransactionTypes("C996BECD-7441-4D07-988D-4A1C2190383D")) { return false; }
			// Views are rebuilt one at a time, so a failure leaves every later view in this list
			// at its previous definition.
			if (!AddUpdateView("ViewOA_OrdersToSupplyers")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersFromByuers")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersOfTransfers")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersToSupplyersItems")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersToSupplyersItemsAnalise")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersFromByuersItems")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersFromByuersItemsAnalise")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersOfTransfersItems")) { return false; }
			if (!AddUpdateView("ViewOA_OrdersOfTransfersItemsAnalise")) { return false; }
			if (!Upgrade_Macro("FormSupplyOperations_UploadVAT")) { return false; }
			return true;
		}


		/// <summary>
		/// Changes a column's type by copying values through a temporary "&lt;Field&gt;_Saved"
		/// column, since the column is dropped and re-added under the new type. Each column step
		/// clears the database error instead of stopping, so a rerun on a column that was already
		/// converted moves on. A failed copy returns false before the column holding the values is
		/// dropped.
		/// </summary>
		bool ChangeFieldType(string Table, string Field, string OldColumnTypeAndLength, string NewColumnTypeAndLength,string ColumnAllowNulls,string ColumnDefault)
		{
			// The two trailing booleans select the action here: true,false adds a column and
			// false,true drops one, and every call in this method follows that pattern.
			if (!Upgrade_AddRemoveTableFields(Table, Field + "_Saved", OldColumnTypeAndLength, ColumnAllowNulls, ColumnDefault, true, false)) { ActiveDatabase.ErrorClear(); }
			// Copies every row's value into the saved column before the original is dropped.
			// Without this copy, dropping the column on the next steps would lose all existing
			// values, so a failed copy stops here with the original column kept.
			MyORIS_Tools.RunSQLCommand("UPDATE " + Table + " SET " + Field + "_Saved=" + Field, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
			// With Table "OA_Transactions" and Field "RS_VAT_ID", the statement sent above is
			// "UPDATE OA_Transactions SET RS_VAT_ID_Saved=RS_VAT_ID". ErrorAnalizer then checks
			// ActiveDatabase for an error from it.
			if (!ErrorAnalizer(ActiveDatabase)) return false;
			// Drops the original column, describing it with its old type. A cleared error lets a
			// column that is already gone still be re-added under the new type.
			if (!Upgrade_AddRemoveTableFields(Table, Field, OldColumnTypeAndLength, ColumnAllowNulls, ColumnDefault, false, true)) { ActiveDatabase.ErrorClear(); }
			// The re-added column is null in every row until the copy back fills it.
			if (!Upgrade_AddRemoveTableFields(Table, Field, NewColumnTypeAndLength, ColumnAllowNulls, ColumnDefault, true, false)) { ActiveDatabase.ErrorClear(); }
			// Copies the values back, converted to the new type. A failed copy stops here and
			// leaves the values in the saved column.
			MyORIS_Tools.RunSQLCommand("UPDATE " + Table + " SET " + Field + "=" + Field + "_Saved", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
			// For the int to bigint calls in this file, every int value fits in bigint, so the
			// copy back changes no value.
			if (!ErrorAnalizer(ActiveDatabase)) return false;
			// A failed drop of the saved column is cleared, and true is still returned, so the
			// caller cannot tell from the result whether that column remains.
			if (!Upgrade_AddRemoveTableFields(Table, Field + "_Saved", NewColumnTypeAndLength, ColumnAllowNulls, ColumnDefault, false, true)) { ActiveDatabase.ErrorClear(); }
			return true;
		}

		/// <summary>
		/// Adds a weight flag to OA_Items and creates OA_POSTerminals with bank, account and
		/// comment columns and foreign keys. It then publishes both in views, upgrades transaction
		/// types, departments, macros, and the FormItems grid style.
		/// </summary>
		bool UpgradeTo_7_0_0_5654()
        {
			// Added as a nullable bit with no default, so existing items get null rather than
			// false.
			if (!Upgrade_AddRemoveTableFields("OA_Items", "CodeContainsWeight", "bit", "true","", true, false)) { ActiveDatabase.ErrorClear(); }

			// Creating the table must succeed, unlike the column steps, because the columns,
			// references and view that follow need the table.
			if (!Upgrade_AddRemoveTables("OA_POSTerminals", true, false, true)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_POSTerminals", "OA_BanksID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_POSTerminals", "OA_AccountsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_POSTerminals", "Comment", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			// The foreign keys come after both ID columns exist. Each one ties a nullable int
			// column to OA_Accounts or OA_Banks.
			if (!Upgrade_AddRemoveReference("OA_POSTerminals","FK_OA_POSTerminals_OA_Accounts", "OA_AccountsID", "OA_Accounts", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_POSTerminals","FK_OA_POSTerminals_OA_Banks", "OA_BanksID", "OA_Banks", true)) { return false; }
			// Exposes the new column in ViewOA_Items under a readable caption, with its own fixed
			// identifier string for the view field.
			if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Code contains weight", "CodeContainsWeight", "5435f774-df3b-4c7a-bb03-8e7b76a03f2e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
            // The view is built only after the table, its columns and both references are in
            // place.
            if (!AddUpdateView("ViewOA_POSTerminals")) { return false; }
			if (!Upgrade_OA_TransactionTypes("69FB103F-3F7B-4950-9171-22A06CA481F3")) { return false; }
			if (!Upgrade_OA_TransactionTypes("FFD17003-9574-4582-8C44-213FC665D56B")) { return false; }
			if (!Upgrade_OA_TransactionTypes("F022F170-0333-4132-A790-1C50A6D00166")) { return false; }
            // Its result is not checked, so this call cannot stop the upgrade.
            OA_DepartmentModifications();
			if (!Upgrade_Macro("FormSupplyOperations_UploadVAT")) { return false; }
			// MaintenanceOfVATOnTheCreditedAdvance is upgraded before the three macros that pass
			// its name as their third argument.
			if (!Upgrade_Macro("MaintenanceOfVATOnTheCreditedAdvance","Treasury")) { return false; }
			if (!Upgrade_Macro("DeductionOfAdvanceVAT","","MaintenanceOfVATOnTheCreditedAdvance")) { return false; }
			if (!Upgrade_Macro("UploadAdvanceTaxDocument", "", "MaintenanceOfVATOnTheCreditedAdvance")) { return false; }
			if (!Upgrade_Macro("UploadAdvanceVAT", "", "MaintenanceOfVATOnTheCreditedAdvance")) { return false; }
			if (!Upgrade_Macro("RetailSale_Easy")) { return false; }
			if (!Upgrade_Macro("RetailSaleParameters_Eeasy")) { return false; }
			if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate")) { return false; }
			if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel")) { return false; }
			if (!Upgrade_Macro("ExpenseAccrualFromExcel")) { return false; }
			if (!Upgrade_Macro("ImportTreasuryInpaymentFromExcel")) { return false; }
			if (!Upgrade_Macro("PensionDeclarationSimple")) { return false; }
			if (!Upgrade_Macro("PensionDeclarationDetailed")) { return false; }
			if (!Upgrade_Macro("NonbalanceAccountsTransactions","Salary")) { return false; }
			if (!Upgrade_Macro("NonBalance_MoveOnNonBalanceAccount","","NonbalanceAccountsTransactions")) { return false; }
			// Names NonBalance_MoveOnNonBalanceAccount, which the call before it has just
			// upgraded.
			if (!Upgrade_Macro_SequenceNumber("MaintenanceOfResponsiblePersonesOnNonbalanceAccounts","NonBalance_MoveOnNonBalanceAccount")) { return false; }
			// RevenueService is upgraded before the two sequence-number calls that pass it as
			// their third argument. ImportZSums names a macro already upgraded above.
			if (!Upgrade_Macro("RevenueService","Treasury")) { return false; }
			if (!Upgrade_Macro_SequenceNumber("ComparisonOfRSWithOADocuments","","RevenueService")) { return false; }
			if (!Upgrade_Macro_SequenceNumber("MaintenanceOfVATOnTheCreditedAdvance", "", "RevenueService")) { return false; }
			if (!Upgrade_Macro("ImportZSums","MaintenanceOfVATOnTheCreditedAdvance")) { return false; }
			// The style refresh runs last. A failure here returns false after every macro above
			// has already been applied.
			if (!Upgrade_Style("FormItems", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            
            return true;
        }

		/// <summary>
		/// Adds DueDate to transactions and PaidAmount to transaction links, then builds the
		/// payment analysis view and shows DueDate in four operation views. It also upgrades
		/// macros, a transaction type, tasks and styles, and finally sets a cash-accounts option
		/// whose value depends on the database type.
		/// </summary>
		bool UpgradeTo_7_0_0_5313()
        {
			if (!Upgrade_AddRemoveTableFields("OA_Transactions", "DueDate", "datetime", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			// numeric(38, 8) keeps 8 digits after the decimal point and up to 30 before it.
			if (!Upgrade_AddRemoveTableFields("OA_TransactionLinks", "PaidAmount", "numeric(38, 8)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!AddUpdateView("ViewPaymentAnalize")) { return false; }
			// The same DueDate column goes into four views, each with its own field identifier
			// string. The first view that fails stops the rest.
			if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Due date", "DueDate", "c49d772c-0a80-45a0-912d-700044b7c37b", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Due date", "DueDate", "d220f448-484c-4ac7-9e08-a9d9b71dae0b", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Due date", "DueDate", "d952ed4f-98b7-4ffb-a9da-6e261d83d8b7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Due date", "DueDate", "da79ec6a-e216-4e09-a863-1e1a42f93f24", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
			if (!Upgrade_Macro("FormFixedAssets_WriteOff")) { return false; }
			if (!Upgrade_Macro("FormSupplyOperations_Check")) { return false; }
			if (!Upgrade_Macro("RetailSaleParameters_Eeasy")) { return false; }
			if (!Upgrade_Macro("RetailSale_Easy")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_DrillDownButton1")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_DrillDownButton2")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_DrillDownButton3")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_Separator")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_DrillDownTurnover")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_DrillDownTurnoverRevaluationEntries")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_ToolBoxButtonParameters")) { return false; }
			if (!Upgrade_Macro("FormPaymentAnalize_ToolBoxButtonTurnoverRevaluation")) { return false; }
			if (!Upgrade_Macro("RecoverDebitor")) { return false; }
			if (!Upgrade_Macro("RecoverCreditor")) { return false; }
			if (!Upgrade_Macro("RevaluateOneAccountBalance")) { return false; }
			if (!Upgrade_Macro("RevaluateOneAccountBalance2")) { return false; }
			if (!Upgrade_Macro("RevaluateAccountsBalances")) { return false; }
			if (!Upgrade_Macro("RevaluateAccountsBalances2")) { return false; }
			if (!Upgrade_OA_TransactionTypes("044AD9F5-FFFB-4F44-A8DF-72C3035076F3")) { return false; }
			if (!Upgrade_Task("f6b21ac0-7ca0-4a2f-9a26-7a1d1ed0fc9c","","51FB3A8D-1B84-4668-B7F9-1F69D269E9B6")) { return false; }
			// This task is upgraded before the eight calls that follow, which each pass its
			// identifier as their third argument.
			if (!Upgrade_Task("5F8D0C12-68DB-41B6-8892-D2AD971FE287", "cf800e04-9718-40cb-98f9-9c94fb0ae91f","")) { return false; }
			if (!Upgrade_Task("59c02747-01e9-4e75-86ef-646db49b5773", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("66a18721-9f0d-42a0-b0a9-c563e0732a02", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("057d65f3-86e9-4fc5-9d97-7c98005e5653", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("ff65b65d-5c7a-4cb6-98b3-4e675f7ed078", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("c1a40777-8631-4a83-9596-7c6fe23145b5", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("220167ae-0a30-45dd-b202-7da0bbd287e1", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("22ab6366-f6fc-4ae9-ab2d-424dd14fee06", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			if (!Upgrade_Task("cb01e800-21ee-4347-852a-9886e386700f", "", "5F8D0C12-68DB-41B6-8892-D2AD971FE287")) { return false; }
			// The second style call uses the slash-separated name
			// "FormPaymentAnalize/ViewOA_Entries" for a second grid on the same form.
			if (!Upgrade_Style("FormPaymentAnalize", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormPaymentAnalize/ViewOA_Entries", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

			// The section is added before a key is written into it. Neither call's result is
			// checked, so a failure here does not stop the step.
			AddOA_SystemOptionsSection("Payment analize");
			// DatabaseType is compared as a string. "1" gets one account list, while "2" and any
			// other value, including null, get the same second list.
			switch (ActiveDatabase.DatabaseType)
			{
				// The single quotes are part of the stored value, so the option holds
				// '1-11-1100,1-11-1200' with the quotes included.
				case "1": AddOA_SystemOptionsKeyName("Payment analize", "Cash accounts", "'1-11-1100,1-11-1200'");
					break;
				case "2": AddOA_SystemOptionsKeyName("Payment analize", "Cash accounts", "'1100,1210,1220'");
					break;
				default: AddOA_SystemOptionsKeyName("Payment analize", "Cash accounts", "'1100,1210,1220'");
					break;
			}

			return true;
		}

		/// <summary>
		/// Removes or adjusts the Memorial index on OA_Entries and builds the macro tree for
		/// comparing RS documents. It then upgrades import, VAT, fixed asset, non-balance, balance
		/// recovery and salary macros, a salary sequence number and one task.
		/// </summary>
		bool UpgradeTo_7_0_0_5190()
		{
			if (!Upgrade_AddRemoveIndexes("OA_Entries", "IndxOA_EntriesMemorial", "Memorial", false, true)) { return false; }
			// The comparison macros form a tree in which each child passes its parent as the third
			// argument. Every parent is upgraded before its children: first the root, then its
			// three group macros, each followed by its own two compare macros.
			if (!Upgrade_Macro("ComparisonOfRSWithOADocuments", "Treasury")) { return false; }
			if (!Upgrade_Macro("ComparisonOfRSWithOADocumentsWaybills","","ComparisonOfRSWithOADocuments")) { return false; }
			if (!Upgrade_Macro("CompareRSWaybillsToBazeWaybills","","ComparisonOfRSWithOADocumentsWaybills")) { return false; }
			if (!Upgrade_Macro("CompareOwnRSWaybillsToBazeWaybills","","ComparisonOfRSWithOADocumentsWaybills")) { return false; }
			if (!Upgrade_Macro("ComparisonOfRSWithOADocumentsVATInvoices","","ComparisonOfRSWithOADocuments")) { return false; }
			if (!Upgrade_Macro("CompareRSVATToBazeVAT","","ComparisonOfRSWithOADocumentsVATInvoices")) { return false; }
			if (!Upgrade_Macro("CompareOwnRSVATToBazeVAT","","ComparisonOfRSWithOADocumentsVATInvoices")) { return false; }
			if (!Upgrade_Macro("ComparisonOfRSWithOADocumentsTaxDocuments","","ComparisonOfRSWithOADocuments")) { return false; }
			if (!Upgrade_Macro("CompareRSTaxDocumentToBazeTaxDocument","","ComparisonOfRSWithOADocumentsTaxDocuments")) { return false; }
			if (!Upgrade_Macro("CompareOwnRSTaxDocumentToBazeTaxDocument","","ComparisonOfRSWithOADocumentsTaxDocuments")) { return false; }
			if (!Upgrade_Macro("ImportTreasuryInpaymentFromExcel")) { return false; }
			if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT")) { return false; }
			if (!Upgrade_Macro("FormAcceptOperations_VATDownload")) { return false; }
			if (!Upgrade_Macro("ImportBankStatement")) { return false; }
			if (!Upgrade_Macro("FormFixedAssets_BatchUpdate")) { return false; }
			if (!Upgrade_Macro("NonBalance_WriteOffOnRespPerson")) { return false; }
			if (!Upgrade_Macro("NonBalance_WriteOffFromRespPerson")) { return false; }
			if (!Upgrade_Macro("NonBalance_ChangeRespPerson")) { return false; }
			if (!Upgrade_Macro("RecoverIncomeAndExpencesBalances")) { return false; }
			if (!Upgrade_Macro("RecoverProfitAndLossBalances")) { return false; }
			if (!Upgrade_Macro("FormSupplyOperations_Forma4")) { return false; }
			if (!Upgrade_Macro("FormSalaryResults_AccruedReport")) { return false; }
			if (!Upgrade_Macro("Salary_EmployeeStatement")) { return false; }
			if (!Upgrade_Macro("FormSalaryResults_HandSalary")) { return false; }
			if (!Upgrade_Macro("FormSalaryResults_PremiumReport")) { return false; }
			// Sets a sequence number using two other macro names. Neither of those macros is
			// upgraded earlier in this method.
			if (!Upgrade_Macro_SequenceNumber("IncomeTaxExemptionEntries","SalaryPaymentInformation","Salary")) { return false; }
			if (!Upgrade_Task("35ae7e62-4a32-4441-a31a-d8f7f8a5eba9", "89fc62ca-5e84-4e58-8bee-2ef9f8d571f9", "")) { return false; }
			return true;
		}

		/// <summary>
		/// Adds DateOfExpiration to OA_Items and shows it, along with the manufacturer number, in
		/// the item and fixed asset views. It fixes the Country lookup on addresses, then refreshes
		/// six views, several macros, one task and two grid styles.
		/// </summary>
		bool UpgradeTo_7_0_0_4966()
		{
			// Nullable datetime with no default, so existing items have no expiration date.
			if (!Upgrade_AddRemoveTableFields("OA_Items", "DateOfExpiration", "datetime", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Date of expiration", "DateOfExpiration", "92a2802f-e95b-4f88-b1e7-b1cc29ea4f60", false, false, false, false, "", "", "", "", false, "", 40, false, true, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Date of expiration", "DateOfExpiration", "356d64e7-410e-4f2e-a8ab-5d0f9f83c9ab", false, false, false, false, "", "", "", "", false, "", 0, false, true, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Manufacturer number", "ManufacturerNumber", "d377f788-9d6a-4843-b3e6-f8b1c019d3c5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true)) { return false; }
			// The Country field is sent twice with the same identifier and lookup (Name from
			// OA_Country through ViewOA_Country), differing only in the final boolean, false and
			// then true. Both calls must succeed.
			if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "Country", "OA_CountryID", "d133c506-2b14-4721-82f5-55ddf1471d5a", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 22, false, false, false)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "Country", "OA_CountryID", "d133c506-2b14-4721-82f5-55ddf1471d5a", false, false, false, false, "Name", "OA_Country", "ViewOA_Country", "", false, "", 22, false, false, true)) { return false; }
			// These views are refreshed after the view-field changes above, so the rebuilt
			// definitions include them.
			if (!AddUpdateView("ViewOA_DebitorCreditorBankAccounts")) { return false; }
			if (!AddUpdateView("ViewOA_DebitorCreditorAddresses")) { return false; }
			if (!AddUpdateView("ViewOA_DebitorCreditorPhones")) { return false; }
			if (!AddUpdateView("ViewOA_LegalIdentifiers")) { return false; }
			if (!AddUpdateView("ViewOA_EmployeePositionTitle")) { return false; }
			if (!AddUpdateView("ViewOA_ItemStockUnits")) { return false; }
			if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate")) { return false; }
			if (!Upgrade_Macro("FormFixedAssets_BatchUpdate")) { return false; }
			if (!Upgrade_Macro("ImportTreasuryInpaymentFromExcel")) { return false; }
			if (!Upgrade_Macro("FormItemsBalances_DrillDownButtonItemBalances")) { return false; }
			if (!Upgrade_Macro("RetailSale_Easy")) { return false; }
			if (!Upgrade_Macro("RetailSaleParameters_Eeasy")) { return false; }
			if (!Upgrade_Macro("FormFixedAssets_Revaluation")) { return false; }
			if (!Upgrade_Task("15b2f101-ae96-47b9-93cd-e117a2fa65c1", "", "4B561F02-EE11-4B3C-9623-F4F6C0574966")) { return false; }
			if (!Upgrade_Style("FormFixedAssets", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormItems", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }


			return true;
		}

		/// <summary>
		/// Runs the 4796 steps again and returns true whatever they return, so a failure inside
		/// them does not stop the upgrade at this build.
		/// </summary>
		bool UpgradeTo_7_0_0_4875()
		{
			UpgradeTo_7_0_0_4796();
			return true;
		}

		bool UpgradeTo_7_0_0_4796()
		{
			// The SQL shows the linked debitor/creditor's Code and Name joined by a space when the
			// account has one, and otherwise the account's Name, cast to nvarchar(500). For
			// example, Code 100 and Name Store give "100 Store". The join brings in
			// OA_DebitorCreditor under the alias OA_DebitorCreditor1, and the escaped tab is only
			// whitespace in the SQL.
			if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Register parent account name", "CAST((CASE WHEN [OA_Accounts1].[OA_DebitorCreditorID] IS NOT NULL \tTHEN [OA_DebitorCreditor1].[Code]+ \' \' + [OA_DebitorCreditor1].[Name] ELSE [OA_Accounts1].[Name] END)AS nvarchar(500))", "9df190ee-9651-46c4-af00-d22eb66d9cea", false, false, true, false, "", "[OA_DebitorCreditor] AS [OA_DebitorCreditor1]", "", "[OA_DebitorCreditor1].[OA_DebitorCreditorID]=[OA_Accounts1].[OA_DebitorCreditorID]", false, "", 0, false, true, true)) { return false; }
			// The same SequenceNumber column is added to three account statement views, each with
			// its own identifier.
			if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "SequenceNumber", "SequenceNumber", "b1cb2b6f-77b3-4fd8-95cb-919edd14f4d0", false, false, false, false, "", "", "", "", false, "", 0, false, true, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "SequenceNumber", "SequenceNumber", "3caad240-d981-4ff0-a5cf-4c5164687add", false, false, false, false, "", "", "", "", false, "", 0, false, true, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "SequenceNumber", "SequenceNumber", "8d6a5cd7-9b87-4c5a-a21d-281dd53d6612", false, false, false, false, "", "", "", "", false, "", 0, false, true, true)) { return false; }
			if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel")) { return false; }
			// The non-balance macros form a chain: each later call names the macro upgraded just
			// before it, either as the second argument or, for NonBalance_CallOutLayInvoice, as
			// the third.
			if (!Upgrade_Macro("MaintenanceOfResponsiblePersonesOnNonbalanceAccounts","Salary")) { return false; }
			if (!Upgrade_Macro("NonBalance_WriteOffOnRespPerson","","MaintenanceOfResponsiblePersonesOnNonbalanceAccounts")) { return false; }
			if (!Upgrade_Macro("NonBalance_ChangeRespPerson","NonBalance_WriteOffOnRespPerson")) { return false; }
			if (!Upgrade_Macro("NonBalance_WriteOffFromRespPerson","NonBalance_ChangeRespPerson")) { return false; }
			if (!Upgrade_Macro("NonbalanceInvoices", "NonBalance_WriteOffFromRespPerson")) { return false; }
			if (!Upgrade_Macro("NonBalance_CallOutLayInvoice", "", "NonbalanceInvoices")) { return false; }
			if (!Upgrade_Macro("NonBalance_OutlayInvoice", "NonBalance_CallOutLayInvoice")) { return false; }
			if (!Upgrade_Macro("NonBalance_CallChangeRespPersonReport", "NonBalance_OutlayInvoice")) { return false; }
			if (!Upgrade_Macro("NonBalance_ChangeRespPersonReport", "NonBalance_CallChangeRespPersonReport")) { return false; }
			if (!Upgrade_Macro("NonBalance_CallWriteOffFromRespPersonReport", "NonBalance_ChangeRespPersonReport")) { return false; }
			if (!Upgrade_Macro("NonBalance_WriteOffFromRespPersonReport", "NonBalance_CallWriteOffFromRespPersonReport")) { return false; }
			if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT")) { return false; }
			if (!Upgrade_Macro("FormCashOutlayOrders_PrintOrder")) { return false; }
			if (!Upgrade_Macro("ImportWSFromBOG")) { return false; }
			if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForBOG")) { return false; }
			if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG")) { return false; }
			if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG")) { return false; }
			// Its result is not used. It runs after the export macros and before the task and
			// style steps.
			CorrectSingleCurrencyRreverceTransaction();
			if (!Upgrade_Task("940a8d7f-5f9b-4f87-85d5-9f43627c3f61", "914c87d6-7e23-450b-953d-676b8b8a91cc", "")) { return false; }
			if (!Upgrade_Style("FormItemsBalances", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormItemsTurnover", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			return true;
		}

		bool UpgradeTo_7_0_0_4747()
		{
			// Two index steps on OA_Items, for Code and InventoryNumber. Either failure returns
			// false before the view field and macro are touched.
			if (!Upgrade_AddRemoveIndexes("OA_Items", "IndxOA_Items1", "Code", false, true)) { return false; }
			if (!Upgrade_AddRemoveIndexes("OA_Items", "IndxOA_Items2", "InventoryNumber", false, true)) { return false; }
			if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Comment", "Comment", "fea9f418-efd6-405e-8069-51f02aa601d6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true)) { return false; }
			if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate")) { return false; }
			return true;
		}
    }
}
