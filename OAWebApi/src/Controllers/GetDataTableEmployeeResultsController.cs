/*
 * Serves a POST endpoint that returns one employee's monthly results as a serialized list string.
 * Request fields are copied into locals defaulting to empty or 0, and all five keys, report number
 * included, must be present before any connection is made. Once LogOn.Connect succeeds with the
 * request token, Salary.GetEmployeeMonthAccruedsAndResults loads the month's data and
 * GetDataTableEmployeeResults reads the results table from S, which ListResult serializes.
 * Validation errors, failed loads, failed connections and exceptions all end by returning DB's
 * collected errors as 400 Bad Request.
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
    public class GetDataTableEmployeeResultsController : ControllerBase
    {
        private readonly ILogger<GetDataTableEmployeeResultsController> _logger;

        public GetDataTableEmployeeResultsController(ILogger<GetDataTableEmployeeResultsController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableEmployeeResults(GetDataTableEmployeeResults getDataTableEmployeeResults)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableEmployeeResultsController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // Missing fields keep these defaults, which the validation below treats as absent.
                string ReportNumber = "";
                int OA_EmployeeID = 0;
                int Year = 0;
                int OA_MacrosID = 0;
                int Month = 0;
                if (getDataTableEmployeeResults.ReportNumber != null)
                {
                    ReportNumber = getDataTableEmployeeResults.ReportNumber;
                }
                if (getDataTableEmployeeResults.OA_EmployeeID != null)
                {
                    OA_EmployeeID = getDataTableEmployeeResults.OA_EmployeeID;
                }
                if (getDataTableEmployeeResults.Year != null)
                {
                    Year = getDataTableEmployeeResults.Year;
                }
                if (getDataTableEmployeeResults.OA_MacrosID != null)
                {
                    OA_MacrosID = getDataTableEmployeeResults.OA_MacrosID;
                }
                if (getDataTableEmployeeResults.Month != null)
                {
                    Month = getDataTableEmployeeResults.Month;
                }
                // Unlike the accrued-amounts endpoint, an empty ReportNumber also fails here; e.g.
                // ReportNumber "" with every number set still records the error and skips the
                // database.
                if (ReportNumber == "" | OA_MacrosID == 0 | OA_EmployeeID == 0 | Year == 0 | Month == 0)
                {
                    // Recording the error is all that happens here; the shared exit returns it.
                    T.AddError(DB, -1, "[OA_EmployeeID],[OA_MacrosID],[Year],[Month] and [ReportNumber] are required!", "", "", "EmployeesController", "PostEmployee", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                }

                else
                {
                    if (LO.Connect(getDataTableEmployeeResults.Token, ref DB, ref username))
                    {
                        Salary S = new Salary();
                        // The results table read below takes no arguments from this method, so
                        // this load into S must run first.
                        bool B = S.GetEmployeeMonthAccruedsAndResults(DB, (int)OA_EmployeeID, (int)Year, (int)Month, (int)OA_MacrosID, ReportNumber);
                        if (!B)
                        {
                            // On a false result the errors are returned immediately, with S and DB
                            // released on this path.
                            Errors = T.CombineErrors(DB, username);
                            S.Dispose();
                            DB.CloseDatabase();
                            DB.Dispose();
                            return BadRequest(Errors);
                        }
                        System.Data.DataTable dt = S.GetDataTableEmployeeResults();
                        if (DB.ErrorsCount() == 0)
                        {
                            ListResult lr = new ListResult();
                            // The full row count of the table is the total passed, so the result
                            // is not paged.
                            string listResult = lr.GetListResult(dt.Rows.Count, dt);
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

            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableEmployeeResults", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Errors are gathered from DB before it is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
