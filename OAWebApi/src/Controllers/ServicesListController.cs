/*
 * Serves one page of services over HTTP POST. The ListProps token opens a session,
 * OA_BusinessObject.Service reads the page with the requested top count, filter, sort and page
 * number, and ListResult formats the table and counts into the string returned with 200. If the
 * logon is refused, the read records errors on the DataBase, or an exception is thrown, the
 * collected errors are returned with 400. The same DataBase is used throughout and is closed and
 * disposed in both the success branch and the shared exit.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Data;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/ServicesList from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class ServicesListController : ControllerBase
    {
        private readonly ILogger<ServicesListController> _logger;

        public ServicesListController(ILogger<ServicesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "", sListResult = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(LP.Token, ref DB, ref sLogOn))
                {
                    OA_BusinessObject.Service S = new OA_BusinessObject.Service();
                    // GetDataTable must run first, because the RowCount and PageCount passed to
                    // GetListResult are read from S afterwards.
                    DataTable dt = S.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The outcome depends on errors recorded on DB, so a logged error gives 400
                    // even when a table was returned.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        sListResult = LR.GetListResult(S.RowCount, S.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(sListResult);
                    }

                    S.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "ServicesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a refused logon, a logged read error, or a caught exception.
            lErrors = TL.CombineErrors(DB, sLogOn);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(lErrors);
        }
    }
}
