/*
 * Runs the 7.0.0.10127 upgrade step. It starts with several Upgrade_Macro calls and one
 * Upgrade_Task call, then adds two numeric(38, 8) columns, OA_G and OA_H, to both
 * OA_SalaryAccrueds and OA_SalaryResults. For each column it adds the table field, registers the
 * matching view field, and then inserts a descriptor row into the corresponding fields table. Any
 * false result from an Upgrade_ helper ends the step with false. A final Upgrade_Macro call runs
 * after every column is in place.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        bool UpgradeTo_7_0_0_10127()
        {

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormInventoryOperations_ImportFromExcel", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "", false)) { return false; }

            if (!Upgrade_Macro("YearExperienceBulletinReport", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormInventoryOperations_AddMissedInventory", "", "", false)) { return false; }


            if (!Upgrade_Task("72d2a8ad-3748-474c-956e-115b6b3a7258",
                "0cb818cf-857d-4e6b-99ec-3108da5f027b", "", true)) { return false; }

            // The view field call below refers to this new OA_G column, so it comes after the
            // column is added.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_G", "numeric(38, 8)", "true", "", true, false)) { return false; }

            // Passes OA_G for both name arguments together with the view identifier
            // C805223B-BA2D-49BA-B202-63BF832285A4, which the OA_H call below reuses for the same
            // view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_G", "OA_G", "C805223B-BA2D-49BA-B202-63BF832285A4",
                false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // Inserts the OA_G descriptor into OA_SalaryAccruedFields with RepeatableField set to
            // 'False'. The call passes both the compact (DBCeConnection, oCeTrans) and server
            // (DBConnection, oTrans) connections and transactions from ActiveDatabase. Its return
            // value is not tested, so the step continues whatever the insert's outcome.
            this.MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_G',N'წელთა ნამსახურობა (თვე)','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_H", "numeric(38, 8)", "true", "", true, false)) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_H", "OA_H", "C805223B-BA2D-49BA-B202-63BF832285A4",
               false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            this.MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_H',N'წელთა ნამსახურობა (დღე)','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // The same pair of columns is now added to OA_SalaryResults, and ViewOA_SalaryResults
            // gets its own view identifier, C706FDB3-4C09-4BF5-AC39-F22FBD165C48.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_G", "numeric(38, 8)", "true", "", true, false)) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_G", "OA_G", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48",
                false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // Rows in OA_SalaryResultFields carry an EnablePrint flag in place of RepeatableField,
            // and it is set to 'True' for both new columns.
            this.MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_G',N'წელთა ნამსახურობა (თვე)','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_H", "numeric(38, 8)", "true", "", true, false)) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_H", "OA_H", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48",
               false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            this.MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_H',N'წელთა ნამსახურობა (დღე)','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // This call comes after the new columns and their descriptor rows exist.
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false)) { return false; }

            return true;
        }
    }
}
