/*
 * Records a buyer payment sent by HTTP PUT and splits it into a cash amount, a card amount and a
 * list of POS terminal rows. LogOn.Connect first checks the request token and receives the
 * DataBase connection and the API key id by reference. After that the optional request fields are
 * copied into locals, a terminals DataTable is built, and everything goes to BuyerPayment.Payment
 * in one call. On success the response is 200 with the created transaction ids joined by commas. A
 * failed logon, a false save or an exception returns 400 with the list from Tools.CombineErrors.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class BuyerPaymentController : ControllerBase
    {
        private readonly ILogger<BuyerPaymentController> _logger;
        
        public BuyerPaymentController(ILogger<BuyerPaymentController> logger) => _logger = logger;
        
        // PUT: api/BuyerPayment
        [HttpPut]
        [ProducesResponseType(200)]
        public async Task<IActionResult> BuyerPayment(BuyerPaymentAdd BuyerPaymentPars)
        {
            DataBase con;
            string sql = "";
            string LogOnSQL = "";
            string LogOnOA_APIKeysID = "";
            // Nullable request fields fall back to these values, so an omitted debtor/creditor id
            // or amount reaches Payment as 0 rather than null.
            int DebitorCreditorID=0;
            double CashAmount=0, CardaAmount=0;
            DataTable tbPosTerminals;
            int SupplyOperationOA_TransactionID = 0;
            string ManufacturingOA_TransactionsID = "";
            // A payment sent without a date is stamped with the server's local time when the
            // request is handled.
            DateTime? PaymentDate = DateTime.Now;
            string Comment="";
            int DocumentNumber=0;
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();

            con = new DataBase();

            // The business object is created before the try block so the shared cleanup after the
            // catch can dispose it on the failure paths.
            OA_BusinessObject.BuyerPayment PM = new OA_BusinessObject.BuyerPayment();
            PM.FromWebAPI = true;
            Tools To = new Tools();

            LogOn LO = new LogOn();
            try
            {
                // Nothing is read from the request until Connect succeeds; when it returns false
                // the method goes straight to the error response below.
                if (LO.Connect(BuyerPaymentPars.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    if (BuyerPaymentPars.OA_DebitorCreditorID != null) DebitorCreditorID = BuyerPaymentPars.OA_DebitorCreditorID.Value;
                    if (BuyerPaymentPars.CashAmount != null) CashAmount = (double)BuyerPaymentPars.CashAmount.Value;
                    if (BuyerPaymentPars.CardAmount != null) CardaAmount = (double)BuyerPaymentPars.CardAmount.Value;
                    if (BuyerPaymentPars.SupplyOperationOA_TransactionID != null) SupplyOperationOA_TransactionID = BuyerPaymentPars.SupplyOperationOA_TransactionID.Value;
                    if (BuyerPaymentPars.ManufacturingOA_TransactionsID != null) ManufacturingOA_TransactionsID = BuyerPaymentPars.ManufacturingOA_TransactionsID;
                    if (BuyerPaymentPars.PaymentDate != null) PaymentDate = BuyerPaymentPars.PaymentDate.Value;
                    if (BuyerPaymentPars.Comment != null) Comment = BuyerPaymentPars.Comment;
                    if (BuyerPaymentPars.DocumentNumber != null) DocumentNumber = BuyerPaymentPars.DocumentNumber.Value;

                    // The fetched table is used for its columns: Clear removes every row it came
                    // back with, so Payment sees only the request's terminals, in request order.
                    tbPosTerminals = PM.GetDataTableTerminals(con);
                    tbPosTerminals.Clear();
                    // A request with an empty terminal list passes an empty table; a null list
                    // throws here and is reported through the catch block.
                    if (BuyerPaymentPars.POSTerminals.Count > 0)
                    {
                        for (int i = 0; i <= BuyerPaymentPars.POSTerminals.Count - 1; i++)
                        {
                            DataRow r;
                            r = tbPosTerminals.NewRow();
                            tbPosTerminals.Rows.Add(r);
                            // Ik is the index of the row just added, so for the third terminal (i
                            // = 2) it is 2; a null request field leaves that column at its
                            // default.
                            int Ik = tbPosTerminals.Rows.Count - 1;
                            if (BuyerPaymentPars.POSTerminals[i].OA_POSTerminalsID != null) tbPosTerminals.Rows[Ik]["OA_POSTerminalsID"] = BuyerPaymentPars.POSTerminals[i].OA_POSTerminalsID.Value;
                            if (BuyerPaymentPars.POSTerminals[i].OA_BanksID != null) tbPosTerminals.Rows[Ik]["OA_BanksID"] = BuyerPaymentPars.POSTerminals[i].OA_BanksID.Value;
                            if (BuyerPaymentPars.POSTerminals[i].OA_AccountsID != null) tbPosTerminals.Rows[Ik]["OA_AccountsID"] = BuyerPaymentPars.POSTerminals[i].OA_AccountsID.Value;
                            if (BuyerPaymentPars.POSTerminals[i].Comment != null) tbPosTerminals.Rows[Ik]["Comment"] = BuyerPaymentPars.POSTerminals[i].Comment;
                            if (BuyerPaymentPars.POSTerminals[i].BankCode != null) tbPosTerminals.Rows[Ik]["Bank code"] = BuyerPaymentPars.POSTerminals[i].BankCode;
                            if (BuyerPaymentPars.POSTerminals[i].Bank != null) tbPosTerminals.Rows[Ik]["Bank"] = BuyerPaymentPars.POSTerminals[i].Bank;
                            if (BuyerPaymentPars.POSTerminals[i].Account != null) tbPosTerminals.Rows[Ik]["Account"] = BuyerPaymentPars.POSTerminals[i].Account;
                            if (BuyerPaymentPars.POSTerminals[i].AccountName != null) tbPosTerminals.Rows[Ik]["Account name"] = BuyerPaymentPars.POSTerminals[i].AccountName;
                            if (BuyerPaymentPars.POSTerminals[i].Check != null) tbPosTerminals.Rows[Ik]["Check"] = BuyerPaymentPars.POSTerminals[i].Check.Value;
                            if (BuyerPaymentPars.POSTerminals[i].Amount != null) tbPosTerminals.Rows[Ik]["Amount"] = (double)BuyerPaymentPars.POSTerminals[i].Amount.Value;
                            if (BuyerPaymentPars.POSTerminals[i].PosTerminalResult != null) tbPosTerminals.Rows[Ik]["PosTerminalResult"] = BuyerPaymentPars.POSTerminals[i].PosTerminalResult.Value;
                            if (BuyerPaymentPars.POSTerminals[i].PosTerminalOperationID != null) tbPosTerminals.Rows[Ik]["PosTerminalOperationID"] = BuyerPaymentPars.POSTerminals[i].PosTerminalOperationID;
                        }
                    }


                    bool Saved = PM.Payment(con, DebitorCreditorID, CashAmount, CardaAmount, tbPosTerminals, SupplyOperationOA_TransactionID, ManufacturingOA_TransactionsID, PaymentDate, Comment, DocumentNumber);

                    if (Saved)
                    {
                        ReturnIDs rIDs = new ReturnIDs();
                        // Cash id first, then card ids: a cash id of 15 and a card value of "16"
                        // give "15,16"; a cash id of 0 adds nothing.
                        if (PM.CashOA_TransactionID != 0)
                        {
                            rIDs.ID = PM.CashOA_TransactionID.ToString();
                        }
                        // CardOA_TransactionID is a string, so an empty string rather than 0 means
                        // no card transaction is reported.
                        if (PM.CardOA_TransactionID != "")
                        {
                            if (rIDs.ID != "") rIDs.ID += ",";
                            rIDs.ID += PM.CardOA_TransactionID.ToString();
                        }
                        rIDs.IDFieldName = "OA_TransactionsID";

                        // The success path releases the object and connection itself and returns
                        // here, so the shared cleanup below runs only for failures.
                        PM.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rIDs);
                    }
                    else
                    {
                        PM.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded through AddError against the connection, and
                // control continues to the shared error response.
                To.AddError(con, -1, ex.Message, "", "", "BuyerPaymentsController", "PutBuyerPayment", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false save or an exception; the error list is built
            // while con is still open, before the cleanup.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);

            PM.Dispose();
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

    }
}
