/*
 * Serves a POST endpoint that returns archived salary accrued records as a paged, serialized list
 * string. Once LogOn.Connect accepts the request token and fills DB and the username,
 * Salary.GetDataTableSalaryAccruedsArchive fetches one page using the request's filter, sort, page
 * size and page number. S then exposes the total row and page counts that ListResult combines with
 * the page and the paging values. A failed connection, a recorded database error or an exception
 * ends at a shared exit returning DB's errors as 400 Bad Request.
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
    [ApiExplorerSettings(GroupName = "Salary")]
    public class GetDataTableSalaryAccruedsArchivesController : ControllerBase
    {
        private readonly ILogger<GetDataTableSalaryAccruedsArchivesController> _logger;
        public GetDataTableSalaryAccruedsArchivesController(ILogger<GetDataTableSalaryAccruedsArchivesController> logger)
        {
            _logger = logger;
        }

        // POST api/<GetDataTableSalaryAccruedsArchivesController>
        [HttpPost]
        public async Task<ActionResult<string>> PostGetDataTableSalaryAccruedsArchive(GetDataTableSalaryAccruedsArchive getDataTableSalaryAccruedsArchive)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetDataTableSalaryAccruedsArchiveController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                if (LO.Connect(getDataTableSalaryAccruedsArchive.Token, ref DB, ref username))
                {
                    Salary S = new Salary();
                    // Filter and Sort are passed to Salary as received, with no checks in this
                    // method.
                    System.Data.DataTable dt = S.GetDataTableSalaryAccruedsArchive(
                        DB, getDataTableSalaryAccruedsArchive.Filter, 
                        getDataTableSalaryAccruedsArchive.Sort,
                        getDataTableSalaryAccruedsArchive.TopRecordsCount, 
                        getDataTableSalaryAccruedsArchive.PageNumber);
                    // Success depends only on DB having no recorded errors after the fetch.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The archive list's row and page counts are read from S after the fetch
                        // that sets them.
                        string listResult = lr.GetListResult(S.RowCountInSalaryAccruedsArchiveList, 
                            S.PageCountInSalaryAccruedsArchiveList,
                            getDataTableSalaryAccruedsArchive.TopRecordsCount, getDataTableSalaryAccruedsArchive.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null) {
                            dt = null;
                        }
                        // This path releases S and DB itself, since it returns before reaching the
                        // shared exit.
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
                T.AddError(DB, -1, ex.Message, "", "", operation, "PostGetDataTableSalaryAccruedsArchive", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Errors are gathered from DB before it is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
