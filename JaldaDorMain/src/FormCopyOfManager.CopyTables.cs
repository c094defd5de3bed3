/*
 * Copies data from many source tables into OA_ tables through one long, fixed chain of steps in
 * CopyTablesOM2OA, run from this part of the form. The method starts the progress display, creates
 * an auxiliary table, calls one Fill method for each pair of table names, and reports progress
 * through MyDORVOTRO_Interface between steps. The first step that returns false ends the run. The
 * progress display is finished, the status bar label is cleared and false is returned, so no later
 * step runs, including the final drop of the auxiliary table. On success the same reset happens
 * and true is returned.
 */
namespace JaldaDor
{
    using System;
    using System.Data.SqlServerCe;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using System.Resources;
    using System.Security.Cryptography;
    using Ionic.Zip;
    using DORVOTRO_Admin;
    using MelroRo;
    using DORVOTRO_GJ_BusinessObject;
    using IxsaLor;
    using OA_BusinessObject.OMF;
    using DORVOTRO_SAP;
    using DORVOTRO_SAP_BusinessObject;
    using VELVETRO;
    using JaldaDor;
    using DORVOTRO_TMP;
    using DORVOTRO_OMP_BusinessObject;
    using DORVOTRO_OAD;
    using DORVOTRO_OA_BusinessObject;
    using DORVOTRO_SAP.SAP_MainForm;
    using DORVOTRO_SAP.MDI;
    using DORVOTRO_OM_BusinessObject.BasicTables;
    using OA_BusinessObject.SAP;
    using DORVOTRO_CLN;
    using OA_BusinessObject.Accounting;
    using Tools.Data.SqlServerCe;
    using OA_BusinessObject.TMP;
    using System.Drawing.Printing;
    using OA_BusinessObject.CLN;
    using OA_BusinessObject.HR;
    using OA_BusinessObject.OMP;
    using DORVOTRO_HR;
    using DORVOTRO_OM_BusinessObject;
    using OA_BusinessObject.OMBgd;
    using DORVOTRO_Backup;
    using DORVOTRO_OM_BusinessObject.OMF;
    using DORVOTRO_Payroll.MessageForm;
    using DORVOTRO_ServerGateway;
    using OA_LegalTools;
    using BagTransfer;
    using OA_BusinessObject.OM;
    using DORVOTRO_GJ;
    using StoreRelationshipCore;
    using StoreRelationshipCore.Interfaces;
    using DORVOTRO_OV;
    using OA_BusinessObject.TrialBalance;
    using DORVOTRO_OAD.UpdateOAD_FormationFunctions;
    using MyUC = UC;

    public partial class FormCopyOfManager : Form
    {
        /// <summary>
        /// Returns true only when all 120 guarded steps return true, counting the auxiliary-table
        /// create and drop. It keeps no local variables: the only thing carried from one step to
        /// the next is whether the previous step returned true. The steps run strictly top to
        /// bottom, so a step can only rely on data written by steps above it. When you move, add or
        /// remove a call, check which later steps read the same source or write the same target.
        /// </summary>
        private bool CopyTablesOM2OA()
        {
            // 120 is the number of guarded if-steps in this method, from the auxiliary-table
            // create down to its drop. If you add or remove a step, revisit this value so the
            // progress display and the work stay in step.
            MyDORVOTRO_Interface.ProgressStart(120, "");
            // The auxiliary table is created before any Fill step and dropped only by the last
            // guarded step. Every Fill step therefore runs while it exists. Each guarded line uses
            // the same bail-out: it finishes the progress display, clears the status bar label
            // with an empty string and returns false. This is the same reset as the success path
            // at the end, so the UI is left the same whether the copy stops early or completes.
            // Nothing already written by earlier steps is undone here.
            if (!CreateAuxiliaryOATableForParentIDs()) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            // Progress(-1) is called between steps to update the shared progress display; the
            // value passed never changes in this method.
            MyDORVOTRO_Interface.Progress(-1);
            // Each step is passed two table names, and the second name always begins with OA_.
            // From here through Fill_Banks, every call has its own target, and none of these
            // targets is written by any other step in the method.
            if (!Fill_Currencies("OM_Currencies", "OA_Currencies")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The warehouse-group, expenditure and warehouse tables feed cost-centre group, cost
            // unit and cost centre targets, in that order.
            if (!Fill_CostCentreGroup("OM_WarehouseGroups", "OA_CostCentreGroup")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_CostUnit("OM_Expenditures", "OA_CostUnit")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_CostCentre("OM_Warehouses", "OA_CostCentre")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Cities("OMPCities", "OA_City")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OM_Parameters is passed here and again much later, to
            // Fill_TransactionsFromParameters, where the target is OA_Transactions instead of
            // OA_Parameters.
            if (!Fill_Parameters("OM_Parameters", "OA_Parameters")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Departments("OM_Departments", "OA_Departments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Users("OM_Users", "OA_Users")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_StockUnits("OM_StockUnits", "OA_StockUnits")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The item group is filled before Fill_Items further down, and the same holds for
            // stock units above it.
            if (!Fill_ItemGroup("GJ_Groups", "OA_ItemGroup")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Countries("OMPCountries", "OA_Country")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Manufacturers("GJ_Manufacturers", "OA_Manufacturers")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The client-group target comes before the debitor/creditor steps that follow
            // Fill_Banks.
            if (!Fill_DebitorCreditorGroup("OMPClientsGroup", "OA_DebitorCreditorGroup")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Banks("OMPBanks", "OA_Banks")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The debitor/creditor target is filled from HR_Persons before its bank-account, phone
            // and address steps below.
            if (!Fill_DebitorCreditor("HR_Persons", "OA_DebitorCreditor")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OMPClientAccounts and OMPPhones are passed here and again later, to the owner
            // bank-account and owner-phone steps near the end.
            if (!Fill_DebitorCreditorBankAccounts("OMPClientAccounts", "OA_DebitorCreditorBankAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_DebitorCreditorPhones("OMPPhones", "OA_DebitorCreditorPhones")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OMPClients is the source for three steps in this method: these addresses, the owner
            // addresses after the salary results, and one of the binary-document steps.
            if (!Fill_DebitorCreditorAddresses("OMPClients", "OA_DebitorCreditorAddresses")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_LegalIdentifiers("HR_LegalIdentifiers", "OA_LegalIdentifiers")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Calendars are copied here; their dedicated days are copied much later, after the
            // salary department accounts.
            if (!Fill_Calendars("CLN_Calendars", "OA_Calendars")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_EmployeeDepartment("HR_Departments", "OA_EmployeeDepartment")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_EmployeePositionTitle("HR_Positions", "OA_EmployeePositionTitle")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The employee target is filled after both the employee department and the position
            // title targets above it.
            if (!Fill_Employee("OMPEmployee", "OA_Employee")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OM_Accounts is passed twice. Here it goes to OA_Accounts, and two steps later, after
            // Fill_Items, it goes to OA_Accounts_Temp through Fill_AccountsAdditionalFields.
            if (!Fill_Accounts("OM_Accounts", "OA_Accounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // GJ_Commodity is the source both for items here and for one of the binary-document
            // steps near the end.
            if (!Fill_Items("GJ_Commodity", "OA_Items")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the only step whose target carries a _Temp suffix. It runs after both
            // Fill_Accounts and Fill_Items have returned true.
            if (!Fill_AccountsAdditionalFields("OM_Accounts", "OA_Accounts_Temp")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Rates("OM_Rates", "OA_Rates")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_CashflowCategories("OM_Analytics", "OA_CashflowCategories")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_CashFlowAccounts("GJ_CashFlowAccounts", "OA_CashFlowAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Comments("OM_Comments", "OA_Comments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BankTransfersTaxDepartCodes("OMPTaxDepartCodes", "OA_BankTransfersTaxDepartCodes")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BankTransfersTransitCodes("OMPTransitCodes", "OA_BankTransfersTransitCodes")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BankTransfersTreasuryCodes("OMPTreasuryCodes", "OA_BankTransfersTreasuryCodes")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // StatusOrderSupplier is the only source name here without one of the underscore or
            // OMP-style prefixes used by the other calls.
            if (!Fill_Status("StatusOrderSupplier", "OA_Status")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_SalaryAccounts("OMPSalaryAccounts", "OA_SalaryAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_SalaryDepartmentAccounts("OMPSalaryDepartmentAccounts", "OA_SalaryDepartmentAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_CalendarsDedicatedDays("CLN_DedicatedDays", "OA_CalendarsDedicatedDays")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Diary("OMPDiaryTasks", "OA_Diary")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_OperPeriods("OM_OperPeriods", "OA_OperPeriods")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OA_ProfitAndLossCategories is written by two steps: this one from
            // GJ_ProfitAndLossList, and Fill_ProfitAndLossCategories from GJ_AccountsForPL after
            // the managerial entries.
            if (!Fill_ProfitAndLoss("GJ_ProfitAndLossList", "OA_ProfitAndLossCategories")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_SalaryParameters("OMPSalaryParameters", "OA_SalaryParameters")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_SalaryAccrueds("OMPEmployeeAccrueds", "OA_SalaryAccrueds")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_ItemMinimumStock("GJ_WarehouseMinMaxStorages", "OA_ItemMinimumStock")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The manufacturing design target is filled first. The next four steps all write
            // OA_ManufacturingDesignBOM, from bill-of-materials, scrap, routings and
            // direct-expense sources in that order.
            if (!Fill_ManufacturingDesign("OMF_Products", "OA_ManufacturingDesign")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the first of the four steps that share the OA_ManufacturingDesignBOM target;
            // each passes a different OMF_ source.
            if (!Fill_ManufacturingOMF_BomDesignBOM("OMF_Bom", "OA_ManufacturingDesignBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_ManufacturingOMF_ScrapDesignBOM("OMF_Scrap", "OA_ManufacturingDesignBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_ManufacturingOMF_RoutingsDesignBOM("OMF_Routings", "OA_ManufacturingDesignBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the last step writing OA_ManufacturingDesignBOM; the planning steps follow
            // it.
            if (!Fill_ManufacturingOMF_DirectExpencesDesignBOM("OMF_DirectExpences", "OA_ManufacturingDesignBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            MyDORVOTRO_Interface.Progress(-1);
            // Planning runs as planning orders, then planned products, then four steps into
            // OA_ManufacturingPlanningBOM from planned bom, routings, scrap and direct expenses,
            // then the execution order.
            if (!Fill_OA_ManufacturingPlanningOrder("OMF_PlanningOrders", "OA_ManufacturingPlanningOrder")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManufacturingPlanning("OMF_PlannedProducts", "OA_ManufacturingPlanning")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the first of four consecutive steps with OA_ManufacturingPlanningBOM as the
            // target.
            if (!FillOA_ManufacturingPlanningBOM("OMF_PlannedBom", "OA_ManufacturingPlanningBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManufacturingPlanningBOMFromOMF_PlannedRoutings("OMF_PlannedRoutings", "OA_ManufacturingPlanningBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManufacturingPlanningBOMFromOMF_PlannedScrap("OMF_PlannedScrap", "OA_ManufacturingPlanningBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The verbatim @ prefix changes nothing here, because the table name holds no
            // backslashes or quotes.
            if (!FillOA_ManufacturingPlanningBOMFromOMF_PlannedDirExpences(@"OMF_PlannedDirExpences", "OA_ManufacturingPlanningBOM")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The execution-order step closes the manufacturing group. Execution details are
            // copied later, into OA_Transactions from OMF_Execution and into OA_ManagerialEntries
            // from the OMF_Execution* tables.
            if (!FillOA_ManufacturingExecutionOrderFromOOMF_ExecutionOrder("OMF_ExecutionOrder", "OA_ManufacturingExecutionOrder")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }

            MyDORVOTRO_Interface.Progress(-1);
            // Salary results come after the salary parameters and accrueds, which were filled in
            // the manufacturing-free block above.
            if (!FillOA_SalaryResultsFromOMPSalaryResults("OMPSalaryResults", "OA_SalaryResults")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the second use of OMPClients, here aimed at OA_OwnerAddresses rather than
            // the debitor/creditor addresses.
            if (!FillOA_OwnerAddressesFromOMPClients("OMPClients", "OA_OwnerAddresses")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Vehicles("TMP_Vehicles", "OA_Vehicles")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // SAP_SalePriceTypes is passed to both this step and the next one. The next step
            // writes OA_SalePrices from the same source name.
            if (!Fill_SalePriceTypes("SAP_SalePriceTypes", "OA_SalePriceTypes")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_SalePrices("SAP_SalePriceTypes", "OA_SalePrices")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Document types are filled before the documents, and the documents before their
            // linked persons.
            if (!Fill_DocumentTypes("HR_DocumentTypes", "OA_DocumentTypes")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_Documents("HR_Documents", "OA_Documents")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_DocumentLinkedPersons("HR_DocumentsPersons", "OA_DocumentLinkedPersons")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The trial-balance group fills accounts, then account relations, then categories.
            if (!Fill_TrialBalanceAccounts("GJ_TrialBalanceAccounts", "OA_TrialBalanceAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TrialBalanceAccountsRelations("GJ_TrialBalance_Accounts_Relations", "OA_TrialBalanceAccountsRelations")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TrialBalanceCategories("GJ_TrialBalance_Categories", "OA_TrialBalanceCategories")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Stock relations go to OA_ItemStockUnits after both items and stock units have been
            // filled above.
            if (!Fill_ItemStockUnits("OM_StockRelations", "OA_ItemStockUnits")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Sixteen consecutive steps, from here through
            // Fill_TransactionsFromOMBdgAdvanceAccount, all write OA_Transactions, each from a
            // different source table. Parameters and OM_Transactions come first, then the invoice,
            // the SAP goods operations, manufacturing execution, and the GJ transfers, payment
            // orders and cash-desk orders.
            if (!Fill_TransactionsFromParameters("OM_Parameters", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromTransactions("OM_Transactions", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromInvoice("GJ_Invoice", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Each of the SAP goods-operation sources in this run, and the GJ transfer,
            // payment-order and cash-desk sources below, appears again later as the source of a
            // binary-document step.
            if (!Fill_TransactionsFromAcceptTheGoodsOperations("SAP_AcceptTheGoodsOperations", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromSupplyTheGoodsOperations("SAP_SupplyTheGoodsOperations", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromGoodsTrafficOperations("SAP_GoodsTrafficOperations", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromWriteOffTheGoods("SAP_Write_OffTheGoods", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromReturnTheGoodsToSupplierOperations("SAP_ReturnTheGoodsToSupplierOperations", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromReturnTheGoodsFromCustomerOperations("SAP_ReturnTheGoodsFromCustomerOperations", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromGoodsTrafficOrders("SAP_GoodsTrafficOrders", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OMF_Execution is the only manufacturing source feeding OA_Transactions; the
            // execution order itself went to its own target above.
            if (!Fill_TransactionsFromExecution("OMF_Execution", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromTransfers("GJ_Transfers", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromPaymentOrders("GJ_PaymentOrders", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromCashDeskInOrders("GJ_CashDeskInOrders", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_TransactionsFromCashDeskOutOrders("GJ_CashDeskOutOrders", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the last of the sixteen OA_Transactions steps. OMBdgAdvanceAccount is also
            // used later for binary documents.
            if (!Fill_TransactionsFromOMBdgAdvanceAccount("OMBdgAdvanceAccount", "OA_Transactions")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Entries are copied only after every OA_Transactions step has returned true.
            if (!Fill_Entries("OM_Entries", "OA_Entries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the second use of OMPClientAccounts, now aimed at OA_OwnerBankAccounts; the
            // phone step that follows reuses OMPPhones the same way.
            if (!FillOA_OwnerBankAccountsFromOMPClientAccounts("OMPClientAccounts", "OA_OwnerBankAccounts")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_OwnerPhonesFromOMPPhones("OMPPhones", "OA_OwnerPhones")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Thirteen steps, from here through Fill_ManagerialEntries, all write
            // OA_ManagerialEntries. The sources are invoice commodity lines, the SAP
            // commodity-operation tables, the OMF execution bom, direct expenses and scrap,
            // HR_Workload, and OMBdgWhy.
            if (!FillOA_ManagerialEntriesFromGJ_InvoiceCommodity("GJ_InvoiceCommodity", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_AcceptTheGoods_CommodityOperations("SAP_AcceptTheGoods_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_SupplyTheGoods_CommodityOperations("SAP_SupplyTheGoods_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_Write_OffTheGoods_CommodityOperations("SAP_Write_OffTheGoods_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            if (!FillOA_ManagerialEntriesFromSAP_GoodsTrafficOrders_Commodity("SAP_GoodsTrafficOrders_Commodity", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_ReturnTheGoodsToSupplier_CommodityOperations("SAP_ReturnTheGoodsToSupplier_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_ReturnTheGoodsFromCustomer_CommodityOperations("SAP_ReturnTheGoodsFromCustomer_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The three OMF_Execution* sources are copied one after another into
            // OA_ManagerialEntries, after the SAP commodity sources above them.
            if (!FillOA_ManagerialEntriesFromOMF_ExecutionBom("OMF_ExecutionBom", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromOMF_ExecutionDirExpences("OMF_ExecutionDirExpences", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromOMF_ExecutionScrap("OMF_ExecutionScrap", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!FillOA_ManagerialEntriesFromSAP_GoodsTraffic_CommodityOperations("SAP_GoodsTraffic_CommodityOperations", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // HR_Workload is the only HR_ source feeding OA_ManagerialEntries.
            if (!FillOA_ManagerialEntriesFromHR_Workload("HR_Workload", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OMBdgWhy is the last source for OA_ManagerialEntries, and it is handled by a method
            // without the FillOA_ prefix the other managerial-entry steps use.
            if (!Fill_ManagerialEntries("OMBdgWhy", "OA_ManagerialEntries")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the second writer of OA_ProfitAndLossCategories, after Fill_ProfitAndLoss
            // from GJ_ProfitAndLossList; it runs after every managerial-entries step.
            if (!Fill_ProfitAndLossCategories("GJ_AccountsForPL", "OA_ProfitAndLossCategories")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // Eighteen steps, from here through the customer-return step, all write
            // OA_BinaryDocuments. They run after every transaction and managerial-entry step, and
            // many reuse a source table already passed to an OA_Transactions step above.
            if (!Fill_BinaryDocumentsFromSupplyTheGoodsAttachDocs("SAP_SupplyTheGoodsAttachDocs", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromAcceptTheGoodsAttachDocs("SAP_AcceptTheGoodsAttachDocs", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromPersonAttachments("HR_PersonAttachments", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // GJ_Commodity is the source for both this step and the earlier Fill_Items step.
            if (!Fill_BinaryDocumentsFromCommodity("GJ_Commodity", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // GJ_Assets is used only here in this method.
            if (!Fill_BinaryDocumentsFromAssets("GJ_Assets", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromPaymentOrders("GJ_PaymentOrders", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromTransfers("GJ_Transfers", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromAcceptTheGoodsOperations("SAP_AcceptTheGoodsOperations", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the third use of OMPClients, after the debitor/creditor addresses and the
            // owner addresses.
            if (!Fill_BinaryDocumentsFromClients("OMPClients", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // OM_Transactions is passed both here and to Fill_TransactionsFromTransactions above.
            if (!Fill_BinaryDocumentsFromTransactions("OM_Transactions", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromCashDeskInOrders("GJ_CashDeskInOrders", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromCashDeskOutOrders("GJ_CashDeskOutOrders", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromOMBdgAdvanceAccount("OMBdgAdvanceAccount", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromSupplyTheGoodsOperations("SAP_SupplyTheGoodsOperations", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromGoodsTrafficOperations("SAP_GoodsTrafficOperations", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromWrite_OffTheGoods("SAP_Write_OffTheGoods", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            if (!Fill_BinaryDocumentsFromReturnTheGoodsToSupplierOperations("SAP_ReturnTheGoodsToSupplierOperations", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // This is the last Fill step. It is followed only by the auxiliary-table drop.
            if (!Fill_BinaryDocumentsFromReturnTheGoodsFromCustomerOperations("SAP_ReturnTheGoodsFromCustomerOperations", "OA_BinaryDocuments")) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);

            // The drop runs only when every step above has returned true. Any earlier failure
            // returns before reaching it.
            if (!DropAuxiliaryOATableForParentIDs()) { MyDORVOTRO_Interface.ProgressFinish(); MyDORVOTRO_Interface.SetStatusBarLabel(""); return false; }
            MyDORVOTRO_Interface.Progress(-1);
            // The success path ends with the same two UI resets the bail-out lines use, so the
            // caller sees the same display state either way, and it differs only in returning
            // true.
            MyDORVOTRO_Interface.ProgressFinish();
            MyDORVOTRO_Interface.SetStatusBarLabel("");
            return true;
        }

    }
}
