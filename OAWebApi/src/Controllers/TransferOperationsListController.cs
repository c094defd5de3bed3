/*
 * Serves a filtered, sorted and paged list of transfer operations. After authenticating the
 * request token, it asks the business object for one page of rows and wraps them together with the
 * row and page counts into a JSON string. The response is 200 with that string when the database
 * reports no errors, and 400 with the combined errors otherwise.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class TransferOperationsListController : ControllerBase
    {
        private readonly ILogger<TransferOperationsListController> _logger;


        public TransferOperationsListController(ILogger<TransferOperationsListController> logger)
        {
            _logger = logger;
        }
        
        /// <summary>
        /// Accepts list options in the body of a POST request, including the token, filter, sort,
        /// page number and top-records count.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string Sqlstr = "", JsonS = "", Token = "";
            string JsonReturn = "";
            DateTime LogOffTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();

            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(LP.Token, ref DB, ref Token))
                {

                    OA_BusinessObject.TransferOperation c = new OA_BusinessObject.TransferOperation();
                    // `GetDataTable` returns the requested page, and the same call sets `RowCount`
                    // and `PageCount` on `c`, which are read just below.
                    DataTable t = c.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Success is judged by the database error count rather than by the returned
                    // table, so any error recorded during the query turns the response into a 400.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        // The JSON combines the query totals with the caller's own paging values,
                        // so the client gets back the page and size it asked for.
                        JsonReturn = LR.GetListResult(c.RowCount, c.PageCount, LP.TopRecordsCount, LP.PageNumber, t);
                        LR.Dispose();
                        LR = null;

                        if (t != null)
                        {
                            t = null;
                        }
                        c.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(JsonReturn);
                    }
                    c.Dispose();
                }
            }
            catch (Exception e)
            {
                T.AddError(DB, -1, e.Message, "", "", "TransferOperationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached when the connect fails, when the query records errors, or when an exception
            // is caught; the connection is closed and disposed before the 400 is returned.
            Errors = T.CombineErrors(DB, Token);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
