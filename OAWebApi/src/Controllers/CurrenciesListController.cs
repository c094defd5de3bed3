/*
 * Answers a POST with one page of currency rows, as a string built by ListResult, or with
 * BadRequest and the errors gathered on the request's DataBase. The action signs in with the
 * body's token through LogOn.Connect. It then asks Currency.GetDataTable for the page using the
 * body's record count, filter, sort and page number, and passes the table and the counts on to
 * GetListResult. Failures from sign-in, the query or an exception are not thrown to the caller.
 * Tools.CombineErrors collects them from db on the shared exit, and both exits close and dispose
 * db.
 */
namespace OAWebAPI.Controllers
{
    using OAWebAPI.Controllers;
    using OAWebAPI.Models;
    using OAWebAPI.Models;
    using OA_BusinessObject;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using System.Data;

    /// <summary>
    /// Paged, filtered list of currencies without rates. The currency-with-rates list is a separate
    /// endpoint.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CurrenciesListController : ControllerBase
    {
        private readonly ILogger<CurrenciesListController> _logger;

        public CurrenciesListController(ILogger<CurrenciesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase db;
            string logId = "";
            string error = "";
            string aut_token = "";
            string listResult = "";
            DateTime dbObjectMaxDate;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            try
            {
                // Connect
                if (login.Connect(LP.Token, ref db, ref aut_token))
                {
                    Currency currencyObj = new Currency();
                    // This call sets RowCount and PageCount on currencyObj for GetListResult.
                    DataTable tableSelectList = currencyObj.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The error count on db decides the outcome. Zero matching rows is still a
                    // success.
                    if (db.ErrorsCount() == 0)
                    {
                        // Combine Result
                        ListResult listResultObj = new ListResult();
                        // TopRecordsCount and PageNumber are passed through as the caller sent
                        // them, next to the RowCount and PageCount that GetDataTable stored on
                        // currencyObj.
                        listResult = listResultObj.GetListResult(currencyObj.RowCount, currencyObj.PageCount, LP.TopRecordsCount, LP.PageNumber, tableSelectList);
                        listResultObj.Dispose();
                        listResultObj = null;
                        if (tableSelectList != null)
                        {
                            tableSelectList = null;
                        }

                        // Clean
                        currencyObj.Dispose();

                        // This path returns from inside try, so it closes and disposes db itself;
                        // the shared exit below is not reached.
                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(listResult);
                    }

                    // Clean
                    currencyObj.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded on db with code -1, so it reaches the caller inside
                // the BadRequest list rather than as a server error.
                tools.AddError(db, -1, ex.Message, "", "", "CurrenciesListController", "PostListProps", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached when Connect fails, when GetDataTable leaves errors on db, or after an
            // exception. CombineErrors reads db, so it must run before CloseDatabase.
            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
