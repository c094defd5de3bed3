using System;
using System.Data;
using System.IO;
using System.Linq;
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

        // The ISO numeric code is text: a country saves without one, and Armenia's keeps its leading zero.
        [Fact]
        public void Country_SavedWithAndWithoutANumericCode_KeepsItAsTyped()
        {
            foreach (string[] Typed in new[] { new[] { "Georgia", "GE", "" }, new[] { "Armenia", "AM", "051" } })
            {
                Country MyCountry = new Country();
                Assert.True(MyCountry.AddNew(ActiveDatabase), Errors());
                MyCountry.Name = Typed[0];
                MyCountry.CountryCode = Typed[1];
                MyCountry.NumericCode = Typed[2];
                Assert.True(MyCountry.Update(), Errors());
                Country Read = new Country();
                Assert.True(Read.GetByID(MyCountry.ID, ActiveDatabase, false), Errors());
                Assert.Equal(Typed[2], Read.NumericCode);
            }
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

        // A sale of 129.80 to a buyer and a cash payment of 50 from him, on his account: Payment Analize lists the sale to be paid in
        // full, with the buyer's code, and after Link (as its Link button sets it) 50 paid and 79.80 to pay
        [Fact]
        public void PaymentAnalize_ASaleLinkedToAPayment_HasTheRestToPay()
        {
            int Buyer = Convert.ToInt32(Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer'); SELECT last_insert_rowid()"));
            int Account = NewAccount("1410", "Buyers");
            Scalar("UPDATE [OA_Accounts] SET [OA_DebitorCreditorID]=" + Buyer + " WHERE [OA_AccountsID]=" + Account);
            int Cash = NewAccount("1210", "Cash");
            int Sale = Posted("51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", new DateTime(2024, 3, 1), Account, 129.80);
            int Payment = Posted("E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD", new DateTime(2024, 3, 5), Cash, 50, Account);
            DPCCstruct Period = new DPCC().Structure;
            Period.DiapazonStartDate = new DateTime(2024, 3, 1);
            Period.DiapazonEndDate = new DateTime(2024, 12, 31);
            PaymentAnalize MyPaymentAnalize = new PaymentAnalize();
            DataTable List = new DataTable();
            Assert.True(MyPaymentAnalize.ListFillData(ActiveDatabase, ref List, Period), Errors());
            DataRow Operation = List.Select("[OA_TransactionsID]=" + Sale)[0];
            Assert.Equal(129.80, Convert.ToDouble(Operation["Amount to be paid"]), 2);
            Assert.Equal("B1", Operation["DebitorCreditor code"]);

            MyPaymentAnalize.SetLink(Payment.ToString(), Sale, ActiveDatabase);
            Assert.True(MyPaymentAnalize.ListFillData(ActiveDatabase, ref List, Period), Errors());
            Operation = List.Select("[OA_TransactionsID]=" + Sale)[0];
            Assert.Equal(-50, Convert.ToDouble(Operation["Paid amount"]), 2);
            Assert.Equal(79.80, Convert.ToDouble(Operation["Amount to be paid"]), 2);
        }

        // A sale of 100 to a buyer whose account sits under the parent 1410, listed with 1410 given twice as the parent
        // accounts: the repeat is reported and the buyer's balance is his 100, once
        [Fact]
        public void DebitorCreditorBalances_AParentGivenTwice_CountsItOnce()
        {
            int Buyer = Convert.ToInt32(Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer'); SELECT last_insert_rowid()"));
            int Parent = Convert.ToInt32(Scalar("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1410',N'Buyers',0,0,0,0); SELECT last_insert_rowid()"));
            int Account = Convert.ToInt32(Scalar("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category],[OA_DebitorCreditorID]) VALUES (N'1410.1',N'Buyer',"+ Parent + ",1,1,0," + Buyer + "); SELECT last_insert_rowid()"));
            Posted("51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", new DateTime(2024, 3, 1), Account, 100);
            DPCCstruct Period = new DPCC().Structure;
            Period.Date = new DateTime(2024, 12, 31);
            Period.CurrenciesIDs = "0";
            DataTable Result = new DataTable();
            new DebitorCreditorBalances().ListFillData(ActiveDatabase, ref Result, Period, "1410,1410");
            Assert.Contains("51177", Errors());
            Assert.Equal(100.0, Convert.ToDouble(Assert.Single(Result.Select("[OA_DebitorCreditorID]=" + Buyer))["Debit balance"]), 2);
        }

        // A cash income order of 50 from the buyer, on his account, as its screen posts it: Payment Analize lists it among
        // his payments (the debtor of an entry is its account's)
        [Fact]
        public void PaymentAnalize_ACashIncomeOrderFromTheBuyer_IsListedInHisPayments()
        {
            int Buyer = Convert.ToInt32(Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer'); SELECT last_insert_rowid()"));
            Scalar("UPDATE [OA_Accounts] SET [OA_DebitorCreditorID]=" + Buyer + " WHERE [OA_AccountsID]=" + NewAccount("1410", "Buyers"));
            int Cash = NewAccount("1210", "Cash");
            CashIncomeOrder Order = PostedCashIncomeOrder(new DateTime(2024, 3, 5), 50, "1210", "1410");

            DataTable Payments = new PaymentAnalize().GetDataTablePayments(ActiveDatabase, Buyer, Cash.ToString(), false);
            Assert.Equal(50, Math.Abs(Convert.ToDouble(Assert.Single(Payments.Select("[OA_TransactionsID]=" + Order.ID))["Amount"])), 2);
        }

        // The trial balance's active and passive accounts, as their lists save them
        private void TrialBalanceSides(string[] Actives, string[] Passives)
        {
            foreach (string Number in Actives)
            {
                TrialBalanceActiveAccounts Active = new TrialBalanceActiveAccounts();
                Assert.True(Active.AddNew(ActiveDatabase), Errors());
                Active.OA_AccountsID = AccountIDs[Number];
                Assert.True(Active.Update(), Errors());
            }
            foreach (string Number in Passives)
            {
                TrialBalancePassiveAccounts Passive = new TrialBalancePassiveAccounts();
                Assert.True(Passive.AddNew(ActiveDatabase), Errors());
                Passive.OA_AccountsID = AccountIDs[Number];
                Assert.True(Passive.Update(), Errors());
            }
        }

        // A purchase of item 1 from seller 1 under 3110 with its VAT on 3340, posted as its screen posts it
        private void PostedPurchase(DateTime Date, double Quantity, double Price)
        {
            AcceptOperation Purchase = new AcceptOperation();
            Assert.True(Purchase.AddNew(ActiveDatabase), Errors());
            Purchase.DocumentDate = Date;
            Purchase.SellerID = 1;
            Purchase.ParentAccountForSeller = "3110";
            Purchase.PayedVATAccount = "3340";
            DataRow Line = Purchase.ItemsView.NewRow();
            Purchase.ItemsView.Rows.Add(Line);
            Line["OA_ItemsID"] = 1;
            Line["Quantity"] = Quantity;
            Line["Price"] = Price;
            Assert.True(Purchase.CreateTransactionEntries(), Errors());
            Assert.True(Purchase.Update(), Errors());
        }

        // A cash income order into the cash account from the correspondent, posted as its screen posts it
        private CashIncomeOrder PostedCashIncomeOrder(DateTime Date, double Amount, string Cash, string Correspondent)
        {
            CashIncomeOrder Order = new CashIncomeOrder();
            Assert.True(Order.AddNew(ActiveDatabase), Errors());
            Order.DocumentDate = Date;
            Order.Amount = Amount;
            Order.Currency = "GEL";
            Order.CashAccountInRegisterCurrency = Cash;
            Order.CorrAccount = Correspondent;
            Assert.True(Order.CreateTransactionEntries(), Errors());
            Assert.True(Order.Update(), Errors());
            return Order;
        }

        private object Scalar(string SQL) => new System.Data.SqlServerCe.SqlCeCommand(SQL, ActiveDatabase.DBCeConnection).ExecuteScalar();

        // A transaction of the given type posting Amount on a debit account against a credit one (the buyer's, when not given)
        private int Posted(string TypeGUID, DateTime Date, int DebitAccount, double Amount, int CreditAccount = 0)
        {
            var Insert = new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_Transactions] ([OA_TransactionTypesID],[TransactionDate],[DocumentNumber],[Delay],[IsStartBalance]) " +
                "VALUES ((SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=@Type),@Date,'1',0,0); SELECT last_insert_rowid()", ActiveDatabase.DBCeConnection);
            Insert.Parameters.AddWithValue("@Type", TypeGUID);
            Insert.Parameters.AddWithValue("@Date", Date);
            int ID = Convert.ToInt32(Insert.ExecuteScalar());
            int Sequence = 1;
            foreach (var Side in new[] { Tuple.Create(DebitAccount, Amount), Tuple.Create(CreditAccount, -Amount) })
                if (Side.Item1 != 0)
                    Scalar("INSERT INTO [OA_Entries] ([OA_TransactionsID],[SequenceNumber],[OA_AccountsID],[OA_CurrenciesID],[Amount],[Equivalent]) VALUES (" + ID + "," + Sequence++ + "," + Side.Item1 + "," +
                        ActiveDatabase.RegisterCurrenciesID + "," + Side.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Side.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
            return ID;
        }

        [Fact]
        public void TrialBalance_EachSideListsItsOwnLines()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            TrialBalanceSides(new[] { "1210" }, new[] { "6110", "5150" });
            Assert.Equal(2, new TrialBalancePassiveAccounts().GetDataTable(ActiveDatabase).Rows.Count);

            DataTable Result = new DataTable();
            Assert.True(new TrialBalance().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            // by hand: actives 1210 = 1290; passives 6110 + 5150 = 1000 + 290 = 1290
            Assert.Equal(1290.0, Convert.ToDouble(Result.Select("[Account1]='Total'")[0]["Balance1"]), 2);
            Assert.Equal(1290.0, Convert.ToDouble(Result.Select("[Account2]='Total'")[0]["Balance2"]), 2);
        }

        // The trial balance with an accounts relation as Trial Balance Accounts Relations saves it (Debit: 1210's debit
        // balance goes to 1110), reopened and saved again as its editor does.
        [Fact]
        public void TrialBalance_DebitRelation_MovesTheMainAccountsDebitToItsCorrespondent()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            Period.ShowZeroResults = true;
            AccountIDs["1110"] = NewAccount("1110", "Bank");
            TrialBalanceSides(new[] { "1210", "1110" }, new[] { "6110", "5150" });
            TrialBalanceAccountsRelations Relation = new TrialBalanceAccountsRelations();
            Assert.True(Relation.AddNew(ActiveDatabase), Errors());
            Relation.MainAccountID = AccountIDs["1210"];
            Relation.CorrAccountID = AccountIDs["1110"];
            Relation.DebitCredit = 0; // the editor's Debit
            Assert.True(Relation.Update(), Errors());
            TrialBalanceAccountsRelations Reopened = new TrialBalanceAccountsRelations();
            Assert.True(Reopened.GetByID(Relation.ID, ActiveDatabase, false), Errors());
            Assert.True(Reopened.Update(), Errors());

            DataTable Result = new DataTable();
            Assert.True(new TrialBalance().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            // by hand: 1210's debit 1290 shows on 1110, 1210 keeps 0
            Assert.Equal(1290.0, Convert.ToDouble(Result.Select("[Account1]='1110'")[0]["Balance1"]), 2);
            Assert.Equal(0.0, Convert.ToDouble(Result.Select("[Account1]='1210'")[0]["Balance1"]), 2);
        }

        // Dual Entries as FormDualEntries lists them: one row per posting, with its debit and its credit account
        [Fact]
        public void DualEntries_ListEachPostingOnceWithItsDebitAndCreditAccount()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            Period.CostCentreIDs = ActiveDatabase.OA_CostCentreID.ToString();
            DataTable Dual = new DataTable();
            Assert.True(new DualEntries().ListFillData(ActiveDatabase, ref Dual, Period), Errors());
            // by hand: Dr 1210 Cr 6110 1000 and Dr 1210 Cr 5150 290, each once
            Assert.Equal(2, Dual.Rows.Count);
            Assert.Equal(1000.0, Convert.ToDouble(Dual.Select("[Debit account]='1210' AND [Credit account]='6110'")[0]["Amount"]), 2);
            Assert.Equal(290.0, Convert.ToDouble(Dual.Select("[Debit account]='1210' AND [Credit account]='5150'")[0]["Amount"]), 2);
        }

        [Fact]
        public void TrialBalance_WithoutZeroLines_ShowsEachTotalOnce()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            AccountIDs["3110"] = NewAccount("3110", "Suppliers");
            TrialBalanceSides(new[] { "1210" }, new[] { "3110", "6110", "5150" });
            Period.ShowZeroResults = false;
            DataTable Result = new DataTable();
            Assert.True(new TrialBalance().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            // by hand: the zero line 3110 is dropped and the lines below move up; passives 5150 290 and 6110 1000, their
            // sum and the total 1290, each once
            Assert.Equal(new[] { "5150 290", "6110 1000", "Sum 1290", "Total 1290" }, Result.Select("[Account2]<>''").Select(r => r["Account2"] + " " + r["Balance2"]));
            Assert.Single(Result.Select("[Account1]='Total'"));
        }

        [Fact]
        public void Entries_ListThePeriodsEntries_StatementSplitsTheMainEntryByCorrespondent()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            DataTable Entries = new DataTable();
            Assert.True(new Entries().ListFillData(ActiveDatabase, ref Entries, Period), Errors());
            Assert.True(Entries.Rows.Count == 3, Errors());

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

        [Fact]
        public void AccountStatement_FromTheDayAfterTheStartDate_ListsOnlyTheAccountsLines()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            DataTable Statement = new DataTable();
            Assert.True(new AccountStatement().ListFillData(ActiveDatabase, ref Statement, Period, "1210"), Errors());
            // by hand (the template's start date is 2024-02-29, the opening balances are of that day): 1210's
            // own lines, debit 1000 from 6110 and 290 from 5150, and a final debit of 1290 with no credit
            Assert.Equal(new[] { "1210 6110 1000", "1210 5150 290" }, Statement.Select("[SortType]=1").Select(r => r["Account"] + " " + r["Correspondent account"] + " " + r["Debit amount"]));
            DataRow Final = Statement.Select("[SortType]=2")[0];
            Assert.Equal(1290.0, Convert.ToDouble(Final["Debit amount"]), 2);
            Assert.Equal(0.0, Convert.ToDouble(Final["Credit amount"]), 2);
        }

        // A file attached to a posted cash income order as the documents' Attach screen does (FormBinaryDocuments): its
        // extension is the record's Type, listed by the order, read back and deleted.
        [Fact]
        public void BinaryDocument_AttachedToAPostedCashIncomeOrder_IsListedReadBackAndDeleted()
        {
            NewAccount("1110", "Cash");
            NewAccount("6110", "Sales");
            CashIncomeOrder Order = PostedCashIncomeOrder(new DateTime(2024, 6, 1), 40, "1110", "6110");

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
                PostedPurchase(new DateTime(2024, 5, Purchase.Item1), 10, Purchase.Item2);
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

        // Two chairs accepted from a supplier at 59 each (VAT-free), then one returned by a customer, typed by its code
        // on the return's line as the return's grid sets it.
        [Fact]
        public void ReturnFromCustomer_AnItemTypedByCode_ComesBackAtItsPrimeCost()
        {
            foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,1,1,1)" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            PostedPurchase(new DateTime(2024, 5, 1), 2, 59);

            ReturnFromCustomer Return = new ReturnFromCustomer();
            Assert.True(Return.AddNew(ActiveDatabase), Errors());
            Return.DocumentDate = new DateTime(2024, 6, 1);
            DataRow Row = Return.ItemsView.NewRow();
            Return.ItemsView.Rows.Add(Row);
            Row["Quantity"] = 1;
            Row["Code"] = "I1";
            // by hand: 2 chairs in stock for 118, 59 a chair
            Assert.True(59.0 == Convert.ToDouble(Row["Unit prime cost"]), Row["Unit prime cost"] + " " + Errors());
            Assert.Equal(59.0, Convert.ToDouble(Row["Prime cost"]), 2);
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

        // An order of transfers of 3 chairs, saved and opened again: its line shows the item's name and unit.
        [Fact]
        public void OrdersOfTransfers_SavedDocument_ReopensWithItsLinesItemNameAndUnit()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID]) VALUES (N'I1',N'Chair',0,0,1)" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            OrdersOfTransfers Order = new OrdersOfTransfers();
            Assert.True(Order.AddNew(ActiveDatabase), Errors());
            DataRow Line = Order.ItemsView.NewRow();
            Order.ItemsView.Rows.Add(Line);
            Line["OA_ItemsID"] = 1;
            Line["Quantity"] = 3;
            Assert.True(Order.Update(), Errors());
            OrdersOfTransfers Read = new OrdersOfTransfers();
            Assert.True(Read.Get(Order.ID, ActiveDatabase, false), Errors());
            Assert.Equal("I1 Chair 3 pcs", Read.ItemsView.Rows[0]["Code"] + " " + Read.ItemsView.Rows[0]["Item"] + " " + Convert.ToDouble(Read.ItemsView.Rows[0]["Quantity"]) + " " + Read.ItemsView.Rows[0]["Unit"]);
        }

        // Two materials bought into stock (10 M1 at 2, 5 M2 at 4), a design of the product P1 from 2 M1 and 1 M2, and an
        // execution of 3 P1 made from the design: saved, it reads back with its product, and posted, it takes 6 M1 and 3 M2
        // from stock into 3 P1 at their cost, 24.
        [Fact]
        public void ManufacturingExecution_OfADesignFromTwoMaterials_ReadsBackItsProductAndPostsMaterialsIntoIt()
        {
            typeof(HASP_Tools).GetProperty("LicenseManufacturing").SetValue(null, 1); // a key with the manufacturing licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category],[WriteOffMethod]) VALUES (N'1610',N'Materials',0,0,1,0,3),(N'1620',N'Products',0,0,1,0,3),(N'3110',N'Suppliers',0,0,1,0,0),(N'3340',N'VAT paid',0,0,1,0,0)",
                "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'M1',N'Board',0,2,1,1),(N'M2',N'Nail box',0,2,1,1),(N'P1',N'Box',0,2,1,2)" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            AcceptOperation Purchase = new AcceptOperation();
            Assert.True(Purchase.AddNew(ActiveDatabase), Errors());
            Purchase.DocumentDate = new DateTime(2024, 5, 1);
            Purchase.SellerID = 1;
            Purchase.ParentAccountForSeller = "3110";
            Purchase.PayedVATAccount = "3340";
            foreach (var Line in new[] { Tuple.Create(1, 10.0, 2.0), Tuple.Create(2, 5.0, 4.0) })
            {
                DataRow Row = Purchase.GetDataTableItems().NewRow();
                Purchase.GetDataTableItems().Rows.Add(Row);
                Row["OA_ItemsID"] = Line.Item1;
                Row["Quantity"] = Line.Item2;
                Row["Price"] = Line.Item3;
            }
            Assert.True(Purchase.CreateTransactionEntries() && Purchase.Update(), Errors());

            ManufacturingDesign Design = new ManufacturingDesign();
            Assert.True(Design.AddNew(ActiveDatabase), Errors());
            Design.OA_ItemsID = 3;
            foreach (var Line in new[] { Tuple.Create(1, 2.0), Tuple.Create(2, 1.0) })
            {
                DataRow Row = Design.ManufacturingDesignBOMView.NewRow();
                Design.ManufacturingDesignBOMView.Rows.Add(Row);
                Row["OA_ItemsID"] = Line.Item1;
                Row["Quantity"] = Line.Item2;
            }
            Assert.True(Design.Update(true), Errors());

            ManufacturingExecution Execution = new ManufacturingExecution();
            Assert.True(Execution.AddNew(ActiveDatabase, 0, 0, Design.ID), Errors());
            Execution.Date = new DateTime(2024, 6, 1);
            Execution.ProducedQuantity = 3;
            Assert.True(Execution.Update(true), Errors());
            ManufacturingExecution Read = new ManufacturingExecution();
            Assert.True(Read.GetByID(Execution.ID, ActiveDatabase, false), Errors());
            Assert.Equal("Box", Read.Name);
            Assert.Equal("pcs", Read.Unit);
            Assert.Equal(2, Read.ManufacturingExecutionBOMView.Rows.Count);

            Assert.True(Read.CreateTransaction(Read.OA_ManufacturingExecutionOrderID, ActiveDatabase), Errors());
            DataTable Stock = new DataTable();
            new ORIS_Tools().FillDataTableFromDatabase("SELECT [I].[Code],SUM([E].[Stock]) AS [Stock],SUM([E].[Equivalent]) AS [Equivalent] FROM [OA_Entries] AS [E] JOIN [OA_Accounts] AS [A] ON [A].[OA_AccountsID]=[E].[OA_AccountsID] JOIN [OA_Items] AS [I] ON [I].[OA_ItemsID]=[A].[OA_ItemsID] WHERE [E].[OA_TransactionsID]=" + Execution.ID + " GROUP BY [I].[Code] ORDER BY [I].[Code]", Stock, ActiveDatabase.DBCeConnection, 0, null);
            string Posted = string.Join(";", Stock.Rows.Cast<DataRow>().Select(Row => Row["Code"] + " " + Convert.ToDouble(Row["Stock"]) + " " + Convert.ToDouble(Row["Equivalent"])));
            Assert.True(Posted == "M1 -6 -12;M2 -3 -12;P1 3 24", Posted + "\n" + Errors());
        }

        private bool IsLeaf(string Table, int ID) => Convert.ToBoolean(Scalar("SELECT [Leaf] FROM [" + Table + "] WHERE [" + Table + "ID]=" + ID));

        // A cost unit, a department (found by its name, as the wizard's prompt finds it) and an employee department, each moved
        // by its editor from parent A to parent B: A has no child left and is a leaf again.
        [Fact]
        public void TreeNodes_MovedToAnotherParent_LeaveTheOldParentALeaf()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            int[] Unit = new int[3], Department = new int[3], EmployeeDepartment_ = new int[3];
            for (int i = 0; i < 3; i++) // A, B, and C under A
            {
                CostUnit MyUnit = new CostUnit();
                Assert.True(MyUnit.AddNew(i == 2 ? Unit[0] : 0, ActiveDatabase), Errors());
                MyUnit.CostUnitName = "Unit" + i;
                Assert.True(MyUnit.Update(), Errors());
                Unit[i] = MyUnit.ID;
                Departments MyDepartment = new Departments();
                Assert.True(MyDepartment.AddNew(i == 2 ? Department[0] : 1, ActiveDatabase), Errors());
                MyDepartment.DepartmentName = "Department" + i;
                Assert.True(MyDepartment.Update(), Errors());
                Department[i] = MyDepartment.ID;
                EmployeeDepartment MyEmployeeDepartment = new EmployeeDepartment();
                Assert.True(MyEmployeeDepartment.AddNew(i == 2 ? EmployeeDepartment_[0] : 0, ActiveDatabase), Errors());
                MyEmployeeDepartment.Name = "Section" + i;
                Assert.True(MyEmployeeDepartment.Update(), Errors());
                EmployeeDepartment_[i] = MyEmployeeDepartment.ID;
            }
            Assert.False(IsLeaf("OA_CostUnit", Unit[0]) || IsLeaf("OA_Departments", Department[0]) || IsLeaf("OA_EmployeeDepartment", EmployeeDepartment_[0]));

            CostUnit MovedUnit = new CostUnit();
            Assert.True(MovedUnit.Get(Unit[2], ActiveDatabase, false), Errors());
            MovedUnit.CostUnitParentID = Unit[1];
            Assert.True(MovedUnit.Update(), Errors());
            Departments MovedDepartment = new Departments();
            Assert.True(MovedDepartment.Get("Department2", ActiveDatabase, false), Errors());
            MovedDepartment.DepartmentParentID = Department[1];
            Assert.True(MovedDepartment.Update(), Errors());
            EmployeeDepartment MovedEmployeeDepartment = new EmployeeDepartment();
            Assert.True(MovedEmployeeDepartment.Get(EmployeeDepartment_[2], ActiveDatabase, false), Errors());
            MovedEmployeeDepartment.ParentID = EmployeeDepartment_[1];
            Assert.True(MovedEmployeeDepartment.Update(), Errors());

            Assert.Equal(new[] { true, true, true }, new[] { IsLeaf("OA_CostUnit", Unit[0]), IsLeaf("OA_Departments", Department[0]), IsLeaf("OA_EmployeeDepartment", EmployeeDepartment_[0]) });
            Assert.Equal(new[] { false, false, false }, new[] { IsLeaf("OA_CostUnit", Unit[1]), IsLeaf("OA_Departments", Department[1]), IsLeaf("OA_EmployeeDepartment", EmployeeDepartment_[1]) });
        }

        // Rates on 2024-03-01 beside the lari (GEL): USD, the second register currency, at 27 for 10 units, JPY at 1.8 for
        // 100 and IRR at 0.0001 for 1
        private DateTime RatesOfFourCurrencies()
        {
            Scalar("INSERT INTO [OA_Currencies] ([Currency],[Name]) VALUES (N'USD',N'Dollar'),(N'JPY',N'Yen'),(N'IRR',N'Rial')");
            Scalar("UPDATE [OA_Parameters] SET [RegisterCurrenciesID2]=2");
            Scalar("INSERT INTO [OA_Rates] ([OA_CurrenciesID],[Date],[NumberOfUnits],[Rate],[SaleRate],[BuyRate]) VALUES (2,'2024-03-01',10,27,0,0),(3,'2024-03-01',100,1.8,0,0),(4,'2024-03-01',1,0.0001,0,0)");
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            return new DateTime(2024, 3, 1);
        }

        // The second rates recalculated as the currency editor does: the lari's new row counts the dollar's 10 units, and the
        // rial's tiny rate is taken.
        [Fact]
        public void Currency_RecalculatedSecondRates_CountTheUnitsAndTakeATinyRate()
        {
            DateTime Date = RatesOfFourCurrencies();
            Assert.True(new Currency().RecalculateSecondRate(Date, ActiveDatabase), Errors());
            // by hand: a dollar is 2.7 lari, so 10 lari are 10 / 2.7 = 3.7037037 dollars and a rial 0.0001 / 2.7 = 0.000037037
            Assert.Equal(3.7037037, Convert.ToDouble(Scalar("SELECT [Rate2] FROM [OA_Rates] WHERE [OA_CurrenciesID]=1")), 6);
            Assert.Equal(0.000037037, Convert.ToDouble(Scalar("SELECT [Rate2] FROM [OA_Rates] WHERE [OA_CurrenciesID]=4")), 9);
        }

        // The cross rates Payment Analize converts paid amounts with
        [Fact]
        public void Currency_CrossRates_CountEachCurrencysUnits()
        {
            DateTime Date = RatesOfFourCurrencies();
            Currency MyCurrency = new Currency();
            // by hand: a yen is 0.018 lari and a dollar 2.7: a yen is 0.018 / 2.7 dollars, a lari 1 / 0.018 yen
            Assert.Equal(0.0066667, MyCurrency.GetCrossRate(Date, "JPY", "USD", ActiveDatabase), 6);
            Assert.Equal(55.555556, MyCurrency.GetCrossRate(Date, "GEL", "JPY", ActiveDatabase), 5);
            Assert.Equal(2.7, MyCurrency.GetCrossRate(Date, "USD", "GEL", ActiveDatabase), 6);
        }

        // An inventory operation in yen, its lines filled as its grid fills them: the card prices of a chair (9 lari) and of a
        // table (9 dollars) are shown in yen, and a unit name or register account typed on a line that does not exist is refused.
        [Fact]
        public void InventoryOperation_LinesInYen_TakeTheCardPricesAndRefuseUnknownNames()
        {
            NewAccount("1610", "Goods");
            RatesOfFourCurrencies();
            Scalar("INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')");
            Scalar("INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID],[SalePrice],[OA_CurrenciesID]) " +
                "SELECT N'I1',N'Chair',0,0,1,[OA_AccountsID],9,1 FROM [OA_Accounts] WHERE [Account]=N'1610' UNION ALL " +
                "SELECT N'I2',N'Table',0,0,1,[OA_AccountsID],9,2 FROM [OA_Accounts] WHERE [Account]=N'1610'");
            InventoryOperation Inventory = new InventoryOperation();
            Assert.True(Inventory.AddNew(ActiveDatabase), Errors());
            Inventory.DocumentDate = new DateTime(2024, 3, 5);
            Inventory.Currency = "JPY";
            DataRow[] Lines = new[] { 1, 2 }.Select(Item => { DataRow Line = Inventory.ItemsView.NewRow(); Inventory.ItemsView.Rows.Add(Line); Line["OA_ItemsID"] = Item; return Line; }).ToArray();
            // by hand: a yen is 0.018 lari and a dollar 2.7 lari: 9 lari are 500 yen and 9 dollars 1350
            Assert.Equal(new[] { 500.0, 1350.0 }, Lines.Select(Line => Math.Round(Convert.ToDouble(Line["Price"]), 6)));

            Lines[0]["Stock balance unit"] = "box";
            Lines[0]["Actual stock balance unit"] = "box";
            Lines[0]["Register parent account"] = "9999";
            Assert.Equal("pcs pcs ", Lines[0]["Stock balance unit"] + " " + Lines[0]["Actual stock balance unit"] + " " + Lines[0]["Register parent account"]);
        }

        // The lists of different chart of accounts types and of calendars refreshed with a new filter, as their screens
        // refresh them after a filter
        [Fact]
        public void Lists_RefreshedWithAFilter_ShowOnlyTheFilteredRows()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            Scalar("INSERT INTO [OA_DifferentChartOfAccountsType] ([Name]) VALUES (N'IFRS'),(N'Tax')");
            DifferentChartOfAccountsType Types = new DifferentChartOfAccountsType();
            DataTable List = new DataTable();
            Assert.True(Types.ListFillData(ActiveDatabase, ref List), Errors());
            Assert.Equal(2, List.Rows.Count);
            Assert.True(Types.ListRefresh(ref List, "[Name]=N'Tax'", ""), Errors());
            Assert.Equal("Tax", Assert.Single(List.Select())["Name"]);

            foreach (string Name in new[] { "Office", "Shop" })
            {
                Calendars Calendar = new Calendars();
                Assert.True(Calendar.AddNew(ActiveDatabase), Errors());
                Calendar.Name = Name;
                Assert.True(Calendar.Update(), Errors());
            }
            Calendars Calendars_ = new Calendars();
            DataTable Rows = new DataTable();
            Assert.True(Calendars_.ListFillData(ActiveDatabase, ref Rows), Errors());
            Assert.Equal(2, Rows.Rows.Count);
            Assert.True(Calendars_.ListRefresh(ref Rows, "[Name]=N'Shop'", ""), Errors());
            Assert.Equal("Shop", Assert.Single(Rows.Select())["Name"]);
        }

        // A debtor's address line given a city by its ID, a city saved without a country
        [Fact]
        public void DebitorCreditor_AddressInACityWithoutACountry_TakesTheCityWithNoCountry()
        {
            Scalar("INSERT INTO [OA_City] ([Name]) VALUES (N'Batumi')");
            DebitorCreditor Debtor = new DebitorCreditor();
            Assert.True(Debtor.AddNew(ActiveDatabase), Errors());
            DataRow Address = Debtor.DebitorCreditorAddressesView.NewRow();
            Debtor.DebitorCreditorAddressesView.Rows.Add(Address);
            Address["OA_CityID"] = 1;
            Assert.Equal("Batumi 0", Address["City"] + " " + Address["OA_CountryID"]);
        }

        // A related account of a different chart of accounts line typed over, in its editor's grid, with a number no account has:
        // the line no longer links the account it held
        [Fact]
        public void DifferentChartOfAccounts_RelatedAccountRetypedUnknown_DropsTheOldAccount()
        {
            int Goods = NewAccount("1610", "Goods");
            Scalar("INSERT INTO [OA_DifferentChartOfAccountsType] ([Name]) VALUES (N'IFRS')");
            DifferentChartOfAccounts Line = new DifferentChartOfAccounts();
            Assert.True(Line.AddNew(0, ActiveDatabase, "IFRS"), Errors());
            DataRow Related = Line.RelatedAccountsView.NewRow();
            Line.RelatedAccountsView.Rows.Add(Related);
            Related["Account"] = "1610";
            Assert.Equal(Goods, Convert.ToInt32(Related["OA_AccountsID"]));
            Related["Account"] = "9999";
            Assert.Equal(DBNull.Value, Related["OA_AccountsID"]);
        }

        // A service of 800 and a correction line of -100 bought from a person with income tax (20%) and accumulated
        // pension (2%), as the accept operation's screen posts them
        [Fact]
        public void AcceptOperation_ServicesFromAPersonWithIncomeTax_WithholdOnlyOnTheGrossedUpLine()
        {
            foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0),(N'3310',N'Income tax',0,0,1,0),(N'3320',N'Pension',0,0,1,0),(N'7100',N'Services',0,0,1,0),(N'7200',N'Pension expense',0,0,1,0)",
                "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType],[IncomeTax],[IncomeTaxRate],[AccumulatedPension]) VALUES (N'P1',N'Person',1,1,1,20,1)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_CostUnitID],[OA_AccountsID]) SELECT N'S1',N'Repair',2,1," + ActiveDatabase.OA_CostUnitID + ",[OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'7100'" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            AcceptOperation Purchase = new AcceptOperation();
            Assert.True(Purchase.AddNew(ActiveDatabase), Errors());
            Purchase.DocumentDate = new DateTime(2024, 5, 1);
            Purchase.SellerCode = "P1";
            Purchase.ParentAccountForSeller = "3110";
            Purchase.PayedVATAccount = "3340";
            Purchase.IncomeTaxAccount = "3310";
            Purchase.AccumulatedPensionAccount = "3320";
            Purchase.AccumulatedPensionExpenseAccount = "7200";
            foreach (double Price in new[] { 800.0, -100.0 })
            {
                DataRow Line = Purchase.ItemsView.NewRow();
                Purchase.ItemsView.Rows.Add(Line);
                Line["Code"] = "S1";
                Line["Price"] = Price;
            }
            Assert.True(Purchase.CreateTransactionEntries(), Errors());
            Assert.True(Purchase.Update(), Errors());
            DataTable Sums = new DataTable();
            new ORIS_Tools().FillDataTableFromDatabase("SELECT [A].[Account],SUM([E].[Equivalent]) AS [Equivalent] FROM [OA_Entries] AS [E] JOIN [OA_Accounts] AS [A] ON [A].[OA_AccountsID]=[E].[OA_AccountsID] WHERE [E].[OA_TransactionsID]=" + Purchase.ID + " GROUP BY [A].[Account] ORDER BY [A].[Account]", Sums, ActiveDatabase.DBCeConnection, 0, null);
            string Posted = string.Join(";", Sums.Rows.Cast<DataRow>().Select(Row => Row["Account"] + " " + Math.Round(Convert.ToDouble(Row["Equivalent"]), 2)));
            // by hand: 800 grossed up to 800 / 0.8 / 0.98 = 1020.41, pension 20.41 (and the employer's 20.41), tax
            // (1020.41 - 20.41) * 0.2 = 200; the -100 line is not grossed up and withholds nothing; the seller (on 3110 1, his account under 3110) is owed 700
            Assert.True(Posted == "3110 1 -700;3310 -200;3320 -40.82;7100 920.41;7200 20.41", Posted + "\n" + Errors());
        }

        // A purchase's seller set by a code that no partner has, as the accept operations' Web API sets it from a request
        [Fact]
        public void AcceptOperation_SellerCodeOfNoPartner_IsClearedAndReported()
        {
            Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer')");
            AcceptOperation Purchase = new AcceptOperation();
            Assert.True(Purchase.AddNew(ActiveDatabase), Errors());
            Purchase.SellerCode = "B1";
            Purchase.SellerCode = "B2";
            Assert.Equal("0 ", Purchase.SellerID + " " + Purchase.SellerCode);
            Assert.True(ActiveDatabase.ErrorsCount() == 1 && ActiveDatabase.ErrorNumber(0) == 51190, Errors());
        }

        // A partner's default image, reopened, its comment changed and saved again, as the documents' Attach screen does
        [Fact]
        public void BinaryDocument_DefaultImageSavedAgain_IsKept()
        {
            int Partner = Convert.ToInt32(Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('B1','Buyer'); SELECT last_insert_rowid()"));
            BinaryDocuments Document = new BinaryDocuments();
            Assert.True(Document.AddNew(ActiveDatabase), Errors());
            Document.OA_DebitorCreditorID = Partner;
            Document.IsDefaultImage = true;
            Document.Comment = "Logo";
            Document.Type = ".png";
            Document.Image = new byte[] { 1, 2, 3 };
            Assert.True(Document.Update(), Errors());
            BinaryDocuments Read = new BinaryDocuments();
            Assert.True(Read.Get(Document.ID, ActiveDatabase, false), Errors());
            Read.Comment = "New logo";
            Assert.True(Read.Update(), Errors());
            Assert.Equal("New logo", Scalar("SELECT [Comment] FROM [OA_BinaryDocuments] WHERE [IsDefaultImage]=1"));
        }

        // A calendar added with its name only, as the calendars' list imports a row that gives no working days
        [Fact]
        public void Calendar_SavedWithANameOnly_KeepsMondayToFriday()
        {
            Calendars Calendar = new Calendars();
            Assert.True(Calendar.AddNew(ActiveDatabase), Errors());
            Calendar.Name = "Office";
            Assert.True(Calendar.Update(), Errors());
            Calendars Read = new Calendars();
            Assert.True(Read.Get(Calendar.ID, ActiveDatabase, false), Errors());
            Assert.Equal(WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday, Read.WorkingDays);
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_CalendarsWeekWorkingDays] WHERE [OA_CalendarsID]=" + Calendar.ID)));
        }

        private int NewCostCentre(int ParentID, string Name)
        {
            CostCentre MyCostCentre = new CostCentre();
            Assert.True(MyCostCentre.AddNew(ParentID, ActiveDatabase), Errors());
            MyCostCentre.CostCentreName = Name;
            Assert.True(MyCostCentre.Update(), Errors());
            return MyCostCentre.ID;
        }

        // A cost centre moved from one parent to another, as the cost centres' editor saves a new parent
        [Fact]
        public void CostCentre_MovedToAnotherParent_LeavesTheOldParentALeaf()
        {
            int Shop = NewCostCentre(ActiveDatabase.OA_CostCentreID, "Shop");
            int Store = NewCostCentre(ActiveDatabase.OA_CostCentreID, "Store");
            int Counter = NewCostCentre(Shop, "Counter");
            CostCentre Moved = new CostCentre();
            Assert.True(Moved.Get(Counter, ActiveDatabase, false), Errors());
            Moved.CostCentreParentID = Store;
            Assert.True(Moved.Update(), Errors());
            Assert.Equal("Shop 1;Store 0", string.Join(";", new[] { Shop, Store }.Select(ID => Scalar("SELECT [Name] || ' ' || [Leaf] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + ID))));
        }

        // Cash 1210 debited 100 against sales 6110 (under income 6100) twice, once with the cash entry as the main entry and
        // once with the sales entry, and sales debited 50 against bank 1100, the first account, as the transaction screen
        // posts them
        [Fact]
        public void ChessReport_TwoEqualTurnoversAndAChildsFirstColumn_AreAllCounted()
        {
            NewAccount("1100", "Bank");
            NewAccount("1210", "Cash");
            Account Sales = new Account();
            Assert.True(Sales.AddNew(NewAccount("6100", "Income"), ActiveDatabase), Errors());
            Sales.AccountNumber = "6110";
            Sales.AccountName = "Sales";
            Assert.True(Sales.Update(), Errors());
            foreach (var Posting in new[] { Tuple.Create("1210", "6110", "1210", 100.0), Tuple.Create("1210", "6110", "6110", 100.0), Tuple.Create("6110", "1100", "6110", 50.0) })
            {
                Transaction MyTransaction = new Transaction();
                Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
                MyTransaction.TransactionDate = new DateTime(2024, 3, 1);
                foreach (var Line in new[] { Tuple.Create(Posting.Item1, "Debit amount"), Tuple.Create(Posting.Item2, "Credit amount") }.OrderBy(Line => Line.Item1 != Posting.Item3))
                {
                    DataRow Row = MyTransaction.EntriesListView.NewRow();
                    MyTransaction.EntriesListView.Rows.Add(Row);
                    Row["Account"] = Line.Item1;
                    Row[Line.Item2] = Posting.Item4;
                    Row["Main entry"] = Line.Item1 == Posting.Item3;
                }
                Assert.True(MyTransaction.Update(), Errors());
            }
            DPCCstruct Period = new DPCC().Structure;
            Period.Date = new DateTime(2024, 12, 31);
            Period.DiapazonStartDate = new DateTime(2024, 3, 1);
            Period.DiapazonEndDate = new DateTime(2024, 12, 31);
            Period.ShowDiapazon = true;
            Period.CurrenciesIDs = "0";
            DataTable Chess = new DataTable();
            Assert.True(new ChessReport().ListFillData(ActiveDatabase, ref Chess, Period), Errors());
            // by hand: Dr 1210 Cr 6110 100 + 100; Dr 6110 Cr 1100 50, also on its parent 6100's row
            Assert.Equal("200 50", Chess.Select("[Account]='1210'")[0]["6110"] + " " + Chess.Select("[Account]='6100'")[0]["1100"]);
        }

        // The start balances' chart for all currencies and no cost centre, as the start balances' screen asks for it
        [Fact]
        public void StartBalances_ChartForAllCurrencies_Reads()
        {
            DPCCstruct Period = new DPCC().Structure;
            Period.CurrenciesIDs = "0";
            DataTable Chart = new DataTable();
            Assert.True(new StartBalances().ListFillDataByChartOfAccounts(ActiveDatabase, ref Chart, Period), Errors());
        }

        // An account code that no account has, typed into a department's line of the salary accounts
        [Fact]
        public void SalaryAccounts_DepartmentLineWithAnUnknownAccount_KeepsNoAccount()
        {
            DataTable Departments = new DataTable();
            Assert.True(new SalaryAccounts().ListFillDataSalaryDepartmentAccounts(ActiveDatabase, ref Departments, 0), Errors());
            DataRow Line = Departments.NewRow();
            Departments.Rows.Add(Line);
            Line["Account"] = "9999";
            Assert.Equal(DBNull.Value, Line["OA_AccountsID"]);
        }

        // A sale price formula mixing minus, times and plus, as the formulas' calculator gets it
        [Fact]
        public void Calculate_MinusTimesPlus_TakesTheProductFirstAndGoesLeftToRight()
        {
            // by hand: 10 - 2 * 3 + 1 = 5
            Assert.Equal("5", Tools.Calculate("10-2*3+1"));
        }

        // A five-day split of a period from April 25th: its next step lands on the 30th of the 30-day April
        [Fact]
        public void SplitPeriods_FiveDaysFromApril25th_EndInTheMonthAndGoOnInMay()
        {
            DataTable Periods = new DataTable();
            Assert.True(new Tools().GetSplitPeriods("FiveDay", new DateTime(2024, 4, 25), new DateTime(2024, 5, 10), ref Periods, false));
            Assert.Equal("04-25 04-30;04-30 05-01;05-01 05-06;05-06 05-10", string.Join(";", Periods.Rows.Cast<DataRow>()
                .Select(Row => ((DateTime)Row["FromDate"]).ToString("MM-dd") + " " + ((DateTime)Row["ToDate"]).ToString("MM-dd"))));
        }

        // Chairs on a FIFO account with the dollar as the second register currency: 10 bought at 2 lari (2.36 with the 18%
        // VAT), 4 written off, then 2 of them put back on a transaction line in lari as a reverse entry (credit stock -2)
        [Fact]
        public void Transaction_ReverseEntryInLari_TakesAPositiveSecondRate()
        {
            DateTime Date = RatesOfFourCurrencies();
            Assert.True(new Currency().RecalculateSecondRate(Date, ActiveDatabase), Errors());
            NewAccount("1610", "Goods");
            NewAccount("3110", "Suppliers");
            NewAccount("3340", "VAT paid");
            NewAccount("7100", "Write-off expense");
            foreach (string Insert in new[] { "UPDATE [OA_Accounts] SET [WriteOffMethod]=1 WHERE [Account]=N'1610'", "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')",
                "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) SELECT N'I1',N'Chair',0,0,1,[OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'1610'" })
                Scalar(Insert);
            PostedPurchase(new DateTime(2024, 3, 2), 10, 2.36);
            WriteOffOperation WriteOff = new WriteOffOperation();
            Assert.True(WriteOff.AddNew(ActiveDatabase), Errors());
            WriteOff.DocumentDate = new DateTime(2024, 3, 3);
            WriteOff.ExpenseForWriteOffAccount = "7100";
            DataRow Line = WriteOff.GetDataTableItems().NewRow();
            WriteOff.GetDataTableItems().Rows.Add(Line);
            Line["OA_ItemsID"] = 1;
            Line["Quantity"] = 4;
            Assert.True(WriteOff.CreateTransactionEntries(), Errors());
            Assert.True(WriteOff.Update(), Errors());

            Transaction MyTransaction = new Transaction();
            Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
            MyTransaction.TransactionDate = new DateTime(2024, 3, 4);
            DataRow Row = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(Row);
            Row["OA_AccountsID"] = Convert.ToInt32(Scalar("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_ItemsID]=1"));
            Row["Credit stock"] = -2;
            // by hand: 2 chairs at 2 lari are -4 lari, and -4 / 2.7 = -1.4814815 dollars: a second rate of 1 / 2.7
            Assert.Equal(-4.0, Convert.ToDouble(Row["Credit amount"]), 4);
            Assert.Equal(0.3703704, Convert.ToDouble(Row["Rate2"]), 6);
        }

        // Chairs on a FIFO account: 10 bought at 2 lari and 10 at 3 (2.36 and 3.54 with the 18% VAT), 10 written off at
        // 2 and then 2 at 3; a transaction returns 2 of them on one line and 1 more on the next (debit stock, amount
        // calculation type 1)
        [Fact]
        public void Transaction_TwoReturnLines_TheSecondComesBackFromTheEarlierWriteOff()
        {
            NewAccount("1610", "Goods");
            NewAccount("3110", "Suppliers");
            NewAccount("3340", "VAT paid");
            NewAccount("7100", "Write-off expense");
            foreach (string Insert in new[] { "UPDATE [OA_Accounts] SET [WriteOffMethod]=1 WHERE [Account]=N'1610'", "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')",
                "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) SELECT N'I1',N'Chair',0,0,1,[OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'1610'" })
                Scalar(Insert);
            PostedPurchase(new DateTime(2024, 5, 1), 10, 2.36);
            PostedPurchase(new DateTime(2024, 5, 2), 10, 3.54);
            foreach (var Written in new[] { Tuple.Create(3, 10), Tuple.Create(4, 2) })
            {
                WriteOffOperation WriteOff = new WriteOffOperation();
                Assert.True(WriteOff.AddNew(ActiveDatabase), Errors());
                WriteOff.DocumentDate = new DateTime(2024, 5, Written.Item1);
                WriteOff.ExpenseForWriteOffAccount = "7100";
                DataRow Line = WriteOff.GetDataTableItems().NewRow();
                WriteOff.GetDataTableItems().Rows.Add(Line);
                Line["OA_ItemsID"] = 1;
                Line["Quantity"] = Written.Item2;
                Assert.True(WriteOff.CreateTransactionEntries(), Errors());
                Assert.True(WriteOff.Update(), Errors());
            }

            Transaction MyTransaction = new Transaction();
            Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
            MyTransaction.TransactionDate = new DateTime(2024, 5, 5);
            DataRow[] Rows = new[] { 2, 1 }.Select(Stock =>
            {
                DataRow Row = MyTransaction.EntriesListView.NewRow();
                MyTransaction.EntriesListView.Rows.Add(Row);
                Row["OA_AccountsID"] = Convert.ToInt32(Scalar("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_ItemsID]=1"));
                Row["Amount calculation type"] = 1;
                Row["Debit stock"] = Stock;
                return Row;
            }).ToArray();
            // by hand: the last write-off's 2 chairs come back at 3 each, the next one from the first write-off at 2
            Assert.Equal("6 2", Convert.ToDouble(Rows[0]["Debit amount"]) + " " + Convert.ToDouble(Rows[1]["Debit amount"]));
        }

        // A scanned weight code is the item's 7-character code followed by the weight.
        [Fact]
        public void Item_ScannedCodeStartingWithTheItemsCode_FindsTheItem()
        {
            foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'kg')",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[CodeContainsWeight]) VALUES (N'1000045',N'Cheese',0,1,1,1)" })
                Scalar(Insert);
            Item Read = new Item();
            Assert.True(Read.GetByCode("100004502450", ActiveDatabase), Errors());
            Assert.Equal("Cheese", Read.Name);
        }

        // The item's responsible person follows its latest change: deleting the latest one hands the item back.
        [Fact]
        public void ItemChangeOfResponsiblePerson_LatestChangeDeleted_GivesTheItemBackToThePreviousPerson()
        {
            foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')",
                "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'P1',N'First keeper',1,0),(N'P2',N'Second keeper',1,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_DebitorCreditorID],[Transmetted]) VALUES (N'I1',N'Desk',0,1,1,2,'2024-02-01')",
                "INSERT INTO [OA_ItemChangeOfResponsiblePerson] ([OA_ItemsID],[OA_DebitorCreditorIDPrevious],[OA_DebitorCreditorIDNext],[Transmetted]) VALUES (1,1,2,'2024-02-01'),(1,NULL,1,'2024-01-01')" })
                Scalar(Insert);
            Assert.True(new ItemChangeOfResponsiblePerson().Delete(1, ActiveDatabase, false), Errors());
            Assert.Equal("1", Scalar("SELECT [OA_DebitorCreditorID] FROM [OA_Items] WHERE [OA_ItemsID]=1").ToString());
        }

        // A person given the sale price type "Retail" by its name, as the import and the web API give it: saved and read
        // again, the person has that price type.
        [Fact]
        public void Person_GivenASalePriceTypeByName_IsSavedWithIt()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_SalePriceTypes] ([Description]) VALUES (N'Retail')", ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            Person MyPerson = new Person();
            Assert.True(MyPerson.AddNew(ActiveDatabase), Errors());
            MyPerson.Code = "P1";
            MyPerson.Name = "Anna";
            MyPerson.SalePriceType = "Retail";
            Assert.True(MyPerson.Update(), Errors());
            Person Read = new Person();
            Assert.True(Read.GetByID(MyPerson.ID, ActiveDatabase, false), Errors());
            Assert.Equal("Retail", Read.SalePriceType);
        }

        // The department Sales, with read of the items denied and no condition, opened and given one more table change, as
        // the permissions screen saves it: Retail, the department below Sales, inherits no insert condition from Sales.
        [Fact]
        public void Permissions_TableDenySavedAgain_GivesTheDepartmentBelowNoInheritedCondition()
        {
            foreach (string Insert in new[] { "INSERT INTO [OA_Departments] ([ParentID],[Name],[Level],[Leaf]) VALUES (0,N'Sales',0,0)",
                "INSERT INTO [OA_Departments] ([ParentID],[Name],[Level],[Leaf]) SELECT [OA_DepartmentsID],N'Retail',1,1 FROM [OA_Departments] WHERE [Name]=N'Sales'",
                "INSERT INTO [OA_TablePermissions] ([TableName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[OA_DepartmentsID]) SELECT N'OA_Items',1,1,1,1,[OA_DepartmentsID] FROM [OA_Departments] WHERE [Name]=N'Sales'" })
                new System.Data.SqlServerCe.SqlCeCommand(Insert, ActiveDatabase.DBCeConnection).ExecuteNonQuery();
            Func<string, int> Department = Name => Convert.ToInt32(new System.Data.SqlServerCe.SqlCeCommand("SELECT [OA_DepartmentsID] FROM [OA_Departments] WHERE [Name]=N'" + Name + "'", ActiveDatabase.DBCeConnection).ExecuteScalar());
            DataTable List = new DataTable(), Fields = new DataTable();
            Permissions Sales = new Permissions();
            Assert.True(Sales.ListFillData(ActiveDatabase, ref List, ref Fields), Errors());
            Sales.Get(Department("Sales"), 0, ActiveDatabase);
            Assert.True(Sales.SetTabelReadPermission(Sales.TableListDataTable.Rows.IndexOf(Sales.TableListDataTable.Select("[TABLE_NAME]='OA_Accounts'")[0])), Errors());
            Permissions Retail = new Permissions();
            Assert.True(Retail.ListFillData(ActiveDatabase, ref List, ref Fields), Errors());
            Retail.Get(Department("Retail"), 0, ActiveDatabase);
            Assert.Equal("", Retail.TableListDataTable.Select("[TABLE_NAME]='OA_Items'")[0]["Parent insert condition departmentsID"].ToString());
        }

        // The database opened again by the user Clerk of the department Clerks, whose permissions are the given table rows
        private void LoggedInAsAClerk(params string[] Permissions)
        {
            Scalar("INSERT INTO [OA_Departments] ([ParentID],[Name],[Level],[Leaf]) VALUES (0,N'Clerks',0,1)");
            Scalar("INSERT INTO [OA_Users] ([UserName],[OA_DepartmentsID]) SELECT N'Clerk',[OA_DepartmentsID] FROM [OA_Departments] WHERE [Name]=N'Clerks'");
            foreach (string Permission in Permissions)
                Scalar(Permission + " FROM [OA_Departments] WHERE [Name]=N'Clerks'");
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "Clerk", ""), Errors());
        }

        // A clerk who may change employees but not add them: a new employee is refused on saving and not written
        [Fact]
        public void Employee_NewOneSavedByAUserWithoutTheAddRight_IsRefused()
        {
            LoggedInAsAClerk("INSERT INTO [OA_TablePermissions] ([TableName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[OA_DepartmentsID]) SELECT N'OA_Employee',0,1,0,0,[OA_DepartmentsID]");
            Employee MyEmployee = new Employee();
            Assert.True(MyEmployee.AddNew(ActiveDatabase), Errors());
            MyEmployee.LegalName = "Anna";
            Assert.False(MyEmployee.Update());
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_Employee]")));
        }

        // Salaries of March 2024 being worked on, with AF a field repeated into the later months: an employee with 100 in
        // March and 70 in April, whose April results are already archived, saved again keeps his April 70
        [Fact]
        public void Employee_SavedWhileTheNextMonthIsArchived_KeepsTheArchivedMonthsValue()
        {
            Scalar("UPDATE [OA_SalaryParameters] SET [Year]=2024,[Month]=3");
            Scalar("INSERT INTO [OA_SalaryAccruedFields] ([Name],[RepeatableField]) VALUES (N'AF',1)");
            Employee MyEmployee = new Employee();
            Assert.True(MyEmployee.AddNew(ActiveDatabase), Errors());
            MyEmployee.LegalName = "Anna";
            Assert.True(MyEmployee.Update(), Errors());
            int ID = MyEmployee.ID;
            Scalar("UPDATE [OA_SalaryAccrueds] SET [AF]=CASE [Month] WHEN 3 THEN 100 WHEN 4 THEN 70 END WHERE [OA_EmployeeID]=" + ID);
            Scalar("INSERT INTO [OA_SalaryResults] ([OA_EmployeeID],[Year],[Month]) VALUES (" + ID + ",2024,4)");
            Employee Read = new Employee();
            Assert.True(Read.Get(ID, ActiveDatabase, false), Errors());
            Assert.True(Read.Update(), Errors());
            Assert.Equal(70.0, Convert.ToDouble(Scalar("SELECT [AF] FROM [OA_SalaryAccrueds] WHERE [Month]=4 AND [OA_EmployeeID]=" + ID)), 2);
        }

        // The same for a new bank transfer of 100 to a partner, by a clerk who may change bank transfers but not add them
        [Fact]
        public void BankTransfers_NewOneSavedByAUserWithoutTheAddRight_IsRefused()
        {
            Scalar("INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1210',N'Bank',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0)");
            Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'P1',N'Partner',0,0)");
            LoggedInAsAClerk("INSERT INTO [OA_ViewPermissions] ([ViewName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[OA_DepartmentsID]) SELECT N'ViewOA_BankTransfers',0,1,0,0,[OA_DepartmentsID]");
            BankTransfers Transfer = new BankTransfers();
            Assert.True(Transfer.AddNew(ActiveDatabase), Errors());
            Transfer.BankAccountsID = Convert.ToInt32(Scalar("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'1210'"));
            Transfer.ReceiverID = 1;
            Transfer.ReceiverParentAccountsID = Convert.ToInt32(Scalar("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'3110'"));
            Transfer.Amount = 100;
            Assert.True(Transfer.CreateTransactionEntries(), Errors());
            Assert.False(Transfer.Update());
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_Entries]")));
        }

        // A clerk who may add banks but not change them: a bank read and renamed is refused on saving and keeps its name
        [Fact]
        public void Banks_ChangedByAUserWithoutTheEditRight_IsRefused()
        {
            Scalar("INSERT INTO [OA_Banks] ([Name],[Code]) VALUES (N'First bank',N'B1')");
            LoggedInAsAClerk("INSERT INTO [OA_TablePermissions] ([TableName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[OA_DepartmentsID]) SELECT N'OA_Banks',0,0,1,0,[OA_DepartmentsID]");
            Banks Bank = new Banks();
            Assert.True(Bank.Get("B1", ActiveDatabase, false), Errors());
            Bank.Name = "Renamed";
            Assert.False(Bank.Update());
            Assert.Equal("First bank", Scalar("SELECT [Name] FROM [OA_Banks]"));
        }

        // A clerk whose insert condition on banks is a subquery, which the bank's row cannot answer: a new bank is refused on
        // saving and not written
        [Fact]
        public void Banks_NewOneSavedUnderAnInsertConditionTheRowCannotAnswer_IsRefused()
        {
            LoggedInAsAClerk("INSERT INTO [OA_TablePermissions] ([TableName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[XML_InsertCondition],[OA_DepartmentsID]) SELECT N'OA_Banks',0,0,0,0,N'<MainInfo SQL_WHERESring=\"[Code] IN (SELECT [Code] FROM [OA_Banks])\"/>',[OA_DepartmentsID]");
            Banks Bank = new Banks();
            Assert.True(Bank.AddNew(ActiveDatabase), Errors());
            Bank.Name = "New bank";
            Bank.Code = "B2";
            Assert.False(Bank.Update());
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_Banks]")));
        }

        // Two chairs bought into the head office: the items' balances list them, but not for a clerk whose cost centre
        // permission matches no cost centre (the items without a balance are left out)
        [Fact]
        public void ItemsBalances_AUserPermittedNoCostCentre_SeesNoStock()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            foreach (string Insert in new[] { "INSERT INTO [OA_Accounts] ([Account],[Name],[ParentID],[Level],[Leaf],[Category]) VALUES (N'1610',N'Goods',0,0,1,0),(N'3110',N'Suppliers',0,0,1,0),(N'3340',N'VAT paid',0,0,1,0)",
                "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID]) VALUES (N'I1',N'Chair',0,1,1,1)" })
                Scalar(Insert);
            PostedPurchase(new DateTime(2024, 5, 1), 2, 59);
            DPCCstruct Period = new DPCC().Structure;
            Period.Date = new DateTime(2024, 12, 31);
            DataTable Result = new DataTable();
            Assert.True(new ItemsBalances().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            Assert.Equal(2.0, Convert.ToDouble(Assert.Single(Result.Select("[Code]='I1'"))["Stock"]), 2);

            LoggedInAsAClerk("INSERT INTO [OA_ViewPermissions] ([ViewName],[XML_WHERE],[OA_DepartmentsID]) SELECT N'ViewOA_CostCentre',N'<MainInfo SQL_WHERESring=\"[OA_CostCentreID]=0\"/>',[OA_DepartmentsID]");
            Assert.True(new ItemsBalances().ListFillData(ActiveDatabase, ref Result, Period), Errors());
            Assert.Empty(Result.Select("[Code]='I1'"));
        }

        // A macro whose stored code is a list of texts, not the DataSet the macro editor saves: reading it refuses the
        // list's type
        [Fact]
        public void Macro_StoredCodeOfAnotherType_IsRefused()
        {
            Macros MyMacros = new Macros();
            Assert.True(MyMacros.AddNew(0, ActiveDatabase), Errors());
            MyMacros.Name = "Other";
            Assert.True(MyMacros.Update(), Errors());
            MemoryStream Code = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(Code, new System.Collections.Generic.List<string> { "a" });
            var Update = new System.Data.SqlServerCe.SqlCeCommand("UPDATE [OA_Macros] SET [MacroCode]=@Code WHERE [Name]=N'Other'", ActiveDatabase.DBCeConnection);
            Update.Parameters.AddWithValue("@Code", Code.ToArray());
            Update.ExecuteNonQuery();
            new Macro().Get("Other", ActiveDatabase);
            Assert.Contains("Type not allowed in macro code [System.Collections.Generic.List", Errors());
        }

        // A macro locked with a password, as the macro editor saves it, read by a program other than the database's owner
        private void LockedMacro(string Password)
        {
            Macros MyMacros = new Macros();
            Assert.True(MyMacros.AddNew(0, ActiveDatabase), Errors());
            MyMacros.Name = "Locked";
            Assert.True(MyMacros.Update(), Errors());
            Macro Editor = new Macro();
            Assert.True(Editor.Get("Locked", ActiveDatabase), Errors());
            Editor.MacroCode.Rows.Add();
            Editor.MacroCode.Rows[0]["Command line"] = "Say hello";
            Assert.True(Editor.Update(Password), Errors());
        }

        [Fact]
        public void Macro_LockedWithAPassword_LoadsWithIt()
        {
            LockedMacro("secret");
            Macro Reader = new Macro();
            Reader.Visualisation = "Reader";
            Assert.True(Reader.Get("Locked", ActiveDatabase, "secret"), Errors());
            Assert.Equal("Say hello", Assert.Single(Reader.MacroCode.Select())["Command line"]);
        }

        [Fact]
        public void Macro_LockedWithAPassword_RefusesAWrongOne()
        {
            LockedMacro("secret");
            Macro Reader = new Macro();
            Reader.Visualisation = "Reader";
            Assert.False(Reader.Get("Locked", ActiveDatabase, "wrong"));
        }

        // A sale linked, as the links screen saves them, to a payment and by mistake to itself: the self link is left out and
        // the payment's link saved; taken off the list again, the payment's link is deleted
        [Fact]
        public void TransactionLinks_ASelfLinkAmongTheLinked_IsLeftOutAndTheOthersSaved()
        {
            int Cash = NewAccount("1210", "Cash");
            int Sale = Posted("51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", new DateTime(2024, 3, 1), Cash, 100);
            int Payment = Posted("E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD", new DateTime(2024, 3, 5), Cash, 40);
            TransactionLinks Links = new TransactionLinks();
            Assert.True(Links.GetByID(Sale, ActiveDatabase), Errors());
            foreach (int Linked in new[] { Sale, Payment })
            {
                DataRow Row = Links.RelatedTransactions.NewRow();
                Row["OA_TransactionsID"] = Linked;
                Row["Paid amount"] = 40.0;
                Links.RelatedTransactions.Rows.Add(Row);
            }
            Assert.True(Links.Update(), Errors());
            Assert.Equal(Payment.ToString(), Scalar("SELECT GROUP_CONCAT([OA_TransactionsIDLink]) FROM [OA_TransactionLinks] WHERE [OA_TransactionsID]=" + Sale).ToString());

            Links = new TransactionLinks();
            Assert.True(Links.GetByID(Sale, ActiveDatabase), Errors());
            Links.RelatedTransactions.Rows.Clear();
            Assert.True(Links.Update(), Errors());
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_TransactionLinks] WHERE [OA_TransactionsID]=" + Sale)));
        }

        // A budget with a start date and no end date is open at its end: an entry on it dated after the start passes the
        // transaction's checks (the budget's own resources are checked apart, on saving)
        [Fact]
        public void Transaction_AnEntryOnABudgetWithoutAnEndDate_PassesTheChecks()
        {
            NewAccount("1610", "Goods");
            NewAccount("3110", "Suppliers");
            int Budget = Convert.ToInt32(Scalar("INSERT INTO [OA_Budget] ([Name],[PeriodStartDate]) VALUES ('Open budget','2024-01-01'); SELECT last_insert_rowid()"));
            int CostUnit = Convert.ToInt32(Scalar("SELECT MIN([OA_CostUnitID]) FROM [OA_CostUnit]"));
            Transaction MyTransaction = new Transaction();
            Assert.True(MyTransaction.AddNew(ActiveDatabase, false), Errors());
            MyTransaction.TransactionDate = new DateTime(2024, 3, 1);
            DataRow Debit = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(Debit);
            Debit["Account"] = "1610";
            Debit["Debit amount"] = 150.0;
            Debit["OA_BudgetID"] = Budget;
            Debit["Budget transaction date"] = new DateTime(2024, 3, 1);
            Debit["OA_CostUnitIDApprovedBudget"] = CostUnit;
            Debit["OA_CostUnitID"] = CostUnit;
            DataRow Credit = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(Credit);
            Credit["Account"] = "3110";
            Credit["Credit amount"] = 150.0;
            Assert.True(MyTransaction.CheckProperties(ActionTypeENUM.ActionType_Insert), Errors());
        }

        // The budget of 2024, with a budget transaction in June, read and then used to add the budget of 2025, as a screen
        // reuses its object: the new budget is saved, its period is not checked against the 2024 budget's transactions
        [Fact]
        public void Budget_AddedAfterReadingAnotherOne_IsSavedWithItsOwnPeriod()
        {
            typeof(HASP_Tools).GetProperty("LicenseBudgetAccounting").SetValue(null, 1); // a key with the budget accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            int Source = Convert.ToInt32(Scalar("INSERT INTO [OA_SourceOfFinancing] ([Name]) VALUES (N'State'); SELECT last_insert_rowid()"));
            int Old = Convert.ToInt32(Scalar("INSERT INTO [OA_Budget] ([Name],[OA_SourceOfFinancingID],[OA_CurrenciesID],[PeriodStartDate],[PeriodEndDate]) VALUES (N'Budget 2024'," + Source + "," + ActiveDatabase.RegisterCurrenciesID + ",'2024-01-01','2025-01-01'); SELECT last_insert_rowid()"));
            Scalar("UPDATE [OA_Transactions] SET [OA_BudgetID]=" + Old + " WHERE [OA_TransactionsID]=" + Posted("58840F4F-1719-423E-927E-2B4983ADE94C", new DateTime(2024, 6, 1), 0, 0));
            Budget MyBudget = new Budget();
            Assert.True(MyBudget.Get(Old, ActiveDatabase, false), Errors());
            Assert.True(MyBudget.AddNew(ActiveDatabase), Errors());
            MyBudget.Name = "Budget 2025";
            MyBudget.OA_SourceOfFinancingID = Source;
            MyBudget.PeriodStartDate = new DateTime(2025, 1, 1);
            MyBudget.PeriodEndDate = new DateTime(2026, 1, 1);
            Assert.True(MyBudget.Update(), Errors());
            Assert.NotEqual(Old, MyBudget.ID);
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_Budget]")));
        }

        // Two new countries of the same name added through one object, as the import adds its rows: the second is refused
        [Fact]
        public void Country_TwoOfTheSameNameAddedThroughOneObject_RefusesTheSecond()
        {
            Country MyCountry = new Country();
            foreach (bool Saved in new[] { true, false })
            {
                Assert.True(MyCountry.AddNew(ActiveDatabase), Errors());
                MyCountry.Name = "Georgia";
                MyCountry.CountryCode = "GE";
                Assert.Equal(Saved, MyCountry.Update());
            }
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM [OA_Country] WHERE [Name]=N'Georgia'")));
        }

        // A cost centre read and then given a new cost centre below it through the same object: the new one is saved under it
        [Fact]
        public void CostCentre_AddedBelowTheOneJustRead_IsSaved()
        {
            int Parent = NewCostCentre(0, "Warehouses");
            CostCentre MyCostCentre = new CostCentre();
            Assert.True(MyCostCentre.Get(Parent, ActiveDatabase, false), Errors());
            Assert.True(MyCostCentre.AddNew(Parent, ActiveDatabase), Errors());
            MyCostCentre.CostCentreName = "Branch";
            Assert.True(MyCostCentre.Update(), Errors());
            Assert.Equal(Parent.ToString(), Scalar("SELECT [ParentID] FROM [OA_CostCentre] WHERE [Name]=N'Branch'").ToString());
        }

        // A document linked to a partner, read and then used to add another document: the new document is saved without
        // the first one's partner, and the first keeps it
        [Fact]
        public void Documents_AddedAfterReadingAnotherOne_LeavesItsLinkedPartnerAlone()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            Scalar("INSERT INTO [OA_DebitorCreditor] ([Code],[Name]) VALUES ('P1','Partner')");
            int First = Convert.ToInt32(Scalar("INSERT INTO [OA_Documents] ([Date],[Number]) VALUES ('2024-03-01',N'1'); SELECT last_insert_rowid()"));
            Scalar("INSERT INTO [OA_DocumentLinkedPersons] ([OA_DocumentsID],[OA_DebitorCreditorID],[SequenceNumber]) VALUES (" + First + ",1,1)");
            Documents MyDocuments = new Documents();
            Assert.True(MyDocuments.Get(First, ActiveDatabase, false), Errors());
            Assert.True(MyDocuments.AddNew(ActiveDatabase), Errors());
            MyDocuments.Number = "2";
            Assert.True(MyDocuments.Update(), Errors());
            Assert.Equal(First.ToString(), Scalar("SELECT GROUP_CONCAT([OA_DocumentsID]) FROM [OA_DocumentLinkedPersons]").ToString());
        }

        // A lathe (a fixed asset with 100 still to depreciate) bought and then missing at an inventory, which writes it off;
        // its line removed from the saved inventory, the lathe is in use again.
        [Fact]
        public void InventoryOperation_AMissingFixedAssetsLineRemoved_ReopensTheAsset()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            foreach (string Number in new[] { "2110", "3110", "3340", "4100", "7100", "7200" })
                NewAccount(Number, "Account " + Number);
            foreach (string Insert in new[] { "INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", "INSERT INTO [OA_DebitorCreditor] ([Code],[Name],[IsPerson],[VATType]) VALUES (N'S1',N'Supplier',0,0)",
                "INSERT INTO [OA_Items] ([Code],[Name],[ItemType],[VATType],[OA_StockUnitsID],[OA_AccountsID],[DepreciationCost]) SELECT N'F1',N'Lathe',1,2,1,[OA_AccountsID],100 FROM [OA_Accounts] WHERE [Account]=N'2110'" })
                Scalar(Insert);
            PostedPurchase(new DateTime(2024, 5, 1), 1, 100);
            InventoryOperation Inventory = new InventoryOperation();
            Assert.True(Inventory.AddNew(ActiveDatabase), Errors());
            Inventory.DocumentDate = new DateTime(2024, 6, 1);
            Inventory.ParentForResponsiblePerson = "3110";
            Inventory.IncomesAccountForSupply = Inventory.IncomesAccountForZeroVAT = Inventory.IncomesAccountForUntaxed = "4100";
            Inventory.ExpenseForWriteOffAccount = "7100";
            Inventory.ExpenseAccountForFixedAssetWriteOff = "7200";
            DataRow Line = Inventory.ItemsView.NewRow();
            Inventory.ItemsView.Rows.Add(Line);
            Line["OA_ItemsID"] = 1;
            Line["Actual stock balance"] = 0;
            Assert.True(Inventory.CreateTransactionEntries(), Errors());
            Assert.True(Inventory.Update(), Errors());
            Assert.NotEqual(DBNull.Value, Scalar("SELECT [CloseDate] FROM [OA_Items] WHERE [Code]=N'F1'"));

            InventoryOperation Read = new InventoryOperation();
            Assert.True(Read.Get(Inventory.ID, ActiveDatabase, false), Errors());
            Read.ItemsView.Rows[0].Delete();
            Read.ItemsView.AcceptChanges();
            Assert.True(Read.CreateTransactionEntries(), Errors());
            Assert.True(Read.Update(), Errors());
            Assert.Equal(DBNull.Value, Scalar("SELECT [CloseDate] FROM [OA_Items] WHERE [Code]=N'F1'"));
        }

        // A log line written while the program runs in the Thai culture, whose calendar counts 543 years more
        [Fact]
        public void MakeLog_InTheThaiCulture_SavesTheGregorianYear()
        {
            System.Globalization.CultureInfo Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                ActiveDatabase.MakeLog("Test", 1);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
            }
            Assert.Equal(DateTime.Now.Year, Convert.ToDateTime(Scalar("SELECT [Date] FROM [OA_Log] WHERE [Action]='Test'")).Year);
        }

        // A new sale price type saved while a formula has no sale price field (as the upgrade that added the field leaves the
        // formulas before it): the formula keeps its empty field
        [Fact]
        public void SalePriceTypes_ANewType_LeavesAFormulaWithoutAFieldAlone()
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            Scalar("INSERT INTO [OA_SalePriceFormulas] ([SalePriceField],[Formula],[SequenceNumber],[EnableFormula]) VALUES (N'',N'1',1,1)");
            SalePriceTypes Type = new SalePriceTypes();
            Assert.True(Type.AddNew(ActiveDatabase), Errors());
            Type.Description = "Wholesale";
            Assert.True(Type.Update(), Errors());
            Assert.Equal("", Scalar("SELECT [SalePriceField] FROM [OA_SalePriceFormulas]").ToString());
        }

        // The type Wholesale, named in a formula, renamed to Retail, the name of another type, or to Bulk while the formulas
        // cannot be changed (a trigger stands for the failure): the save is refused, and the type and its formula keep Wholesale
        [Theory]
        [InlineData("Retail", null)]
        [InlineData("Bulk", "CREATE TRIGGER [Refused] BEFORE UPDATE ON [OA_SalePriceFormulas] BEGIN SELECT RAISE(ABORT, 'refused'); END")]
        public void SalePriceTypes_RenamedWhereItCannotBe_IsRefusedAndKeepsItsName(string Name, string Refusal)
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            Scalar("INSERT INTO [OA_SalePriceTypes] ([Description]) VALUES (N'Retail')");
            int Wholesale = Convert.ToInt32(Scalar("INSERT INTO [OA_SalePriceTypes] ([Description]) VALUES (N'Wholesale'); SELECT last_insert_rowid()"));
            Scalar("INSERT INTO [OA_SalePriceFormulas] ([SalePriceField],[Formula],[SequenceNumber],[EnableFormula]) VALUES (N'Wholesale',N'1',1,1)");
            if (Refusal != null) Scalar(Refusal);
            SalePriceTypes Type = new SalePriceTypes();
            Assert.True(Type.Get(Wholesale, ActiveDatabase, false), Errors());
            Type.Description = Name;
            Assert.False(Type.Update());
            Assert.Equal("Wholesale", Scalar("SELECT [Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + Wholesale));
            Assert.Equal("Wholesale", Scalar("SELECT [SalePriceField] FROM [OA_SalePriceFormulas]"));
        }

        // A manufacturing plan of one unit, with a material line of quantity 5, read as the Web API reads it to change it
        private ManufacturingPlanning PlanWithALine()
        {
            typeof(HASP_Tools).GetProperty("LicenseManufacturing").SetValue(null, 1); // a key with the manufacturing licence, read as the database opens
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            int Plan = Convert.ToInt32(Scalar("INSERT INTO [OA_ManufacturingPlanning] ([Quantity]) VALUES (1); SELECT last_insert_rowid()"));
            Scalar("INSERT INTO [OA_ManufacturingPlanningBOM] ([OA_ManufacturingPlanningID],[SequenceNumber],[Quantity]) VALUES (" + Plan + ",1,5)");
            ManufacturingPlanning MyPlan = new ManufacturingPlanning();
            Assert.True(MyPlan.Get(Plan, ActiveDatabase, false), Errors());
            return MyPlan;
        }

        // New material lines of the given quantities added to the plan, and the plan saved: the first save fails (a trigger
        // stands for the failure), the second is the caller's retry
        private void SavedAgainAfterAFailedSave(ManufacturingPlanning MyPlan, params double[] Quantities)
        {
            DataTable Lines = MyPlan.GetDataTableManufacturingPlanningBOM();
            foreach (double Quantity in Quantities)
            {
                DataRow Line = Lines.NewRow();
                Line["Quantity"] = Quantity;
                Lines.Rows.Add(Line);
            }
            Scalar("CREATE TRIGGER [Refused] BEFORE INSERT ON [OA_ManufacturingPlanningBOM] BEGIN SELECT RAISE(ABORT, 'refused'); END");
            Assert.False(MyPlan.Update());
            Scalar("DROP TRIGGER [Refused]");
            ActiveDatabase.ErrorClear();
            Assert.True(MyPlan.Update(), Errors());
        }

        private string PlannedQuantities() => Scalar("SELECT GROUP_CONCAT([Quantity]) FROM (SELECT CAST([Quantity] AS INTEGER) AS [Quantity] FROM [OA_ManufacturingPlanningBOM] ORDER BY 1)").ToString();

        // Two new lines: saved again, the plan holds each once
        [Fact]
        public void ManufacturingPlanning_NewLinesSavedAgainAfterAFailedSave_AreSavedOnce()
        {
            SavedAgainAfterAFailedSave(PlanWithALine(), 2, 3);
            Assert.Equal("2,3,5", PlannedQuantities());
        }

        // The saved line replaced by a new one, as the Web API's change clears the lines first: saved again, the plan holds the
        // new line only
        [Fact]
        public void ManufacturingPlanning_AReplacedLineSavedAgainAfterAFailedSave_IsDeleted()
        {
            ManufacturingPlanning MyPlan = PlanWithALine();
            MyPlan.GetDataTableManufacturingPlanningBOM().Clear();
            SavedAgainAfterAFailedSave(MyPlan, 2);
            Assert.Equal("2", PlannedQuantities());
        }

        // A material line bought for 236 with 18% VAT in it (200 net), its net equivalent typed as 500: the rate is 500 / 200
        // and the gross equivalent 236 at that rate
        [Fact]
        public void ManufacturingPlanning_NetEquivalentTypedOnALineWithVAT_TakesTheRateOfTheNetAmount()
        {
            DataRow Line = PlanWithALine().GetDataTableManufacturingPlanningBOM().Rows[0];
            Line["VATRate"] = 18;
            Line["Purchase amount"] = 236;
            Assert.Equal(200.0, Convert.ToDouble(Line["Purchase amount without VAT"]), 6);
            Line["Purchase equivalent without VAT"] = 500;
            Assert.Equal(2.5, Convert.ToDouble(Line["Purchase rate"]), 6);
            Assert.Equal(590.0, Convert.ToDouble(Line["Purchase equivalent"]), 6);
        }

        // The plan made for 10 products, its material line 30 (3 for one product) bought for 236 with 18% VAT in it, its net
        // amount typed as 300: the VAT is 18% of 300, the gross amount 354 and the price 354 / 30
        [Fact]
        public void ManufacturingPlanning_NetAmountTypedOnALineWithVAT_TakesItsOwnVATAndThePriceOfTheLinesQuantity()
        {
            ManufacturingPlanning MyPlan = PlanWithALine();
            MyPlan.Quantity = 10;
            DataRow Line = MyPlan.GetDataTableManufacturingPlanningBOM().Rows[0];
            Line["Quantity"] = 30;
            Line["VATRate"] = 18;
            Line["Purchase amount"] = 236;
            Line["Purchase amount without VAT"] = 300;
            Assert.Equal(54.0, Convert.ToDouble(Line["VAT"]), 6);
            Assert.Equal(354.0, Convert.ToDouble(Line["Purchase amount"]), 6);
            Assert.Equal(11.8, Convert.ToDouble(Line["Purchase price"]), 6);
        }

        // A view permission given to the administrator himself, and his entries listed for April to December: the entry of
        // March 1st is left out
        [Fact]
        public void Entries_OfAnotherPeriodListedByAnAdministratorWithAViewPermission_AreLeftOut()
        {
            DPCCstruct Period = PostCashAgainstTwoAccounts();
            Scalar("INSERT INTO [OA_ViewPermissions] ([ViewName],[DenyRead],[DenyInsert],[DenyUpdate],[DenyDelete],[OA_UsersID]) VALUES (N'ViewOA_Banks',0,0,0,0,1)");
            ActiveDatabase.CloseDatabase();
            Assert.True(ActiveDatabase.DatabaseConnection(DatabaseFile, "SA", ""), Errors());
            Period.DiapazonStartDate = new DateTime(2024, 4, 1);
            DataTable Entries = new DataTable();
            Assert.True(new Entries().ListFillData(ActiveDatabase, ref Entries, Period), Errors());
            Assert.Empty(Entries.Select());
        }
    }
}
