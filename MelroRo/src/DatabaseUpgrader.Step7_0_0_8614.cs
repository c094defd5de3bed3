/*
 * Upgrades a database schema and its stored configuration to version 7.0.0.8614 through one long,
 * ordered run of upgrade helpers on the partial DatabaseUpgrader class. Tables and columns come
 * first. Foreign keys and indexes that name those columns follow, then views that read them, then
 * macros, tasks, grid styles, salary field rows and salary accounts. Most column additions
 * tolerate failure by clearing ActiveDatabase's error. A failed reference, view creation, macro,
 * task or style step ends the method with false. The direct SQL near the end goes through
 * MyDORVOTRO_Tools with ActiveDatabase's connections, command timeout and transactions.
 */
using System.Data;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only when every checked step succeeds. The first checked failure returns
        /// false at once, so no later step runs and the earlier steps have already been issued. The
        /// method ignores the return values of Upgrade_AddRemoveTables, Upgrade_AddRemoveIndexes,
        /// Deleteiew, SetAddCostUnitAndGroupCodes, the first group of Upgrade_AddRemoveViewFields
        /// calls and RunSQLCommand, so failures in those calls never stop it.
        /// </summary>
        private bool UpgradeTo_7_0_0_8614()
        {
            // OA_Calendars is created first because OA_Employee and OA_CalendarsDedicatedDays
            // later get foreign keys to it, and ViewOA_Employee later reads its Name column.
            Upgrade_AddRemoveTables("OA_Calendars", true, false, true);
            // A failed column addition is not fatal here. ErrorClear resets ActiveDatabase's error
            // state so the next step starts clean, and the method carries on. Most column
            // additions below use the same pattern.
            if (!Upgrade_AddRemoveTableFields("OA_Calendars", "Name", "nvarchar(50)", "true", "''", true, false))
                ActiveDatabase.ErrorClear();
            // The index names the Name column, so it must come after the column addition above.
            Upgrade_AddRemoveIndexes("OA_Calendars", "IndxOA_Calendars1", "Name", true, true);

            // The column is added before the foreign key that uses it. If this addition fails and
            // its error is cleared, the reference below can still fail, and that failure does stop
            // the method.
            if (!Upgrade_AddRemoveTableFields("OA_Employee", "OA_CalendarsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // Unlike a column addition, a failed reference returns false. At this point both
            // OA_Employee.OA_CalendarsID and the OA_Calendars table must be in place.
            if (!Upgrade_AddRemoveReference("OA_Employee", "FK_OA_Employee_OA_Calendars", "OA_CalendarsID", "OA_Calendars", true))
                return false;

            Upgrade_AddRemoveTables("OA_CalendarsDedicatedDays", true, false, true);

            // These three fields pass the two-quote text '' in the fifth slot, as
            // OA_Calendars.Name does. From OA_Agreements on, the same slot gets an empty string
            // instead.
            if (!Upgrade_AddRemoveTableFields("OA_CalendarsDedicatedDays", "Date", "datetime", "true", "''", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_CalendarsDedicatedDays", "OA_CalendarsID", "int", "true", "''", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_CalendarsDedicatedDays", "Comment", "nvarchar(255)", "true", "''", true, false))
                ActiveDatabase.ErrorClear();

            // The key on OA_CalendarsID comes after that column's addition and after OA_Calendars
            // was created at the start of the method.
            if (!Upgrade_AddRemoveReference("OA_CalendarsDedicatedDays", "FK_OA_CalendarsDedicatedDays_OA_Calendars", "OA_CalendarsID", "OA_Calendars", true))
                return false;

            // This composite index covers Date and OA_CalendarsID, so it runs only after both
            // columns have been added.
            Upgrade_AddRemoveIndexes("OA_CalendarsDedicatedDays", "IndxOA_CalendarsDedicatedDays1", "Date, OA_CalendarsID", true, true);

            // OA_Agreements is created here and gets all of its columns before any of its four
            // references. OA_Entries and OA_Transactions later add foreign keys to it, so this
            // block must stay ahead of theirs.
            Upgrade_AddRemoveTables("OA_Agreements", true, false, true);

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Date", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Number", "nvarchar(50)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Comment", "nvarchar(255)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "CreateDate", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "LastUpdateDate", "datetime", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // numeric(38, 8) holds 38 digits in total, 8 of them after the decimal point, which
            // leaves up to 30 digits before it. OA_ItemGroup.FieldDouble and
            // OA_ManagerialEntries.Equivalent use the same type.
            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Amount", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "Close", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "OA_DebitorCreditorID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "OA_UsersID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "OA_DepartmentsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "OA_StatusID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Agreements", "DocumentNumber", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // These four references point at OA_DebitorCreditor, OA_Departments, OA_Status and
            // OA_Users. This method does not create those tables, so they must already exist, or
            // the method returns false here.
            if (!Upgrade_AddRemoveReference("OA_Agreements", "FK_OA_Agreements_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_Agreements", "FK_OA_Agreements_OA_Departments", "OA_DepartmentsID", "OA_Departments",true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_Agreements", "FK_OA_Agreements_OA_Status", "OA_StatusID", "OA_Status", true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_Agreements", "FK_OA_Agreements_OA_Users", "OA_UsersID", "OA_Users",true))
                return false;

            // OA_PurchasePlan is created before OA_ManagerialEntries and OA_Transactions add
            // OA_PurchasePlanID columns, and before OA_Transactions gets its foreign key to it.
            Upgrade_AddRemoveTables("OA_PurchasePlan", true, false, true);

            if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "Name", "nvarchar(100)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "Close", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_PurchasePlan", "Comment", "nvarchar(255)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The index on Name comes after the Name column is added just above.
            Upgrade_AddRemoveIndexes("OA_PurchasePlan", "IndxOA_PurchasePlan1", "Name", true, true);

            // OA_Entries gains five columns here. Of these, only OA_ManagerialEntriesIDCommitment
            // and OA_AgreementsID get foreign keys below.
            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_ManagerialEntriesIDCommitment", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_CostUnitIDApprovedBudget", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Entries", "BudgetTransactionDate", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_BudgetID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_AgreementsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // This reference passes false as its last argument, where every other reference call
            // passes true. What that flag selects is decided inside Upgrade_AddRemoveReference.
            if (!Upgrade_AddRemoveReference("OA_Entries", "FK_OA_Entries_OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntriesIDCommitment",
                                            "OA_ManagerialEntries", false))
                return false;

            // OA_Agreements has to exist already, and it does, because it was created and given
            // its columns earlier in this method.
            if (!Upgrade_AddRemoveReference("OA_Entries", "FK_OA_Entries_OA_Agreements", "OA_AgreementsID", "OA_Agreements", true))
                return false;

            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "FieldBoolean", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "FieldDouble", "numeric(38, 8)", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // OA_ManagerialEntries gains seven columns in this block and one more, Equivalent,
            // near the end of the method. Only OA_ItemGroupIDCommitment gets a foreign key here.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_TransactionsIDPurchasePlan", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_CostUnitIDCommitment", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_ItemGroupID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_ItemGroupIDCommitment", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_BudgetID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_PurchasePlanID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_AgreementsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The key named FK_OA_ManagerialEntries_OA_ItemGroup is built on
            // OA_ItemGroupIDCommitment, not on OA_ItemGroupID.
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_ItemGroup", "OA_ItemGroupIDCommitment",
                                            "OA_ItemGroup", true))
                return false;

            // OA_Transactions gets both columns before its references to the two tables created
            // above.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_PurchasePlanID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_AgreementsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_PurchasePlan", "OA_PurchasePlanID", "OA_PurchasePlan", true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_Agreements", "OA_AgreementsID", "OA_Agreements", true))
                return false;

            // The same index name, IndxOA_Entries1, is passed twice. The first call uses column
            // MainEntryID with last flag false. The second uses MainEntryID, OA_AccountsID with
            // last flag true. The second call runs against whatever state the first one leaves.
            Upgrade_AddRemoveIndexes("OA_Entries", "IndxOA_Entries1", "MainEntryID", false, false);
            Upgrade_AddRemoveIndexes("OA_Entries", "IndxOA_Entries1", "MainEntryID, OA_AccountsID", false, true);

            // This adds a "Cost unit code" field to the parameters views. The field reads Code
            // from OA_CostUnit through OA_CostUnitID, and the return values of these calls are not
            // checked.
            Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Cost unit code", "OA_CostUnitID",
                                        "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false,
                                        "Code", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ParametersBrief", "", "Cost unit code", "OA_CostUnitID",
                                        "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false,
                                        "Code", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            // The same helper is applied to three views, one after another.
            SetAddCostUnitAndGroupCodes("ViewOA_FixedAssets");
            SetAddCostUnitAndGroupCodes("ViewOA_Items");
            SetAddCostUnitAndGroupCodes("ViewOA_Service");
            // This ViewOA_Employee call differs from the two parameters-view calls above. It
            // passes "OA_CostUnitID" and 1 where they pass "" and 0, and false where they pass
            // true.
            Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Cost unit code", "OA_CostUnitID",
                                        "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false,
                                        "Code", "OA_CostUnit", "", "", false, "OA_CostUnitID", 1, false, false, true, "-1");

            // Calendar views are built only after their tables, columns, keys and index exist. A
            // failure here ends the upgrade.
            if (!AddUpdateView("ViewOA_Calendars", true))
                return false;

            if (!AddUpdateView("ViewOA_CalendarsDedicatedDays", true))
                return false;

            // Two ViewOA_Employee fields are built on OA_CalendarsID. The first exposes the id
            // itself. The second, "Calendar", takes Name from OA_Calendars, which relies on the
            // Name column added at the start.
            Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_CalendarsID", "OA_CalendarsID", "90c4674e-54f2-4faa-b53d-1689773bc14f",
                                        false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Calendar", "OA_CalendarsID", "90c4674e-54f2-4faa-b53d-1689773bc14f",
                                        false, false, false, false, "Name", "OA_Calendars", "", "", false, "", 0, false, true, true, "-1");

            // The agreement views come after OA_Agreements and its references are complete.
            if (!AddUpdateView("ViewOA_Agreements", true))
                return false;

            if (!AddUpdateView("ViewOA_AgreementItems", true))
                return false;

            // Three budget views are passed to Deleteiew before AddUpdateView builds them again.
            // The delete's result is ignored, so a failed delete does not stop the method, but the
            // AddUpdateView that follows it is checked.
            Deleteiew("ViewOA_BudgetEntries", true);

            if (!AddUpdateView("ViewOA_BudgetEntries", true))
                return false;

            Deleteiew("ViewOA_BudgetTransactionEntries", true);

            if (!AddUpdateView("ViewOA_BudgetTransactionEntries", true))
                return false;

            // The purchase-plan views come after OA_PurchasePlan and the OA_PurchasePlanID columns
            // on OA_ManagerialEntries and OA_Transactions are in place.
            if (!AddUpdateView("ViewOA_PurchasePlan", true))
                return false;

            if (!AddUpdateView("ViewOA_PurchasePlanEntries", true))
                return false;

            if (!AddUpdateView("ViewOA_PurchasePlanTransactionEntries", true))
                return false;

            Deleteiew("ViewOA_BudgetTransaction", true);

            if (!AddUpdateView("ViewOA_BudgetTransaction", true))
                return false;

            if (!AddUpdateView("ViewOA_PurchasePlanTransaction", true))
                return false;

            if (!AddUpdateView("ViewPurchasePlanResults", true))
                return false;

            if (!AddUpdateView("ViewOA_PurchasePlanCPVs", true))
                return false;

            if (!AddUpdateView("ViewOA_TransactionEntries", true))
                return false;

            // ViewOA_Entries is rebuilt after the new OA_Entries columns, references and index
            // changes.
            if (!AddUpdateView("ViewOA_Entries", true))
                return false;

            // Each Upgrade_Macro call passes a macro name, two strings and false. Only the
            // bulletin and business-trip report macros further down give "Salary" as the third
            // argument.
            if (!Upgrade_Macro("DashboardForAdministrator", "", "", false))
                return false;

            // Upgrade_Task takes two ids plus a third string. Several later calls pass, as their
            // second id, a value given as the first id of an earlier call, so keep this order when
            // editing the list.
            if (!Upgrade_Task("77E579E8-C984-40B6-A377-84C7F844C583", "59b143fa-447f-4a1d-85c5-3d0053cdcf97", "", false))
                return false;

            if (!Upgrade_Task("04cda260-84a4-4166-9c3e-cb91e3653f05", "5F8D0C12-68DB-41B6-8892-D2AD971FE287", "", false))
                return false;

            // The second id here is the first id of the call just above.
            if (!Upgrade_Task("7e2e57a5-a54d-4843-9341-1517fba0ccdc", "04cda260-84a4-4166-9c3e-cb91e3653f05", "", false))
                return false;

            if (!Upgrade_Task("95ea10d9-a821-44b3-b91e-1b96b02d3d83", "25DCA357-D350-499D-A121-17894F904530", "", false))
                return false;

            // This starts a chain of three calls, each passing the previous call's first id as its
            // own second id.
            if (!Upgrade_Task("705ac34f-cc28-471c-87ac-0ffda8dac76f", "95ea10d9-a821-44b3-b91e-1b96b02d3d83", "", false))
                return false;

            if (!Upgrade_Task("d392cbff-3dad-4604-8a16-73497cf13a7d", "705ac34f-cc28-471c-87ac-0ffda8dac76f", "", false))
                return false;

            if (!Upgrade_Task("1740182f-bb82-409b-bad3-4eb3c2745722", "d392cbff-3dad-4604-8a16-73497cf13a7d", "", false))
                return false;

            // The second id here is not given as a first id anywhere in this method.
            if (!Upgrade_Task("d88dc312-5f14-4abb-9097-21b0190c9d8d", "286725bf-4c03-4177-ac28-cc03717926d7", "", false))
                return false;

            if (!Upgrade_Task("641dbd6d-99b3-4ffe-9c2f-1812d2e4b156", "2650D78B-CA46-49FE-A86D-54E00EE444F4", "", false))
                return false;

            // The second id here is the first id of the call just above.
            if (!Upgrade_Task("A57E77E8-23E0-4DE5-8D91-1170A749BA04", "641dbd6d-99b3-4ffe-9c2f-1812d2e4b156", "", false))
                return false;

            if (!Upgrade_Task("99b800f3-5a2d-465a-841c-a42e2a5ac501", "84DE8539-2302-4F42-A290-452A2953AFCD", "", false))
                return false;

            if (!Upgrade_Task("9D7E22BB-A245-44CF-A904-2762D2235991", "25DCA357-D350-499D-A121-17894F904530", "", false))
                return false;

            // This call and the two after it form another chain. It starts from the first id of
            // the last call in the earlier chain of three.
            if (!Upgrade_Task("57e05b90-589c-402d-a9fd-67fb57eb1a81", "d392cbff-3dad-4604-8a16-73497cf13a7d", "", false))
                return false;

            if (!Upgrade_Task("f85dc107-f6b3-415c-9f45-14bc38e95f19", "57e05b90-589c-402d-a9fd-67fb57eb1a81", "", false))
                return false;

            if (!Upgrade_Task("3c3185a9-56fb-4d2a-b449-30007e5bb3c1", "f85dc107-f6b3-415c-9f45-14bc38e95f19", "", false))
                return false;

            // A failure updating this transaction type ends the upgrade like any other checked
            // step.
            if (!Upgrade_OA_TransactionTypes("001A7FFF-755E-4408-84ED-6B4B94ED0AE2"))
                return false; ;

            // Every style call gives a form or grid path, the base style StyleDorvotro and
            // StyleTypeENUM.GridStyle. Any single failure returns false.
            if (!Upgrade_Style("FormTransactionsUpdate/Entries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudget", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudgetEntries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanEntries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormAgreements", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudgetResults", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanResults", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudgetTransactions", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanTransactions", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // The three numbered paths are passed as three separate style targets.
            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/0", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/1", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/2", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/0", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/1", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlanTransactionUpdate/PurchasePlanTransactionEntries/2", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormAgreementsUpdate/AgreementItems/0", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormPurchasePlan", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormEmployeeAccrueds", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormFixedAssets", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormItems", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // This block holds macros that print or process existing documents. Each call is
            // checked the same way as the styles.
            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false))
                return false;

            if (!Upgrade_Macro("ViewOA_BusinessTrip_PrintAdvanceAccount", "", "", false))
                return false;

            if (!Upgrade_Macro("WriteOffAllItems", "", "", false))
                return false;

            if (!Upgrade_Macro("FormFixedAssets_Capitalization", "", "", false))
                return false;

            if (!Upgrade_Macro("FormBankTransfers_PrintOrder", "", "", false))
                return false;

            if (!Upgrade_Macro("FormBankTransferForeign_PrintOrder", "", "", false))
                return false;

            if (!Upgrade_Macro("FormCashIncomeOrders_PrintOrder", "", "", false))
                return false;

            if (!Upgrade_Macro("FormCashOutlayOrders_PrintOrder", "", "", false))
                return false;

            if (!Upgrade_Macro("FormEmployeeAccrueds_ImportSalaryValue", "", "", false))
                return false; ;

            // Unlike every other task call, this one leaves the second id empty and fills the
            // third argument.
            if (!Upgrade_Task("99eac687-f32c-42f5-bca8-e6fad0d89b42", "" , "74E12908-EE59-4329-8B8E-7DC64BB1FA44", false))
                return false;

            // From here on, a failed column addition returns false instead of clearing the error.
            // Equivalent, AP, AQ, AS and CalculateBulletinInSeparateReport must all be added for
            // the upgrade to succeed.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "Equivalent", "numeric(38, 8)", "true", "", true, false))
                return false;

            // The view is created before the style of the same name is applied below.
            if (!AddUpdateView("ViewOA_BusinessTripAnalize", true))
                return false;

            if (!Upgrade_Task("22b751db-e664-457f-95f0-058524dac95c", "5F8D0C12-68DB-41B6-8892-D2AD971FE287", "", false))
                return false;

            if (!Upgrade_Style("ViewOA_BusinessTripAnalize", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // The AP column, its view field and its OA_SalaryAccruedFields row are added in that
            // order. The view-field step is checked, which is not the case for the earlier
            // view-field calls.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AP", "nvarchar(255)", "true", "", true, false))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AP", "AP", "C805223B-BA2D-49BA-B202-63BF832285A4", false,
                                            false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // This inserts the field's descriptor row with RepeatableField 'True'. No lookup runs
            // first, unlike the salary accounts below. The insert's result is ignored, so a failed
            // insert does not stop the method.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AP',N'დარიცხული ხელფასის ვალუტა','True')", 
                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AQ", "numeric(38, 8)", "true", "", true, false))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AQ", "AQ", "C805223B-BA2D-49BA-B202-63BF832285A4", false,
                                false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // AQ gets the same three steps as AP, but with RepeatableField 'False'.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AQ',N'მივლინება','False')", 
                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AS", "numeric(38, 8)", "true", "", true, false))
                return false;

            // The result view passes a different third id argument from the accrued view calls
            // above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AS", "AS", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false,
                                            false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // Result fields go to OA_SalaryResultFields, which has an EnablePrint column where the
            // accrued table has RepeatableField.
            MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'AS',N'მივლინება','True')", 
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 


            // Each of the next four blocks looks up an OA_SalaryAccounts row by Name and inserts
            // one only when none is found. STR is both the lookup value and the stored Name.
            string STR = "Business trip";
            string S = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + STR + "'", ActiveDatabase.DBCeConnection, 
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A value of 0 from GetIntValue is treated as no account with this name. The insert
            // then runs only in that case, so a repeated run does not add a second row for a name
            // that already has a nonzero id.
            if (MyDORVOTRO_Tools.GetIntValue(S) == 0) 
            { 

                // This description is kept when DatabaseLanguage matches none of the cases below.
                string DClnt = "მივლინების დარიცხვის ანგარიში"; 

                // For example, language "1" with STR "Business trip" stores Description "Business
                // trip". Language "2" stores the Russian text. Any other value, such as "0", keeps
                // the default set above.
                switch (ActiveDatabase.DatabaseLanguage)
                { 
                    case @"1": DClnt = STR; break; 
                    case @"2": DClnt = "Командировка"; break; 
                } 
    
                // New accounts are stored with CreateSubAccounts 'False' and IsDefault 'True'.
                // Name and description are joined into the SQL text, and the insert's result is
                // not checked.
                MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + STR + "',N'" + DClnt + "','False','True')", 
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 
            }

            // STR and S are reused here, and the block repeats the lookup-then-insert shape for
            // the next account name.
            STR = "Business trip expence";
            S = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + STR + "'", ActiveDatabase.DBCeConnection, 
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(S) == 0) 
            { 

                string DClnt = "მივლინების ხარჯის ანგარიში"; 

                switch (ActiveDatabase.DatabaseLanguage)
                { 
                    case @"1": DClnt = STR; break; 
                    case @"2": DClnt = "Расходы на командировку"; break; 
                } 

                MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + STR + "',N'" + DClnt + "','False','True')", 
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 
            }

            // The same shape runs for the bulletin account, with its own default description and
            // Russian text.
            STR = "Bulletin";
            S = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + STR + "'", ActiveDatabase.DBCeConnection, 
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(S) == 0) 
            { 

                string DClnt = "ბიულეტენის დარიცხვის ანგარიში"; 

                switch (ActiveDatabase.DatabaseLanguage)
                { 
                    case @"1": DClnt = STR; break; 
                    case @"2": DClnt = "Бюллетень"; break; 
                } 

                MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + STR + "',N'" + DClnt + "','False','True')", 
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 
            }

            // This is the last of the four account blocks. Like the others, it inserts only when
            // the lookup returns 0.
            STR = "Bulletin expence";
            S = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + STR + "'", ActiveDatabase.DBCeConnection, 
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(S) == 0) 
            { 

                string DClnt = "ბიულეტენის ხარჯის ანგარიში"; 

                switch (ActiveDatabase.DatabaseLanguage)
                { 
                    case @"1": DClnt = STR; break; 
                    case @"2": DClnt = "Расходы на бюллетень"; break; 
                } 

                MyDORVOTRO_Tools.RunSQLCommand(@"INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + STR + "',N'" + DClnt + "','False','True')", 
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); 
            }

            // This column must be added; a failure returns false rather than clearing the error.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryParameters", "CalculateBulletinInSeparateReport", "BIT", "true", "", true, false))
                return false;

            // This report macro and BusinesstripAccruedReport pass "Salary" as the third argument.
            // The other salary macros pass an empty string.
            if (!Upgrade_Macro("BulletinAccruedReport", "", "Salary", false))
                return false;

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
                return false;

            if (!Upgrade_Macro("BusinesstripAccruedReport", "", "Salary", false))
                return false;

            if (!Upgrade_Macro("SalaryAdditionalParameters", "", "", false))
                return false;

            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
                return false;

            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false))
                return false;

            // The calendar grid styles are applied after ViewOA_Calendars and
            // ViewOA_CalendarsDedicatedDays have been created.
            if (!Upgrade_Style("FormEmployeeAccrueds/CalendarsDedicatedDays", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormCalendarsUpdate/CalendarsDedicatedDays", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormCalendars", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormEntries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // This call applies StyleDorvotro as the base to other style names, not to form paths.
            if (!Upgrade_Style("StyleDorvotroBreaf", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("StyleDorvotroShowCorrAccount", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            // The style for this path was already applied earlier in the method. This second call
            // passes the same arguments and is checked the same way.
            if (!Upgrade_Style("FormTransactionsUpdate/Entries", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            
            if (!Upgrade_Style("FormStatus", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("ViewOA_PurchasePlanCPVs", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormAgreementsUpdate/AgreementItems", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Macro("UploadAdvanceVAT", "", "", false))
                return false;

            if (!Upgrade_Style("FormSalaryResults", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;
            
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle))
                return false;



            // This task id was passed earlier with a second id. Here the call gives empty strings
            // for both other arguments, and it is the last configuration step.
            if (!Upgrade_Task("22b751db-e664-457f-95f0-058524dac95c", "", "", false))
                return false;

            // This line is reached only when every checked step above has succeeded.
            return true;
        }
    }
}
