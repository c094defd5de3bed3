/*
 * Serves one POST endpoint that returns a page of return-to-supplier records. The request token is
 * turned into a database session through LogOn. ReturnToSupplier then runs the paged, filtered and
 * sorted query on that session. ListResult packs the row count, page count, requested page size,
 * page number and table into the string sent back with 200. A refused logon, errors recorded on
 * the session by the query, or an exception all end in a 400 whose body is the error list gathered
 * from the session.
 */
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves this route to api/ReturnToSuppliersList, and the one handler
    /// takes POST on it.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ReturnToSuppliersListController : ControllerBase
    {
        private readonly ILogger<ReturnToSuppliersListController> _logger;

        public ReturnToSuppliersListController(ILogger<ReturnToSuppliersListController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Get a list of return to suppliers.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase DBa;
            string dbUSER = "";

            string DB = "";
            string USER = "";
            List<Error> cETT = new List<Error>();

            DBa = new DataBase();
            Tools T = new Tools();
            LogOn Log = new LogOn();
            string data;



            try
            {
                // Connect may replace DBa and fills dbUSER through ref. When it returns false
                // nothing is queried, and control falls to the shared error response below.
                if (Log.Connect(LP.Token, ref DBa, ref dbUSER))
                {
                    OA_BusinessObject.ReturnToSupplier e = new OA_BusinessObject.ReturnToSupplier();
                    System.Data.DataTable DT = e.GetDataTable(DBa, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Query problems are recorded on the session rather than thrown, so this count
                    // chooses between the result and the error response.
                    if (DBa.ErrorsCount() == 0)
                    {
                        ListResult L = new ListResult();
                        data = L.GetListResult(e.RowCount, e.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
                        L.Dispose(); DT = null;
                        e.Dispose();

                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(data);
                    }
                    else
                        e.Dispose();
                }
            }
            catch (Exception ex)
            {


                T.AddError(DBa, -1, ex.Message, DB, USER, "ReturnToSuppliersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // CombineErrors is handed DBa, so it runs before the session is closed and disposed.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }

    }
}
