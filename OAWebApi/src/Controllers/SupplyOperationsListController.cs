/*
 * Exposes a POST endpoint that checks a token, loads one page of supply operations as a DataTable
 * and returns it as JSON. The same DataBase object carries through the flow: LogOn receives it,
 * the business object reads through it, and the errors recorded on it decide the outcome.
 * Otherwise the collected errors are returned as a 400 response.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Text.Json;


namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class SupplyOperationsListController : ControllerBase
    {
        private readonly ILogger<SupplyOperationsListController> _logger;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SupplyOperationsListController(ILogger<SupplyOperationsListController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        ///     Returns a page of supply operations
        /// </summary>
        /// 
        /// <param name="LP"> Token authorization, paging, filter and sort</param>
        [HttpPost]

        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase db;
            string resultjson = "";
            string UserGUID = "";
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();
            db = new DataBase();
            Tools errtools = new Tools();
            LogOn lo = new LogOn();
            try
            {
                // Connect takes db and UserGUID by ref, so it can replace the database and fill
                // the user id later passed to CombineErrors; a false result skips to the error
                // path.
                if (lo.Connect(LP.Token, ref db, ref UserGUID))
                {
                    OA_BusinessObject.SupplyOperation supplyoperations = new OA_BusinessObject.SupplyOperation();
                    System.Data.DataTable d = supplyoperations.GetDataTable(db, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Errors recorded on db, not the returned table, decide success; any nonzero
                    // count falls through to BadRequest.
                    if (db.ErrorsCount() == 0)
                    {
                        ListResult rows = new ListResult();
                        // RowCount and PageCount are read only after GetDataTable has run with the
                        // same page size and number.
                        resultjson = rows.GetListResult(supplyoperations.RowCount, supplyoperations.PageCount, LP.TopRecordsCount, LP.PageNumber, d);
                        rows.Dispose();
                        rows = null;
                        if (d != null) d = null;
                        supplyoperations.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(resultjson);
                    }
                    supplyoperations.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on db so CombineErrors returns it with any
                // earlier errors.
                errtools.AddError(db, -1, ex.Message, "", "", "SupplyOperationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed login, recorded errors or an exception; the success path has
            // already closed db and returned.
            Errors = errtools.CombineErrors(db, UserGUID);
            db.CloseDatabase();
            db.Dispose();
            return BadRequest(Errors);
        }
    }
}
