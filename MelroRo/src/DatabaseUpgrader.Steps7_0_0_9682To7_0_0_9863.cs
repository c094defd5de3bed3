/*
 * Brings a database up through the upgrade steps for versions 7.0.0.9682 to 7.0.0.9863, with one
 * private method per version. Each method returns true when all its required steps succeed and
 * false as soon as one of them fails. The methods call helpers of the partial DatabaseUpgrader
 * class for table fields, indexes, references, views, view fields, macros, tasks and styles. They
 * also run raw SQL through MyORIS_Tools on whichever of the Compact or full connection and
 * transaction ActiveDatabase holds. Within a method, order matters wherever a later call names a
 * table, field or task added by an earlier one. Version 7.0.0.9724 first sets OA_DebitorCreditorID
 * to NULL on OA_Items rows that point at no OA_DebitorCreditor row, so the reference added next
 * finds no dangling values, and 7.0.0.9682 recomputes Leaf flags in tree tables through
 * CorrectLeaf and RealCorrectLeaf.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using OA_InterfaceTools;
using GalmeBex;
using VELVETRO;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;

namespace MelroRo
{
    #region ORISDatabaseUpgrader
    public partial class DatabaseUpgrader
    {
        // ver. 7.0.0.9863
        private bool UpgradeTo_7_0_0_9863()
        {
            // OA_Gender
            Upgrade_AddRemoveTables("OA_Gender", true, false, true);
            // A failed field add is cleared rather than returned, so the upgrade continues, for
            // example on a database where the field already exists.
            if (!Upgrade_AddRemoveTableFields("OA_Gender", "Code", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // Name is added the same way as Code. The Name index and the gender rows inserted
            // below both need this column.
            if (!Upgrade_AddRemoveTableFields("OA_Gender", "Name", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // indexes
            Upgrade_AddRemoveIndexes("OA_Gender", "IndxOA_Gender1", "Code", true, true);
            // Both indexes are created on the gender table before any rows are inserted into it.
            Upgrade_AddRemoveIndexes("OA_Gender", "IndxOA_Gender2", "Name", true, true);


            // Insert 
            switch (ActiveDatabase.DatabaseLanguage)
            {
                // The database language is a string code. "0", "1" and "2" each insert the two
                // gender rows in their language. Any other value inserts no rows, and the table
                // stays empty.
                case "0":
                    // GE
                    InsertGender("მამაკაცი", "ქალი");
                    break;
                // Whatever the language, the first argument becomes Code 1 and the second Code 2
                // in InsertGender.
                case "1":
                    // EN
                    InsertGender("Male", "Femail");
                    break;
                case "2":
                    // RU
                    InsertGender("Мужской", "Женский");
                    break;
            }


            // OA_DebitorCreditor
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "OA_GenderID", "int", "true", "", true, false))
            {
                // Clearing the error lets the reference below still be attempted. That reference
                // needs both OA_GenderID on OA_DebitorCreditor and the OA_Gender table, which are
                // added earlier in this method.
                ActiveDatabase.ErrorClear();
            }
            // references
            if (!Upgrade_AddRemoveReference("OA_DebitorCreditor", "FK_OA_DebitorCreditor_OA_Gender", "OA_GenderID", "OA_Gender", true)) { return false; }


            // Item
            string ColumnType = MyORIS_Tools.GetValue("SELECT [DATA_TYPE] FROM INFORMATION_SCHEMA.COLUMNS WHERE " +
                "TABLE_NAME = 'OA_Items' AND [COLUMN_NAME]='TechnicalDatas' ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The conversion runs only while the column is still ntext, so running the upgrade
            // again on a database that was already converted leaves the column and the
            // fixed-assets view field untouched.
            if (ColumnType == "ntext")
            {
                // The Compact branch rebuilds the column through a temporary copy instead of
                // altering it in place. The steps must keep this order: copy out, drop, re-add,
                // copy back, drop the temporary column. Dropping before the first copy would lose
                // the data.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Rows longer than 4000 characters would not fit the re-added column.
                    string LongRows = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM [OA_Items] WHERE DATALENGTH([TechnicalDatas]) > 8000", ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // GetValue returns the count as text. Any text other than "0" ends the method
                    // here, before any column is altered, so the column stays ntext and a later
                    // run checks it again.
                    if (LongRows != "0") { return false; }
                    // The temporary column has the old ntext type, so every value copies into it
                    // unchanged, whatever its length.
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Items] ADD [TechnicalDatasTMP] [ntext]  NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // Every row's value is in the temporary column before the original column is
                    // dropped in the next statement.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET [TechnicalDatasTMP] = [TechnicalDatas] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    // After this drop and the re-add below, TechnicalDatas is NULL in every row
                    // until the copy back fills it.
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Items] DROP COLUMN [TechnicalDatas]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The re-added column is nvarchar(4000), so it holds at most 4000 characters
                    // per row. Values copied back from the temporary ntext column must fit in that
                    // width.
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Items] ADD [TechnicalDatas] [nvarchar] (4000) NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The row count check at the start of this branch means no copied value is
                    // longer than 4000 characters here.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET [TechnicalDatas] = [TechnicalDatasTMP] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The temporary column is dropped only after its values are back in
                    // TechnicalDatas.
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Items] DROP COLUMN [TechnicalDatasTMP]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                else
                {
                    // On the full server the type is changed in place, with no temporary column.
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Items] ALTER COLUMN  [TechnicalDatas] [nvarchar] (4000) NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

                // The fixed-assets view field is added only inside the ntext branch, so it is
                // added together with the column conversion and not on later runs.
                if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Technical datas", "TechnicalDatas", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                    false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }

            }


            // ViewOA_Gender
            if (!AddUpdateView("ViewOA_Gender", true)) { return false; }

            // Person with gender
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "OA_GenderID", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }
            // The Gender field shows Name from OA_Gender, reached through OA_GenderID. It is added
            // after the plain ID field of the same view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "Gender", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "Name", "OA_Gender", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // Debitor/Creditor with gender
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "OA_GenderID", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }
            // As in the person view, the plain OA_GenderID field is added before the Gender field
            // that looks up Name through it.
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "Gender", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "Name", "OA_Gender", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // Employee with gender
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "OA_GenderID", "OA_DebitorCreditorID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "OA_GenderID", "OA_DebitorCreditor", "", "", false, "", 0, false, true, true, "-1")) { return false; }
            // The lookup from OA_GenderID to the gender name here relies on the OA_GenderID view
            // field added just before it.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Gender", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "Name", "OA_Gender", "", "", false, "OA_GenderID", 0, false, false, true, "-1")) { return false; }

            // ViewOA_SalaryResults with gender
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_GenderID", "OA_DebitorCreditorID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "OA_GenderID", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorID", 0, false, true, true, "-1")) { return false; }
            // In the salary views, OA_GenderID is taken from OA_DebitorCreditor through
            // OA_DebitorCreditorID, and the Gender field then reads Name from OA_Gender through
            // that OA_GenderID field. So the two calls keep this order.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "Gender", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "Name", "OA_Gender", "", "", false, "OA_GenderID", 0, false, false, true, "-1")) { return false; }

            // ViewOA_SalaryAccrueds
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "OA_GenderID", "OA_DebitorCreditorID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "OA_GenderID", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorID", 0, false, true, true, "-1")) { return false; }
            // Same two-step pattern as the salary results view above: the ID field first, then the
            // Gender lookup that names it.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "Gender", "OA_GenderID", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "Name", "OA_Gender", "", "", false, "OA_GenderID", 0, false, false, true, "-1")) { return false; }

            // macro
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }


            // ToolBoxButtonBulkUpdate
            if (!Upgrade_Macro("FormPerson_ToolBoxButtonBulkUpdate", "", "", false)) { return false; }

            // Each task call ends the method with false if it fails. The GUID arguments are passed
            // exactly as written.
            if (!Upgrade_Task("293270B1-B56E-47EF-955F-CAADF6192051", "24DCB2D2-36EE-4C01-9DD7-496EF035933A", "", true)) { return false; }
            if (!Upgrade_Task("ca62852b-1a0a-4db3-8edc-c40f30797692", "77E579E8-C984-40B6-A377-84C7F844C583", "", true)) { return false; }
            if (!Upgrade_Task("16b2f4c7-5d92-4fa9-881e-5613bb93dd84", "9e7f2d2c-23eb-4852-af78-a06e0eca7439", "", true)) { return false; }

            
            

            // forms
            if (!Upgrade_Style("FormGender", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }


            // A macro name can appear more than once in this method. Each call is made in turn,
            // and each must succeed for the method to return true.
            if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            if (!Upgrade_Macro("POSTerminalParameter", "", "", false)) { return false; }

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }

            if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false)) { return false; }

            if (!Upgrade_Macro("NonBalance_WriteOffOnRespPerson", "", "", false)) { return false; }

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }

            // True is reached only when every checked step above succeeded. Field additions whose
            // errors were cleared do not affect this result.
            return true;
        }

        /// <summary>
        /// Always inserts Code 1 for the first name and Code 2 for the second, whatever the
        /// language. Lookups by Code therefore match across languages.
        /// </summary>
        private void InsertGender(string pMale, string pFemail)
        {
            // Single quotes in the name are doubled so the literal stays closed. The N prefix
            // keeps Georgian and Cyrillic text as Unicode.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Gender] (Code,Name) VALUES (1,N'" + pMale.Replace("'", "''") + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Neither insert checks first whether a row with that Code exists, so what a second
            // run does depends on the table's indexes. These inserts pass CommandTimeout, where
            // the other SQL calls in this class pass ConnectionTimeout. InsertGender returns
            // nothing, so its caller goes on whatever the inserts do.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Gender] (Code,Name) VALUES (2,N'" + pFemail.Replace("'", "''") + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }


        // ver. 7.0.0.9791
        private bool UpgradeTo_7_0_0_9791()
        {
            // ViewChessReport
            if (!AddUpdateView("ViewChessReport", true)) { return false; }

            // ViewOA_AccountStatement
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Memorial", "Memorial", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "", "", "", "", true, "", 0, false, true, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailed
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Memorial", "Memorial", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "", "", "", "", true, "", 0, false, true, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailedStock
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Memorial", "Memorial", "afa1a9a7-47d0-4586-a6f9-567c6a3b75b5", false, false, false,
                false, "", "", "", "", true, "", 0, false, true, true, "-1")) { return false; }

            // macro
            if (!Upgrade_Macro("RetailSale_EasyPayments", "RetailSale_Easy", "", true)) { return false; }

            // macro
            if (!Upgrade_Macro("FormChessReport_DrillDownButtonShowEntries", "", "", false)) { return false; }
            // The ChessReport macros and the FormChessReport style further down run after
            // ViewChessReport has been rebuilt at the top of this method.
            if (!Upgrade_Macro("FormChessReport_ToolBoxButtonOptions", "", "", false)) { return false; }

            // macro
            if (!Upgrade_Macro("OverlappingAccountBalancesInDifferentCurrencies", "", "", false)) { return false; }

            // tasks
            if (!Upgrade_Task("0DE52F16-16FD-4D50-8F6B-8ED8567B3743", "3bdc1e00-f4fe-4e27-8fae-cb08a438f70a", "", true)) { return false; }
            // This task and the next name, in third place, the task added just above. Keep them
            // after that call.
            if (!Upgrade_Task("ee5e5755-6daf-4486-87ee-27504a176b79", "", "0DE52F16-16FD-4D50-8F6B-8ED8567B3743", true)) { return false; }
            if (!Upgrade_Task("a967a21d-612b-4c54-9dc3-8e7bbe5c2144", "", "0DE52F16-16FD-4D50-8F6B-8ED8567B3743", true)) { return false; }
            // This task passes its second GUID in second place with an empty third argument, like
            // the first task call in this group.
            if (!Upgrade_Task("c3b281ac-c80e-486f-88c5-7c66c63df30a", "741ebbce-eb34-4c12-b54c-736a253b1240", "", true)) { return false; }


            // forms
            if (!Upgrade_Style("FormChessReport", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // Each form gets the same StyleOris grid style, and any failure stops the method with
            // false.
            if (!Upgrade_Style("FormCashDeskOperationWithImages", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormCashDeskOperationPayment", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }


            // macro
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) { return false; }

            // macro
            if (!Upgrade_Macro("ExportResaltsToExcell", "DistributeExpensesByItemBalance", "", false)) { return false; }
            if (!Upgrade_Macro("RecoverZeroBalance", "RecoverProfitAndLossBalances", "", false)) { return false; }

            if (!Upgrade_Macro("POSTerminalParameter", "", "", false)) { return false; }

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }

            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "", false)) { return false; }

            if (!Upgrade_Macro("RetailSale_EasyPayments", "", "", false)) { return false; }

            // Here the second argument is FormFixedAssets_PropertyTax. The last argument is false,
            // whereas the RetailSale_EasyPayments call near the top of this method passed true.
            if (!Upgrade_Macro("FormFixedAssets_CalculateChargingMonthQuantity", "FormFixedAssets_PropertyTax", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false)) { return false; }

            // ExportResaltsToExcell, given here as the second argument, was itself upgraded
            // earlier in this method.
            if (!Upgrade_Macro("DividendAccrued", "ExportResaltsToExcell", "", false)) { return false; }
            
            if (!Upgrade_Task("be5fd82f-8199-412a-8ddd-98fdb4876215", "ab076a51-4c04-45ec-9a81-469e3ad0e891", "", true)) { return false; }

            // macro
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation2", "", "", false)) { return false; }
            // The second argument names FormFixedAssets_CheckBalances2, which no call in this
            // method upgrades.
            if (!Upgrade_Macro("FormFixedAssets_CalculateChargingMonthQuantity2", "FormFixedAssets_CheckBalances2", "", false)) { return false; }

            if (!Upgrade_Task("f8aabd84-8d33-44c6-9b4f-84fa6572baa7", "ee471d32-ee7f-40b0-a11f-6595e35a7273", "", true)) { return false; }

            // True is reached only after every macro, task, view and style call above has
            // succeeded.
            return true;
        }


        // ver. 7.0.0.9788
        private bool UpgradeTo_7_0_0_9788()
        {
            // This version needs no database change and always reports success, so the chain of
            // upgrades continues.
            return true;
        }


        // ver. 7.0.0.9779
        private bool UpgradeTo_7_0_0_9779()
        {
            // Both OA_BinaryDocuments fields are added before the view fields below that read
            // them. A failed add is cleared so the method goes on.
            if (!Upgrade_AddRemoveTableFields("OA_BinaryDocuments", "OA_ItemGroupID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            if (!Upgrade_AddRemoveTableFields("OA_BinaryDocuments", "IsDefaultImage", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // Every view field in this method passes the same GUID, which differs from the one
            // used by the view fields of the later versions.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "OA_ItemGroupID", "OA_ItemGroupID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }


            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocuments", "", "Is default image", "IsDefaultImage", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // ViewOA_BinaryDocumentsAnalyse
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocumentsAnalyse", "", "Is an item group", "OA_ItemGroupID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", true, "", 0, false, false, true, "-1")) { return false; }

            // The plain OA_ItemGroupID field is added before CPV code and Item group, which read
            // Code and Name of OA_ItemGroup through it.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocumentsAnalyse", "", "OA_ItemGroupID", "OA_ItemGroupID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocumentsAnalyse", "", "CPV code", "OA_ItemGroupID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "Code", "OA_ItemGroup", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocumentsAnalyse", "", "Item group", "OA_ItemGroupID", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "Name", "OA_ItemGroup", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // In the analyse view this field passes true where the ViewOA_BinaryDocuments field of
            // the same name passes false.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BinaryDocumentsAnalyse", "", "Is default image", "IsDefaultImage", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", true, "", 0, false, false, true, "-1")) { return false; }

            // The drill-down macro and the analyse view style run only after all analyse view
            // fields were added.
            if (!Upgrade_Macro("ViewOA_BinaryDocumentsAnalyse_DrillDownButton1", "", "", false)) { return false; }


            // style
            if (!Upgrade_Style("ViewOA_BinaryDocumentsAnalyse", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBinaryDocuments", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }


            // The macro calls end the method. A failure in any of them returns false, even though
            // the fields and styles above are already in place.
            if (!Upgrade_Macro("RetailSale_EasyPayments", "", "", false)) { return false; }
            if (!Upgrade_Macro("RetailSale_EasyPaymentsUpdate", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormProformaInvoices_UploadAdvanceVAT", "", "", false)) { return false; }
            // True here means both field adds were attempted and every view field, macro and style
            // call succeeded.
            return true;
        }


        // ver. 7.0.0.9724
        private bool UpgradeTo_7_0_0_9724()
        {
            // references
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Items] SET [OA_DebitorCreditorID]=NULL WHERE [OA_DebitorCreditorID] NOT IN (SELECT [OA_DebitorCreditorID] FROM [OA_DebitorCreditor])", 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A failing reference stops the whole upgrade. A failing field add, by contrast, is
            // only cleared and the upgrade goes on.
            if (!Upgrade_AddRemoveReference("OA_Items", "FK_OA_Items_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", true)) { return false; }

            // macro
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }
            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormProformaInvoices_UploadAdvanceVAT", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormProformaInvoices_RelatedEntries", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormDebitorCreditorBalances_ProformaInvoice", "", "", false)) { return false; }

            // This task leaves the second argument empty and passes a GUID in third place. The
            // next call then names this task's GUID.
            if (!Upgrade_Task("eebf851c-6844-45fb-83cd-f0493c2452d9", "", "E593C0F9-33ED-47A8-8387-AFBCD6776172", true)) { return false; }
            // The second argument is the task added just above, so this call must stay after it.
            if (!Upgrade_Task("08cd2fb3-7e24-4db1-ad52-95f159ee1901", "eebf851c-6844-45fb-83cd-f0493c2452d9", "", true)) { return false; }

            // Another task with an empty second argument and a GUID in third place, independent of
            // the two tasks above.
            if (!Upgrade_Task("9a0c4092-6db7-4f8a-9b72-adfc9732e489", "", "6E0ACFA7-0038-4E03-AF87-3560A8BC43A3", true)) { return false; }

            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }
            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false)) { return false; }
            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false)) { return false; }

            if (!Upgrade_Macro("RetailSale_EasyPayments", "", "", false)) { return false; }
            if (!Upgrade_Macro("RetailSale_EasyPaymentsUpdate", "", "", false)) { return false; }

            // A task with two GUIDs and an empty third argument. A failure ends the method before
            // the recovery macros below.
            if (!Upgrade_Task("a595b361-6f94-4ccc-857c-510b547a2632", "d5a74da1-a43e-477f-8e4c-0dfd9f964a3b", "", true)) { return false; }

            // macro
            if (!Upgrade_Macro("RecoverDebitor", "", "", false)) { return false; }
            // The debitor and creditor recovery macros run after the orphan cleanup and reference
            // at the top of this method.
            if (!Upgrade_Macro("RecoverCreditor", "", "", false)) { return false; }


            // True is reached only when the reference, every macro and every task above succeeded.
            return true;
        }


        // ver. 7.0.0.9682
        private bool UpgradeTo_7_0_0_9682()
        {
            // The Leaf columns are added before CorrectLeaf runs below. CorrectLeaf reads and
            // writes [Leaf] in these tables.
            if (!Upgrade_AddRemoveTableFields("OA_EmployeeDepartment", "Leaf", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "Leaf", "bit", "true", "", true, false))
            {
                // A failure to add Leaf to OA_TaskMenu is cleared like the one above, so the view
                // fields and CorrectLeaf calls still run.
                ActiveDatabase.ErrorClear();
            }

            // ViewOA_EmployeeDepartment
            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeeDepartment", "", "Leaf", "Leaf", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            // ViewOA_OrganizationStructure
            if (!Upgrade_AddRemoveViewFields("ViewOA_OrganizationStructure", "", "Leaf", "Leaf", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            // ViewOA_Macros
            if (!Upgrade_AddRemoveViewFields("ViewOA_Macros", "", "Leaf", "Leaf", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            // ViewOA_TaskMenu
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "Leaf", "Leaf", "a444babd-1da3-46eb-8912-cea8d3657aab", false, false, false,
                false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }


            // delete macros
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormAcceptOperations_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Each delete matches both the exact name and IsDefault=1. A row with the same name
            // but another IsDefault value is kept, and a name with no match deletes nothing.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormManufacturingExecutions_Separatoe3' AND [IsDefault]=1", ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormManufacturingPlannings_DrillDownButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormManufacturingPlannings_Parameters' AND [IsDefault]=1", ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'ViewOA_ManufacturingDesignBOMAnalize_ToolBoxButton1' AND [IsDefault]=1", ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            // macros
            if (!Upgrade_Macro("OverlappingAccountBalancesInDifferentCurrencies", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false)) { return false; }
            // The name contains spaces and is passed unchanged.
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Waybill bulk download", "", "", false)) { return false; }


            // leaf
            CorrectLeaf("OA_CashflowCategories");
            // CorrectLeaf returns nothing, so the method goes on to the next table whatever the
            // previous call found or changed.
            CorrectLeaf("OA_CostCentre");
            CorrectLeaf("OA_CostUnit");
            CorrectLeaf("OA_Departments");
            CorrectLeaf("OA_DifferentChartOfAccounts");
            CorrectLeaf("OA_EmployeeDepartment");
            CorrectLeaf("OA_ItemGroup");
            CorrectLeaf("OA_Macros");
            CorrectLeaf("OA_ProfitAndLossCategories");
            CorrectLeaf("OA_TaskMenu");


            // macro
            if (!Upgrade_Macro("DetectFillingOwnerProperties", "", "", false)) { return false; }
            // These macro calls come after the Leaf corrections, so a failure here returns false
            // with the Leaf flags already updated.
            if (!Upgrade_Macro("FormEntries_ToolBoxButtonEntriesBulkUpdate", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportZSums", "", "", false)) { return false; }
            
            if (!Upgrade_Macro("FormFixedAssets_Desintegration2", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false)) { return false; }

            // True here means every view field and macro call succeeded. The SQL deletes and the
            // Leaf corrections do not affect the result.
            return true;
        }


        // leaf
        private void CorrectLeaf(string TableName)
        {
            // The label names the table being scanned, since each table is loaded and corrected
            // separately.
            MyORIS_Interface.SetStatusBarLabel("Correct leaf: " + TableName);

            // The table holds only the key, ParentID and Leaf columns selected below.
            DataTable tmpDataTable = new DataTable();
            // The whole table is loaded once, and each row is then looked up against that
            // in-memory copy. The cost grows with the square of the row count.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [" + TableName + "ID],[ParentID],[Leaf] FROM [" + TableName + "]", tmpDataTable, ActiveDatabase.DBCeConnection,
               ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Updates from RealCorrectLeaf go to the database and never change tmpDataTable. Leaf
            // is decided only from ParentID, which no update touches, so the in-memory lookups
            // stay valid throughout the loop.
            foreach (DataRow tmpRow in tmpDataTable.Rows)
            {
                // The key column is named after the table plus ID, for example OA_ItemGroupID for
                // OA_ItemGroup. Example: row 1 has no parent and row 2 has ParentID 1. Row 1 is
                // found as a parent, so it needs Leaf false, and row 2 is nobody's parent, so it
                // needs Leaf true. An update is sent only where the stored flag differs.
                string BaseRowID = tmpRow[TableName + "ID"].ToString();

                // A result of -1 means no row has this ID as its parent.
                if (MyORIS_Tools.FindInDataTable(tmpDataTable, "ParentID", BaseRowID, 0, false) != -1)
                {
                    // not leaf 
                    if (MyORIS_Tools.GetBooleanValue(tmpRow["Leaf"].ToString())) { RealCorrectLeaf(TableName, BaseRowID, "0"); }
                }
                else
                {
                    // leaf
                    if (!(MyORIS_Tools.GetBooleanValue(tmpRow["Leaf"].ToString()))) { RealCorrectLeaf(TableName, BaseRowID, "1"); }
                }
            }

            // The in-memory copy is not used after the loop.
            tmpDataTable = null;
        }


        /// <summary>
        /// Writes the Leaf value for one row. CorrectLeaf calls it only when the stored flag
        /// differs from the computed one, so rows that are already right cause no update.
        /// </summary>
        private void RealCorrectLeaf(string TableName, string IDValue, string LeafValue)
        {
            // The ID value is written into the statement without quotes, so it must be the numeric
            // text read from the key column. LeafValue is only ever "0" or "1".
            MyORIS_Tools.RunSQLCommand("Update [" + TableName + "] SET [Leaf]=" + LeafValue + " WHERE [" + TableName + "ID]=" + IDValue, ActiveDatabase.DBCeConnection,
               ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }


    } // DatabaseUpgrader
    #endregion
} // MelroRo
