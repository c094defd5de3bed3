/*
 * Runs the 7.0.0.10133 upgrade step. It first builds table OA_CalendarsWeekWorkingDays with an
 * OA_CalendarsID column, a WorkingDays column, a foreign key to OA_Calendars and an index, then
 * fills one row for each calendar that has none. After that it applies a grid style and makes
 * several Upgrade_Macro calls, one Upgrade_Task call and one Upgrade_OA_TransactionTypes call. The
 * table and column calls do not stop the step on failure, while the reference, index, style and
 * later calls end it with false.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        bool UpgradeTo_7_0_0_10133()
        {

            // The result of Upgrade_AddRemoveTables is not tested, so the step goes on to add
            // columns whatever the table call returned.
            this.Upgrade_AddRemoveTables("OA_CalendarsWeekWorkingDays", true, false, true);

            // On a false result the step calls ActiveDatabase.ErrorClear and continues instead of
            // returning false, and the WorkingDays column below is handled the same way.
            if (!this.Upgrade_AddRemoveTableFields("OA_CalendarsWeekWorkingDays", "OA_CalendarsID", "int", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

            if (!this.Upgrade_AddRemoveTableFields("OA_CalendarsWeekWorkingDays", "WorkingDays", "tinyint", "true", "", true, false)) { ActiveDatabase.ErrorClear(); }

            // The foreign key and the index both use OA_CalendarsID, so they must follow the
            // column additions.
            if (!this.Upgrade_AddRemoveReference("OA_CalendarsWeekWorkingDays",
            "FK_OA_CalendarsWeekWorkingDays_OA_Calendars", "OA_CalendarsID", "OA_Calendars", true)) { return false; }

            if (!this.Upgrade_AddRemoveIndexes("OA_CalendarsWeekWorkingDays",
           "IndxOA_CalendarsWeekWorkingDays1", "OA_CalendarsID", true, true)) { return false; }

            // The LEFT JOIN with the IS NULL filter picks only calendars that have no row yet, so
            // each of them gets one row with WorkingDays 62 and existing rows stay untouched. For
            // example, with calendars 1, 2 and 3 and a row only for 2, rows are added for 1 and 3.
            this.MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO OA_CalendarsWeekWorkingDays (OA_CalendarsID, WorkingDays) " +
                " SELECT a.[OA_CalendarsID], 62 AS [WorkingDays] FROM [OA_Calendars] AS a LEFT JOIN [OA_CalendarsWeekWorkingDays] AS b ON a.OA_CalendarsID = b.[OA_CalendarsID] WHERE b.[OA_CalendarsID] IS NULL ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!this.Upgrade_Style("FormCalendarsUpdate/CalendarsDedicatedDays", "StyleDorvotro", StyleTypeENUM.GridStyle)) { return false; }

            if (!Upgrade_Macro("ExpenseIncomeFromExcel", "", "", false)) { return false; }

            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForLiberty", "", "", false)) { return false; }

            if (!Upgrade_Task("a241f898-e396-4728-80aa-68248626d78d", "bb2400bf-ae23-40d6-9a1f-f6ed506cf1c8", "", true)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "", false)) { return false; }

            if (!Upgrade_OA_TransactionTypes("0051A2C5-D721-438D-A419-44CDC44589EA")) { return false; }

            return true;
        }
    }
}
