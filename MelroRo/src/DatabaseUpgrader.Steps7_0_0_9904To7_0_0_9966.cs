/*
 * Applies three database upgrade steps, each a bool method that returns false as soon as a
 * required sub-step fails and true once every sub-step has run. Each step calls shared helpers of
 * the partial class in a set order: add a table column, then expose it in views, then refresh the
 * macros that may use it. All direct SQL goes through ActiveDatabase's two connections, its
 * command timeout and its two open transactions. UpgradeTo_7_0_0_9966 adds freelancer and
 * receiver-account columns, seeds four salary accounts and adds lettered accrual and result
 * columns; UpgradeTo_7_0_0_9943 builds a read-only-mode table; UpgradeTo_7_0_0_9904 adds one
 * system option.
 */
namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Salary sumary changes
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9966()
        {
            // Failure to add any of these first three columns does not abort the step; the error
            // is cleared so it does not carry into the helper calls that follow.
            if (!Upgrade_AddRemoveTableFields("OA_Employee", "Freelancer", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "Freelancer", "bit", "true", "", true, false))
                ActiveDatabase.ErrorClear();
            // The receiver bank-account column is added here and is only exposed in the two bank
            // transfer views much later in this method, so both of those view calls depend on this
            // line having run.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_OwnerBankAccountsIDReceiver", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The same Freelancer column is exposed in three views with identical arguments, which
            // differ only in the view name; any failure here stops the step.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Freelancer", "Freelancer", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Freelancer", "Freelancer", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "Freelancer", "Freelancer", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // This macro is refreshed first because YearExperienceBulletinReport below names it as
            // its second argument.
            if (!Upgrade_Macro("FormEmployeeAccrueds_ToolBoxButtonBulkUpdate", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryPaymentEntries ", "", "", false))
                return false;

            if (!Upgrade_Macro("MaternityAccruedReport", "", "", false))
                return false;
            if (!Upgrade_Macro("BulletinAccruedReport", "", "", false))
                return false;
            if (!Upgrade_Macro("BusinesstripAccruedReport", "", "", false))
                return false;
            if (!Upgrade_Macro("Premium", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
                return false;
            // This is the only macro call in this method with a non-empty second argument, and it
            // names a macro refreshed earlier in this method.
            if (!Upgrade_Macro("YearExperienceBulletinReport", "FormEmployeeAccrueds_ToolBoxButtonBulkUpdate", "", false))
                return false;
            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
                return false;

            // Both identifiers are passed as they stand to Upgrade_Task; the step stops if the
            // helper reports failure.
            if (!Upgrade_Task("420dd4c4-0b60-44f4-9787-39c9a28113b9", "8eb329d1-aff1-44d6-9c56-293bf8e37219", "", true))
                return false;

            // The four blocks that follow share one pattern: look up the account by name, and
            // insert it only when no row is found, so running the step again does not add a second
            // account with the same name.
            string SalaryAccountsName = "Year experience expence";
            // The lookup returns the OA_SalaryAccountsID of the row whose Name matches, as a
            // string, using the same connections and transactions as the inserts.
            string SalaryAccountsID = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + SalaryAccountsName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // GetIntValue turns the looked-up ID string into a number; a result of 0 is the case
            // taken as "no such account", so for example an existing ID of "12" skips the insert
            // and an empty result inserts it.
            if (MyDORVOTRO_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                // The description starts with this built-in text, which is kept for every
                // DatabaseLanguage value other than "1" and "2".
                string Description = "წელთა ნამსახურობის ხარჯის ანგარიში";
                // Language "1" reuses the English account name as the description, language "2"
                // stores an empty description, and any other value keeps the default set above.
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SalaryAccountsName;
                        break;
                    case "2":
                        Description = "";
                        break;
                }
                // New accounts are inserted with CreateSubAccounts False and IsDefault True; the
                // RunSQLCommand result is not checked, so the step goes on either way.
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + SalaryAccountsName + "',N'" + Description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Same find-or-insert pattern for the second account, reusing the name and ID
            // variables.
            SalaryAccountsName = "Rank salary expence";
            SalaryAccountsID = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + SalaryAccountsName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                string Description = "წოდებრივი სარგოს ხარჯის ანგარიში";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SalaryAccountsName;
                        break;
                    case "2":
                        Description = "";
                        break;
                }
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + SalaryAccountsName + "',N'" + Description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Third account, using the same find-or-insert steps and the same language rule for
            // its description.
            SalaryAccountsName = "Accrued freelancer";
            SalaryAccountsID = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + SalaryAccountsName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                string Description = "დარიცხული შტატგარეშე";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SalaryAccountsName;
                        break;
                    case "2":
                        Description = "";
                        break;
                }
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + SalaryAccountsName + "',N'" + Description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Fourth account; it is the last block that checks for an existing row before
            // inserting.
            SalaryAccountsName = "Expence freelancer";
            SalaryAccountsID = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + SalaryAccountsName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDORVOTRO_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                string Description = "ხარჯი შტატგარეშე";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        Description = SalaryAccountsName;
                        break;
                    case "2":
                        Description = "";
                        break;
                }
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + SalaryAccountsName + "',N'" + Description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Each lettered column on OA_SalaryAccrueds follows three steps in this order: add the
            // table column, add it to ViewOA_SalaryAccrueds, then register it in
            // OA_SalaryAccruedFields with its display text; a failed column or view call ends the
            // step with false.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_A", "numeric(38, 8)", "true", "", true, false))
                return false;
            // The view field is added only after the table column it names exists.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_A", "OA_A", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            // This registration runs without any check for an existing row and its result is not
            // checked, unlike the salary account inserts above.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_A',N'წოდებრივი სარგო','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // OA_B and OA_C are datetime columns, while the other lettered accrual columns are
            // numeric(38, 8).
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_B", "datetime", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_B", "OA_B", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_B',N'ბიულეტენის დაწყების თარიღი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_C", "datetime", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_C", "OA_C", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_C',N'ბიულეტენის დასრულების თარიღი(მდე)','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_D", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_D", "OA_D", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_D',N'ხელფასის წელთა ნამსახურობის დანამატი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_E", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_E", "OA_E", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_E',N'ბიულეტენის წელთა ნამსახურობის დანამატი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "OA_F", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_F", "OA_F", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'OA_F',N'წელთა ნამსახურობა','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // OA_SalaryResults gets its own set of lettered columns, registered in
            // OA_SalaryResultFields with EnablePrint True rather than RepeatableField; there is no
            // OA_E in this set, so the letters run A, B, C, D, F.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_A", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_A", "OA_A", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            // The result fields follow the same add-column, add-to-view, register order as the
            // accrual fields above.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_A',N'დარიცხული წოდებრივი სარგო','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_B", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_B", "OA_B", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_B',N'ხელფასის წელთა ნამსახურობის დანამატი','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_C", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_C", "OA_C", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_C',N'ბიულეტენის წელთა ნამსახურობის დანამატი','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_D", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_D", "OA_D", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_D',N'წელთა ნამსახურობა','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_F", "numeric(38, 8)", "true", "", true, false))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_F", "OA_F", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'OA_F',N'წოდებრივი სარგო','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // These two report macros were also refreshed earlier in this method; this second
            // refresh runs after all the lettered accrual and result columns exist.
            if (!Upgrade_Macro("BulletinAccruedReport ", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
                return false;

            // The four VAT download macros are refreshed as a group, and each one stops the step
            // on failure.
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false))
                return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false))
                return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadOwnVAT", "", "", false))
                return false;
            if (!Upgrade_Macro("FormSupplyOperations_VATBulkDownload", "", "", false))
                return false;

            // These two view fields need the OA_Transactions receiver column added near the start
            // of this method.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransfers", "", "OA_OwnerBankAccountsIDReceiver", "OA_OwnerBankAccountsIDReceiver", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "OA_OwnerBankAccountsIDReceiver", "OA_OwnerBankAccountsIDReceiver", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            // The two views are rebuilt whole through AddUpdateView rather than changed field by
            // field.
            if (!AddUpdateView("ViewOA_DebitorCreditors", true))
                return false;

            if (!AddUpdateView("ViewOA_Person", true))
                return false;

            if (!Upgrade_Macro("FormProformaInvoices_UploadAdvanceVAT ", "", "", false))
                return false;

            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false))
                return false;

            // This is the only macro call in the document with a non-empty third argument.
            if (!Upgrade_Macro("ShowRevaluateAccountsBalances", "", "Revaluate", false))
                return false;
            if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false))
                return false;

            // The plain FormFixedAssets_AccrueOfDepreciation macro is refreshed after
            // CalculateDepreciationAccruedAmount, below.
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation2 ", "", "", false))
                return false;

            if (!Upgrade_Macro("ViewOA_FixedAssets2Update", "", "", false))
                return false;

            if (!Upgrade_Macro("CalculateDepreciationAccruedAmount", "", "", false))
                return false;

            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
                return false;

            if (!Upgrade_Macro("FormSupplyOperations_PrintOutlayBill", "", "", false))
                return false;

            if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "", "", false))
                return false;

            // Reached only when every checked sub-step succeeded.
            return true;

        }

        /// <summary>
        /// Read only mode for database
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9943()
        {
            // The table is created first because the column and foreign-key calls below all name
            // it; this call's return value is not tested, so the step goes on whatever it returns.
            Upgrade_AddRemoveTables("OA_DatabaseReadOnlyMode", true, false, true);

            // As in the salary step, a failure to add either ID column is tolerated by clearing
            // the error.
            if (!Upgrade_AddRemoveTableFields("OA_DatabaseReadOnlyMode", "OA_UsersID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            if (!Upgrade_AddRemoveTableFields("OA_DatabaseReadOnlyMode", "OA_DepartmentsID", "int", "true", "", true, false))
                ActiveDatabase.ErrorClear();

            // The foreign keys are added after both ID columns, since each reference names its
            // column; here a failure does stop the step.
            if (!Upgrade_AddRemoveReference("OA_DatabaseReadOnlyMode", "FK_OA_DatabaseReadOnlyMode_OA_Departments", "OA_DepartmentsID", "OA_Departments", true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_DatabaseReadOnlyMode", "FK_OA_DatabaseReadOnlyMode_OA_Users", "OA_UsersID", "OA_Users", true))
                return false;

            // Four macros are refreshed in turn, and the first failure returns false.
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false))
                return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
                return false;
            if (!Upgrade_Macro("PrintCashRegisterCheck", "", "", false))
                return false;

            // Reached only when both references and all four macros were applied.
            return true;
        }

        /// <summary>
        /// Setting allow negative budget resources for treasuri payments import process
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_9904()
        {
            // The section is added before the key that is placed in it.
            AddOA_SystemOptionsSection("Accounting entry");
            // The option's default is passed already wrapped in single quotes, so it goes into SQL
            // as the literal 'False'.
            AddOA_SystemOptionsKeyName("Accounting entry", "Allow negative budget resources", "'False'");

            // The only sub-step of this method whose result is checked is the macro refresh; the
            // two option calls above return nothing that is tested.
            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", "", false))
                return false;

            // Returns true once the macro refresh has succeeded.
            return true;
        }
    }
}
