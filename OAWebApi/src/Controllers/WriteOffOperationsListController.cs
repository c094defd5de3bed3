/*
 * Returns one page of write-off operations as a JSON string. The request token opens the database,
 * and WriteOffOperation.GetDataTable applies the record limit, filter, sort and page number.
 * ListResult then wraps the rows with row and page counts. Failures come back as BadRequest with
 * the errors combined from the database.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using RevenueServiceReference;
using System.Data;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class WriteOffOperationsListController : ControllerBase
    {
        private readonly ILogger<WriteOffOperationsListController> _logger;

        public WriteOffOperationsListController(ILogger<WriteOffOperationsListController> logger)
        {
            _logger = logger;
        }

        
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase wDataBase;
            string wCulture = "";
            string wEmail = "";
            string wFullName = "";
            string rJsonLP = "";
            DateTime rNow = DateTime.MinValue;
            List<Error> wErrors = new List<Error>();

            wDataBase = new DataBase();
            Tools wTools = new Tools();
            LogOn wlogOn = new LogOn();

            try
            {

                if (wlogOn.Connect(LP.Token, ref wDataBase, ref wFullName))
                {
                    OA_BusinessObject.WriteOffOperation wOO = new OA_BusinessObject.WriteOffOperation();

                    // wOO.RowCount and wOO.PageCount are read below only after this call, so
                    // GetDataTable must run first.
                    DataTable wTable = wOO.GetDataTable(wDataBase, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Success is judged by the error count on wDataBase, not by the returned
                    // table; with errors, wOO is disposed and the shared exit answers BadRequest.
                    if (wDataBase.ErrorsCount() == 0)
                    {
                        ListResult wListResult = new ListResult();
                        // The JSON combines the totals, the requested record count and page
                        // number, and the rows of wTable.
                        rJsonLP = wListResult.GetListResult(wOO.RowCount, wOO.PageCount, LP.TopRecordsCount, LP.PageNumber, wTable);

                        wListResult.Dispose();
                        wListResult = null;
                        if (wTable != null)
                        {
                            wTable = null;
                        }
                        wOO.Dispose();
                        wDataBase.CloseDatabase();
                        wDataBase.Dispose();

                        return Ok(rJsonLP);
                    }
                    else
                    {
                        wOO.Dispose();
                    }


                }
            }
            catch (Exception ex)
            {
                // Any exception is recorded on wDataBase and returned through the shared exit
                // together with earlier errors.
                wTools.AddError(wDataBase, -1, ex.Message, "", "", "WriteOffOperationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            wErrors = wTools.CombineErrors(wDataBase, wFullName);

            wDataBase.CloseDatabase();
            wDataBase.Dispose();

            return BadRequest(wErrors);
            
        }
       
    }
}
