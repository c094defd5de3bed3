/*
 * Fills the drop-down list of a wizard grid cell with entries matching the text typed into it. The
 * handler finds the cell's settings row in WizardTableComboValues by wizard table, page and
 * column, and that row's WizardObjectName chooses the source. The source is either a business
 * object queried through ListFillData, a view read through a generated SELECT, or a fixed
 * slash-separated list. Every branch writes rows into e.ComboList, and database queries are capped
 * by ActiveDatabase.ComboButtonListItemsCount. The business objects are created on first use and
 * kept in form fields, and all object branches share ListForBrows as a result table that each
 * query overwrites.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.Data;

using System.Data;
using System.Drawing.Text;
using OA_BusinessObject;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using System.Resources;
using GalmeBex;
using VELVETRO;
using System.Xml.Serialization;
using OA_InterfaceTools;
using DevExpress.Data.Browsing;
using TreeGridViewLib;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        /// <summary>
        /// Called each time a combo cell needs its list. e.WizardID is used as a row index into
        /// WizardVariablesAndTablesForShow, e.ColumnName names the grid column, and
        /// e.ComboTextboxValue is the typed text that every database branch upper-cases and matches
        /// with LIKE. Each added row holds the shown text, the value put into the cell and the
        /// record ID, the column FindInDataTable searches as IDValue.
        /// </summary>
        private void dataTreeGridComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            // The list is emptied first, so each call replaces the previous result; when a later
            // query fails and the method returns, rows added before that failure stay in the list.
            e.ComboList.Clear();
            // The settings row is chosen by three keys. For example, VariableName "Lines",
            // PageNumber 2 and column "Account" give [TableName]='Lines' AND [PageNumber]=2 AND
            // [ColumnName]='Account', with the page number inserted unquoted. Only the first
            // matching row is used.
            DataRow[] SelDataRow = WizardTableComboValues.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim() + " AND [ColumnName]='" + e.ColumnName + "'");
            // With no settings row for this cell nothing is added and the list stays empty.
            if (SelDataRow.Length != 0)
            {
                // The string switch compares exactly, so the trimmed WizardObjectName must match a
                // case label in spelling and letter case; any other name falls to default and is
                // read as a fixed list.
                switch (SelDataRow[0]["WizardObjectName"].ToString().Trim())
                {
                    case "Account":
                    case "Balances":
                        // Each business object is created only on first need and kept in its
                        // field, so later calls for any cell reuse it.
                        if (MyAccount == null) { MyAccount = new Account(); }
                        // First pass: accounts whose upper-cased Account begins with the
                        // upper-cased typed text, as the pattern has no leading %. It returns at
                        // most ComboButtonListItemsCount rows sorted by [Account], with
                        // GlueFilter's text for the configured filter appended, and ╚ named by
                        // ESCAPE as the pattern's escape character. A false result shows the
                        // errors recorded on ActiveDatabase and leaves the handler.
                        if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' " + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Account]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        // Rows are copied in the order ListFillData returned them, so code matches
                        // appear before any name matches added below.
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // Shown text is "Account - Name", the cell value is the account code
                            // alone, and the ID is OA_AccountsID as text, e.g. "1200 - Cash",
                            // "1200" and its ID.
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString());
                        }
                        // When code matches already fill the limit, the name search is skipped;
                        // with a limit of 50 and 50 code matches the list ends here.
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        // Second pass asks only for the slots left, e.g. 50 - 12 = 38, and puts %
                        // on both sides so the name may contain the typed text anywhere. The count
                        // in that subtraction is read before the call replaces ListForBrows with
                        // the new result, so the loop below sees only name matches.
                        if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Account]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // A row is added only when FindInDataTable gives -1 for its
                            // OA_AccountsID in the IDValue column, which keeps an account found by
                            // both its code and its name from being listed twice.
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_AccountsID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString());
                            }
                        }
                        break;
                    // Banks use the same two passes, on Code and then on Name, shown as "Code -
                    // Name" with OA_BanksID; the first query passes no sort column, the second
                    // sorts by [Code].
                    case "Banks":
                        if (MyBanks == null) { MyBanks = new Banks(); }
                        if (!MyBanks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_BanksID"].ToString());
                        }
                        // Same stop rule as for accounts: a full first pass leaves no room for the
                        // name query.
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyBanks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Code]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // A bank found by both its code and its name is kept once, keyed on
                            // OA_BanksID.
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_BanksID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_BanksID"].ToString());
                            }
                        }
                        break;
                    // Cash flow accounts search Account by prefix and then the column "Account
                    // name" anywhere, and show "Account - Account name".
                    case "CashFlowAccounts":
                        if (MyCashflowAccounts == null) { MyCashflowAccounts = new CashflowAccounts(); }
                        if (!MyCashflowAccounts.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Account name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_CashFlowAccountsID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyCashflowAccounts.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Account name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Account]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_CashFlowAccountsID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Account name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_CashFlowAccountsID"].ToString());
                            }
                        }
                        break;
                    // Cash flow categories search Abridgment by prefix and then Comment anywhere,
                    // show "Abridgment - Comment", and store the abridgment as the value.
                    case "CashflowCategories":
                        if (MyCashflowCategories == null) { MyCashflowCategories = new CashflowCategories(); }
                        if (!MyCashflowCategories.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Abridgment]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Abridgment"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Abridgment"].ToString(), ListForBrows.Rows[i]["OA_CashflowCategoriesID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyCashflowCategories.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Abridgment]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_CashflowCategoriesID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Abridgment"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Abridgment"].ToString(), ListForBrows.Rows[i]["OA_CashflowCategoriesID"].ToString());
                            }
                        }
                        break;
                    // Single pass: comments that begin with the typed text, the comment serving as
                    // both shown text and value, with no name search after it.
                    case "Comments":
                        if (MyComments == null) { MyComments = new Comments(); }
                        if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Comment]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["OA_CommentsID"].ToString());
                        }
                        break;
                    // City, cost centre, cost centre group, country and gender all use a single
                    // prefix pass on Name, showing the name alone and storing it as the value
                    // beside the record ID.
                    case "City":
                        if (MyCity == null) { MyCity = new City(); }
                        if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CityID"].ToString());
                        }
                        break;
                    case "CostCentre":
                        if (MyCostCentre == null) { MyCostCentre = new CostCentre(); }
                        if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CostCentreID"].ToString());
                        }
                        break;
                    case "CostCentreGroup":
                        if (MyCostCentreGroup == null) { MyCostCentreGroup = new CostCentreGroup(); }
                        if (!MyCostCentreGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CostCentreGroupID"].ToString());
                        }
                        break;
                    // One query covers both columns: Code or Name beginning with the typed text,
                    // both without a leading %. The parentheses keep this OR apart from the text
                    // GlueFilter appends, and there is no second pass.
                    case "CostUnit":
                        if (MyCostUnit == null) { MyCostUnit = new CostUnit(); }
                        if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " (UPPER([Code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') " + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_CostUnitID"].ToString());
                        }
                        break;
                    case "Country":
                        if (MyCountry == null) { MyCountry = new Country(); }
                        if (!MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CountryID"].ToString());
                        }
                        break;
                    // Currencies use the two-pass search on the Currency code and then Name, shown
                    // as "Currency - Name", with the second query sorted by [Currency].
                    case "Currency":
                        if (MyCurrency == null) { MyCurrency = new Currency(); }
                        if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Currency"].ToString(), ListForBrows.Rows[i]["OA_CurrenciesID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Currency]")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_CurrenciesID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Currency"].ToString(), ListForBrows.Rows[i]["OA_CurrenciesID"].ToString());
                            }
                        }
                        break;
                    // Debtors and creditors search Code, then Name anywhere; both queries sort by
                    // [Code] and pass a further false argument to ListFillData.
                    case "DebitorCreditor":
                        if (MyDebitorCreditor == null) { MyDebitorCreditor = new DebitorCreditor(); }
                        if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                            }
                        }
                        break;
                    // Single prefix pass on Name; the ID check here drops a row only when its
                    // OA_DepartmentsID is already in the list from this same result.
                    case "Departments":
                        if (MyDepartments == null) { MyDepartments = new Departments(); }
                        if (!MyDepartments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_DepartmentsID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DepartmentsID"].ToString());
                            }
                        }
                        break;
                    // Employees are found by Identity number, then by Legal name anywhere, both
                    // sorted by [Identity number].
                    case "Employee":
                        if (MyEmployee == null) { MyEmployee = new Employee(); }
                        if (!MyEmployee.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Identity number]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identity number]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // Shown as "Identity number - Legal name - Department"; the cell value
                            // is the identity number and the ID is OA_EmployeeID.
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Legal name"].ToString() + " - " + ListForBrows.Rows[i]["Department"].ToString(), ListForBrows.Rows[i]["Identity number"].ToString(), ListForBrows.Rows[i]["OA_EmployeeID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyEmployee.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Legal name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identity number]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Legal name"].ToString() + " - " + ListForBrows.Rows[i]["Department"].ToString(), ListForBrows.Rows[i]["Identity number"].ToString(), ListForBrows.Rows[i]["OA_EmployeeID"].ToString());
                        }
                        break;
                    // Employee departments use one prefix pass on Name with an empty sort argument
                    // and false.
                    case "EmployeeDepartment":
                        if (MyEmployeeDepartment == null) { MyEmployeeDepartment = new EmployeeDepartment(); }
                        if (!MyEmployeeDepartment.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_EmployeeDepartmentID"].ToString());
                        }
                        break;
                    case "Gender":
                        if (MyGender == null) { MyGender = new Gender(); }
                        if (!MyGender.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_GenderID"].ToString());
                        }
                        break;
                    // Item and ItemsBalances share one lookup on items.
                    case "Item":
                    case "ItemsBalances":
                        if (MyItem == null) { MyItem = new Item(); }
                        // When ComboButtonListEnableItemCodeContecstSearch is true, a % is also
                        // put before the text, so typed "12" yields N'%12%' and finds codes
                        // containing 12; otherwise N'12%' finds only codes starting with it.
                        if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + ((ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch == true) ? "%" : "") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        // The name pass then fills the remaining slots with items whose Name
                        // contains the text, sorted by [Code], and skips IDs already listed.
                        if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_ItemsID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString());
                            }
                        }
                        break;
                    // Item groups match a CPV code that begins with the text or a Name that
                    // contains it, in one query, and are shown as "CPV code - Name".
                    case "ItemGroup":
                        if (MyItemGroup == null) { MyItemGroup = new ItemGroup(); }
                        if (!MyItemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " (UPPER([CPV code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') " + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["CPV code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["CPV code"].ToString(), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString());
                        }
                        break;
                    case "ManufacturingExecutionOrder":
                        if (MyManufacturingExecutionOrder == null) { MyManufacturingExecutionOrder = new ManufacturingExecutionOrder(); }
                        // Manufacturing orders are matched by the start of Document number in one
                        // pass.
                        if (!MyManufacturingExecutionOrder.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Document number]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // Shown as "Document number [Date] [Work in process account]", the
                            // Date cast to DateTime and formatted with DateFormat; the document
                            // number alone is the value.
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Document number"].ToString() + " [" + ((DateTime)ListForBrows.Rows[i]["Date"]).ToString(DateFormat) + "] [" + ListForBrows.Rows[i]["Work in process account"].ToString() + "]", ListForBrows.Rows[i]["Document number"].ToString(), ListForBrows.Rows[i]["OA_ManufacturingExecutionOrderID"].ToString());
                        }
                        break;
                    case "Manufacturers":
                        if (MyManufacturers == null) { MyManufacturers = new Manufacturers(); }
                        // Manufacturers use one prefix pass on Name with an empty sort argument.
                        if (!MyManufacturers.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "")) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_ManufacturersID"].ToString());
                        }
                        break;
                    // Debtor and creditor groups, transaction types, users and vehicles each use
                    // one prefix pass, passing an empty sort argument and 0 to ListFillData.
                    case "DebitorCreditorGroup":
                        if (MyDebitorCreditorGroup == null) { MyDebitorCreditorGroup = new DebitorCreditorGroup(); }
                        if (!MyDebitorCreditorGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorGroupID"].ToString());
                        }
                        break;
                    // Organizations are searched by Identification code and then Name anywhere,
                    // both sorted by [Identification code]. Their IDs come from the
                    // OA_DebitorCreditorID column of the result.
                    case "Organization":
                        if (MyOrganization == null) { MyOrganization = new Organization(); }
                        if (!MyOrganization.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Identification code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identification code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identification code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Identification code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyOrganization.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identification code]", false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            // The duplicate check for organizations looks up that same
                            // OA_DebitorCreditorID value.
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identification code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Identification code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                            }
                        }
                        break;
                    // Persons search Identity number, then Name anywhere, pass false, 0 and false
                    // as further arguments, and also take their IDs from OA_DebitorCreditorID.
                    case "Person":
                        if (MyPerson == null) { MyPerson = new Person(); }
                        if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Identity number]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identity number]", false, 0, false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Identity number"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                        }
                        if (ListForBrows.Rows.Count >= ActiveDatabase.ComboButtonListItemsCount) { break; }
                        if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "[Identity number]", false, 0, false)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            if (MyDORVOTRO_Tools.FindInDataTable(e.ComboList, "IDValue", ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString(), 0, false) == -1)
                            {
                                e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Identity number"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                            }
                        }
                        break;
                    // Stock units use one prefix pass on Unit, the unit serving as both text and
                    // value.
                    case "StockUnits":
                        if (MyStockUnits == null) { MyStockUnits = new StockUnits(); }
                        if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Unit]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()))) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString());
                        }
                        break;
                    // Transaction types match by Name but store the GUID column as the cell value,
                    // shown as "GUID - Name".
                    case "TransactionTypes":
                        if (MyTransactionTypes == null) { MyTransactionTypes = new TransactionTypes(); }
                        if (!MyTransactionTypes.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["GUID"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["GUID"].ToString(), ListForBrows.Rows[i]["OA_TransactionTypesID"].ToString());
                        }
                        break;
                    // Users match by UserName and are shown with their Department.
                    case "Users":
                        if (MyUsers == null) { MyUsers = new Users(); }
                        if (!MyUsers.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([UserName]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["UserName"].ToString() + " - " + ListForBrows.Rows[i]["Department"].ToString(), ListForBrows.Rows[i]["UserName"].ToString(), ListForBrows.Rows[i]["OA_UsersID"].ToString());
                        }
                        break;
                    // Vehicles match by Number and are shown as "Number - Mark".
                    case "Vehicles":
                        if (MyVehicles == null) { MyVehicles = new Vehicles(); }
                        if (!MyVehicles.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Number]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" + GlueFilter(SelDataRow[0]["FilterForWizardObject"].ToString()), "", 0)) { MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); return; }
                        for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[i]["Number"].ToString() + " - " + ListForBrows.Rows[i]["Mark"].ToString(), ListForBrows.Rows[i]["Number"].ToString(), ListForBrows.Rows[i]["OA_VehiclesID"].ToString());
                        }
                        break;
                    // A generic list read from a configured view or table instead of a business
                    // object. Any exception inside this branch is swallowed by the empty catch, so
                    // a bad setting or failing query leaves only the rows added before it.
                    case "ComboButton":
                        // Combo button
                        try
                        {
                            // The settings row is read again with the same three keys as at the
                            // top of the handler.
                            SelDataRow = WizardTableComboValues.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim() + " AND [ColumnName]='" + e.ColumnName + "'");
                            // The settings row gives the view or table name, the ID column, and
                            // comma-separated lists of columns to search and to show.
                            string SelectedTableName = SelDataRow[0]["ViewName"].ToString().Trim();
                            string SelectedIDFieldName = SelDataRow[0]["IDFieldName"].ToString().Trim();
                            string SelectedQuickSearchFieldNames = SelDataRow[0]["QuickSearchFieldNames"].ToString().Trim();
                            string SelectedTextBoxFieldNames = SelDataRow[0]["TextBoxFieldNames"].ToString().Trim();
                            // With no search columns configured, the shown columns are searched
                            // instead.
                            if (SelectedQuickSearchFieldNames.Trim() == "") { SelectedQuickSearchFieldNames = SelectedTextBoxFieldNames; }
                            string[] SelectedTextBoxFieldNamesSplit = SelectedTextBoxFieldNames.Split(',');
                            string[] SelectedQuickSearchFieldNamesSplit = SelectedQuickSearchFieldNames.Split(',');
                            // The configured filter starts the WHERE text; search terms are joined
                            // to it with AND when it is not empty.
                            string CurComboValuesFilter = SelDataRow[0]["FilterForWizardObject"].ToString();
                            // Search terms are added only when the search column list is not
                            // blank.
                            if ((SelectedQuickSearchFieldNamesSplit.Length != 0) && (SelectedQuickSearchFieldNames.Trim() != ""))
                            {
                                CurComboValuesFilter += ((CurComboValuesFilter != "") ? " AND " : "");
                                string CurrComboField = "";
                                for (int i= 0; i <= SelectedQuickSearchFieldNamesSplit.Length-1;i++)
                                {
                                    // Each search column becomes one LIKE term with % on both
                                    // sides; the first opens a parenthesis and the rest are joined
                                    // by OR. E.g. columns "[Code],Name", typed "ab" and filter
                                    // "Active=1" give Active=1 AND ([Code] LIKE N'%AB%'  OR [Name]
                                    // LIKE N'%AB%' ). Brackets are stripped and put back, and
                                    // unlike the other branches the columns are not wrapped in
                                    // UPPER.
                                    CurComboValuesFilter += ((CurrComboField == "") ? "([" : " OR [") + SelectedQuickSearchFieldNamesSplit[i].Replace("[", "").Replace("]", "") + "] LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ";
                                    // CurrComboField only records that a term has been written,
                                    // which decides between the opening "([" and " OR [".
                                    CurrComboField = SelectedQuickSearchFieldNamesSplit[i];
                                }
                                // The closing parenthesis groups the OR terms, so the AND with the
                                // configured filter applies to all of them.
                                CurComboValuesFilter += ")";
                            }
                            DataTable Dt = new DataTable();
                            // For a compact edition database, the view's SQL is read from
                            // [OA_Views].[ViewDeclaration] by ViewName and queried as a derived
                            // table under the view's name, on the compact connection and
                            // transaction; otherwise the named view or table is queried directly
                            // on the main connection.
                            if (ActiveDatabase.isDBCompactEdition)
                            {
                                // The view text is fetched with CommandTimeout, while the SELECT
                                // below runs with ConnectionTimeout.
                                string ViewDec = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + SelectedTableName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                                // The SELECT lists the shown columns and then the ID column: limit
                                // 50, columns "[Code],[Name]" and ID "ID" give SELECT TOP
                                // (50)[Code],[Name],ID FROM ... WHERE ..., with no ORDER BY, so
                                // the database decides which rows come first.
                                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount + ")" + SelectedTextBoxFieldNames + "," + SelectedIDFieldName + " FROM (" + ViewDec + ") AS " + SelectedTableName + " WHERE " + CurComboValuesFilter, 
                                    Dt, 
                                    ActiveDatabase.DBCeConnection, 
                                    ActiveDatabase.ConnectionTimeout, 
                                    ActiveDatabase.oCeTrans);
                            }
                            else
                            {
                                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (" + ActiveDatabase.ComboButtonListItemsCount + ")" + SelectedTextBoxFieldNames + "," + SelectedIDFieldName + " FROM " + SelectedTableName + " WHERE " + CurComboValuesFilter, 
                                    Dt, 
                                    ActiveDatabase.DBConnection, 
                                    ActiveDatabase.ConnectionTimeout, 
                                    ActiveDatabase.oTrans);
                            }                            
                            for (int i = 0; i <= Dt.Rows.Count - 1; i++)
                            {
                                string CurCellText = "";
                                for (int j = 0; j <= SelectedTextBoxFieldNamesSplit.Length - 1; j++)
                                {
                                    // Shown text joins every shown column in configured order with
                                    // " - ", trimmed, e.g. Code "A1" and Name "Alpha" give "A1 -
                                    // Alpha".
                                    CurCellText += ((CurCellText == "") ? "" : " - ") + Dt.Rows[i][SelectedTextBoxFieldNamesSplit[j].Replace("[", "").Replace("]", "")].ToString().Trim();
                                }   
                                // The first shown column is the cell value and IDFieldName gives
                                // the ID. IDFieldName is used as a column name exactly as
                                // configured, with no brackets stripped, so it must match the
                                // result column's name.
                                e.ComboList.Rows.Add(CurCellText, Dt.Rows[i][SelectedTextBoxFieldNamesSplit[0].Replace("[", "").Replace("]", "")].ToString().Trim(), Dt.Rows[i][SelectedIDFieldName].ToString().Trim());
 
                            }
                            Dt = null;
                        }
                        catch { }
                        break;
                    default:
                        // Fixed lists: ComboValues is split at each '/', and every part becomes
                        // both shown text and value with no ID, e.g. "Yes/No" gives two rows. An
                        // empty ComboValues still gives one row with empty text, since Split
                        // returns one empty part.
                        string[] StrRowValues = SelDataRow[0]["ComboValues"].ToString().Split('/');
                        for (int ii = 0; ii < StrRowValues.Length; ii++)
                        {
                            e.ComboList.Rows.Add(StrRowValues[ii], StrRowValues[ii]);
                        }
                        break;
 
                }
            }
        }
    }
}
