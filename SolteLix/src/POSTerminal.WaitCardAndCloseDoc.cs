using System;
namespace SolteLix
{
    public partial class POSTerminal
    {
        /// <summary>
        /// Wait for readig card
        /// </summary>
        private bool WaitCard()
        {
            //teraz cekaj na spravu s kartou
            String response;
            // Events are read one at a time until a card event, a keyboard FR event, a failed read
            // or the deadline ends the wait.
            dynamic status;
            DateTime startTime = DateTime.Now;
            // The deadline is set once, 120 seconds after entry.
            DateTime stopTime = startTime.AddSeconds(120); // 2 minuty od prc. EVT
            do
            {
                // A failed read ends the wait with false and is not retried.
                if (!GetEvent(out response))
                {
                    return false;
                }
                status = Newtonsoft.Json.JsonConvert.DeserializeObject(response);
                // Event names are matched case-insensitively.
                if (String.Compare(status.eventName.Value, "ONCARD", true) == 0)
                {                    
                    return true;
                }
                // Other keys and events are ignored, and the loop reads again.
                if (String.Compare(status.eventName.Value, "ONKBD", true) == 0 && String.Compare(status.properties.kbdKey.Value, "FR", true) == 0)
                {
                    return false;
                }
                // startTime now holds the current time, so the deadline is checked only after each
                // event; a non-ending event at 119 s still leads to another read.
                startTime = DateTime.Now;
            } while (stopTime > startTime);
            return false;
        }

        private bool CloseDoc()
        {
            dynamic status = null;
            // The stored operation id goes in as a one-element operations array.
            String requestBody = @"{
                                    ""header"":
                                    {
                                        ""command"": ""CLOSEDOC""
                                    },
                                    ""params"":
                                    {
                                        ""operations"": [""" + _operationId + @"""], ""documentNr"": """ + _documentNr + @""" 
                                    }
                                   }";
            try
            {
                String jsonResult = MakeRequest("executeposcmd", "POST", requestBody);

                // An empty or whitespace-only reply fails before parsing.
                if (System.String.IsNullOrWhiteSpace(jsonResult))
                {
                    return false;
                }
                status = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonResult);
                return ((bool)(String.Compare(status.resultCode.Value, "OK", true) == 0));

            }
            catch (Exception)
            {
                // Any exception, from the request, the parse or a missing resultCode, becomes
                // false.
                return false;
            }
        }
    }
}
