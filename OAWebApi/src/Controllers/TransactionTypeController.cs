/*
 * Creates and edits transaction type records under api/TransactionType. Both actions sign in with
 * the request token, which yields the DataBase and user value used later. They then fill a
 * TransactionTypes business object from the request's non-null fields and call Update. POST first
 * calls AddNew to start a fresh record, while PUT first loads an existing one by ID or GUID.
 * Success returns the record's ID and ID field name. Any failure, including a failed load, returns
 * the errors combined for the user, and _db is closed and disposed on every exit.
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
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class TransactionTypeController : ControllerBase
    {
        private readonly ILogger<TransactionTypeController> _logger;

        public TransactionTypeController(ILogger<TransactionTypeController> logger)
        {
            _logger = logger;
        }


        // POST: api/TransactionType
        // This method calls next method from TransactionTypes class, which implements Add method on table
        //		AddNew
        //		Update (to post changes so record will show)
        [HttpPost]
        public async Task<ActionResult> PostTransactionType(TransactionTypeAdd transactionType)
        {
            List<Error> _errorList;

            string _ivno = "", _guid = "", _userisp = "";

            int _savedID = 0;

            DateTime _chdate = DateTime.MinValue;

            DataBase _db = new DataBase();
            Tools _wt = new Tools();
            LogOn _wlon = new LogOn();

            try
            {
                if (_wlon.Connect(transactionType.Token, ref _db, ref _userisp))
                {
                    var _t = new TransactionTypes();

                    // AddNew runs before any field is assigned, so the values below are set on the
                    // new record. A null request field leaves whatever AddNew put there.
                    _t.AddNew(_db);

                    if (transactionType.Comment != null)
                    {
                        _t.Comment = transactionType.Comment;
                    }

                    if (transactionType.ContainsManagerialInformation != null)
                    {
                        // ContainsManagerialInformation is nullable in the request; the cast is
                        // reached only after the null check, so it cannot throw.
                        _t.ContainsManagerialInformation = (bool)transactionType.ContainsManagerialInformation;
                    }

                    if (transactionType.GUID != null)
                    {
                        _t.GUID = transactionType.GUID;
                    }
                    else
                    {
                        // Every new record gets a GUID. A fresh one is generated when the caller
                        // sends none, so PUT can later find the record by GUID.
                        _t.GUID = Guid.NewGuid().ToString();
                    }

                    if (transactionType.Name != null)
                    {
                        _t.Name = transactionType.Name;
                    }

                    // The record is only saved by Update. The ID is read after Update returns
                    // true, so the response carries the ID of the saved record.
                    if (_t.Update() == true)
                    {
                        ReturnID _r = new ReturnID();
                        _r.ID = _t.ID;
                        _r.IDFieldName = _t.IDFieldName;

                        _t.Dispose();

                        _db.CloseDatabase();
                        _db.Dispose();

                        return Ok(_r);
                    }

                    // Update returned false, so execution continues to the error path, which
                    // reports the errors recorded during the save.
                    _t.Dispose();
                }
            }
            catch (Exception ex)
            {
                _wt.AddError(_db, -1, ex.Message, "", "", "TransactionTypesController", "PostTransactionType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            _errorList = _wt.CombineErrors(_db, _userisp);

            _db.CloseDatabase();
            _db.Dispose();

            return BadRequest(_errorList);
        }



        // PUT: api/TransactionType
        // This method calls next method from TransactionTypes class
        //     Update
        // Returns the record ID or errors otherwise via response, operates with TransactionTypes class
        [HttpPut]
        public async Task<IActionResult> PutTransactionType(TransactionTypeUpdate transactionType)
        {
            List<Error> _errorList;
            string _userisp = "", _ivno = "", _guid = "";
            bool _fetched, _ret;
            int _ttid = 0;

            DateTime _chdate = DateTime.MinValue;

            DataBase _db = new DataBase();
            Tools _wt = new Tools();
            LogOn _wlon = new LogOn();

            try
            {
                if (_wlon.Connect(transactionType.Token, ref _db, ref _userisp))
                {
                    var _t = new TransactionTypes();

                    // The ID takes precedence over the GUID. For example, a request with
                    // OA_TransactionTypesID 7 and GUID "x" loads record 7, and the GUID assignment
                    // further down then sets record 7's GUID to "x".
                    if (transactionType.OA_TransactionTypesID != null)
                    {
                        _ttid = (int)transactionType.OA_TransactionTypesID;

                        _fetched = _t.Get(_ttid, _db, false);
                    }
                    else if (transactionType.GUID != null)
                    {
                        _guid = transactionType.GUID;

                        _fetched = _t.GetByGUID(_guid, _db, false);
                    }
                    else
                    {
                        // Neither key was given, so an error is recorded in _db and _fetched is
                        // set to false. This sends the request to the early BadRequest below
                        // instead of attempting an update.
                        _wt.AddError(_db, -1, "Either OA_TransactionTypesID or GUID should be specified in request !", "", "", "TransactionTypesController", "PuttransactionType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        _fetched = false;
                    }

                    // A failed Get or GetByGUID ends the request here, before any field is
                    // changed, with the errors the lookup recorded.
                    if (_fetched == false)
                    {
                        _errorList = new List<Error>();

                        _errorList = _wt.CombineErrors(_db, _userisp);

                        _t.Dispose();

                        _db.CloseDatabase();
                        _db.Dispose();

                        return BadRequest(_errorList);
                    }

                    if (transactionType.Comment != null)
                    {
                        _t.Comment = transactionType.Comment;
                    }

                    if (transactionType.ContainsManagerialInformation != null)
                    {
                        _t.ContainsManagerialInformation = (bool)transactionType.ContainsManagerialInformation;
                    }

                    // Unlike POST, a missing GUID keeps the stored value rather than generating a
                    // new one.
                    if (transactionType.GUID != null)
                    {
                        _t.GUID = transactionType.GUID;
                    }

                    if (transactionType.Name != null)
                    {
                        _t.Name = transactionType.Name;
                    }

                    if (_t.Update() == true)
                    {
                        ReturnID _r = new ReturnID();
                        _r.ID = _t.ID;
                        _r.IDFieldName = _t.IDFieldName;

                        _t.Dispose();

                        _db.CloseDatabase();
                        _db.Dispose();

                        return Ok(_r);
                    }

                    _t.Dispose();
                }
            }
            catch (Exception ex)
            {
                _wt.AddError(_db, -1, ex.Message, "", "", "TransactionTypesController", "PutTransactionType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit for a failed logon, a false Update or a caught exception. The
            // list assigned here is replaced at once by CombineErrors.
            _errorList = new List<Error>();

            _errorList = _wt.CombineErrors(_db, _userisp);

            _db.CloseDatabase();
            _db.Dispose();

            return BadRequest(_errorList);
        }
    }
}
