/*
 * Applies the schema and metadata changes for database versions 7.0.0.9471 through 7.0.0.9666,
 * with one private method per version that returns true on success. The methods work on
 * ActiveDatabase through shared helpers of the partial class, which handle table fields,
 * references, tables, indexes, views, view fields, grid styles, macros and task-menu entries. When
 * a table-field change fails, its error is cleared and the step goes on. A failing reference,
 * view, view field, style, macro or task makes the method return false at once, and the rest of
 * that method is skipped. The 9540 step removes duplicate bank-statement matching rows and then
 * runs the whole 9471 step again inside itself.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// 7.0.0.9666  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9666()
        {
            #region ОПЕРАЦИИ

            //FormPaymentAnalize_ToolBoxButton1
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormPaymentAnalize_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //Consideration of the advance rate in the operation
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'Consideration of the advance rate in the operation' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //FormReturnToSupplierOperations_ToolBoxButton1
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormReturnToSupplierOperations_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //FormReturnFromCustomers_ToolBoxButton1
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormReturnFromCustomers_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //FormManufacturingExecutions_ImportButton1
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormManufacturingExecutions_ImportButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //Parameters
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'Parameters' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //FormProfitAndLoss_ToolBoxButton1
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormProfitAndLoss_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            #endregion

            // This line is reached whatever the seven RunSQLCommand calls above returned, because
            // their results are not read. Each delete removes only OA_Macros rows whose Name
            // matches exactly and whose IsDefault is 1. A row with the same name and a different
            // IsDefault value stays. A name with no matching row deletes nothing, which a SQL
            // DELETE does not treat as an error. Each call is given both the CE and the server
            // connection and transaction.
            return true;
        }

        /// <summary>
        /// 7.0.0.9651  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9651()
        {
            #region УПРАВЛЕНЧЕСКИЙ УЧЕТ ОПЕРАЦИИ

            // The two trailing flags here are false then true, the reverse of the true, false pair
            // used by most field calls in this file. As with every field call, a failure is
            // cleared from ActiveDatabase and does not stop the step.
            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_ManagerialEntriesIDAgreement", "bit", "true", "", false, true))
                ActiveDatabase.ErrorClear();

            // Unlike the task calls in 9471, this one leaves the second GUID empty, sets the third
            // and passes true as the last flag. A failure here makes the whole 9651 step return
            // false.
            if (!Upgrade_Task("867134e5-f18f-4a6c-aaa1-7897f16abea7", "", "64A9B051-3FD3-4F7A-ACE3-EDE53CABAC59", true))
                return false;

            #endregion

            // This line is reached only when the task call above succeeded. The field change on
            // OA_Entries cannot prevent it.
            return true;
        }

        /// <summary>
        /// 7.0.0.9637  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9637()
        {
            // Version 7.0.0.9637 has no changes: the method touches nothing and always reports
            // success.
            return true;
        }

        /// <summary>
        /// 7.0.0.9544  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9544()
        {
            #region АДМИНИСТРИРОВАНИЕ ПРИЛОЖЕНИЯ

            #region 3.5.0
            // A failure on the OA_ViewFields column is cleared rather than treated as fatal, so
            // the view-field calls that follow still run even when IsUserField could not be
            // applied.
            if (!Upgrade_AddRemoveTableFields("OA_ViewFields", "IsUserField", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // Defines the 'Nominal wage' entry of ViewOA_Employee from the NominalWage column of
            // OA_EmployeePositionTitle, reached through OA_EmployeePositionTitleID. NominalWage is
            // the numeric(38, 8) column that the 9471 step puts on OA_EmployeePositionTitle.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Nominal wage", "OA_EmployeePositionTitleID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "NominalWage", "OA_EmployeePositionTitle", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // Defines OA_AccountsIDResponsiblePerson in ViewOA_InventoryOperationItems from
            // OA_AccountsID of OA_DebitorCreditor, linked by OA_DebitorCreditorID. The call below
            // refers to this name, so the order of the two calls matters.
            if (!Upgrade_AddRemoveViewFields("ViewOA_InventoryOperationItems", "", "OA_AccountsIDResponsiblePerson", "OA_DebitorCreditorID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "OA_AccountsID", "OA_DebitorCreditor", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // Takes Account from OA_Accounts through OA_AccountsID and passes
            // OA_AccountsIDResponsiblePerson, the entry defined just above, in the slot that is
            // empty in the other calls. This chains the lookup: an inventory item leads to its
            // debtor/creditor, then to that party's account, then to the account's code.
            if (!Upgrade_AddRemoveViewFields("ViewOA_InventoryOperationItems", "", "Responsible person register parent account", "OA_AccountsID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "Account", "OA_Accounts", "", "", false, "OA_AccountsIDResponsiblePerson", 0, false, true, true, "-1"))
                return false;

            // 'Is person' is read from IsPerson of OA_DebitorCreditor through SellerID. It uses
            // the same GUID and the same true, true trailing flags as the two inventory calls
            // above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Is person", "SellerID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "IsPerson", "OA_DebitorCreditor", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // This call and the next are identical except for the last boolean before "-1", false
            // here and true next. The same 'Supplier' field is therefore processed twice, in that
            // order. Both use the 6906ba77 GUID rather than the a444babd one used by the other
            // view-field calls.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Supplier", "SupplierID", "6906ba77-7235-4855-866e-ad553ef1d14f", false, false, false, false, "Name", "OA_DebitorCreditor", "", "", false, "", 0, false, false, false, "-1"))
                return false;

            // Second pass over the same 'Supplier' field, with the last boolean set to true. If it
            // fails, the step stops after the first pass has already run.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Supplier", "SupplierID", "6906ba77-7235-4855-866e-ad553ef1d14f", false, false, false, false, "Name", "OA_DebitorCreditor", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // Each style call applies 'StyleOris' as a grid style to the named form. Any failure
            // ends the 9544 step, so the macros and tasks below are not reached.
            if (!Upgrade_Style("FormDebitorCreditorBalances", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Turnover grid style, applied after the balances form. A failure stops the step
            // before FormTaxDocumentDetails is styled.
            if (!Upgrade_Style("FormDebitorCreditorTurnover", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Last of the three grid-style calls. The macro section starts only after all three
            // succeed.
            if (!Upgrade_Style("FormTaxDocumentDetails", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // SalaryTaxAndPensionAcrcuedEntries also goes through Upgrade_Macro in 9471 with the
            // same empty arguments. A database upgraded across both versions processes it twice.
            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "", false))
                return false;

            // FormAcceptOperations_WaybillBulkDownload is also processed in 9471 with the same
            // arguments. This call repeats it for this version.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false))
                return false;

            // Each macro call passes empty second and third arguments and false. Any failing macro
            // stops the step, so the order of these calls decides which macros are processed
            // before a failure.
            if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "", "", false))
                return false;

            // The manufacturing execution macro sits between the acceptance downloads and the
            // retail macro. A failure here leaves every fixed-asset macro below unprocessed.
            if (!Upgrade_Macro("FormManufacturingExecutions_Execute", "", "", false))
                return false;

            // RetailSaleParameters_Eeasy is processed under the name exactly as written. It is a
            // different name from RetailSale_Easy in 9471.
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false))
                return false;

            // In 9471, FormFixedAssets_Income2 is passed 'FormBankTransfers_ToolBoxButton1' as its
            // second argument. Here that argument is empty.
            if (!Upgrade_Macro("FormFixedAssets_Income2", "", "", false))
                return false;

            // FormFixedAssets_SupplyOperation2 has the same difference:
            // 'FormBankTransfers_ToolBoxButton1' in 9471, empty here.
            if (!Upgrade_Macro("FormFixedAssets_SupplyOperation2", "", "", false))
                return false;

            // FormFixedAssets_WriteOff2 is repeated from 9471, this time with an empty second
            // argument.
            if (!Upgrade_Macro("FormFixedAssets_WriteOff2", "", "", false))
                return false;

            // This drill-down macro is repeated from 9471, where it was given
            // 'FormBankTransfers_ToolBoxButton1'.
            if (!Upgrade_Macro("FormFixedAssets2_DrillDownFixedAssetUpdate", "", "", false))
                return false;

            // FormFixedAssets_Integration2 is repeated from 9471 with an empty second argument.
            if (!Upgrade_Macro("FormFixedAssets_Integration2", "", "", false))
                return false;

            // ViewOA_FixedAssets2Update is repeated from 9471 with an empty second argument.
            if (!Upgrade_Macro("ViewOA_FixedAssets2Update", "", "", false))
                return false;

            // FormFixedAssets_Desintegration, without the trailing 2, does not occur in 9471. The
            // 2 variant follows a few calls below.
            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false))
                return false;

            // FormFixedAssets_SupplyOperation is repeated from 9471, where its second argument was
            // 'FormBankTransfers_ToolBoxButton1'.
            if (!Upgrade_Macro("FormFixedAssets_SupplyOperation", "", "", false))
                return false;

            // FormFixedAssets_Desintegration2 is repeated from 9471 with an empty second argument.
            if (!Upgrade_Macro("FormFixedAssets_Desintegration2", "", "", false))
                return false;

            // Last macro of this step. Only after it succeeds do the task entries below get
            // processed.
            if (!Upgrade_Macro("ViewOA_FixedAssets2_Import2", "", "", false))
                return false;

            #region TASKS 3.5.0
            // In 9471, each task call passes as its second GUID the GUID of the call just before
            // it. The calls here give new second GUIDs to entries handled there, and pass true as
            // the last flag instead of false.
            if (!Upgrade_Task("9642450b-a4e5-475a-8c17-731f235a84a8", "c5a28412-ff9c-49ec-8e19-4d9228923f0a", "", true))
                return false;

            // For c74c0b15 the second GUID changes from da7295ea (in 9471) to 534bcd9e. That is
            // the entry which, in 9471, follows de82dd79 among the personnel reports.
            if (!Upgrade_Task("c74c0b15-e22b-4464-b177-8c36cf588181", "534bcd9e-ec90-4073-af89-372519bab11d", "", true))
                return false;

            // For ea210955 the second GUID changes from c74c0b15 (in 9471) to da7295ea, the value
            // that c74c0b15 itself had in 9471.
            if (!Upgrade_Task("ea210955-25cb-442e-827e-00ab0c378b5a", "da7295ea-8373-4934-ab4c-f764625db95e", "", true))
                return false;

            // For d1f83e91 the second GUID changes from ee471d32 (in 9471) to ea210955. The call
            // just above handles ea210955 first.
            if (!Upgrade_Task("d1f83e91-3dde-4b75-b883-797ae8930111", "ea210955-25cb-442e-827e-00ab0c378b5a", "", true))
                return false;

            #endregion

            #endregion

            #endregion

            // This line is reached only if every view-field, style, macro and task call returned
            // true. The OA_ViewFields field call can never make the step fail.
            return true;
        }

        /// <summary>
        /// 7.0.0.9540  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9540()
        {
            #region АДМИНИСТРИРОВАНИЕ ПРИЛОЖЕНИЯ
            // Duplicate rows in OA_AccountsMatchingInBankStatement are removed before the 9471
            // step runs again. That step handles IndxOA_AccountsMatchingInBankStatement1 over that
            // table's matching columns.
            RemoveDublicateRowsINOA_AccountsMatchingInBankStatement();
            // Runs the entire 9471 step inside this one. Its return value is not read, so 9540
            // goes on to its own macros whether or not 9471 returned early.
            UpgradeTo_7_0_0_9471();

            //FormEmployeeAccrueds_ImportSalaryValue
            if (!Upgrade_Macro("FormEmployeeAccrueds_ImportSalaryValue", "", "", false))
                return false;

            // If this macro fails, 9540 returns false after
            // FormEmployeeAccrueds_ImportSalaryValue, the nested 9471 step and the duplicate
            // removal have already run. Nothing here reverts them.
            if (!Upgrade_Macro("ImportWSFromPCB", "", "", false))
                return false;
            #endregion

            // The result depends only on the two macro calls. Neither the duplicate removal nor
            // the nested 9471 step can turn it false.
            return true;
        }

        /// <summary>
        /// 7.0.0.9471  Обновление версии базы данных
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9471()
        {
            #region АДМИНИСТРИРОВАНИЕ ПРИЛОЖЕНИЯ

            #region Business objects

            //OA_OwnerBankAccounts
            if (!Upgrade_AddRemoveTableFields("OA_OwnerBankAccounts", "OA_CurrenciesID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // The currency reference is built on OA_CurrenciesID, so the field call comes first. A
            // failed field call is only cleared and the reference is still attempted. Only a
            // failing reference aborts 9471.
            if (!Upgrade_AddRemoveReference("OA_OwnerBankAccounts", "FK_OA_OwnerBankAccounts_OA_Currencies", "OA_CurrenciesID", "OA_Currencies", true))
                return false;

            //OA_EmployeePositionTitle
            if (!Upgrade_AddRemoveTableFields("OA_EmployeePositionTitle", "NominalWage", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            //OA_EmploymentHistory
            Upgrade_AddRemoveTables("OA_EmploymentHistory", true, false, true);
            // The result of the table call is not checked, so these field calls run even if it
            // failed. Each of them then clears its own error.
            if (!Upgrade_AddRemoveTableFields("OA_EmploymentHistory", "Comment", "nvarchar(255)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // EmploymentStartDate and EmploymentEndDate are both datetime columns. A failure on
            // one does not block the other.
            if (!Upgrade_AddRemoveTableFields("OA_EmploymentHistory", "EmploymentStartDate", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // Same handling as the start date: a failure is cleared and the next column is tried.
            if (!Upgrade_AddRemoveTableFields("OA_EmploymentHistory", "EmploymentEndDate", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // SequenceNumber is an int column. Like the others, a failure here is cleared.
            if (!Upgrade_AddRemoveTableFields("OA_EmploymentHistory", "SequenceNumber", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // OA_DebitorCreditorID is added before the reference below, which uses it as its
            // column.
            if (!Upgrade_AddRemoveTableFields("OA_EmploymentHistory", "OA_DebitorCreditorID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // FK_OA_EmploymentHistory_OA_DebitorCreditor points OA_DebitorCreditorID at
            // OA_DebitorCreditor. It is the only call for OA_EmploymentHistory whose failure stops
            // 9471.
            if (!Upgrade_AddRemoveReference("OA_EmploymentHistory", "FK_OA_EmploymentHistory_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true))
                return false;

            //OA_ManagerialEntries
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "FieldDouble", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();


            //OA_Items Code contains quantity
            if (!Upgrade_AddRemoveTableFields("OA_Items", "CodeContainsQuantity", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            #endregion

            #region Views
            // The views are refreshed after the table fields above, for example
            // ViewOA_OwnerBankAccounts after OA_CurrenciesID. A false result from any view ends
            // the step before styles, tables, macros and tasks.
            if (!AddUpdateView("ViewOA_OwnerBankAccounts", true))
                return false;
            // ViewOA_EmployeePositionTitle comes after NominalWage has been added to
            // OA_EmployeePositionTitle.
            if (!AddUpdateView("ViewOA_EmployeePositionTitle", true))
                return false;
            // ViewOA_EmployeePositions is refreshed in the same pass. It has no field change of
            // its own in this step.
            if (!AddUpdateView("ViewOA_EmployeePositions", true))
                return false;
            // ViewOA_EmploymentHistory follows the table call and its six column calls above.
            if (!AddUpdateView("ViewOA_EmploymentHistory", true))
                return false;
            #region Additional 3.9.14.71
            //ViewOA_TaskMenu GUID
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Parent GUID", "OA_TaskMenuID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "GUID", "OA_TaskMenu", "", "", false, "", 0, false, true, false, "-1"))
                return false;
            // This call and the one before it share the caption 'Parent GUID' and the source GUID
            // of OA_TaskMenu. They differ in the link field (OA_TaskMenuID, then ParentID) and in
            // the last boolean (false, then true).
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Parent GUID", "ParentID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "GUID", "OA_TaskMenu", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            #endregion
            #region Additional 7.0.0.9471
            //ViewOA_ReturnToSupplierOperationItems        
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Stock", "FieldDouble", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                return false;
            //ViewOA_TransferOperationItems
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "Stock", "FieldDouble", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                return false;
            //ViewOA_SupplyOperationItems        
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Stock", "FieldDouble", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                return false;
            //ViewOA_WriteOffOperationItems
            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationItems", "", "Stock", "FieldDouble", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "", "", "", "", false, "", 1, false, false, true, "-1"))
                return false;
            //ViewOA_Items Code contains quantity
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Code contains quantity", "CodeContainsQuantity", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            #endregion


            #endregion

            #region Styles
            // Style names can contain a slash, as in 'FormOwner/BankAccounts'. The whole string is
            // passed as one name.
            if (!Upgrade_Style("FormOwner/BankAccounts", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            // Same 'StyleOris' grid style. A failure stops the step before the position-title and
            // employment-history styles.
            if (!Upgrade_Style("FormEmployeeDepartmentUpdate/EmployeeDepartment", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            // FormEmployeePositionTitle has no slash part. Its style follows the view refresh for
            // its table above.
            if (!Upgrade_Style("FormEmployeePositionTitle", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            // The style for the employment-history grid comes after ViewOA_EmploymentHistory has
            // been refreshed.
            if (!Upgrade_Style("FormPersonUpdate/EmploymentHistory", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            #endregion

            #region Tables

            #region OA_CashflowCategoriesMatchingInBankStatement
            // The result of the table call is ignored, and each of the six field calls after it
            // clears its own failure. None of them can stop the step, so the index call is always
            // reached.
            Upgrade_AddRemoveTables("OA_CashflowCategoriesMatchingInBankStatement", true, false, true);
            // AccountInOA and AccountNameInOA are both nvarchar(50). Only AccountInOA appears in
            // the index below.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "AccountInOA", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // AccountNameInOA is the one column of this table that the index below leaves out.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "AccountNameInOA", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // IsDebitAmount and IsCreditAmount are separate bit columns, and both are in the
            // index.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "IsDebitAmount", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // IsCreditAmount follows IsDebitAmount in the index column list, in the same order as
            // here.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "IsCreditAmount", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // OperType is the fourth index column.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "OperType", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // CashflowCategory is the last index column.
            if (!Upgrade_AddRemoveTableFields("OA_CashflowCategoriesMatchingInBankStatement", "CashflowCategory", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // The index covers AccountInOA, IsDebitAmount, IsCreditAmount, OperType and
            // CashflowCategory, in that order, all added just above. Its result is not read.
            Upgrade_AddRemoveIndexes("OA_CashflowCategoriesMatchingInBankStatement", "IndxOA_CashflowCategoriesMatchingInBankStatement1", "AccountInOA, IsDebitAmount,IsCreditAmount,OperType,CashflowCategory", true, true);
            #endregion

            #region OA_AccountsMatchingInBankStatement
            // DebitorCreditorCode is added before the index calls below, which list it as a
            // column.
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "DebitorCreditorCode", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // Called with an empty column list and false, right before the call below, which
            // passes the full list and true under the same index name. The index is thus handled
            // twice, in that order. Neither result is read.
            Upgrade_AddRemoveIndexes("OA_AccountsMatchingInBankStatement", "IndxOA_AccountsMatchingInBankStatement1", "", true, false);
            // The column list now ends with DebitorCreditorCode, added just above. When this runs
            // from 9540, duplicate rows of this table have already been removed.
            Upgrade_AddRemoveIndexes("OA_AccountsMatchingInBankStatement", "IndxOA_AccountsMatchingInBankStatement1", "AccountInBank,CorrespondentAccount,AccountInOA,IsDebitAmount,IsCreditAmount,OperType,DebitorCreditorCode", true, true);
            #endregion
            #endregion

            #region Macros

            //ImportBankStatement
            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
                return false;

            //CashflowCatgoriesMatchingInBankStatement
            if (!Upgrade_Macro("CashflowCatgoriesMatchingInBankStatement", "AccountsMatchingInBankStatement", "", false))
                return false;

            //AccountsMatchingInBankStatement
            if (!Upgrade_Macro("AccountsMatchingInBankStatement", "", "", false))
                return false;

            //SalaryTaxAndPensionAcrcuedEntries
            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "", false))
                return false;

            //PensionDeclarationDetailed_Sakaso
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
                return false;

            //PensionDeclarationSimple_Sakaso
            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
                return false;

            //FormAcceptOperations_VATDownload
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false))
                return false;

            //FormAcceptOperations_VATBulkDownload
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false))
                return false;

            //FormSupplyOperations_DownloadOwnVAT
            if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT", "", "", false))
                return false;

            //FormSupplyOperations_VATBulkDownload
            if (!Upgrade_Macro("FormSupplyOperations_VATBulkDownload", "", "", false))
                return false;

            //RetailSale_Easy
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false))
                return false;

            //FormAcceptOperations_WaybillBulkDownload
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false))
                return false;

            //FormSupplyOperations_DownloadWaybill
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
                return false;


            #region OA_Items 2-й учет ОС
            // The OA_Items block adds a second set of fixed-asset columns, each named with a
            // trailing 2. Every failure is cleared, so a missing column never stops the view and
            // macros that follow.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "DepreciationAccrueMethod2", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // BalanceCost2 is numeric(38, 8), like most of the amounts in this block.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "BalanceCost2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // LiquidationValue2 uses the same handling: a failure is cleared and the next column
            // is tried.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "LiquidationValue2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // ServiceLife2 is stored as numeric(38, 8), not as an integer.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "ServiceLife2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The two production-quantity columns are added one after the other, and each clears
            // its own error.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "ProductionQuantityServiceLife2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // ProductionQuantityChargingPeriod2 follows the production service-life column.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "ProductionQuantityChargingPeriod2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // RemainedMonthsQuantityServiceLife2 is numeric(38, 8), like the other month counts.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "RemainedMonthsQuantityServiceLife2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // YearDepreciationCoefficient2 is a numeric(38, 8) coefficient.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "YearDepreciationCoefficient2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // ChargingMonthsQuantity2 is stored with eight decimal places like the amounts.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "ChargingMonthsQuantity2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // DepreciationCost2 comes before the accrued amount, in the same order as the calls
            // run.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "DepreciationCost2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // DepreciationAccrueAmount2 is the accrued depreciation amount column of the second
            // set.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "DepreciationAccrueAmount2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // BalanceCostRevaluationAmount2 is paired with the TotalWear columns that follow.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "BalanceCostRevaluationAmount2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // TotalWear2 comes before its revaluation amount.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "TotalWear2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // TotalWearRevaluationAmount2 is the last numeric column of the block.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "TotalWearRevaluationAmount2", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // OA_CostCentreID2 is an int, unlike the numeric(38, 8) amounts above. It is the last
            // OA_Items column before ViewOA_FixedAssets2 is refreshed.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_CostCentreID2", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            //Views
                if (!AddUpdateView("ViewOA_FixedAssets2", true))
                    return false;

                //FormFixedAssets_IncomeOperation2
                if (!Upgrade_Macro("FormFixedAssets_Income2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_AccrueOfDepreciation2
                if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_Capitalization2
                if (!Upgrade_Macro("FormFixedAssets_Capitalization2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_Revaluation2
                if (!Upgrade_Macro("FormFixedAssets_Revaluation2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_Desintegration2
                if (!Upgrade_Macro("FormFixedAssets_Desintegration2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_Integration2
                if (!Upgrade_Macro("FormFixedAssets_Integration2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_WriteOff2
                if (!Upgrade_Macro("FormFixedAssets_WriteOff2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_SupplyOperation2
                if (!Upgrade_Macro("FormFixedAssets_SupplyOperation2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_FormFixedAssets_AddNewStartBalances2
                if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_CheckBalances2
                if (!Upgrade_Macro("FormFixedAssets_CheckBalances2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets_BatchUpdate2
                if (!Upgrade_Macro("FormFixedAssets_BatchUpdate2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets2_DrillDownFixedAssetStatement
                if (!Upgrade_Macro("FormFixedAssets2_DrillDownFixedAssetStatement", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets2_DrillDownFixedAssetStatementDetailed
                if (!Upgrade_Macro("FormFixedAssets2_DrillDownFixedAssetStatementDetailed", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets2_DrillDownEntries
                if (!Upgrade_Macro("FormFixedAssets2_DrillDownEntries", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets2_DrillDownTurnover
                if (!Upgrade_Macro("FormFixedAssets2_DrillDownTurnover", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormFixedAssets2_DrillDownFixedAssetUpdate
                if (!Upgrade_Macro("FormFixedAssets2_DrillDownFixedAssetUpdate", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //ViewOA_FixedAssets2_Import2
                if (!Upgrade_Macro("ViewOA_FixedAssets2_Import2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //CalculateDepreciationAccruedAmount
                if (!Upgrade_Macro("CalculateDepreciationAccruedAmount", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //ShowFixedAssetsErrors2
                if (!Upgrade_Macro("ShowFixedAssetsErrors2", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //ViewOA_FixedAssets2Update
                if (!Upgrade_Macro("ViewOA_FixedAssets2Update", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormJournalOrder_DrillDownDualEntries
                if (!Upgrade_Macro("FormJournalOrder_DrillDownDualEntries", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                //FormJournalOrder_DrillDownEntries
                if (!Upgrade_Macro("FormJournalOrder_DrillDownEntries", "", "", false))
                    return false;

                //FormFixedAssets_SupplyOperation
                if (!Upgrade_Macro("FormFixedAssets_SupplyOperation", "FormBankTransfers_ToolBoxButton1", "", false))
                    return false;

                #endregion
            #endregion

            #region Tasks
                //СТАТИСТИКА
                if (!Upgrade_Task("ea1e0cd7-dc35-4b85-9520-7900cb69c06b", "80814BA8-1EF8-4908-A065-D190433C7B9C", "", true))
                    return false;

                    //Кадровые отчеты
                    if (!Upgrade_Task("9d57ddc8-209f-4c69-84f0-7d2674196e49", "", "ea1e0cd7-dc35-4b85-9520-7900cb69c06b", false))
                        return false;

                        //Кадровый состав
                        if (!Upgrade_Task("b2321c75-b98b-4a92-b803-bc7b7304e149", "9d57ddc8-209f-4c69-84f0-7d2674196e49", "", false))
                            return false;

                        //Перемещения
                        if (!Upgrade_Task("ab6532ee-9a59-4f86-b88a-84f038e68a97", "b2321c75-b98b-4a92-b803-bc7b7304e149", "", false))
                            return false;

                        //Отсутствия
                        if (!Upgrade_Task("9c38de89-97de-4549-9405-92107068d475", "ab6532ee-9a59-4f86-b88a-84f038e68a97", "", false))
                            return false;

                        //Трудозатраты
                        if (!Upgrade_Task("372be367-de27-4617-93ea-2d262f57810b", "9c38de89-97de-4549-9405-92107068d475", "", false))
                            return false;

                        //Приемы и увольнения
                        if (!Upgrade_Task("acda3c41-6bed-4845-9bc7-12ed97654ff8", "372be367-de27-4617-93ea-2d262f57810b", "", false))
                            return false;

                        //Проработанное время
                        if (!Upgrade_Task("de82dd79-20d6-4f3b-8bcd-0a994841740f", "acda3c41-6bed-4845-9bc7-12ed97654ff8", "", false))
                            return false;

                        //Движение сотрудников (1C)
                        if (!Upgrade_Task("534bcd9e-ec90-4073-af89-372519bab11d", "de82dd79-20d6-4f3b-8bcd-0a994841740f", "", false))
                            return false;

                        //Карточки сотрудников
                        if (!Upgrade_Task("0cc31317-bfc7-4c9b-97a0-27cdf543b2a9", "534bcd9e-ec90-4073-af89-372519bab11d", "", false))
                            return false;

                    //Финансовые отчеты
                    if (!Upgrade_Task("00ddfc5c-6417-4d55-b4c8-2816afd88b4e", "0cc31317-bfc7-4c9b-97a0-27cdf543b2a9", "", false))
                        return false;

                        //Оборотно-сальдовые ведомости по балансовому счету
                        if (!Upgrade_Task("fbdae760-8185-468e-8f24-6cb80cc1c0d6", "00ddfc5c-6417-4d55-b4c8-2816afd88b4e", "", false))
                            return false;
                        
                        //Оборотная ведомость по контрагентам
                        if (!Upgrade_Task("da7295ea-8373-4934-ab4c-f764625db95e", "fbdae760-8185-468e-8f24-6cb80cc1c0d6", "", false))
                            return false;
                        
                        //Диаграмма Ганта по предполагаемым выплатам
                        if (!Upgrade_Task("c74c0b15-e22b-4464-b177-8c36cf588181", "da7295ea-8373-4934-ab4c-f764625db95e", "", false))
                            return false;
                        
                        //Платежи по контрагентам
                        if (!Upgrade_Task("ea210955-25cb-442e-827e-00ab0c378b5a", "c74c0b15-e22b-4464-b177-8c36cf588181", "", false))
                            return false; 
                        //    Поступления
                        if (!Upgrade_Task("fb0b902a-ed74-4546-9e9f-377eb8d793b0", "ea210955-25cb-442e-827e-00ab0c378b5a", "", false))
                            return false;

                        //    Выплаты
                        if (!Upgrade_Task("ee471d32-ee7f-40b0-a11f-6595e35a7273", "fb0b902a-ed74-4546-9e9f-377eb8d793b0", "", false))
                            return false;

                        //Дебиторы и кредиторы
                        if (!Upgrade_Task("d1f83e91-3dde-4b75-b883-797ae8930111", "ee471d32-ee7f-40b0-a11f-6595e35a7273", "", false))
                            return false;

                        //Доходы и расходы
                        if (!Upgrade_Task("436d8a9d-0538-4a33-9eb5-0b02e18525fa", "2b2849ba-af57-45b0-a21c-0942a6dd07ae", "", false))
                            return false;

                        //Отчет о рентабельности плана-факта
                        if (!Upgrade_Task("b2a74665-4ff5-43b9-832e-fbec314f42ad", "5179192f-e861-4173-af20-9d749da130b2", "", false))
                            return false;


                        #region Styles

                        // The grid style for ViewOA_FixedAssets2 is applied after AddUpdateView
                        // has already processed that view earlier in this method.
                        if (!Upgrade_Style("ViewOA_FixedAssets2", "StyleOris", StyleTypeENUM.GridStyle))
                            return false;

                        //FormSupplyOperationUpdate/SupplyOperation
                        if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleOris", StyleTypeENUM.GridStyle))
                            return false;

                        //FormWriteOffOperationUpdate/WriteOffOperation
                        if (!Upgrade_Style("FormWriteOffOperationUpdate/WriteOffOperation", "StyleOris", StyleTypeENUM.GridStyle))
                            return false;

                        //FormReturnToSupplierOperationUpdate/ReturnToSupplierItems
                        if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", StyleTypeENUM.GridStyle))
                            return false;

                        //FormTransferOperationUpdate/TransferOperation
                        if (!Upgrade_Style("FormTransferOperationUpdate/TransferOperation", "StyleOris", StyleTypeENUM.GridStyle))
                            return false;   
                        #endregion



            //ImportBankStatement
            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
                return false;


            //ShowClosableBalances
            if (!Upgrade_Macro("ShowClosableBalances", "", "", false))
                return false;
            #endregion

            #endregion

            // Reached only if every reference, view, view field, style, macro and task call
            // returned true. ImportBankStatement goes through Upgrade_Macro twice in one run, at
            // the start of the macro section and again before ShowClosableBalances.
            return true;
        }
    }
}
