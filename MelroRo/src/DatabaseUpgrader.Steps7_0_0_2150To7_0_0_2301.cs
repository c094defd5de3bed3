using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Data.SqlServerCe;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Upgrade to 7.0.0.2301. Each step returns false on failure and the whole upgrade stops at
        /// the first false, so later steps may rely on every earlier step having run. Order
        /// matters: tables and fields exist before references, indexes and views use them.
        /// </summary>
        private bool UpgradeTo_7_0_0_2301()
        {
            MyORIS_Interface.Progress(- 1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.2301");

            // The new transaction column must exist before the UPDATE at the end of this method
            // fills it; otherwise that statement would reference a missing column.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ExpenseAccountForFreeSupplyID", "int", "True", "", true, false)) return false;

            // OA_DebitorCreditorGroup is created before any foreign key points at it: the
            // references on OA_SalePriceTypes and OA_DebitorCreditor below need it as their
            // target.
            if (!Upgrade_AddRemoveTables("OA_DebitorCreditorGroup", true, false, true)) return false;
            if (!Upgrade_AddRemoveTables("OA_SalePriceTypes", true, false, true)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "Description", "nvarchar(100)", "true", "''", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_CostCentreID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_DebitorCreditorGroupID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_DebitorCreditorID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "IsClosed", "bit", "true", "", true, false)) return false;
            // References come after all their columns are added on OA_SalePriceTypes; each names a
            // column added just above and a table that must already exist.
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_CostCentre", "OA_CostCentreID", "OA_CostCentre", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true)) return false;
            // A failed index step does not abort the upgrade. The error is cleared instead so that
            // it does not carry into the next step, which then runs as usual.
            if (!Upgrade_AddRemoveIndexes("OA_SalePriceTypes", "IndxOA_SalePriceTypes1", "Description, OA_CostCentreID, OA_DebitorCreditorGroupID, OA_DebitorCreditorID", true, true))
            {
                ActiveDatabase.ErrorClear();//есть индекс, но выше объявленного - ошибку не выдаем
            }

            // Name is added before the index on Name below; the index would fail without the
            // column.
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditorGroup", "Name", "nvarchar(255)", "true", "", true, false)) return false;
            // Same handling as the index on OA_SalePriceTypes: a failure is cleared, not returned.
            if (!Upgrade_AddRemoveIndexes("OA_DebitorCreditorGroup", "IndxOA_DebitorCreditorGroup1", "Name", true, true))
            {
                ActiveDatabase.ErrorClear();//есть индекс, но выше объявленного - ошибку не выдаем
            }

            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "OA_DebitorCreditorGroupID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveReference("OA_DebitorCreditor", "FK_OA_DebitorCreditor_OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", true)) return false;

            // The views are rebuilt only after the new tables, fields and references exist, since
            // the views can select from them.
            if (!AddUpdateView("ViewOA_AccountStatementDetailed", true)) return false;
            if (!AddUpdateView("ViewOA_AccountStatementDetailedStock", true)) return false;
            if (!AddUpdateView("ViewOA_DebitorCreditorGroup", true)) return false;
            if (!AddUpdateView("ViewOA_SalePriceTypes", true)) return false;


            // The view field rows come in pairs over one ID column: a raw ID entry and a display
            // entry that shows a column of the referenced table. The pairs use different GUIDs,
            // and the ID entry for the expense account is flagged differently from the one for the
            // income account.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_IncomeAccountForFreeSupplyID", "OA_IncomeAccountForFreeSupplyID", "ccf71df2-8b31-4851-97f0-9be3e2a5e296", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;//Показываем доходный счет для бесплатной продажи
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Incomes account for free supply", "OA_IncomeAccountForFreeSupplyID", "72e8aba8-af13-4860-8226-418134c3004f", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, false, "-1")) return false;//Доходный счет для бесплатной продажи
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_ExpenseAccountForFreeSupplyID", "OA_ExpenseAccountForFreeSupplyID", "ccf71df2-8b31-4851-97f0-9be3e2a5e296", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) return false;//Не показываем расходный счет для бесплатной продажи
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Expense account for free supply", "OA_ExpenseAccountForFreeSupplyID", "72e8aba8-af13-4860-8226-418134c3004f", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 0, false, false, true, "-1")) return false;//Расходный счет для бесплатной продажи

            // The same ID-plus-display pair is registered for the group on each of the three
            // debitor/creditor views, with a distinct GUID per row.
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroupID", "7a457863-939b-4eef-9ab0-eb4ad62f8ad7", false, false, false, false, "", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, true, true, "-1")) return false;//Не показываем группу сделки
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "Group", "OA_DebitorCreditorGroupID", "64328e1a-a70e-47e4-abde-709d4e9c1790", false, false, false, false, "Name", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, false, true, "-1")) return false;//Группа сделки

            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroupID", "a4f20385-d387-4cd9-8c48-101ad1f34116", false, false, false, false, "", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, true, true, "-1")) return false;//Не показываем группу сделки
            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "Group", "OA_DebitorCreditorGroupID", "248b0022-f191-490f-9fb4-eab7dd8a771b", false, false, false, false, "Name", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, false, true, "-1")) return false;//Группа сделки

            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroupID", "51b12689-299b-47d4-b937-9c5d5ea37498", false, false, false, false, "", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, true, true, "-1")) return false;//Не показываем группу сделки
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "Group", "OA_DebitorCreditorGroupID", "2ffa2afd-9d91-4464-a9a2-86fc50edf097", false, false, false, false, "Name", "OA_DebitorCreditorGroup", "", "", false, "", 0, false, false, true, "-1")) return false;//Группа сделки

            // Each macro is upgraded by name only. Any failure stops the whole upgrade, so a macro
            // missing from the source would block the version change.
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false)) return false;//Form RetailSaleParameters - разрешение редактирование договор эквайринга и автоматический заказ
            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonBulkUpdate", "", "", false)) return false;//Добавили групповую обработку организаций
            if (!Upgrade_Macro("FormPerson_ToolBoxButtonBulkUpdate", "", "", false)) return false;//Добавили групповую обработку контрагентов
            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false)) return false;//Добавили групповую обработку групп номенклатуры
            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false)) return false;//Зарплата - поддержка договора ГФЗ
            if (!Upgrade_Macro("IncomeTaxExemptionEntries", "", "", false)) return false;//Модификация документа списания подоходного налога
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;//Macro - Импорт банковской выписки
            if (!Upgrade_Macro("ImportWSFromBOG", "", "", false)) return false;//Macro - Импорт платежных поручении из WS-файла из БОГ
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) return false;//Macro - Импорт данных из XML филе выписки или платежных поручении из бан.БОГ       
            if (!Upgrade_Macro("ImportXMLFromTBC", "", "", false)) return false;//Macro - Импорт данных из XML филе выписки или платежных поручении из бан.ТБС
            if (!Upgrade_Macro("ImportWSFromTBC", "", "", false)) return false;//Macro - Импорт платежных поручении из WS-файла из ТБС
            if (!Upgrade_Macro("ImportXMLFromPCB", "", "", false)) return false;//Macro - Импорт данных из XML филе выписки из ПроКредит
            if (!Upgrade_Macro("ImportWSFromPCB", "", "", false)) return false;//Macro - Импорт из WS файла платежных поручений из ПроКредит
            if (!Upgrade_Macro("ImportXMLFromAS", "", "", false)) return false;//Macro - Импорт данных из XML филе выписки из Азер Швейцар Банка
            if (!Upgrade_Macro("ImportWSFromTERA", "", "", false)) return false;//Macro - Импорт из WS файла платежных поручений из БАНР КРЕДИТ
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForTERA", "", "", false)) return false;//Macro - Экспорт валютных платежных поручении для БАНР КРЕДИТ
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentInFileForTBC", "", "", false)) return false;//Macro - Добавили выгрузку плат поручении для ТБС с конвертацией в кириллицу
            if (!Upgrade_Macro("DowmloadCurrencyRatesFromTBC", "", "", false)) return false;//Macro - Получение курсов валют по методу банка ТБС
            if (!Upgrade_Macro("FormSupplyOperations_ToolBoxButtonCashIncomeOrder", "", "", false)) return false;//Macro - Модификаци создания ПИК
            if (!Upgrade_Macro("FormTransferOperations_DownloadWaybill", "", "", false)) return false;//Macro - Электронная накладная
            // Task GUID pairs: the first argument is the task itself. The second or third
            // argument, when not empty, is another task GUID; only one of the two is filled in
            // each call.
            if (!Upgrade_Task("42194620-3bfa-44e8-b51a-88312c240260", "cf8f8067-bb60-4d65-baa8-ec525e9c1eec", "", false)) return false;//Task - Упрощенный порядок обмена с ТБС
            if (!Upgrade_Task("eefb2e89-0e08-4268-a41f-d08d9f717ec3", "", "285c12b4-818a-4e9f-b592-c08f99318749", false)) return false;//Task - Модификация документа списания подоходного налога
            if (!Upgrade_Task("231b6188-91d4-463a-836f-25351c668ca3", "4ce6f955-3a70-44e7-a761-ddf78b4708be", "", false)) return false;//Task - Загрузка электронной накладной

            // The style for FormDebitorCreditorGroup is applied after the group table and view
            // exist.
            if (!Upgrade_Style("FormDebitorCreditorGroup", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;//Группы контрагентов
            if (!Upgrade_Style("FormDebitorCreditors", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;//Организации

            //Затраты на сбыт нужно использовать строго

            MyDORVOTRO_Tools.RunSQLCommand("DELETE FROM  [OA_SystemOptions] WHERE [KeyName]=N'Incomes account for free supply'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            // The system option for the expense account is recreated with account code 7220. The
            // value is passed in SQL quotes. The delete just above takes out the old
            // income-account option, and neither call has its result checked.
            AddOA_SystemOptionsKeyName("Supply operations", "Expense account for free supply", "'7220'");
            // The account ID is looked up by the same code 7220 that was written to the option. If
            // no such account exists, ID is empty and the back-fill below is skipped without
            // error.
            string ID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", @"[Account]=N'7220'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            int accountID;
            if (ID != "" && int.TryParse(ID, out accountID))
            {
                // Back-fill only fills rows where the column is still NULL, so running it again
                // leaves existing values unchanged. The ID was checked by int.TryParse before
                // being joined into the SQL. The transaction type is matched by its fixed GUID.
                // The result of the command is not checked.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_ExpenseAccountForFreeSupplyID]=" + accountID.ToString() + @" WHERE OA_TransactionTypesID IN (SELECT OA_TransactionTypesID FROM OA_TransactionTypes WHERE GUID=N'51FB3A8D-1B84-4668-B7F9-1F69D269E9B6') AND [OA_ExpenseAccountForFreeSupplyID] IS NULL ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            }
            // Reaching here means every checked step succeeded; only the raw SQL commands above
            // could have failed without stopping the upgrade.
            return true;
        }

        /// <summary>
        /// Upgrade to 7.0.0.2150, same pattern: the first failing step returns false and aborts the
        /// upgrade.
        /// </summary>
        private bool UpgradeTo_7_0_0_2150()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.2150");

            if (!Upgrade_Macro("IncomeTaxExemptionEntries", "", "", false)) return false;//Модификация документа списания подоходного налога
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;//Остаток начисленной зарплаты
            if (!Upgrade_Macro("FormTransactionsLinks_DrillDownButton1", "", "", false)) return false;//Открыть документ провода
            if (!Upgrade_Macro("FormTransactionsLinks_DrillDownButton2", "", "", false)) return false;//Открыть анализ товарной операции
            if (!Upgrade_Macro("FormTransactionsLinks_DrillDownButton3", "", "", false)) return false;//Открыть документ из документа производства
            if (!Upgrade_Macro("FormTransactions_DrillDownButton1", "", "", false)) return false;//Drill down - Провода
            if (!Upgrade_Macro("FormTransactions_DrillDownButton2", "", "", false)) return false;//Drill down - Документ производства
            if (!Upgrade_Macro("FormSupplyOperations_Separator2", "", "", false)) return false;//Кнопка рассчитать контрагентские задолженности по отгрузке - кассовый приходный ордер
            if (!Upgrade_Macro("FormSupplyOperations_ToolBoxButtonCashIncomeOrder", "", "", false)) return false;//Создание ПКО из отгрузочной
            if (!Upgrade_Macro("FormTransferOperations_UploadWaybill", "", "", false)) return false;//Формирование накладной для транспортировки товаров
            if (!Upgrade_Macro("FormTransactionsLinks_ToolBoxButtonMaxExpendedTreeLevel", "", "", false)) return false;//Показать подтипы провода
            if (!Upgrade_Macro("ShowMenegerialTransactionGrid", "", "", false)) return false;//Менеджерская модификация аналитического отчета

            // View rebuilds come after the macros. A failure aborts, except for
            // ViewOA_SupplyOperationItemsAnalyse, where the error is cleared and the upgrade
            // continues.
            if (!AddUpdateView("ViewOA_TransactionsLinks", true)) return false;//Используем вычисляемое поле TransactionGUID_c
            if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse", true)) return false;//Убрали лишние связи
            if (!AddUpdateView("ViewOA_ManagerialEntries", true)) return false;//Добавили поля Документ и Строка
            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperationItemsAnalyse", true)) return false;//Убрали лишние связи
            if (!AddUpdateView("ViewOA_ReturnToSupplierOperationsAnalyse", true)) return false;//Убрали лишние связи
            if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse", true)) ActiveDatabase.ErrorClear();//Поменяли местами колонки

            if (!Upgrade_Task("9e4df55d-3cf2-4b60-8ffd-0eea4023caaa", "04a8d857-135f-4e58-a650-6b83b81723ae", "", false)) return false;//Task - Создание провода
            if (!Upgrade_Task("2039b06f-0094-4a09-a84a-e091f26f875c", "e43d5c83-9215-47a9-b110-5f369e4b8d43", "", false)) return false;//Task - Создание ПКО из отгрузочной
            // Some tasks name earlier tasks by GUID: 2039b06f… is created at the line above and
            // referenced here, and 69ef0604… and fb01092b… are chained the same way, so these
            // calls must keep this order.
            if (!Upgrade_Task("69ef0604-b991-4f7b-ab57-a189324a9195", "", "2039b06f-0094-4a09-a84a-e091f26f875c", false)) return false;//Task - Создание заказного филя для отгрузочной
            if (!Upgrade_Task("fb01092b-bbc0-4d94-b61b-5c285707cc8b", "69ef0604-b991-4f7b-ab57-a189324a9195", "", false)) return false;//Task - Взаимодействия с другими модулями
            if (!Upgrade_Task("b25c3f20-7462-4205-9cc0-5ba09d3ad402", "fb01092b-bbc0-4d94-b61b-5c285707cc8b", "", false)) return false;//Task - Листы производства
            if (!Upgrade_Task("1da98a16-37cc-4934-9e31-97b254c27170", "", "e43d5c83-9215-47a9-b110-5f369e4b8d43", false)) return false;//Task - Рассчет задолженности по отгрузке
            if (!Upgrade_Task("0779bcba-90d8-49d4-a0fb-33fb25b44846", "dda04520-9eb8-4129-97ac-d87f336783a2", "", false)) return false;//Task - Доработка справочника #4
            if (!Upgrade_Task("9581a0fa-e3df-4266-b1e4-db040395a50f", "7f646fb6-4297-4cf2-8659-78ef14d0870e", "", false)) return false;//Task - Формирование счета фактуры
            if (!Upgrade_Task("cb63e1f1-134f-4967-b820-efe5e2588327", "9581a0fa-e3df-4266-b1e4-db040395a50f", "", false)) return false;
            if (!Upgrade_Task("e089cae7-c36a-416a-bd36-ce6f3b90ff9e", "", "2039b06f-0094-4a09-a84a-e091f26f875c", false)) return false;//Task - Создание заказного филя для кассового приходного ордера

            if (!Upgrade_Style("FormTransactionsLinks", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            // These styles target the analysis views rebuilt above, so they run after the views.
            if (!Upgrade_Style("ViewOA_AcceptOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperationsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ManagerialEntries", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // Rows in currency 1 with a missing or zero Rate are set to 1. Rows with a non-zero
            // rate are left unchanged, so the statement can run more than once. Its result is not
            // checked.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [Rate]=1 WHERE [OA_CurrenciesID]=1 AND ([Rate] IS NULL OR [Rate]=0) ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            return true;
        }
    }
}
