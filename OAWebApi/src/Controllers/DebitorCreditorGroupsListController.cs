/*
 * Serves a POST request that returns one page of debitor/creditor group records as a string built
 * by ListResult. LogOn.Connect uses the request token to fill in the DataBase and session id by
 * reference. The group object then reads a DataTable using the paging, filter and sort values. If
 * the DataBase records no errors, the page goes back with 200. Every other outcome reaches the
 * shared tail and returns the combined errors with 400.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Data;
using LogOn = OAWebAPI.Controllers.LogOn;
using Tools = OAWebAPI.Controllers.Tools;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class DebitorCreditorGroupsListController : ControllerBase
    {
        private readonly ILogger<DebitorCreditorGroupsListController> _logger;
        public DebitorCreditorGroupsListController(ILogger<DebitorCreditorGroupsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            List<OAWebAPI.Models.DebitorCreditorGroupListItem> lList = new List<OAWebAPI.Models.DebitorCreditorGroupListItem>();
            OA_BusinessObject.DataBase DB;
            String clientIP = "";
            String DB_ID = "";
            String sessionID = "";
            String errorStr = "";
            System.DateTime logTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            DB = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LG = new OAWebAPI.Controllers.LogOn();

            try
            {
                // When Connect returns false, nothing is fetched and control drops to the tail,
                // where the errors for this session are reported.
                if (LG.Connect(LP.Token, ref DB, ref sessionID))
                {
                    DebitorCreditorGroup lD = new DebitorCreditorGroup();
                    DataTable DT = lD.GetDataTable(DB,LP.TopRecordsCount,LP.Filter,LP.Sort,LP.PageNumber);

                    // Success is judged by the error count on DB, not by the returned table, so
                    // any error logged during GetDataTable sends the request to the 400 path.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lListResult = new ListResult();
                        // Row and page counts come from the group object after the fetch, and are
                        // passed together with the requested page size and page number.
                        errorStr = lListResult.GetListResult(lD.RowCount,lD.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);

                        lListResult.Dispose(); lListResult = null;
                        #region NULL DT      
                        if (DT != null)
                        {
                            DT = null;
                        }
                        #endregion NULL DT 

                        lD.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        // This early return skips the shared tail, which is why DB is closed and
                        // disposed just above.
                        return Ok(errorStr);
                    }

                    #region Dispose() & NULL lD       
                    lD.Dispose();
                    #endregion Dispose() & NULL lD 
                }
            }
            catch (Exception exc)
            {
                // The exception message is stored on DB, so the CombineErrors call below reports
                // it together with any errors logged earlier.
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorGroupsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
