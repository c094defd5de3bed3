/*
 * Serves a paged, filtered and sorted list of cities through a POST endpoint. The request token
 * opens a per-request DataBase through LogOn.Connect, and City.GetDataTable reads one page.
 * ListResult then combines the row count, page count and table into the string returned with 200.
 * Every failure ends in one BadRequest, whether the connection was refused, errors were recorded
 * on the DataBase, or an exception was thrown; it carries the errors Tools.CombineErrors gathers
 * from that DataBase.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CitiesListController : ControllerBase
    {
        private readonly ILogger<CitiesListController> _logger;

        public CitiesListController(ILogger<CitiesListController> logger)
        {
            _logger = logger;
        }

        // POST: api/CitiesList
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            List<CityListItem> itemsList = new();
            
            DataBase DB;
            string asCompanyCode = "";
            string userNickName = "";
            string asMessage = "";
            string result = "";
            DateTime ldValueDate = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools clTools = new Tools();
            LogOn clLog = new LogOn();

            try
            {
                // When Connect returns false, nothing is queried and control goes straight to the
                // error collection below the try block.
                if (clLog.Connect(LP.Token, ref DB, ref userNickName))
                {
                    City cityData = new City();
                    DataTable dt = cityData.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the error count held on DB, not by a return value, so
                    // GetDataTable reports its problems by recording them there.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();

                        // RowCount and PageCount are read from cityData only after GetDataTable
                        // has run for this request's filter, sort and page.
                        result = listResult.GetListResult(cityData.RowCount, cityData.PageCount, LP.TopRecordsCount,
                            LP.PageNumber, dt);
                        
                        listResult.Dispose();
                        listResult = null;

                        if (dt != null) { dt = null; }

                        cityData.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(result);
                    }
                    else
                        cityData.Dispose();
                }
            }
            catch (Exception exp)
            {
                // An exception is stored on DB as one error with code -1 and its message. It comes
                // back in the same CombineErrors list as every other failure.
                clTools.AddError(DB, -1, exp.Message, "", "", "CitiesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            Errors = clTools.CombineErrors(DB, userNickName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
