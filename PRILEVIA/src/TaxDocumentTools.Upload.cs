/*
 * Posts a JSON invoice body to a remote tax service with a bearer token, either saving it or
 * activating it, then copies the reply's status and invoice fields into the class's shared state.
 * A nonzero status or any exception is shown in a message box and returns false; success returns
 * true with INVOICE_ID, INVOICE_NUMBER, SELLER_ACTION and BUYER_ACTION filled.
 */
using System;
using System.Windows.Forms;

using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using System.ServiceModel;
using System.ServiceModel.Channels;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        public bool UploadDocument(string DocumentBody, bool ActivateDocument)
        {
            try
            {
                // This sets TLS 1.2 for the whole process through ServicePointManager, not only
                // for this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string URL;
                URL = "https://eapi.rs.ge/Invoice/SaveInvoice";
                if (ActivateDocument) { URL = "https://eapi.rs.ge/Invoice/ActivateInvoice"; }

                WebRequest request = WebRequest.Create(URL);
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);

                request.ContentType = "application/json";
                // The writer is disposed before GetResponse so the body is flushed and the request
                // stream is closed first.
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    string requestString = DocumentBody;
                    streamWriter.Write(requestString);
                }

                var response = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var responseText = streamReader.ReadToEnd();
                    dynamic d = JsonConvert.DeserializeObject(responseText);

                    // Status and StatusText are set before the check, so callers can still read
                    // the service's code and text after a false return.
                    Status = d.STATUS.ID;
                    StatusText = d.STATUS.TEXT;

                    if (Status != "0")
                    {
                        MessageBox.Show(Status + " - " + StatusText,
                        "UploadDocument შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    INVOICE_ID = d.DATA.INVOICE_ID;
                    INVOICE_NUMBER = d.DATA.INVOICE_NUMBER;
                    if (INVOICE_NUMBER == "0") { INVOICE_NUMBER = ""; }
                    SELLER_ACTION = d.DATA.SELLER_ACTION;
                    BUYER_ACTION = d.DATA.BUYER_ACTION;
                }
            }
            catch (Exception ex)
            {
                // An exception raised here is recorded as status -1, with the exception message as
                // its text.
                Status = "-1";
                StatusText = ex.Message;
                CheckWindowsVertion();
                MessageBox.Show(ex.Message,
                    "UploadDocument try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            };
            return true;
        }
    }
}
