/*
 * Serves a POST endpoint that returns an employee's yearly accrued amounts as a paged, serialized
 * list string. After LogOn.Connect succeeds with the request token,
 * Salary.GetDataTableEmployeeYearAccrueds fetches one page for the employee, and S exposes the
 * total row and page counts afterwards. ListResult combines those counts, the request's page size
 * and page number, and the table into the response. Any failed connection, recorded database error
 * or exception ends at a shared exit that returns DB's errors as 400 Bad Request.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Salary")]
    public class GetDataTableEmployeeYearAccruedsController : ControllerBase
    {
        private readonly ILogger<GetDataTableEmployeeYearAccruedsController> _logger;

        public GetDataTableEmployeeYearAccruedsController(ILogger<GetDataTableEmployeeYearAccruedsController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableEmployeeYearAccrueds(GetDataTableEmployeeYearAccrueds getDataTableEmployeeYearAccrueds)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableEmployeeYearAccruedsListController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // No field is checked before connecting; the employee ID and paging values go to
                // Salary exactly as received.
                if (LO.Connect(getDataTableEmployeeYearAccrueds.Token, ref DB, ref username))
                {
                    Salary S = new Salary();
                    System.Data.DataTable dt = S.GetDataTableEmployeeYearAccrueds(
                        DB, getDataTableEmployeeYearAccrueds.OA_EmployeeID,
                        getDataTableEmployeeYearAccrueds.TopRecordsCount,
                        getDataTableEmployeeYearAccrueds.PageNumber);
                    // Success is judged only by DB's error count after the fetch, not by the
                    // table's contents.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The row and page counts come from S's year-accrued list properties, so
                        // they must be read after the fetch that sets them.
                        string listResult = lr.GetListResult(S.RowCountInEmployeeYearAccruedsList, S.PageCountInEmployeeYearAccruedsList, getDataTableEmployeeYearAccrueds.TopRecordsCount, getDataTableEmployeeYearAccrueds.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null) {
                            dt = null;
                        }
                        S.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(listResult);
                    }
                    S.Dispose();
                }
            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableEmployeeYearAccrueds", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // DB is still open here because CombineErrors reads its errors before it is closed and
            // disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
