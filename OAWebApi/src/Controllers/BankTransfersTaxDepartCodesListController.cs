/*
 * Returns one page of tax department codes for bank transfers as a string. The request uses the
 * shared ListProps type, carrying the token, filter, sort, page number and record count.
 * BankTransfersTaxDepartCodes.GetDataTable reads the rows on a DataBase opened through LogOn, and
 * ListResult packs them with the row and page totals. Any failure ends in a 400 carrying the
 * combined error list.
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
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class BankTransfersTaxDepartCodesListController : ControllerBase
    {
        private readonly ILogger<BankTransfersTaxDepartCodesListController> _logger;
        public BankTransfersTaxDepartCodesListController(ILogger<BankTransfersTaxDepartCodesListController> logger)
        {
            _logger = logger;
        }
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(ListProps LP)
        {
            List<BankTransfersTaxDepartCodeListItem> li = new List<BankTransfersTaxDepartCodeListItem>();

            DataBase s; string u = "", t = "", m = "", ret; DateTime dt; List<Error> le;
            s = new DataBase(); Tools T1 = new Tools(); LogOn LOn = new LogOn();
            try
            {
                if (LOn.Connect(LP.Token, ref s, ref m))
                {
                    OA_BusinessObject.BankTransfersTaxDepartCodes Prts = new OA_BusinessObject.BankTransfersTaxDepartCodes();
                    // The query runs on the connection Connect returned; its errors are recorded
                    // on the DataBase, not returned here.
                    DataTable p1 = Prts.GetDataTable(s, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // A query that logged any error gives a 400 even if a table came back, because
                    // only the error count is checked.
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // RowCount and PageCount are taken from the object after GetDataTable has
                        // filled them, together with the requested page size and page number.
                        ret = lr.GetListResult(Prts.RowCount, Prts.PageCount, LP.TopRecordsCount, LP.PageNumber, p1);
                        lr.Dispose();
                        lr = null;
                        if (p1 != null)
                        {
                            p1 = null;
                        }

                        Prts.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(ret);
                    }
                    Prts.Dispose();
                }
            }
            catch (Exception ex2)
            {
                // Exceptions are recorded with code -1 under this controller's name and reported
                // through the shared exit below.
                T1.AddError(s, -1, ex2.Message, "", "", "BankTransfersTaxDepartCodesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The shared exit combines the errors before the DataBase is closed, so none recorded
            // on it are lost from the reply.
            le = T1.CombineErrors(s, m);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(le);
        }
    }
}
