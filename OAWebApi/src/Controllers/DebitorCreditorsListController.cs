/*
 * Serves a POST request that returns one page of debitor/creditor records as a string. The token
 * is checked and the DataBase opened by LogOn.Connect. The DebitorCreditor object then fetches a
 * DataTable with the requested page size, filter, sort and page number. ListResult turns it into
 * the response with row and page counts. A clean run returns 200. A failed connect, a logged error
 * or an exception falls through to the tail, which combines session errors and returns 400.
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
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class DebitorCreditorsListController : ControllerBase
    {
        private readonly ILogger<DebitorCreditorsListController> _logger;
        public DebitorCreditorsListController(ILogger<DebitorCreditorsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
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
                // sessionID is filled in by Connect and used later to pick the errors reported for
                // this request.
                if (LG.Connect(LP.Token, ref DB, ref sessionID))
                {
                    OA_BusinessObject.DebitorCreditor lD = new OA_BusinessObject.DebitorCreditor();
                    DataTable DT = lD.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // DB.ErrorsCount is the only success test; a null or empty table with no
                    // logged errors is still passed to ListResult.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lListResult = new ListResult();
                        errorStr = lListResult.GetListResult(lD.RowCount, lD.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);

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

                        // Cleanup happens before this return because the success path never
                        // reaches the shared tail.
                        return Ok(errorStr);
                    }

                    #region Dispose() & NULL UP       
                    lD.Dispose();
                    #endregion Dispose() & NULL UP 
                }
            }
            catch (Exception exc)
            {
                // Recording the exception on DB makes it part of the error list built by
                // CombineErrors.
                T.AddError(DB, -1, exc.Message, "", "", "DebitorCreditorsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            errors = T.CombineErrors(DB, sessionID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
