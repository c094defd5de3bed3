/*
 * These tests run several small libraries and the tax-service client against a loopback HTTP
 * responder, so no outside network is used. Each Responder takes a free port and serves requests
 * on a background thread. For each request it passes the path and body to the test's handler and
 * records the body in arrival order, so a test can check what was sent once the call returns.
 * Tests that need the program's configuration run their body inside
 * ServersTests.WithProgramConfig. The waybill screens are built each time with a fresh DataBase
 * and a fresh interface object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The small libraries and the tax-service contract against a loopback HTTP responder that
    /// answers each request with what the test's handler gives for its path and body.
    /// </summary>
    public class SmallTests
    {
        /// <summary>
        /// Requests are served one at a time: each is read, recorded and answered before the next
        /// is taken, so Bodies[0] is the first request received.
        /// </summary>
        private sealed class Responder : IDisposable
        {
            private readonly HttpListener Listener = new HttpListener();
            public readonly string Url;
            public readonly List<string> Bodies = new List<string>();

            public Responder(Func<string, string, string> Handler, string ContentType)
            {
                // Binding port 0 lets the system choose a free port. The probe is stopped at once
                // so that HttpListener can take the same port for its prefix.
                TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
                Probe.Start();
                int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
                Probe.Stop();
                // An HttpListener prefix has to end with "/", and requests to any path under it
                // reach this listener.
                Url = "http://127.0.0.1:" + Port + "/";
                Listener.Prefixes.Add(Url);
                Listener.Start();
                // The thread is a background thread, so one still blocked in GetContext does not
                // keep the test process alive.
                new Thread(() =>
                {
                    // Dispose closes the listener, which makes the blocked GetContext throw. The
                    // catch then ends the loop instead of letting the thread fail.
                    while (Listener.IsListening)
                    {
                        HttpListenerContext Context;
                        try { Context = Listener.GetContext(); } catch { return; }
                        // The whole body is read first, so the handler always gets the complete
                        // request text.
                        string Body = new StreamReader(Context.Request.InputStream).ReadToEnd();
                        // The list is locked because the test thread may read Bodies while this
                        // thread is still adding to it.
                        lock (Bodies) Bodies.Add(Body);
                        // The handler sees only the path and query: a request to Url + "openpos"
                        // arrives as "/openpos". Its answer is sent as UTF-8.
                        byte[] Reply = Encoding.UTF8.GetBytes(Handler(Context.Request.Url.PathAndQuery, Body));
                        Context.Response.ContentType = ContentType;
                        Context.Response.OutputStream.Write(Reply, 0, Reply.Length);
                        // Closing the response completes it; until then the client keeps waiting
                        // for the reply.
                        Context.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() { Listener.Close(); }
        }

        [Fact]
        public void CurrencyRates_Download_ReadsTheRatesOfTheEndpointTheParFileNames()
        {
            // The reply holds two USD rates for consecutive days. The test expects one Rates row
            // per Rate element, in order, with Amount kept as text.
            string Reply = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetRatesResponse xmlns=\"http://www.tbcbank.ge/\">"
                + "<Rate><ISO>USD</ISO><Date>2026-12-01</Date><Items>1</Items><Amount>2.6912</Amount></Rate>"
                + "<Rate><ISO>USD</ISO><Date>2026-12-02</Date><Items>1</Items><Amount>2.7001</Amount></Rate></GetRatesResponse></soap:Body></soap:Envelope>";
            using (Responder Server = new Responder((Path, Body) => Reply, "text/xml; charset=utf-8"))
            {
                // Download takes its endpoint from RatesDownloader.par beside the executable, so
                // this file is written with the responder's URL before the call.
                string ParFile = System.Windows.Forms.Application.StartupPath + @"\RatesDownloader.par";
                File.WriteAllText(ParFile, Server.Url);
                DataSet InDataset = new DataSet();
                DataTable Table1 = InDataset.Tables.Add("Table1");
                Table1.Columns.Add("Currency"); Table1.Columns.Add("FromDate"); Table1.Columns.Add("ToDate");
                Table1.Rows.Add("USD", "2026-12-01", "2026-12-02");

                DataSet Result = new TELRELIN.CurrencyRates().Download(null, null, InDataset);
                // The file is deleted before the assertions, so a failing assertion does not leave
                // it behind for later runs.
                File.Delete(ParFile);

                Assert.Empty(Result.Tables["ErrorMessages"].Rows);
                Assert.Equal(2, Result.Tables["Rates"].Rows.Count);
                Assert.Equal("2.7001", Result.Tables["Rates"].Rows[1]["Amount"]);
                // The first request must carry the row's currency and its FromDate as the start
                // date.
                Assert.Contains("<ISO>USD</ISO><startdate>2026-12-01</startdate>", Server.Bodies[0]);
            }
        }

        [Fact]
        public void CurrencyRates_Download_WithoutTable1_ReportsTheErrorAndNoRates()
        {
            // An empty DataSet has no Table1, so the result must hold exactly one error and no
            // Rates table at all.
            DataSet Result = new TELRELIN.CurrencyRates().Download(null, null, new DataSet());

            Assert.Single(Result.Tables["ErrorMessages"].Rows);
            Assert.Null(Result.Tables["Rates"]);
        }

        [Fact]
        public void CurrencyRates_Download_TwiceOnOneInstance_ReportsEachTime()
        {
            TELRELIN.CurrencyRates Rates = new TELRELIN.CurrencyRates();
            Rates.Download(null, null, new DataSet());
            // If the first call's error stayed on the instance, this result would have two error
            // rows and Single would fail.
            DataSet Result = Rates.Download(null, null, new DataSet());

            Assert.Single(Result.Tables["ErrorMessages"].Rows);
        }

        // ClassTest.Get as macros call it, on a database open on a server: the server is asked for its date over the database's
        // connection, and OK with Par1 comes back (a connection of its own, without a connection string, and "GETDATE()" always
        // gave an error text).
        [Fact]
        public void ClassTest_Get_OnAServerDatabase_ReturnsOKWithPar1()
        {
            // A unique folder keeps the server files of separate runs apart. It is removed
            // afterwards, and errors are ignored.
            string Folder = Path.Combine(Path.GetTempPath(), "ClassTest_" + Guid.NewGuid().ToString("N"));
            using (Server Sql = new Server("SqlServer", Folder))
            {
                OA_BusinessObject.DataBase Database = new OA_BusinessObject.DataBase();
                // The port is taken from Server.Url. The test opens the connection itself and
                // passes it inside the DataBase object.
                Database.DBConnection = new System.Data.SqlClient.SqlConnection("Data Source=127.0.0.1," + new Uri(Sql.Url).Port + ";User ID=sa;Password=;Initial Catalog=master");
                Database.DBConnection.Open();
                DataSet InDataset = new DataSet();
                InDataset.Tables.Add("Table1").Columns.Add("Par1");
                InDataset.Tables[0].Rows.Add("7");

                DataSet Result = new BeltaBex.ClassTest().Get(Database, null, InDataset);
                Database.DBConnection.Close();

                // Par1 "7" must come back inside the result text as "OK + Par=7".
                Assert.Equal("OK + Par=7", Result.Tables["Result"].Rows[0]["Result"]);
            }
            try { Directory.Delete(Folder, true); } catch { }
        }

        [Fact]
        public void POSTerminal_MakePayment_ReturnsTheApprovedOperationAndReceipt()
        {
            // One event is handed out per /getEvent request, in this order: card presented,
            // transaction approved with operation OP-17, then a receipt to print.
            Queue<string> Events = new Queue<string>(new[]
            {
                "{\"eventName\":\"ONCARD\"}",
                "{\"eventName\":\"ONTRNSTATUS\",\"properties\":{\"state\":\"Approved\",\"operationId\":\"OP-17\"}}",
                "{\"eventName\":\"ONPRINT\",\"properties\":{\"receiptText\":\"PAID 12.35\"}}",
            });
            List<string> Commands = new List<string>();
            Func<string, string, string> Terminal = (Path, Body) =>
            {
                if (Path.StartsWith("/openpos")) return "{\"accessToken\":\"T1\"}";
                if (Path.StartsWith("/getsoftwareversions")) return "{\"ReleaseVersion\":\"1.0\"}";
                // Once the queue is empty, every further poll gets an event with an empty name.
                if (Path.StartsWith("/getEvent")) { lock (Events) return Events.Count > 0 ? Events.Dequeue() : "{\"eventName\":\"\"}"; }
                // Any other path counts as a command. Its body is recorded for the assertions
                // below and answered with resultCode OK.
                lock (Commands) Commands.Add(Body);
                return "{\"resultCode\":\"OK\"}";
            };
            using (Responder Server = new Responder(Terminal, "application/json"))
            {
                // The BankName "TestBank" in Table1 matches this value name, which holds the
                // terminal's base URL. The stored access token is set to empty here.
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\JaldaDor", "TestBank", Server.Url);
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\JaldaDor", "POSTerminalAccessToken", "");
                DataSet InDataset = new DataSet();
                DataTable Table = InDataset.Tables.Add("Table1");
                Table.Columns.Add("BankName"); Table.Columns.Add("Amount"); Table.Columns.Add("PrintOnPOSTerminalPrinter");
                Table.Rows.Add("TestBank", "12.35", "False");

                DataSet Result = new SolteLix.POSTerminal().MakePayment(null, null, InDataset);

                DataRow Row = Result.Tables["ResultTable"].Rows[0];
                // The row's Result text is the failure message, so a refused payment shows its
                // reason.
                Assert.True((bool)Row["Status"], Row["Result"].ToString());
                Assert.Equal("OP-17", Row["OperationID"]);
                Assert.Equal("PAID 12.35", Row["Print"]);
                // The amount "12.35" must go out in hundredths: 12.35 × 100 = 1235.
                Assert.Contains(Commands, c => c.Contains("\"AUTHORIZE\"") && c.Contains("\"amount\": 1235,"));
                // The closing command must name the operation id taken from the approval event.
                Assert.Contains(Commands, c => c.Contains("\"CLOSEDOC\"") && c.Contains("OP-17"));
            }
        }

        [Fact]
        public void WayBillsSoapClient_chek_service_user_SendsTheCredentialsAndReadsTheOutValues()
        {
            // The reply gives the result true and the out values 405 for un_id and 77 for
            // s_user_id.
            string Reply = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><chek_service_userResponse xmlns=\"http://tempuri.org/\">"
                + "<chek_service_userResult>true</chek_service_userResult><un_id>405</un_id><s_user_id>77</s_user_id></chek_service_userResponse></s:Body></s:Envelope>";
            using (Responder Server = new Responder((Path, Body) => Reply, "text/xml; charset=utf-8"))
            {
                // The client gets an explicit binding and the responder's address rather than
                // reading them from configuration.
                PRILEVIA.RevenueServiceReference.WayBillsSoapClient Client = new PRILEVIA.RevenueServiceReference.WayBillsSoapClient(
                    new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(Server.Url));
                int un_id, s_user_id;

                bool Result = Client.chek_service_user("user1", "pass1", out un_id, out s_user_id);

                Assert.True(Result);
                Assert.Equal(405, un_id);
                Assert.Equal(77, s_user_id);
                // The credentials must be sent as su and sp elements, in that order.
                Assert.Contains("<su>user1</su><sp>pass1</sp>", Server.Bodies[0]);
            }
        }
        [Fact]
        public void WaybillScreensOfTheTaskMenu_Construct_OverTheClientEndpointsOfTheHostConfig()
        {
            // The clients take their endpoints from the host's configuration: the program's own .config, pointing at loopback.
            ServersTests.WithProgramConfig("http://127.0.0.1:8733/", ConstructWaybillScreens);
        }

        /// <summary>
        /// Building both screens reads their client endpoints. The first screen is only built and
        /// disposed. On the second, the CheckWBType control is also located, searching nested
        /// controls, and its position is checked.
        /// </summary>
        private static void ConstructWaybillScreens()
        {
            new PRILEVIA.FormDownloadOwnWaybills(new OA_BusinessObject.DataBase(), new OA_InterfaceOptions.ORIS_Interface()).Dispose();
            using (System.Windows.Forms.Form Form = new PRILEVIA.FormDownloadWaybill(new OA_BusinessObject.DataBase(), new OA_InterfaceOptions.ORIS_Interface()))
                Assert.Equal(new System.Drawing.Point(6, 29), Form.Controls.Find("CheckWBType", true)[0].Location);
        }

        // The amount filter of both download screens where the decimal separator is a comma (Georgian): "12.5" reads as
        // 12.5, and text that is no number as no amount, without an exception.
        [Fact]
        public void WaybillScreensAmountFilter_ReadsADotAmountAndRefusesText()
        {
            ServersTests.WithProgramConfig("http://127.0.0.1:8733/", ReadAmountFilters);
        }

        private static void ReadAmountFilters()
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ka-GE");
            decimal Amount;
            using (PRILEVIA.FormDownloadOwnWaybills Own = new PRILEVIA.FormDownloadOwnWaybills(new OA_BusinessObject.DataBase(), new OA_InterfaceOptions.ORIS_Interface()))
            {
                Assert.True(Own.ConvertToDecimal("12.5", out Amount));
                Assert.Equal(12.5m, Amount);
                Assert.False(Own.ConvertToDecimal("abc", out Amount));
            }
            using (PRILEVIA.FormDownloadWaybill Form = new PRILEVIA.FormDownloadWaybill(new OA_BusinessObject.DataBase(), new OA_InterfaceOptions.ORIS_Interface()))
            {
                // The second screen is checked only for the dot-separated amount.
                Assert.True(Form.ConvertToDecimal("12.5", out Amount));
                Assert.Equal(12.5m, Amount);
            }
        }
    }
}
