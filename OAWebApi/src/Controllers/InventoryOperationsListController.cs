/*
 * Handles a POST to api/InventoryOperationsList. After opening a database session from the token,
 * it loads one page of inventory operations using the requested record count, filter, sort and
 * page number. It passes that table to ListResult together with the total row and page counts.
 * Failures of any kind return the combined database errors with 400.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class InventoryOperationsListController : ControllerBase
    {
        private readonly ILogger<InventoryOperationsListController> _logger;
        public InventoryOperationsListController(ILogger<InventoryOperationsListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string License = "";
            string UserName = "";
            string Message = "";
            DateTime date = DateTime.MinValue;
            List<Error> listResult = new List<Error>();
            DB = new DataBase();
            Tools classTools = new Tools();
            LogOn obLogOn = new LogOn();
            try
            {
                // If Connect returns false, nothing is queried and the error response is returned.
                if (obLogOn.Connect(LP.Token, ref DB, ref UserName))
                {
                    InventoryOperation cl = new InventoryOperation();
                    // The paging and filter arguments are passed through unchanged. The
                    // cl.RowCount and cl.PageCount values used next are read only after this call
                    // has run.
                    DataTable dt = cl.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The result string combines the totals from cl with the requested page
                        // size and page number, so a client can page through the list.
                        Message = lr.GetListResult(cl.RowCount, cl.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        lr.Dispose();
                        lr = null;
                        if (dt != null)
                        {
                            dt = null;
                        }

                        cl.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Message);
                    }
                    cl.Dispose();
                }
            }
            catch (Exception ex)
            {
                classTools.AddError(DB, -1, ex.Message, "", "", "InventoryOperationsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The error path does not dispose cl, because cl is declared inside the try block.
            listResult = (List<Error>)classTools.CombineErrors(DB, UserName);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(listResult);
        }
    }
}
