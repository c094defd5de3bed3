/*
 * Serves a POST endpoint that returns an employee's accrued amounts for one month as a serialized
 * list string. Nullable request fields are copied into locals that default to empty or 0, and the
 * four numeric keys are checked before any connection is made. After LogOn.Connect succeeds with
 * the request token, Salary.GetEmployeeMonthAccruedsAndResults loads data for the employee, year,
 * month and macro, and GetDataTableEmployeeMonthAccrueds then yields the table that ListResult
 * turns into the response. Every failure ends at one exit that gathers DB's errors and returns 400
 * Bad Request.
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
    public class GetDataTableEmployeeMonthAccruedsController : ControllerBase
    {
        private readonly ILogger<GetDataTableEmployeeMonthAccruedsController> _logger;

        public GetDataTableEmployeeMonthAccruedsController(ILogger<GetDataTableEmployeeMonthAccruedsController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableEmployeeMonthAccrueds(GetDataTableEmployeeMonthAccrueds getDataTableEmployeeMonthAccrueds)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableEmployeeMonthAccruedsListController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // Absent fields keep these defaults; ReportNumber stays empty when missing, and an
                // empty ReportNumber is not rejected below.
                string ReportNumber = "";
                int OA_EmployeeID = 0;
                int Year = 0;
                int OA_MacrosID = 0;
                int Month = 0;
                if (getDataTableEmployeeMonthAccrueds.ReportNumber != null)
                {
                    ReportNumber = getDataTableEmployeeMonthAccrueds.ReportNumber;
                }
                if (getDataTableEmployeeMonthAccrueds.OA_EmployeeID != null)
                {
                    OA_EmployeeID = (int)getDataTableEmployeeMonthAccrueds.OA_EmployeeID;
                }
                if (getDataTableEmployeeMonthAccrueds.Year != null)
                {
                    Year = (int)getDataTableEmployeeMonthAccrueds.Year;
                }
                if (getDataTableEmployeeMonthAccrueds.OA_MacrosID != null)
                {
                    OA_MacrosID = (int)getDataTableEmployeeMonthAccrueds.OA_MacrosID;
                }
                if (getDataTableEmployeeMonthAccrueds.Month != null)
                {
                    Month = (int)getDataTableEmployeeMonthAccrueds.Month;
                }
                // The non-short-circuit | evaluates all four tests, so any zero fails; for example
                // OA_EmployeeID 12, OA_MacrosID 3, Year 0, Month 7 records one error and skips all
                // database work.
                if (OA_EmployeeID == 0 | OA_MacrosID == 0 | Year == 0 | Month == 0)
                {
                    // The error is only recorded on DB here; the shared exit after the try block
                    // is what returns it.
                    T.AddError(DB, -1, "[OA_EmployeeID],[OA_MacrosID],[Year] and [Month] are required!", "", "", "EmployeesController", "PostEmployee", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                }

                else
                {
                    if (LO.Connect(getDataTableEmployeeMonthAccrueds.Token, ref DB, ref username))
                    {
                        Salary S = new Salary();
                        // This load must come first: the table read below is requested from S with
                        // no arguments, so it depends on what this call stored in S.
                        bool B = S.GetEmployeeMonthAccruedsAndResults(DB, (int)OA_EmployeeID, (int)Year, (int)Month, (int)OA_MacrosID, ReportNumber);
                        if (!B)
                        {
                            // A false result returns at once with the combined errors, closing and
                            // disposing DB itself instead of using the shared exit.
                            Errors = T.CombineErrors(DB, username);
                            S.Dispose();
                            DB.CloseDatabase();
                            DB.Dispose();
                            return BadRequest(Errors);
                        }
                        System.Data.DataTable dt = S.GetDataTableEmployeeMonthAccrueds();
                        if (DB.ErrorsCount() == 0)
                        {
                            ListResult lr = new ListResult();
                            // The table's own row count is passed as the total, with no paging
                            // values, so the whole table goes into one result.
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
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableEmployeeMonthAccrueds", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors reads from DB, so it runs before the database is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
