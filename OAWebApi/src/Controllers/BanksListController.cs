/*
 * Exposes one POST endpoint that returns a page of banks as a JSON string. After LogOn.Connect
 * authenticates the token, Banks.GetDataTable runs with the request's page size, filter, sort and
 * page number. ListResult then wraps the rows with the row and page counts that Banks holds after
 * the query. Any recorded database error, logon failure or exception returns the combined error
 * list with 400.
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
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class BanksListController : ControllerBase
    {
        private readonly ILogger<BanksListController> _logger;

        public BanksListController(ILogger<BanksListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Lists each Bank listed in system
        /// </summary>
        /// <param name="LP">ListProps</param>
        /// <returns>string_Listresult, contians Json object with List of 
        /// Collumns array, List or Rows array and ReturnData array</returns>
        /// <remarks>
        /// Sample request:
        ///{<br />
        ///"token": "YOUR_TOKEN",<br />
        ///"topRecordsCount":1000,<br />
        ///"filter":null,<br />
        ///"sort" : null,<br />
        ///"pageNumber" : 1 <br />
        ///}<br />
        /// </remarks>
        /// <response code="200">Returns string_Listresult, a Json string of IEnumherable List of 
        /// Collumns array, List or Rows array and ReturnData array</response>
        /// <response code="400">If the request, token or any parameter is Null or having invalid values</response>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase dtb;
            string role = "", ds = "", returnData = "";
            int branchID = 0;
            DateTime registrationDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // The connection object is created before the try block, so the error path can always
            // record errors on it and close it.
            dtb = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // Connect authenticates the token and opens dtb. A false result falls through to
                // the shared 400 path with the logon output in returnData.
                if (logOn.Connect(LP.Token, ref dtb, ref returnData))
                {
                    Banks banks = new Banks();
                    // The paging and query values are passed on unchanged; the sample request
                    // shows filter and sort sent as null.
                    DataTable dt = banks.GetDataTable(dtb, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by the error count on dtb, not by the returned table.
                    if (dtb.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();
                        // RowCount and PageCount are read from banks, so this call must come after
                        // GetDataTable.
                        ds = listResult.GetListResult(banks.RowCount, banks.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        listResult.Dispose();
                        listResult = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        banks.Dispose();
                        dtb.CloseDatabase();
                        dtb.Dispose();
                        return Ok(ds);
                    }
                    banks.Dispose();
                }
            }
            catch (Exception ex)
            {
                tools.AddError(dtb, -1, ex.Message, "", "", "BanksListController",
                    "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Shared failure path for logon failure, query errors or an exception, which merges
            // the logon data with the errors recorded on dtb.
            Errors = tools.CombineErrors(dtb, returnData);

            dtb.CloseDatabase();
            dtb.Dispose();
            return BadRequest(Errors);

        }
    }
}
