/*
 * Stamps the waybill with the seller unit and user IDs, serializes it to XML, then calls the
 * revenue service's SOAP client up to three times: save, then send, then close. Each call runs
 * only if the one before it succeeded. The public fields record how far the upload got, so a
 * caller reads them after awaiting UploadWaybill.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using OAWebAPI.Models;
using RevenueServiceReference;

namespace OAWebAPI
{
    /// <summary>
    /// Uploads a waybill to the revenue service: saves it, then activates it (Action 1) or
    /// activates and closes it (Action 2). What the service refuses lands in ErrorMessages.
    /// </summary>
    public class WaybillFunctions
    {
        /// <summary>
        /// Refusals are appended here, at most one per call. Stages that had already succeeded keep
        /// their values in WaybillID, WaybillNumber and Status.
        /// </summary>
        public List<string> ErrorMessages = new List<string>();
        public int WaybillID = 0;
        public string WaybillNumber = "";
        /// <summary>
        /// Status is 0 after a save only, 1 after a successful send and 2 after a successful close.
        /// </summary>
        public int Status = 0;

        public async Task UploadWaybill(WAYBILL Input, int UnID, int UserID)
        {
            Input.SELER_UN_ID = UnID;
            Input.S_USER_ID = UserID;
            XmlDocument Document = new XmlDocument();
            // The namespace set containing only XmlQualifiedName.Empty stops the serializer from
            // adding xsi and xsd declarations. Only the resulting root element is sent to
            // save_waybillAsync.
            using (XmlWriter Writer = Document.CreateNavigator().AppendChild())
                new XmlSerializer(typeof(WAYBILL)).Serialize(Writer, Input, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));

            WayBillsSoapClient Client = new WayBillsSoapClient(WayBillsSoapClient.EndpointConfiguration.WayBillsSoap, GlobalData.RevenueServiceURL);
            XmlElement Saved = (await Client.save_waybillAsync(Input.RSUserName, Input.RSPassword, Document.DocumentElement)).Body.save_waybillResult;
            int SaveStatus = int.Parse(Saved["STATUS"].InnerText);
            // A negative STATUS means the save was refused. In that case WaybillID stays 0 and no
            // further call is made.
            if (SaveStatus < 0)
            {
                ErrorMessages.Add("Revenue service refused the waybill (" + SaveStatus + ") !");
                return;
            }
            WaybillID = int.Parse(Saved["ID"].InnerText);
            if (Input.Action >= 1)
            {
                string Number = (await Client.send_waybillAsync(Input.RSUserName, Input.RSPassword, WaybillID)).Body.send_waybillResult;
                // The send result is text. An empty result or one starting with "-" counts as a
                // refusal, and that text goes into the message.
                if (string.IsNullOrEmpty(Number) || Number.StartsWith("-"))
                {
                    ErrorMessages.Add("Revenue service did not activate the waybill (" + Number + ") !");
                    return;
                }
                WaybillNumber = Number;
                Status = 1;
            }
            if (Input.Action == 2)
            {
                int Closed = (await Client.close_waybillAsync(Input.RSUserName, Input.RSPassword, WaybillID)).Body.close_waybillResult;
                // The close call succeeds only when it returns exactly 1.
                if (Closed != 1)
                {
                    ErrorMessages.Add("Revenue service did not close the waybill (" + Closed + ") !");
                    return;
                }
                Status = 2;
            }
        }
    }
}
