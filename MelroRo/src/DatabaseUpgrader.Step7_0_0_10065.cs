/*
 * Runs the 7.0.0.10065 upgrade step as a sequence of Upgrade_Macro calls followed by one
 * Upgrade_Task call and one Upgrade_OA_TransactionTypes call. Each call is guarded, so a false
 * result makes the whole step return false at once and skips every later call. The step returns
 * true only when all of them succeed.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {


        bool UpgradeTo_7_0_0_10065()
        {


                if (!Upgrade_Macro("FormFixedAssets_PropertyTax", "", "", false)) { return false; }

                if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances2", "", "", false)) { return false; }

                if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false)) { return false; }

                if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false)) { return false; }

                if (!Upgrade_Macro("ImportBankStatement", "", "", false)) { return false; }

                if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false)) { return false; }

                // This is the only call in the step with a non-empty third string argument. It
                // names MaintenanceOfVATOnTheDebitedAdvance and mirrors the
                // DownloadBulkOwnAdvanceVAT call in step 10037, which passes
                // MaintenanceOfVATOnTheCreditedAdvance.
                if (!Upgrade_Macro("DownloadBulkAdvanceVAT",
                    "", "MaintenanceOfVATOnTheDebitedAdvance", false)) { return false; }

                if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceBulkDownload", "",
                "", false)) { return false; }

                if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false)) { return false; }

                if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false)) { return false; }

                if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false)) { return false; }

                if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false)) { return false; }

                if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

                if (!Upgrade_Task("93741296-92af-4116-8e86-59f084fceb70",
                  "5931c240-98e8-4861-87f8-adbbef59da98", "", true)) { return false; }

                // Each step shown passes its own identifier to Upgrade_OA_TransactionTypes, and
                // this one is unique to 10065.
                if (!Upgrade_OA_TransactionTypes("6608491C-A1D4-4CE2-8415-781A1C1452B8")) { return false; }

                return true;
        }
    }
}
