/*
 * Reads events from the terminal and closes its session, using GetEvent and MakeRequest. Both
 * event methods deserialize each event as JSON and keep reading until an event has a blank
 * eventName, which marks the queue as empty. ClosePos posts "closepos" and reports whether
 * resultCode is OK.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

using GalmeBex;
using System.Net.NetworkInformation;
using OA_BusinessObject;

namespace SolteLix 
{
    public partial class POSTerminal
    {
        /// <summary>
        /// Drains the terminal's event queue and reports whether any event read was named ONPRINT,
        /// compared case-insensitively; the printed text is kept as the receipt.
        /// </summary>
        private bool CheckOnPrintEvent()
        {
            bool Result = false;
            string pEvent;
            dynamic pResultEvent;

            do
            {
                // A failed read returns false at once, even if an ONPRINT event was already seen
                // in this pass.
                if (!GetEvent(out pEvent))
                {
                    return false;
                }

                pResultEvent = JsonConvert.DeserializeObject(pEvent);

                if (string.Compare(pResultEvent.eventName.Value, "ONPRINT", true) == 0)
                {
                    Result = true;
                    // If several ONPRINT events are queued, the receipt text of the last one is
                    // the one kept.
                    _receiptText = pResultEvent.properties.receiptText.Value;
                }
            }
            while (!string.IsNullOrWhiteSpace(pResultEvent.eventName.Value));

            return Result;
        }
        /// <summary>
        /// Discards every queued event and returns true only when reading reached an event with a
        /// blank eventName.
        /// </summary>
        private bool FreeEventQueue()
        {
            string pEvent;
            dynamic pResultEvent;

            do
            {
                if (!GetEvent(out pEvent))
                {
                    return false;
                }

                pResultEvent = JsonConvert.DeserializeObject(pEvent);
            }
            while (!string.IsNullOrWhiteSpace(pResultEvent.eventName.Value));

            return true;
        }
        private bool ClosePos()
        {
            dynamic pResultJson = null;
            string pParam = "";
            try
            {
                string pResult = MakeRequest("closepos", "POST", (pParam));
                if (string.IsNullOrWhiteSpace(pResult))
                {
                    return false;
                }
                pResultJson = JsonConvert.DeserializeObject(pResult);

                // The result code is compared to "OK" ignoring case, so "ok" also counts as
                // success.
                return string.Compare(pResultJson.resultCode.Value, "OK", true) == 0;
            }
            catch (Exception)
            {

                // Any exception is reported as a plain false, including one thrown when the
                // response has no resultCode.
                return false;
            }
        }

    }

}
