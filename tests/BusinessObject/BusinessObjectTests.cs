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

        // cash 1210 (the main entry) debited 1290 against sales 6110 (1000) and capital 5150 (290), on 2024-03-01
        private readonly System.Collections.Generic.Dictionary<string, int> AccountIDs = new System.Collections.Generic.Dictionary<string, int>();

        private DPCCstruct PostCashAgainstTwoAccounts()
        {
            AccountIDs["1210"] = NewAccount("1210", "Cash");
            AccountIDs["6110"] = NewAccount("6110", "Sales");
            AccountIDs["5150"] = NewAccount("5150", "Capital");
            Transaction MyTransaction = new Transaction();
            Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
            MyTransaction.TransactionDate = new DateTime(2024, 3, 1);
            foreach (var Line in new[] { Tuple.Create("1210", "Debit amount", 1290.0), Tuple.Create("6110", "Credit amount", 1000.0), Tuple.Create("5150", "Credit amount", 290.0) })
            {
                DataRow Row = MyTransaction.EntriesListView.NewRow();
                MyTransaction.EntriesListView.Rows.Add(Row);
                Row["Account"] = Line.Item1;
                Row[Line.Item2] = Line.Item3;
                Row["Main entry"] = Line.Item1 == "1210";
                if (Line.Item1 != "1210") Row["Memorial"] = 1; // the memorial sits on the entries with a correspondent
            }
            Assert.True(MyTransaction.Update(), Errors());
            DPCCstruct Period = new DPCC().Structure;
            Period.Date = new DateTime(2024, 12, 31);
            Period.DiapazonStartDate = new DateTime(2024, 3, 1); // the template's start date is 2024-02-29
            Period.DiapazonEndDate = new DateTime(2024, 12, 31);
            Period.ShowDiapazon = true;
            Period.CurrenciesIDs = "0";
            return Period;
        }

        [Fact]
        public void TrialBalance_EachSideListsItsOwnLines()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            TrialBalanceActiveAccounts Active = new TrialBalanceActiveAccounts();
            Assert.True(Active.AddNew(ActiveDatabase), Errors());
            Active.OA_AccountsID = AccountIDs["1210"];
            Assert.True(Active.Update(), Errors());
            foreach (string Number in new[] { "6110", "5150" })
            {
                TrialBalancePassiveAccounts Passive = new TrialBalancePassiveAccounts();
                Assert.True(Passive.AddNew(ActiveDatabase), Errors());
                Passive.OA_AccountsID = AccountIDs[Number];
                Assert.True(Passive.Update(), Errors());
            }
            Assert.Equal(2, new TrialBalancePassiveAccounts().GetDataTable(ActiveDatabase).Rows.Count);

            DataTable Result = new DataTable();
            Assert.True(new TrialBalance().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            // by hand: actives 1210 = 1290; passives 6110 + 5150 = 1000 + 290 = 1290
            Assert.Equal(1290.0, Convert.ToDouble(Result.Select("[Account1]='Total'")[0]["Balance1"]), 2);
            Assert.Equal(1290.0, Convert.ToDouble(Result.Select("[Account2]='Total'")[0]["Balance2"]), 2);
        }

        [Fact]
        public void Entries_ListThePeriodsEntries_StatementSplitsTheMainEntryByCorrespondent()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            DataTable Entries = new DataTable();
            Assert.True(new Entries().ListFillData(ActiveDatabase, ref Entries, Period), Errors());
            Assert.True(Entries.Rows.Count == 3, Errors());
            DataTable Dual = new DataTable();
            Assert.True(new DualEntries().ListFillData(ActiveDatabase, ref Dual, Period), Errors());
            Assert.True(Dual.Rows.Count == 3, Errors());

            DataTable Journal = new DataTable();
            Assert.True(new JournalOrder().ListFillData(ActiveDatabase, ref Journal, Period, "1210"), Errors());
            // by hand: 1210's debit turnover 1290 split by correspondent, 6110 1000 and 5150 290
            Assert.Equal(1000.0, Convert.ToDouble(Journal.Select("[Correspondent account]='6110'")[0]["Debit equivalent"]), 2);
            Assert.Equal(290.0, Convert.ToDouble(Journal.Select("[Correspondent account]='5150'")[0]["Debit equivalent"]), 2);

            DataTable Lines = new DataTable();
            Assert.True(new Memorial().ListFillData(ActiveDatabase, ref Lines, Period, 1, 9), Errors());
            // by hand: memorial 1 is Dr 1210 Cr 6110 1000 and Dr 1210 Cr 5150 290, each once
            Assert.Equal(2, Lines.Rows.Count);
            Assert.Equal(1000.0, Convert.ToDouble(Lines.Select("[Debit]='1210 - Cash' AND [Credit]='6110 - Sales'")[0]["Amount"]), 2);
            Assert.Equal(290.0, Convert.ToDouble(Lines.Select("[Debit]='1210 - Cash' AND [Credit]='5150 - Capital'")[0]["Amount"]), 2);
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
        public void EmployeeDepartment_TwoPositionTitles_KeepTheirNominalWages()
        {
            EmployeeDepartment MyDepartment = new EmployeeDepartment();
            Assert.True(MyDepartment.AddNew(0, ActiveDatabase), Errors());
            MyDepartment.Name = "Sales";
            foreach (var Title in new[] { Tuple.Create("Manager", 1500.0), Tuple.Create("Clerk", 800.5) })
            {
                DataRow Row = MyDepartment.GetDataTableEmployeePositionTitle().NewRow();
                Row["Name"] = Title.Item1;
                Row["Nominal wage"] = Title.Item2;
                MyDepartment.GetDataTableEmployeePositionTitle().Rows.Add(Row);
            }
            Assert.True(MyDepartment.Update(), Errors());

            EmployeeDepartment Read = new EmployeeDepartment();
            Assert.True(Read.Get(MyDepartment.ID, ActiveDatabase, false), Errors());
            DataTable Titles = Read.GetDataTableEmployeePositionTitle();
            Assert.Equal(2, Titles.Rows.Count);
            Assert.Equal(1500.0, Convert.ToDouble(Titles.Select("[Name]='Manager'")[0]["Nominal wage"]), 2);
            Assert.Equal(800.5, Convert.ToDouble(Titles.Select("[Name]='Clerk'")[0]["Nominal wage"]), 2);
        }

        [Fact]
        public void FixedAssetsFormula_EachDepreciationMethod_SavesItsFormulas()
        {
            // as the fixed asset editor: the method's list index is the formula's ID, its E, G and S boxes saved before the asset
            for (int Method = 1; Method < Enum.GetValues(typeof(DepreciationAccrueMethodENUM)).Length; Method++)
            {
                FixedAssetsFormula MyFormula = new FixedAssetsFormula();
                Assert.True(MyFormula.GetByID(Method, ActiveDatabase, false), Method + " " + Errors());
                Assert.Equal(Method == (int)DepreciationAccrueMethodENUM.Linear ? "D<E ? D : ((A-R)/(J*12))*C" : "", MyFormula.EFormula);
                MyFormula.SFormula = "A-G";
                Assert.True(MyFormula.Update(), Errors());
            }
        }

        // Goods kept on a FIFO account (WriteOffMethod 1): 10 chairs bought at 2, then 10 at 3 (2.36 and 3.54 with the
        // 18% VAT); a write-off of 12 takes the first purchase whole and 2 of the second.
        [Fact]
        public void WriteOffOperation_FromAFIFOAccount_CarriesTheCostOfTheFirstPurchases()
        {
            NewAccount("1610", "Goods");
            NewAccount("3110", "Suppliers");
            NewAccount("3340", "VAT paid");
            NewAccount("7100", "Write-off expense");
            foreach (string Insert in new[] { "UPDATE [OA_Accounts] SET [WriteOffMethod]=1 WHERE [Account]=N'1610'", "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')",
                "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) SELECT N'I1',N'Chair',0,0,1,[OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'1610'" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            foreach (var Purchase in new[] { Tuple.Create(1, 2.36), Tuple.Create(2, 3.54) })
            {
                AcceptOperation Accept = new AcceptOperation();
                Assert.True(Accept.AddNew(ActiveDatabase), Errors());
                Accept.DocumentDate = new DateTime(2024, 5, Purchase.Item1);
                Accept.SellerID = 1;
                Accept.ParentAccountForSeller = "3110";
                Accept.PayedVATAccount = "3340";
                DataRow Row = Accept.ItemsView.NewRow();
                Accept.ItemsView.Rows.Add(Row);
                Row["OA_ItemsID"] = 1;
                Row["Quantity"] = 10;
                Row["Price"] = Purchase.Item2;
                Assert.True(Accept.CreateTransactionEntries(), Errors());
                Assert.True(Accept.Update(), Errors());
            }
            WriteOffOperation WriteOff = new WriteOffOperation();
            Assert.True(WriteOff.AddNew(ActiveDatabase), Errors());
            WriteOff.DocumentDate = new DateTime(2024, 5, 3);
            WriteOff.ExpenseForWriteOffAccount = "7100";
            DataRow Line = WriteOff.GetDataTableItems().NewRow();
            WriteOff.GetDataTableItems().Rows.Add(Line);
            Line["OA_ItemsID"] = 1;
            Line["Quantity"] = 12;
            Assert.True(WriteOff.CreateTransactionEntries(), Errors());
            Assert.True(WriteOff.Update(), Errors());
            using (var Command = new System.Data.SqlServerCe.SqlCeCommand("SELECT SUM([OA_Entries].[Equivalent]) FROM [OA_Entries] JOIN [OA_Accounts] ON [OA_Accounts].[OA_AccountsID]=[OA_Entries].[OA_AccountsID] WHERE [OA_Accounts].[Account]=N'7100'", ActiveDatabase.DBCeConnection))
                // by hand: 10 x 2 + 2 x 3 = 26
                Assert.Equal(26.0, Convert.ToDouble(Command.ExecuteScalar()), 2);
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
