/*
 * Serves one page of sale price types over HTTP POST, using the same flow as the other list
 * endpoints. The token from ListProps opens a session, SalePriceTypes reads the page with the
 * given top count, filter, sort and page number, and ListResult formats the table and counts into
 * the string returned with 200. If the logon fails, the read records errors on the DataBase, or an
 * exception is thrown, the collected errors are returned with 400. The DataBase is closed and
 * disposed both in the success branch and at the shared exit.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Data;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/SalePriceTypesList from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class SalePriceTypesListController : ControllerBase
    {
        private readonly ILogger<SalePriceTypesListController> _logger;

        public SalePriceTypesListController(ILogger<SalePriceTypesListController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(ListProps LP)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "", sListResult = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(LP.Token, ref DB, ref sLogOn))
                {
                    SalePriceTypes SPT = new SalePriceTypes();
                    // RowCount and PageCount used below are read from SPT after this call, so
                    // GetDataTable must run before GetListResult.
                    DataTable dt = SPT.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // The outcome is taken from the error count on DB rather than from dt, since
                    // the read records its failures there.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult LR = new ListResult();
                        sListResult = LR.GetListResult(SPT.RowCount, SPT.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);
                        LR.Dispose();
                        LR = null;

                        if (dt != null)
                        {
                            dt = null;
                        }

                        SPT.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(sListResult);
                    }

                    SPT.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Logged with code -1 on the same DB, so CombineErrors below returns it together
                // with any earlier messages.
                TL.AddError(DB, -1, ex.Message, "", "", "SalePriceTypesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // One exit for a refused logon, a read that logged errors, or a caught exception.
            lErrors = TL.CombineErrors(DB, sLogOn);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(lErrors);
        }
    }
}
