/*
 * Drives a payment terminal through three public operations: taking a card payment, closing the
 * business day, and voiding a transaction, each reported back as a DataSet built by ResultDataSet
 * from a success flag and message. Every operation first validates its input through its own Init
 * method, then gets an access token from OpenPos into the shared _accessToken field and unlocks
 * the device before sending any further commands. The steps run in a fixed order, and the first
 * fatal failure returns at once with a false result. Payment and void finish by locking the device
 * again, while day close instead closes the connection and blanks the stored token in the
 * registry.
 */
using System;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace SolteLix
{
    public partial class POSTerminal
    {
        /// <summary>
        /// Replaced by OpenPos at the start of every public operation; an empty or whitespace value
        /// aborts that operation before the device is touched.
        /// </summary>
        private string _accessToken = string.Empty;
        /// <summary>
        /// Read only by MakePayment, where it decides whether the receipt is printed on the
        /// terminal after an approved transaction.
        /// </summary>
        private bool _printOnPOSTerminalPrinter;

        public System.Data.DataSet MakePayment(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DataSet InDataset)
        {
            // Starts as success and is replaced only by outcomes that do not stop the flow; fatal
            // errors return a fresh failure tuple instead.
            Tuple<bool, string> result = new Tuple<bool, string>(true, "Ok");

            if (!InitPayment(InDataset))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Incorrect input data."));
            }

            _accessToken = OpenPos();
            if (string.IsNullOrWhiteSpace(_accessToken))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Access Token is empty."));
            }

            // AUTHORIZE mode is the only unlock here that is followed by WaitCard; a missing card
            // or a user cancel ends the payment before Authorize runs.
            if (UnlockDevice("AUTHORIZE", "JaldaDor 7"))
            {
                if (!WaitCard())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "No card or canceled by user."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Error unlocking device."));
            }

            if (Authorize())
            {
                if (!FillTransactionStatusEventData())
                {
                    // A declined transaction does not return early: Item1 becomes false, so
                    // printing is skipped, but the document is still closed and the device locked
                    // below.
                    result = new Tuple<bool, string>(false, "Transaction not approved.");
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Unable to make payment."));
            }

            if (_printOnPOSTerminalPrinter && result.Item1)
            {
                if (Print())
                {
                    if (!FreeEventQueue())
                    {
                        // Item1 stays true because the payment itself went through; only the
                        // message reports the printer-side problem.
                        result = new Tuple<bool, string>(true, "Can not empty event queue.");
                    }
                }
                else
                {
                    result = new Tuple<bool, string>(true, "Unable to print.");
                }
            }

            // Runs whether or not the transaction was approved, and a failure here or in the queue
            // flush replaces any earlier decline or print message.
            if (CloseDoc())
            {
                if (!FreeEventQueue())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "Can not empty event queue."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not close document."));
            }

            if (!LockDevice())
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not lock device."));
            }

            return ResultDataSet(result);
        }

        private bool Print()
        {
            dynamic jsonResult = null;
            // Each value goes through JsonConvert.ToString, which writes it as an escaped JSON
            // literal, so receipt text containing quotes or line breaks keeps the request body
            // valid.
            string jsonString = @"{
                                    ""header"":
                                    {
                                        ""command"": ""PRINT""
                                    },
                                    ""params"":
                                    {
                                        ""documentNr"": " + JsonConvert.ToString(_documentNr) + @", ""receiptText"": " + JsonConvert.ToString(_receiptText) + @" 
                                    }
                                   }";
            try
            {
                string resultString = MakeRequest("executeposcmd", "POST", jsonString);
                if (string.IsNullOrWhiteSpace(resultString))
                {
                    return false;
                }

                jsonResult = JsonConvert.DeserializeObject(resultString);
                // Compared case-insensitively; a response without resultCode throws inside the
                // dynamic access and is reported as false by the catch below.
                return string.Compare(jsonResult.resultCode.Value, "OK", true) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public System.Data.DataSet CloseDayAndConnection(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DataSet InDataset)
        {
            Tuple<bool, string> result = new Tuple<bool, string>(true, "Ok");
            if (!InitCloseDay(InDataset))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Incorrect input data."));
            }

            _accessToken = OpenPos();
            if (string.IsNullOrWhiteSpace(_accessToken))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Access Token is empty."));
            }

            // NOOPERATION unlock needs no card; the event queue is emptied first so CloseDay
            // starts with no pending events.
            if (UnlockDevice("NOOPERATION", "JaldaDor 7"))
            {
                if (!FreeEventQueue())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "Can not empty event queue."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not unlock device."));
            }

            // Closing counts only when the command is accepted and CheckOnPrintEvent then
            // succeeds; both failures give the same message.
            if (CloseDay())
            {
                if (!CheckOnPrintEvent())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "Can not close day."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not close day."));
            }

            if (!ClosePos())
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not close connection."));
            }

            // The stored token is blanked only after ClosePos succeeds, so any earlier failure
            // leaves the registry value as it was.
            _myDorvotroTools.SetRegistry("POSTerminalAccessToken", "", @"HKEY_CURRENT_USER\JaldaDor");

            return ResultDataSet(result);

        }

        public System.Data.DataSet CancelTransaction(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, DataSet InDataset)
        {
            Tuple<bool, string> result = new Tuple<bool, string>(true, "Ok");

            if (!InitCancelTransaction(InDataset))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Incorrect input data."));
            }

            _accessToken = OpenPos();
            if (string.IsNullOrWhiteSpace(_accessToken))
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Access Token is empty."));
            }

            if (UnlockDevice("NOOPERATION", "JaldaDor 7"))
            {
                if (!FreeEventQueue())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "Can not empty event queue."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not unlock device."));
            }

            // Voiding succeeds only when the command is accepted and
            // CheckVoidTransactionEventStatus then reports success; either failure returns the
            // same message.
            if (VoidTransaction(_operationId))
            {
                if (!CheckVoidTransactionEventStatus())
                {
                    return ResultDataSet(new Tuple<bool, string>(false, "Can not void transaction."));
                }
            }
            else
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not void transaction."));
            }

            // Unlike MakePayment, no document is closed here before locking, and the device is
            // locked only after the void has been confirmed.
            if (!LockDevice())
            {
                return ResultDataSet(new Tuple<bool, string>(false, "Can not lock device."));
            }

            return ResultDataSet(result);
        }
    }
}
