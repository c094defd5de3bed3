/*
 * Brings an existing database through the 7_0_0_10173 upgrade step by running one fixed sequence
 * of schema and content changes against ActiveDatabase. Most steps go through the Upgrade_* and
 * AddUpdateView helpers, whose false return ends the sequence at once. Raw SQL goes through
 * MyORIS_Tools using the active connections and transactions. The salary accrual and result tables
 * each gain numeric columns. Each column is added to its table, then exposed in its view, then
 * registered in a field list, in that order. Six default salary accounts are then created if
 * missing, and two views are rebuilt from declarations held in InitDatabase.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;

namespace MelroRo
{
    /*================================== Database Upgrader =================================*/
    public partial class DatabaseUpgrader
    {
        /*================================
        METHODS
        =================================*/
        void Upgrade_ComunicatorVersion(string name, string value)
        {
            // Any registry error is swallowed, so a failed write never stops the upgrade.
            try
            {
                // Registry.SetValue creates the JaldaDor key under HKEY_CURRENT_USER when it does
                // not exist and stores value as a string entry called name, replacing any earlier
                // value of that entry.
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\JaldaDor", name, value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs this release's upgrade steps in order and returns false as soon as any checked step
        /// fails, so later steps are not attempted. The raw RunSQLCommand calls are not checked
        /// here, so they never cause the false return.
        /// </summary>
        private bool UpgradeTo_7_0_0_10173()
        {
            // Every macro call in this block passes empty second and third arguments and false as
            // the fourth. The calls run strictly in the order written, and some of these names are
            // passed again further down.
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSFromLiberty", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_VATUploadForSelectedRecords", "", "", false)) return false;

            //OA_SalaryAccrueds
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_I", "numeric(38, 8)",
                 "true", "", true, false)) return false;

            // Each new column is added to the table first and then exposed in the view definition
            // under the same name. The column must exist before the view field refers to it.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_I", "OA_I",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // Registers the column in the field list with RepeatableField False. The Name here
            // must match the column added above.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_I',N'დამქ. მიერ გადასახდელი დაკავება1','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Each numeric(38, 8) column holds up to 38 digits, 8 of them after the decimal point,
            // leaving 30 for the integer part, so 123456.12345678 fits. Every column in this step
            // uses the same type and the same flags, so a new column matches its neighbours only
            // if it repeats them.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_J", "numeric(38, 8)",
                "true", "", true, false)) return false;

            // Both view-name arguments repeat the column name. The identifier string is identical
            // for every ViewOA_SalaryAccrueds field, so a further accrual field reuses it
            // unchanged.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_J", "OA_J",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // Declaration holds the display text kept in the field list. The N prefix makes it a
            // Unicode literal, so the non-Latin letters reach the column as written.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_J',N'დაქირ. მიერ გადასახდელი დაკავება1','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Accrual columns come in pairs: OA_I/OA_J, OA_K/OA_L and OA_M/OA_N each share the
            // trailing digit of their Declaration text, which runs 1, 2, 3 across the pairs.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_K", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_K", "OA_K",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // Like every dual-connection call in this method, this passes the compact and server
            // connections and transactions together with ActiveDatabase.CommandTimeout and false
            // as the fourth argument.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_K',N'დამქ. მიერ გადასახდელი დაკავება2','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_L", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_L", "OA_L",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_L',N'დაქირ. მიერ გადასახდელი დაკავება2','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_M", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_M", "OA_M",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_M',N'დამქ. მიერ გადასახდელი დაკავება3','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_N", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_N", "OA_N",
                "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // After this call the accrual side has had six columns, OA_I to OA_N, each taken
            // through the same table, view and field-list steps.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_N',N'დაქირ. მიერ გადასახდელი დაკავება3','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            //OA_SalaryResults
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_I", "numeric(38, 8)",
                "true", "", true, false)) return false;

            // Result fields use this view identifier, while accrual fields use the one in
            // ViewOA_SalaryAccrueds.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_I", "OA_I",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // Result fields are registered with EnablePrint True, unlike accrual fields, which
            // carry RepeatableField instead.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_I',N'დამქ. მიერ გადასახდელი დაკავება1','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The result table gets extra columns with a 1 suffix (OA_I1, OA_K1, OA_M1) alongside
            // OA_I, OA_K and OA_M. OA_J, OA_L and OA_N have no such counterpart.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_I1", "numeric(38, 8)",
                "true", "", true, false)) return false;

            // The 1-suffixed view field uses the same result-view identifier and the same flags as
            // its base field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_I1", "OA_I1",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // Each 1-suffixed field is registered directly after its base field, with its own
            // Declaration text and the same EnablePrint value.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_I1',N'დამქ. მიერ გადასახდელი აგროსილი დაკავება1','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_J", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_J", "OA_J",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // OA_J gets the same Declaration text in the result list as in the accrual list. Only
            // the target table and the third column, EnablePrint instead of RepeatableField,
            // differ.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_J',N'დაქირ. მიერ გადასახდელი დაკავება1','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_K", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_K", "OA_K",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_K',N'დამქ. მიერ გადასახდელი დაკავება2','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // In call order the result columns run OA_I, OA_I1, OA_J, OA_K, OA_K1, OA_L, OA_M,
            // OA_M1, OA_N, so each 1-suffixed column is added right after its base column.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_K1", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_K1", "OA_K1",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_K1',N'დამქ. მიერ გადასახდელი აგროსილი დაკავება2','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_L", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_L", "OA_L",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_L',N'დაქირ. მიერ გადასახდელი დაკავება2','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_M", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_M", "OA_M",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_M',N'დამქ. მიერ გადასახდელი დაკავება3','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_M1", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_M1", "OA_M1",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_M1',N'დამქ. მიერ გადასახდელი აგროსილი დაკავება3','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_N", "numeric(38, 8)",
                "true", "", true, false)) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_N", "OA_N",
                "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true,
                "-1")) return false;

            // The result side ends with nine fields: the six accrual names plus the three
            // 1-suffixed ones.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_N',N'დაქირ. მიერ გადასახდელი დაკავება3','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            //OA_SalaryAccounts
            string SearchCondition, AccountID, Description;
            // SearchCondition serves three roles: the account Name looked up, the Name inserted,
            // and, when DatabaseLanguage is "1", the Description as well.
            SearchCondition = "EmployerPayableAmount1Acc";
            // Builds the filter Name=N'EmployerPayableAmount1Acc' and reads OA_SalaryAccountsID
            // through the active connections and transactions. The result comes back as a string
            // and is turned into a number just below.
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // A zero ID means no account with this Name exists yet, so the default account is
            // inserted once only and a rerun adds no second row. Accounts that already exist keep
            // their current Description.
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                // Trace: with DatabaseLanguage "1" the insert sends
                // (N'EmployerPayableAmount1Acc',N'EmployerPayableAmount1Acc','False','True'). With
                // "2" the Description part becomes N''. With any other value this text is sent.
                Description = "დამქირავებლის გადასახადი1 დარიცხვის ანგარიში";
                // Language "1" uses the account Name as its description and "2" leaves it empty.
                // Any other value keeps the default text set just above.
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                // New accounts are created as defaults, with CreateSubAccounts set to False.
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // Each accrual account (EmployerPayableAmountNAcc) is paired with an expense account
            // (ExpenceEmployerPayableAmountNAcc) for N = 1 to 3. Each one uses the same
            // lookup-then-insert pattern.
            SearchCondition = "ExpenceEmployerPayableAmount1Acc";
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // Checked independently of the accrual account above, so a database that already holds
            // one account of a pair still gets the other one.
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                Description = "გადასახადი1 ხარჯის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                // Uses the same column values as the accrual insert: CreateSubAccounts 'False' and
                // IsDefault 'True', both sent as text. Only Name and Description change from one
                // account to the next.
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // Pair 2 repeats the pair-1 pattern, with 2 in both the Name and the default
            // Description.
            SearchCondition = "EmployerPayableAmount2Acc";
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                Description = "დამქირავებლის გადასახადი2 დარიცხვის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            SearchCondition = "ExpenceEmployerPayableAmount2Acc";
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                Description = "გადასახადი2 ხარჯის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // Pair 3 uses the same pattern. Nothing loops over the pair number, so another pair
            // would need its own lookup-and-insert block for each of its two accounts.
            SearchCondition = "EmployerPayableAmount3Acc";
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                Description = "დამქირავებლის გადასახადი3 დარიცხვის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            SearchCondition = "ExpenceEmployerPayableAmount3Acc";
            AccountID = MyORIS_Tools.GetValue("OA_SalaryAccountsID",
                "OA_SalaryAccounts",
                "Name=N'" + SearchCondition + "'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans);
            // DatabaseLanguage affects only the Description here. The Name, and so the lookup on a
            // later run, is the same in every language.
            if (MyORIS_Tools.GetIntValue(AccountID) == 0)
            {
                Description = "გადასახადი3 ხარჯის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SearchCondition;
                        break;
                    case "2":
                        Description = "";
                        break;
                }

                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES " + "(N'" + SearchCondition + "',N'" + Description + "','False','True')",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // A non-empty second argument is passed for only some macros, and only those calls
            // supply it.
            if (!Upgrade_Macro("ImportZSumChek", "MaintenanceOfVATOnTheCreditedAdvance", "", false)) return false;
            // Macro refreshes resume once the accounts are in place.
            // FormSupplyOperations_UploadVAT and FormSupplyOperations_VATUploadForSelectedRecords
            // just below repeat names already passed at the top of the step.
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_VATUploadForSelectedRecords", "", "", false)) return false;
            // PrintOutlayWaybill is given FormSupplyOperations_Check as its second argument. It is
            // the second macro in this step to get a non-empty one.
            if (!Upgrade_Macro("FormSupplyOperations_PrintOutlayWaybill", "FormSupplyOperations_Check", "", false)) return false;
            // Task upgrades pass true as the last argument, while macro upgrades in this step pass
            // false.
            if (!Upgrade_Task("5e4a322b-c9ce-4e5f-b0ff-db078cfd2826", "f6b21ac0-7ca0-4a2f-9a26-7a1d1ed0fc9c", "", true)) return false;

            //შესწორებული საბრუნვო უწყისი 
            string SQL_Command;

            // Read with the reference connection's own timeout, outside the active transaction.
            SQL_Command = MyORIS_Tools.GetValue("[ViewDeclaration]",
                "[OA_Views]",
                " WHERE [ViewName]='ViewOA_DualEntries'",
                InitDatabase.DBCeConnection,
                InitDatabase.ConnectionTimeout);

            // Declaration text is read from the reference database (InitDatabase) but written to
            // the active one. An empty or whitespace-only result leaves the stored declaration
            // unchanged. Single quotes are doubled so the text stays inside the N'...' literal,
            // e.g. a declaration containing 'A' is sent as ''A''.
            if (SQL_Command.Trim() != "")
            {
                // Runs inside the active transaction that is passed in. If that transaction is
                // rolled back, this update goes with it.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] " +
                    "SET [ViewDeclaration]=N'" + SQL_Command.Replace("'", "''") + "' " +
                    "WHERE [ViewName]='ViewOA_DualEntries'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // On a compact database only the stored declaration in OA_Views is refreshed and no
            // server view is built. On SQL Server the view is dropped and created again, because
            // CREATE VIEW fails when the view already exists.
            if (!ActiveDatabase.isDBCompactEdition)
            {
                // These commands use a timeout of 0 and go through the server connection and
                // transaction only, unlike the dual-connection calls above.
                MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_DualEntries') DROP VIEW [ViewOA_DualEntries]",
                    ActiveDatabase.DBConnection,
                    0, false, ActiveDatabase.oTrans);

                // Newlines become spaces so the declaration is sent as a single-line batch. If the
                // declaration read above was empty, this still runs with nothing after AS.
                MyORIS_Tools.RunSQLCommand("CREATE VIEW ViewOA_DualEntries AS " + SQL_Command.Replace("\n", " "),
                    ActiveDatabase.DBConnection,
                    0, false, ActiveDatabase.oTrans);
            }

            //FormDualEntries
            if (!Upgrade_Style("FormDualEntries", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            // FormSupplyOperations_UploadVAT is passed here for the third time in this step, and
            // once more further down.
            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false)) return false;
            // Macro names may contain spaces and hyphens, as in "RevaluateOneAccountBalance -
            // MakeTrans", and are passed exactly as written.
            if (!Upgrade_Macro("RevaluateOneAccountBalance - MakeTrans", "", "", false)) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance2 - MakeTrans", "", "", false)) return false;
            // The bank import macros run between the revaluation macros and the ViewOA_DualEntries
            // update, in this fixed order.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSBasisBank", "", "", false)) return false;
            if (!Upgrade_Macro("WriteOffAllItems", "", "", false)) return false;

            //შესწორებული საბრუნვო უწყისი 
            if (!AddUpdateView("ViewOA_DualEntries", true)) return false;

            // Passes FormAcceptOperations_PrintOrder as the second argument.
            // FormAcceptOperations_PrintIncomeWaybill itself then becomes the second argument of
            // two macros further down.
            if (!Upgrade_Macro("FormAcceptOperations_PrintIncomeWaybill", "FormAcceptOperations_PrintOrder", "", false)) return false;
            // Like the first task call, this passes two identifiers, an empty third argument and
            // true.
            if (!Upgrade_Task("f1d04ce1-213c-4422-891c-16c263fa279a", "ca474df7-ef79-4432-bd79-a699ca3bc340", "", true)) return false;

            // Style paths may name a nested table inside a form, separated by "/".
            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            // FormSalaryResults and the two archive forms get the same StyleOris grid style as the
            // nested employee-accrued table just above.
            if (!Upgrade_Style("FormSalaryResults", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleOris", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false)) return false;
            // ImportZSumChek is passed again, this time with an empty second argument, after
            // receiving MaintenanceOfVATOnTheCreditedAdvance earlier in the step.
            if (!Upgrade_Macro("ImportZSumChek", "", "", false)) return false;
            if (!Upgrade_Macro("ImportZSums", "", "", false)) return false;
            // RevaluateOneAccountBalance2 - MakeTrans is passed for the second time. It is
            // followed by RevaluateOneAccountBalance2 without the suffix, which appears only here.
            if (!Upgrade_Macro("RevaluateOneAccountBalance2 - MakeTrans", "", "", false)) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance2", "", "", false)) return false;
            if (!Upgrade_Macro("FormItemChangeOfResponsiblePerson_PrintReport", "FormAcceptOperations_PrintIncomeWaybill", "", false)) return false;
            if (!Upgrade_Macro("FormAccountStatementDetailed_PrintCashRegisterBook", "FormAcceptOperations_PrintIncomeWaybill", "", false)) return false;
            // This call supplies the third argument and leaves the second empty, unlike the other
            // task calls.
            if (!Upgrade_Task("e04f5bde-f418-4456-b9e6-7b71276a6610", "", "24DCB2D2-36EE-4C01-9DD7-496EF035933A", true)) return false;
            // Returns to the usual task form: two identifiers, an empty third argument and true.
            if (!Upgrade_Task("da1cdf22-eb20-486d-b4f8-2b468fabb02f", "b2657fd6-49e1-43b0-ad42-49d411a969a6", "", true)) return false;

            //შესწორებული ვრცელი ანგარიშის უწყისი 
            SQL_Command = MyORIS_Tools.GetValue("[ViewDeclaration]",
                "[OA_Views]",
                " WHERE [ViewName]='ViewOA_AccountStatementDetailed'",
                InitDatabase.DBCeConnection,
                InitDatabase.ConnectionTimeout);

            // Follows the same copy-then-rebuild sequence as ViewOA_DualEntries above, with the
            // same handling of quotes and empty declarations.
            if (SQL_Command.Trim() != "")
            {
                // SQL_Command now holds the ViewOA_AccountStatementDetailed declaration, having
                // been reassigned just above. The earlier ViewOA_DualEntries text is no longer
                // involved.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] " +
                    "SET [ViewDeclaration]=N'" + SQL_Command.Replace("'", "''") + "' " +
                    "WHERE [ViewName]='ViewOA_AccountStatementDetailed'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    false,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
            }

            // As above, compact databases only get the stored declaration updated.
            if (!ActiveDatabase.isDBCompactEdition)
            {
                // IF EXISTS makes the DROP do nothing on a database that lacks the view, and the
                // CREATE below then runs just the same.
                MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_AccountStatementDetailed') DROP VIEW [ViewOA_AccountStatementDetailed]",
                    ActiveDatabase.DBConnection,
                    0, false, ActiveDatabase.oTrans);

                // Newlines in the declaration become spaces, so "SELECT a\nFROM t" is sent as
                // "SELECT a FROM t". Carriage returns are left untouched.
                MyORIS_Tools.RunSQLCommand("CREATE VIEW ViewOA_AccountStatementDetailed AS " + SQL_Command.Replace("\n", " "),
                    ActiveDatabase.DBConnection,
                    0, false, ActiveDatabase.oTrans);
            }

            // The grid style for FormAccountStatementDetailed is refreshed only after its view has
            // been dropped and created again on SQL Server.
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleOris", StyleTypeENUM.GridStyle)) return false;
            // This macro was already refreshed earlier in this step with a different second
            // argument, and this call runs last.
            if (!Upgrade_Macro("FormAccountStatementDetailed_PrintCashRegisterBook", "", "", false)) return false;

            // Reached only when every checked step has succeeded.
            return true;
        }
    }
}
