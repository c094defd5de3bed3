/*
 * Serves a paged, filtered and sorted list of profit-and-loss categories at
 * api/ProfitAndLossCategoriesList, listed under Additional tables in API descriptions. The flow
 * matches the persons list: LogOn.Connect prepares the DataBase from the token, and
 * ProfitAndLossCategory.GetDataTable fetches the requested rows. ListResult then combines those
 * rows with RowCount, PageCount and the paging inputs into the string returned with Ok.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Net.Http;
using OAWebAPI.Controllers;
using System.Data;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class ProfitAndLossCategoriesListController : ControllerBase
    {
        private readonly ILogger<ProfitAndLossCategoriesListController> _logger;

        public ProfitAndLossCategoriesListController(ILogger<ProfitAndLossCategoriesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            List<CityListItem> pl = new List<CityListItem>(); // items
            DataBase s;
            string x = "", sToken = "", sLoginName = "", result = "";
            DateTime dLogonTime = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools T = new Tools();
            LogOn lg = new LogOn();
            try
            {
                if (lg.Connect(LP.Token, ref s, ref sLoginName) == true)
                {
                    OA_BusinessObject.ProfitAndLossCategory lst = new OA_BusinessObject.ProfitAndLossCategory(); // categories
                    DataTable dt = lst.GetDataTable(s, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Any error counted on s after the query skips the result; lst is disposed and
                    // the request ends in BadRequest with the collected errors.
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        result = LR.GetListResult(lst.RowCount, lst.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose(); LR = null;
                        if (dt != null) dt = null;
                        lst.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(result);
                    }
                    lst.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded on s under this controller's name and follow the same
                // BadRequest path.
                T.AddError(s, -1, ex.Message, "", "", "ProfitAndLossCategoriesListController", "PostListProps", "JaldaDorWebService", "JaldaDor",ErrorTypeENUM.ErrorType_Error);
            }
            errors = T.CombineErrors(s, sLoginName);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
    }
}
