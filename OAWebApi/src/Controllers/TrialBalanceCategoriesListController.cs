/*
 * Serves one POST endpoint returning a page of OA_BusinessObject.TrialBalanceCategories rows as a
 * JSON string. The ListProps body supplies the Token for LogOn.Connect and the TopRecordsCount,
 * Filter, Sort and PageNumber handed unchanged to GetDataTable. If DB holds no errors afterward,
 * ListResult.GetListResult wraps the table with RowCount and PageCount and the JSON is returned as
 * 200. Otherwise Tools.CombineErrors builds the 400 body, and DB is closed and disposed on both
 * paths.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route becomes api/TrialBalanceCategoriesList, with the single POST action listed under
    /// Additional tables.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
        [ApiExplorerSettings(GroupName = "Additional tables")]

    public class TrialBalanceCategoriesListController : ControllerBase
    {
        private readonly ILogger<TrialBalanceCategoriesListController> _logger;

        public TrialBalanceCategoriesListController(ILogger<TrialBalanceCategoriesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {
            OA_BusinessObject.DataBase DB;
            string OAMessage = ""; string Computer = ""; string UserName = ""; string Json = "";
            DateTime AttemptStartingTimeStamp = DateTime.MinValue;

            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            // Created before the try block so the catch handler and the shared exit can always
            // pass DB to Tools and close it.
            DB = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn L = new OAWebAPI.Controllers.LogOn();

            try
            {

                
                if (L.Connect(LP.Token, ref DB, ref UserName))
                {

                    OA_BusinessObject.TrialBalanceCategories trialBalanceCategories = new OA_BusinessObject.TrialBalanceCategories();

                    // Besides the table, this call sets RowCount and PageCount on the object, so
                    // it has to run before they are read.
                    DataTable dataTable = trialBalanceCategories.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The outcome depends on the DB error count only; an empty result with no
                    // errors is still a 200.
                    if (DB.ErrorsCount() == 0)
                    {

                        ListResult listResult = new ListResult();
                        // The request's TopRecordsCount and PageNumber are passed here as well as
                        // to GetDataTable, so the JSON echoes the page that was asked for.
                        Json = listResult.GetListResult(trialBalanceCategories.RowCount, trialBalanceCategories.PageCount, LP.TopRecordsCount, LP.PageNumber, dataTable);

                        listResult.Dispose();
                        listResult = null;
                        dataTable = null;

                        trialBalanceCategories.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Json);
                    }
                    else
                    {
                        // DB is not closed here; the shared exit needs it open for CombineErrors.
                        trialBalanceCategories.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, Connect included, is logged with code -1 and ends in
                // the 400 path.
                T.AddError(DB, -1, ex.Message, "", "", "TrialBalanceCategoriesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Runs while DB is open, after a false Connect, a nonzero error count or a caught
            // exception.
            Errors = T.CombineErrors(DB, UserName);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }
    }
}
