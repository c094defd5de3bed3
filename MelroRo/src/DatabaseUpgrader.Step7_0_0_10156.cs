/*
 * Runs the 7.0.0.10156 upgrade step as a guarded sequence of Upgrade_Macro and Upgrade_Task calls,
 * with one raw SQL update of OA_ItemGroup in the middle. Any false result from an Upgrade_ helper
 * stops the step and returns false, so later calls never run. The SQL update's outcome is not
 * tested. Some macro names, such as SalaryPaymentInformation_Sakaso and
 * FormSalaryResults_ExportSalaryWSLiberty, are passed both before and after the update.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        bool UpgradeTo_7_0_0_10156()
        {

            if (!Upgrade_Macro("PrintCashRegisterCheck", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) { return false; }

            if (!Upgrade_Macro("DividendAccrued", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSLiberty", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareOwnRSWaybillsToBazeWaybills", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareRSWaybillsToBazeWaybills", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareOwnRSVATToBazeVAT", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareRSVATToBazeVAT", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareOwnRSTaxDocumentToBazeTaxDocument", "", "", false)) { return false; }

            if (!Upgrade_Macro("CompareRSTaxDocumentToBazeTaxDocument", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormSupplyOperations_VATBulkDownload", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormBudgetResults_PrintResult", "", "", false)) { return false; }

            if (!Upgrade_Task("ff24fdae-c31f-41d9-9194-46dc301fb09b", "9b14970b-5252-4a89-aedb-5738abe69db3", "", true)) { return false; }

            // This Upgrade_Task call leaves the second identifier empty and fills the third, the
            // reverse of the call above.
            if (!Upgrade_Task("b4962843-e41f-445d-8671-30e9d0bbf3bc", "", "84DE8539-2302-4F42-A290-452A2953AFCD", true)) { return false; }

            // Any row with a NULL ParentID or a NULL Level gets ParentID 0, Level 0 and Leaf
            // 'TRUE'. A row with ParentID 5 and a NULL Level is also reset to ParentID 0, because
            // either NULL qualifies it. Rows with both values set are untouched.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE OA_ItemGroup SET [ParentID] = 0, [Level] = 0, [Leaf] = 'TRUE' " +
                " WHERE [ParentID] IS NULL OR [Level] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForLiberty", "", "", false)) { return false; }

            // Budget is given Salary as its second string argument, and the next call,
            // IncreaseBudgetResurce, is given Budget as its third.
            if (!Upgrade_Macro("Budget", "Salary", "", false)) { return false; }

            if (!Upgrade_Macro("IncreaseBudgetResurce", "", "Budget", false)) { return false; }

            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSLiberty", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            return true;
        }
    }
}
