/*
 * Serves one POST endpoint that returns a page of salary accrued fields. The request token opens a
 * database session through LogOn. SalaryAccruedFields runs the paged query with the request's
 * filter and sort, and ListResult turns the counts and table into the string returned with 200. A
 * refused logon, errors recorded by the query, or an exception end in a 400 carrying the errors
 * gathered from the session.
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
    /// The route resolves to api/SalaryAccruedFieldsList.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryAccruedFieldsListController : ControllerBase
    {
        private readonly ILogger<SalaryAccruedFieldsListController> _logger;

        public SalaryAccruedFieldsListController(ILogger<SalaryAccruedFieldsListController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Get a list of accrued fields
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
                if (Log.Connect(LP.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccruedFields LA = new SalaryAccruedFields();
                    // This query takes the request's page size, Filter, Sort and page number. It
                    // sets RowCount and PageCount on LA, and those counts are read below.
                    System.Data.DataTable DT = LA.GetDataTable(DBa, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Query problems are recorded on the session rather than thrown, so this count
                    // chooses between the result and the error response.
                    if (DBa.ErrorsCount() == 0)
                    {
                        ListResult L = new ListResult();
                        // For example, a request for page 2 with TopRecordsCount 50 returns those
                        // two values beside the RowCount and PageCount the query set.
                        data = L.GetListResult(LA.RowCount, LA.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
                        L.Dispose(); DT = null;
                        LA.Dispose();

                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(data);
                    }
                    else
                        LA.Dispose();
                }
            }
            catch (Exception ex)
            {

                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccruedFieldsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // The errors are gathered while DBa is still open, before the close and dispose that
            // follow.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }
    }
}
