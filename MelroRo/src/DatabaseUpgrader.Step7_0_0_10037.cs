/*
 * Runs the 7.0.0.10037 upgrade step as a fixed chain of Upgrade_Macro calls, with one Upgrade_Task
 * call and one Upgrade_OA_TransactionTypes call placed among them. Each call runs only if every
 * earlier call returned true. The first false result ends the step with false, and no later item
 * is attempted. The step returns true only after all items succeed, and it keeps no state of its
 * own beyond the DatabaseUpgrader members these helpers use.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        bool UpgradeTo_7_0_0_10037()
        {

            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false)) { return false; }
            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false)) { return false; }
            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false)) { return false; }
            if (!Upgrade_Macro("Premium", "", "", false)) { return false; }

            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            // Unlike most calls here, this one fills the second string argument with another macro
            // name and leaves the third empty.
            if (!Upgrade_Macro("FormSupplyOperations_SpecInvoiceBulkDownload", 
                "FormSupplyOperations_VATBulkDownload", "", false)) { return false; }

            // Upgrade_Task takes two identifier strings and passes true as its last argument,
            // while the Upgrade_Macro calls pass false.
            if (!Upgrade_Task("a94a4f14-e8e8-463d-acb6-e32c0fdee219",
                "4f899ef5-e679-492a-ae3b-a258e5b13a0b", "", true)) { return false; }

            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormItems_PrintButtonBarCode", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false)) { return false; }

            // PensionDeclarationSimple, PensionDeclarationDetailed and their _Sakaso variants were
            // already passed near the top of the chain, so each of them is processed twice in one
            // run of this step.
            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false)) { return false; }

            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false)) { return false; }

            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_OA_TransactionTypes("0C0432D1-6AB0-495B-8D05-4063B7C02928")) { return false; }

            // Here the third string argument is filled and the second is empty, the reverse of the
            // FormSupplyOperations_SpecInvoiceBulkDownload call above.
            if (!Upgrade_Macro("DownloadBulkOwnAdvanceVAT",
                  "", "MaintenanceOfVATOnTheCreditedAdvance", false)) { return false; }

            return true;
        }

    }
}
