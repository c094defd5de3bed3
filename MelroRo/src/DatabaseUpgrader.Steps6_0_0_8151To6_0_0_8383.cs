/*
 * Holds the database upgrade steps for two versions, plus small helpers that rewrite data in
 * OA_Transactions or a view's filter. Each UpgradeTo_ method updates the progress display and
 * status label, then calls the table-column, view-field, macro and style helpers in a fixed order.
 * It returns false at the first guarded call that reports failure, so no later step runs. Plain
 * UPDATE statements go through MyORIS_Tools.RunSQLCommand with both ActiveDatabase connections,
 * its command timeout and its current transaction objects. Within each method, table columns are
 * added before the view fields and UPDATE statements in it that name those columns.
 */
using System;
using OA_BusinessObject;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.ServiceProcess;
using VELVETRO;


namespace MelroRo
{
    /// <summary>
    /// Class provide my funtionality for change Database
    /// </summary>
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Rewrites a view's filter with two Upgrade_AddRemoveViewFields calls on a placeholder
        /// OA_TMP_Field entry. The first call passes "-1" as the last argument with the flag before
        /// it true, and the second passes the captured filter with that flag false. If the first
        /// call fails, the method returns false and the second never runs; the result is true only
        /// when both calls succeed.
        /// </summary>
        private bool ChangeViewFilter(string ViewName)
        {
            // The filter is read before either call, so the second call receives the value as it
            // stood when the method started. A null ViewName becomes an empty string and single
            // quotes are doubled; for example O'Neil gives WHERE [ViewName]=N'O''Neil'. The read
            // uses InitDatabase's connections and timeout, not ActiveDatabase's, with null passed
            // for both transactions.
            string filter = MyORIS_Tools.GetValue("Filter", "OA_Views", "WHERE [ViewName]=N'" + (ViewName ?? "").Replace("'", "''") + "'", InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.ConnectionTimeout, null, null);

            //проставить пустой фильтр
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_TMP_Field", "OA_TransactionTypesID", "1234567890", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            //проставить обратно значение фильтра
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_TMP_Field", "OA_TransactionTypesID", "1234567890", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, filter))
                return false;


            // Reached only after both view-field calls have returned true.
            return true;
        }

        /// <summary>
        /// Copies SupplyOperationReceiverID into ReceiverID on every transaction whose type row
        /// carries the GUID in the subquery; transactions of other types are not touched. Running
        /// it twice gives the same result as once, because the source column is never changed.
        /// </summary>
        private bool RemoveSupplyOperationReceiverID()
        {
            // The ActiveDatabase transaction objects are passed along with both connections, so
            // this UPDATE goes through the same objects as the other statements in the upgrade.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [ReceiverID]=[SupplyOperationReceiverID] " +
                "WHERE [OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] " +
                    "WHERE [GUID] = N'51FB3A8D-1B84-4668-B7F9-1F69D269E9B6')",
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, false,
                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The result is true whatever the UPDATE did, because no value from RunSQLCommand is
            // read here.
            return true;
        }

        /// <summary>
        /// Замена адреса в документе с удалением поля адреса
        /// </summary>
        private bool RemoveAddressID(string ViewName, string ViewDescriptionForDelete, string FieldForDelete, string FieldForInsert, string OperGUID, string ViewFieldGUID)
        {
            // Built in one step so identifier and literal escaping happen before the text reaches
            // RunSQLCommand.
            string sSQL;

            // Copies FieldForDelete into FieldForInsert for transactions whose type has GUID
            // OperGUID. Column names have ']' doubled and the GUID has '\'' doubled, with null
            // treated as empty. For example, FieldForInsert "A", FieldForDelete "B]x" and OperGUID
            // "g'1" give SET [A]=[B]]x] ... [GUID] = N'g''1'.
            sSQL = "UPDATE [OA_Transactions] SET [" + (FieldForInsert ?? "").Replace("]", "]]") + "]=[" + (FieldForDelete ?? "").Replace("]", "]]") + "] " +
                "WHERE [OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] " +
                    "WHERE [GUID] = N'" + (OperGUID ?? "").Replace("'", "''") + "')";

            // Runs with the same ActiveDatabase connections, timeout and transactions as
            // RemoveSupplyOperationReceiverID.
            MyORIS_Tools.RunSQLCommand(sSQL,
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, false,
                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // As in RemoveSupplyOperationReceiverID, the method reports true regardless of how the
            // statement ran.
            return true;
        }

        /// <summary>
        /// Upgrade step for 6.0.0.8383. It adds columns to OA_TaskMenu, OA_Views,
        /// OA_ViewPermissions, OA_Transactions and OA_Country, and then the view fields that name
        /// them. It then passes macro and style names to their helpers, runs one fix-up UPDATE, and
        /// finally calls the country-code and default-flag routines. Any guarded call that returns
        /// false ends the method with false, leaving the steps after it undone.
        /// </summary>
        private bool UpgradeTo_6_0_0_8383()
        {
            /*обновление mdb*/
            MyORIS_Interface.Progress(-1);
            // The label is set before any change, so after a failure it still shows which upgrade
            // was running.
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.8383");

            /*Client*/
            #region "Client"

            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "ViewName", "nvarchar(100)", "True", "", true, false))
                return false;

            // IsDefault is added to OA_Views here, so it exists before SetViewDefault runs near
            // the end of this method.
            if (!Upgrade_AddRemoveTableFields("OA_Views", "IsDefault", "bit", "True", "", true, false))
                return false;

            /*удаление не понятно откуда взялось*/
            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "IsDefailt", "bit", "True", "", false, true))
                return false;

            // IsDefailt was just passed with the last two flags reversed (false, true) compared
            // with every addition here. Only after that call does IsDefault go to OA_TaskMenu with
            // true, false, ahead of SetTaskMenuDefault below.
            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "IsDefault", "bit", "True", "", true, false))
                return false;

            /*доступы*/
            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "DenyRead", "bit", "True", "", true, false))
                return false;

            // The four Deny* bit columns and the three XML_*Condition ntext columns are handled
            // one call at a time. A failure part way leaves the earlier calls of this group
            // already done and skips the rest.
            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "DenyInsert", "bit", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "DenyUpdate", "bit", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "DenyDelete", "bit", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "XML_InsertCondition", "ntext", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "XML_UpdateCondition", "ntext", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ViewPermissions", "XML_DeleteCondition", "ntext", "True", "", true, false))
                return false;

            /*new*/
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "RegistrationCountryCode", "nvarchar(2)", "True", "", true, false))
                return false;

            // Uses the same nvarchar(2) width as RegistrationCountryCode above and
            // OA_Country.CountryCode below; City is 50 wide and ReportingValue 3.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "CountryCode", "nvarchar(2)", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "City", "nvarchar(50)", "True", "", true, false))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ReportingValue", "nvarchar(3)", "True", "", true, false))
                return false;

            // OA_Country.CountryCode is added in the Client region, before the ViewOA_Country
            // field that names it and before UpdateCountryCodes runs in the Server region.
            if (!Upgrade_AddRemoveTableFields("OA_Country", "CountryCode", "nvarchar(2)", "True", "", true, false))
                return false;


            #region "Views & ViewFields"

            /*ViewOA_BankTransferForeign*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "Registration country code",
                    "RegistrationCountryCode", "e8a842f6-023e-43bd-b2d7-117cfabf4bb9",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // Each of these ViewOA_BankTransferForeign entries names one of the OA_Transactions
            // columns added just above. Each passes its own GUID string, with 0 and the same flag
            // pattern.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "Country code",
                    "CountryCode", "15f74f46-8e77-4d78-b2e6-0708e30b12fe",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "City",
                    "City", "4969ebdc-7d56-4830-bffe-81d5cc7ae3b7",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "Reporting value",
                    "ReportingValue", "2c4f55b3-7158-486d-b9f9-cbf5f311bf43",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*ViewOA_Country*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_Country", "", "Country code",
                    "CountryCode", "e88ee1f0-a9ef-43a5-b8ce-160f969920b9",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*ViewOA_TaskMenu*/

            /*Представление меню - не имеет смысла, лучше, чтобы было*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Is default",
                    "", "",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1"))
                return false;


            // The "Is default" description is sent twice. The first call has no field name or GUID
            // and all three trailing flags false; this one names IsDefault, has a GUID and sets
            // the last flag true.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Is default",
                    "IsDefault", "e3c6ef67-37c2-497e-a6c3-a863415166bf",
                    false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            #endregion


            #endregion

            /*Server*/
            #region "Server"

            #region "Макросы по кнопкам"

            /*курсы*/
            if (!Upgrade_Macro("FormCurrencyRates_DownloadCurrencyRate", "", "", false))
                return false;

            /*код*/
            if (!Upgrade_Macro("FormManufacturingExecutions_Execute", "", "", false))
                return false;

            // The macro calls pass only a name, with empty second and third arguments and false.
            // Each can stop the upgrade when it returns false.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
                return false;

            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false))
                return false;

            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false))
                return false;

            if (!Upgrade_Macro("FormReturnFromCustomers_UploadWaybill", "", "", false))
                return false;

            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false))
                return false;

            /*Переоценка*/
            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false))
                return false;

            if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false))
                return false;

            if (!Upgrade_Macro("RevaluateOneAccountBalance", "", "", false))
                return false;

            if (!Upgrade_Macro("RevaluateOneAccountBalance2", "", "", false))
                return false;

            if (!Upgrade_Macro("RevaluateOneAccountBalance2", "", "", false))
                return false;

            // This is the only macro call here with non-empty second and third arguments:
            // RevaluateOneAccountBalance2 and "Revaluate".
            if (!Upgrade_Macro("RevaluateEquivalentBalancesByEquivalent2", "RevaluateOneAccountBalance2", "Revaluate", false))
                return false;

            /*C переоценкой амортизации*/
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
                return false;


            #endregion


            #region "Методы стилей"

            // Style targets are either a bare form name or a form name and an inner name joined by
            // '/', such as FormPermissions/ViewList. Every call passes "StyleOris" and GridStyle.
            if (!Upgrade_Style("FormPermissions/ViewList", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormSupplyOperations", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormTransactions", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormVATInvoiceDetails", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormVATInvoiceDetailsWaybill", "StyleOris", StyleTypeENUM.GridStyle))
                return false;


            #endregion


            #region "Исправить флаг обновления"

            /*исправить номер в связанном документе [OA_ViewFields].[FieldUpdateType]=12*/
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] " +
                     "SET [FieldUpdateType]=12 " +
                     "WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] " +
                     "	WHERE [ViewName]=N'ViewOA_TransactionEntries') AND " +
                     "	[Description]=N'Related document number'",
                  ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                  ActiveDatabase.CommandTimeout, false,
                  ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            #endregion


            #region "Обновление стран"

            // Called without an if-guard, so unlike the steps above it does not end the method
            // with false. It runs after OA_Transactions and OA_Country have their CountryCode
            // columns.
            UpdateCountryCodes();

            #endregion


            #region "Установить флаг по умолчанию на представения первого уровня"

            // Runs only after the IsDefault column has been added to OA_Views earlier in this
            // method.
            SetViewDefault();
            // Runs only after the IsDefault column has been added to OA_TaskMenu earlier in this
            // method.
            SetTaskMenuDefault();

            #endregion

            #endregion

            // Reached only when every guarded call in the method returned true.
            return true;
        }

        /// <summary>
        /// Upgrade step for 6.0.0.8151. It adds one view field to ViewAllStartBalances and then
        /// adds VATType-style int columns to parameters, counterparties, items, transactions and
        /// managerial entries. Next come the matching view fields, then NULL VATType values are set
        /// to 0, and macro and style names are passed to their helpers. It ends by renaming a menu
        /// entry and recording the version in News, and a failed guarded call returns false before
        /// any of the later work.
        /// </summary>
        private bool UpgradeTo_6_0_0_8151()
        {
            /*обновление mdb*/
            MyORIS_Interface.Progress(-1);
            // The status label is set before the ViewAllStartBalances field, the first change made
            // here.
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.8151");

            /*Client*/
            #region "Client"

            /*Таблиц нет - обновление через представления*/

            /*Views*/
            if (!Upgrade_AddRemoveViewFields("ViewAllStartBalances", "", "Type", "OA_AccountsID",
                    "756241ec-8f07-41bf-bc74-ee155f84f047",
                    false, false, false, false, "Type",
                    "OA_Accounts", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            #endregion


            /*Server*/
            #region "Server"


            /*Входящие таблицы*/
            /*Организация*/
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "VATType", "int", "True", "", true, false))
                return false;

            /*Контрагенты*/
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "VATType", "int", "True", "", true, false))
                return false;

            /*Товар*/
            if (!Upgrade_AddRemoveTableFields("OA_Items", "VATType", "int", "True", "", true, false))
                return false;


            /*Документы*/
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OwnerVATType", "int", "True", "", true, false))
                return false;

            /*Проводки*/
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ItemVATType", "int", "True", "", true, false))
                return false;
            // The three OA_ManagerialEntries columns are added in sequence, and
            // SupplierItemVATType and RSItemVATType precede the item view fields below that name
            // them.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "SupplierItemVATType", "int", "True", "", true, false))
                return false;
            // RSItemVATType must exist before the RS item VAT type fields on the supply,
            // return-from-customer and transfer item views.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "RSItemVATType", "int", "True", "", true, false))
                return false;


            /*Пересчет НДС*/
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "DebitorCreditorVATType", "int", "True", "", true, false))
                return false;


            /*Входящие представления*/
            /*Организация*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "VAT type",
                    "VATType", "fd6a0661-d7d2-453a-a42a-2eecffb69933",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*Контрагенты*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "VAT type",
                    "VATType", "0e59e57f-99d1-4857-a656-c758c886c74c",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Person and counterparty views each get their own VAT type entry over the same
            // VATType column name, each with its own GUID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "VAT type",
                    "VATType", "6b075601-7db4-45c9-a89b-e8b66f18bb60",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            // Same column, description and flags as the two calls above, but on
            // ViewOA_DebitorCreditors.
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "VAT type",
                    "VATType", "591d06e6-988c-47ae-8b68-365eca87f9ab",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*Товар*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "VAT type",
                    "VATType", "c76f45ae-14ac-4908-8ebb-5d8d4ac0e3f3",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*ОС*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "VAT type",
                    "VATType", "a5d61d5e-0cbc-496c-8be9-ae0b2a43f657",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*Услуги*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_Service", "", "VAT type",
                    "VATType", "14689682-321c-45b8-9fa8-f1b53ec78e51",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            /*Действия*/
            /*В документах*/
            /*Счет на оплату поставщику*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item VAT type",
                    "ItemVATType", "1a678c15-eea0-4dbf-875d-2a18d4da99a7",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Приход от поставщика*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item VAT type",
                    "ItemVATType", "42385d5f-3925-47aa-84c1-66afe2bbf5e1",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Приемка*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItems", "", "Item VAT type",
                    "ItemVATType", "e6a5ff22-f1c1-4685-8ede-b151f799c6d3",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Возврат поставщику*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Item VAT type",
                    "ItemVATType", "8df61576-72a3-4670-a4c4-64c48d3a9e68",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Возврат от покупателя*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Item VAT type",
                    "ItemVATType", "baed4cf6-9705-4330-afa9-ea2afee0dfe0",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;



            /*Наши реквизиты*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Owner VAT type",
                    "OwnerVATType", "839f9a9f-7e50-4b61-818a-9bbe1270dfd6",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Реквизиты контрагента*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "DebitorCreditor VAT type",
                    "DebitorCreditorVATType", "bd3bbb6e-1184-4a15-94ee-3ca31e174ea6",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            /*Приход от поставщика*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Owner VAT type",
                    "OwnerVATType", "3e1a2c2c-5efc-4fe1-a71f-468cd4429c82",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // Header views get an Owner and a DebitorCreditor VAT type pair, both passing 1 where
            // the earlier parameter and item views pass 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "DebitorCreditor VAT type",
                    "DebitorCreditorVATType", "43ffa3d2-239d-4ce2-84d7-b5361e503cc4",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // RS and supplier item entries pass 20 where the other VAT entries pass 0 or 1, and
            // false as the second-to-last flag.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "RS item VAT type",
                    "RSItemVATType", "bef1d50c-9189-40c3-b113-ac24fe9f1ad2",
                    false, false, false, false, "", "",
                    "", "", false, "", 20, false, false, true, "-1"))
                return false;


            /*Приемка*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "Owner VAT type",
                    "OwnerVATType", "fc956710-00e3-4ce3-bd61-02568c1b214b",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // Mirrors the supply-operation pair for ViewOA_AcceptOperations, naming the
            // OwnerVATType and DebitorCreditorVATType columns added above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperations", "", "DebitorCreditor VAT type",
                    "DebitorCreditorVATType", "3e9d6aef-b00c-4238-a0d8-3a40ca33fac7",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // Uses the same 20 and false, true pattern as the RS item entry on supply operations,
            // but names SupplierItemVATType.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItems", "", "Supplier item VAT type",
                    "SupplierItemVATType", "5170fd8b-b48b-4c5e-b8ca-88580fe1ab43",
                    false, false, false, false, "", "",
                    "", "", false, "", 20, false, false, true, "-1"))
                return false;


            /*Возврат поставщику*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "Owner VAT type",
                    "OwnerVATType", "1c4bb5a7-a36b-45fb-af41-6ad4a4ed044c",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;
            // The DebitorCreditor counterpart of the Owner entry just above, on the
            // return-to-supplier header view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperations", "", "DebitorCreditor VAT type",
                    "DebitorCreditorVATType", "406c702b-2179-4d67-b7d3-8b70aa51543a",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // Supplier item VAT type on return-to-supplier items follows the 20, false, true
            // pattern of the accept-operation items.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationItems", "", "Supplier item VAT type",
                    "SupplierItemVATType", "15808137-79cb-43b0-99c3-e95618e19559",
                    false, false, false, false, "", "",
                    "", "", false, "", 20, false, false, true, "-1"))
                return false;


            /*Возврат от покупателя*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Owner VAT type",
                    "OwnerVATType", "5b1e28b0-e060-4acc-acfc-ec3ef4fafdc5",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;
            // The DebitorCreditor VAT type entry for the return-from-customer header view, with
            // the same arguments as the other header pairs.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "DebitorCreditor VAT type",
                    "DebitorCreditorVATType", "576543d6-d28d-401e-9f47-c1610dc38667",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // RS item VAT type on return-from-customer items, again with 20 and false, true.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "RS item VAT type",
                    "RSItemVATType", "b5c7568b-c054-4141-bcc8-1f9168751e11",
                    false, false, false, false, "", "",
                    "", "", false, "", 20, false, false, true, "-1"))
                return false;

            /*Перемещение*/
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "Item VAT type",
                    "ItemVATType", "787f1dd4-cad1-4114-9caa-c499b88379a0",
                    false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1"))
                return false;

            // The transfer item RS entry passes 20 like the other RS and supplier entries, but
            // keeps true, true as the last two flags.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItems", "", "RS item VAT type",
                    "RSItemVATType", "7478fe35-0693-49c9-9436-a64bf495aac6",
                    false, false, false, false, "", "",
                    "", "", false, "", 20, false, true, true, "-1"))
                return false;

            #endregion


            #region "Обнуление NULL"

            /*Организация*/
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Parameters] SET [VATType]=0 WHERE [VATType] IS NULL",
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, false,
                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            /*Товар*/
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET [VATType]=0 WHERE [VATType] IS NULL",
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, false,
                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            /*Контрагенты*/
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_DebitorCreditor] SET [VATType]=0 WHERE [VATType] IS NULL",
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, false,
                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            #endregion


            #region "Обновление кода"

            /*код*/
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
                return false;
            // Runs right after SalaryAccruedReport, and a false result stops the method before the
            // SupplierCode column is added.
            if (!Upgrade_Macro("Exchange", "", "", false))
                return false;


            // SupplierCode is added to OA_Transactions immediately before the
            // ViewOA_ProformaInvoices field that names it.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "SupplierCode",
                "nvarchar(50)", "True", "", true, false))
                return false;

            // This view field is added only after the SupplierCode column call above has
            // succeeded.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Supplier code",
                    "SupplierCode", "ee398003-2a8e-4f24-8796-17fd61973ede",
                    false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // The AF entry uses 0 and ends with false, true, the same trailing pattern as the
            // IsDefault entry on ViewOA_TaskMenu in the later upgrade.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AF",
                   "AF", "e587d908-9179-480a-be24-b5f6704fcddc",
                   false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;


            /*переделанный код*/
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false))
                return false;

            // These macro names are passed exactly as written and used as keys for Upgrade_Macro.
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false))
                return false;

            // The macro name contains a space and is passed unchanged.
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download waybill", "", "", false))
                return false;

            // The two acceptance-operation macro calls around this line run in the order shown,
            // each able to end the method.
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false))
                return false;

            // Runs between the two FormAcceptOperations_VATDownload calls.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false))
                return false;

            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false))
                return false;

            // The same name is also passed in the 6.0.0.8383 step, so a database going through
            // both upgrades reaches Upgrade_Macro with it twice.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
                return false;

            // Each of these four style targets joins a form name and an inner name with '/', and
            // all pass "StyleOris" and GridStyle.
            if (!Upgrade_Style("FormAcceptOperationUpdate/AcceptOperationItems", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Style path for the supply-operation update form, handled like the one above.
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Style path for the return-to-supplier update form.
            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Last guarded call before the menu rename, so a false result here leaves the rename
            // and the News entry undone.
            if (!Upgrade_Style("FormReturnFromCustomerOperationUpdate/ReturnFromCustomer", "StyleOris", StyleTypeENUM.GridStyle))
                return false;





            #endregion


            #region "Удлаение имени"

            // Only rows whose MenuText is exactly 'Country' change. Rerunning matches nothing,
            // because those rows now read 'Countries'.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] " +
                     "SET [MenuText]='Countries' " +
                     "WHERE [MenuText] = 'Country'",
                  ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                  ActiveDatabase.CommandTimeout, false,
                  ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            #endregion

            // The version tag is added only after every guarded step has succeeded, since any
            // false result returns before this line.
            News.Add("6_0_0_8151");

            // Returned after the News entry, so true means the whole sequence ran.
            return true;
        }

    }
}
