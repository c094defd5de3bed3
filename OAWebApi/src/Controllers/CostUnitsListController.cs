/*
 * Returns a paged, filtered and sorted list of cost units over POST at api/CostUnitsList. After
 * logging on with the request token, it asks a CostUnit object for a DataTable and then uses
 * ListResult to combine the row count, page count, paging inputs and table into the string that is
 * sent back. Errors from the log-on, errors recorded during the query and caught exceptions all
 * produce 400 with the combined error list.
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

    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CostUnitsListController : ControllerBase
    {
        private readonly ILogger<CostUnitsListController> _logger;

        public CostUnitsListController(ILogger<CostUnitsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            // Created per request and passed by ref to Connect; the instance in this variable
            // after Connect is the one queried and later closed.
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
                    CostUnit costUnitObj = new CostUnit();
                    // TopRecordsCount, Filter, Sort and PageNumber are passed straight from the
                    // request to the query without checks in this method.
                    DataTable tableSelectList = costUnitObj.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the error count on db rather than by the returned
                    // table, so a recorded error gives 400 even when tableSelectList is not null.
                    if (db.ErrorsCount() == 0)
                    {
                        // Combine Result
                        ListResult listResultObj = new ListResult();
                        // RowCount and PageCount come from the same CostUnit object that ran the
                        // query, while the page size and page number are echoed from the request.
                        listResult = listResultObj.GetListResult(costUnitObj.RowCount, costUnitObj.PageCount, LP.TopRecordsCount, LP.PageNumber, tableSelectList);
                        listResultObj.Dispose();
                        listResultObj = null;
                        if (tableSelectList != null)
                        {
                            tableSelectList = null;
                        }

                        // Clean
                        costUnitObj.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(listResult);
                    }

                    // Clean
                    costUnitObj.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Caught exceptions are recorded on db, so CombineErrors returns them alongside
                // any other errors.
                tools.AddError(db, -1, ex.Message, "", "", "CostUnitListController", "PostListProps", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
