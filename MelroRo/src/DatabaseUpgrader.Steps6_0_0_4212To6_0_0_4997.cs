/*
 * Brings a database schema and its stored configuration forward through seven successive 6.0.0
 * builds, with one private method per build from 4212 to 4997, placed newest first. Every method
 * has the same shape: it calls MyORIS_Interface.Progress(-1), sets a status bar label naming the
 * target build, then runs a fixed list of helper calls. Those calls add table columns and indexes
 * and register view fields, grid styles, macros, system options, a task and a transaction type.
 * Each helper reports success as a bool, and a method returns false at the first false result,
 * otherwise true. Nothing here undoes steps that already ran before a failure.
 */
using OA_InterfaceOptions;
using GalmeBex;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
#pragma warning disable IDE0051

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Adds city and zip data to owner and debitor/creditor addresses. For each address table
        /// it first adds the OA_CityID (int) and Zip (nvarchar(50)) columns and only then registers
        /// the view fields that name them, so a column always comes before the fields built on it.
        /// A grid style for the three address forms and three macro updates follow.
        /// </summary>
        private bool UpgradeTo_6_0_0_4997()
        {
            // Every step opens the same way before any schema change: -1 goes to Progress, then
            // the status bar is labelled with the target build.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4997");

            // OA_Parameters gets an OA_CityID column and an OwnerZip column here, but no view
            // fields are registered for it in this method.
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "OA_CityID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "OwnerZip", "nvarchar(50)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_OwnerAddresses", "OA_CityID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_OwnerAddresses", "Zip", "nvarchar(50)", "true", "", true, false))
            {
                return false;
            }

            // Three view fields are registered for ViewOA_OwnerAddresses, each with its own fixed
            // GUID. The City entry reads OA_CityID and is the only one carrying the lookup trio
            // Name, OA_City and ViewOA_City plus the value 22. The Zip and OA_CityID entries pass
            // empty lookup strings and 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_OwnerAddresses", "", "City", "OA_CityID", "165202d9-df9d-420e-84d0-b5ecf63298db", false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "", 22, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_OwnerAddresses", "", "Zip", "Zip", "09f5880c-5498-4fc7-874e-dc66025857e1", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_OwnerAddresses", "", "OA_CityID", "OA_CityID", "300e2c3b-307a-41ef-96dd-0ecde4a12698", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // These are the same two columns as for owner addresses, added to
            // OA_DebitorCreditorAddresses before its view fields below.
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditorAddresses", "OA_CityID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditorAddresses", "Zip", "nvarchar(50)", "true", "", true, false))
            {
                return false;
            }

            // This mirrors the owner-address view fields but uses separate GUIDs, so each view
            // field keeps a distinct identifier even where the label and source column match.
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "City", "OA_CityID", "14ede44f-a8e0-4092-9b63-54061f4c81ee", false, false, false, false, "Name", "OA_City", "ViewOA_City", "", false, "", 22, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "Zip", "Zip", "26c239a9-28b8-4633-b075-c5911cb312a6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditorAddresses", "", "OA_CityID", "OA_CityID", "be2bbac7-6aea-4fc5-ae86-f5b351b79389", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Style names are slash paths of a form and its grid. All three address grids get
            // StyleOris as a GridStyle.
            if (!Upgrade_Style("FormOwner/Addresses", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormOrganizationsUpdate/Addresses", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormPersonUpdate/Addresses", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Macros are updated last in this step, each by name alone, with the other arguments
            // left empty and false.
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormCurrencyRates_DownloadCurrencyRate", "", "", false))
            {
                return false;
            }

            // Reaching this line means every step above reported success.
            return true;
        }

        /// <summary>
        /// This step consists only of macro updates. A few pass a second or third name, such as
        /// RecalculateEquivalentsInEntries after RecalculateWriteOffAmontByStockValues, while most
        /// pass empty strings.
        /// </summary>
        private bool UpgradeTo_6_0_0_4680()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4680");

            if (!Upgrade_Macro("RecalculateWriteOffAmontByStockValues", "RecalculateEquivalentsInEntries", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_Integration", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("Salary_EmployeeStatement", "", "", false))
            {
                return false;
            }

            // This call pairs SalaryPaymentEntries with SalaryAccruedEntries in the second slot.
            if (!Upgrade_Macro("SalaryPaymentEntries", "SalaryAccruedEntries", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "RetailSale_Easy", false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This is the smallest step: one macro update, checked with the same false-on-failure
        /// test.
        /// </summary>
        private bool UpgradeTo_6_0_0_4488()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4488");

            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets up the return-from-customer data. The order is macros, system options, a task, a
        /// transaction type and grid styles, and finally new columns on OA_ManagerialEntries and
        /// OA_Transactions.
        /// </summary>
        private bool UpgradeTo_6_0_0_4305()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4305");

            if (!Upgrade_Macro("FormEntries_ToolBoxButtonEntriesBulkUpdate", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTransactions_ToolBoxButtonBulkUpdate", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "RetailSale_Easy", false))
            {
                return false;
            }

            if (!Upgrade_Macro("RS_WaybillUploader", "", "", false))
            {
                return false;
            }

            // The first ReturnFromCustomer call passes an empty second string before the five
            // named options. Each later option name matches an OA_…ID column added to
            // OA_Transactions further down; for example, ParentAccountForBuyer matches
            // OA_ParentAccountForBuyerID.
            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", ""))
            {
                return false;
            }

            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", "ParentAccountForBuyer"))
            {
                return false;
            }

            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", "IncomeAccountForEqualize"))
            {
                return false;
            }

            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", "ReturnedGoodLossAccount"))
            {
                return false;
            }

            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", "PayedVATAccount"))
            {
                return false;
            }

            if (!Upgrade_OA_SystemOptions("ReturnFromCustomer", "PayedExciseAccount"))
            {
                return false;
            }

            // The task and the transaction type are identified only by fixed GUID strings, which
            // are passed as literals.
            if (!Upgrade_Task("22113f15-5366-4abf-968a-27240d18b7e4", "2c91a652-c4f5-47d6-aa43-11e24dff634f", "", false))
            {
                return false;
            }

            if (!Upgrade_OA_TransactionTypes("D535E216-9A2E-4049-AF77-70B03859F948"))
            {
                return false;
            }

            if (!Upgrade_Style("FormReturnFromCustomers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormReturnFromCustomerOperationUpdate/ReturnFromCustomer", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Both cost columns use numeric(38, 8), which allows up to 38 digits in total with 8
            // of them after the decimal point.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "UnitPrimeCost", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "PrimeCost", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            // Seven columns are added to OA_Transactions: five account IDs matching the options
            // above and two address IDs. Each is added by its own call, so a failure stops at that
            // column and the later ones are not added.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ParentAccountForBuyerID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeAccountForEqualizeID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ReturnedGoodLossAccountID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_PayedVATAccountID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_PayedExciseAccountID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReturnFromCustomerOperationsSupplierAddressID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReturnFromCustomerOperationsReceiverAddressID", "real", "true", "", true, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds one index per table, each on a single column (Date, Date, Number and TableName),
        /// passing the same two flags false and true. No columns or views change in this step.
        /// </summary>
        private bool UpgradeTo_6_0_0_4273()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4273");

            if (!Upgrade_AddRemoveIndexes("OA_Diary", "IndxOA_Diary1", "Date", false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveIndexes("OA_DiaryDedicatedDays", "IndxOA_DiaryDedicatedDays1", "Date", false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveIndexes("OA_LegalIdentifiers", "IndxOA_LegalIdentifiers1", "Number", false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveIndexes("OA_Styles", "IndxOA_Styles1", "TableName", false, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Extends entries and employees. FormEntries gets two styles and ViewOA_Entries gets two
        /// view fields drawn from OA_Transactions. Then a CloseDate column is added to OA_Employee,
        /// followed by view fields in two employee views.
        /// </summary>
        private bool UpgradeTo_6_0_0_4217()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4217");

            if (!Upgrade_Style("FormEntries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormEntries", "StyleOrisBreaf", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Both entry fields use OA_TransactionsID as their source and pull RS_Waybill_Number
            // or RS_VAT_Number through ViewOA_Transactions, so no column is added to an entries
            // table here.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "RS Waybill number", "OA_TransactionsID", "e58ff11c-f3c0-4afc-a3b2-1662b7810281", false, false, false, false, "RS_Waybill_Number", "OA_Transactions", "ViewOA_Transactions", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "RS VAT number", "OA_TransactionsID", "0a7e2acf-48b5-43ad-8b3e-0563cbe029bc", false, false, false, false, "RS_VAT_Number", "OA_Transactions", "ViewOA_Transactions", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // CloseDate is added to OA_Employee before either view refers to it. Both views show
            // it under the label Close date, each with its own GUID.
            if (!Upgrade_AddRemoveTableFields("OA_Employee", "CloseDate", "datetime", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Close date", "CloseDate", "e4ee83c1-8715-4737-a181-a24d59f35514", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Close date", "CloseDate", "a35982e6-ef38-4f66-a31e-f213e339610e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This is the oldest step in this file: grid styles for the VAT invoice and waybill
        /// download forms, then three macro updates.
        /// </summary>
        private bool UpgradeTo_6_0_0_4212()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.4212");

            if (!Upgrade_Style("FormDownloadVATInvoices", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormDownloadWaybill", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // The two download macros are updated before Exchange. As everywhere else, a false
            // result ends the method without running the remaining calls.
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("Exchange", "", "", false))
            {
                return false;
            }

            return true;
        }
    }
}
