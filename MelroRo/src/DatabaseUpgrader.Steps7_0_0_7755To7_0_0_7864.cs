/*
 * Adds two schema-upgrade steps to the partial DatabaseUpgrader class. UpgradeTo_7_0_0_7755
 * creates the manufacturing-planning tables as a chain of order header, planning rows and their
 * bill-of-material rows, with keys and indexes. It then links OA_Transactions to them, registers
 * views and view fields, and refreshes macros, tasks and grid styles. Last, it fills entry ids
 * through SetEntriesIDToOA_TransactionsAndOA_ManagerialEntries. UpgradeTo_7_0_0_7864 runs
 * CorrectDocumentNumberField over fifteen document views, which issues SQL through
 * MyORIS_Tools.RunSQLCommand on the ActiveDatabase connections, then refreshes more macros and
 * tasks. Both steps return false at the first checked call that fails and true once every step has
 * run.
 */
using System;
using System.Windows.Forms;
using OA_InterfaceTools;
using System.Security.Principal;
using System.ServiceProcess;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data.Common;

namespace MelroRo 
{
	public partial class DatabaseUpgrader
	{
		#region UpgradeTo_7_0_0_7864
		/// <summary>
		/// Version step for 7.0.0.7864. Every Upgrade_Macro and Upgrade_Task result is checked, and
		/// the first false makes the whole step return false. Work already done earlier in this
		/// method is not undone here.
		/// </summary>
		private bool UpgradeTo_7_0_0_7864()
		{

			// CorrectDocumentNumberField returns void, so a problem in any of these fifteen view
			// corrections never makes the step return false. The calls run in the listed order,
			// each with its own view name.
			CorrectDocumentNumberField("ViewOA_AcceptOperations");
			CorrectDocumentNumberField("ViewOA_BankTransferForeign");
			CorrectDocumentNumberField("ViewOA_BankTransfers");
			CorrectDocumentNumberField("ViewOA_CashIncomeOrders");
			CorrectDocumentNumberField("ViewOA_CashOutlayOrders");
			CorrectDocumentNumberField("ViewOA_InventoryOperations");
			CorrectDocumentNumberField("ViewOA_OrdersFromByuers");
			CorrectDocumentNumberField("ViewOA_OrdersOfTransfers");
			CorrectDocumentNumberField("ViewOA_OrdersToSupplyers");
			CorrectDocumentNumberField("ViewOA_ProformaInvoices");
			CorrectDocumentNumberField("ViewOA_ReturnFromCustomerOperations");
			CorrectDocumentNumberField("ViewOA_ReturnToSupplierOperations");
			CorrectDocumentNumberField("ViewOA_SupplyOperations");
			CorrectDocumentNumberField("ViewOA_TransferOperations");
			CorrectDocumentNumberField("ViewOA_WriteOffOperations");

			// The macro name is the only argument filled in, and both related-name arguments are
			// empty. It stands alone, unlike the chained group below.
			if (!Upgrade_Macro("FormSalaryResults_ExportToTreasury", "", "", false)) { return false; }

			// Each Upgrade_Task call takes an id, then two related ids, then a flag. Here the
			// second argument names an id that this method does not upgrade itself.
			if (!Upgrade_Task("9b14970b-5252-4a89-aedb-5738abe69db3", "98f29b10-e65d-4986-a40e-2d23791eb236", "", false)) { return false; }


			// These macros are chained. IIICategory names DigitalFormsOfFinancialReporting in its
			// third argument, and each later macro names the one just before it in its second
			// argument. So every referenced macro is upgraded before the macro that refers to it.
			// Reordering these lines would change that.
			if (!Upgrade_Macro("DigitalFormsOfFinancialReporting", "", "", false)) { return false; }
			if (!Upgrade_Macro("IIICategory", "", "DigitalFormsOfFinancialReporting", false)) { return false; }
			if (!Upgrade_Macro("IVCategory", "IIICategory", "", false)) { return false; }
			if (!Upgrade_Macro("FRIIIMakeTables", "IVCategory", "", false)) { return false; }
			if (!Upgrade_Macro("FRIVMakeTables", "FRIIIMakeTables", "", false)) { return false; }
			if (!Upgrade_Macro("ShowClosableBalances", "FRIVMakeTables", "", false)) { return false; }
			if (!Upgrade_Macro("ShowClosableBalancesPrevYear", "ShowClosableBalances", "", false)) { return false; }

			// Same chaining for tasks. f808c1c2 names 4ea03be6 in its third argument, and e1e5b9d7
			// names f808c1c2 in its second, so all three must stay in this order.
			if (!Upgrade_Task("4ea03be6-ef12-4b51-8792-4abfddc901eb", "09435a56-ca35-49da-86b0-31de99565dc3", "", false)) { return false; }
			if (!Upgrade_Task("f808c1c2-18a2-4bcb-837a-80f94104d993", "", "4ea03be6-ef12-4b51-8792-4abfddc901eb", false)) { return false; }
			if (!Upgrade_Task("e1e5b9d7-8fae-4c4c-a8d0-e11d2e12af3e", "f808c1c2-18a2-4bcb-837a-80f94104d993", "", false)) { return false; }


			// Reached only when every checked macro and task call succeeded.
			return true;
		}

		/// <summary>
		/// Reworks the NumericDocumentNumber field of one view and fills empty document numbers in
		/// OA_Transactions. It has no return value, and none of the four steps inside has its
		/// result checked.
		/// </summary>
		private void CorrectDocumentNumberField(string ViewName)
		{
			#region Correction only for context
			// Renames the view's existing NumericDocumentNumber field rows to DocumentNumber.
			// Afterwards no row of that name is left in the view for the next call to work on.
			// ViewName is spliced into the SQL text: null becomes an empty string, and each single
			// quote is doubled, so O'Brien becomes O''Brien inside the literal. The connection,
			// command timeout and transaction objects of ActiveDatabase are passed for both the
			// SQL Server Compact and SQL Server paths.
			MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Field]='DocumentNumber' WHERE [Field]='NumericDocumentNumber' AND  [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]='" + (ViewName ?? "").Replace("'", "''") + "') ",
ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
			// Adds the NumericDocumentNumber field back to the view under the caption "Numeric
			// document number", keyed by the fixed GUID. The same GUID is used for every view
			// passed in. The bool result is ignored here, unlike the checked calls in
			// UpgradeTo_7_0_0_7755.
			Upgrade_AddRemoveViewFields(ViewName, "", "Numeric document number", "NumericDocumentNumber", "5cf79354-f2cd-4f46-9d0c-96ff75d1a46b",
				false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");

			// This statement does not use ViewName, so each of the fifteen calls runs the same
			// update over all of OA_Transactions. It copies NumericDocumentNumber into
			// DocumentNumber where DocumentNumber is NULL or ''. Rows filled by an earlier call no
			// longer match. A row whose NumericDocumentNumber is NULL gets NULL and so matches
			// again on the next call.
			MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [DocumentNumber]=[NumericDocumentNumber] WHERE [DocumentNumber] IS NULL OR [DocumentNumber]=''",
ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
			// Repeats the earlier Upgrade_AddRemoveViewFields call with identical arguments, now
			// after the transactions update. Its result is ignored too.
			Upgrade_AddRemoveViewFields(ViewName, "", "Numeric document number", "NumericDocumentNumber", "5cf79354-f2cd-4f46-9d0c-96ff75d1a46b",
				false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
			#endregion Correction only for context
		}
		#endregion UpgradeTo_7_0_0_7864

		#region UpgradeTo_7_0_0_7755
		/// <summary>
		/// Version step for 7.0.0.7755. Its order is significant. Tables are created parent-first,
		/// so each foreign key finds its target table. Columns are added before the references and
		/// indexes that use them. Views are registered before fields are added to existing views.
		/// Styles come before the final entry-id pass.
		/// </summary>
		private bool UpgradeTo_7_0_0_7755()
		{
			#region OA_ManufacturingPlanningOrder
			// The result of Upgrade_AddRemoveTables is not checked, so a failure here does not
			// stop the step. Only the field and reference calls below can abort it.
			Upgrade_AddRemoveTables("OA_ManufacturingPlanningOrder", true, false, true);
			// Field calls take table, column, SQL type, the text "true", a fifth text argument,
			// then two flags. Each one returns false on failure, which ends the step.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningOrder", "Date", "datetime", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningOrder", "NumericDocumentNumber", "int", "true", "", true, false)) { return false; }
			// This Comment column passes '' as its fifth argument. The Comment column of
			// OA_ManufacturingPlanning passes an empty string, so the two columns are not created
			// alike.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningOrder", "Comment", "nvarchar(255)", "true", "''", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningOrder", "OA_DebitorCreditorID", "int", "true", "", true, false)) { return false; }
			// The foreign key is added only after OA_DebitorCreditorID exists on the table. Moving
			// it above the field call would name a missing column.
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanningOrder", "FK_OA_ManufacturingPlanningOrder_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true)) { return false; }

			// The index on NumericDocumentNumber is not result-checked. The flag pair false, true
			// is the same on all three index calls in this method.
			Upgrade_AddRemoveIndexes("OA_ManufacturingPlanningOrder", "IndxOA_ManufacturingPlanningOrder1", "NumericDocumentNumber", false, true);
			#endregion OA_ManufacturingPlanningOrder

			#region OA_ManufacturingPlanning
			// Planning rows hang off the order header through OA_ManufacturingPlanningOrderID. The
			// header table must therefore already exist, which the block above ensures.
			Upgrade_AddRemoveTables("OA_ManufacturingPlanning", true, false, true);
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "OA_ItemsID", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "OA_StockUnitsID", "int", "true", "", true, false)) { return false; }
			// numeric(38,8) holds 38 digits with 8 after the point, leaving 30 before it. A
			// quantity of 1234.5 is stored as 1234.50000000. Quantity here passes 0 as the fifth
			// argument, while the BOM Quantity passes an empty string.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "Quantity", "numeric(38,8)", "true", "0", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "Comment", "nvarchar(255)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "OA_ManufacturingPlanningOrderID", "int", "true", "", true, false)) { return false; }


			// These two are added after the link column and before any reference. Only the field
			// calls depend on the table existing at this point.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "QuantityInRegisterUnit", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "StockRegisterRate", "numeric(38,8)", "true", "", true, false)) { return false; }

			// References point to OA_Items and OA_StockUnits, which this method does not create,
			// and to OA_ManufacturingPlanningOrder, which it created above. Each reference names
			// the column added just before.
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanning", "FK_OA_ManufacturingPlanning_OA_Items", "OA_ItemsID", "OA_Items", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanning", "FK_OA_ManufacturingPlanning_OA_ManufacturingPlanningOrder", "OA_ManufacturingPlanningOrderID", "OA_ManufacturingPlanningOrder", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanning", "FK_OA_ManufacturingPlanning_OA_StockUnits", "OA_StockUnitsID", "OA_StockUnits", true)) { return false; }

			#endregion OA_ManufacturingPlanning

			#region OA_ManufacturingPlanningBOM
			// The BOM table is the third level. Its OA_ManufacturingPlanningID links each row to a
			// planning row, so it is created after OA_ManufacturingPlanning.
			Upgrade_AddRemoveTables("OA_ManufacturingPlanningBOM", true, false, true);
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "OA_ManufacturingPlanningID", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "OA_ItemsID", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "OA_StockUnitsID", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "OA_CostDriverID", "int", "true", "", true, false)) { return false; }
			// Quantity and QuantityForOneProduct are separate columns of the same numeric(38,8)
			// type. Neither gets a default argument here.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "Quantity", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "QuantityForOneProduct", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "SequenceNumber", "int", "true", "", true, false)) { return false; }

			// Price, amount, currency and VAT columns, each with and without VAT and in two
			// equivalents, all use an empty fifth argument.
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "QuantityInRegisterUnit", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchasePrice", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseAmount", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "OA_CurrenciesID", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "ItemVATType", "int", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "VATRate", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "VAT", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseEquivalent", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseEquivalent2", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseAmountWithoutVAT", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseEquivalentWithoutVAT", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseEquivalent2WithoutVAT", "numeric(38,8)", "true", "", true, false)) { return false; }

			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "StockRegisterRate", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PriceLastUpdateDate", "datetime", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseRate", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseRate2", "numeric(38,8)", "true", "", true, false)) { return false; }
			if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "PurchaseRateIsFixed", "bit", "true", "", true, false)) { return false; }

			// Four references, each added after its column exists. OA_ManufacturingPlanning must
			// already be present for the third one.
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanningBOM", "FK_OA_ManufacturingPlanningBOM_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanningBOM", "FK_OA_ManufacturingPlanningBOM_OA_Items", "OA_ItemsID", "OA_Items", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanningBOM", "FK_OA_ManufacturingPlanningBOM_OA_ManufacturingPlanning", "OA_ManufacturingPlanningID", "OA_ManufacturingPlanning", true)) { return false; }
			if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanningBOM", "FK_OA_ManufacturingPlanningBOM_OA_StockUnits", "OA_StockUnitsID", "OA_StockUnits", true)) { return false; }

			// The two indexed columns are passed as one comma-separated string, "OA_ItemsID,
			// PriceLastUpdateDate". This builds a single two-column index, sorted first by item
			// and then by price date.
			Upgrade_AddRemoveIndexes("OA_ManufacturingPlanningBOM", "IndxOA_ManufacturingPlanningBOM1", "OA_ItemsID, PriceLastUpdateDate", false, true);
			#endregion OA_ManufacturingPlanningBOM

			#region Transactions
            // New columns on OA_Transactions. OA_ManufacturingPlanningOrderID gets no foreign key
            // in this block.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ManufacturingPlanningOrderID", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_EntriesIDProduct", "int", "true", "", true, false)) { return false; }
			// This reference is built on OA_ManufacturingExecutionOrderID. That is neither of the
			// two columns added just above, so it relies on that column already being on
			// OA_Transactions.
			if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_ManufacturingExecutionOrder", "OA_ManufacturingExecutionOrderID", "OA_ManufacturingExecutionOrder", true)) { return false; }
			Upgrade_AddRemoveIndexes("OA_Transactions", "IndxOA_TransactionsOA_EntriesIDProduct", "OA_EntriesIDProduct", false, true);
			#endregion Transactions

			#region Views and fields
			// Nine views are registered, each checked. Their names reappear below in macros (as
			// drill-down button prefixes) and in Upgrade_Style calls, which run after these
			// registrations.
			if (!AddUpdateView("ViewOA_ManufacturingPlanningOrder", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingPlanningBOM", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingPlanning", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingDesignBOMAnalize", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingPlanningBOMAnalize", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingExecutionBOMAnalize", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingPlannedAndManufacturedProducts", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingPlannedAndManufacturedMaterial", true)) { return false; }
			if (!AddUpdateView("ViewOA_ManufacturingExecutionAnalize", true)) { return false; }


			// Adds the raw planning-order id to the execution view. Id fields here pass true where
			// the displayed lookup fields pass false, in the third-to-last flag.
			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "OA_ManufacturingPlanningOrderID", "OA_ManufacturingPlanningOrderID", "4ef7b822-a32f-4b4b-a831-95d91982b37f",
				false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }

			// Lookup fields name a source column ("Date") and its table
			// (OA_ManufacturingPlanningOrder), reached through OA_ManufacturingPlanningOrderID.
			// Each field has its own fixed GUID. This one passes 1 where the document-number field
			// passes 22.
			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Planning order date", "OA_ManufacturingPlanningOrderID", "c18c45e2-aa99-417b-a69c-a0e3eab181df",
				false, false, false, false, "Date", "OA_ManufacturingPlanningOrder", "", "", false, "", 1, false, false, true, "-1")) { return false; }

			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Planning order document number", "OA_ManufacturingPlanningOrderID", "2c8bb370-7f21-4513-a1f0-17bd2564c4a5",
				false, false, false, false, "NumericDocumentNumber", "OA_ManufacturingPlanningOrder", "", "", false, "", 22, false, false, true, "-1")) { return false; }

			// Pulls OA_DebitorCreditorID from the planning order into the view. It must come
			// before the two fields below, which name it as their extra argument.
			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "OA_DebitorCreditorID", "OA_ManufacturingPlanningOrderID", "e0887901-8950-46e0-aeb9-9c53c38682c2",
				false, false, false, false, "OA_DebitorCreditorID", "OA_ManufacturingPlanningOrder", "", "", false, "", 1, false, true, true, "-1")) { return false; }

			// A second hop: Code from OA_DebitorCreditor, reached through the OA_DebitorCreditorID
			// field added just above. The Name field on the next call follows the same path.
			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Orderer code", "OA_ManufacturingPlanningOrderID", "b63a157c-09e6-4c11-bf8d-3fbbc0862559",
				false, false, false, false, "Code", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorID", 1, false, false, true, "-1")) { return false; }

			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Orderer", "OA_ManufacturingPlanningOrderID", "2cf780c3-9b58-485e-9ea4-2c0f4b337970",
				false, false, false, false, "Name", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorID", 1, false, false, true, "-1")) { return false; }

			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "OA_EntriesIDProduct", "OA_EntriesIDProduct", "92864fdc-8ea0-4f26-b5cb-3b17d0f2fdab",
				false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }



			// A separate view, ViewOA_ManufacturingExecutionBOM, gets an OA_EntriesID field. This
			// is the last checked view-field call.
			if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "OA_EntriesID", "OA_EntriesID", "40ad785a-c50d-4756-8f6b-7e58cd0e7a4d",
				false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }

			#endregion Views and fields










			// Form macros take only a name. Their related-name arguments are empty, so these can
			// run in any order among themselves.
			if (!Upgrade_Macro("FormManufacturingPlannings_ToolBoxButtonMaterialBalances", "", "", false)) { return false; }
			if (!Upgrade_Macro("FormManufacturingPlannings_ToolBoxButtonParameters", "", "", false)) { return false; }
			if (!Upgrade_Macro("FormManufacturingExecutions_Parameters", "", "", false)) { return false; }
			if (!Upgrade_Macro("FormManufacturingExecutions_MOH", "", "", false)) { return false; }

			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedProducts_DrillDownSeparator", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedProducts_DrillDownButton3", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedProducts_DrillDownButton4", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingDesignBOMAnalize_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlanningBOMAnalize_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingExecutionBOMAnalize_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedProducts_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedProducts_DrillDownButton2", "", "", false)) { return false; }

			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedMaterial_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingPlannedAndManufacturedMaterial_DrillDownButton2", "", "", false)) { return false; }

			if (!Upgrade_Macro("ManufacturingPlannedMaterialBalances", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingExecutionAnalize_DrillDownButton1", "", "", false)) { return false; }
			if (!Upgrade_Macro("ViewOA_ManufacturingExecutionAnalize_DrillDownButton2", "", "", false)) { return false; }

			if (!Upgrade_Macro("FormCurrencyRates_DownloadCurrencyRate", "", "", false)) { return false; }
			if (!Upgrade_Macro("FormDebitorCreditorBalances_ToolBoxButtonOptions", "", "", false)) { return false; }

			// Names SimpleManufacturing in its second argument. That macro is not upgraded in this
			// method.
			if (!Upgrade_Macro("DistributeExpensesByItemBalance", "SimpleManufacturing", "", false)) { return false; }

			// Task calls are grouped into chains. In each chain an id in the second or third
			// argument refers to a task upgraded on an earlier line, so these lines must keep
			// their order. Ids and case are passed as written: some are upper case, others lower.
			if (!Upgrade_Task("df7104d0-fd41-4dcc-9a9e-f7ebcb84cd8e", "d26cc306-cde6-44d5-a611-80ae468190f5", "", false)) { return false; }
			if (!Upgrade_Task("0AA2E800-339A-487A-960D-B669EA680140", "3D5D213F-F68C-4B75-8048-0F5AD518E426", "", false)) { return false; }
			// Names 0AA2E800 from the line above in its third argument. 4eb062ea then names this
			// task in its second argument.
			if (!Upgrade_Task("a42edcd2-efdc-43a4-b0b4-d5c29bf9d592", "", "0AA2E800-339A-487A-960D-B669EA680140", false)) { return false; }
			if (!Upgrade_Task("4eb062ea-5389-4b9d-90ad-523115fce91d", "a42edcd2-efdc-43a4-b0b4-d5c29bf9d592", "", false)) { return false; }
			if (!Upgrade_Task("B7B41190-43E6-47B2-9FAF-ECBCEABB987E", "47f2df77-9d3d-4ccc-a77f-94184f44f495", "", false)) { return false; }
			if (!Upgrade_Task("4aff670a-b6b6-4769-9491-78facbfb648b", "759de34b-697b-473b-a6f2-ea89a05ff4d1", "", false)) { return false; }
			if (!Upgrade_Task("5bd69108-b1b6-4658-b3eb-a5741b51384b", "", "4aff670a-b6b6-4769-9491-78facbfb648b", false)) { return false; }
			if (!Upgrade_Task("470edd30-4e8a-4a20-86c1-2c1bd07182a5", "5bd69108-b1b6-4658-b3eb-a5741b51384b", "", false)) { return false; }
			if (!Upgrade_Task("a0aab9e3-cf77-4767-ac3e-b163eaf56ba2", "6d5b547d-bec3-4f82-98b7-b139bd508412", "", false)) { return false; }
			if (!Upgrade_Task("f0b7a279-d2ba-4ed0-abc1-e3d6cc4cb4ff", "", "a0aab9e3-cf77-4767-ac3e-b163eaf56ba2", false)) { return false; }
			if (!Upgrade_Task("d44e63f5-71ba-42c0-bf5f-eb815e3b765f", "", "f0b7a279-d2ba-4ed0-abc1-e3d6cc4cb4ff", false)) { return false; }
			if (!Upgrade_Task("ba3da785-5fd7-41e5-9216-8380bda94a28", "f0b7a279-d2ba-4ed0-abc1-e3d6cc4cb4ff", "", false)) { return false; }
			if (!Upgrade_Task("3ecab767-a100-424b-84a6-97075659e4c2", "", "ba3da785-5fd7-41e5-9216-8380bda94a28", false)) { return false; }
			if (!Upgrade_Task("c8f61614-0882-41ce-ab7b-0cfab8176926", "ba3da785-5fd7-41e5-9216-8380bda94a28", "", false)) { return false; }
			if (!Upgrade_Task("e6f634a3-4b43-4a84-acd1-ec44cd3b8b8b", "", "c8f61614-0882-41ce-ab7b-0cfab8176926", false)) { return false; }
			if (!Upgrade_Task("dceb09f7-f58f-4810-9b09-c7f9f993ee59", "c8f61614-0882-41ce-ab7b-0cfab8176926", "", false)) { return false; }
			if (!Upgrade_Task("1b4aab78-1bb2-49b9-ad4b-ff3658301aff", "dceb09f7-f58f-4810-9b09-c7f9f993ee59", "", false)) { return false; }
			if (!Upgrade_Task("14b83dbf-6e7e-46a0-9d7e-9417366ff70e", "", "1b4aab78-1bb2-49b9-ad4b-ff3658301aff", false)) { return false; }
			if (!Upgrade_Task("a78d7ad6-3b7b-4565-b7bf-81bcb42cdc23", "14b83dbf-6e7e-46a0-9d7e-9417366ff70e", "", false)) { return false; }
			if (!Upgrade_Task("ad717283-bda7-44b5-9a41-037942504b77", "a78d7ad6-3b7b-4565-b7bf-81bcb42cdc23", "", false)) { return false; }

			// A second group. 2d783a19 names 1b4aab78, which was upgraded in the first group, so
			// this group must stay after it.
			if (!Upgrade_Task("d1aa46d2-6b8f-4c5e-b9b1-d8bb15db48ab", "fae361f0-1508-4707-a8dc-bd0e82d16999", "", false)) { return false; }
			if (!Upgrade_Task("d4c7f8a2-6938-4e07-902c-7d0f92f73783", "d1aa46d2-6b8f-4c5e-b9b1-d8bb15db48ab", "", false)) { return false; }
			if (!Upgrade_Task("2d783a19-ae7a-4fdb-8c80-a6edfccddb1a", "1b4aab78-1bb2-49b9-ad4b-ff3658301aff", "", false)) { return false; }
			if (!Upgrade_Task("a0164ae6-a91e-4002-b003-3180fcf903b0", "", "2d783a19-ae7a-4fdb-8c80-a6edfccddb1a", false)) { return false; }
			if (!Upgrade_Task("af8fb40c-7c41-4a30-af3a-0661b1c4e95a", "a0164ae6-a91e-4002-b003-3180fcf903b0", "", false)) { return false; }
			if (!Upgrade_Task("d942bba1-6755-4b1f-9b15-f219bb18b570", "2d783a19-ae7a-4fdb-8c80-a6edfccddb1a", "", false)) { return false; }
			if (!Upgrade_Task("c79e59e9-dd1c-4fe1-9339-fdc59efaf0a3", "d942bba1-6755-4b1f-9b15-f219bb18b570", "", false)) { return false; }
			if (!Upgrade_Task("77fc9465-6546-482f-b9a4-0007b20d807d", "c79e59e9-dd1c-4fe1-9339-fdc59efaf0a3", "", false)) { return false; }
			if (!Upgrade_Task("42924fef-7525-4b72-b3c5-5efd182ad10d", "", "77fc9465-6546-482f-b9a4-0007b20d807d", false)) { return false; }
			if (!Upgrade_Task("1ad623a0-ab36-4a2b-bfa8-605ceb272822", "42924fef-7525-4b72-b3c5-5efd182ad10d", "", false)) { return false; }

			// Every style call applies StyleOris as a grid style. A failing call stops the step,
			// and the remaining styles and the entry-id pass do not run.
			if (!Upgrade_Style("FormManufacturingPlanningOrder", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			// The target name has a slash, naming DataTableManufacturingPlanningsBOM under
			// FormManufacturingPlannings. It is passed to Upgrade_Style as one string.
			if (!Upgrade_Style("FormManufacturingPlannings/DataTableManufacturingPlanningsBOM", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormManufacturingPlannings", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormManufacturingExecutions", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

			if (!Upgrade_Style("FormItemsTurnover", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingDesignBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingPlanningBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingExecutionBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingPlannedAndManufacturedProducts", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingPlannedAndManufacturedMaterial", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("ViewOA_ManufacturingExecutionAnalize", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
			if (!Upgrade_Style("FormDebitorCreditorBalances", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

			// Runs last, after the OA_EntriesIDProduct column, its index and the view fields
			// exist. Its outcome is not checked, so it cannot make the step return false.
			SetEntriesIDToOA_TransactionsAndOA_ManagerialEntries();

			// Reached only when every checked call in the step succeeded.
			return true;
		}
		#endregion UpgradeTo_7_0_0_7755
	}
}
