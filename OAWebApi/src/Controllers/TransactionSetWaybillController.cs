/*
 * Handles POST api/TransactionSetWaybill. Within the database session that LogOn opens from the
 * request token, the business Transaction object records a waybill's ID and number against the
 * given transaction. The reply is either that transaction's ReturnID or a 400 carrying the
 * combined error list. Every exit closes and disposes the shared DataBase.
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
    public class TransactionSetWaybillController : ControllerBase
    {
        private readonly ILogger<TransactionSetWaybillController> _logger;

        public TransactionSetWaybillController(ILogger<TransactionSetWaybillController> logger)
        {
            _logger = logger;
        }


        // POST: api/TransactionSetWaybill
        // This method calls next method from Transaction class 
        //       SetWaybill
        [HttpPost]
        public async Task<ActionResult<bool>> PostTransactionSetWaybill(TransactionSetWaybill transactionSetWaybill)
        {
            string _ivno = "", _guid = "", _userisp = "";
            DateTime _chdate = DateTime.MinValue;

            List<Error> _errorList;

            DataBase _db = new DataBase();
            Tools _wt = new Tools();
            LogOn _wlon = new LogOn();

            try
            {
                // _db and _userisp are passed by ref so Connect can set them up. When it fails, no
                // waybill work is attempted, and the error path reports what was recorded.
                if (_wlon.Connect(transactionSetWaybill.Token, ref _db, ref _userisp))
                {
                    bool _ret;
                    OA_BusinessObject.Transaction _t = new OA_BusinessObject.Transaction();

                    _ret = _t.SetWaybill(_db, transactionSetWaybill.OA_TransactionsID, transactionSetWaybill.RS_Waybill_ID, transactionSetWaybill.RS_Waybill_Number);

                    ReturnID _r = new ReturnID();
                    // ID is copied from OA_TransactionsID in the request, not read from the
                    // updated record, so sending 9 returns 9 on success.
                    _r.ID = transactionSetWaybill.OA_TransactionsID;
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
                _wt.AddError(_db, -1, ex.Message, "", "", "TransactionSetWaybillController", "PostTransactionSetWaybill", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Runs for a rejected logon, a false SetWaybill result or a caught exception.
            // CombineErrors gets _db and _userisp, so it is called before CloseDatabase.
            _errorList = _wt.CombineErrors(_db, _userisp);

            _db.CloseDatabase();
            _db.Dispose();

            return BadRequest(_errorList);
        }

    }
}
