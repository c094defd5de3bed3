/*
 * Database upgrade steps, one private bool method per target version, all in the partial
 * DatabaseUpgrader class. Each step adds or rewires table columns, indexes and view fields, fixes
 * data with raw SQL, and refreshes macros, grid styles and tasks through shared Upgrade_* helpers.
 * Most helper calls abort the step by returning false on failure. A few schema additions instead
 * clear the error with ActiveDatabase.ErrorClear() and go on. Every raw SQL call passes the same
 * ActiveDatabase connections, timeout and transactions, so that work joins whatever transaction
 * the active database holds.
 */
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceTools;
using GalmeBex;
using System.Data;
using MelroRo.Properties;

namespace MelroRo
{
	public partial class DatabaseUpgrader
	{
		/// <summary>
		/// Salary deduction step. It exposes the item's debitor/creditor on the items view,
		/// refreshes a batch of macros, and adds three deduction columns to the salary accrual and
		/// result tables together with their view fields and catalogue rows. It then makes sure
		/// three default deduction salary accounts exist and refreshes the salary grid styles. It
		/// returns false as soon as any checked helper fails. RebuildViewDescription and the raw
		/// SQL calls are not checked.
		/// </summary>
		private bool UpgradeTo_7_0_0_7379()
		{
		    // Adds OA_DebitorCreditorID as a plain field of ViewOA_Items. The next call builds the
		    // readable "Responsible person" column on the same key.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_DebitorCreditorID", "OA_DebitorCreditorID", "f5de5ade-1e0c-48fc-a801-884434b789ec", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
		        return false;
		    // Joins OA_DebitorCreditor under the alias OA_DebitorCreditor2 on the item's
		    // OA_DebitorCreditorID and shows that row's Name as "Responsible person".
		    if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Responsible person", "[OA_DebitorCreditor2].[Name]", "83f19fee-11e2-4125-8122-7daa0f85b1cd", false, false, true, false, "", "[OA_DebitorCreditor] AS [OA_DebitorCreditor2]", "", "[OA_DebitorCreditor2].[OA_DebitorCreditorID]=[OA_Items].[OA_DebitorCreditorID]", false, "", 0, false, false, true, "-1"))
		        return false;
		    // The view description is rebuilt here without checking a result, so nothing about it
		    // can stop the step.
		    RebuildViewDescription("ViewOA_AccountStatementDetailedStock", true);

		    // WriteOffAllItems is refreshed with POS_DATA_IMPORT as its second argument. The 7171
		    // step makes the same pairing with true as the last flag.
		    if (!Upgrade_Macro("WriteOffAllItems", "POS_DATA_IMPORT", "", false))
		        return false;
		    
		    // Each macro refresh below follows one pattern: name, two empty strings, false, and an
		    // early false return on failure. Adding another macro only needs another block like
		    // these.
		    if (!Upgrade_Macro("ImportBankStatement", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false))
			    return false;

		    if (!Upgrade_Macro("ImportWSFromBOG", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormAcceptOperations_ToolBoxButtonCashOutlayOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormSupplyOperations_ToolBoxButtonCashIncomeOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ImportXMLFromLiberty", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ImportXMLFromAS", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
			    return false;

		    // The whole block runs only when all six columns are absent. For example, if
		    // OA_SalaryAccrueds already has AJ but the other five are missing, nothing in the
		    // block runs: no column, view field or catalogue row is added. A partly applied
		    // earlier run is therefore never completed here.
		    if (
		        (!TableFieldExists("OA_SalaryAccrueds", "AJ", this.ActiveDatabase))
		        && (!TableFieldExists("OA_SalaryAccrueds", "AK", this.ActiveDatabase))
		        && (!TableFieldExists("OA_SalaryAccrueds", "AL", this.ActiveDatabase))
		        && (!TableFieldExists("OA_SalaryResults", "AL", this.ActiveDatabase))
		        && (!TableFieldExists("OA_SalaryResults", "AM", this.ActiveDatabase))
		        && (!TableFieldExists("OA_SalaryResults", "AN", this.ActiveDatabase))
		        )
		    {
		        // The three accrual columns AJ, AK and AL are created as numeric(38, 8), with the
		        // same trailing arguments as every other column added in this step.
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AJ", "numeric(38, 8)", "true", "", true, false))
		            return false;
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AK", "numeric(38, 8)", "true", "", true, false))
		            return false;
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AL", "numeric(38, 8)", "true", "", true, false))
		            return false;
		        // OA_SalaryResults gets AL, AM and AN. The letters are shifted against the accrual
		        // table because AJ and AK already exist on the results view, added in the 7080
		        // step.
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AL", "numeric(38, 8)", "true", "", true, false))
		            return false;
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AM", "numeric(38, 8)", "true", "", true, false))
		            return false;
		        if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AN", "numeric(38, 8)", "true", "", true, false))
		            return false;

		        // The new accrual columns are surfaced on ViewOA_SalaryAccrueds. The table columns
		        // are created first, so keep these calls after the column additions.
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AJ", "AJ", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AK", "AK", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AL", "AL", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;


		        // The new result columns go onto ViewOA_SalaryResults in the same way. The three
		        // calls for this view share one identifier, as the three accrual calls share
		        // theirs.
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AL", "AL", "07b94f51-9e43-4eb4-9b8d-037cd1a7cfe7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AM", "AM", "07b94f51-9e43-4eb4-9b8d-037cd1a7cfe7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;
		        if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AN", "AN", "07b94f51-9e43-4eb4-9b8d-037cd1a7cfe7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		            return false;

		        // These rows register the new columns in the field catalogues with the labels
		        // დაკავება1 to დაკავება3. The accrual fields are non-repeatable. The result fields
		        // are printable at sequence positions 20, 21 and 22. The inserts run only inside
		        // the guard above, so they are not repeated once the columns exist.
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AJ',N'დაკავება1','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AK',N'დაკავება2','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AL',N'დაკავება3','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AL',N'დაკავება1','True',20)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AM',N'დაკავება2','True',21)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AN',N'დაკავება3','True',22)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		    }

		    // The description is reused by all three account blocks below. Each block sets it
		    // again before using it.
		    string description;
            // Deduction1 is looked up by Name. A missing row gives an id that GetIntValue turns
            // into 0, and only then is the account created. A rerun of this step therefore adds no
            // duplicates.
            string SalaryAccountsID = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'Deduction1'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                // The ledger account is looked up by its account number 7415. Its id, if found,
                // links the new salary account.
                string AccountsID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account='7415'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // The label defaults to the text stored in the field catalogue above.
                // DatabaseLanguage "1" swaps in "Deduction1", "2" swaps in the Cyrillic label, and
                // any other code keeps the default.
                description = "დაკავება1";
                switch (this.ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        description = "Deduction1";
                        break;
                    case "2":
                        description = "Удержание1";
                        break;
                }

                // A non-zero ledger id is written unquoted into OA_AccountsID. Without one the row
                // is inserted with that column left out. Either way the account is flagged as
                // default and creates no sub-accounts.
                if (MyORIS_Tools.GetIntValue(AccountsID) != 0)
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts,IsDefault) VALUES (N'Deduction1',N'" + description + "'," + AccountsID + ",'False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                else
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'Deduction1',N'" + description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Deduction2 repeats the Deduction1 sequence: look up by name, fetch ledger account
            // 7415, pick the label by language, and insert with or without the ledger link.
            SalaryAccountsID = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'Deduction2'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                string AccountsID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account='7415'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // The default label matches the AK/AM catalogue text, with the same language
                // overrides as above but numbered 2.
                description = "დაკავება2";
                switch (this.ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        description = "Deduction2";
                        break;
                    case "2":
                        description = "Удержание2";
                        break;
                }

                if (MyORIS_Tools.GetIntValue(AccountsID) != 0)
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts,IsDefault) VALUES (N'Deduction2',N'" + description + "'," + AccountsID + ",'False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                else
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'Deduction2',N'" + description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Deduction3 follows the same sequence, covering the third pair of new columns (AL on
            // accruals, AN on results).
            SalaryAccountsID = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'Deduction3'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(SalaryAccountsID) == 0)
            {
                string AccountsID = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account='7415'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                description = "დაკავება3";
                switch (this.ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        description = "Deduction3";
                        break;
                    case "2":
                        description = "Удержание3";
                        break;
                }

                // The same ledger-or-not branch applies, so a database without account 7415 still
                // gets all three deduction accounts, just without a ledger link.
                if (MyORIS_Tools.GetIntValue(AccountsID) != 0)
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts,IsDefault) VALUES (N'Deduction3',N'" + description + "'," + AccountsID + ",'False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                else
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'Deduction3',N'" + description + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Grid styles are refreshed from StyleOris. Keys with a slash name a grid inside a
            // form, like the FormMacroTransactions/... keys renamed in the 7171 step.
            if (!Upgrade_Style("FormItems", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            if (!Upgrade_Style("FormViews", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            if (!Upgrade_Style("FormCeViewUpdate/FieldDescriptions", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            // The salary result and accrual grids are restyled after their new columns exist, so
            // their layouts can cover AL to AN.
            if (!Upgrade_Style("FormSalaryResults", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleOris", StyleTypeENUM.GridStyle))
                return false;
		    return true;
		}

		/// <summary>
		/// This step only refreshes the two balance revaluation macros and fails if either refresh
		/// fails.
		/// </summary>
		private bool UpgradeTo_7_0_0_7366()
		{
		    if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false))
		        return false;
		    
		    if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false))
		        return false;
		    
		    return true;
		}

		/// <summary>
		/// Cash order step. It adds Memorial and CashierID to transactions, fills missing cost
		/// units, renames the mistyped FormFormMacroTransactions keys, exposes memorial and cashier
		/// on both cash order views, and refreshes many macros and tasks.
		/// </summary>
		private bool UpgradeTo_7_0_0_7171()
		{
		    // A failure to add one of these three columns does not abort the step. The error is
		    // cleared and the upgrade goes on, so later failures are not mixed with this one.
		    if (!Upgrade_AddRemoveTableFields("OA_Transactions", "Memorial", "int", "true", "", true, false))
		        ActiveDatabase.ErrorClear();

		    if (!Upgrade_AddRemoveTableFields("OA_Transactions", "CashierID", "int", "true", "", true, false))
		        ActiveDatabase.ErrorClear();

		    if (!Upgrade_AddRemoveTableFields("OA_SalaryParameters", "SaveReportRezultInArchiveIfEmployeeSumAccruedValueIsZero", "bit", "true", "", true, false))
		        ActiveDatabase.ErrorClear();
		    
		    // Every entry without a cost unit gets the active database's OA_CostUnitID. The value
		    // is put directly into the SQL text, and rows that already have a cost unit are left
		    // as they are.
		    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [OA_CostUnitID]=" + this.ActiveDatabase.OA_CostUnitID +" WHERE [OA_CostUnitID] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		    // The task menu form name and all three style keys are renamed from
		    // FormFormMacroTransactions to FormMacroTransactions. This includes the /MacroList and
		    // /Transactions sub-grid keys, so saved layouts stay attached to the renamed form.
		    MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [FormName]=N'FormMacroTransactions' WHERE [FormName]=N'FormFormMacroTransactions'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormMacroTransactions' WHERE [TableName]=N'FormFormMacroTransactions'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormMacroTransactions/MacroList' WHERE [TableName]=N'FormFormMacroTransactions/MacroList'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]=N'FormMacroTransactions/Transactions' WHERE [TableName]=N'FormFormMacroTransactions/Transactions'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

		    // These three fields sit on top of the Memorial and CashierID columns added above, so
		    // they must come after those columns.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "Memorial", "Memorial", "00aa8cb1-a238-40b9-a5ea-972fcdcc96ac", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
		        return false;
		    // CashierID is exposed under the name OA_DebitorCreditorIDCashier, with
		    // OA_DebitorCreditorID and OA_Employee passed as lookup arguments.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "OA_DebitorCreditorIDCashier", "CashierID", "4ed381ed-0ed4-4238-874c-29bc3c130990", false, false, false, false, "OA_DebitorCreditorID", "OA_Employee", "", "", false, "", 0, false, true, true, "-1"))
		        return false;
		    // Cashier names OA_DebitorCreditorIDCashier, the field added by the previous call, as
		    // an argument and shows Name from OA_DebitorCreditor. Keep this call after that one.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashIncomeOrders", "", "Cashier", "OA_DebitorCreditorID", "6f168395-4bd7-4cee-afb3-65ff0eee4770", false, false, false, false, "Name", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorIDCashier", 0, false, false, true, "-1"))
		        return false;

		    // The same three fields are added to ViewOA_CashOutlayOrders with their own
		    // identifiers, in the same dependent order.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "Memorial", "Memorial", "81e8d3d3-8064-479c-ae45-50684e9b041a", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
		        return false;
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "OA_DebitorCreditorIDCashier", "CashierID", "851bbc91-6952-4bc9-a77d-40ac4035a500", false, false, false, false, "OA_DebitorCreditorID", "OA_Employee", "", "", false, "", 0, false, true, true, "-1"))
		        return false;
		    if (!Upgrade_AddRemoveViewFields("ViewOA_CashOutlayOrders", "", "Cashier", "OA_DebitorCreditorID", "56661b45-e6eb-4b34-8145-4c061371c28e", false, false, false, false, "Name", "OA_DebitorCreditor", "", "", false, "OA_DebitorCreditorIDCashier", 0, false, false, true, "-1"))
		        return false;

		    // The dual entries view is updated without checking a result, and its grid style is
		    // refreshed further down.
		    AddUpdateView("ViewOA_DualEntries", true);
		    
		    // The Memorial option is registered for both cash order kinds. Its default is passed
		    // with its SQL quotes already included.
		    AddOA_SystemOptionsKeyName("Cash income orders", "Memorial", "'0'");
		    AddOA_SystemOptionsKeyName("Cash outlay orders", "Memorial", "'0'");

		    
		    if (!Upgrade_Macro("FormCashOutlayOrders_PrintOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormCashIncomeOrders_PrintOrder", "", "", false))
			    return false;

		    // WriteOffAllItems is refreshed again with POS_DATA_IMPORT, here with true as the last
		    // flag, unlike the call in the 7379 step.
		    if (!Upgrade_Macro("WriteOffAllItems", "POS_DATA_IMPORT", "", true))
		        return false;

		    if (!Upgrade_Macro("FormTransactions_DrillDownButton2", "", "", false))
		        return false;
		    
		    // The two Sakaso pension macros are first refreshed against another macro with the
		    // true flag, then refreshed on their own further down. The order of these calls is
		    // kept as written.
		    if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "PensionDeclarationDetailed", "", true))
			    return false;
		    
		    if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "PensionDeclarationDetailed_Sakaso", "", true))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
			    return false;

		    if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false))
		        return false;

		    if (!Upgrade_Style("FormDualEntries", "StyleOris", StyleTypeENUM.GridStyle))
		        return false;
		    if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", StyleTypeENUM.GridStyle))
		        return false;
		    
		    if (!Upgrade_Macro("CompareOwnRSVATToBazeVAT", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("CompareRSVATToBazeVAT", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("DeductionOfAdvanceVAT", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("DeductionOfPaidAdvanceVAT", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("DownloadAdvanceTaxDocument", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ExpenseIncomeFromExcel", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("UploadAdvanceTaxDocument", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("UploadAdvanceVAT", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SalaryAdditionalParameters", "", "", false))
			    return false;
		    
		    // Some refreshes pass a second macro name. A few macro names contain spaces and are
		    // passed exactly as written.
		    if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "FormAcceptOperations_WaybillBulkDownload", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormReturnToSupplierOperations_Waybill bulk download", "FormReturnToSupplierOperations_Download TaxDoc", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormOrdersFromByuers_PrintOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormOrdersOfTransfers_PrintOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormOrdersToSupplyers_PrintOrder", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("SimpleManufacturing", "WriteOffAllItems", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("NonBalance_WriteOffOnRespPerson", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("NonBalance_MoveOnNonBalanceAccount", "", "", false))
			    return false;
		    
		    // Each task refresh pairs two identifiers and fails the step on error, like the macro
		    // refreshes.
		    if (!Upgrade_Task("a6ce4577-3ad1-44a7-a998-6e4a5a8e15a5", "29c670aa-debd-4e71-af43-f8b7219e22b0", "", false))
			    return false;
		    
		    if (!Upgrade_Task("4b851559-e254-4ff6-83bf-b12b050c9587", "cc9551ba-4516-4a94-bb5a-9f3edcd1f9db", "", false))
			    return false;
		    
		    if (!Upgrade_Task("415c7ea8-8ebb-480a-9947-7934f330e2c6", "b2b3c329-6740-429a-9b91-fed012477834", "", false))
			    return false;
		    
		    if (!Upgrade_Task("403a3f28-214c-4786-9610-d8e8f744b960", "c6afe483-159b-4431-8b71-8da11722ed0e", "", false))
			    return false;
		    
		    if (!Upgrade_Task("c285c9d9-699c-425a-862a-adfc4514613b", "ce6de288-80b8-4bbb-91a9-85ab59325820", "", false))
			    return false;
		    
		    return true;
		}

		/// <summary>
		/// This step adds the start-balance/date index to transactions and refreshes three macros.
		/// </summary>
		private bool UpgradeTo_7_0_0_7103()
		{
		    // The index over IsStartBalance and TransactionDate is optional for this step. On
		    // failure the error is cleared and the macro refreshes still run.
		    if (!Upgrade_AddRemoveIndexes("OA_Transactions", "IndxOA_TransactionsIsStartBalanceDate", "IsStartBalance, TransactionDate", false, true))
		        ActiveDatabase.ErrorClear();

		    if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false))
			    return false;
		    
		    if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "", "", false))
			    return false;
		    
		    return true;
		}

		/// <summary>
		/// This step only refreshes the waybill download macro for supply operations.
		/// </summary>
		private bool UpgradeTo_7_0_0_7092()
		{
		    if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
			    return false;
		    
		    return true;
		}

		/// <summary>
		/// This step restyles the salary grids and adds accrual field AI and result fields AJ and
		/// AK to the salary views.
		/// </summary>
		private bool UpgradeTo_7_0_0_7080()
		{
		    if (!Upgrade_Style("FormSalaryResults", "StyleOris", StyleTypeENUM.GridStyle))
		        return false;
		    if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", StyleTypeENUM.GridStyle))
		        return false;
		    if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", StyleTypeENUM.GridStyle))
		        return false;
   		    
		    // AI is added only to the view here. No table column or catalogue row for it is
		    // created in this step.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AI", "AI", "0e2e5dab-c963-4a92-82b8-67ebcb754586", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		        return false;

		    // AJ and AK on the results view share one identifier. The later step adds AL to AN
		    // after these, so they continue the same letter sequence.
		    if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AJ", "AJ", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		        return false;
		    if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AK", "AK", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
		        return false;
		    
		    return true;
		}
	}
}
