/*
 * Handles POST api/TransactionSetTaxDocument. It signs in with the request token, then has the
 * business Transaction object attach a tax document ID and number to an existing transaction. It
 * answers with that transaction's ID, or with a list of errors. The one DataBase instance is
 * shared by the logon, the business call and the error tools, and is closed and disposed before
 * every return.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Entries")]
    public class TransactionSetTaxDocumentController : ControllerBase
    {
        private readonly ILogger<TransactionSetTaxDocumentController> _logger;

        public TransactionSetTaxDocumentController(ILogger<TransactionSetTaxDocumentController> logger)
        {
            _logger = logger;
        }


        // POST: api/TransactionSetTaxDocument
        // This method calls next method from Transaction class 
        //       SetTaxDocument
        [HttpPost]
        public async Task<ActionResult<bool>> PostTransactionSetTaxDocument(TransactionSetTaxDocument transactionSetTaxDocument)
        {
            string _ivno = "", _guid = "", _userisp = "";
            DateTime _chdate = DateTime.MinValue;

            List<Error> _errorList;

            DataBase _db = new DataBase();
            Tools _wt = new Tools();
            LogOn _wlon = new LogOn();

            try
            {
                // Connect receives _db and _userisp by reference. When it returns false, the
                // method drops to the shared error path, so a failed logon is reported through
                // CombineErrors like any other failure.
                if (_wlon.Connect(transactionSetTaxDocument.Token, ref _db, ref _userisp))
                {
                    bool _ret;
                    var _t = new OA_BusinessObject.Transaction();

                    _ret = _t.SetTaxDocument(_db, transactionSetTaxDocument.OA_TransactionsID, transactionSetTaxDocument.RS_TaxDocument_ID, transactionSetTaxDocument.RS_TaxDocument_Number);

                    ReturnID _r = new ReturnID();
                    // The ID is echoed from the request rather than read back from storage, so a
                    // caller sending transaction 15 gets 15 back whenever SetTaxDocument returns
                    // true.
                    _r.ID = transactionSetTaxDocument.OA_TransactionsID;
                    _r.IDFieldName = _t.IDFieldName;

                    _t.Dispose();

                    if (_ret)
                    {
                        _db.CloseDatabase();
                        _db.Dispose();

                        return Ok(_r);
                    }
                }
            }
            catch (Exception ex)
            {
                _wt.AddError(_db, -1, ex.Message, "", "", "TransactionSetTaxDocumentController", "PostTransactionSetTaxDocument", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false SetTaxDocument result or an exception; the
            // errors are gathered while _db is still open.
            _errorList = _wt.CombineErrors(_db, _userisp);

            _db.CloseDatabase();
            _db.Dispose();

            return BadRequest(_errorList);
        }

    }
}
