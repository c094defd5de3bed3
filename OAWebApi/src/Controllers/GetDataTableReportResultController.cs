/*
 * Serves a POST endpoint that returns a salary report's results for one macro and month as a
 * paged, serialized list string. Request fields are copied into locals defaulting to empty or 0,
 * and the report number, macro, year and month must all be set before any connection is made.
 * After LogOn.Connect succeeds with the request token, Salary.GetDataTableReportResult fetches one
 * page, and ListResult combines it with S's total row and page counts and the request's paging
 * values. Validation failures, connection failures, recorded errors and exceptions all end by
 * returning DB's errors as 400 Bad Request.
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
    public class GetDataTableReportResultController : ControllerBase
    {
        private readonly ILogger<GetDataTableReportResultController> _logger;

        public GetDataTableReportResultController(ILogger<GetDataTableReportResultController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableReportResult(GetDataTableReportResult getDataTableReportResult)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableReportResultController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // Absent fields keep these defaults, which the validation below treats as missing.
                string ReportNumber = "";
                int OA_EmployeeID = 0;
                int Year = 0;
                int OA_MacrosID = 0;
                int Month = 0;
                if (getDataTableReportResult.ReportNumber != null)
                {
                    ReportNumber = getDataTableReportResult.ReportNumber;
                }
                if (getDataTableReportResult.Year != null)
                {
                    Year = getDataTableReportResult.Year;
                }
                if (getDataTableReportResult.OA_MacrosID != null)
                {
                    OA_MacrosID = getDataTableReportResult.OA_MacrosID;
                }
                if (getDataTableReportResult.Month != null)
                {
                    Month = getDataTableReportResult.Month;
                }
                // Every test is evaluated by |, and any failure blocks the database work; for
                // example ReportNumber "R1", OA_MacrosID 4, Year 0, Month 2 records one error.
                if (ReportNumber == "" | OA_MacrosID == 0 | Year == 0 | Month == 0)
                {
                    // The error is only recorded on DB; the shared exit after the try block
                    // returns it.
                    T.AddError(DB, -1, "[OA_MacrosID],[Year],[Month] and [ReportNumber] are required!", "", "", "EmployeesController", "PostEmployee", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                }

                else
                {
                    if (LO.Connect(getDataTableReportResult.Token, ref DB, ref username))
                    {
                        Salary S = new Salary();
                        // Paging values go to Salary unchecked, exactly as received in the
                        // request.
                        System.Data.DataTable dt = S.GetDataTableReportResult(DB, Year, Month, OA_MacrosID,
                            ReportNumber, getDataTableReportResult.TopRecordsCount, getDataTableReportResult.PageNumber);
                        if (DB.ErrorsCount() == 0)
                        {
                            ListResult lr = new ListResult();
                            // The counts used here are the report-result list properties of S,
                            // read after the fetch.
                            string listResult = lr.GetListResult(S.RowCountInReportResultList, S.PageCountInReportResultList, getDataTableReportResult.TopRecordsCount, getDataTableReportResult.PageNumber, dt);
                            lr.Dispose();
                            lr = null;
                            if (dt != null) {
                                dt = null;
                            }
                            // This success path releases S and DB itself because it returns before
                            // the shared exit.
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
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableReportResult", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Errors are collected from DB before it is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
