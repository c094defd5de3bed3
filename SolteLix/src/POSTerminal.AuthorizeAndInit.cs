/*
 * Builds JSON command bodies for a card payment terminal, posts them through MakeRequest, and
 * fills shared instance fields from the first row of an input DataSet. The Init methods set _uri,
 * _eventTimeout, _amount, _documentNr, _unlockText and _operationId, which later requests read, so
 * the matching Init call has to run first. Authorize and UnlockDevice report success only when the
 * reply's resultCode equals OK, ignoring case. An empty reply or any exception gives false. The
 * terminal endpoint is looked up in the registry under the bank name, with a local default.
 */
using System;
using System.Data;
using Newtonsoft.Json;

namespace SolteLix
{
    public partial class POSTerminal
    {
        /// <summary>
        /// Authorize POSTerminal
        /// </summary>
        /// <returns></returns>
        private Boolean Authorize()
        {
            // Kept dynamic so resultCode can be read from the parsed JSON without a typed model.
            dynamic response = null;

            // The body is assembled by concatenation. _amount goes in unquoted, so it is sent as a
            // JSON number in the minor units set by InitPayment. cashBackAmount is always 0.
            var authorizeRequest = "{\r\n" +
                                    "\"header\":\r\n" +
                                    "{\r\n" +
                                    "    \"command\": \"AUTHORIZE\"\r\n" +
                                    "},\r\n" +
                                    "\"params\":\r\n" +
                                    "{\r\n" +
                                    "    \"amount\": " + _amount + ", \"cashBackAmount\": 0,\r\n" +
                                    "    \"currencyCode\": \"981\",\r\n" +
                                    $"    \"documentNr\": \"{_documentNr}\" \r\n" +
                                    "}\r\n" +
                                   "}";

            try
            {
                String result = MakeRequest("executeposcmd", "POST", authorizeRequest);

                // A blank reply is treated as failure before parsing, so DeserializeObject is
                // never given empty text.
                if (String.IsNullOrWhiteSpace(result))
                {
                    return false;
                }

                response = JsonConvert.DeserializeObject(result);
                // Value gives the raw string of the JSON token, and the ignore-case compare also
                // accepts "ok". An exception from this dynamic access is turned into false by the
                // catch below.
                if (String.Compare(response.resultCode.Value, "OK", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Every exception becomes false, so callers only see a success flag.
                return false;
            }


        }


        /// <summary>
        /// Unlock POSTerminal display
        /// </summary>
        /// <param name="operation"> POS operation </param>
        /// <param name="ecrSoftwareVersion"> string with ECR software version </param>
        /// <returns></returns>
        private Boolean UnlockDevice(String operation, String ecrSoftwareVersion)
        {
            dynamic response = null;

            // Same envelope as Authorize, with the UNLOCKDEVICE command. operation,
            // ecrSoftwareVersion and _unlockText are placed inside quotes as given. Language,
            // operator fields, card technologies, source media and silentCardRead are fixed.
            var unlockRequest = "{\r\n" +
                                    "\"header\":\r\n" +
                                    "{\r\n" +
                                    "    \"command\": \"UNLOCKDEVICE\"\r\n" +
                                    "},\r\n" +
                                    "\"params\":\r\n" +
                                    "{\r\n" +
                                    "    \"posOperation\": \"" + operation + "\", \"amount\": " + _amount + ", \"cashBackAmount\": 0,\r\n" +
                                    "    \"currencyCode\": \"981\",\r\n" +
                                    "    \"idleText\": \"" + _unlockText + "\", \"language\": \"GE\",\r\n" +
                                    "    \"ecrVersion\": \"" + ecrSoftwareVersion + "\", \"operatorId\": \"Operator\",\r\n" +
                                    "    \"operatorName\": \"Name\",\r\n" +
                                    "    \"cardTechs\": [ \"IsoTypeA\", \"IsoTypeB\", \"Mifare1K\", \"Mifare4K\", \"MifareUL\" ],\r\n" +
                                    "    \"enabledTranSourceMedias\": [ \"MagnetSwipe\", \"EmvChip\", \"EmvContactless\", \"EmvQRCPS\", \"NFC\" ],\r\n" +
                                    "    \"silentCardRead\": false\r\n" +
                                    "}\r\n" +
                                   "}";

            try
            {
                String result = MakeRequest("executeposcmd", "POST", unlockRequest);

                if (String.IsNullOrWhiteSpace(result))
                {
                    return false;
                }

                response = JsonConvert.DeserializeObject(result);
                // Success is checked the same way as in Authorize.
                if (String.Compare(response.resultCode.Value, "OK", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Init variables before payment operation
        /// </summary>
        /// <param name="InDataset"></param>
        /// <returns></returns>
        private Boolean InitPayment(DataSet InDataset)
        {
            try
            {
                // Needs a table whose first row has non-blank BankName and Amount.
                // PrintOnPOSTerminalPrinter is not checked here. If it is missing or not a
                // boolean, Boolean.Parse throws and the catch returns false.
                if(InDataset.Tables.Count == 0 || String.IsNullOrWhiteSpace(InDataset.Tables[0].Rows[0]["BankName"].ToString()) || 
                   String.IsNullOrWhiteSpace(InDataset.Tables[0].Rows[0]["Amount"].ToString()))
                {
                    return false;
                }

                var bankName = InDataset.Tables[0].Rows[0]["BankName"].ToString();
                // The bank name is the registry value name that holds this bank's terminal
                // endpoint. Without it, the default endpoint is used.
                _uri = _myDorvotroTools.GetRegistry(bankName, @"http://localhost:6678/v103/", true, @"HKEY_CURRENT_USER\JaldaDor");
                _unlockText = _myDorvotroTools.GetRegistry("POSTerminalUnlockText", " ", true, @"HKEY_CURRENT_USER\JaldaDor");
                _lockText = _myDorvotroTools.GetRegistry("POSTerminalLockText", " ", true, @"HKEY_CURRENT_USER\JaldaDor");
                // The timeout is kept as a string, with a default of "1".
                _eventTimeout = _myDorvotroTools.GetRegistry("POSTerminalEventTimeout", "1", true, @"HKEY_CURRENT_USER\JaldaDor");

                // Converts to minor units. For example, "0.29" becomes 28.999999999999996 in
                // double arithmetic. Math.Round brings that to 29, where a plain cast would give
                // 28. Double.Parse uses the current culture.
                var amountDouble = Double.Parse(InDataset.Tables[0].Rows[0]["Amount"].ToString()) * 100;
                _amount = ((int)Math.Round(amountDouble)).ToString();
                // Each payment gets a fresh document number, which Authorize sends as documentNr.
                _documentNr = RandomString(20, 30);
                _printOnPOSTerminalPrinter = Boolean.Parse(InDataset.Tables[0].Rows[0]["PrintOnPOSTerminalPrinter"].ToString());
            }
            catch
            {
                // Any failure returns false. Fields assigned before the failing step keep their
                // new values.
                return false;
            }
            return true;
        }


        /// <summary>
        /// Init variables before close day operation
        /// </summary>
        /// <param name="InDataset"></param>
        /// <returns></returns>
        private Boolean InitCloseDay(DataSet InDataset)
        {
            // There is no try here, so an exception from the row lookup reaches the caller.
            if (InDataset.Tables.Count == 0 || String.IsNullOrWhiteSpace(InDataset.Tables[0].Rows[0]["BankName"].ToString()))
            {
                return false;
            }

            var bankName = InDataset.Tables[0].Rows[0]["BankName"].ToString();
            // Only the endpoint and timeout are refreshed. Amount, texts and document number keep
            // their previous values.
            _uri = _myDorvotroTools.GetRegistry(bankName, @"http://localhost:6678/v103/", true, @"HKEY_CURRENT_USER\JaldaDor");
            _eventTimeout = _myDorvotroTools.GetRegistry("POSTerminalEventTimeout", "1", true, @"HKEY_CURRENT_USER\JaldaDor");

            return true;
        }

        /// <summary>
        /// Init variables before cancel transaction operation
        /// </summary>
        /// <param name="InDataset"></param>
        /// <returns></returns>
        private Boolean InitCancelTransaction(DataSet InDataset)
        {
            // Cancelling also needs a non-blank OperationID in the first row.
            if (InDataset.Tables.Count == 0 || String.IsNullOrWhiteSpace(InDataset.Tables[0].Rows[0]["BankName"].ToString()) || String.IsNullOrWhiteSpace(InDataset.Tables[0].Rows[0]["OperationID"].ToString()))
            {
                return false;

            }

            var bankName = InDataset.Tables[0].Rows[0]["BankName"].ToString();
            _uri = _myDorvotroTools.GetRegistry(bankName, @"http://localhost:6678/v103/", true, @"HKEY_CURRENT_USER\JaldaDor");
            _eventTimeout = _myDorvotroTools.GetRegistry("POSTerminalEventTimeout", "1", true, @"HKEY_CURRENT_USER\JaldaDor");
            // Stored for the cancel request to reference the earlier transaction.
            _operationId = InDataset.Tables[0].Rows[0]["OperationID"].ToString();

            return true;
        }
    }

}
