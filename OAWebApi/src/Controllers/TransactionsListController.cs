/*
 * Serves POST api/TransactionsList, returning a page of transactions within a date range as a JSON
 * string. After a token logon, a DPCC object carries the range into Transaction.GetDataTable along
 * with the count, filter, sort and page settings. ListResult wraps the rows with the row and page
 * totals that the query leaves on the Transaction object. The outcome depends on the database
 * error count, and both DPCC and Transaction are disposed whether or not the query succeeds.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class TransactionsListController : ControllerBase
    {
        private readonly ILogger<TransactionsListController> _logger;

        public TransactionsListController(ILogger<TransactionsListController> logger)
        {
            _logger = logger;
        }


        // POST: api/TransactionsList
        // This method calls next method from Transaction table class 
        //       GetDataTable
        [HttpPost]
        public async Task<ActionResult<string>> PostTransactionGetDataTableParameters(TransactionGetDataTableParameters transactionGetDataTableParameters)
        {
            List<Error> _errorList;

            string _ivno = "", _guid = "", _userisp = "";
            string _jsonDataTable = "";

            DateTime _chdate = DateTime.MinValue;


            DataBase _db = new DataBase();
            Tools _wt = new Tools();
            LogOn _wlon = new LogOn();

            try
            {
                if (_wlon.Connect(transactionGetDataTableParameters.Token, ref _db, ref _userisp))
                {
                    var _INFODPCC = new DPCC();

                    // Both range ends come directly from the request with no check here, so any
                    // ordering or validation is left to GetDataTable.
                    _INFODPCC.DiapazonStartDate = transactionGetDataTableParameters.DiapazonStartDate;
                    _INFODPCC.DiapazonEndDate = transactionGetDataTableParameters.DiapazonEndDate;
                    // ShowDiapazon is always set to true on this endpoint, so the date range from
                    // the request is always passed along with it.
                    _INFODPCC.ShowDiapazon = true;

                    var _t = new OA_BusinessObject.Transaction();

                    // Besides the table, this call sets _t.RowCount and _t.PageCount, which
                    // GetListResult reads below.
                    DataTable _dt = _t.GetDataTable(_db, _INFODPCC, transactionGetDataTableParameters.TopRecordsCount, transactionGetDataTableParameters.Filter, transactionGetDataTableParameters.Sort, false, transactionGetDataTableParameters.PageNumber);

                    // Errors recorded in _db, not a null table, decide failure. With no errors,
                    // the page is returned even if it holds no rows.
                    if (_db.ErrorsCount() == 0)
                    {
                        ListResult _lr = new ListResult();

                        // Paging totals come from the query, and page size and number from the
                        // request. For example, TopRecordsCount 50 and PageNumber 2 are echoed
                        // back alongside the computed totals.
                        _jsonDataTable = _lr.GetListResult(_t.RowCount, _t.PageCount, transactionGetDataTableParameters.TopRecordsCount, transactionGetDataTableParameters.PageNumber, _dt);

                        _lr.Dispose();
                        _lr = null;

                        if (_dt != null)
                        {
                            _dt = null;
                        }

                        _INFODPCC.Dispose();
                        _t.Dispose();

                        _db.CloseDatabase();
                        _db.Dispose();

                        return Ok(_jsonDataTable);
                    }

                    // With errors recorded, the helper objects are released here and control
                    // passes to the error response.
                    _INFODPCC.Dispose();
                    _t.Dispose();
                }
            }
            catch (Exception ex)
            {
                _wt.AddError(_db, -1, ex.Message, "", "", "TransactionsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // The error list is built from _db and _userisp before the database is closed,
            // covering logon failures, query errors and caught exceptions alike.
            _errorList = _wt.CombineErrors(_db, _userisp);

            _db.CloseDatabase();
            _db.Dispose();

            return BadRequest(_errorList);
        }
    }
}
