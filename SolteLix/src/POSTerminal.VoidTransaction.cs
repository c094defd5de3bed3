using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OA_BusinessObject;
using GalmeBex;
using System;

namespace SolteLix
{
    public partial class POSTerminal
    {
        #region Current Featured Operations

        /// <summary>
        /// Method to check operation event status
        /// </summary>
        /// <returns></returns>
        private bool CheckVoidTransactionEventStatus()
        {
            // Keeps the result of the last ONTRNSTATUS event read, so a later non-approved status
            // overrides an earlier approval.
            var confirment = false;
            string _operationOutputParams;
            dynamic outputParams;
            // Drains the event queue: the loop ends when an event arrives with an empty or
            // whitespace eventName, or when no event payload can be read.
            do
            {
                if (!GetEvent(out _operationOutputParams))
                {
                    confirment = false;
                }
                // The payload is parsed even when GetEvent returned false; an empty payload ends
                // the loop with the current result.
                outputParams = JsonConvert.DeserializeObject(_operationOutputParams ?? string.Empty);
                if (outputParams == null)
                {
                    return confirment;
                }
                // Only transaction status events change the result; any other event is skipped.
                if (string.Compare(outputParams.eventName.Value, "ONTRNSTATUS", true) == 0)
                {
                    if (string.Compare(outputParams.properties.state.Value, "Approved", true) == 0)
                    {
                        confirment = true;
                    }
                    else
                    {
                        confirment = false;
                    }
                }
            }
            while (!string.IsNullOrWhiteSpace(outputParams.eventName.Value));
            return confirment;
        }

        /// <summary>
        /// Method to Void transaction operation
        /// </summary>
        /// <param name="_operationId"></param>
        /// <returns></returns>
        private bool VoidTransaction(String _operationId)
        {
            dynamic objectVoid = null;
            // The operation id is written as a quoted JSON string, and a null id is sent as an
            // empty string.
            string cmd = "{\r\n" +
                                    "\"header\":\r\n" +
                                    "{\r\n" +
                                    "    \"command\": \"VOID\"\r\n" +
                                    "},\r\n" +
                                    "\"params\":\r\n" +
                                    "{" +
                                    "    \"operationId\": " + JsonConvert.ToString(_operationId ?? string.Empty) + " " +
                                    "}\r\n" +
                                    "}";
            try
            {
                string er = MakeRequest("executeposcmd", "POST", cmd);
                // An empty reply counts as a failed void.
                if (string.IsNullOrWhiteSpace(er))
                {
                    return false;
                }
                objectVoid = JsonConvert.DeserializeObject(er);
                // Only a resultCode of OK, matched ignoring case, counts as success.
                return (string.Compare(objectVoid.resultCode.Value, "OK", true) == 0);
                
            }
            catch (Exception)
            {

                // Request and parse errors, including a missing resultCode, are reported as a
                // failed void.
                return false;
            }
        }
        #endregion

    }
}
