/*
 * Exposes a POST endpoint that logs on with a request token, builds balance-list criteria from the
 * request and returns one page of balances as a JSON string. Optional filters are copied into a
 * DPCC criteria object only when they are supplied. Balances.GetDataTable then runs over the
 * connection that LogOn.Connect opened, and ListResult packages the rows together with the row and
 * page counts. Every failure path gathers the errors recorded on the DataBase object through
 * Tools.CombineErrors and returns them with 400, after closing and disposing the connection.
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
    [ApiExplorerSettings(GroupName = "Accounting - Results")]
    public class BalancesListController : ControllerBase
    {
        private readonly ILogger<BalancesListController> _logger;

        /// <summary>
        /// ASP.NET Core builds a controller for each request and supplies the logger through
        /// dependency injection.
        /// </summary>
        public BalancesListController(ILogger<BalancesListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns a fitered list based on balance list
        /// </summary>
        /// <param name="balancesListFilter">balance list filter</param>
        /// <returns>string_Listresult, contians Json object with List of 
        /// Collumns array, List or Rows array and ReturnData array</returns>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///  "token": "YOUR_TOKEN",<br />
        ///  "Date": "20/04/2021",<br />
        ///  "currenciesIDs": [],<br />
        ///  "costCentreIDs": [],<br />
        ///  "costUnitIDs": [],<br />
        ///  "showZeroResults": false,<br />
        ///<br />
        ///  "topRecordsCount": 100,<br />
        ///  "filter": "",<br />
        ///  "sort": "ORDER BY [OrderPerGroup]",<br />
        ///  "pageNumber": 1<br />
        ///}<br />
        /// </remarks>
        /// <response code="200">Returns string_Listresult, a Json string of IEnumherable List of 
        /// Collumns array, List or Rows array and ReturnData array</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        [HttpPost]
        public async Task<ActionResult<string>> PostBalancesListFilter(BalancesListFilter balancesListFilter)
        {
            DataBase dtb;
            DPCC properties;
            string ds = "", returnData = "";
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // The connection object is created before the try block. The catch and the trailing
            // error path can then record errors on it and close it, even when Connect fails or
            // throws.
            dtb = new DataBase();
            properties = new DPCC();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect authenticates the token and opens dtb. Because dtb is passed by ref,
                // Connect can assign it a different instance. returnData collects logon output
                // that is later merged into the error list. A false result skips straight to the
                // shared 400 path at the end.
                if (logOn.Connect(balancesListFilter.Token, ref dtb, ref returnData))
                {
                    // Date is the only required filter. Without it an error is recorded on dtb and
                    // 400 is returned at once, without querying.
                    if (!balancesListFilter.Date.HasValue)
                    {
                        tools.AddError(dtb, -1, "Date value not specified !", "", "", "BalancesListController",
                                    "PostBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                        Errors = tools.CombineErrors(dtb, returnData);

                        dtb.CloseDatabase();
                        dtb.Dispose();
                        properties.Dispose();
                        tools = null;

                        return BadRequest(Errors);
                    }
                    Balances balances = new Balances();
                    properties.Date = balancesListFilter.Date.Value;
                    // Each optional filter is copied only when present, so an omitted field keeps
                    // whatever value DPCC already holds.
                    if (balancesListFilter.CurrenciesIDs != null)
                    {
                        properties.CurrenciesIDs = balancesListFilter.CurrenciesIDs;
                    }
                    if (balancesListFilter.CostCentreIDs != null)
                    {
                        properties.CostCentreIDs = balancesListFilter.CostCentreIDs;
                    }
                    if (balancesListFilter.CostUnitIDs != null)
                    {
                        properties.CostUnitIDs = balancesListFilter.CostUnitIDs;
                    }

                    // ShowZeroResults is nullable, so Value is read only after the null check and
                    // cannot throw.
                    if (balancesListFilter.ShowZeroResults != null)
                    {
                        properties.ShowZeroResults = balancesListFilter.ShowZeroResults.Value;
                    }
                    // TopRecordsCount is the page size and PageNumber the page to return. Filter
                    // and Sort are passed on unchanged; the sample request shows Sort written as
                    // an ORDER BY clause.
                    DataTable dt = balances.GetDataTable(dtb, properties,
                                                                                       balancesListFilter.TopRecordsCount,
                                                                                       balancesListFilter.Filter,
                                                                                       balancesListFilter.Sort,
                                                                                       balancesListFilter.PageNumber);
                    // Success is judged by the error count on dtb, not by the returned table. Any
                    // recorded error sends the request to the 400 path below.
                    if (dtb.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();
                        // RowCount and PageCount are read from balances, so this call must come
                        // after GetDataTable has run.
                        ds = listResult.GetListResult(balances.RowCount, balances.PageCount, balancesListFilter.TopRecordsCount, balancesListFilter.PageNumber, dt);
                        listResult.Dispose();
                        listResult = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        balances.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        properties.Dispose();
                        return Ok(ds);
                    }
                    balances.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on dtb, so it is returned together with any
                // errors recorded earlier in the request.
                tools.AddError(dtb, -1, ex.Message, "", "", "BalancesListController",
                    "PostBalancesListFilter", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path, reached on logon failure, on query errors or after an
            // exception. The logon data and the database errors are merged into one list.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }
    }
}
