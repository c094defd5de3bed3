/*
 * Checks the templates installed as new databases. Each test copies a template from the install
 * folder above the test binaries into its own temp folder, sets the key state a login leaves, and
 * opens the copy through DataBase.DatabaseConnection. The tests cover all nine type and language
 * templates, sa's password, chosen task menu rows, that each view's columns match its
 * OA_ViewFields rows, and that views carry the columns the code reads by name. A last test opens
 * every task menu screen with the constructors the main program uses, answers the dialogs the
 * screens raise and collects each screen's errors into one report.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using Xunit;

namespace Tests
{
    // The new-database templates install/InitDatabase<Type><Language>.sdf that Database/Database.csproj makes, copied
    // as CopyInitDBToDataFolder copies them and opened as the program opens a local database (DataBase.DatabaseConnection).
    [Collection("HASP_Tools")]
    public class TemplateTests : IDisposable
    {
        /// <summary>
        /// The array index is the stored value: type t reports DatabaseType t and language l
        /// reports DatabaseLanguage l, e.g. Microfinance Ru reports "2" and "2".
        /// </summary>
        static readonly string[] Types = { "Entrepreneurial", "Public", "Microfinance" };
        static readonly string[] Languages = { "Ge", "En", "Ru" };
        // ReadTaskMenuAndPermissions leaves read entry 6 empty on a local database; GalmeBex's ReadDataFromDatabase reads it as "SELECT * FROM []"
        readonly string Folder = Path.Combine(Path.GetTempPath(), "TemplateTests_" + Guid.NewGuid().ToString("N"));

        public TemplateTests()
        {
            // Every test instance gets its own folder, which Dispose removes.
            Directory.CreateDirectory(Folder);
        }

        // the state a successful key login leaves (a DataBase that goes away logs the key out)
        static void KeyLoggedIn()
        {
            KeyState.LoggedIn();
            // LicenseProgramming is set through reflection on the static property with a null
            // target.
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
        }

        public void Dispose()
        {
            // Logging out returns the static key state for the next class in the collection;
            // folder delete errors are ignored.
            HASP_Tools.HASP_LogOut();
            try { Directory.Delete(Folder, true); } catch { }
        }

        // the install folder of this build, where the programs load their libraries and templates from
        static string Install()
        {
            // Walks up one parent folder at a time from the test binaries until install holds the
            // Ge Entrepreneurial template.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialGe.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, "install");
        }

        string Copy(string type, string language)
        {
            string copy = Path.Combine(Folder, type + language + ".sdf");
            // The copy does not overwrite, so a test can copy each type and language only once;
            // every test here opens each template at most once.
            File.Copy(Path.Combine(Install(), "InitDatabase" + type + language + ".sdf"), copy, false);
            // Logging in at every copy lets each open in the nine-template loop start from the
            // login state again after the previous DataBase was disposed.
            KeyLoggedIn();
            return copy;
        }

        static string Errors(DataBase db)
        {
            string text = "";
            // The error number is included so a test can look for it in the text, as
            // SaRefusesAnotherPassword does with 51017.
            foreach (DataRow row in db.ErrorDataTable.Rows) text += row["ErrorNumber"] + " " + row["Description"] + " " + row["Comment"] + "\n";
            return text;
        }

        [Fact]
        public void EachTemplateOpensAsSaAndReadsItsParameters()
        {
            // 3 types × 3 languages = 9 templates, each opened as sa with an empty password.
            for (int t = 0; t < Types.Length; t++)
                for (int l = 0; l < Languages.Length; l++)
                {
                    var db = new DataBase();
                    Assert.True(db.DatabaseConnection(Copy(Types[t], Languages[l]), "sa", "", false, true, 4091, 0, true), Errors(db));
                    Assert.Equal(1, db.OA_UsersID);
                    Assert.Equal(t.ToString(), db.DatabaseType);
                    Assert.Equal(l.ToString(), db.DatabaseLanguage);
                    // The template's stored version must equal the program's own version.
                    Assert.Equal(db.SystemVersion, db.DataBaseVersion);
                    // The register currency is "GEL" in every language, and every template has a
                    // register cost centre.
                    Assert.Equal("GEL", db.RegisterCurrency);
                    Assert.NotEqual("", db.RegisterCostCentre);
                    // Each copy is closed and disposed before the next one, so only one DataBase
                    // is open at a time.
                    db.CloseDatabase();
                    db.Dispose();
                }
        }

        [Fact]
        public void TheTaskMenuOpensTheScreens()
        {
            var db = new DataBase();
            Assert.True(db.DatabaseConnection(Copy("Entrepreneurial", "En"), "sa", "", true), Errors(db));
            // each screen once, under its TaskMenuGUID (the designs and plannings lists keep none)
            foreach (string[] screen in new[] { new[] { "FormAccounts", "fca7e6f8-e42a-4238-af77-bf5d003fd876" }, new[] { "FormReturnFromCustomers", "22113f15-5366-4abf-968a-27240d18b7e4" },
                new[] { "FormManufacturingDesigns", "" }, new[] { "FormManufacturingPlannings", "" }, new[] { "FormManufacturingExecutions", "B5D522B1-79EE-432C-BAB3-FA42A677128E" } })
            {
                // Each screen name must appear in exactly one TaskMenu row.
                DataRow[] rows = db.TaskMenu.Select("[FormName] = '" + screen[0] + "'");
                Assert.True(rows.Length == 1, screen[0] + " " + Errors(db));
                Assert.Equal("JaldaDor", rows[0]["DLL"].ToString());
                // GUIDs compare as exact text, so their case matters; the two manufacturing lists
                // must hold an empty GUID.
                Assert.Equal(screen[1], rows[0]["GUID"].ToString());
            }
        }

        [Fact]
        public void SaRefusesAnotherPassword()
        {
            var db = new DataBase();
            // Any password other than the empty one must refuse sa.
            Assert.False(db.DatabaseConnection(Copy("Public", "En"), "sa", "x"));
            Assert.Contains("51017", Errors(db));
        }

        [Fact]
        public void EveryViewReadsAsTheBrowseScreensReadIt()
        {
            var db = new DataBase();
            Assert.True(db.DatabaseConnection(Copy("Entrepreneurial", "Ge"), "sa", ""), Errors(db));
            var tools = new Tools();
            var views = new DataTable();
            // Lists every view with its ID, which is used below to count that view's OA_ViewFields
            // rows.
            new ORIS_Tools().FillDataTableFromDatabase("SELECT [OA_ViewsID],[ViewName] FROM [OA_Views]", views, db.DBCeConnection, 0, null);
            // An empty OA_Views would pass the loop without checking anything, so at least one
            // view is required.
            Assert.NotEqual(0, views.Rows.Count);
            foreach (DataRow view in views.Rows)
            {
                // GetDataTable reads the view as the browse screens do; its column count must
                // equal that view's OA_ViewFields rows, and the message names the view.
                DataTable rows = tools.GetDataTable(db, view["ViewName"].ToString());
                var fields = new DataTable();
                new ORIS_Tools().FillDataTableFromDatabase("SELECT [ID] FROM [OA_ViewFields] WHERE [OA_ViewsID]=" + view["OA_ViewsID"], fields, db.DBCeConnection, 0, null);
                Assert.True(rows.Columns.Count == fields.Rows.Count, view["ViewName"] + ": " + Errors(db));
            }
        }

        // Columns the business objects and screens read from their views by name (Rows[i]["..."], a new row's or a grid's columns):
        // each view gives them, beside the table's own columns
        static readonly string[][] ReadByName = {
            new[] { "ViewOA_EmployeePositionTitle", "Nominal wage" }, // EmployeeDepartment, FormEmployeeDepartmentUpdate, FormEmployeeUpdate
            new[] { "ViewOA_SalaryAccruedFields", "Repeatable field" }, // FormEmployeeAccrueds
            new[] { "ViewOA_Budget", "Source of financing", "Currency", "Period start date", "Period end date", "Split criteria" }, // Budget
            new[] { "ViewOA_Documents", "Document type" }, // Documents
            new[] { "ViewOA_DocumentLinkedPersons", "Name", "Identity number", "Clock number" },
            new[] { "ViewOA_AgreementItems", "Sequence number", "Delivery date", "Item code", "Item", "Unit", "Cost centre", "Purchase plan", "Purchase type", "Purchase mean", "OA_PurchaseTypesID",
                "OA_PurchaseMeansID", "CPV group code", "CPV group", "CPV code", "CPV", "Budget", "OA_SourceOfFinancingID", "Source of financing", "Approved budget cost unit code", "Approved budget cost unit" }, // Agreement
            new[] { "ViewOA_Agreements", "Code", "Name", "Status" },
            new[] { "ViewOA_PurchasePlan", "Purchase type", "Purchase mean" }, // PurchasePlan
            new[] { "ViewOA_BudgetTransaction", "Budget", "Cost centre", "Agreement document number", "Agreement amount", "Debitor/Creditor", "Identification code" }, // BudgetTransaction
            new[] { "ViewOA_BudgetTransactionEntries", "OA_EntriesID", "Sequence number", "Code", "Cost unit", "Commitment cost unit code", "Commitment cost unit", "Amount" },
            new[] { "ViewOA_Employee", "Valid from", "Fired date", "Identity number", "Legal name", "Birth day", "Clock number", "Address", "Phone", "Department", "Position title", "Nominal wage",
                "ID card number", "ID card date", "ID card issued by", "OA_BanksID", "Bank account", "Bank code", "Bank name", "Cost centre", "Cost unit", "Cost unit code" }, // Employee
            new[] { "ViewOA_Person", "Identity number", "Clock number" }, // the person lookups of FormEmployeeUpdate, FormInventoryOperationUpdate, FormDocumentsUpdate
            new[] { "ViewOA_InventoryOperations", "Documental confirm", "Cost centre", "Status", "Price type", "Parent account for a buyer", "Incomes account for supply",
                "Non-operating profit account", "Profit tax payable account", "Correspondent expense account", "Incomes account for zero VAT supply", "Incomes account for untaxed supply",
                "Expense account for item write off", "Expense account for fixed asset write off", "Payable VAT account", "Payable excise account", "Owner VAT type",
                "DebitorCreditor VAT type", "Document date", "Document number", "Profit tax rate", "Has entries", "Order date", "Order number" }, // InventoryOperation, FormInventoryOperations
            new[] { "ViewOA_OrdersFromByuers", "Buyer code", "Buyer name", "OA_DebitorCreditorGroupID", "Receiver code", "Receiver name", "Cost centre", "Status", "Price type",
                "Linked operations", "Owner VAT type", "DebitorCreditor VAT type", "Document date", "Due date", "Supplier address", "Document number", "Receiver address", "Is rate fixed" }, // OrdersFromByuers, FormOrdersFromByuers
            new[] { "ViewOA_OrdersToSupplyers", "Seller code", "Seller", "Supplier code", "Cost centre", "Status", "Linked operations", "Owner VAT type", "DebitorCreditor VAT type",
                "Document date", "Due date", "Supplier address", "Receiver address", "Document number", "Is rate fixed" }, // OrdersToSupplyers, FormOrdersToSupplyers
            new[] { "ViewOA_OrdersOfTransfers", "Cost centre from", "Cost centre to", "Status", "Linked operations", "Document date", "Document number", "Price type" }, // OrdersOfTransfers, FormOrdersOfTransfers
            new[] { "ViewOA_InventoryOperations", "Currency" }, new[] { "ViewOA_OrdersFromByuers", "Currency" }, new[] { "ViewOA_OrdersOfTransfers", "Currency" },
                new[] { "ViewOA_OrdersToSupplyers", "Currency" }, // the document's currency by its OA_CurrenciesID: InventoryOperation, OrdersFromByuers, OrdersToSupplyers and their lists
            new[] { "ViewOA_BankTransfers", "Payer code", "Payer bank code", "Payer bank account", "Tax payer code", "Receiver code", "Receiver bank code", "Receiver bank account",
                "Treasury code", "Additional information", "Document date", "Document number", "Bank account", "Receiver parent account", "Cost centre", "Has entries", "Status" }, // FormBankTransfers
            new[] { "ViewOA_BankTransferForeign", "Payer bank code", "Receiver bank code", "Receiver bank account", "Receiver bank SWIFT", "Intermediate bank name",
                "Intermediate bank SWIFT", "Intermediate bank service type", "Debit amount account", "Debit transfers account", "Document date", "Document number", "Bank account",
                "Receiver parent account", "Cost centre", "Has entries", "Status" }, // FormBankTransferForeign
            new[] { "ViewOA_BudgetTransaction", "Budget transaction type", "Document date", "Document number" }, // FormBudgetTransactions, ClassBudgetTransactionstImport
            new[] { "ViewOA_BudgetTransactionEntries", "Approved budget document number" }, // ClassBudgetTransactionstImport
            new[] { "ViewOA_ManufacturingExecutionOrder", "Document number", "Work in process account" }, // FormManufacturingExecutionOrder, FormManufacturingExecutions
            new[] { "ViewOA_ManufacturingPlanningOrder", "Document number", "Orderer code" }, // FormManufacturingPlanningOrder, FormManufacturingExecutions
            new[] { "ViewOA_Agreements", "Name of purchase object", "Additional information", "Purchase type", "Term of validity from", "Term of validity to", "Purpose/Date" }, // ClassAgreementsImport
            new[] { "ViewOA_Accounts", "Parent account", "Enable Minus Stock Balance" }, // FormAccounts
            new[] { "ViewOA_CostCentre", "Parent Cost Centre" }, // FormCostCentre
            new[] { "ViewOA_CostUnit", "Parent Cost Unit" }, // FormCostUnit
            new[] { "ViewOA_CashflowCategories", "Parent Abridgment", "Alternative comment" }, // FormCashflowCategories
            new[] { "ViewOA_CashFlowAccounts", "Account", "Not money account" }, // FormCashflowAccounts
            new[] { "ViewOA_DifferentChartOfAccounts", "Parent account" }, // FormDifferentChartOfAccounts
            new[] { "ViewOA_Documents", "Term of validity from", "Term of validity to" }, // FormDocuments
            new[] { "ViewOA_DebitorCreditors", "Birth day", "Clock number", "SWIFT code", "First person", "Second person", "Treasury code", "Is foreigner", "Income tax",
                "Accumulated pension", "Income tax rate" }, // FormDebitorCreditors
            new[] { "ViewOA_Organizations", "Identification code", "SWIFT code", "First person", "Second person", "Treasury code", "Is foreigner" }, // FormOrganizations
            new[] { "ViewOA_Person", "Birth day", "Is foreigner", "Income tax", "Accumulated pension", "Income tax rate" }, // FormPerson
            new[] { "ViewOA_EmploymentHistory", "Employment start date", "Employment end date" }, // DebitorCreditor, FormDebitorCreditors, FormPerson
            new[] { "ViewOA_Budget", "Diapazon start date", "Diapazon end date" }, // FormBudget
            new[] { "ViewOA_BankTransfersTreasuryCodes", "Back taxation" }, // FormBankTransfersTreasuryCodes
            new[] { "ViewOA_Macros", "Parent Macros" }, // FormMacros
            new[] { "ViewOA_Items", "Register parent account", "Group", "Item group code", "Cost unit", "Cost unit code" }, // FormItems
            new[] { "ViewOA_Items", "Sale price", "Currency" }, new[] { "ViewOA_Service", "Sale price", "Currency" }, new[] { "ViewOA_FixedAssets", "Sale price", "Currency" }, // SalePrices, Item, FormItems, FormFixedAssets
            new[] { "ViewOA_Log", "Record ID", "Table name" }, // JaldaDorTools
            new[] { "ViewAllStartBalances", "Cost centre", "Cost unit", "Account name" }, // StartBalances, FormAllStartBalances
            new[] { "ViewOA_TaskMenu", "Name" }, // FormTaskMenuUpdate
            new[] { "ViewOA_TrialBalanceCategories", "Account1", "Account2" }, // FormTrialBalanceCategories
            new[] { "ViewChessReport", "Item type", "Is person", "Account back color", "WriteOff method" }, // FormChessReport
            new[] { "ViewOA_ItemStockUnits", "Related unit", "Related unit quantity", "Stock register rate", "SequenceNumber", "Code" }, // Item, FormItemsUpdate, AccountBalances
            new[] { "ViewOA_ItemLocations", "Location", "Cost centre" }, // Item, FormItemsUpdate, FormFixedAssetsUpdate
            new[] { "ViewOA_ItemResponsiblePerson", "Cost centre", "Responsible person" }, // Item, FormItemsUpdate
            new[] { "ViewOA_CostDriverProducts", "Code", "Product name", "Unit" }, // CostDriver
            new[] { "ViewOA_SalaryAccounts", "Create sub accounts", "Account" }, // FormSalaryAccounts, SalaryAccounts
            new[] { "ViewOA_SalaryDepartmentAccounts", "Create sub accounts", "Account", "Department" },
            new[] { "ViewOA_OrdersOfTransfersItems", "ErrorPointer", "RS item VAT type", "RS item unit" }, // FormOrdersOfTransfersUpdate
            new[] { "ViewOA_AcceptOperationItems", "Item", "Unit" }, new[] { "ViewOA_SupplyOperationItems", "Item", "Unit" }, new[] { "ViewOA_OrdersFromByuersItems", "Item", "Unit" },
                new[] { "ViewOA_OrdersToSupplyersItems", "Item", "Unit" }, new[] { "ViewOA_OrdersOfTransfersItems", "Item", "Unit" }, new[] { "ViewOA_ProformaInvoicesItems", "Item", "Unit" },
                new[] { "ViewOA_TransferOperationItems", "Item", "Unit" }, new[] { "ViewOA_WriteOffOperationItems", "Item", "Unit" }, new[] { "ViewOA_ReturnFromCustomerOperationItems", "Item", "Unit" },
                new[] { "ViewOA_ReturnToSupplierOperationItems", "Item", "Unit" }, new[] { "ViewOA_InventoryOperationItems", "Item", "Unit" }, // a line's item name and unit: the documents and their screens
            new[] { "ViewOA_PurchasePlanTransactionEntries", "OA_ManagerialEntriesID", "OA_TransactionsID", "OA_ItemGroupID", "OA_ItemGroupIDCommitment", "OA_CostUnitIDApprovedBudget",
                "OA_StockUnitsID", "Sequence number", "CPV group code", "CPV group", "CPV code", "CPV", "Approved budget cost unit code", "Approved budget cost unit", "Quantity", "Unit",
                "Price", "Amount" }, // PurchasePlanTransaction, FormPurchasePlanTransactionUpdate
            new[] { "ViewOA_InvoiceExpensesItems", "Related_OA_TransactionsID", "OA_AccountsID", "OA_StockUnitsID", "OA_ItemsID", "Code", "Item", "Item type", "Unit", "Expense amount",
                "OA_ParentAccountsID", "Invoice number", "Invoice date", "Invoice quantity", "Invoice amount", "OA_InvoiceCurrenciesID", "Invoice currency", "Invoice equivalent",
                "Invoice equivalent2", "Invoice stock", "OA_InvoiceStockUnitsID", "Invoice unit", "ManagerialEntrySequenceNumber", "Cost centre" }, // AcceptOperation, FormAcceptOperationUpdate
            new[] { "ViewPaymentAnalize", "DebitorCreditor code", "DebitorCreditor" }, // FormPaymentAnalize
            new[] { "ViewOA_DualEntries", "Debit account", "Credit account", "Debit category", "Credit category", "Debit item type", "Credit item type", "Debit is person", "Credit is person",
                "Debit account back color", "Credit account back color", "Transaction type", "DebitOA_CostCentreID", "CreditOA_CostCentreID", "DebitOA_CostUnitID", "CreditOA_CostUnitID" }, // FormDualEntries, DualEntries
            new[] { "ViewOA_Entries", "Debit amount", "Credit amount", "Debit equivalent", "Credit equivalent", "Correspondent account", "Transaction type" }, // FormEntries, ProfitAndLoss's entries filter
            new[] { "ViewOA_ProfitAndLossCategories", "Account", "Parent category" }, // FormProfitAndLossCategory
            new[] { "ViewOA_ProformaInvoicesItems", "Code", "Cost centre", "Has a double registration unit", "Register unit", "OA_StockUnitsIDRegisterUnit", "Quantity in register unit" }, // ProformaInvoices, FormProformaInvoicesUpdate
            new[] { "ViewOA_ProformaInvoices", "Status", "Document number", "Document date", "Receiver code", "Receiver bank account", "Receiver bank code", "Receiver bank name",
                "Supplier bank account", "Supplier bank code", "Supplier bank name", "Receiver address", "Supplier address" }, // ProformaInvoices, FormProformaInvoices
            new[] { "ViewOA_TrialBalanceAccountsRelations", "Debit", "Main account", "Corresponding account" }, // TrialBalance, FormTrialBalanceAccountsRelations
            new[] { "ViewOA_TransactionsLinks", "ID", "ParentID", "Level" }, // TransactionsLinks
            new[] { "ViewOA_OrganizationStructure", "Department/Position", "Employee", "Identity number", "Clock number", "OA_EmployeeID", "HasResult", "OA_DebitorCreditorID",
                "OA_ItemsID" }, // OrganizationStructure, FormOrganizationStructure
            new[] { "ViewOA_CostCentreLocations", "Cost centre", "Address" }, // CostCentreLocations
            new[] { "ViewOA_ItemChangeOfResponsiblePerson", "Item code", "Item inventory number", "Item type", "Item name", "Previous responsible person identity number",
                "Previous responsible person", "Next responsible person identity number", "Next responsible person", "Cost centre" }, // ItemChangeOfResponsiblePerson, FormItemChangeOfResponsiblePerson
            new[] { "ViewOA_DifferentChartOfAccountsRelatedAccounts", "Account", "Name", "Type", "Nonbalance" }, // DifferentChartOfAccounts, FormDifferentChartOfAccountsUpdate
            new[] { "ViewOA_CashIncomeOrders", "Date", "Analytical code", "Appendix", "Corresponding account", "Document number", "Purpose code",
                "Transaction receiver cash account in register currency", "Transaction receiver cash account in other currency", "Cost centre", "Base", "Has entries", "Status" }, // FormCashIncomeOrders
            new[] { "ViewOA_CashOutlayOrders", "Date", "Analytical code", "Appendix", "Corresponding account", "Document number", "Purpose code",
                "Transaction receiver cash account in register currency", "Transaction receiver cash account in other currency", "Cost centre", "Date and place", "Base", "Has entries",
                "Status" }, // FormCashOutlayOrders
            new[] { "ViewOA_TransferOperations", "Documental confirm", "Cost centre from", "Cost centre to", "Status", "Document number", "Document date", "Has entries",
                "RS Waybill number" }, // TransferOperation, FormTransferOperations
            new[] { "ViewOA_WriteOffOperations", "Status" }, // WriteOffOperation, FormWriteOffOperations
            new[] { "ViewOA_ReturnFromCustomerOperations", "Status", "Incomes account for zero VAT return", "Incomes account for untaxed return", "Supplier address" }, // ReturnFromCustomer, FormReturnFromCustomers
            new[] { "ViewOA_ReturnToSupplierOperations", "RS Waybill number", "RS VAT number" }, // FormReturnToSupplierOperations
            new[] { "ViewOA_AcceptOperations", "Document date", "Document number", "Supplier address", "Receiver address", "Is rate fixed", "RS Waybill number", "RS VAT number",
                "Has entries" }, // FormAcceptOperations
            new[] { "ViewOA_SupplyOperations", "Supplier address", "Document date", "Document number", "Has entries", "RS Waybill number", "RS VAT number" }, // FormSupplyOperations
            new[] { "ViewOA_PurchasePlanTransaction", "Purchase plan", "Budget", "Cost centre", "Purchase plan transaction type", "Close", "Document date", "Document number" }, // PurchasePlanTransaction, FormPurchasePlanTransactions, ClassPurchasePlanTransactionstImport
            new[] { "ViewOA_PurchasePlanEntries", "Purchase plan transaction type", "Close" }, // FormPurchasePlanEntries
            new[] { "ViewOA_ManufacturingPlanning", "Orderer VAT type" }, // ManufacturingPlanning
        };

        [Fact]
        public void EachViewGivesTheColumnsTheCodeReadsByName()
        {
            var db = new DataBase();
            // In each ReadByName entry, the first string is the view and the rest are column
            // names; the same view may appear in several entries, and each is checked separately.
            Assert.True(db.DatabaseConnection(Copy("Entrepreneurial", "En"), "sa", ""), Errors(db));
            string missing = "";
            foreach (string[] view in ReadByName)
            {
                DataTable rows = new Tools().GetDataTable(db, view[0]);
                // Every absent column adds a "view: column" line, e.g. "ViewOA_Items: Currency",
                // so one run reports all gaps instead of stopping at the first.
                missing += string.Concat(view.Skip(1).Where(column => !rows.Columns.Contains(column)).Select(column => view[0] + ": " + column + "\n"));
            }
            Assert.True(missing == "", missing + Errors(db));
        }

        // Screens whose errors are not the template's: the tax service clients read their endpoints from the programs'
        // .config, not the test host's.
        static readonly string[] Waiting = { "FormDownloadOwnWaybills", "FormDownloadWaybill" };

        // Each task menu row's screen, opened as the main program opens it (ForMain's
        // ActivateMDIChildForm) with the interface object ClassInterfaceDB gives, shows no error; the dialogs a screen
        // opens are answered, error messages written down.
        [Fact]
        public void EachTaskMenuScreenOpensWithoutAnError()
        {
            var db = new DataBase();
            string copy = Copy("Entrepreneurial", "En");
            // Copy above has already set the login state; the multi-currency licence type and the
            // three extra licences are added on top, before the connection.
            typeof(HASP_Tools).GetProperty("LicenseType").SetValue(null, LicenseTypeENUM.LicenseTypeENUM_MultyCurrency);
            foreach (string licence in new[] { "LicenseManagerialAccounting", "LicenseBudgetAccounting", "LicenseManufacturing" })
                typeof(HASP_Tools).GetProperty(licence).SetValue(null, 1);
            Assert.True(db.DatabaseConnection(copy, "sa", "", true), Errors(db));
            // name holds the screen being opened and is empty before the first one, so message
            // boxes raised before any screen are not counted.
            string failed = "", name = "";
            // Dialogs already handled, so a dialog still open after its close request is not
            // handled twice.
            var answered = new System.Collections.Generic.HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread only while messages are pumped: inside
            // a modal dialog's own loop or during Application.DoEvents below.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // the newest dialog; one that closing a dialog asks (Are you sure?) is answered from its own loop
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !answered.Contains(f));
                // No unanswered modal form means the tick has nothing to do.
                if (dialog == null) return;
                // True when an earlier answered dialog is still visible, i.e. this one was raised
                // while that one closes; its message box text is then not counted.
                bool asked = answered.Any(f => !f.IsDisposed && f.Visible);
                answered.Add(dialog);
                // FormErrorMessage adds the database's errors under the screen's name; a message
                // box (a form type nested in MessageBox) adds its private msgbox_text once a
                // screen is open.
                if (dialog is VELVETRO.FormErrorMessage) failed += name + ": " + Errors(db);
                else if (dialog.GetType().DeclaringType == typeof(MessageBox) && name != "" && !asked)
                    failed += name + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog) + "\n";
                // BeginInvoke queues the close on the dialog's message loop, so it runs after this
                // handler returns.
                dialog.BeginInvoke((Action)dialog.Close);
            };
            timer.Start();
            var face = new ORIS_Interface();
            Type interfaceDB = typeof(BralaDex.FormOpenDatabase).Assembly.GetType("JaldaDor.ClassInterfaceDB");
            // ClassInterfaceDB is found by name in BralaDex's assembly and built with a non-public
            // constructor allowed; CheckInterfaceDB's connection is cast to SqlCeConnection and
            // closed at the end.
            face.InterfaceDBConnection = (System.Data.SqlServerCe.SqlCeConnection)interfaceDB.GetMethod("CheckInterfaceDB").Invoke(Activator.CreateInstance(interfaceDB, true), null);
            face.LanguageAbreviation = "en-US";
            // Five ResourceManagers, one per "<name>.Dictionary", all looked up in VELVETRO's
            // assembly.
            face.GlobalRM = new[] { "JaldaDor", "VELVETRO", "MelroRo", "IxsaLor", "PRILEVIA" }.Select(dll => new System.Resources.ResourceManager(dll + ".Dictionary", typeof(VELVETRO.DataTreeGridView).Assembly)).ToArray();
            // Rows with a null or empty FormName have no screen to open.
            foreach (DataRow row in db.TaskMenu.Select("ISNULL([FormName], '') <> ''"))
            {
                string dll = row["DLL"].ToString().Trim();
                name = row["FormName"].ToString().Trim();
                // The assembly is loaded from the install folder by the row's DLL; GetType gives
                // null when it holds no such form.
                Type type = Assembly.LoadFrom(Path.Combine(Install(), dll + ".dll")).GetType(dll + "." + name);
                if (type == null || Waiting.Contains(name)) continue; // held by no file yet (README: still waiting), or waiting as said above
                try
                {
                    Form form;
                    object[] args = { OAFormShowModeENUM.MDIChildForm, db, face }; // as ForMain: the three, or with the optional parameters' defaults
                    // Uses the exact three-argument constructor when one exists; otherwise
                    // OptionalParamBinding fills any optional parameters with their defaults. When
                    // neither fits, MissingMethodException falls through to the (db, face)
                    // constructor.
                    try { form = (Form)(type.GetConstructor(Type.GetTypeArray(args)) != null ? Activator.CreateInstance(type, args) : Activator.CreateInstance(type, BindingFlags.OptionalParamBinding | BindingFlags.Public | BindingFlags.Instance | BindingFlags.CreateInstance, null, args, null)); }
                    catch (MissingMethodException) { form = (Form)Activator.CreateInstance(type, db, face); } // ForMain's second call
                    // A constructor may already have disposed the form, and showing a disposed
                    // form would throw.
                    if (!form.IsDisposed) form.Show();
                    // DoEvents runs the form's load and show handlers and lets the timer answer
                    // any dialog they raise.
                    Application.DoEvents();
                    form.Dispose();
                }
                catch (Exception e) { failed += name + ": " + e + "\n"; }
                // Errors left in the table are recorded for this screen, then cleared so the next
                // screen starts with an empty table.
                if (db.ErrorsCount() > 0) failed += name + ": " + Errors(db);
                db.ErrorClear();
            }
            timer.Stop();
            face.InterfaceDBConnection.Close();
            // Every failure from all screens appears in the one assertion message.
            Assert.True(failed == "", failed);
        }
    }
}
