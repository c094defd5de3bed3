/*
 * Waits for a terminal transaction to finish by long-polling an event endpoint until an approved
 * status and a receipt have both arrived. GetEvent fetches one event per pass, and
 * FillTransactionStatusEventData parses it and stores the operation id and receipt text in shared
 * fields.
 */
using System;
using Dynamic = System.Dynamic;
using System.Windows.Forms;
using GalmeBex;
using Newtonsoft.Json;



namespace SolteLix
{
    public partial class POSTerminal
    {
        private bool FillTransactionStatusEventData()
        {
            string responseBody;
            // Either event kind adds one and the loop ends at two, so two receipts or two
            // approvals would also end it.
            int numOfStatus = 0;
            do
            {
                if (!GetEvent(out responseBody))
                    return false;

                dynamic responseJson = JsonConvert.DeserializeObject(responseBody);

                if (String.Compare(responseJson.eventName.Value, "ONTRNSTATUS", true) == 0)
                {
                    _operationId = responseJson.properties.operationId.Value;
                    if (String.Compare(responseJson.properties.state.Value, "Approved", true) == 0)
                    {
                        numOfStatus++;

                    }
                    else
                    {
                        // Any other state ends the wait at once, while events with other names are
                        // skipped.
                        return false;
                    }
                }
                else if (String.Compare(responseJson.eventName.Value, "ONPRINT", true) == 0)
                {
                    _receiptText = responseJson.properties.receiptText.Value;
                    numOfStatus++;
                }
            } while (numOfStatus != 2);

            return true;
        }

        private bool GetEvent(out string responseBody)
        {
            responseBody = "";

            try
            {
                // Passes _eventTimeout as the long-polling timeout for a single event.
                responseBody = MakeRequest("getEvent?longPollingTimeout=" + _eventTimeout, "GET", "");
                if (string.IsNullOrWhiteSpace(responseBody))
                {
                    return false;
                }

            }
            catch (Exception e)
            {
                // Errors are shown rather than rethrown, so callers only see false.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}
