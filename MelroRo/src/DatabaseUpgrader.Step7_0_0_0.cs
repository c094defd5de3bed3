using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using OA_InterfaceTools;
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only after the last checked call has passed. No step here is undone by this
        /// method when a later one fails, so any rollback has to come from the caller. Running the
        /// method again repeats the calls that already succeeded.
        /// </summary>
        private bool UpgradeTo_7_0_0_0()
        {
            // Starts the same way as the 6.0.0.7761 step: the progress call with -1 comes first,
            // then the status label naming the target version, and only then any database work.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.0");

            // The result of this call is not checked, so it can never stop the upgrade. It runs
            // before the address columns are added and before the address view fields below are
            // handled.
            RemoveSupplyOperationReceiverID();

            // The four new OA_Transactions columns must exist before the later view fields and
            // views that name SupplierAddressID, ReceiverAddressID and the income account IDs are
            // rebuilt.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "SupplierAddressID", "int", "True", "", true, false)) return false;

            // All five OA_Transactions columns here are int, with "True" and an empty default, and
            // only the name changes. SupplierAddressID and ReceiverAddressID are the names passed
            // as the fourth argument to the RemoveAddressID calls below.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReceiverAddressID", "int", "True", "", true, false)) return false;

            // The three income account ID columns match by wording the AddOA_SystemOptionsKeyName
            // keys near the end (zero VAT, untaxed, free supply). Those keys get default account
            // codes, but this method writes no values into the columns themselves.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeAccountForZeroVATID", "int", "True", "", true, false)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeAccountForUntaxedID", "int", "True", "", true, false)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_IncomeAccountForFreeSupplyID", "int", "True", "", true, false)) return false;

            // FreeSupply is added here because the "Free supply" and "Free accept" view fields
            // near the end bind to it.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "FreeSupply", "Bit", "True", "", true, false)) return false;

            // Настройка - меню-задачи
            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "Macro", "int", "True", "", false, true)) return false;

            // Для увеличения точности эквивалента
            if (!Upgrade_AddRemoveTableFields("OA_FIFOLIFO", "Equivalent", "numeric(38, 8)", "True", "", true, false)) return false;

            // Для увеличения точности эквивалента2
            if (!Upgrade_AddRemoveTableFields("OA_FIFOLIFO", "Equivalent2", "numeric(38, 8)", "True", "", true, false)) return false;

            // Стиль в меню-задачи
            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "OA_StylesID", "int", "True", "", true, false)) return false;

            // Добавил RS tax document ID в OA_Transactions - ის
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "RS_TaxDocument_ID", "int", "True", "", true, false)) return false;

            // Добавил RS tax document number в OA_Transactions - ის
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "RS_TaxDocument_Number", "nvarchar(50)", "True", "", true, false)) return false;

            // АГ в ხელფასის შედეგი
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AG", "numeric(38, 8)", "true", "", true, false)) return false;

            // The trailing GUIDs are passed in pairs. The first GUID of each pair is shared by
            // both calls for the same view, and also appears later as a task ID (for example
            // 51FB3A8D for supply operations). Keep both GUIDs exactly as written.
            if (!RemoveAddressID("ViewOA_AcceptOperations", "SupplierAddressID", "AcceptOperationsSupplierAddressID", "SupplierAddressID", "DBE6D069-453E-4DB5-A010-D528DD66227D", "c496c6df-08e6-4823-a323-a962878291d4")) return false;

            // Second call for ViewOA_AcceptOperations. The second argument is the plural
            // ReceiverAddressesID and the fourth is the singular ReceiverAddressID. Both spellings
            // are passed as written, and the supply and return-to-supplier views show the same
            // split.
            if (!RemoveAddressID("ViewOA_AcceptOperations", "ReceiverAddressesID", "AcceptOperationsReceiverAddressesID", "ReceiverAddressID", "DBE6D069-453E-4DB5-A010-D528DD66227D", "54f5c045-69e6-434a-b5bf-f60203edae70")) return false;

            // The last GUID is not unique per call. 3c305f30 is passed again for the
            // return-from-customer receiver field, and a31469a8, on the next call, is passed again
            // for its supplier field. Only the first GUID and the names tell these views apart.
            if (!RemoveAddressID("ViewOA_SupplyOperations", "ReceiverAddressesID", "SupplyOperationReceiverAddressesID", "ReceiverAddressID", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", "3c305f30-d7cd-46ce-b108-fe510591aaf5")) return false;

            if (!RemoveAddressID("ViewOA_SupplyOperations", "SupplierAddressID", "SupplyOperationSupplierAddressID", "SupplierAddressID", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", "a31469a8-a50e-47ea-b2f2-f0ab377490f3")) return false;

            // Both return-to-supplier calls share BC1B5A6E as their first GUID. Their last GUIDs,
            // 7666cd40 and 81ec3a35, appear in no other call in this method.
            if (!RemoveAddressID("ViewOA_ReturnToSupplierOperations", "SupplierAddressID", "ReturnToSupplierOperationsSupplierAddressID", "SupplierAddressID", "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8", "7666cd40-83d5-4dda-a0e2-3e3661f97d0e")) return false;

            if (!RemoveAddressID("ViewOA_ReturnToSupplierOperations", "ReceiverAddressesID", "ReturnToSupplierOperationsReceiverAddressesID", "ReceiverAddressID", "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8", "81ec3a35-9893-4a97-b176-81c4a4475552")) return false;

            // Only this view passes the singular ReceiverAddressID as its second argument, while
            // the other three pass ReceiverAddressesID. The third argument joins an operation name
            // to the second argument, for example AcceptOperations plus SupplierAddressID. For the
            // supply view the prefix is the singular SupplyOperation.
            if (!RemoveAddressID("ViewOA_ReturnFromCustomerOperations", "ReceiverAddressID", "ReturnFromCustomerOperationsReceiverAddressID", "ReceiverAddressID", "D535E216-9A2E-4049-AF77-70B03859F948", "3c305f30-d7cd-46ce-b108-fe510591aaf5")) return false;

            if (!RemoveAddressID("ViewOA_ReturnFromCustomerOperations", "SupplierAddressID", "ReturnFromCustomerOperationsSupplierAddressID", "SupplierAddressID", "D535E216-9A2E-4049-AF77-70B03859F948", "a31469a8-a50e-47ea-b2f2-f0ab377490f3")) return false;

            // Every Upgrade_Macro call in this block passes the same trailing arguments ("", "",
            // false), and only the macro name varies. Each name is passed exactly as written,
            // including spellings such as UploadWeybill.
            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) return false;

            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false)) return false;

            if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false)) return false;

            if (!Upgrade_Macro("RevaluateEquivalentBalancesByEquivalent2", "", "", false)) return false;

            // These DrillDownButton macros share their prefix with the Analyse views that are
            // refreshed and styled below. For example, ViewOA_TransferOperationItemsAnalise keeps
            // the same spelling in the macro, the view refresh and the style, so keep such names
            // aligned as written.
            if (!Upgrade_Macro("ViewOA_AcceptOperationItemsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_TransferOperationItemsAnalise_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_SupplyOperationItemsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_SupplyOperationItemsAnalyse_DrillDownButton2", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_WriteOffOperationsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ReturnToSupplierOperationsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ReturnFromCustomerOperationItemsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ProformaInvoicesItemsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ManagerialEntries_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ManagerialEntries_DrillDownButton2", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ManagerialEntriesInconsistency_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_ManagerialEntriesInconsistency_DrillDownButton2", "", "", false)) return false;

            if (!Upgrade_Macro("ShowMenegerialTransactionGrid", "", "", false)) return false;

            if (!Upgrade_Macro("ShowMenegerialTransaction", "", "", false)) return false;

            // FormItemsTurnover gets three drill-down macros and FormInvoiceItemsAndExpenses gets
            // four. Both forms are styled later in this method, after the view refresh block.
            if (!Upgrade_Macro("FormItemsTurnover_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("FormItemsTurnover_DrillDownButton2", "", "", false)) return false;

            if (!Upgrade_Macro("FormItemsTurnover_DrillDownButton3", "", "", false)) return false;

            if (!Upgrade_Macro("FormInvoiceItemsAndExpenses_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("FormInvoiceItemsAndExpenses_DrillDownButton2", "", "", false)) return false;

            if (!Upgrade_Macro("FormInvoiceItemsAndExpenses_DrillDownButton3", "", "", false)) return false;

            if (!Upgrade_Macro("FormInvoiceItemsAndExpenses_DrillDownButton4", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_EntriesRelatedItemsAnalyse_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_EntriesRelatedItemsAnalyse_DrillDownButton2", "", "", false)) return false;

            // The bank export macros come in WS and InFile variants for each bank name. Separator
            // entries between them go through the same call.
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForBOG", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForTBC", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignInFileForAlta", "", "", false)) return false;

            // A separator entry is upgraded through Upgrade_Macro like any other macro. A false
            // result here ends the upgrade just as a failed export macro would.
            if (!Upgrade_Macro("FormBankTransferForeign_Separator4", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForPCB", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransfers_Separator4", "", "", false)) return false;

            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForPCB", "", "", false)) return false;

            if (!Upgrade_Macro("ImportWSFromPCB", "", "", false)) return false;

            if (!Upgrade_Macro("FormSalaryResults_Separator5", "", "", false)) return false;

            // FormSalaryResults gets its own Separator5 and a PCB salary export macro, next to the
            // PCB entries for bank transfers and ImportWSFromPCB just above.
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSPCB", "", "", false)) return false;

            if (!Upgrade_Macro("FormInvoiceItemsAndExpenses_PrintButton", "", "", false)) return false;

            if (!Upgrade_Macro("FormFixedAssets_Income", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_FIFOLIFO_DrillDownButton1", "", "", false)) return false;

            if (!Upgrade_Macro("ViewOA_FIFOLIFO_DrillDownButton2", "", "", false)) return false;

            // SalaryPaymentInformation and the two pension declaration macros were also upgraded
            // in the 6.0.0.7761 step. A database that passes through both steps has them upgraded
            // once in each.
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false)) return false;

            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false)) return false;

            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false)) return false;

            // This macro name has a space between Download and TaxDoc. It is passed as is, like
            // the name with a trailing space in the 6.0.0.7761 step.
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download TaxDoc", "", "", false)) return false;

            if (!Upgrade_Macro("FormAcceptOperations_TaxDocDownload", "", "", false)) return false;

            if (!Upgrade_Macro("FormSupplyOperations_UploadTaxDocument", "", "", false)) return false;

            if (!Upgrade_Macro("FormReturnFromCustomers_UploadTaxDocument", "", "", false)) return false;

            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "", false)) return false;

            // RetailSale_Easy is another name that the 6.0.0.7761 step also handles.
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;

            // The two BulkUpdate toolbox macros close the macro block. The AddUpdateView calls
            // after them run only if every macro above succeeded.
            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonBulkUpdate", "", "", false)) return false;

            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false)) return false;

            // These views are refreshed after the macros with matching DrillDownButton names have
            // been upgraded, and before their grid styles are set further down.
            if (!AddUpdateView("ViewOA_ProformaInvoicesItemsAnalyse", true)) return false;

            // Every view refresh in this method passes true as the second argument, both here and
            // in the later block of operation views.
            if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_TransferOperationItemsAnalise", true)) return false;

            if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_WriteOffOperationsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_ReturnToSupplierOperationsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperationItemsAnalyse", true)) return false;

            if (!AddUpdateView("ViewOA_ManagerialEntries", true)) return false;

            if (!AddUpdateView("ViewOA_ManagerialEntriesInconsistency", true)) return false;

            if (!AddUpdateView("ViewOA_EntriesRelatedItemsAnalyse", true)) return false;

            // The foreign key on OA_StylesID can be added only after the column was created by the
            // OA_TaskMenu step above. The ViewOA_TaskMenu fields below then read OA_Styles through
            // this column.
            if (!Upgrade_AddRemoveReference("OA_TaskMenu", "FK_OA_TaskMenu_OA_Styles", "OA_StylesID", "OA_Styles", true)) return false;

            // The long flag lists differ between calls in one position only: true marks the
            // ID-type fields (OA_StylesID, RS_TaxDocument_ID), and false marks the descriptive
            // ones. Keep each GUID unique per field. Reusing a GUID would target another field's
            // record.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "View name", "ViewName", "be33eea5-932d-4a9e-bb33-bf3f083d21df", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // Unlike the two grouping fields below, this one passes OA_StylesID as both the bound
            // column and the source column from OA_Styles, and it sets the ID-type flag to true.
            // It runs right after the foreign key on that column is added.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "OA_StylesID", "OA_StylesID", "83d5f562-9e62-41ae-9466-b7ab7ea7f5d2", false, false, false, false, "OA_StylesID", "OA_Styles", "", "", false, "", 0, false, true, true, "-1")) return false;

            // "Grouping table" and "Grouping description" both bind to OA_StylesID, but they take
            // TableName and Description from OA_Styles. Only the source column separates them.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Grouping table", "OA_StylesID", "d1ea7ce2-8576-4a13-a15c-fe7a057a41e8", false, false, false, false, "TableName", "OA_Styles", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Grouping description", "OA_StylesID", "0635e949-b478-4a15-98b8-e6789f793a3c", false, false, false, false, "Description", "OA_Styles", "", "", false, "", 0, false, false, true, "-1")) return false;

            // From here on, grid styles use StyleDorvotro, where the 6.0.0.7761 step used
            // StyleOris, and the style type is always GridStyle. FormTaskMenu is styled only after
            // its view fields exist.
            if (!Upgrade_Style("FormTaskMenu", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormItemsTurnover", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // The Analyse views are styled in the same relative order in which they were refreshed
            // above, each one after its refresh. A few form styles are placed between them.
            if (!Upgrade_Style("ViewOA_ProformaInvoicesItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_AcceptOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_TransferOperationItemsAnalise", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_WriteOffOperationsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperationsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_ManagerialEntries", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormTransferOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_ManagerialEntriesInconsistency", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormInvoiceItemsAndExpenses", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("ViewOA_EntriesRelatedItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // This slash-separated name is written like FormTransactionLinks/RelatedTransaction in
            // the 6.0.0.7761 step and is passed whole as the first argument.
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // Macro-s and styles
            if (!Upgrade_Style("FormMacro", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // FormMacro receives a second, multi-line style in addition to the one applied just
            // above. Both calls are needed.
            if (!Upgrade_Style("FormMacro", "StyleDorvotroCommandMultyLine(For small macro)", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            // Task entries form chains. Each later call names, in its second or third argument, a
            // GUID handled in an earlier call (for example, 244 names 2371F65D from this line).
            // Moving a call above the entry it names changes which entries exist when it runs.
            if (!Upgrade_Task("2371F65D-D977-4C00-B3D5-8D22EAE819D7", "e43d5c83-9215-47a9-b110-5f369e4b8d43", "", false)) return false;

            // Here the referenced GUID is passed as the third argument with an empty second
            // argument, unlike the calls around it. Keep the argument position as written.
            if (!Upgrade_Task("d4722af5-18e4-46f2-9d46-e3710f5fdb9c", "", "2371F65D-D977-4C00-B3D5-8D22EAE819D7", false)) return false;
            // a0a79b72, 73776338, ffa4cbee and 0cddcdf8 each take the entry before them as their
            // second argument, forming one linear run that starts from d4722af5.
            if (!Upgrade_Task("a0a79b72-1d47-44e6-ae29-90a1893b9c23", "d4722af5-18e4-46f2-9d46-e3710f5fdb9c", "", false)) return false;
            if (!Upgrade_Task("73776338-e398-4ad4-9ff8-a0db286d3ed2", "a0a79b72-1d47-44e6-ae29-90a1893b9c23", "", false)) return false;

            if (!Upgrade_Task("ffa4cbee-3696-46f4-ac65-87b8975fb9dd", "73776338-e398-4ad4-9ff8-a0db286d3ed2", "", false)) return false;
            if (!Upgrade_Task("0cddcdf8-c935-4373-81ce-a9969d079718", "ffa4cbee-3696-46f4-ac65-87b8975fb9dd", "", false)) return false;

            // This goes back to 2371F65D, the first entry of this group, instead of continuing
            // from 0cddcdf8. As a result 371ede25 starts a second branch next to d4722af5.
            if (!Upgrade_Task("371ede25-c133-4653-b1b9-4bb8018a95fd", "2371F65D-D977-4C00-B3D5-8D22EAE819D7", "", false)) return false;
            // dee7d44b names 371ede25 through the third argument, and 5125de9d then names dee7d44b
            // through the second. cf800e04, 141ffcf5 and 5dfc9ba6 repeat that pattern from
            // 371ede25.
            if (!Upgrade_Task("dee7d44b-bc73-4f8c-a10f-8208aca1e7ee", "", "371ede25-c133-4653-b1b9-4bb8018a95fd", false)) return false;
            if (!Upgrade_Task("5125de9d-b6c2-4082-86ef-a87f142db877", "dee7d44b-bc73-4f8c-a10f-8208aca1e7ee", "", false)) return false;

            if (!Upgrade_Task("cf800e04-9718-40cb-98f9-9c94fb0ae91f", "371ede25-c133-4653-b1b9-4bb8018a95fd", "", false)) return false;
            if (!Upgrade_Task("141ffcf5-15bc-4bae-92d6-4d01859fe23d", "", "cf800e04-9718-40cb-98f9-9c94fb0ae91f", false)) return false;
            if (!Upgrade_Task("5dfc9ba6-530e-46f0-963c-ed59944388e3", "141ffcf5-15bc-4bae-92d6-4d01859fe23d", "", false)) return false;

            // This chain starts from 2bd23389, which is not handled earlier in this method.
            if (!Upgrade_Task("286725bf-4c03-4177-ac28-cc03717926d7", "2bd23389-6694-4571-8d6f-e13ca50dcba4", "", false)) return false;
            // E593C0F9 names 286725bf through the third argument, and the long chain below then
            // starts from E593C0F9.
            if (!Upgrade_Task("E593C0F9-33ED-47A8-8387-AFBCD6776172", "", "286725bf-4c03-4177-ac28-cc03717926d7", false)) return false;
            // 4506723e, BBA3A5CD, 51FB3A8D, 73719d41, 2c91a652 and 22113f15 are the GUIDs passed
            // as third arguments with the drill-down macros of the 6.0.0.7761 step. Here they are
            // linked into one chain that runs on through bfc33173 to 4d235e1e.
            if (!Upgrade_Task("4506723e-5b93-4272-8a0a-b9366134e29f", "E593C0F9-33ED-47A8-8387-AFBCD6776172", "", false)) return false;

            if (!Upgrade_Task("BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", "4506723e-5b93-4272-8a0a-b9366134e29f", "", false)) return false;
            // 51FB3A8D is also the first GUID passed for ViewOA_SupplyOperations in the
            // address-field steps above.
            if (!Upgrade_Task("51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", "", false)) return false;
            if (!Upgrade_Task("741ebbce-eb34-4c12-b54c-736a253b1240", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", "", false)) return false;

            if (!Upgrade_Task("211b0ee6-9598-404b-be7c-4a8d4edc9327", "741ebbce-eb34-4c12-b54c-736a253b1240", "", false)) return false;
            if (!Upgrade_Task("73719d41-55a3-4a70-9b15-a9b0517d1092", "211b0ee6-9598-404b-be7c-4a8d4edc9327", "", false)) return false;
            if (!Upgrade_Task("2c91a652-c4f5-47d6-aa43-11e24dff634f", "73719d41-55a3-4a70-9b15-a9b0517d1092", "", false)) return false;

            if (!Upgrade_Task("22113f15-5366-4abf-968a-27240d18b7e4", "2c91a652-c4f5-47d6-aa43-11e24dff634f", "", false)) return false;
            if (!Upgrade_Task("bfc33173-0803-4bbd-ae25-59ade93509a5", "22113f15-5366-4abf-968a-27240d18b7e4", "", false)) return false;
            if (!Upgrade_Task("4d235e1e-fe88-47f5-bda6-870dd8013081", "bfc33173-0803-4bbd-ae25-59ade93509a5", "", false)) return false;

            // From here the chain continues from 4d235e1e, the last entry of the chain that ends
            // at 273.
            if (!Upgrade_Task("4B561F02-EE11-4B3C-9623-F4F6C0574966", "", "4d235e1e-fe88-47f5-bda6-870dd8013081", false)) return false;
            // AA3F14E2 takes 4B561F02 as its second argument and becomes the start of two runs:
            // one from 36b86654 down to 7f402f07, and a later one from 9c9b5483.
            if (!Upgrade_Task("AA3F14E2-A490-433F-B29C-A4A01BCF3785", "4B561F02-EE11-4B3C-9623-F4F6C0574966", "", false)) return false;
            if (!Upgrade_Task("36b86654-b113-4a13-944f-98e09c438a41", "", "AA3F14E2-A490-433F-B29C-A4A01BCF3785", false)) return false;
            if (!Upgrade_Task("0571af0f-f7ab-47ef-9f02-5d4166aeff9f", "36b86654-b113-4a13-944f-98e09c438a41", "", false)) return false;
            if (!Upgrade_Task("7f402f07-1f0d-4ee3-a55c-86f8ebab12cc", "0571af0f-f7ab-47ef-9f02-5d4166aeff9f", "", false)) return false;

            // This returns to AA3F14E2 for its second branch after the run that ends at 7f402f07.
            if (!Upgrade_Task("9c9b5483-ec09-4a7c-a4f2-9177df37f8cf", "AA3F14E2-A490-433F-B29C-A4A01BCF3785", "", false)) return false;
            if (!Upgrade_Task("20d60ee5-1010-4e59-95d3-f6bef2a06d78", "9c9b5483-ec09-4a7c-a4f2-9177df37f8cf", "", false)) return false;

            // From here each node usually appears twice: first as the third argument of one new
            // entry, then as the second argument of the next, which becomes the node for the
            // following pair. For example, 9c50deed and 2056ea5b both name dd4565b8, and 2056ea5b
            // carries the run on.
            if (!Upgrade_Task("dd4565b8-d911-485b-9e5c-b71759acaae1", "", "20d60ee5-1010-4e59-95d3-f6bef2a06d78", false)) return false;
            if (!Upgrade_Task("9c50deed-1aff-42f5-a796-43a18a3c52d1", "", "dd4565b8-d911-485b-9e5c-b71759acaae1", false)) return false;
            if (!Upgrade_Task("2056ea5b-04c4-406b-a341-18f889417844", "dd4565b8-d911-485b-9e5c-b71759acaae1", "", false)) return false;

            if (!Upgrade_Task("e04b4af3-9243-40aa-887d-bbd298405893", "", "2056ea5b-04c4-406b-a341-18f889417844", false)) return false;
            if (!Upgrade_Task("bc57f476-455f-4b9c-bd6d-91108bcda6a1", "2056ea5b-04c4-406b-a341-18f889417844", "", false)) return false;

            if (!Upgrade_Task("50d22a4a-7cd5-4160-a308-95a627d486b9", "", "bc57f476-455f-4b9c-bd6d-91108bcda6a1", false)) return false;
            if (!Upgrade_Task("e77ad4e9-e4ef-4049-a3ad-ee761c39314b", "bc57f476-455f-4b9c-bd6d-91108bcda6a1", "", false)) return false;

            if (!Upgrade_Task("17d667ef-fd19-4725-b009-d6c673b0f4b9", "", "e77ad4e9-e4ef-4049-a3ad-ee761c39314b", false)) return false;
            // This breaks that pattern. 98a97a8c names 17d667ef, created just above, instead of
            // e77ad4e9. The run then continues from e77ad4e9 with cc8ae03e.
            if (!Upgrade_Task("98a97a8c-4139-4d8b-999e-e5a8874c1bf3", "17d667ef-fd19-4725-b009-d6c673b0f4b9", "", false)) return false;

            if (!Upgrade_Task("cc8ae03e-0550-41fc-b2ba-63ca1117d5a9", "e77ad4e9-e4ef-4049-a3ad-ee761c39314b", "", false)) return false;
            if (!Upgrade_Task("d3b08ca4-0238-417a-9841-2bb16f40b917", "", "cc8ae03e-0550-41fc-b2ba-63ca1117d5a9", false)) return false;
            if (!Upgrade_Task("28b306e2-0abc-4039-bcf7-99bb47650883", "cc8ae03e-0550-41fc-b2ba-63ca1117d5a9", "", false)) return false;

            if (!Upgrade_Task("407d7ac0-adcc-4351-98b4-f087202cdac6", "", "28b306e2-0abc-4039-bcf7-99bb47650883", false)) return false;
            if (!Upgrade_Task("a6d7a6be-cb76-46c1-aece-9d40e37debb6", "28b306e2-0abc-4039-bcf7-99bb47650883", "", false)) return false;

            // e61eff4b ends the run that began at dd4565b8, and no later call in this method names
            // it.
            if (!Upgrade_Task("e61eff4b-9a9c-400d-b2c0-c21976f50240", "", "a6d7a6be-cb76-46c1-aece-9d40e37debb6", false)) return false;
            // This starts a branch from 20d60ee5 (line 282), not from the entry just above it.
            if (!Upgrade_Task("bf140616-a839-4507-b6f7-8a2f6b676bc0", "20d60ee5-1010-4e59-95d3-f6bef2a06d78", "", false)) return false;

            // d4f7e223 and a4bba012, and then af4463b9, ea2deca9 and 1e1a5edb, follow bf140616 in
            // the same third-then-second pattern, which gives bf140616 two branches.
            if (!Upgrade_Task("d4f7e223-8edc-462c-a656-364769c0af33", "", "bf140616-a839-4507-b6f7-8a2f6b676bc0", false)) return false;
            if (!Upgrade_Task("a4bba012-8182-4590-97d4-0cece1f2c3f8", "d4f7e223-8edc-462c-a656-364769c0af33", "", false)) return false;

            if (!Upgrade_Task("af4463b9-21c2-4044-a72e-2f6127e1b2e2", "bf140616-a839-4507-b6f7-8a2f6b676bc0", "", false)) return false;
            if (!Upgrade_Task("ea2deca9-8646-4597-beff-2539ddb9925b", "", "af4463b9-21c2-4044-a72e-2f6127e1b2e2", false)) return false;
            if (!Upgrade_Task("1e1a5edb-66e0-4796-937d-4eb89fef40df", "ea2deca9-8646-4597-beff-2539ddb9925b", "", false)) return false;

            // This returns to 4d235e1e (line 273) and opens another branch.
            if (!Upgrade_Task("ca766d8a-5f77-4764-8e90-2845378eaf24", "4d235e1e-fe88-47f5-bda6-870dd8013081", "", false)) return false;
            // The run from ca766d8a is 4379707d, 82a1d7dc, 9b7426f6, 4c000344. After that,
            // 4c000344 is named twice: by c4633e10 through the third argument and by dffc1d17
            // through the second.
            if (!Upgrade_Task("4379707d-bd09-442f-816e-b8d672bb4800", "", "ca766d8a-5f77-4764-8e90-2845378eaf24", false)) return false;
            if (!Upgrade_Task("82a1d7dc-c539-4f3b-8299-b3be6c5aa835", "4379707d-bd09-442f-816e-b8d672bb4800", "", false)) return false;
            if (!Upgrade_Task("9b7426f6-c929-4d48-aabc-cd62da7c5fa1", "82a1d7dc-c539-4f3b-8299-b3be6c5aa835", "", false)) return false;

            if (!Upgrade_Task("4c000344-00b9-4fc2-97d4-f2c21792b18a", "9b7426f6-c929-4d48-aabc-cd62da7c5fa1", "", false)) return false;
            if (!Upgrade_Task("c4633e10-e0e5-4e2d-ba93-93823cc1699f", "", "4c000344-00b9-4fc2-97d4-f2c21792b18a", false)) return false;
            if (!Upgrade_Task("c7e07a17-3a47-4b2c-a3dd-26bfe6d89751", "c4633e10-e0e5-4e2d-ba93-93823cc1699f", "", false)) return false;

            if (!Upgrade_Task("dffc1d17-4219-4dad-8047-a1c03fd64fe5", "4c000344-00b9-4fc2-97d4-f2c21792b18a", "", false)) return false;
            // From here a straight run of ten entries, 3144a473 through fa9158d3, follows. Each
            // one names the entry before it in the second argument.
            if (!Upgrade_Task("3144a473-5e19-4581-89d2-995b0f8432fc", "dffc1d17-4219-4dad-8047-a1c03fd64fe5", "", false)) return false;
            if (!Upgrade_Task("a5b74b29-3a7e-4c04-a067-0d36164282b2", "3144a473-5e19-4581-89d2-995b0f8432fc", "", false)) return false;

            if (!Upgrade_Task("f85f0770-4be2-4c6d-973d-1314fc1fe7b0", "a5b74b29-3a7e-4c04-a067-0d36164282b2", "", false)) return false;
            if (!Upgrade_Task("078ba15b-e719-4dae-905c-a084bd5f1aac", "f85f0770-4be2-4c6d-973d-1314fc1fe7b0", "", false)) return false;
            if (!Upgrade_Task("b8bb6a57-8251-4da3-94ee-9ea52b5456c0", "078ba15b-e719-4dae-905c-a084bd5f1aac", "", false)) return false;

            if (!Upgrade_Task("c340dc0a-b4f5-47e4-82a3-65004059a318", "b8bb6a57-8251-4da3-94ee-9ea52b5456c0", "", false)) return false;
            if (!Upgrade_Task("3a6215dc-2f5a-4a44-a107-6ecfb8d911e7", "c340dc0a-b4f5-47e4-82a3-65004059a318", "", false)) return false;
            if (!Upgrade_Task("0cd18883-6c2f-4243-b588-e6c95ff4fa92", "3a6215dc-2f5a-4a44-a107-6ecfb8d911e7", "", false)) return false;

            if (!Upgrade_Task("af559a2f-ce68-497d-a8b6-05d6565958b7", "0cd18883-6c2f-4243-b588-e6c95ff4fa92", "", false)) return false;
            if (!Upgrade_Task("fa9158d3-60e8-4195-9110-6cdcddeb0a87", "af559a2f-ce68-497d-a8b6-05d6565958b7", "", false)) return false;

            // This branches from ca766d8a (line 314) after the long chain that runs through 336.
            if (!Upgrade_Task("f97ed53d-87ff-4483-86ff-e2a3b58b696c", "ca766d8a-5f77-4764-8e90-2845378eaf24", "", false)) return false;
            if (!Upgrade_Task("50c02318-b410-4562-b1d0-7ccbfffd49f4", "", "f97ed53d-87ff-4483-86ff-e2a3b58b696c", false)) return false;
            // This is the second third-argument call in a row. 888e29f4 names 50c02318, created by
            // the previous call, so it depends on that entry and not on f97ed53d.
            if (!Upgrade_Task("888e29f4-d5fd-4afc-a772-ef0033788cdb", "", "50c02318-b410-4562-b1d0-7ccbfffd49f4", false)) return false;

            // The result of this call is not checked. It runs after all task entries are in place
            // and before the tax document view fields are added.
            CorrectManagerialEntries();

            // RS_TaxDocument_ID and RS_TaxDocument_Number are added to each operation view before
            // those views are refreshed at 374–386. A refresh done first would not include the new
            // fields.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "38accd70-f91d-4b9f-b2b2-32eb2cc5792d", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", "RS Tax document number", "RS_TaxDocument_Number", "1b87538f-ecf8-400b-b075-e39d7b90c0f8", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // Each operation view below receives the same pair as ViewOA_Transactions: first an
            // RS_TaxDocument_ID field with the ID-type flag set, then an RS Tax document number
            // field, each with a GUID of its own.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "590d63f2-4b2c-46fc-ac26-c8f51917b843", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "RS Tax document number", "RS_TaxDocument_Number", "da0ab44d-5ba2-4019-a5a1-3469649aeaf1", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "b0053d8e-3949-4265-95c2-8622d0d6d58f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "RS Tax document number", "RS_TaxDocument_Number", "18e2542f-a5ff-488f-91dd-4ed4bee9b89d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "6643efee-ab88-4e07-82d9-92d20945604f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "RS Tax document number", "RS_TaxDocument_Number", "021fe8b2-eea0-4ced-9661-3ab6d1ef787e", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "e5f42253-a2cb-436a-a8f6-62e8d0b110e4", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "RS Tax document number", "RS_TaxDocument_Number", "065346ef-2f67-4efe-ab4f-2d9c8baa57e5", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // ViewOA_TransferOperations gets the tax document pair even though it had no address
            // step earlier. It is refreshed and styled later, like the other operation views.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "RS_TaxDocument_ID", "RS_TaxDocument_ID", "6bc26704-58ab-47b6-9f43-db034bfcbec3", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperations", "", "RS Tax document number", "RS_TaxDocument_Number", "2e124910-2a40-4520-8a04-a1ce9525e752", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // The account statement and entry views have no direct tax document column. They join
            // through OA_TransactionsID and take RS_TaxDocument_Number from OA_Transactions.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "RS Tax document number", "OA_TransactionsID", "073605c4-e17d-47f0-b589-79bda285bef1", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "RS Tax document number", "OA_TransactionsID", "a5ee6b52-e21f-4cee-a63f-32a8dab8f643", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "RS Tax document number", "OA_TransactionsID", "b6987ba2-2665-4469-9097-ef9dc7f3dbff", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1")) return false;

            // These views are refreshed only after all the view field steps above have run.
            if (!AddUpdateView("ViewOA_BankTransfers", true)) return false;
            // BankTransfers, BankTransferForeign, CashIncomeOrders, CashOutlayOrders,
            // ProformaInvoices, WriteOffOperations and ManufacturingExecution get no new field in
            // this method but are refreshed here with the rest. A false result from any of them
            // stops the step before the styles.
            if (!AddUpdateView("ViewOA_BankTransferForeign", true)) return false;
            if (!AddUpdateView("ViewOA_CashIncomeOrders", true)) return false;
            if (!AddUpdateView("ViewOA_CashOutlayOrders", true)) return false;
            if (!AddUpdateView("ViewOA_ProformaInvoices", true)) return false;
            if (!AddUpdateView("ViewOA_AcceptOperations", true)) return false;
            if (!AddUpdateView("ViewOA_TransferOperations", true)) return false;
            if (!AddUpdateView("ViewOA_SupplyOperations", true)) return false;
            if (!AddUpdateView("ViewOA_WriteOffOperations", true)) return false;
            if (!AddUpdateView("ViewOA_ReturnToSupplierOperations", true)) return false;
            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperations", true)) return false;
            if (!AddUpdateView("ViewOA_ManufacturingExecution", true)) return false;
            // OA_FIFOLIFO gained the numeric(38, 8) Equivalent and Equivalent2 columns at the
            // start of this method. Its view is refreshed here and styled in the next block.
            if (!AddUpdateView("ViewOA_FIFOLIFO", true)) return false;

            // Styles are applied after the matching views have been refreshed.
            if (!Upgrade_Style("ViewOA_Transactions", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            // The styled list differs from the refresh list. ViewOA_Transactions and the account
            // statement and entry views are styled without a refresh in this block, while the
            // bank, cash, proforma, write-off and manufacturing views are refreshed but not
            // styled.
            if (!Upgrade_Style("ViewOA_AcceptOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_SupplyOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_TransferOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_AccountStatement", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_AccountStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_Entries", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_FIFOLIFO", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // Each pair creates one entry under a parent that is not handled in this method, then
            // a second entry under that new entry.
            if (!Upgrade_Task("dd38ee40-4b2c-4a40-8613-b886396a86a2", "40d63054-d12d-4229-9d59-19eb4ab1aac3", "", false)) return false;
            if (!Upgrade_Task("bb2400bf-ae23-40d6-9a1f-f6ed506cf1c8", "dd38ee40-4b2c-4a40-8613-b886396a86a2", "", false)) return false;

            if (!Upgrade_Task("2a58f3bb-fac3-44f4-92db-57266d7c2878", "1240f904-1598-47c5-b822-eaa947b1954a", "", false)) return false;
            if (!Upgrade_Task("a25e0552-d497-47f6-919f-8d3327e36c2f", "2a58f3bb-fac3-44f4-92db-57266d7c2878", "", false)) return false;

            if (!Upgrade_Task("79e1e101-988a-4404-8a77-64c1b9db2f28", "4f2f913c-37bb-4ffc-9bb7-90cf1b20068d", "", false)) return false;
            if (!Upgrade_Task("98f29b10-e65d-4986-a40e-2d23791eb236", "79e1e101-988a-4404-8a77-64c1b9db2f28", "", false)) return false;

            // OA_SalaryAccruedFields - ის მოდიფიკაცია
            MyDORVOTRO_Tools.RunSQLCommand(@"UPDATE [OA_SalaryAccruedFields] SET Declaration= N'ავტომობილის სარგებლობის საშემოსავლო', RepeatableField = 'True' WHERE Name = 'L'",
                                                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // The AG view field relies on the OA_SalaryResults.AG column added near the start of
            // this method.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AG", "AG", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // This insert is not checked and is not guarded by an existence test. It runs each
            // time this step is reached. Its Declaration text matches the one set for field L just
            // above.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'AG',N'ავტომობილის სარგებლობის საშემოსავლო','True')",
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans, 0, "", "", 0, false);

            // The salary accrued report macro is refreshed after the AG field has been added.
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;

            // The default values carry their own SQL quotes (for example '8190'), so they can be
            // placed into a statement as literals. Without the quotes, the account codes would not
            // be written as quoted text. Results are not checked. Every other entry in this group
            // defaults to account 6110.
            AddOA_SystemOptionsKeyName("Accept operations", "Incomes account for free accept", "'8190'");
            // Supply operations gets three keys (zero VAT, untaxed, free), which match by wording
            // the three income account ID columns added to OA_Transactions at the start.
            AddOA_SystemOptionsKeyName("Supply operations", "Incomes account for zero VAT supply", "'6110'");
            AddOA_SystemOptionsKeyName("Supply operations", "Incomes account for untaxed supply", "'6110'");
            AddOA_SystemOptionsKeyName("Supply operations", "Incomes account for free supply", "'6110'");
            // Return from customer operations gets only the zero VAT and untaxed keys, with no
            // free key. The accept group has only its free-accept key.
            AddOA_SystemOptionsKeyName("Return from customer operations", "Incomes account for zero VAT return", "'6110'");
            AddOA_SystemOptionsKeyName("Return from customer operations", "Incomes account for untaxed return", "'6110'");

            // FreeSupply is shown as "Free accept" on the accept views and as "Free supply"
            // elsewhere. All of these labels bind to the same column.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItems", "", "Free accept", "FreeSupply", "892161c9-78cb-466c-87ba-fada7910355b", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Free accept", "FreeSupply", "59b84a87-76e9-4942-86ee-192908da6d13", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // The supply item view and its Analyse view are handled by separate calls with
            // separate GUIDs, the same way as the accept item views above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Free supply", "FreeSupply", "fcff88b7-db7e-43a2-b2c8-7fe8984c3283", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Free supply", "FreeSupply", "adfcc828-5d04-40af-82b1-ba7d434f4df3", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries", "", "Free supply", "FreeSupply", "1fb8b15e-7029-433a-b694-a26955e2c49a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // The supply and return form styles are set after the income account defaults and
            // free-supply fields they display are in place.
            if (!Upgrade_Style("FormSupplyOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormReturnFromCustomers", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // c0e86895 is the task GUID set up with the FormAcceptOperations drill-down macro in
            // the 6.0.0.7761 step, and here 882cba96 takes it as its second argument.
            if (!Upgrade_Task("882cba96-5493-4ec8-97e3-f95ae0501b47", "c0e86895-396a-43bc-b376-2563d2de43a1", "", false)) return false;

            // In the same way, 4e270264 is the task from the FormReturnToSupplierOperations
            // drill-down step in 6.0.0.7761.
            if (!Upgrade_Task("68134de4-8429-402c-b21b-a42d0738f8fe", "4e270264-6553-438c-b03e-794be9d04e35", "", false)) return false;

            if (!Upgrade_Task("8f12acf1-ff31-40ac-9496-e283d65d77d6", "6faaefa2-0d50-4912-a5c1-e4f6a909172e", "", false)) return false;

            // 7f646fb6 names 8f12acf1 from the call above, so these two calls keep this order.
            // 6faaefa2 and 410e4186 are not handled anywhere in this method.
            if (!Upgrade_Task("7f646fb6-4297-4cf2-8659-78ef14d0870e", "8f12acf1-ff31-40ac-9496-e283d65d77d6", "", false)) return false;

            if (!Upgrade_Task("62b0e913-17f3-43d9-9871-41754c129349", "410e4186-6474-4c91-876c-36758bd28dd1", "", false)) return false;

            // These two calls place the new entry through the third argument, with an empty second
            // argument.
            if (!Upgrade_Task("de3869dd-f5e1-455d-a094-b59743568157", "", "7d7a3486-f590-4aaa-9af1-15f220625228", false)) return false;

            if (!Upgrade_Task("6f46a828-d8da-4f2e-8a48-ee317d7bbdbf", "", "852eb949-f7e0-43ad-87b8-c493f0f1014d", false)) return false;

            // Reaching this line means every checked call returned true.
            // RemoveSupplyOperationReceiverID, CorrectManagerialEntries, both RunSQLCommand calls
            // and the AddOA_SystemOptionsKeyName calls have no effect on this value.
            return true;
        }
    }
}
