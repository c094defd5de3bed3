/*
 * Serves a POST endpoint that returns the salary accounts as a paged, serialized list string. The
 * request token goes to LogOn.Connect, which fills DB and the username by reference, and only on
 * success is Salary asked for one page of accounts using the request's page size and page number.
 * ListResult builds the response from that page and the totals S holds afterwards. A failed
 * connection, any error recorded on DB, or an exception leads to the shared exit that returns the
 * collected errors as 400 Bad Request.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Data;
using Newtonsoft.Json;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class GetDataTableSalaryAccountsController : ControllerBase
    {
        private readonly ILogger<GetDataTableSalaryAccountsController> _logger;
        public GetDataTableSalaryAccountsController(ILogger<GetDataTableSalaryAccountsController> logger)
        {
            _logger = logger;
        }

        // POST api/<GetDataTableSalaryAccountsController>
        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableSalaryAccounts(GetDataTableSalaryAccounts getDataTableSalaryAccounts)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableSalaryAccountsController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // A false result skips the fetch entirely and goes to the shared error exit.
                if (LO.Connect(getDataTableSalaryAccounts.Token, ref DB, ref username))
                {
                    Salary S = new Salary();
                    System.Data.DataTable dt = S.GetDataTableSalaryAccounts(DB, getDataTableSalaryAccounts.TopRecordsCount, getDataTableSalaryAccounts.PageNumber);
                    // The page is returned only when DB has no recorded errors after the fetch.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The counts come from the salary-accounts list properties of S, read after
                        // the fetch.
                        string listResult = lr.GetListResult(S.RowCountInSalaryAccountsList, S.PageCountInSalaryAccountsList,
                            getDataTableSalaryAccounts.TopRecordsCount, getDataTableSalaryAccounts.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null) {
                            dt = null;
                        }
                        // Resources are released here because this path returns before the shared
                        // exit.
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
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableSalaryAccounts", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors reads from DB, so it runs before the database is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
