/*
 * Serves one POST endpoint that returns a page of OA_BusinessObject.TrialBalanceAccountsRelations
 * rows as a JSON string. The request's ListProps supplies the Token checked by LogOn.Connect plus
 * TopRecordsCount, Filter, Sort and PageNumber, which go unchanged to GetDataTable. Success is
 * judged by the DB error count, after which ListResult.GetListResult packs the table with RowCount
 * and PageCount. Other outcomes end in a 400 built by Tools.CombineErrors, and DB is closed on
 * both paths.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class TrialBalanceAccountsRelationsListController : ControllerBase
    {
        private readonly ILogger<TrialBalanceAccountsRelationsListController> _logger;

        public TrialBalanceAccountsRelationsListController(ILogger<TrialBalanceAccountsRelationsListController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// POST is used for a read so that the filter, sort and paging settings travel in the body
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

                    OA_BusinessObject.TrialBalanceAccountsRelations trialBalanceAccountsRelations = new OA_BusinessObject.TrialBalanceAccountsRelations();

                    // GetDataTable also sets RowCount and PageCount on the object, which is why
                    // those properties are read only after this call.
                    DataTable dataTable = trialBalanceAccountsRelations.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The outcome rests on DB.ErrorsCount(), not on the table's contents: a query
                    // matching no rows still returns 200 with an empty list.
                    if (DB.ErrorsCount() == 0)
                    {

                        ListResult listResult = new ListResult();
                        // With TopRecordsCount 50 and PageNumber 2, the same two numbers reach
                        // both GetDataTable and this call, so the JSON reports the page that was
                        // requested next to the totals.
                        Json = listResult.GetListResult(trialBalanceAccountsRelations.RowCount, trialBalanceAccountsRelations.PageCount, LP.TopRecordsCount, LP.PageNumber, dataTable);

                        listResult.Dispose();
                        listResult = null;
                        dataTable = null;

                        trialBalanceAccountsRelations.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Json);
                    }
                    else
                    {
                        // DB is left open so CombineErrors can read its errors before the shared
                        // cleanup closes it.
                        trialBalanceAccountsRelations.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including one from Connect, are logged against DB with code -1 and
                // fall through to the 400 path.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceAccountsRelationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Runs while DB is still open; reached after a false Connect, a nonzero error count or
            // a caught exception.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
