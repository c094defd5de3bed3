using System;
using System.Data;
using System.IO;
using GalmeBex;
using OA_BusinessObject;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The business objects as the screens call them, on a copy of a database template opened the
    /// way the program opens a local database, behind the licence check.
    /// </summary>
    [Collection("HASP_Tools")]
    public class BusinessObjectTests : IDisposable
    {
        private readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "BusinessObjectTests_" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly DataBase ActiveDatabase = new DataBase();

        public BusinessObjectTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "install", "InitDatabaseEntrepreneurialEn.sdf"), DatabaseFile);
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
        }

        public void Dispose()
        {
            ActiveDatabase.CloseDatabase();
            ActiveDatabase.Dispose();
            HASP_Tools.HASP_LogOut();
            try { File.Delete(DatabaseFile); } catch { }
        }

        private string Errors()
        {
            string Text = "";
            for (int i = 0; i < ActiveDatabase.ErrorsCount(); i++)
                Text += ActiveDatabase.ErrorNumber(i) + " " + ActiveDatabase.ErrorDescription(i) + " " + ActiveDatabase.ErrorComment(i) + " " + ActiveDatabase.ErrorCommand(i) + "\n";
            return Text;
        }

        [Fact]
        public void Currency_AddChangeDelete_KeepsItsRate()
        {
            Currency MyCurrency = new Currency();
            Assert.True(MyCurrency.AddNew(ActiveDatabase), Errors());
            MyCurrency.Currency_ = "USD";
            MyCurrency.Name = "US dollar";
            MyCurrency.RateDate = new DateTime(2024, 3, 1);
            MyCurrency.Rate = 2.7;
            MyCurrency.NumberOfUnits = 1;
            Assert.True(MyCurrency.Update(true), Errors());
            int ID = MyCurrency.ID;

            Currency Read = new Currency();
            Assert.True(Read.GetByID(ID, new DateTime(2024, 3, 5), ActiveDatabase, false), Errors());
            Assert.Equal("US dollar", Read.Name);
            Assert.Equal(2.7, Read.Rate, 6);
            Read.Name = "Dollar";
            Assert.True(Read.Update(), Errors());
            Assert.True(new Currency().GetByID(ID, new DateTime(2024, 3, 5), ActiveDatabase, false));

            Assert.True(new Currency().Delete(ID, ActiveDatabase, true), Errors());
            Assert.False(new Currency().GetByID(ID, new DateTime(2024, 3, 5), ActiveDatabase, true));
        }

        private int NewAccount(string Number, string Name)
        {
            Account MyAccount = new Account();
            Assert.True(MyAccount.AddNew(0, ActiveDatabase), Errors());
            MyAccount.AccountNumber = Number;
            MyAccount.AccountName = Name;
            Assert.True(MyAccount.Update(), Errors());
            return MyAccount.ID;
        }

        [Fact]
        public void Transaction_PostsEntries_BalancesSumThem()
        {
            NewAccount("1610", "Goods");
            NewAccount("3110", "Suppliers");
            Transaction MyTransaction = new Transaction();
            Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
            MyTransaction.TransactionDate = new DateTime(2024, 3, 1);
            DataRow Debit = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(Debit);
            Debit["Account"] = "1610";
            Debit["Debit amount"] = 150.0;
            DataRow Credit = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(Credit);
            Credit["Account"] = "3110";
            Credit["Credit amount"] = 150.0;
            Assert.True(MyTransaction.Update(), Errors());

            DPCC MyDPCC = new DPCC();
            DPCCstruct Period = MyDPCC.Structure;
            Period.Date = new DateTime(2024, 12, 31);
            Period.DiapazonStartDate = new DateTime(2024, 1, 1);
            Period.DiapazonEndDate = new DateTime(2024, 12, 31);
            Period.CurrenciesIDs = "0";
            DataTable Result = new DataTable();
            Assert.True(new Balances().ListFillData(ActiveDatabase, ref Result, Period, 0, "", "", true), Errors());
            // CurrenciesIDs "0": the balances in the register currency's equivalent
            Assert.Equal(150.0, Convert.ToDouble(Result.Select("[Account]='1610'")[0]["Debit equivalent"]), 2);
            Assert.Equal(150.0, Convert.ToDouble(Result.Select("[Account]='3110'")[0]["Credit equivalent"]), 2);
        }

        // A file attached to a posted cash income order as the documents' Attach screen does (FormBinaryDocuments): its
        // extension is the record's Type, listed by the order, read back and deleted.
        [Fact]
        public void BinaryDocument_AttachedToAPostedCashIncomeOrder_IsListedReadBackAndDeleted()
        {
            NewAccount("1110", "Cash");
            NewAccount("6110", "Sales");
            CashIncomeOrder Order = new CashIncomeOrder();
            Assert.True(Order.AddNew(ActiveDatabase), Errors());
            Order.DocumentDate = new DateTime(2024, 6, 1);
            Order.Amount = 40;
            Order.Currency = "GEL";
            Order.CashAccountInRegisterCurrency = "1110";
            Order.CorrAccount = "6110";
            Assert.True(Order.CreateTransactionEntries(), Errors());
            Assert.True(Order.Update(), Errors());

            byte[] File_ = { 1, 2, 3 };
            BinaryDocuments Document = new BinaryDocuments();
            Assert.True(Document.AddNew(ActiveDatabase), Errors());
            Document.OA_TransactionsID = Order.ID;
            Document.Comment = "Receipt";
            Document.Type = ".pdf";
            Document.Image = File_;
            Assert.True(Document.Update(), Errors());

            DataTable List = new DataTable();
            Assert.True(new BinaryDocuments().ListFillData(ActiveDatabase, ref List, 0, "[OA_TransactionsID]=" + Order.ID), Errors());
            Assert.Equal(".pdf", Assert.Single(List.Select())["Type"]);
            BinaryDocuments Read = new BinaryDocuments();
            Assert.True(Read.Get(Document.ID, ActiveDatabase, false), Errors());
            Assert.Equal(".pdf", Read.Type);
            Assert.Equal(File_, Read.Image);

            Assert.True(new BinaryDocuments().Delete(Document.ID, ActiveDatabase, false), Errors());
            Assert.True(new BinaryDocuments().ListFillData(ActiveDatabase, ref List, 0, "[OA_TransactionsID]=" + Order.ID), Errors());
            Assert.Empty(List.Rows);
        }

        [Fact]
        public void SupplyOperation_SavedDocument_ReadsBackThroughItsView()
        {
            SupplyOperation MySupply = new SupplyOperation();
            Assert.True(MySupply.AddNew(ActiveDatabase), Errors());
            Assert.True(MySupply.Update(), Errors());
            Assert.True(new SupplyOperation().Get(MySupply.ID, ActiveDatabase, false), Errors());
        }

        [Fact]
        public void ReturnToSupplier_SavedDocument_ReadsBackThroughItsView()
        {
            ReturnToSupplier MyReturn = new ReturnToSupplier();
            Assert.True(MyReturn.AddNew(ActiveDatabase), Errors());
            Assert.True(MyReturn.Update(), Errors());
            Assert.True(new ReturnToSupplier().Get(MyReturn.ID, ActiveDatabase, false), Errors());
        }
    }
}
