/*
 * Database upgrade steps for versions 7.0.0.1640, 7.0.0.1977 and 7.0.0.1986, written as private
 * methods of the partial DatabaseUpgrader class. Each step first calls Progress(-1) and puts its
 * version on the status bar. It then works through schema columns, raw SQL rows, view fields,
 * macros, styles and tasks using the shared Upgrade_* helpers. It returns false at the first
 * checked helper that fails, so nothing later in that step runs. Raw SQL and lookups go through
 * MyORIS_Tools with both ActiveDatabase connection/transaction pairs, which puts the work inside
 * whichever transaction ActiveDatabase currently holds.
 */
using System;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;


namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Adds the new salary columns and their field definitions, fixes one account name and one
        /// declaration, and creates the Insurance salary account. It then registers view fields,
        /// macros, grid styles and tasks. The order matters: columns are created first so that the
        /// definition rows and the view fields named AG, AH and AI refer to columns that already
        /// exist. Returns true only if every checked helper succeeded.
        /// </summary>
        private bool UpgradeTo_7_0_0_1986()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.1986");

            // Adds numeric(38, 8) columns: AG and AH go on OA_SalaryAccrueds, and AH and AI go on
            // OA_SalaryResults. The letters shift by one between the tables. If any addition
            // returns false, the step ends before the definition rows below are written.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AG", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AH", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AH", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AI", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            // Registers the two new accrued columns in OA_SalaryAccruedFields with RepeatableField
            // set to 'True'. RunSQLCommand's return value is not examined here or in the other raw
            // statements, so these inserts never end the step early.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AG',N'დაქირავებულის მიერ გადასახდელი დაზღვევა','True')",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,
                                        ActiveDatabase.CommandTimeout,
                                        false,
                                        ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,
                                        0,"","",0,false);

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AH',N'დამქირავებლის მიერ გადასახდელი დაზღვევა','True')",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,
                                        ActiveDatabase.CommandTimeout,
                                        false,
                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                        0, "", "", 0, false);

            // Registers the result columns in OA_SalaryResultFields. AH reuses the declaration
            // text given to accrued AG, and AI reuses the text of accrued AH. They print at
            // positions 10 and 11, one after the other.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AH',N'დაქირავებულის მიერ გადასახდელი დაზღვევა','True',10)",
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            false,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                            0, "", "", 0, false);

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AI',N'დამქირავებლის მიერ გადასახდელი დაზღვევა','True',11)",
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            false,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                            0, "", "", 0, false);

            // Finds the salary account by its old English name, using ConnectionTimeout for the
            // lookup where the commands use CommandTimeout. The result is a string so it can be
            // concatenated straight into the UPDATE below.
            string ID = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "WHERE [Name]=N'Employee Pension Fund Expenditures'",
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection,
                                                ActiveDatabase.ConnectionTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The rename runs only when the lookup returned a non-empty ID. After a successful
            // rename the old name no longer exists, so a repeat run finds nothing and skips it.
            // For example, an ID of "12" produces "... WHERE OA_SalaryAccountsID=12".
            if (ID != "")
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryAccounts] SET Name=N'Employer Pension Fund Expenditures',Description=N'ხარჯი დამსაქმებლის საპენსიო ფონდისთვის' WHERE OA_SalaryAccountsID=" + ID,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                            0, "", "", 0, false);


            }

            // Looks up the result field named BC by name, so its declaration can be replaced
            // without knowing its numeric key in advance.
            string ID_SalaryResultFields = MyORIS_Tools.GetValue("OA_SalaryResultFieldsID", "OA_SalaryResultFields", "WHERE [Name]=N'BC'",
                                                                 ActiveDatabase.DBCeConnection,
                                                                 ActiveDatabase.DBConnection,
                                                                 ActiveDatabase.ConnectionTimeout,
                                                                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // As with the account rename, the declaration is rewritten only when a BC row was
            // found.
            if (ID_SalaryResultFields != "")
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryResultFields] SET Declaration=N'სულ დარიცხული დასაქმებულის საპენსიოს ჩათვლით' WHERE OA_SalaryResultFieldsID=" + ID_SalaryResultFields,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                            0, "", "", 0, false);
            }

            // Looks up general ledger account 3110 so the new Insurance salary account can be
            // linked to it when it exists.
            string ID_3110 = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "WHERE [Account]=N'3110'",
                                                    ActiveDatabase.DBCeConnection,
                                                    ActiveDatabase.DBConnection,
                                                    ActiveDatabase.ConnectionTimeout,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            // Both branches insert the same Insurance row with CreateSubAccounts 'False' and
            // IsDefault 'True'. They differ only in whether OA_AccountsID is filled. With no 3110
            // account, the column is left out of the INSERT.
            if (ID_3110 == "")
            {
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'Insurance',N'სადაზღვევო კომპანიის ანგარიში','False','True')",
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                            0, "", "", 0, false);
            }
            else
            {
                
                // The looked-up ID is spliced in unquoted as a numeric value. If GetValue returned
                // "57", the values become (N'Insurance', N'...', 57, 'False', 'True').
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts,IsDefault) VALUES (N'Insurance',N'სადაზღვევო კომპანიის ანგარიში'," + ID_3110 + ",'False','True')",
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                            0, "", "", 0, false);
            }



            // Exposes the new salary columns in their views under the same names as the table
            // columns. Each call carries its own fixed GUID. Apart from the view, the field name
            // and that GUID, the arguments match the calls that follow.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AG", "AG", "f24263be-0262-4f40-964c-5e9a305e5664", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AH", "AH", "a44e041a-947b-42b9-86a7-b40ba2493b17", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AH", "AH", "07b94f51-9e43-4eb4-9b8d-037cd1a7cfe7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AI", "AI", "9145d3f2-f687-4119-8f80-630a8c17738a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }


            // Adds a "Transaction comment" field to each operations analysis view, using
            // OA_TransactionsID as the field. Unlike the salary view calls, these pass Comment and
            // OA_Transactions in the positions where those calls pass empty strings.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AcceptOperationItemsAnalyse", "", "Transaction comment", "OA_TransactionsID", "60fedd4e-7e3b-4e70-a1ec-3aadcb4ca1ab", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_EntriesRelatedItemsAnalyse", "", "Transaction comment", "OA_TransactionsID", "57becd6a-7e58-4720-83f1-1271af0063dc", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Transaction comment", "OA_TransactionsID", "5e9f8387-db9e-4f84-8548-764a7b14e119", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "", "Transaction comment", "OA_TransactionsID", "423b0c02-ffff-44bd-8671-8fb575561ea0", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnToSupplierOperationsAnalyse", "", "Transaction comment", "OA_TransactionsID", "d1f52aad-63e6-4cde-a3e0-8215a5b876e5", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Transaction comment", "OA_TransactionsID", "ac9fbc2b-a147-459c-8442-19fd594a6210", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_WriteOffOperationsAnalyse", "", "Transaction comment", "OA_TransactionsID", "9bda29ea-c4ef-46da-8509-c20d741d2a42", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_TransferOperationItemsAnalise", "", "Transaction comment", "OA_TransactionsID", "f6600ac3-0641-4ad7-a094-b99659584e56", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ManagerialEntries ", "", "Transaction comment", "OA_TransactionsID", "abb5a733-5161-4778-9a2e-d937e0e97c2e", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }



            // Refreshes the listed macros by name. Every call here passes empty second and third
            // arguments and false. Any failure stops the step before the styles and tasks.
            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormReturnFromCustomers_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormReturnToSupplierOperations_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormWriteOffOperations_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSupplyOperations_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTransferOperations_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAcceptOperations_PrintOrder", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("Premium", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryAccrueds", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryPayments", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false))
            {
                return false;
            }


            // The two supply-operation download macros follow the same pattern and must also
            // succeed before the style updates run.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "", false))
            {
                return false;
            }



            // Applies grid styles. FormMacro is the only form in this step that gets a style other
            // than StyleOris.
            if (!Upgrade_Style("FormMacro", "StyleOrisCommandMultyLine(For small macro)", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResults", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResults", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // These are the same nine analysis views that gained the Transaction comment field
            // above. Each is given the StyleOris grid style.
            if (!Upgrade_Style("ViewOA_AcceptOperationItemsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_EntriesRelatedItemsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_ProformaInvoicesItemsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_ReturnFromCustomerOperationItemsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_ReturnToSupplierOperationsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_WriteOffOperationsAnalyse", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_TransferOperationItemsAnalise", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_ManagerialEntries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }



            // Each task call pairs two fixed GUID strings with an empty second argument and false.
            // A false return ends the step here.
            if (!Upgrade_Task("ca474df7-ef79-4432-bd79-a699ca3bc340", "", "4506723e-5b93-4272-8a0a-b9366134e29f", false))
            {
                return false;
            }

            if (!Upgrade_Task("28193423-5bb6-47f9-bded-d852b807f895", "", "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", false))
            {
                return false;
            }

            if (!Upgrade_Task("5e3eb815-6802-4d51-a692-78beaabafdae", "", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", false))
            {
                return false;
            }

            if (!Upgrade_Task("a01e15e1-f994-4281-b0ef-53e54edb30cd", "", "73719d41-55a3-4a70-9b15-a9b0517d1092", false))
            {
                return false;
            }

            if (!Upgrade_Task("cc9551ba-4516-4a94-bb5a-9f3edcd1f9db", "", "2c91a652-c4f5-47d6-aa43-11e24dff634f", false))
            {
                return false;
            }

            if (!Upgrade_Task("a9187c51-d057-4929-b5ff-996175b1c6c6", "", "22113f15-5366-4abf-968a-27240d18b7e4", false))
            {
                return false;
            }



            // Reached only when every checked schema, view, macro, style and task step returned
            // true.
            return true;
        }

        /// <summary>
        /// Performs no database work. It updates the progress display and status label and then
        /// returns true, so this version step cannot fail.
        /// </summary>
        private bool UpgradeTo_7_0_0_1977()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.1977");

            return true;
        }

        /// <summary>
        /// Adds two columns to the profit and loss categories and rebuilds two views. It then
        /// refreshes macros and a task and stores two filter presets under the "Profit and loss"
        /// options key. Finally it applies grid and filter styles. Every checked helper ends the
        /// step with false on failure. The two preset writes are not checked.
        /// </summary>
        private bool UpgradeTo_7_0_0_1640()
        {
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 7.0.0.1640");


            // Adds a numeric(38, 8) column FieldDouble and a bit column FieldBoolean to
            // OA_ProfitAndLossCategories, in that order. Either failing stops the step.
            if (!Upgrade_AddRemoveTableFields("OA_ProfitAndLossCategories", "FieldDouble", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_ProfitAndLossCategories", "FieldBoolean", "bit", "true", "", true, false))
            {
                return false;
            }

            // Rebuilds the two views through AddUpdateView with true. A false result from either
            // view ends the step before the macros are touched.
            if (!AddUpdateView("ViewAccountBalances", true))
            {
                return false;
            }

            if (!AddUpdateView("ViewOA_AccountStatementDetailedStock", true))
            {
                return false;
            }


            // This is the only macro call in this document whose second argument is not empty. The
            // other four calls here pass empty strings and false.
            if (!Upgrade_Macro("DowmloadCurrencyRatesFromTBC", "ImportXMLFromTBC", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormCurrencyRates_ToolBoxParameters", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormReturnFromCustomers_UploadWaybill", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("Exchange", "", "", false))
            {
                return false;
            }


            // A single task update, paired with a second GUID in the same way as the task calls of
            // the later version step.
            if (!Upgrade_Task("a3b2ffcf-5184-4c47-9f8f-4d458c6f0adb", "", "7524e966-3bc1-498c-8c8a-93773e4a650e",false))
            {
                return false;
            }

            
            

            // The Turnover preset keeps SQL_WHEREManual False and describes its filter twice: once
            // as a ready WHERE clause and once as four "Start with" criteria on Account. The
            // criteria are joined by OR, and the last one has an empty OrAnd because nothing
            // follows it. Account 7100 matches the 7% criterion, while 5410 matches none. The
            // result of this call is not examined.
            AddOA_SystemOptionsKeyName("Profit and loss", "Turnover", "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"(UPPER([ViewOA_Accounts].[Account]) LIKE N'6%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'7%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'8%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'9%')\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"6\" FieldTag=\"6\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"7\" FieldTag=\"7\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"8\" FieldTag=\"8\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"9\" FieldTag=\"9\" OrAnd=\"\" /></Field></Fields></MainInfo>");
            // The Entries preset has SQL_WHEREManual True and no Fields, so only the hand-written
            // WHERE applies. It keeps entries that pair a 5xxx account with a 6xxx-9xxx account in
            // either direction. For example, 5410 against 7100 matches, and so does 7100 against
            // 5410, but 5410 against 3110 does not. The &#xA; sequences are XML-escaped line
            // breaks and must stay escaped inside the attribute.
            AddOA_SystemOptionsKeyName("Profit and loss", "Entries", "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"([ViewOA_Entries].[Account] LIKE N'5%'  AND &#xA; ([ViewOA_Entries].[Correspondent account] LIKE N'6%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'7%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'8%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'9%'&#xA; ))&#xA;OR &#xA;([ViewOA_Entries].[Correspondent account] LIKE N'5%' AND &#xA; ([ViewOA_Entries].[Account] LIKE N'6%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'7%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'8%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'9%'&#xA;))\" SQL_WHEREManual=\"True\"><Fields /></MainInfo>");
            
            
            // The profit and loss accounts form receives both a grid style and a filter style.
            // FormEntries receives a filter whose name is given in Georgian, and that string must
            // stay exactly as written for the call to refer to it.
            if (!Upgrade_Style("FormAccountBalances", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormProfitAndLossViewOA_AccountsResultColumns", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormProfitAndLossViewOA_Accounts", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormProfitAndLossViewOA_Accounts", "FilterOris", VELVETRO.StyleTypeENUM.Filter))
            {
                return false;
            }

            if (!Upgrade_Style("FormEntries", "შემოსავლების და ხარჯების გადახურვა", VELVETRO.StyleTypeENUM.Filter))
            {
                return false;
            }
            // Reached only after all checked steps of the 7.0.0.1640 upgrade returned true.
            return true;
        }

    }
}
