/*
 * Brings the database schema and its stored application settings up to versions 7.0.0.8734 through
 * 7.0.0.8812, with one private bool method per version that returns true when its step finishes
 * and false when a step it treats as essential fails. Within a step the calls run top to bottom:
 * tables and columns come first, then indexes and foreign keys, then views, macros, tasks and grid
 * styles, and last any direct SQL or option seeding. When a column call fails, its error is
 * cleared through ActiveDatabase.ErrorClear and the step carries on. When a view, reference,
 * macro, task or style call fails, the method returns false at once and the remaining calls are
 * never made. Three of the versions report success without touching the database.
 */
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using VELVETRO;
using OA_BusinessObject;

namespace MelroRo
{
	/// <summary>
	/// Програма, що оновлює структуру БД
	/// </summary>
	public	partial	class	DatabaseUpgrader
	{
		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8812
		/// </summary>
		private	bool	UpgradeTo_7_0_0_8812()
		{
			// Runs first because every following call names OA_AgreementsLog; its bool result is
			// not checked, so this step continues whatever it reports.
			Upgrade_AddRemoveTables("OA_AgreementsLog", true, false, true);
			// A false result from a field call is non-fatal: the error recorded on ActiveDatabase
			// is cleared so it does not linger into the next call, and the step goes on. This is
			// the only field in this method whose fifth argument is "''" rather than "", so
			// Comment is the one column given a non-empty value in that position.
			if (!Upgrade_AddRemoveTableFields("OA_AgreementsLog", "Comment", "nvarchar(255)", "true", "''", true, false))
			{
				ActiveDatabase.ErrorClear();
			}
			// Same pattern as Comment; OA_UsersID, Date, XML and RecordID each pass "" in the
			// fifth position and the same trailing true, false flags.
			if (!Upgrade_AddRemoveTableFields("OA_AgreementsLog", "OA_UsersID", "int", "true", "", true, false))
			{
				ActiveDatabase.ErrorClear();
			}
			if (!Upgrade_AddRemoveTableFields("OA_AgreementsLog", "Date", "datetime", "true", "", true, false))
			{
				ActiveDatabase.ErrorClear();
			}
			if (!Upgrade_AddRemoveTableFields("OA_AgreementsLog", "XML", "ntext", "true", "", true, false))
			{
				ActiveDatabase.ErrorClear();
			}
			if (!Upgrade_AddRemoveTableFields("OA_AgreementsLog", "RecordID", "int", "true", "", true, false))
			{
				ActiveDatabase.ErrorClear();
			}
			// Indexes RecordID after that column's field call, so the index names a column the
			// step has already tried to add; the result is ignored. Unlike IndxOA_Agreements1 in
			// UpgradeTo_7_0_0_8760, the first flag here is false.
			Upgrade_AddRemoveIndexes("OA_AgreementsLog", "IndxOA_AgreementsLog1", "RecordID", false, true);

			// From here on a false result aborts the version: the first view that fails returns
			// false, and none of the later views, macros, tasks, styles or the UPDATE run.
			// ViewOA_AgreementsLog is refreshed first, after its table's columns have been
			// handled.
			if (!AddUpdateView("ViewOA_AgreementsLog", true)) return false;
			if (!AddUpdateView("ViewOA_ProformaInvoicesItemsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_TransferOperationItemsAnalise", true)) return false;
			if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_WriteOffOperationsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_ReturnToSupplierOperationsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperationItemsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_ManagerialEntries", true)) return false;
			if (!AddUpdateView("ViewOA_OrdersToSupplyersItemsAnalise", true)) return false;
			if (!AddUpdateView("ViewOA_OrdersOfTransfersItemsAnalise", true)) return false;
			if (!AddUpdateView("ViewOA_OrdersFromByuersItemsAnalise", true)) return false;

			// Both macro calls pass two empty strings and false; either failure ends the step
			// before the tasks.
			if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false)) return false;
			if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", "", false)) return false;

			// These four task calls form a chain. The second passes the first call's GUID as its
			// third argument, and the third and fourth each pass the preceding call's GUID as
			// their second argument. Keeping this order means each GUID referred to has already
			// been passed to Upgrade_Task earlier in this step.
			if (!Upgrade_Task("a53ac570-8c87-44f1-8bf7-08ce842c3cd3", "a6d7a6be-cb76-46c1-aece-9d40e37debb6", "", false)) return false;
			if (!Upgrade_Task("494d9e13-fd97-486e-b635-a777d765aa73", "", "a53ac570-8c87-44f1-8bf7-08ce842c3cd3", false)) return false;
			if (!Upgrade_Task("f9653c68-f15b-4fb2-83b2-26de11c08e32", "494d9e13-fd97-486e-b635-a777d765aa73", "", false)) return false;
			if (!Upgrade_Task("3d8905c4-b786-4658-9985-180fe082aa72", "f9653c68-f15b-4fb2-83b2-26de11c08e32", "", false)) return false;

			// The style key is built from the form name, a slash and the grid name, giving
			// "FormAgreementsUpdate/AgreementsLog"; the other three style calls use a view name
			// alone.
			if (!Upgrade_Style("FormAgreementsUpdate" + "/" + "AgreementsLog", "StyleOris", StyleTypeENUM.GridStyle)) return false;

			if (!Upgrade_Style("ViewOA_OrdersToSupplyersItemsAnalise", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("ViewOA_OrdersOfTransfersItemsAnalise", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("ViewOA_OrdersFromByuersItemsAnalise", "StyleOris", StyleTypeENUM.GridStyle)) return false;

			// Clears MainEntryID on every OA_Entries row that has one and whose OA_AccountsID
			// belongs to an OA_Accounts row with Nonbalance=1; rows on other accounts keep their
			// value. It passes both the compact-edition and server connections and transactions
			// from ActiveDatabase, with its command timeout. Its result is not examined, so a
			// failure or zero matched rows does not change the true returned below.
			MyORIS_Tools.RunSQLCommand("UPDATE [" + "OA_Entries" + "]" +
				" SET [" + "MainEntryID" + "]=NULL" +
				" WHERE [" + "MainEntryID" + "] IS NOT NULL" +
				" AND [" + "OA_AccountsID" + "] IN (SELECT [" + "OA_AccountsID" + "] FROM [" + "OA_Accounts" + "] WHERE [" + "Nonbalance" + "]=1)",
				ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

			// Reached only when every checked call above succeeded.
			return true;
		}

		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8808
		/// </summary>
		private bool UpgradeTo_7_0_0_8808()
		{
			// Reports success without any schema or data change.
			return true;
		}

		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8760
		/// </summary>
		private bool UpgradeTo_7_0_0_8760()
		{
			#region OA_AgreementItems - Пункти договорів

			// Handles the agreement items table before its fifteen columns and nine foreign keys;
			// its result is unchecked.
			Upgrade_AddRemoveTables("OA_AgreementItems", true, false, true);
			
			// Each column failure is cleared and skipped, so the step keeps running. The reference
			// calls below name these ID columns, and unlike the field calls, a reference failure
			// ends the step.
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_AgreementsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_PurchasePlanID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_CostCentreID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_ItemGroupID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_ItemGroupIDCommitment", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_StockUnitsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_BudgetID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_CostUnitIDApprovedBudget", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "OA_ItemsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			// Quantity, Price and Amount share numeric(38, 8): up to 38 digits with 8 after the
			// decimal point, which leaves 30 digits for the whole part.
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "Quantity", "numeric(38, 8)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "Price", "numeric(38, 8)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "Amount", "numeric(38, 8)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "Comment", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "SequenceNumber", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "DeliveryDate", "datetime", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			// Foreign key names follow "FK_" + table + "_" + referenced table, so this yields
			// "FK_OA_AgreementItems_OA_Agreements". Any false result returns false and skips the
			// rest of the version.
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_Agreements", "OA_AgreementsID", "OA_Agreements", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_Budget", "OA_BudgetID", "OA_Budget", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_CostCentre", "OA_CostCentreID", "OA_CostCentre", false)) return false;
			// OA_CostUnitIDApprovedBudget points at OA_CostUnit, and the suffix "ApprovedBudget"
			// is appended to the key name. This gives
			// "FK_OA_AgreementItems_OA_CostUnitApprovedBudget".
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_CostUnit" + "ApprovedBudget", "OA_CostUnitIDApprovedBudget", "OA_CostUnit", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_ItemGroup", "OA_ItemGroupID", "OA_ItemGroup", false)) return false;
			// Second reference to OA_ItemGroup; the "Commitment" suffix makes its name,
			// "FK_OA_AgreementItems_OA_ItemGroupCommitment", differ from the key made on the line
			// above.
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_ItemGroup" + "Commitment", "OA_ItemGroupIDCommitment", "OA_ItemGroup", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_Items", "OA_ItemsID", "OA_Items", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_PurchasePlan", "OA_PurchasePlanID", "OA_PurchasePlan", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_AgreementItems", "FK_" + "OA_AgreementItems" + "_" + "OA_StockUnits", "OA_StockUnitsID", "OA_StockUnits", false)) return false;

			#endregion

			#region OA_Agreements - Договори

			// OA_Agreements gains columns with no table call before them, unlike the new tables in
			// this step.
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "TermOfValidityFrom", "datetime", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "TermOfValidityTo", "datetime", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "TermOfValidityDays", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Basis", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "PurposeDate", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "NameOfPurchaseObject", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "AdditionalInformation", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "PurchaseType", "nvarchar(255)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Agreements", "FieldDouble", "numeric(38, 8)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			// The index on DocumentNumber passes true as its first flag, where the
			// OA_AgreementsLog index in UpgradeTo_7_0_0_8812 passes false; its result is ignored.
			Upgrade_AddRemoveIndexes("OA_Agreements", "IndxOA_Agreements1", "DocumentNumber", true, true);

			#endregion

			#region OA_PurchaseMeans - Способи купівлі

			// Both lookup tables are built the same way: the table, one nvarchar(100) Name column,
			// then an index on Name with both flags true.
			Upgrade_AddRemoveTables("OA_PurchaseMeans", true, false, true);
			if (!Upgrade_AddRemoveTableFields("OA_PurchaseMeans", "Name", "nvarchar(100)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			Upgrade_AddRemoveIndexes("OA_PurchaseMeans", "IndxOA_PurchaseMeans1", "Name", true, true);

			#endregion

			#region OA_PurchaseTypes - Види закупівлі

			Upgrade_AddRemoveTables("OA_PurchaseTypes", true, false, true);
			if (!Upgrade_AddRemoveTableFields("OA_PurchaseTypes", "Name", "nvarchar(100)", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			Upgrade_AddRemoveIndexes("OA_PurchaseTypes", "IndxOA_PurchaseTypes1", "Name", true, true);

			#endregion

			#region OA_PurchasePlan - План закупівель

			// OA_PurchaseMeans and OA_PurchaseTypes are handled earlier in this method, so the
			// keys added below reference tables this step has already processed.
			if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "OA_PurchaseMeansID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "OA_PurchaseTypesID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "Year", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			if (!Upgrade_AddRemoveReference("OA_PurchasePlan", "FK_" + "OA_PurchasePlan" + "_" + "OA_PurchaseMeans", "OA_PurchaseMeansID", "OA_PurchaseMeans", false)) return false;
			if (!Upgrade_AddRemoveReference("OA_PurchasePlan", "FK_" + "OA_PurchasePlan" + "_" + "OA_PurchaseTypes", "OA_PurchaseTypesID", "OA_PurchaseTypes", false)) return false;

			#endregion

			#region OA_DebitorCreditor, OA_Transactions, OA_BinaryDocuments

			//OA_DebitorCreditor
			if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "IncomeTax", "bit", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "AccumulatedPension", "bit", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			//OA_Transactions
			if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeTaxAccountID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeTaxExpenseAccountID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_AccumulatedPensionAccountID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }
			if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_AccumulatedPensionExpenseAccountID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			//OA_BinaryDocuments
			if (!Upgrade_AddRemoveTableFields("OA_BinaryDocuments", "OA_AgreementsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

			#endregion

			#region OA_TransactionTypes

			// Removes the transaction type row whose GUID matches this literal. Its result is not
			// checked, so a missing row or a failed delete does not stop the step.
			MyORIS_Tools.RunSQLCommand("DELETE [" + "OA_TransactionTypes" + "]" +
				" WHERE [GUID]=N'A57E77E8-23E0-4DE5-8D91-1170A749BA04'",
				ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

			#endregion

			#region ViewENUM

			// Views are refreshed after the tables and columns they name. The first failure
			// returns false and skips the menu tasks, system options and styles.
			if (!AddUpdateView("ViewOA_AgreementItems", true)) return false;
			if (!AddUpdateView("ViewOA_AgreementItemsAnalise", true)) return false;

			if (!AddUpdateView("ViewOA_AgreementsAnalyse", true)) return false;
			if (!AddUpdateView("ViewOA_Agreements", true)) return false;

			if (!AddUpdateView("ViewOA_PurchaseTypes", true)) return false;
			if (!AddUpdateView("ViewOA_PurchaseMeans", true)) return false;
			if (!AddUpdateView("ViewOA_PurchasePlan", true)) return false;
			if (!AddUpdateView("ViewOA_PurchasePlanEntries", true)) return false;
			if (!AddUpdateView("ViewOA_PurchasePlanCPVs", true)) return false;

			if (!AddUpdateView("ViewOA_AcceptOperations", true)) return false;
			if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse", true)) return false;

			if (!AddUpdateView("ViewOA_DebitorCreditors", true)) return false;
			if (!AddUpdateView("ViewOA_Person", true)) return false;

			if (!AddUpdateView("ViewOA_BinaryDocuments", true)) return false;

			#endregion

			#region MenuENUM

			// Each task call here pairs one GUID with a second one. Twice, a call reuses the
			// previous call's first GUID as its second argument, so those pairs must stay in their
			// current order.
			if (!Upgrade_Task("9D7E22BB-A245-44CF-A904-2762D2235991", "2650D78B-CA46-49FE-A86D-54E00EE444F4", "", false)) return false;
			if (!Upgrade_Task("9110704a-942c-4001-9416-b55d8c2fac32", "99b800f3-5a2d-465a-841c-a42e2a5ac501", "", false)) return false;
			if (!Upgrade_Task("8176678b-8771-4796-8d24-9ff42d5d4d7f", "F528B934-F7E1-4A2B-92DC-F108852C3239", "", false)) return false;
			if (!Upgrade_Task("23265c85-1fe4-463b-a537-2724c1fab6f9", "8176678b-8771-4796-8d24-9ff42d5d4d7f", "", false)) return false;
			if (!Upgrade_Task("E790C7C4-84A2-4E70-B123-4345A43D2662", "25DCA357-D350-499D-A121-17894F904530", "", false)) return false;
			if (!Upgrade_Task("3BABBDD7-CCCB-4698-A1B2-52A4D0FBAA5D", "E790C7C4-84A2-4E70-B123-4345A43D2662", "", false)) return false;
			if (!Upgrade_Task("1b5cc1e3-fd83-4f01-9879-128e4e20d669", "923bbe0a-0b4d-49e1-a763-1af327894899", "", false)) return false;

			#endregion

			#region OA_SystemOptions

			// DatabaseType is compared as a string: "1" and "2" pick their own account codes, and
			// any other value, including null, falls to default.
			switch (ActiveDatabase.DatabaseType)
			{
				// Every branch sets the same four keys under "Accept operations"; only the account
				// code strings differ. Their results are ignored, so a failed option does not end
				// the step.
				case "1":
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "2-13-2100");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "2-13-3950");
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "5-11-0000");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "5-13-0000");
					break;
				case "2":
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "2559");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "4002");
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "9201");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "9209");
					break;
				// Default also covers an empty DatabaseType.
				default:
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "3320");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "3370");
					AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "7410");
					AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "7415");
					break;
			}

			#endregion

			#region Style - Форми

			// Grid styles are applied last, so a failure here returns false after all the schema
			// calls above have already run.
			if (!Upgrade_Style("FormPurchasePlan", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormAgreements", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("ViewOA_AgreementsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormPurchaseTypes", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormPurchaseMeans", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("ViewOA_AgreementItemsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			// Uses the same "form/grid" key form as in UpgradeTo_7_0_0_8812, here giving
			// "FormAgreementsUpdate/AgreementItems".
			if (!Upgrade_Style("FormAgreementsUpdate" + "/" + "AgreementItems", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormBinaryDocuments", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormDebitorCreditors", "StyleOris", StyleTypeENUM.GridStyle)) return false;
			if (!Upgrade_Style("FormPerson", "StyleOris", StyleTypeENUM.GridStyle)) return false;

			#endregion

			// True here means every view, reference, task and style call succeeded; the table,
			// field, index, delete and option results do not affect it.
			return true;
		}

		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8751
		/// </summary>
		private bool UpgradeTo_7_0_0_8751()
		{
			// Reports success with no changes.
			return true;
		}

		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8745
		/// </summary>
		private bool UpgradeTo_7_0_0_8745()
		{
			#region ViewENUM

			// The only change for this version is refreshing ViewOA_Employee, and its failure is
			// the only way this method returns false.
			if (!AddUpdateView("ViewOA_Employee", true)) return false;

			#endregion

			return true;
		}

		/// <summary>
		/// Оновлення бази даних до версії 7.0.0.8734
		/// </summary>
		private bool UpgradeTo_7_0_0_8734()
		{
			// Reports success with no changes; this is the lowest version in this file.
			return true;
		}
	}
}
