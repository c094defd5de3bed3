/*
 * Returns one page of bank transfers as a string, using the filter, sort, page number and record
 * count from the request body. BankTransfers.GetDataTable reads the rows on a DataBase opened
 * through LogOn with the request token, and ListResult packs them with row and page totals. A
 * failed Connect, a recorded error or an exception gives a 400 with the combined error list.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Menegerial transactions")]
    public class BankTransfersListController : ControllerBase
    {
        private readonly ILogger<BankTransfersListController> _logger;
        public BankTransfersListController(ILogger<BankTransfersListController> logger)
        {
            _logger = logger;
        }
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(BankTransferListProps LP)
        {
            DataBase s; string u = "", t = "", m = "", ret; DateTime dt; List<Error> le;
            s = new DataBase(); Tools T1 = new Tools(); LogOn LOn = new LogOn();
            try
            {
                if (LOn.Connect(LP.Token, ref s, ref m))
                {
                    OA_BusinessObject.BankTransfers Blns = new OA_BusinessObject.BankTransfers();
                    // A zero DataBase error count, not the returned table, decides success, so a
                    // query that recorded an error still ends in 400.
                    DataTable p1 = Blns.GetDataTable(s, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // RowCount and PageCount exist only after GetDataTable has run on this
                        // object, so this call must follow it.
                        ret = lr.GetListResult(Blns.RowCount, Blns.PageCount, LP.TopRecordsCount, LP.PageNumber, p1);
                        lr.Dispose();
                        lr = null;
                        if (p1 != null)
                        {
                            p1 = null;
                        }

                        Blns.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(ret);
                    }
                    Blns.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // The exception message is recorded with code -1 so CombineErrors includes it in
                // the 400 body.
                T1.AddError(s, -1, ex2.Message, "", "", "BankTransfersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The DataBase is closed and disposed only after its errors have been combined into
            // the reply.
            le = T1.CombineErrors(s, m);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(le);
        }
    }
}
