#if NET
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using GalmeBex;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Web API as ASP.NET runs it (in memory), over a copy of the new-database template,
    /// logged in to by its plain path.
    /// HASP_Tools state is process wide: the tests of this class run one after another.
    /// </summary>
    public class WebApiTests : IClassFixture<WebApplicationFactory<Program>>, IDisposable
    {
        private readonly HttpClient Client;
        private readonly string DatabaseFile = Path.Combine(Path.GetTempPath(), "WebApiTests_" + Guid.NewGuid().ToString("N") + ".sdf");

        public WebApiTests(WebApplicationFactory<Program> Factory)
        {
            File.Copy(Path.Combine(Server.Root, "install", "InitDatabaseEntrepreneurialEn.sdf"), DatabaseFile);
            Client = Factory.CreateClient();
            HASP_Tools.HASP_LogOut();
        }

        public void Dispose()
        {
            HASP_Tools.HASP_LogOut();
            File.Delete(DatabaseFile);
        }

        // The state a successful key login with the programming licence leaves.
        private static void SetKeyLoggedIn()
        {
            KeyState.LoggedIn();
            typeof(HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
        }

        private HttpResponseMessage LogIn()
        {
            return Client.PostAsJsonAsync("api/LogIn", new { User = "sa", Password = "", DatabaseIsLocal = true, LocalDatabasePath = DatabaseFile }).Result;
        }

        private string Token()
        {
            SetKeyLoggedIn();
            HttpResponseMessage Response = LogIn();
            string Body = Response.Content.ReadAsStringAsync().Result;
            Assert.True(Response.StatusCode == HttpStatusCode.OK, Body);
            Assert.True(!Body.Contains("Error"), Body); return JsonDocument.Parse(Body).RootElement.GetProperty("token").GetString();
        }

        private JsonElement Send(HttpMethod Method, string Url, object Value, HttpStatusCode Expected = HttpStatusCode.OK)
        {
            HttpResponseMessage Response = Client.SendAsync(new HttpRequestMessage(Method, Url) { Content = JsonContent.Create(Value) }).Result;
            string Body = Response.Content.ReadAsStringAsync().Result;
            Assert.True(Response.StatusCode == Expected, Body);
            return JsonDocument.Parse(Body).RootElement;
        }

        // Stock units have no controller: the one the items are kept in, as the stock units screen writes it.
        private void AddStockUnit()
        {
            using (var Connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + DatabaseFile))
            { Connection.Open(); new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_StockUnits] ([Unit]) VALUES (N'pcs')", Connection).ExecuteNonQuery(); }
        }

        private object Scalar(string SQL)
        {
            using (var Connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + DatabaseFile))
            {
                Connection.Open();
                return new System.Data.SqlServerCe.SqlCeCommand(SQL, Connection).ExecuteScalar();
            }
        }

        // Five nails accepted from a supplier on 2024-05-01 through the controllers; returns the item and the supplier.
        private (int Item, int Supplier) AcceptFiveNails(string Token)
        {
            typeof(HASP_Tools).GetProperty("LicenseManagerialAccounting").SetValue(null, 1); // a key with the managerial accounting licence
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "1610", AccountName = "Goods" });
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "3110", AccountName = "Suppliers", AccountTypeInt = 1 });
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "3330", AccountName = "VAT" });
            AddStockUnit();
            int Item = Send(HttpMethod.Post, "api/Item", new { Token, Code = "I1", Name = "Nail", Unit = "pcs", RegisterParentAccount = "1610" }).GetProperty("id").GetInt32();
            int Supplier = Send(HttpMethod.Post, "api/Organization", new { Token, Code = "S1", Name = "Supplier" }).GetProperty("id").GetInt32();
            Send(HttpMethod.Post, "api/AcceptOperation", new { Token, DocumentDate = new DateTime(2024, 5, 1), SellerID = Supplier, ParentAccountForSeller = "3110", PayedVATAccount = "3330",
                AcceptOperationItems = new[] { new { OA_ItemsID = Item, Quantity = 5.0, Price = 2.0, Amount = 10.0 } } });
            return (Item, Supplier);
        }

        [Fact]
        public void LogInWithoutTheKeyAnswersTheLicenceError()
        {
            HttpResponseMessage Response = LogIn();
            Assert.Equal(HttpStatusCode.BadRequest, Response.StatusCode);
            JsonElement Errors = JsonDocument.Parse(Response.Content.ReadAsStringAsync().Result).RootElement;
            Assert.Contains(Errors.EnumerateArray(), e => e.GetProperty("errorNumber").GetInt32() is 51232 or 51108);
        }

        [Fact]
        public void CurrencyAddUpdateDelete()
        {
            string Token = this.Token();
            int ID = Send(HttpMethod.Post, "api/Currency", new { Token, Currency_ = "USD", Name = "US dollar" }).GetProperty("id").GetInt32();
            Send(HttpMethod.Put, "api/Currency", new { Token, OA_CurrenciesID = ID, Name = "Dollar" });
            JsonElement Result = Send(HttpMethod.Post, "api/CurrenciesList", new { Token, Filter = "[OA_CurrenciesID]=" + ID }).GetProperty("Result");
            Assert.Equal("Dollar", Result[0].GetProperty("Name").GetString());
            Send(HttpMethod.Delete, "api/Currency", new { Token, OA_CurrenciesID = ID });
            Result = Send(HttpMethod.Post, "api/CurrenciesList", new { Token, Filter = "[OA_CurrenciesID]=" + ID }).GetProperty("Result");
            Assert.Equal(0, Result.GetArrayLength());
        }

        [Fact]
        public void CurrenciesListFiltersAndPages()
        {
            string Token = this.Token();
            foreach (string Currency in new[] { "USD", "EUR", "RUB" })
                Send(HttpMethod.Post, "api/Currency", new { Token, Currency_ = Currency, Name = Currency });
            JsonElement List = Send(HttpMethod.Post, "api/CurrenciesList", new { Token, Filter = "[Currency]<>N'GEL'", Sort = "[Currency]", TopRecordsCount = 2, PageNumber = 2 });
            JsonElement Info = List.GetProperty("Info")[0];
            Assert.Equal(3, Info.GetProperty("RowCount").GetInt32());
            Assert.Equal(2, Info.GetProperty("PageCount").GetInt32());
            Assert.Equal("USD", List.GetProperty("Result").EnumerateArray().Single().GetProperty("Currency").GetString());
        }

        [Fact]
        public void BadTokenAnswers400WithTheErrors()
        {
            SetKeyLoggedIn();
            JsonElement Errors = Send(HttpMethod.Post, "api/CurrenciesList", new { Token = "bad" }, HttpStatusCode.BadRequest);
            Assert.StartsWith("Token analyse error", Errors[0].GetProperty("description").GetString());
        }

        // An add-on library (DORVOTRO_*.dll) beside the Web API gets its own dictionary after the main program's.
        [Fact]
        public void AnAddOnLibraryBesideTheWebApiGetsADictionary()
        {
            string AddOn = Path.Combine(AppContext.BaseDirectory, "DORVOTRO_AddOn.dll");
            var Builder = new System.Reflection.Emit.PersistedAssemblyBuilder(new System.Reflection.AssemblyName("DORVOTRO_AddOn"), typeof(object).Assembly);
            Builder.DefineDynamicModule("DORVOTRO_AddOn").DefineType("AddOn").CreateType();
            Builder.Save(AddOn);
            try
            {
                GlobalData.GlobalRM = null;
                new OAWebAPI.Interfaces().Init();
                Assert.Equal(new[] { "JaldaDor.Dictionary", "DORVOTRO_AddOn.Dictionary" }, GlobalData.GlobalRM.Select(RM => RM.BaseName));
            }
            finally { File.Delete(AddOn); GlobalData.GlobalRM = null; }
        }

        [Fact]
        public void CashflowsListAnswersTheReportRows()
        {
            using (var Connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + DatabaseFile))
            {
                Connection.Open();
                foreach (string SQL in new[] {
                    "INSERT INTO [OA_Accounts] ([OA_AccountsID],[Account],[Name],[ParentID],[Level],[Leaf]) VALUES (900,'1210','Cash',0,0,1)",
                    "INSERT INTO [OA_CashFlowAccounts] ([NotMoneyAccount],[OA_AccountsID]) VALUES (0,900)",
                    "INSERT INTO [OA_CashflowCategories] ([OA_CashflowCategoriesID],[Comment],[ParentID],[Level],[Leaf]) VALUES (900,'Sales receipts',0,0,1)",
                    "INSERT INTO [OA_Transactions] ([OA_TransactionsID],[TransactionDate],[Delay],[IsStartBalance]) VALUES (900,@Date,0,0)",
                    "INSERT INTO [OA_Entries] ([OA_TransactionsID],[OA_AccountsID],[Amount],[Equivalent],[OA_CashflowCategoriesID]) VALUES (900,900,-40,-40,900)" })
                {
                    var Insert = new System.Data.SqlServerCe.SqlCeCommand(SQL, Connection);
                    Insert.Parameters.AddWithValue("@Date", DateTime.Today);
                    Insert.ExecuteNonQuery();
                }
            }
            string Token = this.Token();
            JsonElement Result = Send(HttpMethod.Post, "api/CashflowsList", new { Token, DiapazonStartDate = DateTime.Today, DiapazonEndDate = DateTime.Today.AddDays(1), ReportType = 1 }).GetProperty("Result");
            Assert.Contains(Result.EnumerateArray(), r => r.GetProperty("Comment").GetString() == "Sales receipts" && r.GetProperty("Total").GetDouble() == -40);
        }

        [Fact]
        public void AcceptOperationShowsInItemsBalances()
        {
            string Token = this.Token();
            AcceptFiveNails(Token);
            JsonElement Row = Send(HttpMethod.Post, "api/ItemsBalancesList", new { Token, Date = new DateTime(2024, 12, 31) }).GetProperty("Result")[0];
            Assert.Equal(5.0, Row.GetProperty("Stock").GetDouble());
        }

        [Fact]
        public void ManufacturingDesignSavesItsMaterialLine()
        {
            string Token = this.Token();
            typeof(HASP_Tools).GetProperty("LicenseManufacturing").SetValue(null, 1); // a key with the manufacturing licence
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "1610", AccountName = "Goods" });
            AddStockUnit();
            int Product = Send(HttpMethod.Post, "api/Item", new { Token, Code = "P1", Name = "Box", Unit = "pcs", RegisterParentAccount = "1610" }).GetProperty("id").GetInt32();
            int Material = Send(HttpMethod.Post, "api/Item", new { Token, Code = "M1", Name = "Nail", Unit = "pcs", RegisterParentAccount = "1610" }).GetProperty("id").GetInt32();
            int ID = Send(HttpMethod.Post, "api/ManufacturingDesign", new { Token, OA_ItemsID = Product, Quantity = 1.0, ManufacturingDesignBOMs = new[] { new { OA_ItemsID = Material, Quantity = 4.0 } } }).GetProperty("id").GetInt32();
            Assert.Equal(4m, Scalar("SELECT [Quantity] FROM [OA_ManufacturingDesignBOM] WHERE [OA_ManufacturingDesignID]=" + ID));
        }

        [Fact]
        public void ReturnToSupplierTakesTheItemLineFromStock()
        {
            string Token = this.Token();
            (int Item, int Supplier) = AcceptFiveNails(Token);
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "7100", AccountName = "7100" });
            Send(HttpMethod.Post, "api/ReturnToSupplier", new { Token, DocumentDate = new DateTime(2024, 6, 1), SellerID = Supplier, SupplierID = Supplier, ParentAccountOfSupplier = "3110", PayedVATAccount = "3330",
                PurchasedItemReturnAccount = "7100", ExpenseForWriteOffAccount = "7100", ReturnToSupplierItems = new[] { new { OA_ItemsID = Item, Quantity = 1.0, Price = 2.0, Amount = 2.0 } } });
            JsonElement Row = Send(HttpMethod.Post, "api/ItemsBalancesList", new { Token, Date = new DateTime(2024, 12, 31) }).GetProperty("Result")[0];
            Assert.Equal(4.0, Row.GetProperty("Stock").GetDouble());
        }

        // Four of the five nails accepted make one box under an execution order: the execution saves its material line
        // and posts the nails out of stock and the box into it.
        [Fact]
        public void ManufacturingExecutionOfAPlanningSavesItsMaterialLine()
        {
            string Token = this.Token();
            int Material = AcceptFiveNails(Token).Item;
            typeof(HASP_Tools).GetProperty("LicenseManufacturing").SetValue(null, 1); // a key with the manufacturing licence
            int Product = Send(HttpMethod.Post, "api/Item", new { Token, Code = "P1", Name = "Box", Unit = "pcs", RegisterParentAccount = "1610" }).GetProperty("id").GetInt32();
            int Planning = Send(HttpMethod.Post, "api/ManufacturingPlanning", new { Token, OA_ItemsID = Product, Quantity = 1.0, ManufacturingPlanningBOMTable = new[] { new { OA_ItemsID = Material, Quantity = 4.0 } } }).GetProperty("id").GetInt32();
            int Order = Send(HttpMethod.Post, "api/ManufacturingExecutionOrder", new { Token, Date = new DateTime(2024, 6, 1) }).GetProperty("id").GetInt32();
            int ID = Send(HttpMethod.Post, "api/ManufacturingExecution", new { Token, Date = new DateTime(2024, 6, 1), OA_ManufacturingExecutionOrderID = Order, OA_ManufacturingPlanningID = Planning, OA_ItemsID = Product, ProducedQuantity = 1.0,
                ManufacturingExecutionBOMTable = new[] { new { OA_ItemsID = Material, UsedQuantity = 4.0, QuantityForOneProduct = 4.0 } } }).GetProperty("id").GetInt32();
            Assert.Equal(4m, Scalar("SELECT [QuantityForOneProduct] FROM [OA_ManagerialEntries] WHERE [OA_TransactionsID]=" + ID + " AND [OA_ItemsID]=" + Material));
            // the execution's entries: the box into stock (1610 2, one) and the nails out of it (1610 1, four)
            foreach (var (Account, Stock) in new[] { ("1610 2", 1.0), ("1610 1", -4.0) })
                Assert.Equal(Stock, Convert.ToDouble(Scalar("SELECT [E].[Stock] FROM [OA_Entries] AS [E] JOIN [OA_Accounts] AS [A] ON [A].[OA_AccountsID]=[E].[OA_AccountsID] WHERE [E].[OA_TransactionsID]=" + ID + " AND [A].[Account]=N'" + Account + "'")));
        }

        // Six nails of the five in stock: the posting is refused and the execution is not saved either.
        [Fact]
        public void ManufacturingExecutionOverStockLeavesNoExecution()
        {
            string Token = this.Token();
            int Material = AcceptFiveNails(Token).Item;
            typeof(HASP_Tools).GetProperty("LicenseManufacturing").SetValue(null, 1); // a key with the manufacturing licence
            int Product = Send(HttpMethod.Post, "api/Item", new { Token, Code = "P1", Name = "Box", Unit = "pcs", RegisterParentAccount = "1610" }).GetProperty("id").GetInt32();
            int Order = Send(HttpMethod.Post, "api/ManufacturingExecutionOrder", new { Token, Date = new DateTime(2024, 6, 1) }).GetProperty("id").GetInt32();
            JsonElement Errors = Send(HttpMethod.Post, "api/ManufacturingExecution", new { Token, Date = new DateTime(2024, 6, 1), OA_ManufacturingExecutionOrderID = Order, OA_ItemsID = Product, ProducedQuantity = 1.0,
                ManufacturingExecutionBOMTable = new[] { new { OA_ItemsID = Material, UsedQuantity = 6.0, QuantityForOneProduct = 6.0 } } }, HttpStatusCode.BadRequest);
            Assert.Contains(Errors.EnumerateArray(), e => e.GetProperty("errorNumber").GetInt32() == 51042);
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM [OA_Transactions] WHERE [OA_ManufacturingExecutionOrderID]=" + Order));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [OA_ManagerialEntries]")); // the accept's nail line alone
        }

        [Fact]
        public void OwnerSavesItsAddressPhoneAndBankAccount()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/Bank", new { Token, Code = "TBCBGE22", Name = "TBC Bank" });
            Send(HttpMethod.Put, "api/Owner", new { Token, Code = "O1", Name = "Owner", OwnerAddresses = new[] { new { Address = "Main st 1" } },
                OwnerPhones = new[] { new { Phone = "555-01" } }, OwnerBankAccounts = new[] { new { Account = "GE00TB1", BankCode = "TBCBGE22" } } });
            JsonElement Owner = Send(HttpMethod.Post, "api/Owner", new { Token });
            Assert.Equal("Main st 1", Owner.GetProperty("ownerAddresses")[0].GetProperty("address").GetString());
            Assert.Equal("555-01", Owner.GetProperty("ownerPhones")[0].GetProperty("phone").GetString());
            Assert.Equal("TBC Bank", Owner.GetProperty("ownerBankAccounts")[0].GetProperty("bankName").GetString());
        }

        [Fact]
        public void OrganizationSavesItsBankAccount()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/Bank", new { Token, Code = "TBCBGE22", Name = "TBC Bank" });
            int ID = Send(HttpMethod.Post, "api/Organization", new { Token, Code = "C1", Name = "Client", OrganizationBankAccounts = new[] { new { Account = "GE11TB", BankCode = "TBCBGE22" } } }).GetProperty("id").GetInt32();
            JsonElement Account = Send(HttpMethod.Post, "api/GetOrganizationByID", new { Token, OA_DebitorCreditorID = ID }).GetProperty("organizationBankAccounts")[0];
            Assert.Equal("GE11TB", Account.GetProperty("account").GetString());
            Assert.Equal("TBC Bank", Account.GetProperty("bankName").GetString());
        }

        [Fact]
        public void OrganizationSavesItsPhoneAndExtraAddress()
        {
            string Token = this.Token();
            int ID = Send(HttpMethod.Post, "api/Organization", new { Token, Code = "C2", Name = "Client", OrganizationAddresses = new[] { new { Address = "Depot 2", Comment = "depot" } },
                OrganizationPhones = new[] { new { Phone = "555-02", Comment = "office" } } }).GetProperty("id").GetInt32();
            JsonElement Organization = Send(HttpMethod.Post, "api/GetOrganizationByID", new { Token, OA_DebitorCreditorID = ID });
            Assert.Equal(ID, Organization.GetProperty("oA_DebitorCreditorID").GetInt32());
            Assert.Equal("depot", Organization.GetProperty("organizationAddresses")[0].GetProperty("comment").GetString());
            Assert.Equal("555-02", Organization.GetProperty("organizationPhones")[0].GetProperty("phone").GetString());
            Assert.Equal("office", Organization.GetProperty("organizationPhones")[0].GetProperty("comment").GetString());
        }

        [Fact]
        public void AccountStatementListsTheCashOrderOfThePeriod()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "1110", AccountName = "Cash" });
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "6110", AccountName = "Sales" });
            foreach (var (Day, Amount) in new[] { (1, 40.0), (10, 25.0) })
                Send(HttpMethod.Post, "api/CashIncomeOrder", new { Token, DocumentDate = new DateTime(2024, 6, Day), Amount, CashAccountInRegisterCurrency = "1110", CorrAccount = "6110", Currency = "GEL", CreateAccountingEntries = true });
            JsonElement Entry = Send(HttpMethod.Post, "api/AccountStatementList", new { Token, DiapazonStartDate = new DateTime(2024, 6, 2), DiapazonEndDate = new DateTime(2024, 6, 30), Account = "6110" }).GetProperty("Result")[1];
            Assert.Equal("1110", Entry.GetProperty("Correspondent account").GetString());
            Assert.Equal(25.0, Entry.GetProperty("Credit amount").GetDouble());
        }

        [Fact]
        public void AcceptOperationIsReadBackByID()
        {
            string Token = this.Token();
            AcceptFiveNails(Token);
            JsonElement Operation = Send(HttpMethod.Post, "api/GetAcceptOperationByID", new { Token, OA_TransactionsID = Convert.ToInt32(Scalar("SELECT MAX([OA_TransactionsID]) FROM [OA_Transactions]")) });
            Assert.Equal("S1", Operation.GetProperty("sellerCode").GetString());
            Assert.Equal(5.0, Operation.GetProperty("acceptOperationItems")[0].GetProperty("quantity").GetDouble());
        }

        // The update reads the saved asset back by its ID before it changes it, its date functioning began with it.
        [Fact]
        public void FixedAssetWithTheDateItBeganFunctioningIsUpdated()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "2110", AccountName = "Fixed assets" });
            AddStockUnit();
            int ID = Send(HttpMethod.Post, "api/FixedAsset", new { Token, Code = "F1", Name = "Lathe", Unit = "pcs", BalanceCostParentAccount = "2110", DateFunctioningBegan = new DateTime(2024, 5, 1) }).GetProperty("id").GetInt32();
            Send(HttpMethod.Put, "api/FixedAsset", new { Token, OA_ItemsID = ID, Name = "Lathe 2", DateFunctioningBegan = new DateTime(2024, 6, 1) });
            Assert.Equal("Lathe 2", Scalar("SELECT [Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + ID));
            Assert.Equal(new DateTime(2024, 6, 1), Scalar("SELECT [DateFunctioningBegan] FROM [OA_Items] WHERE [OA_ItemsID]=" + ID));
        }

        [Fact]
        public void WaybillUploadedThroughTheControllerIsActivatedByTheRevenueService()
        {
            string Token = this.Token();
            using (Server RevenueService = new Server("RevenueService", Server.DataFile("org;206322102;Seller Ltd", "user;seller:1;pass1;206322102")))
            {
                // the setting as ReadWebAPIconfig gives it (RevenueServiceURL), pointed at the replacement's port
                GlobalData.RevenueServiceURL = RevenueService.Url + "WayBillService/WayBillService.asmx";
                JsonElement Result = Send(HttpMethod.Post, "api/UploadWaybillToRS", new { Token, RSUserName = "seller:1", RSPassword = "pass1", Action = 1, TYPE = 2, BUYER_TIN = "400000001",
                    GOODS_LIST = new[] { new { W_NAME = "Flour", UNIT_TXT = "kg", QUANTITY = 10.0, AMOUNT = 25.0 } } });
                Assert.Equal(1, Result.GetProperty("status").GetInt32());
                Assert.Equal("0000000001", Result.GetProperty("number").GetString());
            }
        }

        // An update that sends only the name leaves the asset's stored income date as it was.
        [Fact]
        public void FixedAssetUpdateWithoutTheIncomeDateKeepsIt()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/Account", new { Token, AccountNumber = "2110", AccountName = "Fixed assets" });
            AddStockUnit();
            int ID = Send(HttpMethod.Post, "api/FixedAsset", new { Token, Code = "F1", Name = "Lathe", Unit = "pcs", BalanceCostParentAccount = "2110", IncomeDate = new DateTime(2024, 5, 1) }).GetProperty("id").GetInt32();
            Send(HttpMethod.Put, "api/FixedAsset", new { Token, OA_ItemsID = ID, Name = "Lathe 2" });
            Assert.Equal(new DateTime(2024, 5, 1), Scalar("SELECT [IncomeDate] FROM [OA_Items] WHERE [OA_ItemsID]=" + ID));
        }

        // The debit amount of the one entry edited to empty: the entry comes back with no debit, its credit kept.
        [Fact]
        public void TransactionDataClearsTheEditedDebitAmount()
        {
            string Token = this.Token();
            JsonElement Entry = Send(HttpMethod.Post, "api/GetTransactionData", new { Token, TransactionDate = new DateTime(2024, 5, 1), Function = "LastUpdateEntryField", LastUpdateEntryFieldName = "DebitAmount", EntryIndex = 1,
                TransactionEntries = new[] { new { CreditAmount = (double?)10.0, DebitAmount = (double?)null } } }).GetProperty("transactionEntries")[0];
            Assert.Equal(0.0, Entry.GetProperty("debitAmount").GetDouble());
            Assert.Equal(10.0, Entry.GetProperty("creditAmount").GetDouble());
        }

        // Setting the VAT invoice of a transaction that does not exist is not reported as done.
        [Fact]
        public void TransactionSetVATOfAMissingTransactionAnswers400()
        {
            string Token = this.Token();
            Send(HttpMethod.Post, "api/TransactionSetVAT", new { Token, OA_TransactionsID = 999999, RS_VAT_ID = 1, RS_VAT_Number = "V1" }, HttpStatusCode.BadRequest);
        }

        // Three treasury codes two to a page: the second page holds the third.
        [Fact]
        public void BankTransferTreasuryCodesListPages()
        {
            using (var Connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + DatabaseFile))
            {
                Connection.Open();
                foreach (string Code in new[] { "C1", "C2", "C3" })
                    new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [OA_BankTransfersTreasuryCodes] ([Name],[Code]) VALUES (N'" + Code + "',N'" + Code + "')", Connection).ExecuteNonQuery();
            }
            string Token = this.Token();
            JsonElement List = Send(HttpMethod.Post, "api/BankTransferTreasuryCodesList", new { Token, Sort = "[Code]", TopRecordsCount = 2, PageNumber = 2 });
            Assert.Equal("C3", List.GetProperty("Result").EnumerateArray().Single().GetProperty("Code").GetString());
        }

        // Two results of one salary report and two salary accounts: each salary list counts its own rows.
        [Fact]
        public void SalaryListsCountTheirOwnRows()
        {
            foreach (int Employee in new[] { 1, 2 })
                Scalar("INSERT INTO [OA_SalaryResults] ([OA_EmployeeID],[Year],[Month],[OA_MacrosID],[ReportNumber]) VALUES (" + Employee + ",2024,5,1,N'1')");
            foreach (string Name in new[] { "A1", "A2" })
                Scalar("INSERT INTO [OA_SalaryAccounts] ([Name]) VALUES (N'" + Name + "')");
            string Token = this.Token();
            foreach (var (Url, Value) in new (string, object)[] { ("api/GetDataTableReportResult", new { Token, Year = 2024, Month = 5, OA_MacrosID = 1, ReportNumber = "1" }),
                ("api/GetDataTableSalaryResultArchives", new { Token }), ("api/GetDataTableSalaryAccounts", new { Token }) })
                Assert.Equal(2, Send(HttpMethod.Post, Url, Value).GetProperty("Info")[0].GetProperty("RowCount").GetInt32());
        }

        // Three salary accounts two to a page: the second page holds the third; three salary reports two to a page: the first page holds two.
        [Fact]
        public void SalaryListsReadTheRequestedPage()
        {
            foreach (int Month in new[] { 1, 2, 3 })
            {
                Scalar("INSERT INTO [OA_SalaryAccounts] ([Name]) VALUES (N'A" + Month + "')");
                Scalar("INSERT INTO [OA_SalaryResults] ([Year],[Month],[OA_MacrosID],[ReportNumber]) VALUES (2024," + Month + ",1,N'1')");
            }
            string Token = this.Token();
            JsonElement List = Send(HttpMethod.Post, "api/SalaryAccountsList", new { Token, TopRecordsCount = 2, PageNumber = 2 });
            Assert.Equal("A3", List.GetProperty("Result").EnumerateArray().Single().GetProperty("Name").GetString());
            Assert.Equal(2, Send(HttpMethod.Post, "api/GetDataTableReportNumbers", new { Token, TopRecordsCount = 2, PageNumber = 1 }).GetProperty("Result").GetArrayLength());
        }

        // A stocktaking line that sends the item's empty inventory number with its ID is the line of that item.
        [Fact]
        public void InventoryItemsInfoTakesTheItemIDBesideAnInventoryNumber()
        {
            string Token = this.Token();
            int Item = AcceptFiveNails(Token).Item;
            JsonElement Row = Send(HttpMethod.Post, "api/GetInventoryOperationItemsInfo", new { Token, DocumentDate = new DateTime(2024, 6, 1),
                Items = new[] { new { InventoryNumber = "", OA_ItemsID = Item, ActualStockBalance = 3.0 } } }).GetProperty("Result")[0];
            Assert.Equal("I1", Row.GetProperty("Code").GetString());
            Assert.Equal(5.0, Row.GetProperty("Stock balance").GetDouble());
        }
    }
}
#endif
