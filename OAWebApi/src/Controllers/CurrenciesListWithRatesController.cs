/*
 * Lists currencies together with rates over POST at api/CurrenciesListWithRates. A DPCC object
 * carries an optional date and a ShowDiapazon flag into Currency.GetDataTableWithRates, alongside
 * the top-count, filter and sort from the request. The resulting table and the Currency object's
 * row and page counts are combined by ListResult into the returned string. A failed log-on, errors
 * recorded on the database or a caught exception yield 400 with the combined errors.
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
    public class CurrenciesListWithRatesController : ControllerBase
    {
        private readonly ILogger<CurrenciesListWithRatesController> _logger;

        public CurrenciesListWithRatesController(ILogger<CurrenciesListWithRatesController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostCurrenciesListWithRatesFilter(CurrenciesListWithRatesFilter CurrenciesListWithRatesFilter)
        {
            List<CurrencyRateListItem> filteredListForClient = new List<CurrencyRateListItem>();

            DataBase db;
            // Holds the options for the rates query; it is created before log-on and disposed
            // after the database on the success return.
            DPCC dpccObj;
            string logId = "";
            string error = "";
            string aut_token = "";
            string listResult = "";
            DateTime dbObjectMaxDate;

            List<Error> returnErrorsList = new List<Error>();

            // Fill db object
            db = new DataBase();

            // Fill dpcc object
            dpccObj = new DPCC();

            // Initialize classes
            Tools tools = new Tools();
            LogOn login = new LogOn();

            try
            {
                // Connect
                if (login.Connect(CurrenciesListWithRatesFilter.Token, ref db, ref aut_token))
                {
                    Currency currencyObj = new Currency();

                    // When the request has no Date, dpccObj.Date keeps whatever value the DPCC
                    // constructor gave it.
                    if (CurrenciesListWithRatesFilter.Date != null)
                    {
                        dpccObj.Date = CurrenciesListWithRatesFilter.Date.Value;
                    }
                    // ShowDiapazon is set to true for every request, whatever the input.
                    dpccObj.ShowDiapazon = true;

                    // No page number is passed to this query, unlike the plain list endpoints,
                    // which pass PageNumber to GetDataTable.
                    DataTable tableSelectList = currencyObj.GetDataTableWithRates(db, dpccObj,
                        CurrenciesListWithRatesFilter.TopRecordsCount, CurrenciesListWithRatesFilter.Filter,
                        CurrenciesListWithRatesFilter.Sort);

                    // As in the other list endpoints, success depends on the database's error
                    // count rather than on the returned table.
                    if (db.ErrorsCount() == 0)
                    {
                        // Combine Result
                        ListResult listResultObj = new ListResult();
                        // Page number 0 is handed to GetListResult, matching the query above,
                        // which takes no page number.
                        listResult = listResultObj.GetListResult(currencyObj.RowCount, currencyObj.PageCount, CurrenciesListWithRatesFilter.TopRecordsCount, 0, tableSelectList);
                        listResultObj.Dispose();
                        listResultObj = null;
                        if (tableSelectList != null)
                        {
                            tableSelectList = null;
                        }

                        // Clean
                        currencyObj.Dispose();

                        db.CloseDatabase();
                        db.Dispose();
                        dpccObj.Dispose();

                        // Return Result
                        return Ok(listResult);
                    }

                    // Clean
                    currencyObj.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded on db rather than rethrown, so they reach the client
                // through the CombineErrors list below.
                tools.AddError(db, -1, ex.Message, "", "", "CurrencyRateListController", "PostListProps", "JaldaDorWebService",
                    "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            returnErrorsList = tools.CombineErrors(db, aut_token);

            db.CloseDatabase();
            db.Dispose();
            return BadRequest(returnErrorsList);
        }
    }
}
