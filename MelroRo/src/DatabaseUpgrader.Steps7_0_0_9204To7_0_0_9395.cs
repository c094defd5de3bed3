/*
 * Database schema and content upgrade steps for the 7.0.0.9204 to 7.0.0.9395 range, as part of the
 * partial DatabaseUpgrader class. Each UpgradeTo_ method runs a fixed list of helper calls for one
 * version: table columns, indexes, references, views and view fields, macros, styles, tasks and
 * options, all against ActiveDatabase. A false result from most helpers ends the step at once with
 * false, so later calls in that step do not run. A false result from a table-column call is
 * instead cleared through ActiveDatabase.ErrorClear and the step goes on.
 * RemoveDublicateRowsINOA_AccountsMatchingInBankStatement is a separate data cleanup that keeps
 * one row per duplicate group in OA_AccountsMatchingInBankStatement and deletes the others in a
 * single statement.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using VELVETRO;
using MelroRo.Properties;
using System.Resources;


namespace MelroRo
{
    public partial class DatabaseUpgrader
    {

        /// <summary>
        /// Works in three phases: find the duplicate groups, collect the IDs of every row after the
        /// first in each group, then delete them with one DELETE ... IN statement. For example, a
        /// group with rows 5, 9 and 12 followed by a group with rows 4 and 7 builds the list
        /// "9,12,7". Rows 5 and 4 are kept.
        /// </summary>
        private void RemoveDublicateRowsINOA_AccountsMatchingInBankStatement()
        {
            // Comma-separated list of OA_AccountsMatchingInBankStatementID values to delete, built
            // across all groups. It stays empty when no group has more than one row, and then no
            // DELETE is run.
            String SQL = "";
            DataTable RowsForRemove=new DataTable();
            // The inner query counts rows per combination of the six matching columns. The outer
            // filter keeps only combinations with RowCount above 1, so RowsForRemove holds one row
            // per duplicated key and not the duplicate rows themselves. Both the Compact and SQL
            // Server connection and transaction objects from ActiveDatabase are passed, so the
            // read joins whatever transaction the upgrade currently holds.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(
                "SELECT * FROM("+
                    "SELECT [AccountInBank],[CorrespondentAccount],[AccountInOA],[IsDebitAmount],[IsCreditAmount],[OperType], COUNT(*) AS [RowCount] "+
                    "FROM [OA_AccountsMatchingInBankStatement]  " + 
                    "GROUP BY [AccountInBank],[CorrespondentAccount],[AccountInOA],[IsDebitAmount],[IsCreditAmount],[OperType]"+
                ") AS [A] WHERE [A].[RowCount]>1"
                , RowsForRemove, 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, 
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                
            // A new DataTable is created for each group, so IDs from one group never carry into
            // the next group's loop.
            DataTable DT;
            foreach(DataRow DR in RowsForRemove.Rows)
            {
                DT = new DataTable();
                // Fetches the IDs of every row that shares this group's key. String columns are
                // compared as N'' literals passed through GetStringValue. The two flags are turned
                // into 1 or 0 through GetBooleanValue, so a stored true compares as =1.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsMatchingInBankStatementID]  FROM [OA_AccountsMatchingInBankStatement]"
                + "WHERE [AccountInBank]=N'" + MyDORVOTRO_Tools.GetStringValue(DR["AccountInBank"].ToString()) + "'"
                + " AND [CorrespondentAccount]=N'" + MyDORVOTRO_Tools.GetStringValue(DR["CorrespondentAccount"].ToString()) + "'"
                + " AND [AccountInOA]=N'" + MyDORVOTRO_Tools.GetStringValue(DR["AccountInOA"].ToString()) + "'"
                + " AND [IsDebitAmount]=" + (MyDORVOTRO_Tools.GetBooleanValue(DR["IsDebitAmount"].ToString()) ? "1" : "0")
                + "  AND [IsCreditAmount]=" + (MyDORVOTRO_Tools.GetBooleanValue(DR["IsCreditAmount"].ToString()) ? "1" : "0")
                + "  AND [OperType]=N'" + MyDORVOTRO_Tools.GetStringValue(DR["OperType"].ToString()) + "'"
                    , DT,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, 
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // Starting at index 1 leaves the first returned row of each group out of the list,
                // so exactly one row per key survives. No ORDER BY is given, so the survivor is
                // whichever row the database returns first.
                for (int i = 1; i < DT.Rows.Count; i++) 
                {
                    // Adds a comma only before the second and later IDs, so the list never starts
                    // with a separator. It stays valid for the IN clause below.
                    SQL = SQL + (SQL == "" ? "" : ",") + DT.Rows[i]["OA_AccountsMatchingInBankStatementID"].ToString();
                }
            }
            
            // An empty IN () list would not be valid SQL. The delete is skipped when no duplicates
            // were found.
            if(SQL!="")
            {
                // A single statement removes all collected duplicates across all groups. It runs
                // inside the same ActiveDatabase transaction objects as the reads above.
                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_AccountsMatchingInBankStatement] WHERE [OA_AccountsMatchingInBankStatementID] IN (" + SQL + ")"
                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, 
                       false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            }
            // Drops the reference to the group table once the delete has been issued.
            RowsForRemove = null;
        }

        /// <summary>
        /// Upgrade step for 7.0.0.9395. New nullable-looking int and datetime columns come first,
        /// then the view fields that expose them, then view refreshes, account-register fields in
        /// four views, macros, styles and one task. Any view, macro, style or task failure returns
        /// false immediately, leaving the calls after it unrun.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9395()
        {

            // Column calls are not fatal here: a false result only clears the database error
            // state, so the step still goes on to the view work below.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ExpenseSharingType", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "SequenceNumber", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();


            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "OA_AccountsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Employee", "FiredDate", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // Adds ExpenseSharingType to the accept-operations view under the caption "Expense
            // sharing type". It depends on the column added to OA_Transactions above, so keep this
            // after that call.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Expense sharing type", "ExpenseSharingType", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // Same view-field pattern for the SequenceNumber column added to OA_CostCentre above.
            // The caption and the source field are both SequenceNumber.
            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "SequenceNumber", "SequenceNumber", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // Each view in this run is refreshed through AddUpdateView with true. The first
            // failing view stops the step, and the views after it stay as they were.
            if (!AddUpdateView("ViewOA_InvoiceExpensesItems", true)) return false;
            if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_OrdersFromByuersItemsAnalise", true)) return false;
            if (!AddUpdateView("ViewOA_OrdersOfTransfersItemsAnalise", true)) return false;
            if (!AddUpdateView("ViewOA_OrdersToSupplyersItemsAnalise", true)) return false;
            if (!AddUpdateView("ViewOA_ProformaInvoicesItemsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperationItemsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_ReturnToSupplierOperationsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse", true)) return false;
            if (!AddUpdateView("ViewOA_TransferOperationItemsAnalise", true)) return false;
            if (!AddUpdateView("ViewOA_WriteOffOperationsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_Employee", true)) return false;
            if (!AddUpdateView("ViewOA_EmployeeSalaryCalculation", true)) return false;

            // The same two account-register view fields are applied to each of these four views
            // through UpgradeRegAccInView. It relies on OA_AccountsID, the column added to
            // OA_DebitorCreditor above.
            if (!UpgradeRegAccInView("ViewOA_DebitorCreditors")) return false;
            if (!UpgradeRegAccInView("ViewOA_Organizations")) return false;
            if (!UpgradeRegAccInView("ViewOA_Person")) return false;
            if (!UpgradeRegAccInView("ViewOA_InventoryOperationItems")) return false;

            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FormPerson_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("Salary_EmployeeStatement", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;


            // Grid styles for the employee forms are updated after the employee views above are
            // refreshed.
            if (!Upgrade_Style("FormEmployeeAccrueds", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormEmployee", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Macro("FormSupplyOperations_ToolBoxButtonCashIncomeOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_ToolBoxButtonCashOutlayOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_POSTerminalPayment", "", "", false)) return false;

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false)) return false;
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false)) return false;



            // This call passes FormBankTransfers_Separator4 as its second argument. The later call
            // for the same macro name near the end of this step passes an empty string there.
            if (!Upgrade_Macro("FormBankTransfers_NonResidentVATTax","FormBankTransfers_Separator4","",false)) return false;

            // Task upgrade keyed by two identifiers, with an empty third argument and false as the
            // flag.
            if (!Upgrade_Task("56527de0-2994-4412-ab09-abfc812004d0", "bb2400bf-ae23-40d6-9a1f-f6ed506cf1c8", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) return false;
            // Same macro name as the line above, called a second time with identical arguments.
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) return false;
            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false)) return false;
            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_NonResidentVATTax", "", "", false)) return false;

            // Reached only when every fatal call in this step returned true.
            return true;
        }

        /// <summary>
        /// Applies two view-field calls for one view, both built on the OA_AccountsID source field.
        /// It returns false as soon as either fails, so the second is skipped if the first fails.
        /// </summary>
        private bool UpgradeRegAccInView(String ViewName)
        {
            // Plain field with caption OA_AccountsID. Its arguments match the other plain
            // view-field calls in this file.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_AccountsID", "OA_AccountsID", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            // Second field on the same OA_AccountsID source, captioned "Register parent account".
            // It passes "Account" and "OA_Accounts" where the plain form passes empty strings, and
            // false in place of the first of the trailing true pair.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Register parent account", "OA_AccountsID", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;
            return true;
        }


        /// <summary>
        /// Upgrade step for 7.0.0.9358. It adds a BackColor column to OA_Accounts, exposes it as
        /// "Account back color" in four balance and turnover views, refreshes the statement and
        /// entry views, then updates macros.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9358()
        {

            // Column failure is cleared and tolerated, as in the other steps. The view-field calls
            // below still run and reference BackColor.
            if (!Upgrade_AddRemoveTableFields("OA_Accounts", "BackColor", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The same caption and field are applied to each of the four views that follow. Any
            // failure returns false before the remaining views are touched.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Accounts", "", "Account back color", "BackColor", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewStartBalances", "", "Account back color", "BackColor", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewBalances", "", "Account back color", "BackColor", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewTurnover", "", "Account back color", "BackColor", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;




            // Views are refreshed after the field additions above, and each stops the step on
            // failure.
            if (!AddUpdateView("ViewOA_AccountStatement", true)) return false;
            if (!AddUpdateView("ViewOA_AccountStatementDetailed", true)) return false;
            if (!AddUpdateView("ViewOA_AccountStatementDetailedStock", true)) return false;
            if (!AddUpdateView("ViewOA_DualEntries", true)) return false;
            if (!AddUpdateView("ViewOA_Entries", true)) return false;
            if (!AddUpdateView("ViewOA_TransactionEntries", true)) return false;
            if (!AddUpdateView("ViewAllStartBalances", true)) return false;
            if (!AddUpdateView("ViewPaymentAnalize", true)) return false;



            if (!Upgrade_Macro("DetectFillingOwnerProperties", "", "", false)) return false;
            if (!Upgrade_Macro("OverlappingAccountBalancesInDifferentCurrencies", "", "", false)) return false;
            if (!Upgrade_Macro("FormAccounts_ToolBoxButtonBuklUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FormPaymentAnalize_ToolBoxButtonTurnoverRevaluation", "", "", false)) return false;
            // RetailSale_Easy is updated again in the 9292 and 9395 steps with identical
            // arguments.
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;
            
            return true;
        }


        /// <summary>
        /// Upgrade step for 7.0.0.9349. It refreshes the payment analysis view, adds a unit-cost
        /// field, registers two system options, updates macros and sets one grid style.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9349()
        {

            if (!AddUpdateView("ViewPaymentAnalize", true)) return false;
            
            // Unlike most view-field calls in this file, this one uses a different identifier
            // argument and passes 1 instead of 0. It also passes false where most calls pass the
            // first true of the trailing pair.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Unit cost", "UnitPrimeCost", "e44a2fd9-a101-42ba-81e3-5c2cb86b0fce", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                return false;

            // The result of AddOA_SystemOptionsKeyName is not checked, so these two calls can
            // never stop the step. The values are passed with their own single quotes already
            // included.
            AddOA_SystemOptionsKeyName("Supply operations", "Show cost of goods", "'False'");
            AddOA_SystemOptionsKeyName("Supply operations", "Allow goods to be supplied for less than cost", "'True'");

            if (!Upgrade_Macro("FormPaymentAnalize_ToolBoxButtonTurnoverRevaluation", "", "", false)) return false;
            if (!Upgrade_Macro("ConsiderationOfAdvanceRateInAccept_supplyOperation", "", "", false)) return false;
            // The second argument names a single entry, RevaluateOneAccountBalance2 - MakeTrans,
            // rather than being left empty as in most macro calls.
            if (!Upgrade_Macro("OverlappingAccountBalancesInDifferentCurrencies", "RevaluateOneAccountBalance2 - MakeTrans", "", false)) return false;

            // The style key uses a form/grid path, FormSupplyOperationUpdate/SupplyOperation,
            // instead of a bare form name.
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;



            return true;
        }


        /// <summary>
        /// Upgrade step for 7.0.0.9292. It updates macros, one transaction type by identifier, and
        /// a set of tasks, with each call able to stop the step by returning false.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9292()
        {

            if (!Upgrade_Macro("DetectFillingOwnerProperties", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSBasisBank", "", "", false)) return false;
            if (!Upgrade_Macro("ExpenseIncomeFromExcel", "", "", false)) return false;
            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", "", false)) return false;
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("CompareRSVATToBazeVAT", "", "", false)) return false;
            if (!Upgrade_Macro("CompareRSWaybillsToBazeWaybills", "", "", false)) return false;
            if (!Upgrade_Macro("CompareOwnRSWaybillsToBazeWaybills", "", "", false)) return false;
            if (!Upgrade_Macro("CompareOwnRSVATToBazeVAT", "", "", false)) return false;


            // Transaction-type upgrade identified by a single GUID string. A false result ends the
            // step.
            if (!Upgrade_OA_TransactionTypes("D4F831C0-5429-4387-AC23-9DA7A12841E8")) return false;

            if (!Upgrade_Macro("POSTerminalParameter", "", "", false)) return false;
            if (!Upgrade_Macro("POSTerminalCloseDay", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_POSTerminalPayment", "", "", false)) return false;
            // ImportBankStatement and FormSupplyOperations_POSTerminalPayment are called again
            // here, after related macros, with the same arguments as their earlier calls.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_ToolBoxButtonCashIncomeOrder", "", "", false)) return false;



            // The task identifiers are linked across these calls. 6de8d551... is the first
            // argument here and the third argument of the next call. 234b6b92... is the first
            // argument of the next call and the second of the one after. Reordering these lines
            // changes which of these identifiers have already been processed when each later call
            // runs.
            if (!Upgrade_Task("6de8d551-505c-47ae-b787-8155f4e9bb66", "50c02318-b410-4562-b1d0-7ccbfffd49f4", "", false)) return false;
            if (!Upgrade_Task("234b6b92-e7f8-4ae1-89ff-289ccf43df3e", "", "6de8d551-505c-47ae-b787-8155f4e9bb66", false)) return false;
            if (!Upgrade_Task("913aa7b9-9e33-4fc3-b793-b150df440147", "234b6b92-e7f8-4ae1-89ff-289ccf43df3e", "", false)) return false;
            if (!Upgrade_Task("a51b24ca-bef2-4f83-9e08-1ceffd3dbdb8", "f11d4245-eeba-4cb1-b481-d0573b1949d7", "", false)) return false;

            if (!Upgrade_Macro("FormProformaInvoices_PrintOrderForDoubleUnit", "", "", false)) return false;


            if (!Upgrade_Macro("FormFixedAssets_PropertyTax", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false)) return false;
            // Task call placed after the fixed-asset macros it is grouped with.
            if (!Upgrade_Task("4368014b-6109-4f5d-ac53-a1634687028e", "284f39f8-eef0-48fa-b825-1d5d9a014744", "", false)) return false;

            return true;
        }



        /// <summary>
        /// Upgrade step for 7.0.0.9271. It refreshes the responsible-person change view, adds
        /// Amount and Price columns to OA_ItemRelations, exposes them in two views, then updates
        /// macros and a grid style.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9271()
        {

            if (!AddUpdateView("ViewOA_ItemChangeOfResponsiblePerson", true)) return false;

            // numeric(38, 8) gives 38 digits of precision with 8 after the decimal point, for
            // example up to 30 integer digits. Price below uses the same type.
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "Amount", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "Price", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The Amount and Price fields are added to ViewOA_ItemRelations and then to
            // ViewOA_ItemRelationsAnalize. Both rely on the columns created just above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ItemRelations", "", "Amount", "Amount", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ItemRelations", "", "Price", "Price", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ItemRelationsAnalize", "", "Amount", "Amount", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ItemRelationsAnalize", "", "Price", "Price", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_RelatedItems", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) return false;

            // The style key here is the view name itself rather than a form name.
            if (!Upgrade_Style("ViewOA_ItemRelationsAnalize", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            return true;
        }


        /// <summary>
        /// Upgrade step for 7.0.0.9267. It reworks indexes on the two responsible-person tables,
        /// corrects four view descriptions with direct SQL, and updates one macro.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9267()
        {

            // The results of these index calls are not checked, so none of them can stop the step.
            // The first two reuse one index name with different column lists and the same pair of
            // flags. The last two introduce the IndxOA_ItemChangeOfResponsiblePerson names with
            // the flags reversed.
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID, Transmetted", true, false);
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID", true, false);
            Upgrade_AddRemoveIndexes("OA_ItemResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID, OA_CostCentreID", true, true);
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemChangeOfResponsiblePerson1", "OA_ItemsID, Transmetted", false, true);
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemChangeOfResponsiblePerson2", "OA_ItemsID", false, true);

            // Each description update matches only the exact old text in its WHERE clause, so
            // running it again changes nothing. Unlike the duplicate cleanup above, these calls
            // use CommandTimeout and not ConnectionTimeout.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]=N'Business trip' WHERE [Description]=N'Business trip analize'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]=N'Purchase plan entries' WHERE [Description]=N'Purchase olan entries'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // Both this update and the next set "Item relations", so the two views end up with the
            // same description.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]=N'Item relations' WHERE [Description]=N'ViewOA_ItemRelations'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [Description]=N'Item relations' WHERE [Description]=N'ViewOA_ItemRelationsAnalize'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false)) return false;
            
            return true;
        }

        /// <summary>
        /// Upgrade step for 7.0.0.9221. It builds two tables with their columns, foreign keys and
        /// indexes, refreshes their views, then applies tasks, styles and a long run of macros. The
        /// order matters: tables, then columns, then references that name those columns, then
        /// indexes and views.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9221()
        {

            // The table call's result is ignored. Any failure only shows up through the column and
            // reference calls that follow.
            Upgrade_AddRemoveTables("OA_ItemResponsiblePerson", true, false, true);
            if (!Upgrade_AddRemoveTableFields("OA_ItemResponsiblePerson", "OA_CostCentreID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemResponsiblePerson", "OA_DebitorCreditorID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemResponsiblePerson", "OA_ItemsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemResponsiblePerson", "Transmetted", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemResponsiblePerson", "SequenceNumber", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // Each reference names a column added just above, so these calls must stay after the
            // column calls. Unlike column failures, a failed reference ends the step.
            if (!Upgrade_AddRemoveReference("OA_ItemResponsiblePerson", "FK_OA_ItemResponsiblePerson_OA_CostCentre", "OA_CostCentreID", "OA_CostCentre", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_ItemResponsiblePerson", "FK_OA_ItemResponsiblePerson_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_ItemResponsiblePerson", "FK_OA_ItemResponsiblePerson_OA_Items", "OA_ItemsID", "OA_Items", true)) return false;

            // The result is not checked. The same name and column list appear in the 9267 step
            // with the same flags.
            Upgrade_AddRemoveIndexes("OA_ItemResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID, OA_CostCentreID", true, true);



            // The second table follows the same pattern as the first. It has separate Previous and
            // Next debitor/creditor columns, each given its own foreign key below.
            Upgrade_AddRemoveTables("OA_ItemChangeOfResponsiblePerson", true, false, true);
            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "OA_ItemsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "OA_DebitorCreditorIDNext", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "OA_DebitorCreditorIDPrevious", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "OA_CostCentreID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "Comment", "nvarchar(500)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemChangeOfResponsiblePerson", "Transmetted", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();


            if (!Upgrade_AddRemoveReference("OA_ItemChangeOfResponsiblePerson", "FK_OA_ItemChangeOfResponsiblePerson_OA_CostCentre", "OA_CostCentreID", "OA_CostCentre", true)) return false;
            // Two references point from different columns of this table to OA_DebitorCreditor, so
            // each needs its own constraint name.
            if (!Upgrade_AddRemoveReference("OA_ItemChangeOfResponsiblePerson", "FK_OA_ItemChangeOfResponsiblePerson_OA_DebitorCreditor", "OA_DebitorCreditorIDPrevious", "OA_DebitorCreditor", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_ItemChangeOfResponsiblePerson", "FK_OA_ItemChangeOfResponsiblePerson_OA_DebitorCreditorNext", "OA_DebitorCreditorIDNext", "OA_DebitorCreditor", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_ItemChangeOfResponsiblePerson", "FK_OA_ItemChangeOfResponsiblePerson_OA_Items", "OA_ItemsID", "OA_Items", true)) return false;

            // The results are not checked. These two calls use the first table's index name on
            // this table with two different column lists. The 9267 step later repeats them against
            // the same name with different flags.
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID, OA_CostCentreID", true, true);
            Upgrade_AddRemoveIndexes("OA_ItemChangeOfResponsiblePerson", "IndxOA_ItemResponsiblePerson1", "OA_ItemsID", true, true);



            // Views are refreshed only after both tables, their references and their indexes are
            // in place.
            if (!AddUpdateView("ViewOA_ItemChangeOfResponsiblePerson", true)) return false;
            if (!AddUpdateView("ViewOA_ItemResponsiblePerson", true)) return false;
            

            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;

            // These three task identifiers differ only in their last characters, and each is
            // paired with its own second identifier.
            if (!Upgrade_Task("24DCB2D2-36EE-4C01-9DD7-496EF035933A", "23537291-6131-46B4-8BAE-ADBF3E487127", "", false)) return false;
            if (!Upgrade_Task("24DCB2D2-36EE-4C01-9DD7-496EF0359330", "e2573412-ae62-4c96-ab58-d863f23c5bcf", "", false)) return false;
            if (!Upgrade_Task("24DCB2D2-36EE-4C01-9DD7-496EF0359331", "a7c917c7-2489-472b-b98d-a6f5d7a3c682", "", false)) return false;

            if (!Upgrade_Style("FormItemChangeOfResponsiblePerson", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            // The style key uses a form/grid path, FormItemsUpdate/ResponsiblePerson.
            if (!Upgrade_Style("FormItemsUpdate/ResponsiblePerson", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // ImportBankStatement is called a second time in this step with the same arguments as
            // the earlier call.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_TaxDocDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_VATBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT", "", "", false)) return false;
            // Some macro names in this run contain spaces. They are passed exactly as written.
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download waybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download TaxDoc", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Waybill bulk download", "", "", false)) return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "", false)) return false;
            
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FRIIIMakeTables", "", "", false)) return false;
            if (!Upgrade_Macro("FRIVMakeTables", "", "", false)) return false;


            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false)) return false;
            // The second argument names FormFixedAssets_RelatedItems, which the 9271 step then
            // updates under its own name.
            if (!Upgrade_Macro("FormFixedAssets_PropertyTax", "FormFixedAssets_RelatedItems", "", false)) return false;
            if (!Upgrade_Task("ab076a51-4c04-45ec-9a81-469e3ad0e891", "faeda974-47a2-42d3-80cc-f72c2e85e408", "", false)) return false;
            if (!Upgrade_Macro("WriteOffAllItems", "", "", false)) return false;

            return true;
        }

        /// <summary>
        /// Upgrade step for 7.0.0.9204, made only of macro updates. Any false result stops the
        /// remaining calls.
        /// </summary>
        private Boolean UpgradeTo_7_0_0_9204()
        {

            if (!Upgrade_Macro("FormCashIncomeOrders_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormCashOutlayOrders_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            // Same macro and arguments as the call two lines earlier, run a second time after
            // ImportBankStatement.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("WriteOffAllItems", "", "", false)) return false;

            return true;
        }



    }
}
