using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Imports, pastes, log restores and the cash desk payment on the screens as JaldaDorTests opens them.
    [Collection("HASP_Tools")]
    public class ImportAndRefreshTests
    {
        // The tables written to a file and imported (inserting) by an import class as its list screen calls it: the import
        // goes through, and the windows it shows are closed and their texts returned.
        static string Import(JaldaDorTests Data, object Importer, params DataTable[] Tables)
        {
            string File = Path.Combine(Path.GetTempPath(), "Import_" + Guid.NewGuid().ToString("N") + ".xml");
            DataSet Set = new DataSet();
            Set.Tables.AddRange(Tables);
            Set.WriteXml(File);
            string Errors = "";
            var Closer = new Timer { Interval = 100 };
            Closer.Tick += (s, e) =>
            {
                foreach (Form Shown in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    Errors += Shown.GetType().FullName + ": " + Shown.Text + " " + string.Join(" | ", Shown.Controls.Cast<Control>().Select(c => c.Text)) + "\n";
                    if (Shown is VELVETRO.FormErrorMessage)
                        Errors += string.Join("\n", JaldaDorTests.Field<DataTable>(Shown, "ErrorDataTable").Rows.Cast<DataRow>().Select(r => r["ErrorNumber"] + " " + r["Comment"]));
                    Shown.Close();
                }
            };
            Closer.Start();
            try
            {
                Assert.True((bool)Importer.GetType().GetMethod("ImportData").Invoke(Importer, new object[] { Data.db, new OA_InterfaceOptions.DORVOTRO_Interface(), VELVETRO.ExportTypeENUM.ExportTypeToXML, File, true, "JaldaDor", "" }), Errors);
            }
            finally
            {
                Closer.Stop();
                System.IO.File.Delete(File);
            }
            return Errors;
        }

        // A table of the columns named (comma separated) with one row of the values given (comma separated).
        static DataTable Table(string Name, string Columns, string Values)
        {
            DataTable Table = new DataTable(Name);
            foreach (string Column in Columns.Split(','))
                Table.Columns.Add(Column);
            Table.Rows.Add(Values.Split(','));
            return Table;
        }

        // A file holding only the header table (no item table), into the agreements and the purchase plan transactions
        // imports: a header whose date is read is imported, not refused with an index error for the missing item table;
        // one whose date cannot be read is not saved (the missing items' error was cleared with the date's error).
        [Theory]
        [InlineData("ClassAgreementsImport", "OA_AgreementsID,Date,Number", "1,{0},N-1", "SELECT COUNT(*) FROM [OA_Agreements] WHERE [Number] = 'N-1'", "2026-02-01", 1)]
        [InlineData("ClassAgreementsImport", "OA_AgreementsID,Date,Number", "1,{0},N-1", "SELECT COUNT(*) FROM [OA_Agreements] WHERE [Number] = 'N-1'", "not a date", 0)]
        [InlineData("ClassPurchasePlanTransactionstImport", "OA_TransactionsID,Purchase plan transaction type,Transaction date,Purchase plan,Document number", "1,0,{0},Plan,N-1", "SELECT COUNT(*) FROM [OA_Transactions] WHERE [DocumentNumber] = 'N-1'", "not a date", 0)]
        public void FileWithOnlyTheHeaderTableIsImportedUnlessItsDateCannotBeRead(string Importer, string Columns, string Values, string Count, string Date, int Saved)
        {
            using (JaldaDorTests Data = new JaldaDorTests())
            {
                Data.Scalar("INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (" + DateTime.Today.Year + ",'Plan',0)");
                string Errors = Import(Data, Activator.CreateInstance(typeof(JaldaDor.ClassAgreementsImport).Assembly.GetType("JaldaDor." + Importer)), Table("Header", Columns, string.Format(Values, Date)));
                Assert.True(Saved == Convert.ToInt32(Data.Scalar(Count)), Errors);
            }
        }

        // A budget and a purchase plan transaction imported from a file with both a transaction date and a document date:
        // each is stored as such (the document date overwrote the transaction date and was never stored itself).
        [Theory]
        [InlineData("ClassBudgetTransactionstImport", "Budget transaction type,Budget,Cost centre", "0,Budget,Shop", "OA_TransactionsID,Code,Amount", "1,C1,100")]
        [InlineData("ClassPurchasePlanTransactionstImport", "Purchase plan transaction type,Purchase plan", "0,Plan", null, null)]
        public void TransactionImportedWithBothDatesKeepsEach(string Importer, string Columns, string Values, string ItemColumns, string Items)
        {
            using (JaldaDorTests Data = new JaldaDorTests())
            {
                foreach (string Insert in new[] { "INSERT INTO [OA_PurchasePlan] ([Year],[Name],[Close]) VALUES (" + DateTime.Today.Year + ",'Plan',0)",
                    "INSERT INTO [OA_SourceOfFinancing] ([Name]) VALUES (N'State')", "INSERT INTO [OA_Budget] ([OA_SourceOfFinancingID],[OA_CurrenciesID],[Name],[Close],[PeriodStartDate],[PeriodEndDate]) VALUES (1,1,N'Budget',0,'2000-01-01','2100-01-01')",
                    "INSERT INTO [OA_CostUnit] ([Code],[Name],[ParentID],[Level],[Leaf]) VALUES (N'C1',N'Works',0,0,1)", "INSERT INTO [OA_CostCentre] ([Name]) VALUES (N'Shop')" })
                    Data.Scalar(Insert);
                DateTime TransactionDate = new DateTime(DateTime.Today.Year, 3, 5), DocumentDate = new DateTime(DateTime.Today.Year, 2, 10);
                DataTable Header = Table("Header", "OA_TransactionsID,Transaction date,Document date,Document number," + Columns, "1," + TransactionDate.ToString("yyyy-MM-dd") + "," + DocumentDate.ToString("yyyy-MM-dd") + ",N-2," + Values);
                object Importer_ = Activator.CreateInstance(typeof(JaldaDor.ClassAgreementsImport).Assembly.GetType("JaldaDor." + Importer));
                string Errors = Items == null ? Import(Data, Importer_, Header) : Import(Data, Importer_, Header, Table("Items", ItemColumns, Items));
                Assert.True(TransactionDate.Equals(Data.Scalar("SELECT [TransactionDate] FROM [OA_Transactions] WHERE [DocumentNumber] = 'N-2'")), Errors);
                Assert.Equal(DocumentDate, Data.Scalar("SELECT [DocumentDate] FROM [OA_Transactions] WHERE [DocumentNumber] = 'N-2'"));
            }
        }

        // A record restored from the log twice while the list is open: each restore adds its record once (the second
        // restore's handler was added again, so its record came in twice).
        [Fact]
        public void AcceptOperationRestoredFromTheLogAgainIsListedOnce()
        {
            using (JaldaDorTests Data = new JaldaDorTests())
            {
                Form List = Data.OpenFromTaskMenu("FormAcceptOperations");
                JaldaDor.JaldaDorTools Restorer = JaldaDorTests.Field<JaldaDor.JaldaDorTools>(List, "MyJaldaDorTools");
                foreach (int ID in new[] { 4241, 4242 })
                {
                    // the log form's restore, then the restored record reported as RestoreOperationFromLog reports it
                    OrganizationAndCardTests.Invoke(List, "EventMaintRestoreLog", null, new VELVETRO.BeforeFormRestoreLogArgs(""));
                    OrganizationAndCardTests.Invoke(Restorer, "OnAfterRestoreLog", new JaldaDor.AfterRestoreLogArgs(ID));
                }
                Assert.Equal(1, JaldaDorTests.Rows(List).Rows.Cast<DataRow>().Count(r => r["OA_TransactionsID"].ToString() == "4242"));
                List.Dispose();
            }
        }

        // Two rows pasted on a list, the first without its ID: the second is still saved and listed (the first row's
        // error failed every row after it). The main window closes the create-entries question and the errors shown.
        // The orders from buyers take the DataSet of the clipboard (header and lines).
        [Theory]
        [InlineData("FormCashIncomeOrders", "OA_TransactionsID", "Document number", "OA_Transactions", "DocumentNumber")]
        [InlineData("FormCashOutlayOrders", "OA_TransactionsID", "Document number", "OA_Transactions", "DocumentNumber")]
        [InlineData("FormOrdersFromByuers", "OA_TransactionsID", "Document number", "OA_Transactions", "DocumentNumber")]
        [InlineData("FormBudget", "OA_BudgetID", "Name", "OA_Budget", "Name")]
        [InlineData("FormSourceOfFinancing", "OA_SourceOfFinancingID", "Name", "OA_SourceOfFinancing", "Name")]
        public void RowPastedAfterAFailedRowIsSaved(string Screen, string IDColumn, string Column, string Table, string DBColumn)
        {
            using (MainWindow Window = new MainWindow())
            {
                Form List = Window.Open(Screen);
                DataSet Set = new DataSet();
                DataTable Pasted = Set.Tables.Add();
                foreach (string Name in new[] { IDColumn, "Date", Column, "Amount", "Has entries", "Source of financing" })
                    Pasted.Columns.Add(Name);
                Pasted.Rows.Add("", "2026-02-01", "P-FAILED", "5", "False", "SF");
                Pasted.Rows.Add("2", "2026-02-02", "P-PASTED", "7", "False", "SF");
                Set.Tables.Add().Columns.Add("OA_TransactionsID");
                // the budgets' source of financing
                using (var Source = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_SourceOfFinancing] ([Name]) VALUES ('SF')", Window.ActiveDatabase.DBCeConnection))
                    Source.ExecuteNonQuery();
                MainWindow.KeyLoggedIn();
                bool TakesSet = List.GetType().GetMethod("ListPasteData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetParameters()[1].ParameterType == typeof(DataSet);
                OrganizationAndCardTests.Invoke(List, "ListPasteData", Window.ActiveDatabase, TakesSet ? (object)Set : Pasted);

                using (var Count = new System.Data.SqlServerCe.SqlCeCommand("SELECT COUNT(*) FROM [" + Table + "] WHERE [" + DBColumn + "] = 'P-PASTED'", Window.ActiveDatabase.DBCeConnection))
                    Assert.True(1 == Convert.ToInt32(Count.ExecuteScalar()), string.Join("\n", Window.Messages));
                Assert.Contains(JaldaDorTests.Rows(List).Rows.Cast<DataRow>(), r => r[Column].ToString() == "P-PASTED");
            }
        }

        // At the cash desk, a card amount of 10 for a sale of 5 (cash left at 5) is an overpayment: saving stays off.
        [Fact]
        public void CashDeskPaymentOverTheAmountDueCannotBeSaved()
        {
            using (JaldaDorTests Desk = new JaldaDorTests())
            {
                Desk.RetailSale();
                Form Sale = Desk.OpenFromTaskMenu("FormCashDeskOperationWithImages");
                Sale.Show();
                Application.DoEvents();
                JaldaDorTests.Field<TextBox>(Sale, "textBoxBarCode").Text = "S1";
                OrganizationAndCardTests.Invoke(Sale, "AddItemByBarCode");
                bool? CanSave = null;
                JaldaDorTests.WhenShown<JaldaDor.FormCashDeskOperationPayment>(Payment =>
                {
                    JaldaDorTests.Field<TextBox>(Payment, "textBoxByCard").Text = "10";
                    OrganizationAndCardTests.Invoke(Payment, "TextBoxByCardChanged");
                    CanSave = JaldaDorTests.Field<Button>(Payment, "buttonFinish").Enabled;
                    JaldaDorTests.Field<Button>(Payment, "buttonCancel").PerformClick();
                });
                JaldaDorTests.Field<Button>(Sale, "buttonForward").PerformClick();

                Assert.False(CanSave);
                Sale.Dispose();
            }
        }
    }
}
