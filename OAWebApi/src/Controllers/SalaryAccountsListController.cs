using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{


    /// <summary>
    /// Lists salary accounts as one page of the shared list result.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryAccountsListController : ControllerBase
    {
        private readonly ILogger<SalaryAccountsListController> _logger;

        public SalaryAccountsListController(ILogger<SalaryAccountsListController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Get a list of salary accounts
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
                    SalaryAccounts LA = new SalaryAccounts();
                    // The query takes the request's page size and page number; SalaryAccounts
                    // reads no filter or sort, so the request's Filter and Sort go unused.
                    System.Data.DataTable DT = LA.GetDataTable(DBa, LP.TopRecordsCount, LP.PageNumber);
                    if (DBa.ErrorsCount() == 0)
                    {
                        ListResult L = new ListResult();
                        // The result reports the requested page and size alongside the row and
                        // page counts set by the query.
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


                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccountsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // Reached on a failed token, query errors or an exception; the collected errors go
            // back with BadRequest.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }

    }
}
