/*
 * Provides add, update and delete endpoints for bank transfer transactions through the
 * BankTransfers business object, after LogOn.Connect authenticates the request token. Add and
 * update share one field mapping: every request property that is non-null is copied onto the new
 * or loaded transaction, so omitted fields keep their default or stored values. When
 * CreateAccountingEntries is true, the entry table is emptied and CreateTransactionEntries runs
 * before Update saves the transaction; if it fails, nothing is saved. Success returns a ReturnID
 * with 200. Every failure merges the errors recorded on the DataBase object with the logon data
 * and returns 400 after closing the connection.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class BankTransferController : ControllerBase
    {
        private readonly ILogger<BankTransferController> _logger;

        /// <summary>
        /// ASP.NET Core builds a controller for each request and supplies the logger through
        /// dependency injection.
        /// </summary>
        public BankTransferController(ILogger<BankTransferController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adds a new Bank Transfer
        /// </summary>
        /// <param name="BankTransfer">BankTransfer</param>
        /// <returns>ReturnID with the AutoNumber Identification of the added BankTransfer and Error description if occure</returns>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///  "token": "YOUR_TOKEN",<br />
        ///  "additionalInfo": "", "amount":0.01, "bankAccount":"", "bankAccountName":"", "bankAccountsID":0, "comment":"",
        ///  "costCentreName":"", "documentDate":"", "documentNumber":"", "oa_CostCentreID":0, "oa_StatusID":0, "payer":"",
        /// "payerBankAccount":"", "payerBankCode":"", "payerBankID":0, "payerBankName":"", "payerCode":"",
        /// "receiver":"", "receiverBankAccount":"", "receiverBankCode":"", "receiverBankID":0, "receiverBankName":"", "receiverCode":"",
        /// "receiverID":0, "receiverParentAccount":"", "receiverParentAccountName":"", "receiverParentAccountsID":0,
        /// "status":"", "taxPayerCode":"", "taxPayerName":"", "treasuryCode":"", "createAccountingEntries":false<br />
        ///}<br />
        /// </remarks>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the added BankTransfer 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        [HttpPost]
        public async Task<ActionResult> PostBankTransfer(BankTransferAdd bankTransfer)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // The connection object is created outside the try block, so the catch and the
            // trailing error path can always record errors on it and close it.
            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect authenticates the token and opens dtb, which it may replace because it
                // is passed by ref. A false result falls through to the shared 400 path with the
                // logon output in returnData.
                if (logOn.Connect(bankTransfer.Token, ref dtb, ref returnData))
                {
                    BankTransfers bankTransfers = new BankTransfers();

                    // AddNew must run before any field is assigned, so that the assignments below
                    // are written to the new transaction bound to dtb.
                    bankTransfers.AddNew(dtb, "");
                    // Every block from here follows one rule: a null request value means not
                    // supplied, so the property keeps the value AddNew gave it.
                    if (bankTransfer.AdditionalInfo != null)
                    {
                        bankTransfers.AdditionalInfo = bankTransfer.AdditionalInfo;
                    }
                    // The explicit cast unwraps the nullable amount, which the check has just
                    // shown to be non-null, and converts it to the double that BankTransfers
                    // expects.
                    if (bankTransfer.Amount != null)
                    {
                        bankTransfers.Amount = (double)bankTransfer.Amount;
                    }
                    if (bankTransfer.BankAccount != null)
                    {
                        bankTransfers.BankAccount = bankTransfer.BankAccount;
                    }
                    if (bankTransfer.BankAccountName != null)
                    {
                        bankTransfers.BankAccountName = bankTransfer.BankAccountName;
                    }
                    // Nullable IDs are read through Value only after the null check, so reading
                    // them cannot throw InvalidOperationException.
                    if (bankTransfer.BankAccountsID != null)
                    {
                        bankTransfers.BankAccountsID = bankTransfer.BankAccountsID.Value;
                    }
                    if (bankTransfer.Comment != null)
                    {
                        bankTransfers.Comment = bankTransfer.Comment;
                    }
                    if (bankTransfer.CostCentreName != null)
                    {
                        bankTransfers.CostCentreName = bankTransfer.CostCentreName;
                    }
                    // DocumentDate is nullable, and its Value is read only once the null check has
                    // passed.
                    if (bankTransfer.DocumentDate != null)
                    {
                        bankTransfers.DocumentDate = bankTransfer.DocumentDate.Value;
                    }
                    // DocumentNumber in the request maps to TransactionDocumentNumber. This is the
                    // only property in the mapping whose name differs between the request and
                    // BankTransfers.
                    if (bankTransfer.DocumentNumber != null)
                    {
                        bankTransfers.TransactionDocumentNumber = bankTransfer.DocumentNumber;
                    }
                    if (bankTransfer.OA_CostCentreID != null)
                    {
                        bankTransfers.OA_CostCentreID = bankTransfer.OA_CostCentreID.Value;
                    }
                    // OA_StatusID and Status are copied independently, and nothing here reconciles
                    // them when both are supplied with different values.
                    if (bankTransfer.OA_StatusID != null)
                    {
                        bankTransfers.OA_StatusID = bankTransfer.OA_StatusID.Value;
                    }
                    // Payer fields: name, bank account, bank code, bank ID, bank name and payer
                    // code. Each is copied only when it is present.
                    if (bankTransfer.Payer != null)
                    {
                        bankTransfers.Payer = bankTransfer.Payer;
                    }
                    if (bankTransfer.PayerBankAccount != null)
                    {
                        bankTransfers.PayerBankAccount = bankTransfer.PayerBankAccount;
                    }
                    if (bankTransfer.PayerBankCode != null)
                    {
                        bankTransfers.PayerBankCode = bankTransfer.PayerBankCode;
                    }
                    if (bankTransfer.PayerBankID != null)
                    {
                        bankTransfers.PayerBankID = bankTransfer.PayerBankID.Value;
                    }
                    if (bankTransfer.PayerBankName != null)
                    {
                        bankTransfers.PayerBankName = bankTransfer.PayerBankName;
                    }
                    if (bankTransfer.PayerCode != null)
                    {
                        bankTransfers.PayerCode = bankTransfer.PayerCode;
                    }
                    // Receiver fields mirror the payer fields and add ReceiverID and the parent
                    // account fields.
                    if (bankTransfer.Receiver != null)
                    {
                        bankTransfers.Receiver = bankTransfer.Receiver;
                    }
                    if (bankTransfer.ReceiverBankAccount != null)
                    {
                        bankTransfers.ReceiverBankAccount = bankTransfer.ReceiverBankAccount;
                    }
                    if (bankTransfer.ReceiverBankCode != null)
                    {
                        bankTransfers.ReceiverBankCode = bankTransfer.ReceiverBankCode;
                    }
                    if (bankTransfer.ReceiverBankID != null)
                    {
                        bankTransfers.ReceiverBankID = bankTransfer.ReceiverBankID.Value;
                    }
                    if (bankTransfer.ReceiverBankName != null)
                    {
                        bankTransfers.ReceiverBankName = bankTransfer.ReceiverBankName;
                    }
                    if (bankTransfer.ReceiverCode != null)
                    {
                        bankTransfers.ReceiverCode = bankTransfer.ReceiverCode;
                    }
                    if (bankTransfer.ReceiverID != null)
                    {
                        bankTransfers.ReceiverID = bankTransfer.ReceiverID.Value;
                    }
                    // The parent account is given by text, by name and by ID, and each of the
                    // three is copied only when it is present.
                    if (bankTransfer.ReceiverParentAccount != null)
                    {
                        bankTransfers.ReceiverParentAccount = bankTransfer.ReceiverParentAccount;
                    }
                    if (bankTransfer.ReceiverParentAccountName != null)
                    {
                        bankTransfers.ReceiverParentAccountName = bankTransfer.ReceiverParentAccountName;
                    }
                    if (bankTransfer.ReceiverParentAccountsID != null)
                    {
                        bankTransfers.ReceiverParentAccountsID = bankTransfer.ReceiverParentAccountsID.Value;
                    }
                    if (bankTransfer.Status != null)
                    {
                        bankTransfers.Status = bankTransfer.Status;
                    }
                    if (bankTransfer.TaxPayerCode != null)
                    {
                        bankTransfers.TaxPayerCode = bankTransfer.TaxPayerCode;
                    }
                    if (bankTransfer.TaxPayerName != null)
                    {
                        bankTransfers.TaxPayerName = bankTransfer.TaxPayerName;
                    }
                    if (bankTransfer.TreasuryCode != null)
                    {
                        bankTransfers.TreasuryCode = bankTransfer.TreasuryCode;
                    }
                    // CreateAccountingEntries is a nullable bool. Null and false both skip entry
                    // creation, and only true enters this branch.
                    if (bankTransfer.CreateAccountingEntries != null)
                    {
                        if (bankTransfer.CreateAccountingEntries == true)
                        { 
                            // The rows of the table returned by GetDataTableTransactionEntries are
                            // cleared before any entries are created. This happens after every
                            // field above has been assigned, so any transaction values
                            // CreateTransactionEntries reads are already the request's.
                            DataTable dt = bankTransfers.GetDataTableTransactionEntries();
                            dt.Clear();

                            // If creating entries fails, the request ends here with 400, and
                            // Update is never called, so the transaction is not saved.
                            bool bln1 = bankTransfers.CreateTransactionEntries();
                            if (!bln1)
                            {
                                Errors = tools.CombineErrors(dtb, returnData);
                                bankTransfers.Dispose();
                                dtb.CloseDatabase();
                                dtb.Dispose();
                                return BadRequest(Errors);
                            }
                        }
                    }
                    // Update runs only after the optional entry creation has finished. A false
                    // result falls through to the shared 400 path.
                    bool bln = bankTransfers.Update();
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        // The ID and its field name are read only after Update has succeeded, so
                        // the caller receives the values the saved transaction holds.
                        returnID.ID = bankTransfers.ID;
                        returnID.IDFieldName = bankTransfers.IDFieldName;
                        bankTransfers.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    bankTransfers.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on dtb under this controller and method name,
                // so it joins any earlier errors.
                tools.AddError(dtb, -1, ex.Message, "", "", "BankTransfersController",
                    "PostBankTransfer", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, a failed save or an exception.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }

        /// <summary>
        /// Updates an existing Bank Transfer
        /// </summary>
        /// <param name="BankTransfer">BankTransfer</param>
        /// <returns>ReturnID with the AutoNumber Identification of the updated BankTransfer and Error description if occure</returns>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the updated BankTransfer 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        /// <remarks>
        /// The Sample request body is the same as add BankTransfer request body but replace "PostBankTransfer" with 
        /// "PutBankTransfer" in url section
        /// </remarks>
        [HttpPut]
        public async Task<IActionResult> PutBankTransfer(BankTransferUpdate bankTransfer)
        {
            // The same connection, tool and error setup as in PostBankTransfer, created before the
            // try block so that every exit path can reach it.
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect authenticates the token and opens dtb. A false result falls through to
                // the shared 400 path.
                if (logOn.Connect(bankTransfer.Token, ref dtb, ref returnData))
                {
                    BankTransfers bankTransfers = new BankTransfers();
                    // The transaction is loaded by OA_TransactionsID through Get, not through a
                    // GetByID method. If loading fails, its errors are returned with 400 before
                    // any field is changed.
                    bool bln2 = bankTransfers.Get(bankTransfer.OA_TransactionsID, dtb, false);
                    if (!bln2)
                    {
                        Errors = tools.CombineErrors(dtb, returnData);
                        bankTransfers.Dispose();

                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return BadRequest(Errors);
                    }
                    // The mapping matches PostBankTransfer, but here a null value keeps the value
                    // loaded from the stored transaction, which makes this a partial update.
                    if (bankTransfer.AdditionalInfo != null)
                    {
                        bankTransfers.AdditionalInfo = bankTransfer.AdditionalInfo;
                    }
                    if (bankTransfer.Amount != null)
                    {
                        // The cast unwraps the nullable amount, which is known to be non-null
                        // here, into the double that BankTransfers expects.
                        bankTransfers.Amount = (double)bankTransfer.Amount;
                    }
                    if (bankTransfer.BankAccount != null)
                    {
                        bankTransfers.BankAccount = bankTransfer.BankAccount;
                    }
                    if (bankTransfer.BankAccountName != null)
                    {
                        bankTransfers.BankAccountName = bankTransfer.BankAccountName;
                    }
                    if (bankTransfer.BankAccountsID != null)
                    {
                        bankTransfers.BankAccountsID = bankTransfer.BankAccountsID.Value;
                    }
                    if (bankTransfer.Comment != null)
                    {
                        bankTransfers.Comment = bankTransfer.Comment;
                    }
                    if (bankTransfer.CostCentreName != null)
                    {
                        bankTransfers.CostCentreName = bankTransfer.CostCentreName;
                    }
                    if (bankTransfer.DocumentDate != null)
                    {
                        bankTransfers.DocumentDate = bankTransfer.DocumentDate.Value;
                    }
                    // As in the add path, DocumentNumber is written to TransactionDocumentNumber.
                    if (bankTransfer.DocumentNumber != null)
                    {
                        bankTransfers.TransactionDocumentNumber = bankTransfer.DocumentNumber;
                    }
                    if (bankTransfer.OA_CostCentreID != null)
                    {
                        bankTransfers.OA_CostCentreID = bankTransfer.OA_CostCentreID.Value;
                    }
                    if (bankTransfer.OA_StatusID != null)
                    {
                        bankTransfers.OA_StatusID = bankTransfer.OA_StatusID.Value;
                    }
                    if (bankTransfer.Payer != null)
                    {
                        bankTransfers.Payer = bankTransfer.Payer;
                    }
                    if (bankTransfer.PayerBankAccount != null)
                    {
                        bankTransfers.PayerBankAccount = bankTransfer.PayerBankAccount;
                    }
                    if (bankTransfer.PayerBankCode != null)
                    {
                        bankTransfers.PayerBankCode = bankTransfer.PayerBankCode;
                    }
                    if (bankTransfer.PayerBankID != null)
                    {
                        bankTransfers.PayerBankID = bankTransfer.PayerBankID.Value;
                    }
                    if (bankTransfer.PayerBankName != null)
                    {
                        bankTransfers.PayerBankName = bankTransfer.PayerBankName;
                    }
                    if (bankTransfer.PayerCode != null)
                    {
                        bankTransfers.PayerCode = bankTransfer.PayerCode;
                    }
                    if (bankTransfer.Receiver != null)
                    {
                        bankTransfers.Receiver = bankTransfer.Receiver;
                    }
                    if (bankTransfer.ReceiverBankAccount != null)
                    {
                        bankTransfers.ReceiverBankAccount = bankTransfer.ReceiverBankAccount;
                    }
                    if (bankTransfer.ReceiverBankCode != null)
                    {
                        bankTransfers.ReceiverBankCode = bankTransfer.ReceiverBankCode;
                    }
                    if (bankTransfer.ReceiverBankID != null)
                    {
                        bankTransfers.ReceiverBankID = bankTransfer.ReceiverBankID.Value;
                    }
                    if (bankTransfer.ReceiverBankName != null)
                    {
                        bankTransfers.ReceiverBankName = bankTransfer.ReceiverBankName;
                    }
                    if (bankTransfer.ReceiverCode != null)
                    {
                        bankTransfers.ReceiverCode = bankTransfer.ReceiverCode;
                    }
                    if (bankTransfer.ReceiverID != null)
                    {
                        bankTransfers.ReceiverID = bankTransfer.ReceiverID.Value;
                    }
                    if (bankTransfer.ReceiverParentAccount != null)
                    {
                        bankTransfers.ReceiverParentAccount = bankTransfer.ReceiverParentAccount;
                    }
                    if (bankTransfer.ReceiverParentAccountName != null)
                    {
                        bankTransfers.ReceiverParentAccountName = bankTransfer.ReceiverParentAccountName;
                    }
                    if (bankTransfer.ReceiverParentAccountsID != null)
                    {
                        bankTransfers.ReceiverParentAccountsID = bankTransfer.ReceiverParentAccountsID.Value;
                    }
                    if (bankTransfer.Status != null)
                    {
                        bankTransfers.Status = bankTransfer.Status;
                    }
                    if (bankTransfer.TaxPayerCode != null)
                    {
                        bankTransfers.TaxPayerCode = bankTransfer.TaxPayerCode;
                    }
                    if (bankTransfer.TaxPayerName != null)
                    {
                        bankTransfers.TaxPayerName = bankTransfer.TaxPayerName;
                    }
                    if (bankTransfer.TreasuryCode != null)
                    {
                        bankTransfers.TreasuryCode = bankTransfer.TreasuryCode;
                    }
                    // On update, entries are created only when the flag is true. With false or
                    // null, this method leaves the transaction's entries untouched.
                    if (bankTransfer.CreateAccountingEntries != null)
                    {
                        if (bankTransfer.CreateAccountingEntries == true)
                        {
                            // The rows of the returned entry table are cleared before
                            // CreateTransactionEntries runs, and by then all request fields have
                            // been applied to the loaded transaction.
                            DataTable dt = bankTransfers.GetDataTableTransactionEntries();
                            dt.Clear();

                            // A failure here returns 400 before Update, so none of the field
                            // changes above are saved.
                            bool bln1 = bankTransfers.CreateTransactionEntries();
                            if (!bln1)
                            {
                                Errors = tools.CombineErrors(dtb, returnData);
                                bankTransfers.Dispose();
                                dtb.CloseDatabase();
                                dtb.Dispose();
                                return BadRequest(Errors);
                            }
                        }
                    }
                    // Update saves the changed transaction. A false result falls through to the
                    // shared 400 path with the errors recorded on dtb.
                    bool bln = bankTransfers.Update();
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = bankTransfers.ID;
                        returnID.IDFieldName = bankTransfers.IDFieldName;
                        bankTransfers.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    bankTransfers.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on dtb under this controller and method name.
                tools.AddError(dtb, -1, ex.Message, "", "", "BankTransfersController",
                    "PutBankTransfer", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, a failed save or an exception.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }

        /// <summary>
        /// Deletes a new Bank Transfer
        /// </summary>
        /// <param name="BankTransfer">BankTransferDelete</param>
        /// <returns>ReturnID with the AutoNumber Identification of the deleted BankTransfer and Error description if occure</returns>
        /// <response code="200">Returns ReturnID, the AutoNumber Identification of the deleted BankTransfer 
        /// and Error description if occure</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///  "token": "YOUR_TOKEN",<br />
        ///  "oa_TransactionsID": 10037018<br />
        ///}<br />
        /// </remarks>
        [HttpDelete]
        public async Task<IActionResult> DeleteBankTransfer(BankTransferDelete bankTransfer)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(bankTransfer.Token, ref dtb, ref returnData))
                {
                    BankTransfers bankTransfers = new BankTransfers();
                    // Delete works by OA_TransactionsID without loading the transaction first. ID
                    // and IDFieldName are read after the call, so they hold whatever Delete left
                    // on the object.
                    bool bln = bankTransfers.Delete(bankTransfer.OA_TransactionsID, dtb, false);
                    if (bln)
                    {
                        ReturnID returnID = new ReturnID();
                        returnID.ID = bankTransfers.ID;
                        returnID.IDFieldName = bankTransfers.IDFieldName;
                        bankTransfers.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(returnID);
                    }
                    bankTransfers.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on dtb under this controller and method name,
                // so it joins any earlier errors.
                tools.AddError(dtb, -1, ex.Message, "", "", "BankTransfersController",
                    "DeleteBankTransfer", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, a failed delete or an exception.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }
    }
}
