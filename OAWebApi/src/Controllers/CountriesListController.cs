/*
 * Returns a paged, filtered and sorted list of countries over POST at api/CountriesList. It logs
 * on with the request token, queries a Country object for a DataTable, and hands that table with
 * the object's row and page counts and the request's paging values to ListResult, whose string
 * becomes the 200 body. A failed log-on, any error recorded on the database or a caught exception
 * leads to 400 with the errors combined by Tools.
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
    public class CountriesListController : ControllerBase
    {
        private readonly ILogger<CountriesListController> _logger;

        public CountriesListController(ILogger<CountriesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            // A fresh DataBase per call; Connect receives it by ref and may replace it before the
            // query uses it.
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
                    Country countryObj = new Country();
                    // The request's top-count, filter, sort and page number go to the query
                    // unchanged.
                    DataTable tableSelectList = countryObj.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The outcome is taken from db.ErrorsCount, not from the table, so any error
                    // recorded during the query sends the request to the 400 path.
                    if (db.ErrorsCount() == 0)
                    {
                        // Combine Result
                        ListResult listResultObj = new ListResult();
                        // Row and page counts are read from countryObj, the object that ran the
                        // query, so this call has to come after GetDataTable.
                        listResult = listResultObj.GetListResult(countryObj.RowCount, countryObj.PageCount, LP.TopRecordsCount, LP.PageNumber, tableSelectList);
                        listResultObj.Dispose();
                        listResultObj = null;
                        if (tableSelectList != null)
                        {
                            tableSelectList = null;
                        }

                        // Clean
                        countryObj.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        // Return Result
                        return Ok(listResult);
                    }

                    // Clean
                    countryObj.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored on db instead of propagating, which lets
                // CombineErrors below report it as part of the 400 response.
                tools.AddError(db, -1, ex.Message, "", "", "CountriesListController", "PostListProps", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
