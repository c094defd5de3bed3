/*
 * Serves one POST endpoint that lists OA_BusinessObject.TrialBalanceActiveAccounts rows as a JSON
 * string. ListProps carries the Token for LogOn.Connect and the TopRecordsCount, Filter, Sort and
 * PageNumber passed straight to GetDataTable. When DB reports no errors, ListResult.GetListResult
 * combines the table with RowCount and PageCount into the JSON returned as 200. Any other outcome
 * returns 400 with the list from Tools.CombineErrors, and DB is closed and disposed on both paths.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class TrialBalanceActiveAccountsListController : ControllerBase
    {
        private readonly ILogger<TrialBalanceActiveAccountsListController> _logger;

        public TrialBalanceActiveAccountsListController(ILogger<TrialBalanceActiveAccountsListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// A POST is used for this read so that paging, filter and sort settings arrive in the body
        /// together with the token.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = ""; string Json = "";
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {


                if (L.Connect(LP.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceActiveAccounts trialBalanceActiveAccounts = new OA_BusinessObject.TrialBalanceActiveAccounts();

                    // GetDataTable fills RowCount and PageCount on the object as well, so those
                    // are read only after it returns.
                    DataTable dataTable = trialBalanceActiveAccounts.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is taken from DB.ErrorsCount() and not from the table; zero matching
                    // rows with no errors still gives 200.
                    if (DB.ErrorsCount() == 0)
                    {

                        ListResult listResult = new ListResult();
                        // TopRecordsCount and PageNumber reach this call unchanged from the
                        // request, so with 25 and 3 the JSON reports page 3 of size 25 beside the
                        // totals.
                        Json = listResult.GetListResult(trialBalanceActiveAccounts.RowCount, trialBalanceActiveAccounts.PageCount, LP.TopRecordsCount, LP.PageNumber, dataTable);

                        listResult.Dispose();
                        listResult = null;
                        dataTable = null;

                        trialBalanceActiveAccounts.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Json);
                    }
                    else
                    {
                        // DB stays open here so CombineErrors can read its errors before the
                        // shared cleanup.
                        trialBalanceActiveAccounts.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes an entry with code -1 against DB and ends in the 400 path.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceActiveAccountsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Given DB, so it runs before CloseDatabase; reached after a false Connect, a nonzero
            // error count or a caught exception.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
