/*
 * Three database upgrade steps of DatabaseUpgrader, one each for 7.0.0.6603, 7.0.0.6272 and
 * 7.0.0.6058, plus a helper that the 6272 step calls for many item views. Each step works through
 * sections in turn: table columns, indexes and references, then view field registrations, macro
 * commands, grid styles and task entries, with a few direct SQL updates in between. All work goes
 * through the shared ActiveDatabase and its connections and transactions. A step returns false at
 * the first fatal call, so later sections don't run, while most table-field failures are only
 * cleared from ActiveDatabase and the step carries on. Where a call names something registered
 * earlier in the same step, that order must be kept.
 */
namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// დამატებების შესრულება ვერსია 7.0.0.6603
        /// </summary>
        private bool UpgradeTo_7_0_0_6603()
        {
            #region Tables
            // A false result from a table-field change is tolerated: ActiveDatabase.ErrorClear
            // resets the recorded error and the step goes on. The reference, view, macro, style
            // and task calls below instead return false at their first failure and skip everything
            // after them.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "ExciseRate", "numeric(38, 8)", "true", "", true)) ActiveDatabase.ErrorClear();
            // This integer column is the one the reference on the next call ties to OA_StockUnits,
            // so it is requested first.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_StockUnitsID_ExciseUnit", "int", "true", "", true)) ActiveDatabase.ErrorClear();

            // Unlike the two column additions, a failed reference is fatal. It returns false, and
            // no view, macro, style or task of this step is processed.
            if (!Upgrade_AddRemoveReference("OA_Items", "FK_OA_Items_OA_StockUnits_ExciseUnit", "OA_StockUnitsID_ExciseUnit", "OA_StockUnits")) return false;

            // The index on OA_Views.ViewName is treated like the field additions: a failure is
            // cleared, not returned. By contrast, the ClockNumber index in the 6058 step aborts on
            // failure.
            if (!Upgrade_AddRemoveIndexes("OA_Views", "IndxOA_Views1", "ViewName", true, true)) ActiveDatabase.ErrorClear();
            #endregion

            #region Views
            // Registers the ExciseRate column in ViewOA_Items under the caption given in the third
            // argument. The fifth argument is a fixed identifier literal, and every registration
            // in these steps passes a different one.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Excise rate", "ExciseRate", "7a1a1e3a-67a5-47a2-9ca6-dd0cfe4e5016", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // The column OA_StockUnitsID_ExciseUnit gets two entries. This one takes the column as
            // is. The next one passes Unit and OA_StockUnits, the same table the reference at the
            // top of this step points to.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_StockUnitsID_ExciseUnit", "OA_StockUnitsID_ExciseUnit", "fd7f4a95-ec2a-4a30-973f-743ab56a7e83", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Excise unit", "OA_StockUnitsID_ExciseUnit", "07a0d7cb-0e40-43a0-be03-397aa5e81b88", false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "", 0, false, false, true, "-1")) return false;

            // OA_PayedExciseAccountID is registered in the same pattern: first the plain column,
            // then a second entry passing Account and OA_Accounts.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "OA_PayedExciseAccountID", "OA_PayedExciseAccountID", "dc7fe30b-9343-49a7-93f2-3ebbabb046be", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Payed excise account", "OA_PayedExciseAccountID", "4172d84c-3dda-4f65-a359-9697c165024d", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) return false;
            #endregion

            #region MacroCommands
            // Each macro is passed by name, and the step stops at the first one that returns
            // false. Two of these calls also pass a second name, POS_DATA_IMPORT with
            // ExpenseIncomeFromExcel and SalaryPaymentInformation_Sakaso with
            // SalaryPaymentInformation.
            if (!Upgrade_Macro("ImportDebitorCreditorStartBalances", "", "", false)) return false;
            if (!Upgrade_Macro("ImportItemsStartBalances", "", "", false)) return false;
            if (!Upgrade_Macro("ImportAssetsStartBalances", "", "", false)) return false;
            if (!Upgrade_Macro("FormFixedAssets_Integration", "", "", false)) return false;
            if (!Upgrade_Macro("POS_DATA_IMPORT", "ExpenseIncomeFromExcel", "", false)) return false;
            if (!Upgrade_Macro("FormCashOutlayOrders_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormCashIncomeOrders_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "SalaryPaymentInformation", "", false)) return false;
            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            #endregion

            #region Tasks
            // Task entries are keyed by identifier strings. The next two calls pass 58a25930… as
            // their second argument, the identifier registered on this line, so this call stays
            // ahead of them.
            if (!Upgrade_Task("58a25930-f39a-4a49-a4d4-f24a4139b092", "1000c263-7340-46a5-938b-716942619337", "", false)) return false;
            if (!Upgrade_Task("65404696-843b-4c92-853a-911179ff4f6d", "58a25930-f39a-4a49-a4d4-f24a4139b092", "", false)) return false;
            if (!Upgrade_Task("f78b9a4c-5f53-4de9-a3a6-0b61f929853e", "58a25930-f39a-4a49-a4d4-f24a4139b092", "", false)) return false;
            if (!Upgrade_Task("3b1a5fe4-dafb-4911-850a-621ec9ae45cd", "7662b816-6893-467d-97d4-792c91abae15", "", false)) return false;
            #endregion

            // Rewrites OA_CostUnit.Name from the literal in the WHERE clause to the one in SET.
            // Rows already holding the new value don't match, so a repeated run changes nothing.
            // RunSQLCommand receives both the Ce and the regular connection and transaction from
            // ActiveDatabase, and nothing here checks its outcome, so a failure does not stop the
            // step.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_CostUnit] SET [Name]=N'საერთო ღირებულების ერთეული' WHERE [Name]=N'საერთო ღირებულების ერთული'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Seeds the Payed excise account key under Accept operations with a value picked by
            // ActiveDatabase.DatabaseType: '1-13-2500' when it equals the string "2", and '3360'
            // for any other value, null included. The value carries its own single quotes.
            if (ActiveDatabase.DatabaseType == "2") AddOA_SystemOptionsKeyName("Accept operations", "Payed excise account", "'1-13-2500'");
            else AddOA_SystemOptionsKeyName("Accept operations", "Payed excise account", "'3360'");

            // Sets the caption Unit excise on every ExciseRate field of the listed item views, but
            // only where Caption is NULL or empty, so captions already set are kept. For example,
            // a ViewOA_SupplyOperationItems row with Description ExciseRate and Caption '' gets
            // the new caption, while one with Caption 'Excise' is left alone. Views outside the IN
            // list are not touched.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Caption]=N'Unit excise' WHERE ([Caption] IS NULL OR [Caption]='') AND [Description]=N'ExciseRate' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] IN ('ViewOA_AcceptOperationItems','ViewOA_AcceptOperationItemsAnalyse','ViewOA_ManagerialEntries','ViewOA_ManagerialEntriesInconsistency','ViewOA_OrdersFromByuersItems','ViewOA_OrdersFromByuersItemsAnalise','ViewOA_OrdersOfTransfersItems','ViewOA_OrdersOfTransfersItemsAnalise','ViewOA_OrdersToSupplyersItems','ViewOA_OrdersToSupplyersItemsAnalise','ViewOA_ProformaInvoicesItems','ViewOA_ProformaInvoicesItemsAnalyse','ViewOA_ReturnFromCustomerOperationItems','ViewOA_ReturnFromCustomerOperationItemsAnalyse','ViewOA_ReturnToSupplierOperationItems','ViewOA_ReturnToSupplierOperationsAnalyse','ViewOA_SupplyOperationItems','ViewOA_SupplyOperationItemsAnalyse'))", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            #region Styles
            // StyleOris grid styles are processed for the item list and for the accept, supply and
            // return item grids. Several of these keys are passed again in the 6272 step.
            if (!Upgrade_Style("ViewOA_Items", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAcceptOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAcceptOperationUpdate/AcceptOperationItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnFromCustomerOperationUpdate/ReturnFromCustomer", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            #endregion



            // Reached only when every fatal call above succeeded. Table-field and index failures
            // that were cleared along the way don't change this result.
            return true;
        }

        /// <summary>
        /// დამატებების შესრულება ვერსია 7.0.0.6272
        /// </summary>
        private bool UpgradeTo_7_0_0_6272()
        {
            #region Tables
            // Two columns for the double register unit: a bit flag on OA_Items and a decimal
            // quantity on OA_ManagerialEntries. Failures are cleared, as in the other steps.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "HasDoubleRegisterUnit", "bit", "true", "", true)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "QuantityInRegisterUnit", "numeric(38, 8)", "true", "", true)) ActiveDatabase.ErrorClear();
            #endregion

            #region Views
            #region ViewOA_SalaryAccrueds
            // Called with OA_DebitorCreditorID and 1 before the three fields below, which all pass
            // OA_DebitorCreditorID as their sixteenth argument. Nothing here checks its outcome,
            // so it cannot stop the step.
            CorrectViewFieldsSequenceNumberInDBWitoutViewDescription("ViewOA_SalaryAccrueds", "OA_DebitorCreditorID", 1);
            // Department, position title and cost centre each take Name from their own table and
            // are linked through the column given in the fourth argument.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "Department", "OA_EmployeeDepartmentID", "b8a4e8e9-8702-4ab4-a7c9-9b8d716d4325", false, false, false, false, "Name", "OA_EmployeeDepartment", "", "", false, "OA_DebitorCreditorID", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "Position title", "OA_EmployeePositionTitleID", "ec30d510-2c24-43a3-83e0-0b087ea953f2", false, false, false, false, "Name", "OA_EmployeePositionTitle", "", "", false, "OA_DebitorCreditorID", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "Cost centre", "OA_CostCentreID", "8bb5e72c-b36b-4c16-b812-4379bf226ac4", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "OA_DebitorCreditorID", 0, false, true, true, "-1")) return false;
            #endregion

            // Exposes the HasDoubleRegisterUnit flag, added at the top of this step, directly in
            // ViewOA_Items.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Has a double registration unit", "HasDoubleRegisterUnit", "4662d64a-ac5e-42d5-9629-dcb392c9ca20", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            #region both registers and operations
            // The first call creates the entry OA_StockUnitsIDRegisterUnit, reading
            // OA_StockUnitsID from OA_Items through OA_ItemsID. The second call names that entry
            // as its sixteenth argument to read Unit from OA_StockUnits, so the first must stay
            // ahead of the second.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_StockUnitsIDRegisterUnit", "OA_ItemsID", "9b84e601-7466-4961-9d87-c4151f557e8f", false, false, false, false, "OA_StockUnitsID", "OA_Items", "", "", false, "OA_ItemsID", 1, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Register unit", "OA_StockUnitsID", "f547b61f-a20b-4469-830b-0dffb5e51f0b", false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "OA_StockUnitsIDRegisterUnit", 1, false, true, true, "-1")) return false;
            // Reads HasDoubleRegisterUnit from OA_Items through OA_ItemsID, with ItemsID as the
            // column argument where the entry above passes OA_ItemsID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Has a double registration unit", "ItemsID", "8bad1776-0b65-4071-b37c-91510a2a7f4c", false, false, false, false, "HasDoubleRegisterUnit", "OA_Items", "", "", false, "OA_ItemsID", 1, false, true, true, "-1")) return false;

            // Same ordered pair for ViewOA_Entries, passing 0 where the ViewOA_TransactionEntries
            // calls pass 1.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_StockUnitsIDRegisterUnit", "OA_ItemsID", "c6839b30-95cd-48a2-bbbb-0c925428afa4", false, false, false, false, "OA_StockUnitsID", "OA_Items", "", "", false, "OA_ItemsID", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Register unit", "OA_StockUnitsID", "b979ff02-b9a2-48e7-8555-1b97e06f9949", false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "OA_StockUnitsIDRegisterUnit", 0, false, true, true, "-1")) return false;
            #endregion

            #region registers
            // AddRegisterUnitInView adds four fields whose identifiers get this suffix appended,
            // here M. A failure inside it ends this step with false.
            if (!AddRegisterUnitInView("ViewOA_ManagerialEntries", "M")) return false;
            #endregion

            #region operations items
            // Each items view and its analysis view use a suffix pair such as A and AA, or S and
            // SA. Every suffix in this list is distinct, so the appended identifiers are distinct
            // too.
            if (!AddRegisterUnitInView("ViewOA_AcceptOperationItems", "A")) return false;
            if (!AddRegisterUnitInView("ViewOA_AcceptOperationItemsAnalyse", "AA")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersFromByuersItems", "OB")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersFromByuersItemsAnalise", "OBA")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersOfTransfersItems", "OT")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersOfTransfersItemsAnalise", "OTA")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersToSupplyersItems", "OS")) return false;
            if (!AddRegisterUnitInView("ViewOA_OrdersToSupplyersItemsAnalise", "OSA")) return false;
            if (!AddRegisterUnitInView("ViewOA_ProformaInvoicesItems", "P")) return false;
            if (!AddRegisterUnitInView("ViewOA_ProformaInvoicesItemsAnalyse", "PA")) return false;
            if (!AddRegisterUnitInView("ViewOA_ReturnFromCustomerOperationItems", "RC")) return false;
            if (!AddRegisterUnitInView("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "RCA")) return false;
            if (!AddRegisterUnitInView("ViewOA_ReturnToSupplierOperationItems", "RS")) return false;
            if (!AddRegisterUnitInView("ViewOA_ReturnToSupplierOperationsAnalyse", "RSA")) return false;
            if (!AddRegisterUnitInView("ViewOA_SupplyOperationItems", "S")) return false;
            if (!AddRegisterUnitInView("ViewOA_SupplyOperationItemsAnalyse", "SA")) return false;
            if (!AddRegisterUnitInView("ViewOA_TransferOperationItems", "T")) return false;
            if (!AddRegisterUnitInView("ViewOA_TransferOperationItemsAnalise", "TA")) return false;
            if (!AddRegisterUnitInView("ViewOA_WriteOffOperationItems", "W")) return false;
            if (!AddRegisterUnitInView("ViewOA_WriteOffOperationsAnalyse", "WA")) return false;
            #endregion
            #endregion

            #region MacroCommands
            // ImportBankStatement and the three macros from FormItems_ToolBoxButtonBulkUpdate
            // onward are also passed in another step, so they are processed again there.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FormTransferOperationsByPrimeCost_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormWriteOffOperationsByPrimeCost_PrintOrder", "", "", false)) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_CreateAcceptOperations", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateSupplyOperations", "", "", false)) return false;
            #endregion

            #region styles
            // StyleOris grid styles for period, permission, proforma and operation item forms. The
            // first false result ends the step before the renames and tasks below.
            if (!Upgrade_Style("FormOperPeriod", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormPermissions", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormPermissions/TasksList", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProformaInvoicesUpdate/ProformaInvoices", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAcceptOperationUpdate/AcceptOperationItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormTransferOperationUpdate/TransferOperation", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormWriteOffOperationUpdate/WriteOffOperation", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnFromCustomerOperationUpdate/ReturnFromCustomer", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            // These three updates rename style keys. The 6058 step registers styles under
            // FormOrdersOfTransfersOperations and
            // FormOrdersOfTransfersOperationUpdate/OrdersOfTransfersItems, and the first two
            // updates move rows with those keys to the new names. Rows that are already renamed no
            // longer match, so repeated runs change nothing. Their outcome is not checked.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormOrdersOfTransfers' WHERE [TableName]=N'FormOrdersOfTransfersOperations'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormOrdersOfTransfersUpdate/OrdersOfTransfersItems' WHERE [TableName]=N'FormOrdersOfTransfersOperationUpdate/OrdersOfTransfersItems'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormOrdersOfTransfersUpdate/OrdersOfTransfersOperation' WHERE [TableName]=N'FormOrdersOfTransfersOperationUpdate/OrdersOfTransfersOperation'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            #endregion

            #region Tasks
            // Two task entries, each passing a second identifier that no other call in these steps
            // registers.
            if (!Upgrade_Task("0e1cc4f7-6825-4913-aef4-5d600cac9ba0", "28193423-5bb6-47f9-bded-d852b807f895", "", false)) return false;
            if (!Upgrade_Task("cd76c52e-2bb5-418f-bd00-609813f0e715", "a01e15e1-f994-4281-b0ef-53e54edb30cd", "", false)) return false;
            #endregion

            // Success means every fatal call passed. The SQL updates and cleared field errors
            // don't affect this result.
            return true;
        }

        /// <summary>
        /// Registers four fields in ViewName: QuantityInRegisterUnit, the HasDoubleRegisterUnit
        /// flag and OA_StockUnitsID read from OA_Items through OA_ItemsID, and Unit from
        /// OA_StockUnits. Each identifier is a fixed literal with sufix appended, so sufix RC gives
        /// 848084C7-D767-4089-BA82-A492E1B8822ARC. Returns false at the first failed call, leaving
        /// the remaining fields unregistered.
        /// </summary>
        private bool AddRegisterUnitInView(string ViewName, string sufix)
        {
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Quantity in register unit", "QuantityInRegisterUnit", "848084C7-D767-4089-BA82-A492E1B8822A" + sufix, false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Has a double registration unit", "OA_ItemsID", "1ED19E30-BAD9-4B46-84F4-8C9A35DD707F" + sufix, false, false, false, false, "HasDoubleRegisterUnit", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) return false;
            // Creates the entry OA_StockUnitsIDRegisterUnit, which the next call names as its
            // sixteenth argument, so this order must be kept.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_StockUnitsIDRegisterUnit", "OA_ItemsID", "12F19910-0D27-4EE2-BA99-778F82BF39AF" + sufix, false, false, false, false, "OA_StockUnitsID", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) return false;
            // Reads Unit from OA_StockUnits through the entry added just above.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Register unit", "OA_StockUnitsID", "F102CCA0-C8B9-4063-A68F-4DE45ED659CA" + sufix, false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "OA_StockUnitsIDRegisterUnit", 1, false, true, true, "-1")) return false;

            return true;
        }

        /// <summary>
        /// დამატებების შესრულება ვერსია 7.0.0.6058
        /// </summary>
        private bool UpgradeTo_7_0_0_6058()
        {
            #region Tables
            // Unlike the ViewName index in the 6603 step, a failure on this ClockNumber index is
            // fatal and returns false before any column is added.
            if (!Upgrade_AddRemoveIndexes("OA_DebitorCreditor", "IndxOA_DebitorCreditor2", "ClockNumber", false, true)) return false;

            // The UPDATE that follows runs even if this column request failed and its error was
            // cleared.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccounts", "IsDefault", "bit", "true", "", true)) ActiveDatabase.ErrorClear();
            // Sets IsDefault=1 only on salary accounts whose Name exactly matches one of the six
            // literals. Any other account is not matched and keeps its value.
            MyORIS_Tools.RunSQLCommand("UPDATE OA_SalaryAccounts SET IsDefault=1 WHERE Name IN (N'Accrued',N'Expence',N'Income tax',N'Accrued for a pension fund',N'Employer Pension Fund Expenditures',N'Insurance')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Adds a decimal column named J to OA_SalaryAccrueds. As with the other fields,
            // failure is cleared and not fatal.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "J", "numeric(38, 8)", "true", "", true)) ActiveDatabase.ErrorClear();
            #endregion

            #region Views
            // Shows the IsDefault column, added at the top of this step, in ViewOA_SalaryAccounts.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccounts", "", "Is default", "IsDefault", "bd6c4bf3-b371-4eb8-8f50-bf5120813775", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) return false;
            // Linked operations is computed rather than stored. The derived table OA_Links counts
            // OA_TransactionLinks rows per OA_TransactionsID, skipping NULL ids, and the last
            // string argument ties it to OA_Transactions. A transaction with three link rows shows
            // 3, while one with none has no OA_Links row. The two order views below repeat the
            // same expression with their own identifiers.
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuers", "", "Linked operations", "[OA_Links].[Linked operations]", "c1d74dbe-b303-4899-9e1b-9d7344191cf9", false, false, true, false, "", "(SELECT [OA_TransactionsID],COUNT(*) AS [Linked operations] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IS NOT NULL GROUP BY [OA_TransactionsID]) AS [OA_Links]", "", "[OA_Links].[OA_TransactionsID]=[OA_Transactions].[OA_TransactionsID]", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfers", "", "Linked operations", "[OA_Links].[Linked operations]", "17d05d7c-056c-490d-9a01-77f030dcc07e", false, false, true, false, "", "(SELECT [OA_TransactionsID],COUNT(*) AS [Linked operations] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IS NOT NULL GROUP BY [OA_TransactionsID]) AS [OA_Links]", "", "[OA_Links].[OA_TransactionsID]=[OA_Transactions].[OA_TransactionsID]", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersToSupplyers", "", "Linked operations", "[OA_Links].[Linked operations]", "d5e9b899-f674-4f58-b05a-a1b3abe028fa", false, false, true, false, "", "(SELECT [OA_TransactionsID],COUNT(*) AS [Linked operations] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IS NOT NULL GROUP BY [OA_TransactionsID]) AS [OA_Links]", "", "[OA_Links].[OA_TransactionsID]=[OA_Transactions].[OA_TransactionsID]", false, "", 0, false, true, true, "-1")) return false;

            // This call's result is discarded, so whatever it returns never stops the step. It
            // passes the caption OA_Accounts OA_ItemsID with an empty column and identifier. The
            // next call then registers Register parent account on OA_AccountsID.
            Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "OA_Accounts OA_ItemsID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1");
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Register parent account", "OA_AccountsID", "827f7273-285b-4ae1-ab88-9c67e4ab8dc4", false, false, false, false, "Account", "OA_Accounts", "", "", false, "OA_AccountsID", 0, false, false, true, "-1")) return false;

            // In each of the four order item views, the plain OA_AccountsID entry comes first and
            // Register parent account, reading Account from OA_Accounts, follows. The two items
            // views pass 22 in the seventeenth argument, where the analysis views pass 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuersItems", "", "OA_AccountsID", "OA_AccountsID", "f6e78402-5a77-4063-8562-0ff0ed3e26a0", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuersItems", "", "Register parent account", "OA_AccountsID", "8df80a5c-2c10-475b-8f2d-b577387765b8", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuersItemsAnalise", "", "OA_AccountsID", "OA_AccountsID", "fbebc05f-d79e-4145-951d-1039814b8cfb", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuersItemsAnalise", "", "Register parent account", "OA_AccountsID", "0b7de7d4-093d-4bd0-a8c8-a8e35b09c99f", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfersItems", "", "OA_AccountsID", "OA_AccountsID", "61e5b8e2-9031-49dd-a4eb-f67d440d5f49", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfersItems", "", "Register parent account", "OA_AccountsID", "b9865613-e275-4ec0-a794-ae25c10f62f1", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 22, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfersItemsAnalise", "", "OA_AccountsID", "OA_AccountsID", "3f4a7987-36d3-496d-846e-47d37a2e717c", false, false, false, false, "", "OA_Accounts", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfersItemsAnalise", "", "Register parent account", "OA_AccountsID", "6304d835-6536-4037-b033-056f0d3e5388", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;
            #endregion

            #region MacroCommands
            // Macros for waybill download, bank statement import, order conversions and a supply
            // form. The step stops at the first one that returns false.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) return false;
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_CreateAcceptOperations", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateSupplyOperations", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateTransferOperation", "", "", false)) return false;
            if (!Upgrade_Macro("FormOrdersOfTransfers_CreateTransferOperation", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_Forma4", "", "", false)) return false;
            #endregion

            #region Styles
            // StyleOris grid styles for item balances and turnover and for salary forms.
            if (!Upgrade_Style("FormItemsBalances", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormItemsTurnover", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResults", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            // Two of these keys, FormOrdersOfTransfersOperations and
            // FormOrdersOfTransfersOperationUpdate/OrdersOfTransfersItems, are the ones the 6272
            // step later renames in OA_Styles.
            if (!Upgrade_Style("FormOrdersToSupplyers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOrdersOfTransfersOperations", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOrdersFromByuers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOrdersToSupplyersUpdate/OrdersToSupplyersItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOrdersOfTransfersOperationUpdate/OrdersOfTransfersItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormOrdersFromByuerUpdate/OrdersFromByuersItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            #endregion

            #region Tasks
            // From the third call on, each task passes an identifier registered by an earlier
            // call, in the second or third argument. For example, BCF7EFDB… names 7b2ba5e7… from
            // the call just before it, so the calls keep this order.
            if (!Upgrade_Task("6f9ee47a-505e-4445-af65-1e6fd9c7c946", "af4463b9-21c2-4044-a72e-2f6127e1b2e2", "", false)) return false;
            if (!Upgrade_Task("7b2ba5e7-a599-41a6-b89b-c31b5aca3844", "22113f15-5366-4abf-968a-27240d18b7e4", "", false)) return false;
            if (!Upgrade_Task("BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9", "", "7b2ba5e7-a599-41a6-b89b-c31b5aca3844", false)) return false;
            if (!Upgrade_Task("C996BECD-7441-4D07-988D-4A1C2190383D", "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9", "", false)) return false;
            if (!Upgrade_Task("7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3", "C996BECD-7441-4D07-988D-4A1C2190383D", "", false)) return false;
            if (!Upgrade_Task("b2b3c329-6740-429a-9b91-fed012477834", "", "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9", false)) return false;
            if (!Upgrade_Task("c6afe483-159b-4431-8b71-8da11722ed0e", "", "C996BECD-7441-4D07-988D-4A1C2190383D", false)) return false;
            if (!Upgrade_Task("d65eb3f2-4660-4276-a898-b3e3f37ad96b", "", "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3", false)) return false;
            if (!Upgrade_Task("ce6de288-80b8-4bbb-91a9-85ab59325820", "d65eb3f2-4660-4276-a898-b3e3f37ad96b", "", false)) return false;
            #endregion

            // Reached only after every fatal call, from the index through the last task,
            // succeeded.
            return true;
        }
    }
}
