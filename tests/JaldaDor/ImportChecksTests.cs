using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // A file imported into a list screen through the screen's own import handler (the grid's import form OK), on the main
    // window, whose screens have their interface object: a file the screen cannot take is refused with the screen's error.
    [Collection("HASP_Tools")]
    public class ImportChecksTests
    {
        // The screen opened from the task menu, the file given as the import form gives it (XML), OK'd; the errors shown.
        static List<string> Import(MainWindow Window, string FormName, DataSet File_)
        {
            Window.Call("ActivateMDIChildForm", "JaldaDor", FormName, "", "", "", "");
            return Import(Window, Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == FormName), "dataTreeGridView1", File_);
        }

        // The file imported into the grid of an open screen through the grid's import handler; the screen closed after.
        static List<string> Import(MainWindow Window, Form Screen, string GridName, DataSet File_)
        {
            string FileName = Path.Combine(Path.GetTempPath(), "ImportChecksTests_" + Guid.NewGuid().ToString("N") + ".xml");
            File_.WriteXml(FileName, XmlWriteMode.WriteSchema);
            List<string> Errors = new List<string>();
            Window.Answer = Dialog =>
            {
                if (Dialog.GetType().Name == "FormErrorMessage")
                    Errors.AddRange(JaldaDorTests.Field<DataTable>(Dialog, "ErrorDataTable").Rows.Cast<DataRow>().Select(r => r["Description"] + " " + r["Comment"]));
                return false;
            };
            try
            {
                VELVETRO.DataTreeGridView Grid = JaldaDorTests.Field<VELVETRO.DataTreeGridView>(Screen, GridName);
                Grid.ImportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
                Grid.ImportFilePathAndName = FileName;
                Screen.GetType().GetMethod(GridName + "_ImporFormOKClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Screen, new object[] { Grid, new VELVETRO.ImporFormOKClickArgs(true, VELVETRO.ExportTypeENUM.ExportTypeToXML, FileName, 0, 0) });
                Application.DoEvents();
                Screen.Dispose();
            }
            finally
            {
                File.Delete(FileName);
            }
            return Errors;
        }

        static DataSet OneTable(params string[] Columns)
        {
            DataSet Set = new DataSet();
            DataTable Table = Set.Tables.Add("Table1");
            foreach (string Column in Columns)
                Table.Columns.Add(Column);
            Table.Rows.Add(Columns.Select(c => (object)"1").ToArray());
            return Set;
        }

        // A file lacking a column that the screen's import reads from every row (a two-table document with an empty item
        // table): refused as missing that column (the check looked for the ID column only, and the first row then threw on
        // the missing column).
        [Theory]
        [InlineData("FormStartBalances", "OA_AccountsID,OA_EntriesID,Account", "Currency")]
        [InlineData("FormAllStartBalances", "OA_EntriesID,Account", "Currency")]
        [InlineData("FormCashIncomeOrders", "OA_TransactionsID", "Has entries")]
        [InlineData("FormCashOutlayOrders", "OA_TransactionsID", "Has entries")]
        [InlineData("FormReturnToSupplierOperations", "OA_TransactionsID", "Has entries", 2)]
        [InlineData("FormTransferOperations", "OA_TransactionsID", "Has entries", 2)]
        [InlineData("FormWriteOffOperations", "OA_TransactionsID", "Has entries", 2)]
        [InlineData("FormCurrencyRates", "OA_RatesID,Currency,Date", "Number of units")]
        [InlineData("FormTrialBalanceActiveAccounts", "OA_TrialBalanceAccountsID,Account", "Comment1")]
        [InlineData("FormTrialBalancePassiveAccounts", "OA_TrialBalanceAccountsID,Account,Comment1,Comment2", "SequenceNumber")]
        [InlineData("FormTrialBalanceCategories", "OA_TrialBalanceCategoriesID,Account1", "Account2")]
        [InlineData("FormTrialBalanceAccountsRelations", "OA_TrialBalanceAccountsRelationsID,Main account", "Corresponding account")]
        [InlineData("FormDebitorCreditorGroup", "OA_DebitorCreditorGroupID", "Name")]
        [InlineData("FormTransactionTypes", "OA_TransactionTypesID", "Name")]
        public void FileLackingAColumnTheImportReadsIsRefused(string FormName, string Columns, string Missing, int Tables = 1)
        {
            DataSet File_ = OneTable(Columns.Split(','));
            while (File_.Tables.Count < Tables)
                File_.Tables.Add("Table" + (File_.Tables.Count + 1)).Columns.Add(Columns.Split(',')[0]);
            using (MainWindow Window = new MainWindow())
                Assert.Contains(Import(Window, FormName, File_), e => e.Contains(Missing));
        }

        // A partners file whose partner table has no VAT type column: the partner is imported, keeping the VAT type of a
        // new partner as it keeps every other partner column the file lacks (the VAT type was read unchecked and threw).
        [Fact]
        public void PartnersFileWithoutTheVATTypeColumnIsImported()
        {
            using (MainWindow Window = new MainWindow())
            {
                DataSet File_ = OneTable("OA_DebitorCreditorID", "Identification code", "Name");
                File_.Tables[0].Rows[0]["Name"] = "Partner without VAT type";
                foreach (string Table in new[] { "Table2", "Table3", "Table4" })
                    File_.Tables.Add(Table).Columns.Add("OA_DebitorCreditorID");
                Assert.Empty(Import(Window, "FormOrganizations", File_));
                Assert.Equal(1, Convert.ToInt32(new System.Data.SqlServerCe.SqlCeCommand("SELECT COUNT(*) FROM [OA_DebitorCreditor] WHERE [Name] = 'Partner without VAT type'", Window.ActiveDatabase.DBCeConnection).ExecuteScalar()));
            }
        }

        // A file of one table into the screens whose import takes two (header and items): refused as the wrong number of
        // tables, before the second table is read.
        [Fact]
        public void FileOfOneTableIsRefusedAsTheWrongNumberOfTables()
        {
            using (MainWindow Window = new MainWindow())
                foreach (string FormName in new[] { "FormInventoryOperations", "FormOrdersFromByuers", "FormProformaInvoices", "FormReturnFromCustomers", "FormWriteOffOperations" })
                    Assert.Contains(Import(Window, FormName, OneTable("OA_TransactionsID")), e => e.Contains("Wrong number of tables"));
        }

        // The invoice expenses of a new accept operation from a file without the expense amount column: refused with the
        // missing column's error (the import result form opened instead, on a file without its status columns).
        [Fact]
        public void InvoiceExpensesFileWithoutTheExpenseAmountColumnIsRefused()
        {
            using (MainWindow Window = new MainWindow())
            {
                ((ToolStripMenuItem)MainWindow.Field(Window.Open("FormAcceptOperations"), "addRecordToolStripMenuItem")).PerformClick();
                Form Screen = Application.OpenForms.Cast<Form>().Single(f => f.Name == "FormAcceptOperationUpdate");
                List<string> Errors = Import(Window, Screen, "dataTreeGridViewInvoiceExpensesItems", OneTable("OA_InvoiceExpensesItemsID"));
                Assert.Contains(Errors, e => e.Contains("Expense amount"));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is VELVETRO.FormFormImportResult);
            }
        }
    }
}
