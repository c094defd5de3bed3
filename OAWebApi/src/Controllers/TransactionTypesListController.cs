/*
 * Serves POST api/TransactionTypesList, returning one page of transaction type records as a JSON
 * string. After LogOn opens the database from the token, TransactionTypes.GetDataTable applies the
 * request's record count, filter, sort and page number. ListResult then packs the rows together
 * with the row and page totals. If the database reports errors, the caller gets the combined error
 * list instead.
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
	[ApiExplorerSettings(GroupName = "Related tables")]

	public class TransactionTypesListController : ControllerBase

	{

		private readonly ILogger<TransactionTypesListController> _logger;

		public TransactionTypesListController(ILogger<TransactionTypesListController> logger)
		{
			_logger = logger;
		}

		// POST: api/TransactionTypesList
        // This method calls next method from TransactionTypes table class 
        //       GetDataTable
		[HttpPost]
		public async Task<ActionResult<string>> PostListProps(ListProps LP)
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

                if (_wlon.Connect(LP.Token, ref _db, ref _userisp))
                {
                    var _tt = new TransactionTypes();

                    // GetDataTable also sets RowCount and PageCount on _tt, which are read below,
                    // so it must run before GetListResult.
                    DataTable _dt = _tt.GetDataTable(_db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the database's error count rather than by the table, so
                    // a query that records an error is never returned as an empty page.
                    if (_db.ErrorsCount() == 0)
                    {
                        ListResult _lr = new ListResult();

                        // The JSON combines paging totals with the caller's own TopRecordsCount
                        // and PageNumber, so the reply describes the page that was requested.
                        _jsonDataTable = _lr.GetListResult(_tt.RowCount, _tt.PageCount, LP.TopRecordsCount, LP.PageNumber, _dt);

                        _lr.Dispose();
                        _lr = null;

                        if (_dt != null)
                        {
                            _dt = null;
                        }

                        _tt.Dispose();

                        _db.CloseDatabase();
                        _db.Dispose();
                            
						return Ok(_jsonDataTable);
					}

					_tt.Dispose();
				}
			}
			catch (Exception ex)
            {
				_wt.AddError(_db, -1, ex.Message, "", "", "TransactionTypeListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
			}

			// Reached when the logon fails, errors were recorded during the query, or an exception
			// was caught.
			_errorList = _wt.CombineErrors(_db, _userisp);

			_db.CloseDatabase();
			_db.Dispose();

			return BadRequest(_errorList);
		}

	}

}
