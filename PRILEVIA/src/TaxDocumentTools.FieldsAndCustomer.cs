/*
 * Looks up an organization by its tax identification code through an authenticated JSON POST to a
 * revenue service web API, and returns the organization's details through ref parameters.
 * ACCESS_TOKEN must be set before calling, because it becomes the bearer token. Status and
 * StatusText are overwritten on every call and keep the outcome of the last lookup for callers to
 * read. Errors are shown to the user in a message box instead of being thrown.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using GalmeBex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        /// <summary>
        /// Sent as the Bearer credential; an empty value still sends the header with no token after
        /// it.
        /// </summary>
        public string ACCESS_TOKEN = "";

        /// <summary>
        /// Holds "0" after a successful lookup, the service's own code on a rejected one, and "-1"
        /// when an exception is caught.
        /// </summary>
        public string Status = "";

        public string StatusText = "";

        public string INVOICE_ID = "";

        public string INVOICE_NUMBER = "";

        public string SELLER_ACTION = "";

        public string BUYER_ACTION = "";

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        private ORIS_Tools MyDORVOTRO_Tools = new ORIS_Tools();

        /// <summary>
        /// Returns true only when the service reports status "0". On false, the ref parameters keep
        /// whatever values the caller passed in.
        /// </summary>
        public bool GetCustomerByCode(string CustomerCode, ref string Tin, ref string Address, ref string IsVatPayer, ref string IsDiplomat, ref string UnID, ref string Name)
        {
            try
            {
                // This setting is process-wide, so every later request in the application also
                // uses TLS 1.2.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                WebRequest httpWebRequest = WebRequest.Create("https://eapi.rs.ge/Org/GetOrgInfoByTin");
                httpWebRequest.Method = "POST";
                httpWebRequest.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter1 = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // The customer code is concatenated directly into the JSON body as the Tin
                    // value.
                    string json1 = "{\"Tin\": \"" + CustomerCode + "\" }";
                    streamWriter1.Write(json1);
                }

                var httpResponse1 = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader1 = new StreamReader(httpResponse1.GetResponseStream()))
                {
                    string result = streamReader1.ReadToEnd();
                    dynamic jsonObj1 = JsonConvert.DeserializeObject(result);
                    // Read through dynamic binding, so a response without STATUS raises an
                    // exception that ends up in the catch block.
                    Status = jsonObj1.STATUS.ID;
                    StatusText = jsonObj1.STATUS.TEXT;
                    if (Status != "0") { MessageBox.Show(Status + " - " + StatusText, "GetCustomerByCode შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
                    {
                        Tin = jsonObj1.DATA.Tin;
                        Address = jsonObj1.DATA.Address;
                        IsVatPayer = jsonObj1.DATA.IsVatPayer;
                        IsDiplomat = jsonObj1.DATA.IsDiplomat;
                        UnID = jsonObj1.DATA.UnID;
                        Name = jsonObj1.DATA.Name;
                    }
                }
                return true;
            }
            catch(Exception EX)
            {
                // Marks a local failure, which callers can tell apart from codes returned by the
                // service.
                Status = "-1";
                StatusText = EX.Message;
                MessageBox.Show(EX.Message, "GetCustomerByCode try-catch error",MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

    }
}
