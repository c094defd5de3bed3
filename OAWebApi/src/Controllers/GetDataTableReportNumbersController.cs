/*
 * Serves a POST endpoint that returns the salary report numbers as a paged, serialized list
 * string. The request token is checked through LogOn.Connect, which supplies DB and the username
 * by reference; only then is Salary asked for one page of report numbers. ListResult merges the
 * page with the total row and page counts S reports for that list. A failed connection, any error
 * recorded on DB, or an exception leads to the shared exit, which returns the collected errors as
 * 400 Bad Request.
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
    public class GetDataTableReportNumbersController : ControllerBase
    {
        private readonly ILogger<GetDataTableReportNumbersController> _logger;

        public GetDataTableReportNumbersController(ILogger<GetDataTableReportNumbersController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableReportNumbers(GetDataTableReportNumbers getDataTableReportNumbers)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableReportNumbersController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                if (LO.Connect(getDataTableReportNumbers.Token, ref DB, ref username))
                {
                    Salary S = new Salary();
                    // The table is fetched with the request's paging values, which are also
                    // passed to the list result below.
                    System.Data.DataTable dt = S.GetDataTableReportNumbers(
                        DB, getDataTableReportNumbers.TopRecordsCount, getDataTableReportNumbers.PageNumber);
                    // The page is accepted only when DB holds no errors after the fetch; otherwise
                    // S is disposed and the shared exit reports the errors.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // Row and page counts are read from S's report-number list properties
                        // after the fetch.
                        string listResult = lr.GetListResult(S.RowCountInSalaryReportNumbersList, S.PageCountInSalaryReportNumbersList, getDataTableReportNumbers.TopRecordsCount, getDataTableReportNumbers.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }
                        // S and DB are released on this path before returning, since it bypasses
                        // the shared exit.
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
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableReportNumbers", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors reads from DB, so it runs before the database is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
