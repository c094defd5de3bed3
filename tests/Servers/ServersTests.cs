/*
 * Runs client code from the program's libraries against the stub servers that Server starts on a
 * free loopback port. Revenue-service jobs are static methods passed as CrossAppDomainDelegate,
 * and they run in a fresh AppDomain. That domain's configuration file is the program's App.config
 * with its default loopback endpoint swapped for the stub's Url, so clients built with
 * parameterless constructors reach the stub. The rates and macro tests instead point the library
 * through RatesDownloader.par in the startup folder, and the POS test does so through a registry
 * value. Each stub is killed when its using block ends.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that call outside servers, against the replacements in stubs/ started on a free
    /// loopback port, the clients pointed at them through the settings they read. CurrencyRates
    /// reads RatesDownloader.par beside the program, as SmallTests does: the same collection.
    /// </summary>
    [Collection("Test collection for Tests.SmallTests")]
    public class ServersTests
    {
        // Runs Job in a domain with the program's own .config (the main program's, or the one named), its endpoints pointed at Url.
        internal static void WithProgramConfig(string Url, CrossAppDomainDelegate Job, string ProgramConfig = null)
        {
            // A unique temp name keeps configs from successive or overlapping runs apart; the
            // finally below deletes it.
            string Config = Path.Combine(Path.GetTempPath(), "JaldaDor_" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(Config, File.ReadAllText(ProgramConfig ?? Path.Combine(Server.Root, "JaldaDorMain", "App.config")).Replace("http://127.0.0.1:8733/", Url));
            // ApplicationBase is the test output folder, so the new domain loads the same
            // assemblies. ConfigurationFile makes the rewritten file the one that clients in this
            // domain read their endpoints from.
            AppDomain Domain = AppDomain.CreateDomain("PRILEVIA", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Config });
            try
            {
                // Statics set inside Job, such as the licence state in SaveAndReadPassword, belong
                // to this domain only and vanish with it.
                Domain.DoCallBack(Job);
            }
            finally
            {
                // Unloading and deleting sit in finally, so they happen even when an assertion in
                // Job throws.
                AppDomain.Unload(Domain);
                File.Delete(Config);
            }
        }

        // Runs Job with the program's endpoints pointed at the tax service replacement.
        private static void WithRevenueService(CrossAppDomainDelegate Job)
        {
            // Two organisations, each with one user whose line ties a login and password to that
            // organisation's TIN. The jobs log in as seller:1/pass1 and buyer:1/pass2. Disposing
            // the server ends the stub process after the job.
            using (Server RevenueService = new Server("RevenueService", Server.DataFile("org;206322102;Seller Ltd", "org;400000001;Buyer Ltd", "user;seller:1;pass1;206322102", "user;buyer:1;pass2;400000001")))
                WithProgramConfig(RevenueService.Url, Job);
        }

        [Fact]
        public void Waybill_SavedAndActivated_DownloadsWithItsGoods()
        {
            // Saves, activates and downloads a waybill, all inside the stub's domain.
            WithRevenueService(UploadAndDownloadWaybill);
        }

        // BralaDex's Tasks > Tax service > Download Waybill: the buyer's list, asked by the seller's TIN, names the seller
        // (its Details read SELLER_NAME; the replacement gave no seller, so the list was empty when so asked and Details did nothing).
        [Fact]
        public void Waybill_Activated_IsListedToTheBuyerUnderItsSeller()
        {
            // Covers the seller-name field of a buyer's list filtered by seller TIN.
            WithRevenueService(ListBuyerWaybill);
        }

        [Fact]
        public void VATInvoice_UploadedAndSent_DownloadsWithItsLinesAndIsAcceptedByTheBuyer()
        {
            // Uploads one goods line, downloads it as the buyer, then accepts it twice.
            WithRevenueService(UploadAndDownloadVATInvoice);
        }

        // A new invoice whose goods line, or then whose waybill, fails to be sent (a blank quantity, a blank date): the invoice
        // created on the service is set to status -1 (deleted), so a retry does not leave a second one in the seller's list.
        [Fact]
        public void VATInvoice_LineOrWaybillFails_CreatedInvoiceIsDeleted()
        {
            WithRevenueService(UploadVATInvoiceWithBadLineOrWaybill);
        }

        // An invoice that the service does not have, asked to be shown: ShowVATInvoice returns without its window.
        [Fact]
        public void VATInvoice_NotOnTheService_IsNotShownAndRaisesNothing()
        {
            WithRevenueService(ShowMissingVATInvoice);
        }

        // Download VAT invoices: the tax service password saved with the screen (its save-password box ticked) reads back
        // whole when the screen opens again, Georgian letters included.
        [Fact]
        public void VATInvoice_DownloadScreen_SavedPasswordReadsBackWhole()
        {
            // No stub is started: only the rewritten config matters here, and the password screen
            // does not need the address to answer.
            WithProgramConfig("http://127.0.0.1:9/", SaveAndReadPassword);
        }

        /// <summary>
        /// Opens the download screen twice on a copy of the Georgian template; the first instance
        /// stores the password and the second must show it.
        /// </summary>
        private static void SaveAndReadPassword()
        {
            // A fresh copy for each run, so a password stored by an earlier run cannot satisfy the
            // check.
            string Copy = Path.Combine(Path.GetTempPath(), "JaldaDor_" + Guid.NewGuid().ToString("N") + ".sdf");
            File.Copy(Path.Combine(Server.Root, "install", "InitDatabaseEntrepreneurialGe.sdf"), Copy);
            // Sets the same login state as the ScreensTests constructor, but inside this domain,
            // whose statics start empty.
            KeyState.LoggedIn();
            typeof(GalmeBex.HASP_Tools).GetProperty("LicenseProgramming").SetValue(null, 1);
            var db = new OA_BusinessObject.DataBase();
            Assert.True(db.DatabaseConnection(Copy, "sa", "", true));
            var face = new OA_InterfaceOptions.ORIS_Interface { LanguageAbreviation = "ka-GE" };
            // The interface database class is reached by reflection; Activator.CreateInstance with
            // true allows a non-public constructor.
            Type InterfaceDB = typeof(BralaDex.FormOpenDatabase).Assembly.GetType("JaldaDor.ClassInterfaceDB");
            face.InterfaceDBConnection = (System.Data.SqlServerCe.SqlCeConnection)InterfaceDB.GetMethod("CheckInterfaceDB").Invoke(Activator.CreateInstance(InterfaceDB, true), null);
            face.GlobalRM = new[] { new System.Resources.ResourceManager("PRILEVIA.Dictionary", typeof(VELVETRO.DataTreeGridView).Assembly) };
            // Pass 0 only writes; pass 1 first checks what pass 0 left, then writes again.
            for (int i = 0; i < 2; i++)
            {
                var Form = new PRILEVIA.FormDownloadVATInvoices(db, face, true);
                Form.Show();
                var Password = JaldaDorTests.Field<System.Windows.Forms.TextBox>(Form, "textBoxPassword");
                // Only the second instance can check, since before pass 0 closes nothing has been
                // saved.
                if (i == 1) Assert.Equal("პაროლი1", Password.Text);
                // The box is ticked before the text is typed and the form is closed, so the first
                // instance is closed with saving turned on.
                JaldaDorTests.Field<System.Windows.Forms.CheckBox>(Form, "CheckSavePassword").Checked = true;
                Password.Text = "პაროლი1";
                Form.Close();
            }
            face.InterfaceDBConnection.Close();
            db.CloseDatabase();
            File.Delete(Copy);
        }

        /// <summary>
        /// Invoice 999 was never created on the stub. The test passes if ShowVATInvoice returns
        /// without throwing.
        /// </summary>
        private static void ShowMissingVATInvoice()
        {
            DataSet InDataset = new DataSet();
            DataTable Table1 = InDataset.Tables.Add("Table1");
            foreach (string Column in new[] { "invois_id", "ServiceUser", "Password" })
                Table1.Columns.Add(Column);
            Table1.Rows.Add("999", "buyer:1", "pass2");
            new PRILEVIA.VATInvoice().ShowVATInvoice(null, null, InDataset);
        }

        // A new VAT invoice of the seller to the buyer 400000001, to be sent, with the given goods lines.
        private static DataSet NewVATInvoice(params object[][] Lines)
        {
            // Builds the DataSet shape that UploadNewVATInvoice reads: Table1 holds one header row
            // and Table2 one row per goods line. The columns have no type given, so they hold
            // strings.
            DataSet InDataset = new DataSet();
            DataTable Table1 = InDataset.Tables.Add("Table1");
            foreach (string Column in new[] { "PayerCode", "operation_date", "UseAdvanceMethod", "RS_VAT_ID", "RS_VAT_Number", "ServiceUser", "Password", "user_id", "sua", "SendVATInvoice" })
                Table1.Columns.Add(Column);
            // Header for the seller's login sending to TIN 400000001; SendVATInvoice "True" asks
            // for the invoice to be sent as well as created.
            Table1.Rows.Add("400000001", "2026-12-01", "False", "0", "", "seller:1", "pass1", "1", "1", "True");
            DataTable Table2 = InDataset.Tables.Add("Table2");
            foreach (string Column in new[] { "Name", "Unit", "Quantity", "Amount", "VAT", "Excise", "ExciseID" })
                Table2.Columns.Add(Column);
            // Each Line must list values in Table2's column order: Name, Unit, Quantity, Amount,
            // VAT, Excise, ExciseID.
            foreach (object[] Line in Lines)
                Table2.Rows.Add(Line);
            return InDataset;
        }

        private static void UploadAndDownloadVATInvoice()
        {
            DataSet InDataset = NewVATInvoice(new object[] { "Flour", "kg", "10", "25", "3.81", "0", "0" });

            DataSet Uploaded = new PRILEVIA.VATInvoice().UploadNewVATInvoice(null, null, InDataset);

            Assert.Empty(Uploaded.Tables["ErrorMessages"].Rows);
            DataRow Result = Uploaded.Tables["Result"].Rows[0];
            // Result["status"] is compared as a boxed int; a value of another numeric type would
            // fail the check.
            Assert.Equal(1, Result["status"]);
            // The buyer downloads with its own login. The cast to long unboxes, so invois_id must
            // come back as a long.
            DataSet Downloaded = new PRILEVIA.VATInvoice().DownloadVATInvoiceByID(null, null, (long)Result["invois_id"], "buyer:1", "pass2");
            Assert.Empty(Downloaded.Tables["ErrorMessages"].Rows);
            // Tables[2] is reached by index, not by name.
            Assert.Equal("Flour", Downloaded.Tables[2].Rows[0]["GOODS"]);
            PRILEVIA.ntosservice.NtosServiceSoapClient Client = new PRILEVIA.ntosservice.NtosServiceSoapClient();
            Assert.True(Client.acsept_invoice_status(2, (long)Result["invois_id"], 2, "buyer:1", "pass2"));
            Assert.False(Client.acsept_invoice_status(2, (long)Result["invois_id"], 2, "buyer:1", "pass2")); // only a sent invoice is accepted
        }

        private static void UploadVATInvoiceWithBadLineOrWaybill()
        {
            PRILEVIA.ntosservice.NtosServiceSoapClient Client = new PRILEVIA.ntosservice.NtosServiceSoapClient();
            // The seller's un_id is needed to list its invoices below.
            int SellerUnId = Client.get_un_id_from_user_id(1, "seller:1", "pass1");
            // Pass false blanks the Flour quantity and keeps a valid waybill date. Pass true gives
            // Flour "10" and leaves only the waybill date blank, so it fails at the waybill step
            // after both lines succeed.
            foreach (bool BadWaybill in new[] { false, true })
            {
                DataSet InDataset = NewVATInvoice(new object[] { "Flour", "kg", BadWaybill ? "10" : "", "25", "3.81", "0", "0" }, new object[] { "Sugar", "kg", "5", "10", "1.53", "0", "0" });
                // Table3 holds the invoice's waybills, as number and date.
                DataTable Table3 = InDataset.Tables.Add("Table3");
                Table3.Columns.Add("Number"); Table3.Columns.Add("Date");
                Table3.Rows.Add("0123456789", BadWaybill ? "" : "2026-12-01");

                DataSet Uploaded = new PRILEVIA.VATInvoice().UploadNewVATInvoice(null, null, InDataset);

                Assert.NotEmpty(Uploaded.Tables["ErrorMessages"].Rows);
                // Checked after each pass with the widest date range, so no date filter hides an
                // invoice. The second pass also proves the first pass's invoice did not linger.
                Assert.Empty(Client.get_seller_invoices(1, SellerUnId, DateTime.MinValue, DateTime.MaxValue, DateTime.MinValue, DateTime.MaxValue, "", "", "", "", "seller:1", "pass1").Rows);
            }
        }

        private static void UploadAndDownloadWaybill()
        {
            PRILEVIA.RevenueServiceReference.WayBillsSoapClient Client = new PRILEVIA.RevenueServiceReference.WayBillsSoapClient();
            // ID 0 asks the stub for a new waybill; STATUS "0" is expected straight after saving.
            XElement Saved = Client.save_waybill("seller:1", "pass1", new XElement("WAYBILL", new XElement("ID", 0), new XElement("TYPE", 2),
                new XElement("BUYER_TIN", "400000001"), new XElement("BUYER_NAME", "Buyer Ltd"), new XElement("FULL_AMOUNT", "25"),
                new XElement("GOODS_LIST", new XElement("GOODS", new XElement("W_NAME", "Flour"), new XElement("UNIT_TXT", "kg"), new XElement("QUANTITY", "10"), new XElement("AMOUNT", "25")))));
            Assert.Equal("0", Saved.Element("STATUS").Value);
            int WaybillID = int.Parse(Saved.Element("ID").Value);
            // The number returned on sending is what the download must report as WAYBILL_NUMBER.
            string Number = Client.send_waybill("seller:1", "pass1", WaybillID);
            Assert.Equal(-1, Client.del_waybill("seller:1", "pass1", WaybillID)); // an activated waybill is closed, not deleted

            DataSet Downloaded = new PRILEVIA.Waybill().DownloadWaybillByID(null, null, WaybillID, "seller:1", "pass1");

            Assert.Empty(Downloaded.Tables["ErrorMessages"].Rows);
            Assert.Equal(Number, Downloaded.Tables["WaybillDataTable"].Rows[0]["WAYBILL_NUMBER"]);
            // After send_waybill the status read back is "1".
            Assert.Equal("1", Downloaded.Tables["WaybillDataTable"].Rows[0]["STATUS"]);
            Assert.Equal("Flour", Downloaded.Tables["WaybillGoodsDataTable"].Rows[0]["W_NAME"]);
            // A wrong password yields an error row whose description contains "not found", not an
            // exception.
            Assert.Contains(new PRILEVIA.Waybill().DownloadWaybillByID(null, null, WaybillID, "seller:1", "wrong").Tables["ErrorMessages"].Rows.Cast<DataRow>(),
                Row => Row["ErrorDescription"].ToString().Contains("not found"));
        }

        private static void ListBuyerWaybill()
        {
            PRILEVIA.RevenueServiceReference.WayBillsSoapClient Client = new PRILEVIA.RevenueServiceReference.WayBillsSoapClient();
            // A waybill with only ID and BUYER_TIN is enough for the stub to save and list it.
            int WaybillID = int.Parse(Client.save_waybill("seller:1", "pass1", new XElement("WAYBILL", new XElement("ID", 0), new XElement("BUYER_TIN", "400000001"))).Element("ID").Value);
            Client.send_waybill("seller:1", "pass1", WaybillID);
            // All filters are blank or null except the seller TIN, so the first WAYBILL element is
            // this one.
            XElement Listed = Client.get_buyer_waybills("buyer:1", "pass2", "", "206322102", "", "", null, null, null, null, "", null, null, null, "", null, null, "", "");
            Assert.Equal("Seller Ltd", Listed.Element("WAYBILL").Element("SELLER_NAME").Value);
        }

        [Fact]
        public void CurrencyRates_Download_WritesTheRateInForceOnEachDate()
        {
            // USD has entries on two days with a gap day between them, and EUR is there too.
            // Asking USD over the gap day and the later day expects the gap day to take the
            // earlier entry's rate, 2.6912, and the later day its own, 2.7001.
            using (Server RatesService = new Server("RatesService", Server.DataFile("USD;2026-12-01;1;2.6912", "USD;2026-12-03;1;2.7001", "EUR;2026-12-01;1;3.1000")))
            {
                // The library reads the service address from this file beside the program.
                // SmallTests shares the collection, so the two never write it at once.
                string ParFile = System.Windows.Forms.Application.StartupPath + @"\RatesDownloader.par";
                File.WriteAllText(ParFile, RatesService.Url + "rates/TBCWEBRates.asmx");
                DataSet InDataset = new DataSet();
                DataTable Table1 = InDataset.Tables.Add("Table1");
                Table1.Columns.Add("Currency"); Table1.Columns.Add("FromDate"); Table1.Columns.Add("ToDate");
                Table1.Rows.Add("USD", "2026-12-02", "2026-12-03");

                DataSet Result = new TELRELIN.CurrencyRates().Download(null, null, InDataset);
                // Deleted before the assertions, so it does not outlive a failed check.
                File.Delete(ParFile);

                Assert.Empty(Result.Tables["ErrorMessages"].Rows);
                // The order matters: one row per requested day, oldest first.
                Assert.Equal(new[] { "2026-12-02 2.6912", "2026-12-03 2.7001" },
                    Result.Tables["Rates"].Rows.Cast<DataRow>().Select(Row => Row["Date"] + " " + Row["Amount"]).ToArray());
            }
        }

        [Fact]
        public void POSTerminal_MakePayment_ThenCancel_GetsTheTerminalsApproval()
        {
            using (Server Terminal = new Server("POSTerminal", ""))
            {
                // The value name matches the BankName column below; that is how the payment finds
                // the terminal's address.
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\JaldaDor", "ServersTestBank", Terminal.Url + "v103/");
                DataSet InDataset = new DataSet();
                DataTable Table = InDataset.Tables.Add("Table1");
                Table.Columns.Add("BankName"); Table.Columns.Add("Amount"); Table.Columns.Add("PrintOnPOSTerminalPrinter"); Table.Columns.Add("OperationID");
                // OperationID is left empty for the payment and filled in from its result before
                // cancelling.
                Table.Rows.Add("ServersTestBank", "12.35", "True");

                DataRow Paid = new SolteLix.POSTerminal().MakePayment(null, null, InDataset).Tables["ResultTable"].Rows[0];
                Assert.True((bool)Paid["Status"], Paid["Result"].ToString());
                // The receipt text in Print must carry the paid amount.
                Assert.Contains("AMOUNT 12.35", Paid["Print"].ToString());

                Table.Rows[0]["OperationID"] = Paid["OperationID"];
                Assert.True((bool)new SolteLix.POSTerminal().CancelTransaction(null, null, InDataset).Tables["ResultTable"].Rows[0]["Status"]);
                // Cancelling the same operation a second time must be refused.
                DataRow Again = new SolteLix.POSTerminal().CancelTransaction(null, null, InDataset).Tables["ResultTable"].Rows[0];
                Assert.False((bool)Again["Status"]);
            }
        }

        [Fact]
        public void Macro_GetDataSetFromDLL_CallsTheLibrariesOfTheInstallFolderByName()
        {
            using (Server RatesService = new Server("RatesService", Server.DataFile("USD;2026-12-01;1;2.6912")))
            {
                string ParFile = System.Windows.Forms.Application.StartupPath + @"\RatesDownloader.par";
                File.WriteAllText(ParFile, RatesService.Url + "rates/TBCWEBRates.asmx");
                // the objects a macro script is given: Macro (CallMacro) over its DataSets
                IxsaLor.CallMacro Macro = new IxsaLor.CallMacro { ActiveDatabase = new OA_BusinessObject.DataBase(), ORIS_Interface = new OA_InterfaceOptions.ORIS_Interface(), MyDataSets = new IxsaLor.DataSets() };
                // GetDataSetFromDLL's last argument names the DataSet in MyDataSets that it hands
                // to the library's method.
                Macro.MyDataSets.AddNewDataSet("Rates");
                DataTable Table1 = Macro.MyDataSets.GetDataset("Rates").Tables.Add("Table1");
                Table1.Columns.Add("Currency"); Table1.Columns.Add("FromDate"); Table1.Columns.Add("ToDate");
                Table1.Rows.Add("USD", "2026-12-02", "2026-12-02");
                Macro.MyDataSets.AddNewDataSet("Test");
                Macro.MyDataSets.GetDataset("Test").Tables.Add("Table1").Columns.Add("Par1");
                Macro.MyDataSets.GetDataset("Test").Tables[0].Rows.Add("7");
                // the program runs in the install folder, where the libraries are looked up
                string Current = Directory.GetCurrentDirectory();
                // Libraries are looked up from the current directory, which the finally restores.
                Directory.SetCurrentDirectory(Path.Combine(Server.Root, "install"));
                // an error message of the call (its own error path) is read and closed: the test fails on it
                string Shown = "";
                // A Windows Forms timer ticks only while a message loop runs, such as a message
                // box shown by the call. Each open form's title is appended to Shown and the form
                // closed, so an error dialog cannot block the test.
                System.Windows.Forms.Timer Closer = new System.Windows.Forms.Timer { Interval = 100 };
                Closer.Tick += (s, e) => { foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray()) { Shown += f.Text; f.Close(); } };
                Closer.Start();
                try
                {
                    // One library is named without an extension and the other with ".dll"; both
                    // spellings must resolve.
                    DataSet Rates = Macro.GetDataSetFromDLL("TELRELIN", "CurrencyRates", "Download", "Rates");
                    DataSet Test = Macro.GetDataSetFromDLL("BeltaBex.dll", "ClassTest", "Get", "Test");

                    // An empty Shown means no form opened during either call.
                    Assert.Equal("", Shown);
                    Assert.Empty(Rates.Tables["ErrorMessages"].Rows);
                    Assert.Equal("2026-12-02 2.6912", Rates.Tables["Rates"].Rows[0]["Date"] + " " + Rates.Tables["Rates"].Rows[0]["Amount"]);
                    Assert.Single(Test.Tables["Result"].Rows);
                }
                finally
                {
                    Closer.Dispose();
                    Directory.SetCurrentDirectory(Current);
                    File.Delete(ParFile);
                }
            }
        }
    }
}
